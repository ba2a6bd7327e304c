/*
 * Holds one row of eleven nullable scalar values and maps it, through EdmComplexTypeAttribute,
 * onto the complex type of the same name in the ProjectManagementModel namespace. Every setter
 * runs the same five steps in order: a partial Changing hook, ReportPropertyChanging,
 * StructuralObject.SetValidValue, ReportPropertyChanged, then a partial Changed hook. The private
 * fields are the only state, and the hook declarations at the end let another part of this partial
 * class react to each change. Every property accepts null, so a plain new instance is valid as it
 * stands. DataContract with IsReference=true makes the serializer keep object identity, so an
 * instance reached twice in a graph is written once and then referenced.
 */
namespace ProjectManagement.Model.EntityDataModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference=true)]
    [EdmComplexTypeAttribute(NamespaceName="ProjectManagementModel", Name="sp_GetProjectResourcesNewActual_Result")]
    public partial class sp_GetProjectResourcesNewActual_Result : ComplexObject
    {
        #region Properties
        /// <summary>
        /// EntityKeyProperty=false is required because a complex type has no key. IsNullable=true
        /// tells the model that this scalar may hold null, which agrees with the
        /// Nullable&lt;int&gt; type below.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> RedniBroj
        {
            get
            {
                return _RedniBroj;
            }
            set
            {
                // The hook runs first, so it receives the incoming value while _RedniBroj still
                // holds the old one. If no part of the partial class implements it, the call is
                // dropped and its argument is not evaluated.
                OnRedniBrojChanging(value);
                // The notice is raised before the field changes, so listeners can still read the
                // old value. The string must match the property name exactly, or listeners that
                // key on the name will miss the change.
                ReportPropertyChanging("RedniBroj");
                // For a nullable int, SetValidValue returns the value unchanged, so null and any
                // int pass. If this step ever threw, the changing notice would already have gone
                // out and no changed notice would follow.
                _RedniBroj = StructuralObject.SetValidValue(value, "RedniBroj");
                // The setter makes no equality check, so assigning the current value again still
                // raises both notices and calls both hooks.
                ReportPropertyChanged("RedniBroj");
                // The Changed hook runs after the listeners have been notified, so an
                // implementation here sees the new value already stored.
                OnRedniBrojChanged();
            }
        }
        /// <summary>
        /// The getter reads this field directly. Writing to the field instead of the property would
        /// skip both notices and both hooks.
        /// </summary>
        private Nullable<int> _RedniBroj;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string ResourceName
        {
            get
            {
                return _ResourceName;
            }
            set
            {
                OnResourceNameChanging(value);
                ReportPropertyChanging("ResourceName");
                // The true argument marks the string as nullable, so null is stored as is. With
                // false, a null would throw inside SetValidValue before the field was assigned.
                _ResourceName = StructuralObject.SetValidValue(value, true, "ResourceName");
                ReportPropertyChanged("ResourceName");
                OnResourceNameChanged();
            }
        }
        private string _ResourceName;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string ResourceType
        {
            get
            {
                return _ResourceType;
            }
            set
            {
                OnResourceTypeChanging(value);
                ReportPropertyChanging("ResourceType");
                _ResourceType = StructuralObject.SetValidValue(value, true, "ResourceType");
                ReportPropertyChanged("ResourceType");
                OnResourceTypeChanged();
            }
        }
        private string _ResourceType;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<decimal> ProjectPrice
        {
            get
            {
                return _ProjectPrice;
            }
            set
            {
                // Example: changing ProjectPrice from 100 to 120 calls OnProjectPriceChanging(120)
                // while _ProjectPrice is still 100. It then raises the changing notice, stores
                // 120, raises the changed notice and finally calls OnProjectPriceChanged.
                OnProjectPriceChanging(value);
                ReportPropertyChanging("ProjectPrice");
                _ProjectPrice = StructuralObject.SetValidValue(value, "ProjectPrice");
                ReportPropertyChanged("ProjectPrice");
                OnProjectPriceChanged();
            }
        }
        private Nullable<decimal> _ProjectPrice;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                OnValueChanging(value);
                ReportPropertyChanging("Value");
                // Value is typed string, unlike the decimal properties around it, so it is the
                // true flag, not the type, that lets it be null.
                _Value = StructuralObject.SetValidValue(value, true, "Value");
                ReportPropertyChanged("Value");
                OnValueChanged();
            }
        }
        private string _Value;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<decimal> PlanedAmount
        {
            get
            {
                return _PlanedAmount;
            }
            set
            {
                OnPlanedAmountChanging(value);
                ReportPropertyChanging("PlanedAmount");
                // PlanedAmount, Amount, ActualCost and PlanedCosts are each set on their own. No
                // setter derives one from another, so changing one leaves the others as they were.
                _PlanedAmount = StructuralObject.SetValidValue(value, "PlanedAmount");
                ReportPropertyChanged("PlanedAmount");
                OnPlanedAmountChanged();
            }
        }
        private Nullable<decimal> _PlanedAmount;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<decimal> Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                OnAmountChanging(value);
                ReportPropertyChanging("Amount");
                _Amount = StructuralObject.SetValidValue(value, "Amount");
                ReportPropertyChanged("Amount");
                OnAmountChanged();
            }
        }
        private Nullable<decimal> _Amount;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<decimal> JedCijena
        {
            get
            {
                return _JedCijena;
            }
            set
            {
                OnJedCijenaChanging(value);
                ReportPropertyChanging("JedCijena");
                // The setter neither rounds nor scales the value, and decimal keeps the scale it
                // arrives with, so 2.50 stays 2.50 rather than becoming 2.5.
                _JedCijena = StructuralObject.SetValidValue(value, "JedCijena");
                ReportPropertyChanged("JedCijena");
                OnJedCijenaChanged();
            }
        }
        private Nullable<decimal> _JedCijena;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<decimal> ActualCost
        {
            get
            {
                return _ActualCost;
            }
            set
            {
                OnActualCostChanging(value);
                ReportPropertyChanging("ActualCost");
                _ActualCost = StructuralObject.SetValidValue(value, "ActualCost");
                ReportPropertyChanged("ActualCost");
                OnActualCostChanged();
            }
        }
        private Nullable<decimal> _ActualCost;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<decimal> PlanedCosts
        {
            get
            {
                return _PlanedCosts;
            }
            set
            {
                OnPlanedCostsChanging(value);
                ReportPropertyChanging("PlanedCosts");
                _PlanedCosts = StructuralObject.SetValidValue(value, "PlanedCosts");
                ReportPropertyChanged("PlanedCosts");
                OnPlanedCostsChanged();
            }
        }
        private Nullable<decimal> _PlanedCosts;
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
                // Currency is a separate nullable string with no link to ProjectPrice or the cost
                // fields, so a row can carry amounts while Currency is null.
                _Currency = StructuralObject.SetValidValue(value, true, "Currency");
                ReportPropertyChanged("Currency");
                OnCurrencyChanged();
            }
        }
        private string _Currency;
        #endregion

        #region Changed Methods
            
        /// <summary>
        /// Each Changing and Changed pair is a void partial method. Any part of this partial class
        /// may implement one, and the setter's call to any pair left unimplemented is dropped
        /// entirely.
        /// </summary>
        partial void OnRedniBrojChanging(Nullable<int> value);
        partial void OnRedniBrojChanged();

        partial void OnResourceNameChanging(string value);
        partial void OnResourceNameChanged();

        partial void OnResourceTypeChanging(string value);
        partial void OnResourceTypeChanged();

        partial void OnProjectPriceChanging(Nullable<decimal> value);
        partial void OnProjectPriceChanged();

        partial void OnValueChanging(string value);
        partial void OnValueChanged();

        partial void OnPlanedAmountChanging(Nullable<decimal> value);
        partial void OnPlanedAmountChanged();

        partial void OnAmountChanging(Nullable<decimal> value);
        partial void OnAmountChanged();

        partial void OnJedCijenaChanging(Nullable<decimal> value);
        partial void OnJedCijenaChanged();

        partial void OnActualCostChanging(Nullable<decimal> value);
        partial void OnActualCostChanged();

        partial void OnPlanedCostsChanging(Nullable<decimal> value);
        partial void OnPlanedCostsChanged();

        partial void OnCurrencyChanging(string value);
        partial void OnCurrencyChanged();
        #endregion

    }
}
