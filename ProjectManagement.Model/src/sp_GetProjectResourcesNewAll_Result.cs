/*
 * Holds a row of one required long and three nullable values, mapped through
 * EdmComplexTypeAttribute onto the model's complex type of the same name. The static factory sets
 * ProjectId, the only property marked IsNullable=false. The other three start out null until their
 * own setters are used. Each setter calls its Changing hook, ReportPropertyChanging,
 * SetValidValue, ReportPropertyChanged and its Changed hook, in that order.
 */
namespace ProjectManagement.Model.EntityDataModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference=true)]
    [EdmComplexTypeAttribute(NamespaceName="ProjectManagementModel", Name="sp_GetProjectResourcesNewAll_Result")]
    public partial class sp_GetProjectResourcesNewAll_Result : ComplexObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new sp_GetProjectResourcesNewAll_Result object.
        /// </summary>
        /// <param name="projectId">Initial value of the ProjectId property.</param>
        public static sp_GetProjectResourcesNewAll_Result Createsp_GetProjectResourcesNewAll_Result(global::System.Int64 projectId)
        {
            // The new instance starts with ProjectId at 0 and the nullable fields at null. The
            // next line assigns through the property, not the field, so this first value also
            // raises both notices and calls both hooks.
            sp_GetProjectResourcesNewAll_Result sp_GetProjectResourcesNewAll_Result = new sp_GetProjectResourcesNewAll_Result();
            sp_GetProjectResourcesNewAll_Result.ProjectId = projectId;
            return sp_GetProjectResourcesNewAll_Result;
        }
        #endregion

        #region Properties
        /// <summary>
        /// IsNullable=false agrees with the non-nullable long. Unlike the other three properties,
        /// ProjectId can never read as null; its default is 0.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public long ProjectId
        {
            get
            {
                return _ProjectId;
            }
            set
            {
                OnProjectIdChanging(value);
                ReportPropertyChanging("ProjectId");
                // For a long, SetValidValue returns the value unchanged, so 0 and negative values
                // are accepted and no range is enforced.
                _ProjectId = StructuralObject.SetValidValue(value, "ProjectId");
                ReportPropertyChanged("ProjectId");
                OnProjectIdChanged();
            }
        }
        private long _ProjectId;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<decimal> ResourceCosts
        {
            get
            {
                return _ResourceCosts;
            }
            set
            {
                // Example: setting ResourceCosts to 250.50 calls OnResourceCostsChanging(250.50)
                // while _ResourceCosts still holds its old value. It then stores 250.50 between
                // the two notices and calls OnResourceCostsChanged last.
                OnResourceCostsChanging(value);
                ReportPropertyChanging("ResourceCosts");
                _ResourceCosts = StructuralObject.SetValidValue(value, "ResourceCosts");
                ReportPropertyChanged("ResourceCosts");
                OnResourceCostsChanged();
            }
        }
        private Nullable<decimal> _ResourceCosts;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<decimal> PlanedResourceCosts
        {
            get
            {
                return _PlanedResourceCosts;
            }
            set
            {
                OnPlanedResourceCostsChanging(value);
                ReportPropertyChanging("PlanedResourceCosts");
                // PlanedResourceCosts is stored apart from ResourceCosts. Neither setter reads the
                // other, so a difference between the two is never computed here.
                _PlanedResourceCosts = StructuralObject.SetValidValue(value, "PlanedResourceCosts");
                ReportPropertyChanged("PlanedResourceCosts");
                OnPlanedResourceCostsChanged();
            }
        }
        private Nullable<decimal> _PlanedResourceCosts;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Currency
        {
            get
            {
                return _Currency;
            }
            set
            {
                OnCurrencyChanging(value);
                ReportPropertyChanging("Currency");
                // The true flag lets Currency be null. It is independent of both cost properties,
                // so either cost can be set while Currency stays null.
                _Currency = StructuralObject.SetValidValue(value, true, "Currency");
                ReportPropertyChanged("Currency");
                OnCurrencyChanged();
            }
        }
        private string _Currency;
        #endregion

        #region Changed Methods
            
        /// <summary>
        /// These are the partial hook pairs for the four properties. Any pair left without an
        /// implementing declaration is dropped, along with its calls in the setters.
        /// </summary>
        partial void OnProjectIdChanging(long value);
        partial void OnProjectIdChanged();

        partial void OnResourceCostsChanging(Nullable<decimal> value);
        partial void OnResourceCostsChanged();

        partial void OnPlanedResourceCostsChanging(Nullable<decimal> value);
        partial void OnPlanedResourceCostsChanged();

        partial void OnCurrencyChanging(string value);
        partial void OnCurrencyChanged();
        #endregion

    }
}
