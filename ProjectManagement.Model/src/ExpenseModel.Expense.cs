/*
 * Defines the Expense entity of the "ProjectManagementModel" Entity Framework model as an
 * EntityObject that the ObjectContext can track, serialize and relate to other entities. Each
 * mapped scalar property keeps its value in a private field, and the setter wraps the write in
 * ReportPropertyChanging and ReportPropertyChanged so the change tracker sees every assignment.
 * Navigation properties store nothing on the instance; they read and write through the
 * RelationshipManager under fixed association and role names. A second group of unmapped members
 * computes or holds formatted text and totals that callers fill in for display.
 */
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    /// <summary>
    /// EdmEntityType binds this class to the model's "Expense" entity type. DataContract with
    /// IsReference = true makes DataContractSerializer write each object once and refer back to it,
    /// so shared or cyclic graphs reached through the navigation members serialize without endless
    /// recursion.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "Expense")]
    [DataContract(IsReference = true)]
    public class Expense : EntityObject, IDomainObject
    {
        /// <summary>
        /// Backing fields for the mapped scalar properties, one per property. Nullable types match
        /// the columns marked IsNullable = true. The non-nullable value fields (Id, ProjectId,
        /// DateCreated, CreatedBy, DateUpdated, UpdatedBy) start at their type defaults until
        /// CreateExpense or a setter assigns them.
        /// </summary>
        private long _Id;
        private long _ProjectId;
        private string _Name;
        private string _Description;
        private Nullable<long> _ExpenseTypeId;
        private Nullable<DateTime> _ExpenseDate;
        private Nullable<decimal> _Price;
        private string _Registered;
        private Nullable<bool> _IsPlanned;
        private Nullable<bool> _AmortizationTroughProject;
        private DateTime _DateCreated;
        private long _CreatedBy;
        private Nullable<DateTime> _DeactivationDate;
        private Nullable<long> _ActivityId;
        private string _UnitOfMeasure;
        private Nullable<decimal> _Quantity;
        private Nullable<long> _AlternativeCurrencyId;
        private Nullable<decimal> _TaxPercentage;
        private Nullable<decimal> _PriceByUnitOfMeasure;
        private Nullable<bool> _IsAlternativeCurrency;
        private Nullable<decimal> _PriceByUnitOfMeasureAlternative;
        private Nullable<decimal> _TaxAmountAlternative;
        private Nullable<decimal> _PriceAlternative;
        private DateTime _DateUpdated;
        private long _UpdatedBy;

        /// <summary>
        /// Read-only and not marked DataMember, so it is neither mapped nor carried by DataContract
        /// serialization. It is recomputed from IsPlanned on each read.
        /// </summary>
        public string IsPlannedDisplay
        {
            get
            {
                // A null IsPlanned is treated as false, so null and false both give the
                // "Common_No" lex item and only true gives "Common_Yes".
                return this.IsPlanned.GetValueOrDefault(false) == false
                    ? DomainObjectHelpers.GetLexItem("Common_No")
                    : DomainObjectHelpers.GetLexItem("Common_Yes");
            }
        }
        /// <summary>
        /// Tax on Price, computed on each read and neither stored nor serialized. It applies
        /// TaxPercentage as a percentage of Price. The alternative-currency tax is a stored column
        /// instead (TaxAmountAlternative), so the two are not kept in step by this class.
        /// </summary>
        public decimal TaxAmount
        {
            get
            {
                // Divisor that turns TaxPercentage from a percentage into a fraction. It is cast
                // to decimal below so the division happens in decimal, not integer, arithmetic.
                int total = 100;
                // A null, zero or negative Price yields 0 without touching TaxPercentage. A null
                // TaxPercentage becomes 0 in the formula, so it also yields 0.
                if (this.Price.GetValueOrDefault(0) > 0)
                {
                    // Example: Price 250 and TaxPercentage 20 give 250 * 20 / 100 = 50. Price
                    // 19.99 and TaxPercentage 7.5 give 1.49925, which is returned unrounded.
                    return (this.Price.GetValueOrDefault(0) * this.TaxPercentage.GetValueOrDefault(0)) / (decimal)(total);
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// This and the following string and decimal auto-properties have no EdmScalarProperty or
        /// DataMember attribute. They are not persisted, are not reported to the change tracker,
        /// and are dropped by DataContract serialization. They start as null or 0 until a caller
        /// sets them.
        /// </summary>
        public string PriceWithoutTaxDisplay { get; set; }

        public string PriceWithoutTaxAlternativeDisplay { get; set; }

        public string PriceByUnitOfMeasureDisplay { get; set; }

        public string PriceByUnitOfMeasureAlternativeDisplay { get; set; }

        /// <summary>
        /// Plain settable totals. Nothing in this class computes them from Price, Quantity or the
        /// tax fields, so they hold only what a caller last assigned.
        /// </summary>
        public decimal TotalWithoutTaxAlternative { get; set; }

        public decimal TotalWithoutTax { get; set; }

        public string TaxAmountDisplayAlternative { get; set; }

        public string TaxAmountDisplay { get; set; }

        public string PriceAlternativeDisplay { get; set; }

        public string PriceDisplay { get; set; }

        /// <summary>
        /// Factory that fills exactly the properties mapped as non-nullable. It assigns through the
        /// public setters, so each assignment passes SetValidValue and raises change notifications
        /// on the new, still-detached instance. Every nullable property keeps its null default.
        /// </summary>
        public static Expense CreateExpense(long id, long projectId, string name, global::System.DateTime dateCreated, long createdBy, global::System.DateTime dateUpdated, long updatedBy)
        {
            Expense expense = new Expense();
            expense.Id = id;
            expense.ProjectId = projectId;
            // The Name setter passes isNullable false to SetValidValue, so a null name makes this
            // factory throw instead of returning a half-filled entity.
            expense.Name = name;
            expense.DateCreated = dateCreated;
            expense.CreatedBy = createdBy;
            expense.DateUpdated = dateUpdated;
            expense.UpdatedBy = updatedBy;
            return expense;
        }

        /// <summary>
        /// Entity key property. EntityKeyProperty = true makes the context build the EntityKey from
        /// it, so Id identifies the row for updates and for identity resolution within a context.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only the key setter checks for an unchanged value. Assigning the same Id is a
                // no-op and raises no notifications. Every other setter reports a change even when
                // the value is the same.
                if (_Id != value)
                {
                    // ReportPropertyChanging must run before the field is overwritten so the state
                    // entry can capture the original value. ReportPropertyChanged after the write
                    // marks the property modified and raises PropertyChanged.
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    this.ReportPropertyChanged("Id");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ProjectId
        {
            get
            {
                return _ProjectId;
            }
            set
            {
                // Unlike Id, there is no equality check here. Assigning the current ProjectId
                // again still goes through the changing and changed calls.
                this.ReportPropertyChanging("ProjectId");
                _ProjectId = StructuralObject.SetValidValue(value, "ProjectId");
                this.ReportPropertyChanged("ProjectId");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                // The false argument tells SetValidValue the string is not nullable, so null
                // throws a ConstraintException. An empty string is accepted.
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                this.ReportPropertyChanged("Name");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                this.ReportPropertyChanging("Description");
                // The true argument allows null. The nullable strings Registered and UnitOfMeasure
                // use the same pattern.
                _Description = StructuralObject.SetValidValue(value, true, "Description");
                this.ReportPropertyChanged("Description");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> ExpenseTypeId
        {
            get
            {
                return _ExpenseTypeId;
            }
            set
            {
                this.ReportPropertyChanging("ExpenseTypeId");
                _ExpenseTypeId = StructuralObject.SetValidValue(value, "ExpenseTypeId");
                this.ReportPropertyChanged("ExpenseTypeId");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> ExpenseDate
        {
            get
            {
                return _ExpenseDate;
            }
            set
            {
                this.ReportPropertyChanging("ExpenseDate");
                _ExpenseDate = StructuralObject.SetValidValue(value, "ExpenseDate");
                this.ReportPropertyChanged("ExpenseDate");
            }
        }

        /// <summary>
        /// Nullable price. TaxAmount reads it through GetValueOrDefault(0), so null counts as zero
        /// there.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> Price
        {
            get
            {
                return _Price;
            }
            set
            {
                this.ReportPropertyChanging("Price");
                _Price = StructuralObject.SetValidValue(value, "Price");
                this.ReportPropertyChanged("Price");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Registered
        {
            get
            {
                return _Registered;
            }
            set
            {
                this.ReportPropertyChanging("Registered");
                // Stored as free text with nothing in this class validating its content, only
                // nullability.
                _Registered = StructuralObject.SetValidValue(value, true, "Registered");
                this.ReportPropertyChanged("Registered");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<bool> IsPlanned
        {
            get
            {
                return _IsPlanned;
            }
            set
            {
                this.ReportPropertyChanging("IsPlanned");
                _IsPlanned = StructuralObject.SetValidValue(value, "IsPlanned");
                this.ReportPropertyChanged("IsPlanned");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<bool> AmortizationTroughProject
        {
            get
            {
                return _AmortizationTroughProject;
            }
            set
            {
                this.ReportPropertyChanging("AmortizationTroughProject");
                _AmortizationTroughProject = StructuralObject.SetValidValue(value, "AmortizationTroughProject");
                this.ReportPropertyChanged("AmortizationTroughProject");
            }
        }

        /// <summary>
        /// Non-nullable DateTime. An instance built with new rather than CreateExpense holds
        /// DateTime.MinValue here until a value is set.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                this.ReportPropertyChanging("DateCreated");
                _DateCreated = StructuralObject.SetValidValue(value, "DateCreated");
                this.ReportPropertyChanged("DateCreated");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                this.ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, "CreatedBy");
                this.ReportPropertyChanged("CreatedBy");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> DeactivationDate
        {
            get
            {
                return _DeactivationDate;
            }
            set
            {
                this.ReportPropertyChanging("DeactivationDate");
                _DeactivationDate = StructuralObject.SetValidValue(value, "DeactivationDate");
                this.ReportPropertyChanged("DeactivationDate");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> ActivityId
        {
            get
            {
                return _ActivityId;
            }
            set
            {
                this.ReportPropertyChanging("ActivityId");
                _ActivityId = StructuralObject.SetValidValue(value, "ActivityId");
                this.ReportPropertyChanged("ActivityId");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string UnitOfMeasure
        {
            get
            {
                return _UnitOfMeasure;
            }
            set
            {
                this.ReportPropertyChanging("UnitOfMeasure");
                _UnitOfMeasure = StructuralObject.SetValidValue(value, true, "UnitOfMeasure");
                this.ReportPropertyChanged("UnitOfMeasure");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> Quantity
        {
            get
            {
                return _Quantity;
            }
            set
            {
                this.ReportPropertyChanging("Quantity");
                _Quantity = StructuralObject.SetValidValue(value, "Quantity");
                this.ReportPropertyChanged("Quantity");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> AlternativeCurrencyId
        {
            get
            {
                return _AlternativeCurrencyId;
            }
            set
            {
                this.ReportPropertyChanging("AlternativeCurrencyId");
                _AlternativeCurrencyId = StructuralObject.SetValidValue(value, "AlternativeCurrencyId");
                this.ReportPropertyChanged("AlternativeCurrencyId");
            }
        }

        /// <summary>
        /// Read as a percentage by TaxAmount: 20 means twenty percent, not 0.20.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> TaxPercentage
        {
            get
            {
                return _TaxPercentage;
            }
            set
            {
                this.ReportPropertyChanging("TaxPercentage");
                _TaxPercentage = StructuralObject.SetValidValue(value, "TaxPercentage");
                this.ReportPropertyChanged("TaxPercentage");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> PriceByUnitOfMeasure
        {
            get
            {
                return _PriceByUnitOfMeasure;
            }
            set
            {
                this.ReportPropertyChanging("PriceByUnitOfMeasure");
                _PriceByUnitOfMeasure = StructuralObject.SetValidValue(value, "PriceByUnitOfMeasure");
                this.ReportPropertyChanged("PriceByUnitOfMeasure");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<bool> IsAlternativeCurrency
        {
            get
            {
                return _IsAlternativeCurrency;
            }
            set
            {
                this.ReportPropertyChanging("IsAlternativeCurrency");
                _IsAlternativeCurrency = StructuralObject.SetValidValue(value, "IsAlternativeCurrency");
                this.ReportPropertyChanged("IsAlternativeCurrency");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> PriceByUnitOfMeasureAlternative
        {
            get
            {
                return _PriceByUnitOfMeasureAlternative;
            }
            set
            {
                this.ReportPropertyChanging("PriceByUnitOfMeasureAlternative");
                _PriceByUnitOfMeasureAlternative = StructuralObject.SetValidValue(value, "PriceByUnitOfMeasureAlternative");
                this.ReportPropertyChanged("PriceByUnitOfMeasureAlternative");
            }
        }

        /// <summary>
        /// Stored column, in contrast with the computed TaxAmount. Setting Price or TaxPercentage
        /// does not update it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> TaxAmountAlternative
        {
            get
            {
                return _TaxAmountAlternative;
            }
            set
            {
                this.ReportPropertyChanging("TaxAmountAlternative");
                _TaxAmountAlternative = StructuralObject.SetValidValue(value, "TaxAmountAlternative");
                this.ReportPropertyChanged("TaxAmountAlternative");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> PriceAlternative
        {
            get
            {
                return _PriceAlternative;
            }
            set
            {
                this.ReportPropertyChanging("PriceAlternative");
                _PriceAlternative = StructuralObject.SetValidValue(value, "PriceAlternative");
                this.ReportPropertyChanged("PriceAlternative");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime DateUpdated
        {
            get
            {
                return _DateUpdated;
            }
            set
            {
                this.ReportPropertyChanging("DateUpdated");
                _DateUpdated = StructuralObject.SetValidValue(value, "DateUpdated");
                this.ReportPropertyChanged("DateUpdated");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long UpdatedBy
        {
            get
            {
                return _UpdatedBy;
            }
            set
            {
                this.ReportPropertyChanging("UpdatedBy");
                _UpdatedBy = StructuralObject.SetValidValue(value, "UpdatedBy");
                this.ReportPropertyChanged("UpdatedBy");
            }
        }

        /// <summary>
        /// XmlIgnore and SoapIgnore keep XmlSerializer and SOAP formatting from walking into
        /// related entities. DataMember still lets DataContractSerializer include them, relying on
        /// IsReference for cycles. The Edm attribute names the association and the target role.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Expense_Activity", "Activity")]
        public Activity Activity
        {
            get
            {
                // Returns whatever the EntityReference currently holds, so it is null when no
                // related Activity is loaded or attached. Setting it replaces the relationship
                // through the same reference object.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_Expense_Activity", "Activity").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_Expense_Activity", "Activity").Value = value;
            }
        }

        /// <summary>
        /// Exposes the EntityReference itself, so callers can load the related entity or inspect
        /// the relationship rather than just the value. Browsable(false) hides it from design-time
        /// property grids.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Activity> ActivityReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_Expense_Activity", "Activity");
            }
            set
            {
                // A null assignment is ignored and leaves the existing reference in place.
                // Non-null references are handed to InitializeRelatedReference, which lets a
                // deserialized reference be reattached to this entity.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Activity>("ProjectManagementModel.FK_Expense_Activity", "Activity", value);
                }
            }
        }

        /// <summary>
        /// Same pattern as Activity for the FK_Expense_Currency association. The scalar
        /// AlternativeCurrencyId sits beside it, but this class does nothing itself to keep the two
        /// in step.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Expense_Currency", "Currency")]
        public Currency Currency
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Currency>("ProjectManagementModel.FK_Expense_Currency", "Currency").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Currency>("ProjectManagementModel.FK_Expense_Currency", "Currency").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Currency> CurrencyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Currency>("ProjectManagementModel.FK_Expense_Currency", "Currency");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Currency>("ProjectManagementModel.FK_Expense_Currency", "Currency", value);
                }
            }
        }

        /// <summary>
        /// Same pattern for the FK_Expense_ExpenseType association, alongside the scalar
        /// ExpenseTypeId.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Expense_ExpenseType", "ExpenseType")]
        public ExpenseType ExpenseType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExpenseType>("ProjectManagementModel.FK_Expense_ExpenseType", "ExpenseType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExpenseType>("ProjectManagementModel.FK_Expense_ExpenseType", "ExpenseType").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<ExpenseType> ExpenseTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExpenseType>("ProjectManagementModel.FK_Expense_ExpenseType", "ExpenseType");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ExpenseType>("ProjectManagementModel.FK_Expense_ExpenseType", "ExpenseType", value);
                }
            }
        }

        /// <summary>
        /// Same pattern for the FK_Expense_Project association, alongside the non-nullable
        /// ProjectId.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Expense_Project", "Project")]
        public Project Project
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Expense_Project", "Project").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Expense_Project", "Project").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Project> ProjectReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Expense_Project", "Project");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Project>("ProjectManagementModel.FK_Expense_Project", "Project", value);
                }
            }
        }

        /// <summary>
        /// Same pattern for the FK_Expense_User association. No scalar property in this class is
        /// named after this role.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Expense_User", "User")]
        public User User
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_Expense_User", "User").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_Expense_User", "User").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<User> UserReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_Expense_User", "User");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("ProjectManagementModel.FK_Expense_User", "User", value);
                }
            }
        }

        /// <summary>
        /// Collection side of FK_ExpenseActivity_Expense. The getter returns the live
        /// EntityCollection from the RelationshipManager, so adding or removing items changes the
        /// relationships tracked for this Expense.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ExpenseActivity_Expense", "ExpenseActivity")]
        public EntityCollection<ExpenseActivity> ExpenseActivities
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ExpenseActivity>("ProjectManagementModel.FK_ExpenseActivity_Expense", "ExpenseActivity");
            }
            set
            {
                // As with the reference setters, null is ignored. A non-null collection is passed
                // to InitializeRelatedCollection, which lets deserialization attach a rebuilt
                // collection to this entity.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ExpenseActivity>("ProjectManagementModel.FK_ExpenseActivity_Expense", "ExpenseActivity", value);
                }
            }
        }
    }
}
