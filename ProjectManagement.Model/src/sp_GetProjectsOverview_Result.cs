/*
 * Holds one row of thirteen values describing a project, mapped through EdmComplexTypeAttribute
 * onto the model's complex type of the same name. Name, ProjectNumber, Category and Status are
 * strings that refuse null, and Id is a non-nullable long. The static factory sets these five
 * through their setters, so a null string argument throws before the object is returned.
 * CategoryId, StatusId, the two dates, ProjectManager, TeamMembers, projectPrice and symbol accept
 * null and start that way. Each setter runs its Changing hook, ReportPropertyChanging,
 * SetValidValue, ReportPropertyChanged and its Changed hook, in that order.
 */
namespace ProjectManagement.Model.EntityDataModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference=true)]
    [EdmComplexTypeAttribute(NamespaceName="ProjectManagementModel", Name="sp_GetProjectsOverview_Result")]
    public partial class sp_GetProjectsOverview_Result : ComplexObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new sp_GetProjectsOverview_Result object.
        /// </summary>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="projectNumber">Initial value of the ProjectNumber property.</param>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="category">Initial value of the Category property.</param>
        /// <param name="status">Initial value of the Status property.</param>
        public static sp_GetProjectsOverview_Result Createsp_GetProjectsOverview_Result(global::System.String name, global::System.String projectNumber, global::System.Int64 id, global::System.String category, global::System.String status)
        {
            // The new instance starts with all string fields null and Id at 0. Each assignment
            // below runs the full setter, so hooks and notices fire once per argument in the order
            // Name, ProjectNumber, Id, Category, Status.
            sp_GetProjectsOverview_Result sp_GetProjectsOverview_Result = new sp_GetProjectsOverview_Result();
            sp_GetProjectsOverview_Result.Name = name;
            sp_GetProjectsOverview_Result.ProjectNumber = projectNumber;
            // Id accepts any long, including 0, so only the four string arguments can make the
            // factory throw.
            sp_GetProjectsOverview_Result.Id = id;
            sp_GetProjectsOverview_Result.Category = category;
            sp_GetProjectsOverview_Result.Status = status;
            return sp_GetProjectsOverview_Result;
        }
        #endregion

        #region Properties
        /// <summary>
        /// An instance made with new rather than the factory has a null Name until this setter is
        /// called, because the non-null rule is enforced only here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // The hook runs before validation, so it is called even for a null that the next
                // steps will reject.
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // The false argument makes a null Name throw a ConstraintException after the
                // changing notice has already been raised. An empty string is accepted, because
                // only null is tested.
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string ProjectNumber
        {
            get
            {
                return _ProjectNumber;
            }
            set
            {
                OnProjectNumberChanging(value);
                ReportPropertyChanging("ProjectNumber");
                // ProjectNumber is text and refuses only null, so its value is kept exactly as
                // given, including any leading zeros.
                _ProjectNumber = StructuralObject.SetValidValue(value, false, "ProjectNumber");
                ReportPropertyChanged("ProjectNumber");
                OnProjectNumberChanged();
            }
        }
        private string _ProjectNumber;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                OnIdChanging(value);
                ReportPropertyChanging("Id");
                // For a long, SetValidValue returns the value as is, so no range or sign is
                // enforced on Id.
                _Id = StructuralObject.SetValidValue(value, "Id");
                ReportPropertyChanged("Id");
                OnIdChanged();
            }
        }
        private long _Id;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Category
        {
            get
            {
                return _Category;
            }
            set
            {
                OnCategoryChanging(value);
                ReportPropertyChanging("Category");
                // Category and CategoryId are set independently. Nothing here keeps the text in
                // step with the id, and CategoryId may be null while Category may not.
                _Category = StructuralObject.SetValidValue(value, false, "Category");
                ReportPropertyChanged("Category");
                OnCategoryChanged();
            }
        }
        private string _Category;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<long> CategoryId
        {
            get
            {
                return _CategoryId;
            }
            set
            {
                OnCategoryIdChanging(value);
                ReportPropertyChanging("CategoryId");
                // For a nullable long, SetValidValue passes null and any long through unchanged.
                _CategoryId = StructuralObject.SetValidValue(value, "CategoryId");
                ReportPropertyChanged("CategoryId");
                OnCategoryIdChanged();
            }
        }
        private Nullable<long> _CategoryId;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                OnStatusChanging(value);
                ReportPropertyChanging("Status");
                // Status refuses null, while StatusId beside it accepts null. Neither setter reads
                // the other.
                _Status = StructuralObject.SetValidValue(value, false, "Status");
                ReportPropertyChanged("Status");
                OnStatusChanged();
            }
        }
        private string _Status;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<long> StatusId
        {
            get
            {
                return _StatusId;
            }
            set
            {
                OnStatusIdChanging(value);
                ReportPropertyChanging("StatusId");
                _StatusId = StructuralObject.SetValidValue(value, "StatusId");
                ReportPropertyChanged("StatusId");
                OnStatusIdChanged();
            }
        }
        private Nullable<long> _StatusId;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<System.DateTime> StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                OnStartDateChanging(value);
                ReportPropertyChanging("StartDate");
                // StartDate may be null, and any DateTime passes SetValidValue unchanged.
                _StartDate = StructuralObject.SetValidValue(value, "StartDate");
                ReportPropertyChanged("StartDate");
                OnStartDateChanged();
            }
        }
        private Nullable<System.DateTime> _StartDate;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<System.DateTime> EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                OnEndDateChanging(value);
                ReportPropertyChanging("EndDate");
                // EndDate is never compared with StartDate, so an end earlier than the start is
                // stored as given.
                _EndDate = StructuralObject.SetValidValue(value, "EndDate");
                ReportPropertyChanged("EndDate");
                OnEndDateChanged();
            }
        }
        private Nullable<System.DateTime> _EndDate;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string ProjectManager
        {
            get
            {
                return _ProjectManager;
            }
            set
            {
                OnProjectManagerChanging(value);
                ReportPropertyChanging("ProjectManager");
                // ProjectManager is a single nullable string and is stored exactly as assigned.
                _ProjectManager = StructuralObject.SetValidValue(value, true, "ProjectManager");
                ReportPropertyChanged("ProjectManager");
                OnProjectManagerChanged();
            }
        }
        private string _ProjectManager;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string TeamMembers
        {
            get
            {
                return _TeamMembers;
            }
            set
            {
                OnTeamMembersChanging(value);
                ReportPropertyChanging("TeamMembers");
                // TeamMembers is one string, not a collection, and may be null.
                _TeamMembers = StructuralObject.SetValidValue(value, true, "TeamMembers");
                ReportPropertyChanged("TeamMembers");
                OnTeamMembersChanged();
            }
        }
        private string _TeamMembers;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<decimal> projectPrice
        {
            get
            {
                return _projectPrice;
            }
            set
            {
                OnprojectPriceChanging(value);
                // The lower-case name is used as is in the hook names and in this notice string.
                // The string must keep exactly this casing for listeners keyed on the property
                // name to match.
                ReportPropertyChanging("projectPrice");
                _projectPrice = StructuralObject.SetValidValue(value, "projectPrice");
                ReportPropertyChanged("projectPrice");
                OnprojectPriceChanged();
            }
        }
        private Nullable<decimal> _projectPrice;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string symbol
        {
            get
            {
                return _symbol;
            }
            set
            {
                OnsymbolChanging(value);
                ReportPropertyChanging("symbol");
                // symbol accepts null and has no link to projectPrice, so a price can be set while
                // symbol stays null.
                _symbol = StructuralObject.SetValidValue(value, true, "symbol");
                ReportPropertyChanged("symbol");
                OnsymbolChanged();
            }
        }
        private string _symbol;
        #endregion

        #region Changed Methods
            
        /// <summary>
        /// These are the partial hook pairs for all thirteen properties. Their names follow the
        /// property casing, so OnprojectPriceChanging and OnsymbolChanging keep the lower-case
        /// letter.
        /// </summary>
        partial void OnNameChanging(string value);
        partial void OnNameChanged();

        partial void OnProjectNumberChanging(string value);
        partial void OnProjectNumberChanged();

        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        partial void OnCategoryChanging(string value);
        partial void OnCategoryChanged();

        partial void OnCategoryIdChanging(Nullable<long> value);
        partial void OnCategoryIdChanged();

        partial void OnStatusChanging(string value);
        partial void OnStatusChanged();

        partial void OnStatusIdChanging(Nullable<long> value);
        partial void OnStatusIdChanged();

        partial void OnStartDateChanging(Nullable<System.DateTime> value);
        partial void OnStartDateChanged();

        partial void OnEndDateChanging(Nullable<System.DateTime> value);
        partial void OnEndDateChanged();

        partial void OnProjectManagerChanging(string value);
        partial void OnProjectManagerChanged();

        partial void OnTeamMembersChanging(string value);
        partial void OnTeamMembersChanged();

        partial void OnprojectPriceChanging(Nullable<decimal> value);
        partial void OnprojectPriceChanged();

        partial void OnsymbolChanging(string value);
        partial void OnsymbolChanged();
        #endregion

    }
}
