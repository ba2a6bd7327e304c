/*
 * Holds one row returned by the GetFinanceReview function import: project name, organization unit
 * and category as text, a year, budget and expense amounts, and a currency. As a ComplexObject it
 * has no key, so two rows with equal values are still separate objects. Every property is
 * nullable, so code reading these rows must handle null in each field. The Serializable and
 * DataContract attributes let rows cross binary or data-contract serialization, and IsReference =
 * true keeps shared references intact.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    /// <summary>A row of the GetFinanceReview function import.</summary>
    [Serializable]
    [EdmComplexType(NamespaceName = "ProjectManagementModel", Name = "GetFinanceReview_Result")]
    [DataContract(IsReference = true)]
    public partial class GetFinanceReview_Result : ComplexObject
    {
        /// <summary>
        /// Each setter follows the same order as the entity classes: the Changing hook,
        /// ReportPropertyChanging, the write, ReportPropertyChanged, then the Changed hook.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ProjectName
        {
            get { return _ProjectName; }
            set
            {
                OnProjectNameChanging(value);
                ReportPropertyChanging("ProjectName");
                // Passing true lets a null project name be stored, matching IsNullable = true on
                // the attribute.
                _ProjectName = StructuralObject.SetValidValue(value, true, "ProjectName");
                ReportPropertyChanged("ProjectName");
                OnProjectNameChanged();
            }
        }
        private string _ProjectName;
        partial void OnProjectNameChanging(string value);
        partial void OnProjectNameChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string OrganizationUnit
        {
            get { return _OrganizationUnit; }
            set
            {
                OnOrganizationUnitChanging(value);
                ReportPropertyChanging("OrganizationUnit");
                _OrganizationUnit = StructuralObject.SetValidValue(value, true, "OrganizationUnit");
                ReportPropertyChanged("OrganizationUnit");
                OnOrganizationUnitChanged();
            }
        }
        private string _OrganizationUnit;
        partial void OnOrganizationUnitChanging(string value);
        partial void OnOrganizationUnitChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ProjectCategory
        {
            get { return _ProjectCategory; }
            set
            {
                OnProjectCategoryChanging(value);
                ReportPropertyChanging("ProjectCategory");
                _ProjectCategory = StructuralObject.SetValidValue(value, true, "ProjectCategory");
                ReportPropertyChanged("ProjectCategory");
                OnProjectCategoryChanged();
            }
        }
        private string _ProjectCategory;
        partial void OnProjectCategoryChanging(string value);
        partial void OnProjectCategoryChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> Year
        {
            // Year is Nullable<int>, so a lifted comparison such as Year > 0 is false when it is
            // null. Rows without a year drop out of such filters.
            get { return _Year; }
            set
            {
                OnYearChanging(value);
                ReportPropertyChanging("Year");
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
        public Nullable<decimal> Budget
        {
            // Budget and Expenses are Nullable<decimal>, and C# lifts arithmetic to null. With
            // Budget 1000 and Expenses null, Budget - Expenses is null, not 1000.
            // GetValueOrDefault() yields 0 for a missing amount instead.
            get { return _Budget; }
            set
            {
                OnBudgetChanging(value);
                ReportPropertyChanging("Budget");
                _Budget = StructuralObject.SetValidValue(value, "Budget");
                ReportPropertyChanged("Budget");
                OnBudgetChanged();
            }
        }
        private Nullable<decimal> _Budget;
        partial void OnBudgetChanging(Nullable<decimal> value);
        partial void OnBudgetChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> Expenses
        {
            // LINQ Sum over Nullable<decimal> skips null values, so Expenses of 10, null and 5
            // across three rows total 15.
            get { return _Expenses; }
            set
            {
                OnExpensesChanging(value);
                ReportPropertyChanging("Expenses");
                _Expenses = StructuralObject.SetValidValue(value, "Expenses");
                ReportPropertyChanged("Expenses");
                OnExpensesChanged();
            }
        }
        private Nullable<decimal> _Expenses;
        partial void OnExpensesChanging(Nullable<decimal> value);
        partial void OnExpensesChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Currency
        {
            // Currency is a separate string, and nothing in this class ties it to Budget or
            // Expenses. A total across rows with different Currency values adds amounts in
            // different currencies.
            get { return _Currency; }
            set
            {
                OnCurrencyChanging(value);
                ReportPropertyChanging("Currency");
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
