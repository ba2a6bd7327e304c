/*
 * Holds one result row: a Month string, a nullable ActivityMonth, a nullable MonthAmount and a
 * Currency string. The three attributed properties share one setter pattern: a partial Changing
 * hook, ReportPropertyChanging, storage through StructuralObject.SetValidValue,
 * ReportPropertyChanged, then a partial Changed hook, so change tracking sees each assignment.
 * Month has no DataMember or EDM attribute, so data contract serialization skips it.
 */
using System.Data.Objects.DataClasses;

namespace ProjectManagement.Model.EntityDataModel
{
    /// <summary>
    /// A class representing a row from the 'GetActivityAmountsByYearAndProject' function.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="ProjectManagementModel", Name="GetActivityAmountsByYearAndProject_Result")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class GetActivityAmountsByYearAndProject_Result : global::System.Data.Objects.DataClasses.ComplexObject
    {
        #region Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public string Month { get; set; }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> ActivityMonth
        {
            get
            {
                return _ActivityMonth;
            }
            set
            {
                // No equality check comes first, so assigning the current value still raises both
                // notifications; the Changing report must precede the field write and the Changed
                // report must follow it.
                OnActivityMonthChanging(value);
                ReportPropertyChanging("ActivityMonth");
                _ActivityMonth = StructuralObject.SetValidValue(value, "ActivityMonth");
                ReportPropertyChanged("ActivityMonth");
                OnActivityMonthChanged();
            }
        }
        private global::System.Nullable<int> _ActivityMonth;
        /// <summary>
        /// Partial hooks: with no implementation elsewhere in the partial class, these declarations
        /// and their calls in the setter disappear, leaving only the notifications.
        /// </summary>
        partial void OnActivityMonthChanging(global::System.Nullable<int> value);
        partial void OnActivityMonthChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> MonthAmount
        {
            get
            {
                return _MonthAmount;
            }
            set
            {
                OnMonthAmountChanging(value);
                ReportPropertyChanging("MonthAmount");
                // A null MonthAmount is stored as given; no range or sign check applies to the
                // amount.
                _MonthAmount = StructuralObject.SetValidValue(value, "MonthAmount");
                ReportPropertyChanged("MonthAmount");
                OnMonthAmountChanged();
            }
        }
        private global::System.Nullable<decimal> _MonthAmount;
        partial void OnMonthAmountChanging(global::System.Nullable<decimal> value);
        partial void OnMonthAmountChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                // The true argument marks null as acceptable, so a null Currency is stored instead
                // of raising a constraint error.
                _Currency = StructuralObject.SetValidValue(value, true, "Currency");
                ReportPropertyChanged("Currency");
                OnCurrencyChanged();
            }
        }
        /// <summary>
        /// Backing field read directly by the getter; writing it anywhere but the setter bypasses
        /// the change notifications.
        /// </summary>
        private string _Currency;
        partial void OnCurrencyChanging(string value);
        partial void OnCurrencyChanged();
        #endregion
    
    }
}
