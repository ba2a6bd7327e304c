/*
 * Defines four serializable Entity Framework complex types. Each is a flat row shape whose
 * properties are filled from query results and can be sent across service boundaries by
 * DataContractSerializer. Every property wraps a private backing field: the getter returns the
 * field unchanged, and the setter reports the change to Entity Framework before and after storing
 * the value returned by StructuralObject.SetValidValue. Non-nullable string properties reject null
 * at assignment, while Nullable<T> and nullable string properties accept it. Each static Create
 * method builds an instance through those same setters, so it enforces the same null rules as
 * direct assignment.
 */
namespace ProjectManagement.Model.EntityDataModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    /// <summary>
    /// Row shape registered under the conceptual-model namespace and name given in EdmComplexType;
    /// these must match the model exactly, or Entity Framework cannot map result columns onto this
    /// type. IsReference = true makes DataContractSerializer keep object identity, so an instance
    /// referenced twice in one graph is written once and restored as one shared object. Every
    /// member here is a string, including IsClosed, Influence, Priority and Solved, so callers
    /// receive the text as stored and do any parsing themselves.
    /// </summary>
    [Serializable]
    [EdmComplexType(NamespaceName = "ProjectManagementModel", Name = "sp_GetProjectAlterations_Result")]
    [DataContract(IsReference = true)]
    public class sp_GetProjectAlterations_Result : ComplexObject
    {
        #region Primitive Properties


        /// <summary>
        /// Backing fields change only through the property setters; writing one directly would skip
        /// both the null check and the change notifications that Entity Framework relies on.
        /// </summary>
        private string _AlterationName;

        private string _IsClosed;

        /// <summary>
        /// _AlterationUsers and _AlterationActivities are the only fields of this type whose
        /// properties allow null, which is why the factory method below takes no parameter for
        /// them.
        /// </summary>
        private string _AlterationUsers;

        private string _AlterationActivities;

        private string _Influence;

        private string _Priority;

        private string _Solved;

        #endregion
        #region Factory Method

        /// <summary>
        /// Create a new sp_GetProjectAlterations_Result object.
        /// </summary>
        /// <param name="alterationName">Initial value of the AlterationName property.</param>
        /// <param name="isClosed">Initial value of the IsClosed property.</param>
        /// <param name="influence">Initial value of the Influence property.</param>
        /// <param name="priority">Initial value of the Priority property.</param>
        /// <param name="solved">Initial value of the Solved property.</param>
        public static sp_GetProjectAlterations_Result Createsp_GetProjectAlterations_Result(global::System.String alterationName, global::System.String isClosed, global::System.String influence, global::System.String priority, global::System.String solved)
        {
            // Assigns through the public setters rather than the fields, so a null alterationName,
            // isClosed, influence, priority or solved throws from SetValidValue at that assignment
            // and no instance is returned. AlterationUsers and AlterationActivities stay null on
            // the result until a caller sets them.
            sp_GetProjectAlterations_Result sp_GetProjectAlterations_Result = new sp_GetProjectAlterations_Result();
            sp_GetProjectAlterations_Result.AlterationName = alterationName;
            sp_GetProjectAlterations_Result.IsClosed = isClosed;
            sp_GetProjectAlterations_Result.Influence = influence;
            sp_GetProjectAlterations_Result.Priority = priority;
            sp_GetProjectAlterations_Result.Solved = solved;
            return sp_GetProjectAlterations_Result;
        }

        #endregion

        #region Primitive Properties
        /// <summary>
        /// IsNullable = false tells the model this column cannot be null, and the setter enforces
        /// the same rule at runtime by passing false to SetValidValue; if the column's nullability
        /// changes, the attribute and that argument must change together.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string AlterationName
        {
            get
            {
                // No check on read: an instance made with new instead of the factory returns null
                // here until the setter has run, even though the property is declared
                // non-nullable.
                return this._AlterationName;
            }
            set
            {
                // ReportPropertyChanging must run before the field is written and
                // ReportPropertyChanged after it; Entity Framework uses this pair to record the
                // change on whatever object holds this complex object, so dropping or reordering
                // either call can leave the change untracked. The string passed must equal the
                // property name exactly.
                this.ReportPropertyChanging("AlterationName");
                // With isNullable false, a null value raises a ConstraintException that names
                // AlterationName. Because this happens after ReportPropertyChanging, the changing
                // notification has already gone out while the field keeps its old value.
                this._AlterationName = StructuralObject.SetValidValue(value, false, "AlterationName");
                this.ReportPropertyChanged("AlterationName");
            }
        }
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string IsClosed
        {
            get
            {
                return this._IsClosed;
            }
            set
            {
                this.ReportPropertyChanging("IsClosed");
                // Same rule as AlterationName: null throws, but an empty string is accepted
                // because SetValidValue rejects only null.
                this._IsClosed = StructuralObject.SetValidValue(value, false, "IsClosed");
                this.ReportPropertyChanged("IsClosed");
            }
        }
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string AlterationUsers
        {
            get
            {
                return this._AlterationUsers;
            }
            set
            {
                this.ReportPropertyChanging("AlterationUsers");
                // Passing true lets null through unchanged, so any reader of AlterationUsers must
                // handle null; the attribute on this property states the same.
                this._AlterationUsers = StructuralObject.SetValidValue(value, true, "AlterationUsers");
                this.ReportPropertyChanged("AlterationUsers");
            }
        }
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string AlterationActivities
        {
            get
            {
                return this._AlterationActivities;
            }
            set
            {
                this.ReportPropertyChanging("AlterationActivities");
                // Nullable like AlterationUsers; a null value is stored as is and raises no error.
                this._AlterationActivities = StructuralObject.SetValidValue(value, true, "AlterationActivities");
                this.ReportPropertyChanged("AlterationActivities");
            }
        }
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Influence
        {
            get
            {
                return this._Influence;
            }
            set
            {
                this.ReportPropertyChanging("Influence");
                // Influence rejects null like the other non-nullable strings; the exception names
                // Influence, so a failing row can be traced to this column.
                this._Influence = StructuralObject.SetValidValue(value, false, "Influence");
                this.ReportPropertyChanged("Influence");
            }
        }
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Priority
        {
            get
            {
                return this._Priority;
            }
            set
            {
                this.ReportPropertyChanging("Priority");
                // Priority is kept as text; no ordering or numeric range is checked, so any
                // non-null string is accepted.
                this._Priority = StructuralObject.SetValidValue(value, false, "Priority");
                this.ReportPropertyChanged("Priority");
            }
        }
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Solved
        {
            get
            {
                return this._Solved;
            }
            set
            {
                this.ReportPropertyChanging("Solved");
                // Solved is non-nullable text; as with IsClosed, its content is not validated
                // beyond rejecting null.
                this._Solved = StructuralObject.SetValidValue(value, false, "Solved");
                this.ReportPropertyChanged("Solved");
            }
        }

        #endregion

    }

    /// <summary>
    /// Row shape for a project's basic data. Name, Manager and ProjectNumber are the only
    /// non-nullable members; every other property, including the decimal and DateTime ones, may be
    /// null. Unlike the alterations type, each backing field is declared directly above its
    /// property.
    /// </summary>
    [Serializable]
    [EdmComplexType(NamespaceName = "ProjectManagementModel", Name = "sp_GetProjectBasicData_Result")]
    [DataContract(IsReference = true)]
    public class sp_GetProjectBasicData_Result : ComplexObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new sp_GetProjectBasicData_Result object.
        /// </summary>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="manager">Initial value of the Manager property.</param>
        /// <param name="projectNumber">Initial value of the ProjectNumber property.</param>
        public static sp_GetProjectBasicData_Result Createsp_GetProjectBasicData_Result(global::System.String name, global::System.String manager, global::System.String projectNumber)
        {
            // Only the three non-nullable properties are parameters. Assignment runs Name, then
            // Manager, then ProjectNumber, so a null manager throws after Name has already been
            // set on an instance that is then discarded. Every other property stays null.
            sp_GetProjectBasicData_Result sp_GetProjectBasicData_Result = new sp_GetProjectBasicData_Result();
            sp_GetProjectBasicData_Result.Name = name;
            sp_GetProjectBasicData_Result.Manager = manager;
            sp_GetProjectBasicData_Result.ProjectNumber = projectNumber;
            return sp_GetProjectBasicData_Result;
        }

        #endregion

        #region Primitive Properties
        /// <summary>
        /// _Name is null on a new instance until the setter runs; the getter does no check, so an
        /// instance created with new can report null from this non-nullable property.
        /// </summary>
        private string _Name;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                // Null throws a ConstraintException naming Name, after the changing notification
                // has already been sent.
                this._Name = StructuralObject.SetValidValue(value, false, "Name");
                this.ReportPropertyChanged("Name");
            }
        }

        private string _ProjectCategory;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string ProjectCategory
        {
            get
            {
                return this._ProjectCategory;
            }
            set
            {
                this.ReportPropertyChanging("ProjectCategory");
                // true allows null, matching IsNullable = true on the attribute; ProjectCategory
                // is free text with no list of allowed values checked here.
                this._ProjectCategory = StructuralObject.SetValidValue(value, true, "ProjectCategory");
                this.ReportPropertyChanged("ProjectCategory");
            }
        }

        private string _ProjectStatus;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string ProjectStatus
        {
            get
            {
                return this._ProjectStatus;
            }
            set
            {
                this.ReportPropertyChanging("ProjectStatus");
                // Nullable string like ProjectCategory; any value, including null or empty, is
                // stored.
                this._ProjectStatus = StructuralObject.SetValidValue(value, true, "ProjectStatus");
                this.ReportPropertyChanged("ProjectStatus");
            }
        }

        /// <summary>
        /// Nullable&lt;decimal&gt; backing field, so a missing price stays null rather than
        /// becoming 0, and readers can tell "no price" apart from a zero price.
        /// </summary>
        private global::System.Nullable<global::System.Decimal> _ProjectPrice;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.Decimal> ProjectPrice
        {
            get
            {
                return this._ProjectPrice;
            }
            set
            {
                this.ReportPropertyChanging("ProjectPrice");
                // This SetValidValue overload for Nullable<decimal> takes no isNullable flag and
                // returns the value unchanged, so null, zero and negative amounts are all
                // accepted; no range is enforced.
                this._ProjectPrice = StructuralObject.SetValidValue(value, "ProjectPrice");
                this.ReportPropertyChanged("ProjectPrice");
            }
        }

        private string _Manager;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Manager
        {
            get
            {
                return this._Manager;
            }
            set
            {
                this.ReportPropertyChanging("Manager");
                // Manager is one of the three required members; null throws here just as it does
                // through the factory.
                this._Manager = StructuralObject.SetValidValue(value, false, "Manager");
                this.ReportPropertyChanged("Manager");
            }
        }

        /// <summary>
        /// StartDate and EndDate are stored independently; nothing here checks that EndDate falls
        /// on or after StartDate, so either may be null or may come before the other.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _StartDate;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.DateTime> StartDate
        {
            get
            {
                return this._StartDate;
            }
            set
            {
                this.ReportPropertyChanging("StartDate");
                // Nullable<DateTime> overload: the value, including null, is stored as given, with
                // no time-zone or range check.
                this._StartDate = StructuralObject.SetValidValue(value, "StartDate");
                this.ReportPropertyChanged("StartDate");
            }
        }

        private global::System.Nullable<global::System.DateTime> _EndDate;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.DateTime> EndDate
        {
            get
            {
                return this._EndDate;
            }
            set
            {
                this.ReportPropertyChanging("EndDate");
                // Same as StartDate: null is kept and no ordering against StartDate is checked.
                this._EndDate = StructuralObject.SetValidValue(value, "EndDate");
                this.ReportPropertyChanged("EndDate");
            }
        }

        private string _ProjectNumber;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string ProjectNumber
        {
            get
            {
                return this._ProjectNumber;
            }
            set
            {
                this.ReportPropertyChanging("ProjectNumber");
                // ProjectNumber is required and kept as text; uniqueness and format are not
                // checked by this type.
                this._ProjectNumber = StructuralObject.SetValidValue(value, false, "ProjectNumber");
                this.ReportPropertyChanged("ProjectNumber");
            }
        }

        /// <summary>
        /// CurrencySymbol is stored separately from ProjectPrice and not linked to it here, so a
        /// price may arrive with a null symbol or a symbol with a null price.
        /// </summary>
        private string _CurrencySymbol;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string CurrencySymbol
        {
            get
            {
                return this._CurrencySymbol;
            }
            set
            {
                this.ReportPropertyChanging("CurrencySymbol");
                this._CurrencySymbol = StructuralObject.SetValidValue(value, true, "CurrencySymbol");
                this.ReportPropertyChanged("CurrencySymbol");
            }
        }

        private string _ProjectApplied;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string ProjectApplied
        {
            get
            {
                return this._ProjectApplied;
            }
            set
            {
                this.ReportPropertyChanging("ProjectApplied");
                // Nullable text; null and empty values are both stored without error.
                this._ProjectApplied = StructuralObject.SetValidValue(value, true, "ProjectApplied");
                this.ReportPropertyChanged("ProjectApplied");
            }
        }

        /// <summary>
        /// ProjectUsers and ProjectLocations are single strings rather than collections, so any
        /// list they carry comes in one text value that callers must split themselves.
        /// </summary>
        private string _ProjectUsers;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string ProjectUsers
        {
            get
            {
                return this._ProjectUsers;
            }
            set
            {
                this.ReportPropertyChanging("ProjectUsers");
                this._ProjectUsers = StructuralObject.SetValidValue(value, true, "ProjectUsers");
                this.ReportPropertyChanged("ProjectUsers");
            }
        }

        private string _ProjectLocations;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string ProjectLocations
        {
            get
            {
                return this._ProjectLocations;
            }
            set
            {
                this.ReportPropertyChanging("ProjectLocations");
                // Nullable, so a project with no locations may arrive as null rather than as an
                // empty string.
                this._ProjectLocations = StructuralObject.SetValidValue(value, true, "ProjectLocations");
                this.ReportPropertyChanged("ProjectLocations");
            }
        }

        /// <summary>
        /// AccordanceWith is optional text; null passes SetValidValue because true is passed.
        /// </summary>
        private string _AccordanceWith;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string AccordanceWith
        {
            get
            {
                return this._AccordanceWith;
            }
            set
            {
                this.ReportPropertyChanging("AccordanceWith");
                this._AccordanceWith = StructuralObject.SetValidValue(value, true, "AccordanceWith");
                this.ReportPropertyChanged("AccordanceWith");
            }
        }

        #endregion

    }

    /// <summary>
    /// Has the same members and null rules as sp_GetProjectBasicData_Result plus two nullable
    /// decimals, ResourceCosts and PlanedResourceCosts. The two types share no base class, so a
    /// change to a shared property must be made in both.
    /// </summary>
    [Serializable]
    [EdmComplexType(NamespaceName = "ProjectManagementModel", Name = "sp_GetProjectBasicDataNew_Result")]
    [DataContract(IsReference = true)]
    public class sp_GetProjectBasicDataNew_Result : ComplexObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new sp_GetProjectBasicDataNew_Result object.
        /// </summary>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="manager">Initial value of the Manager property.</param>
        /// <param name="projectNumber">Initial value of the ProjectNumber property.</param>
        public static sp_GetProjectBasicDataNew_Result Createsp_GetProjectBasicDataNew_Result(global::System.String name, global::System.String manager, global::System.String projectNumber)
        {
            // Same effect as the factory of sp_GetProjectBasicData_Result: null name, manager or
            // projectNumber throws in that order, and every other property, including the two cost
            // properties, stays null.
            sp_GetProjectBasicDataNew_Result sp_GetProjectBasicDataNew_Result = new sp_GetProjectBasicDataNew_Result();
            sp_GetProjectBasicDataNew_Result.Name = name;
            sp_GetProjectBasicDataNew_Result.Manager = manager;
            sp_GetProjectBasicDataNew_Result.ProjectNumber = projectNumber;
            return sp_GetProjectBasicDataNew_Result;
        }

        #endregion

        #region Primitive Properties
        /// <summary>
        /// Null until set, as in the other basic-data type; a non-nullable declaration does not
        /// give the field a default value.
        /// </summary>
        private string _Name;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                // Null throws a ConstraintException naming Name.
                this._Name = StructuralObject.SetValidValue(value, false, "Name");
                this.ReportPropertyChanged("Name");
            }
        }

        private string _ProjectCategory;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string ProjectCategory
        {
            get
            {
                return this._ProjectCategory;
            }
            set
            {
                this.ReportPropertyChanging("ProjectCategory");
                this._ProjectCategory = StructuralObject.SetValidValue(value, true, "ProjectCategory");
                this.ReportPropertyChanged("ProjectCategory");
            }
        }

        private string _ProjectStatus;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string ProjectStatus
        {
            get
            {
                return this._ProjectStatus;
            }
            set
            {
                this.ReportPropertyChanging("ProjectStatus");
                this._ProjectStatus = StructuralObject.SetValidValue(value, true, "ProjectStatus");
                this.ReportPropertyChanged("ProjectStatus");
            }
        }

        private global::System.Nullable<global::System.Decimal> _ProjectPrice;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.Decimal> ProjectPrice
        {
            get
            {
                return this._ProjectPrice;
            }
            set
            {
                this.ReportPropertyChanging("ProjectPrice");
                // Stored as given, including null or negative values; no link to CurrencySymbol is
                // enforced.
                this._ProjectPrice = StructuralObject.SetValidValue(value, "ProjectPrice");
                this.ReportPropertyChanged("ProjectPrice");
            }
        }

        /// <summary>
        /// ResourceCosts and PlanedResourceCosts are neither compared with nor derived from
        /// ProjectPrice here; each holds exactly the value assigned, so a null means the value was
        /// absent rather than zero.
        /// </summary>
        private global::System.Nullable<global::System.Decimal> _ResourceCosts;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.Decimal> ResourceCosts
        {
            get
            {
                return this._ResourceCosts;
            }
            set
            {
                this.ReportPropertyChanging("ResourceCosts");
                // The Nullable<decimal> overload returns the value unchanged; a ResourceCosts of 0
                // stays 0 and null stays null.
                this._ResourceCosts = StructuralObject.SetValidValue(value, "ResourceCosts");
                this.ReportPropertyChanged("ResourceCosts");
            }
        }

        /// <summary>
        /// The field, the property and the three string arguments in its setter all use the name
        /// PlanedResourceCosts; renaming the property means editing every one of them and the model
        /// mapping together.
        /// </summary>
        private global::System.Nullable<global::System.Decimal> _PlanedResourceCosts;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.Decimal> PlanedResourceCosts
        {
            get
            {
                return this._PlanedResourceCosts;
            }
            set
            {
                this.ReportPropertyChanging("PlanedResourceCosts");
                this._PlanedResourceCosts = StructuralObject.SetValidValue(value, "PlanedResourceCosts");
                this.ReportPropertyChanged("PlanedResourceCosts");
            }
        }

        private string _Manager;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Manager
        {
            get
            {
                return this._Manager;
            }
            set
            {
                this.ReportPropertyChanging("Manager");
                // Required member; a null manager throws here after ReportPropertyChanging has
                // already been called.
                this._Manager = StructuralObject.SetValidValue(value, false, "Manager");
                this.ReportPropertyChanged("Manager");
            }
        }

        private global::System.Nullable<global::System.DateTime> _StartDate;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.DateTime> StartDate
        {
            get
            {
                return this._StartDate;
            }
            set
            {
                this.ReportPropertyChanging("StartDate");
                // No check against EndDate; either date may be null.
                this._StartDate = StructuralObject.SetValidValue(value, "StartDate");
                this.ReportPropertyChanged("StartDate");
            }
        }

        private global::System.Nullable<global::System.DateTime> _EndDate;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.DateTime> EndDate
        {
            get
            {
                return this._EndDate;
            }
            set
            {
                this.ReportPropertyChanging("EndDate");
                this._EndDate = StructuralObject.SetValidValue(value, "EndDate");
                this.ReportPropertyChanged("EndDate");
            }
        }

        private string _ProjectNumber;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string ProjectNumber
        {
            get
            {
                return this._ProjectNumber;
            }
            set
            {
                this.ReportPropertyChanging("ProjectNumber");
                // Required text; only null is rejected.
                this._ProjectNumber = StructuralObject.SetValidValue(value, false, "ProjectNumber");
                this.ReportPropertyChanged("ProjectNumber");
            }
        }

        private string _CurrencySymbol;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string CurrencySymbol
        {
            get
            {
                return this._CurrencySymbol;
            }
            set
            {
                this.ReportPropertyChanging("CurrencySymbol");
                // Optional text, not tied to any of the decimal properties.
                this._CurrencySymbol = StructuralObject.SetValidValue(value, true, "CurrencySymbol");
                this.ReportPropertyChanged("CurrencySymbol");
            }
        }

        private string _ProjectApplied;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string ProjectApplied
        {
            get
            {
                return this._ProjectApplied;
            }
            set
            {
                this.ReportPropertyChanging("ProjectApplied");
                this._ProjectApplied = StructuralObject.SetValidValue(value, true, "ProjectApplied");
                this.ReportPropertyChanged("ProjectApplied");
            }
        }

        private string _ProjectUsers;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string ProjectUsers
        {
            get
            {
                return this._ProjectUsers;
            }
            set
            {
                this.ReportPropertyChanging("ProjectUsers");
                // Whole list of users in one nullable string, as in the other basic-data type.
                this._ProjectUsers = StructuralObject.SetValidValue(value, true, "ProjectUsers");
                this.ReportPropertyChanged("ProjectUsers");
            }
        }

        private string _ProjectLocations;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string ProjectLocations
        {
            get
            {
                return this._ProjectLocations;
            }
            set
            {
                this.ReportPropertyChanging("ProjectLocations");
                this._ProjectLocations = StructuralObject.SetValidValue(value, true, "ProjectLocations");
                this.ReportPropertyChanged("ProjectLocations");
            }
        }

        private string _AccordanceWith;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string AccordanceWith
        {
            get
            {
                return this._AccordanceWith;
            }
            set
            {
                this.ReportPropertyChanging("AccordanceWith");
                this._AccordanceWith = StructuralObject.SetValidValue(value, true, "AccordanceWith");
                this.ReportPropertyChanged("AccordanceWith");
            }
        }

        #endregion

    }

    /// <summary>
    /// Row shape for demographic counts. NumberOfUsers is a plain int and so can never be null;
    /// ProjectUser and GenderPresence are non-nullable strings; Men, Women, Children and Unknown
    /// are nullable ints. Nothing ties the four counts to NumberOfUsers, so their sum need not
    /// equal it: for example, NumberOfUsers 10 with Men 4, Women 3 and the rest null is stored as
    /// is.
    /// </summary>
    [Serializable]
    [EdmComplexType(NamespaceName = "ProjectManagementModel", Name = "sp_GetProjectDemographicData_Result")]
    [DataContract(IsReference = true)]
    public class sp_GetProjectDemographicData_Result : ComplexObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new sp_GetProjectDemographicData_Result object.
        /// </summary>
        /// <param name="numberOfUsers">Initial value of the NumberOfUsers property.</param>
        /// <param name="projectUser">Initial value of the ProjectUser property.</param>
        /// <param name="genderPresence">Initial value of the GenderPresence property.</param>
        public static sp_GetProjectDemographicData_Result Createsp_GetProjectDemographicData_Result(global::System.Int32 numberOfUsers, global::System.String projectUser, global::System.String genderPresence)
        {
            // numberOfUsers cannot be null by type, so only a null projectUser or genderPresence
            // can make this throw. The four count properties stay null on the returned object.
            sp_GetProjectDemographicData_Result sp_GetProjectDemographicData_Result = new sp_GetProjectDemographicData_Result();
            sp_GetProjectDemographicData_Result.NumberOfUsers = numberOfUsers;
            sp_GetProjectDemographicData_Result.ProjectUser = projectUser;
            sp_GetProjectDemographicData_Result.GenderPresence = genderPresence;
            return sp_GetProjectDemographicData_Result;
        }

        #endregion

        #region Primitive Properties
        /// <summary>
        /// _NumberOfUsers defaults to 0 on a new instance, so 0 can mean either a real zero or a
        /// value never set.
        /// </summary>
        private int _NumberOfUsers;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int NumberOfUsers
        {
            get
            {
                return this._NumberOfUsers;
            }
            set
            {
                this.ReportPropertyChanging("NumberOfUsers");
                // The int overload of SetValidValue has no nullability flag because an int cannot
                // be null; it returns the value as given, so negative counts are kept.
                this._NumberOfUsers = StructuralObject.SetValidValue(value, "NumberOfUsers");
                this.ReportPropertyChanged("NumberOfUsers");
            }
        }

        private string _ProjectUser;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string ProjectUser
        {
            get
            {
                return this._ProjectUser;
            }
            set
            {
                this.ReportPropertyChanging("ProjectUser");
                // Null throws a ConstraintException naming ProjectUser; an empty string is
                // accepted.
                this._ProjectUser = StructuralObject.SetValidValue(value, false, "ProjectUser");
                this.ReportPropertyChanged("ProjectUser");
            }
        }

        private string _GenderPresence;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string GenderPresence
        {
            get
            {
                return this._GenderPresence;
            }
            set
            {
                this.ReportPropertyChanging("GenderPresence");
                // GenderPresence is required text like ProjectUser; its content is not checked
                // beyond rejecting null.
                this._GenderPresence = StructuralObject.SetValidValue(value, false, "GenderPresence");
                this.ReportPropertyChanged("GenderPresence");
            }
        }

        /// <summary>
        /// Men, Women, Children and Unknown use Nullable&lt;int&gt;, so a missing count stays null
        /// instead of becoming 0, and readers can tell absent from zero.
        /// </summary>
        private global::System.Nullable<global::System.Int32> _Men;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.Int32> Men
        {
            get
            {
                return this._Men;
            }
            set
            {
                this.ReportPropertyChanging("Men");
                // Stored exactly as given, with no check for negative values or against
                // NumberOfUsers.
                this._Men = StructuralObject.SetValidValue(value, "Men");
                this.ReportPropertyChanged("Men");
            }
        }

        private global::System.Nullable<global::System.Int32> _Women;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.Int32> Women
        {
            get
            {
                return this._Women;
            }
            set
            {
                this.ReportPropertyChanging("Women");
                // Same handling as Men; null is kept.
                this._Women = StructuralObject.SetValidValue(value, "Women");
                this.ReportPropertyChanged("Women");
            }
        }

        private global::System.Nullable<global::System.Int32> _Children;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.Int32> Children
        {
            get
            {
                return this._Children;
            }
            set
            {
                this.ReportPropertyChanging("Children");
                // Same handling as Men; null is kept and no range is checked.
                this._Children = StructuralObject.SetValidValue(value, "Children");
                this.ReportPropertyChanged("Children");
            }
        }

        private global::System.Nullable<global::System.Int32> _Unknown;
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.Int32> Unknown
        {
            get
            {
                return this._Unknown;
            }
            set
            {
                this.ReportPropertyChanging("Unknown");
                // Same handling as the other counts: null and negative values are stored
                // unchanged.
                this._Unknown = StructuralObject.SetValidValue(value, "Unknown");
                this.ReportPropertyChanged("Unknown");
            }
        }

        #endregion

    }
}
