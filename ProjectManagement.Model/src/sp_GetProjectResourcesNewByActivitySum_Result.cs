/*
 * Holds one row pairing an activity name with a nullable decimal Cost and a Currency string,
 * mapped through EdmComplexTypeAttribute onto the model's complex type of the same name. Every
 * property accepts null. Every setter calls its Changing hook, ReportPropertyChanging,
 * SetValidValue, ReportPropertyChanged and its Changed hook, in that order.
 */
namespace ProjectManagement.Model.EntityDataModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference=true)]
    [EdmComplexTypeAttribute(NamespaceName="ProjectManagementModel", Name="sp_GetProjectResourcesNewByActivitySum_Result")]
    public partial class sp_GetProjectResourcesNewByActivitySum_Result : ComplexObject
    {
        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Activity
        {
            get
            {
                return _Activity;
            }
            set
            {
                OnActivityChanging(value);
                ReportPropertyChanging("Activity");
                _Activity = StructuralObject.SetValidValue(value, true, "Activity");
                ReportPropertyChanged("Activity");
                OnActivityChanged();
            }
        }
        private string _Activity;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<decimal> Cost
        {
            get
            {
                return _Cost;
            }
            set
            {
                // Example: setting Cost from null to 75 calls OnCostChanging(75) while _Cost is
                // still null. It then raises the changing notice, stores 75, raises the changed
                // notice and calls OnCostChanged.
                OnCostChanging(value);
                ReportPropertyChanging("Cost");
                _Cost = StructuralObject.SetValidValue(value, "Cost");
                ReportPropertyChanged("Cost");
                OnCostChanged();
            }
        }
        private Nullable<decimal> _Cost;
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
                // The true flag lets Currency be null, and nothing ties it to Cost, so a row may
                // hold a Cost with no Currency.
                _Currency = StructuralObject.SetValidValue(value, true, "Currency");
                ReportPropertyChanged("Currency");
                OnCurrencyChanged();
            }
        }
        private string _Currency;
        #endregion

        #region Changed Methods
            
        /// <summary>
        /// These are the partial hook pairs for the three properties. The setters call each one,
        /// and any pair left unimplemented is dropped.
        /// </summary>
        partial void OnActivityChanging(string value);
        partial void OnActivityChanged();

        partial void OnCostChanging(Nullable<decimal> value);
        partial void OnCostChanged();

        partial void OnCurrencyChanging(string value);
        partial void OnCurrencyChanged();
        #endregion

    }
}
