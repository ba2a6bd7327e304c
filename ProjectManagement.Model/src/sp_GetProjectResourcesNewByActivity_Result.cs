/*
 * Holds one row of ten nullable values, mapped through EdmComplexTypeAttribute onto the model's
 * complex type of the same name. The values mix resource text, an activity name, decimal amounts
 * and a currency. Each property pairs a private field with a setter that calls its partial
 * Changing hook, ReportPropertyChanging, StructuralObject.SetValidValue, ReportPropertyChanged and
 * its partial Changed hook, in that order. Because every property accepts null, the class has only
 * its default constructor and any subset of fields may be left unset. DataContract with
 * IsReference=true keeps object identity when the row is serialized.
 */
namespace ProjectManagement.Model.EntityDataModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference=true)]
    [EdmComplexTypeAttribute(NamespaceName="ProjectManagementModel", Name="sp_GetProjectResourcesNewByActivity_Result")]
    public partial class sp_GetProjectResourcesNewByActivity_Result : ComplexObject
    {
        #region Properties
        /// <summary>
        /// EntityKeyProperty=false is required because a complex type has no key. IsNullable=true
        /// tells the model that RedniBroj may be null.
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
                // The hook receives the new value while _RedniBroj still holds the old one, so an
                // implementation can compare the two or throw before anything is notified.
                OnRedniBrojChanging(value);
                // The changing notice goes out before the assignment so listeners can read the old
                // value. The name string must equal the property name, or name-based listeners
                // will not match.
                ReportPropertyChanging("RedniBroj");
                // For a nullable int, SetValidValue returns the value as is, so null and any int
                // pass unchanged.
                _RedniBroj = StructuralObject.SetValidValue(value, "RedniBroj");
                // The setter has no equality check, so assigning the same value twice raises this
                // notice both times.
                ReportPropertyChanged("RedniBroj");
                OnRedniBrojChanged();
            }
        }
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
                // The true flag accepts null. With false, a null would throw here after the
                // changing notice had already been raised.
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
        public string ResourceDescription
        {
            get
            {
                return _ResourceDescription;
            }
            set
            {
                OnResourceDescriptionChanging(value);
                ReportPropertyChanging("ResourceDescription");
                // ResourceDescription follows the same steps as ResourceName, and the setter
                // stores it without trimming or length checks.
                _ResourceDescription = StructuralObject.SetValidValue(value, true, "ResourceDescription");
                ReportPropertyChanged("ResourceDescription");
                OnResourceDescriptionChanged();
            }
        }
        private string _ResourceDescription;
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
                // Example: setting Amount from 4 to 6 calls OnAmountChanging(6) while _Amount is
                // still 4. It then notifies, stores 6, notifies again and calls OnAmountChanged
                // with 6 already in place.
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
                // Value is a string beside decimal amounts. Only its null flag is checked, so any
                // text is stored as given.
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
        public Nullable<decimal> Cost
        {
            get
            {
                return _Cost;
            }
            set
            {
                OnCostChanging(value);
                ReportPropertyChanging("Cost");
                // Cost is stored as given. The setter computes nothing from Amount or JedCijena,
                // so a Cost set here is not checked against them.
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
                // Decimal keeps the scale it is given and the setter does not round, so 10.00
                // stays 10.00.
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
                // Currency accepts null and is not linked to Cost or JedCijena, so any amount may
                // appear with a null Currency.
                _Currency = StructuralObject.SetValidValue(value, true, "Currency");
                ReportPropertyChanged("Currency");
                OnCurrencyChanged();
            }
        }
        private string _Currency;
        #endregion

        #region Changed Methods
            
        /// <summary>
        /// These are the partial hook pairs for all ten properties. Only implemented ones run;
        /// calls to the others are dropped.
        /// </summary>
        partial void OnRedniBrojChanging(Nullable<int> value);
        partial void OnRedniBrojChanged();

        partial void OnResourceNameChanging(string value);
        partial void OnResourceNameChanged();

        partial void OnResourceTypeChanging(string value);
        partial void OnResourceTypeChanged();

        partial void OnActivityChanging(string value);
        partial void OnActivityChanged();

        partial void OnResourceDescriptionChanging(string value);
        partial void OnResourceDescriptionChanged();

        partial void OnAmountChanging(Nullable<decimal> value);
        partial void OnAmountChanged();

        partial void OnValueChanging(string value);
        partial void OnValueChanged();

        partial void OnCostChanging(Nullable<decimal> value);
        partial void OnCostChanged();

        partial void OnJedCijenaChanging(Nullable<decimal> value);
        partial void OnJedCijenaChanged();

        partial void OnCurrencyChanging(string value);
        partial void OnCurrencyChanged();
        #endregion

    }
}
