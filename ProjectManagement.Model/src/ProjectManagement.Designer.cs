using System.Data.Objects.DataClasses;

namespace ProjectManagement.Model.EntityDataModel
{
    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="ProjectSetting")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class ProjectSetting : global::System.Data.Objects.DataClasses.EntityObject, ProjectManagement.Model.Common.IDomainObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ProjectSetting object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="projectId">Initial value of the ProjectId property.</param>
        /// <param name="dateCreated">Initial value of the DateCreated property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="defaultActivityView">Initial value of the DefaultActivityView property.</param>
        public static ProjectSetting CreateProjectSetting(global::System.Int64 id, global::System.Int64 projectId, global::System.DateTime dateCreated, global::System.Int64 createdBy, global::System.Int32 defaultActivityView)
        {
            ProjectSetting projectSetting = new ProjectSetting();
            projectSetting.Id = id;
            projectSetting.ProjectId = projectId;
            projectSetting.DateCreated = dateCreated;
            projectSetting.CreatedBy = createdBy;
            projectSetting.DefaultActivityView = defaultActivityView;
            return projectSetting;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ProjectId
        {
            get
            {
                return _ProjectId;
            }
            set
            {
                OnProjectIdChanging(value);
                ReportPropertyChanging("ProjectId");
                _ProjectId = StructuralObject.SetValidValue(value, "ProjectId");
                ReportPropertyChanged("ProjectId");
                OnProjectIdChanged();
            }
        }
        private global::System.Int64 _ProjectId;
        partial void OnProjectIdChanging(global::System.Int64 value);
        partial void OnProjectIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> DashbordVisible
        {
            get
            {
                return _DashbordVisible;
            }
            set
            {
                OnDashbordVisibleChanging(value);
                ReportPropertyChanging("DashbordVisible");
                _DashbordVisible = StructuralObject.SetValidValue(value, "DashbordVisible");
                ReportPropertyChanged("DashbordVisible");
                OnDashbordVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _DashbordVisible;
        partial void OnDashbordVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnDashbordVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> BasicDataVisible
        {
            get
            {
                return _BasicDataVisible;
            }
            set
            {
                OnBasicDataVisibleChanging(value);
                ReportPropertyChanging("BasicDataVisible");
                _BasicDataVisible = StructuralObject.SetValidValue(value, "BasicDataVisible");
                ReportPropertyChanged("BasicDataVisible");
                OnBasicDataVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _BasicDataVisible;
        partial void OnBasicDataVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnBasicDataVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> TeamMembersVisible
        {
            get
            {
                return _TeamMembersVisible;
            }
            set
            {
                OnTeamMembersVisibleChanging(value);
                ReportPropertyChanging("TeamMembersVisible");
                _TeamMembersVisible = StructuralObject.SetValidValue(value, "TeamMembersVisible");
                ReportPropertyChanged("TeamMembersVisible");
                OnTeamMembersVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _TeamMembersVisible;
        partial void OnTeamMembersVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnTeamMembersVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> CalendarVisible
        {
            get
            {
                return _CalendarVisible;
            }
            set
            {
                OnCalendarVisibleChanging(value);
                ReportPropertyChanging("CalendarVisible");
                _CalendarVisible = StructuralObject.SetValidValue(value, "CalendarVisible");
                ReportPropertyChanged("CalendarVisible");
                OnCalendarVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _CalendarVisible;
        partial void OnCalendarVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnCalendarVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> LocationsVisible
        {
            get
            {
                return _LocationsVisible;
            }
            set
            {
                OnLocationsVisibleChanging(value);
                ReportPropertyChanging("LocationsVisible");
                _LocationsVisible = StructuralObject.SetValidValue(value, "LocationsVisible");
                ReportPropertyChanged("LocationsVisible");
                OnLocationsVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _LocationsVisible;
        partial void OnLocationsVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnLocationsVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> ProjectAppliedVisible
        {
            get
            {
                return _ProjectAppliedVisible;
            }
            set
            {
                OnProjectAppliedVisibleChanging(value);
                ReportPropertyChanging("ProjectAppliedVisible");
                _ProjectAppliedVisible = StructuralObject.SetValidValue(value, "ProjectAppliedVisible");
                ReportPropertyChanged("ProjectAppliedVisible");
                OnProjectAppliedVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _ProjectAppliedVisible;
        partial void OnProjectAppliedVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnProjectAppliedVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> ProjectUsersVisible
        {
            get
            {
                return _ProjectUsersVisible;
            }
            set
            {
                OnProjectUsersVisibleChanging(value);
                ReportPropertyChanging("ProjectUsersVisible");
                _ProjectUsersVisible = StructuralObject.SetValidValue(value, "ProjectUsersVisible");
                ReportPropertyChanged("ProjectUsersVisible");
                OnProjectUsersVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _ProjectUsersVisible;
        partial void OnProjectUsersVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnProjectUsersVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> BudgetVisible
        {
            get
            {
                return _BudgetVisible;
            }
            set
            {
                OnBudgetVisibleChanging(value);
                ReportPropertyChanging("BudgetVisible");
                _BudgetVisible = StructuralObject.SetValidValue(value, "BudgetVisible");
                ReportPropertyChanged("BudgetVisible");
                OnBudgetVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _BudgetVisible;
        partial void OnBudgetVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnBudgetVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> DemographicDataVisible
        {
            get
            {
                return _DemographicDataVisible;
            }
            set
            {
                OnDemographicDataVisibleChanging(value);
                ReportPropertyChanging("DemographicDataVisible");
                _DemographicDataVisible = StructuralObject.SetValidValue(value, "DemographicDataVisible");
                ReportPropertyChanged("DemographicDataVisible");
                OnDemographicDataVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _DemographicDataVisible;
        partial void OnDemographicDataVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnDemographicDataVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> DocumentsVisible
        {
            get
            {
                return _DocumentsVisible;
            }
            set
            {
                OnDocumentsVisibleChanging(value);
                ReportPropertyChanging("DocumentsVisible");
                _DocumentsVisible = StructuralObject.SetValidValue(value, "DocumentsVisible");
                ReportPropertyChanged("DocumentsVisible");
                OnDocumentsVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _DocumentsVisible;
        partial void OnDocumentsVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnDocumentsVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> LogframeVisible
        {
            get
            {
                return _LogframeVisible;
            }
            set
            {
                OnLogframeVisibleChanging(value);
                ReportPropertyChanging("LogframeVisible");
                _LogframeVisible = StructuralObject.SetValidValue(value, "LogframeVisible");
                ReportPropertyChanged("LogframeVisible");
                OnLogframeVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _LogframeVisible;
        partial void OnLogframeVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnLogframeVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> ActivitiesVisible
        {
            get
            {
                return _ActivitiesVisible;
            }
            set
            {
                OnActivitiesVisibleChanging(value);
                ReportPropertyChanging("ActivitiesVisible");
                _ActivitiesVisible = StructuralObject.SetValidValue(value, "ActivitiesVisible");
                ReportPropertyChanged("ActivitiesVisible");
                OnActivitiesVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _ActivitiesVisible;
        partial void OnActivitiesVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnActivitiesVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> ProjectOverviewVisible
        {
            get
            {
                return _ProjectOverviewVisible;
            }
            set
            {
                OnProjectOverviewVisibleChanging(value);
                ReportPropertyChanging("ProjectOverviewVisible");
                _ProjectOverviewVisible = StructuralObject.SetValidValue(value, "ProjectOverviewVisible");
                ReportPropertyChanged("ProjectOverviewVisible");
                OnProjectOverviewVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _ProjectOverviewVisible;
        partial void OnProjectOverviewVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnProjectOverviewVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                OnDateCreatedChanging(value);
                ReportPropertyChanging("DateCreated");
                _DateCreated = StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
                OnDateCreatedChanged();
            }
        }
        private global::System.DateTime _DateCreated;
        partial void OnDateCreatedChanging(global::System.DateTime value);
        partial void OnDateCreatedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                OnCreatedByChanging(value);
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        private global::System.Int64 _CreatedBy;
        partial void OnCreatedByChanging(global::System.Int64 value);
        partial void OnCreatedByChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DeactivationDate
        {
            get
            {
                return _DeactivationDate;
            }
            set
            {
                OnDeactivationDateChanging(value);
                ReportPropertyChanging("DeactivationDate");
                _DeactivationDate = StructuralObject.SetValidValue(value, "DeactivationDate");
                ReportPropertyChanged("DeactivationDate");
                OnDeactivationDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _DeactivationDate;
        partial void OnDeactivationDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnDeactivationDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 DefaultActivityView
        {
            get
            {
                return _DefaultActivityView;
            }
            set
            {
                OnDefaultActivityViewChanging(value);
                ReportPropertyChanging("DefaultActivityView");
                _DefaultActivityView = StructuralObject.SetValidValue(value, "DefaultActivityView");
                ReportPropertyChanged("DefaultActivityView");
                OnDefaultActivityViewChanged();
            }
        }
        private global::System.Int32 _DefaultActivityView;
        partial void OnDefaultActivityViewChanging(global::System.Int32 value);
        partial void OnDefaultActivityViewChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> ReportsView
        {
            get
            {
                return _ReportsView;
            }
            set
            {
                OnReportsViewChanging(value);
                ReportPropertyChanging("ReportsView");
                _ReportsView = StructuralObject.SetValidValue(value, "ReportsView");
                ReportPropertyChanged("ReportsView");
                OnReportsViewChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _ReportsView;
        partial void OnReportsViewChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnReportsViewChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> BudgetInAnotherCurrencyVisible
        {
            get
            {
                return _BudgetInAnotherCurrencyVisible;
            }
            set
            {
                OnBudgetInAnotherCurrencyVisibleChanging(value);
                ReportPropertyChanging("BudgetInAnotherCurrencyVisible");
                _BudgetInAnotherCurrencyVisible = StructuralObject.SetValidValue(value, "BudgetInAnotherCurrencyVisible");
                ReportPropertyChanged("BudgetInAnotherCurrencyVisible");
                OnBudgetInAnotherCurrencyVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _BudgetInAnotherCurrencyVisible;
        partial void OnBudgetInAnotherCurrencyVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnBudgetInAnotherCurrencyVisibleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> RecalculatedCostsVisible
        {
            get
            {
                return _RecalculatedCostsVisible;
            }
            set
            {
                OnRecalculatedCostsVisibleChanging(value);
                ReportPropertyChanging("RecalculatedCostsVisible");
                _RecalculatedCostsVisible = StructuralObject.SetValidValue(value, "RecalculatedCostsVisible");
                ReportPropertyChanged("RecalculatedCostsVisible");
                OnRecalculatedCostsVisibleChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _RecalculatedCostsVisible;
        partial void OnRecalculatedCostsVisibleChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnRecalculatedCostsVisibleChanged();

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_ProjectSettings_Project", "Project")]
        public Project Project
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_ProjectSettings_Project", "Project").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_ProjectSettings_Project", "Project").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<Project> ProjectReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_ProjectSettings_Project", "Project");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Project>("ProjectManagementModel.FK_ProjectSettings_Project", "Project", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_ProjectSettings_User", "User")]
        public User User
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ProjectSettings_User", "User").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ProjectSettings_User", "User").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<User> UserReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ProjectSettings_User", "User");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("ProjectManagementModel.FK_ProjectSettings_User", "User", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="Resource")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class Resource : global::System.Data.Objects.DataClasses.EntityObject, ProjectManagement.Model.Common.IDomainObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Resource object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="resourceName">Initial value of the ResourceName property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="dateCreated">Initial value of the DateCreated property.</param>
        /// <param name="resourceTypeId">Initial value of the ResourceTypeId property.</param>
        public static Resource CreateResource(global::System.Int64 id, global::System.String resourceName, global::System.Int64 createdBy, global::System.DateTime dateCreated, global::System.Int64 resourceTypeId)
        {
            Resource resource = new Resource();
            resource.Id = id;
            resource.ResourceName = resourceName;
            resource.CreatedBy = createdBy;
            resource.DateCreated = dateCreated;
            resource.ResourceTypeId = resourceTypeId;
            return resource;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ResourceName
        {
            get
            {
                return _ResourceName;
            }
            set
            {
                OnResourceNameChanging(value);
                ReportPropertyChanging("ResourceName");
                _ResourceName = StructuralObject.SetValidValue(value, false, "ResourceName");
                ReportPropertyChanged("ResourceName");
                OnResourceNameChanged();
            }
        }
        private global::System.String _ResourceName;
        partial void OnResourceNameChanging(global::System.String value);
        partial void OnResourceNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ResourceDescription
        {
            get
            {
                return _ResourceDescription;
            }
            set
            {
                OnResourceDescriptionChanging(value);
                ReportPropertyChanging("ResourceDescription");
                _ResourceDescription = StructuralObject.SetValidValue(value, true, "ResourceDescription");
                ReportPropertyChanged("ResourceDescription");
                OnResourceDescriptionChanged();
            }
        }
        private global::System.String _ResourceDescription;
        partial void OnResourceDescriptionChanging(global::System.String value);
        partial void OnResourceDescriptionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                OnCreatedByChanging(value);
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        private global::System.Int64 _CreatedBy;
        partial void OnCreatedByChanging(global::System.Int64 value);
        partial void OnCreatedByChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                OnDateCreatedChanging(value);
                ReportPropertyChanging("DateCreated");
                _DateCreated = StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
                OnDateCreatedChanged();
            }
        }
        private global::System.DateTime _DateCreated;
        partial void OnDateCreatedChanging(global::System.DateTime value);
        partial void OnDateCreatedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DeactivationDate
        {
            get
            {
                return _DeactivationDate;
            }
            set
            {
                OnDeactivationDateChanging(value);
                ReportPropertyChanging("DeactivationDate");
                _DeactivationDate = StructuralObject.SetValidValue(value, "DeactivationDate");
                ReportPropertyChanged("DeactivationDate");
                OnDeactivationDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _DeactivationDate;
        partial void OnDeactivationDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnDeactivationDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ResourceTypeId
        {
            get
            {
                return _ResourceTypeId;
            }
            set
            {
                OnResourceTypeIdChanging(value);
                ReportPropertyChanging("ResourceTypeId");
                _ResourceTypeId = StructuralObject.SetValidValue(value, "ResourceTypeId");
                ReportPropertyChanged("ResourceTypeId");
                OnResourceTypeIdChanged();
            }
        }
        private global::System.Int64 _ResourceTypeId;
        partial void OnResourceTypeIdChanging(global::System.Int64 value);
        partial void OnResourceTypeIdChanged();

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "ResourceTypeResource", "ResourceType")]
        public ResourceType ResourceType
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ResourceType>("ProjectManagementModel.ResourceTypeResource", "ResourceType").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ResourceType>("ProjectManagementModel.ResourceTypeResource", "ResourceType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<ResourceType> ResourceTypeReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ResourceType>("ProjectManagementModel.ResourceTypeResource", "ResourceType");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ResourceType>("ProjectManagementModel.ResourceTypeResource", "ResourceType", value);
                }
            }
        }

        #endregion
    }
    
    #endregion
    
}
