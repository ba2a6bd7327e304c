/*
 * Holds one row of a result set as an Entity Framework complex object with six nullable columns:
 * three strings, an int and two decimals, each kept in a private field behind a property. Every
 * setter runs the same five steps in a fixed order: a Changing hook, ReportPropertyChanging, a
 * validated assignment, ReportPropertyChanged, then a Changed hook. Through ComplexObject, the two
 * reports let the owner and any listeners see old and new values around the write. As a complex
 * type the row has no key.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    /// <summary>A row of the GetProjectResourcesChart function import.</summary>
    [Serializable]
    [EdmComplexType(NamespaceName = "ProjectManagementModel", Name = "GetProjectResourcesChart_Result")]
    [DataContract(IsReference = true)]
    public partial class GetProjectResourcesChart_Result : ComplexObject
    {
        /// <summary>
        /// IsNullable = true marks the column as allowing null, which is why the string setters
        /// below pass true to SetValidValue.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ProjectName
        {
            get { return _ProjectName; }
            set
            {
                // The Changing hook runs while the field still holds the old value, so an
                // implementation in another part of the partial class can compare old and new
                // before anything is reported.
                OnProjectNameChanging(value);
                // Announcing the change before the assignment and confirming it after lets change
                // tracking record the original value. Moving the assignment outside this pair
                // would hide the change from listeners.
                ReportPropertyChanging("ProjectName");
                // With true as the nullability flag, SetValidValue accepts null. With false, a
                // null string would raise an exception instead of being stored.
                _ProjectName = StructuralObject.SetValidValue(value, true, "ProjectName");
                ReportPropertyChanged("ProjectName");
                OnProjectNameChanged();
            }
        }
        private string _ProjectName;
        /// <summary>
        /// C# drops every call to a partial method that has no implementing declaration, including
        /// the evaluation of its arguments. With no body these hooks cost nothing, and being void
        /// they cannot change or veto the value.
        /// </summary>
        partial void OnProjectNameChanging(string value);
        partial void OnProjectNameChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ResourceType
        {
            get { return _ResourceType; }
            set
            {
                OnResourceTypeChanging(value);
                ReportPropertyChanging("ResourceType");
                // ResourceType follows the same order and also accepts null, so a row may carry a
                // project with no type text.
                _ResourceType = StructuralObject.SetValidValue(value, true, "ResourceType");
                ReportPropertyChanged("ResourceType");
                OnResourceTypeChanged();
            }
        }
        private string _ResourceType;
        partial void OnResourceTypeChanging(string value);
        partial void OnResourceTypeChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> Year
        {
            get { return _Year; }
            set
            {
                OnYearChanging(value);
                ReportPropertyChanging("Year");
                // The value-type overload carries no nullability flag. A null Year is stored as
                // null, for example for a row with amounts but no year.
                _Year = StructuralObject.SetValidValue(value, "Year");
                ReportPropertyChanged("Year");
                OnYearChanged();
            }
        }
        private Nullable<int> _Year;
        partial void OnYearChanging(Nullable<int> value);
        partial void OnYearChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> PlanedAmount
        {
            get { return _PlanedAmount; }
            set
            {
                OnPlanedAmountChanging(value);
                ReportPropertyChanging("PlanedAmount");
                // Amount and cost are separate nullable decimals. Nothing here relates them to
                // each other or to Currency, so a null amount beside a set cost is a valid row.
                _PlanedAmount = StructuralObject.SetValidValue(value, "PlanedAmount");
                ReportPropertyChanged("PlanedAmount");
                OnPlanedAmountChanged();
            }
        }
        private Nullable<decimal> _PlanedAmount;
        partial void OnPlanedAmountChanging(Nullable<decimal> value);
        partial void OnPlanedAmountChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> PlanedCost
        {
            get { return _PlanedCost; }
            set
            {
                OnPlanedCostChanging(value);
                ReportPropertyChanging("PlanedCost");
                // PlanedCost is written by the same report-around-assignment sequence, so
                // listeners get one Changing/Changed pair per assignment, even when the new value
                // equals the old.
                _PlanedCost = StructuralObject.SetValidValue(value, "PlanedCost");
                ReportPropertyChanged("PlanedCost");
                OnPlanedCostChanged();
            }
        }
        private Nullable<decimal> _PlanedCost;
        partial void OnPlanedCostChanging(Nullable<decimal> value);
        partial void OnPlanedCostChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Currency
        {
            get { return _Currency; }
            set
            {
                OnCurrencyChanging(value);
                ReportPropertyChanging("Currency");
                // Currency is free text stored beside the two amounts. No check ties it to them or
                // limits its length here.
                _Currency = StructuralObject.SetValidValue(value, true, "Currency");
                ReportPropertyChanged("Currency");
                OnCurrencyChanged();
            }
        }
        private string _Currency;
        partial void OnCurrencyChanging(string value);
        partial void OnCurrencyChanged();

    }
}
