#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="ExpenseActivity")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ExpenseActivity : EntityObject, IDomainObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new ExpenseActivity object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="expenseId">Initial value of the ExpenseId property.</param>
        /// <param name="activityId">Initial value of the ActivityId property.</param>
        /// <param name="dateCreated">Initial value of the DateCreated property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        public static ExpenseActivity CreateExpenseActivity(global::System.Int64 id, global::System.Int64 expenseId, global::System.Int64 activityId, global::System.DateTime dateCreated, global::System.Int64 createdBy)
        {
            ExpenseActivity expenseActivity = new ExpenseActivity();
            expenseActivity.Id = id;
            expenseActivity.ExpenseId = expenseId;
            expenseActivity.ActivityId = activityId;
            expenseActivity.DateCreated = dateCreated;
            expenseActivity.CreatedBy = createdBy;
            return expenseActivity;
        }

        #endregion

        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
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
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
        private global::System.Int64 _ExpenseId;
        private global::System.Int64 _ActivityId;
        private global::System.DateTime _DateCreated;
        private global::System.Int64 _CreatedBy;
        private global::System.Nullable<global::System.DateTime> _DeactivationDate;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ExpenseId
        {
            get
            {
                return _ExpenseId;
            }
            set
            {
                ReportPropertyChanging("ExpenseId");
                _ExpenseId = StructuralObject.SetValidValue(value, "ExpenseId");
                ReportPropertyChanged("ExpenseId");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ActivityId
        {
            get
            {
                return _ActivityId;
            }
            set
            {
                ReportPropertyChanging("ActivityId");
                _ActivityId = StructuralObject.SetValidValue(value, "ActivityId");
                ReportPropertyChanged("ActivityId");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                ReportPropertyChanging("DateCreated");
                _DateCreated = StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DeactivationDate
        {
            get
            {
                return _DeactivationDate;
            }
            set
            {
                ReportPropertyChanging("DeactivationDate");
                _DeactivationDate = StructuralObject.SetValidValue(value, "DeactivationDate");
                ReportPropertyChanged("DeactivationDate");
            }
        }

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_ExpenseActivity_Activity", "Activity")]
        public Activity Activity
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_ExpenseActivity_Activity", "Activity").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_ExpenseActivity_Activity", "Activity").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Activity> ActivityReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_ExpenseActivity_Activity", "Activity");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Activity>("ProjectManagementModel.FK_ExpenseActivity_Activity", "Activity", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_ExpenseActivity_User", "User")]
        public User User
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ExpenseActivity_User", "User").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ExpenseActivity_User", "User").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<User> UserReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ExpenseActivity_User", "User");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("ProjectManagementModel.FK_ExpenseActivity_User", "User", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_ExpenseActivity_Expense", "Expense")]
        public Expense Expense
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Expense>("ProjectManagementModel.FK_ExpenseActivity_Expense", "Expense").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Expense>("ProjectManagementModel.FK_ExpenseActivity_Expense", "Expense").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Expense> ExpenseReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Expense>("ProjectManagementModel.FK_ExpenseActivity_Expense", "Expense");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Expense>("ProjectManagementModel.FK_ExpenseActivity_Expense", "Expense", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="Logframe")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Logframe : EntityObject, IDomainObject
    {
        #region Properties

        public Logframe NewVersion => new Logframe
        {
            ActivityAssumptions = ActivityAssumptions,
            ActivityIndicators = ActivityIndicators,
            ActivityTitle = ActivityTitle,
            ActivityVerificationSource = ActivityVerificationSource,
            ResultAssumptions = ResultAssumptions,
            ResultIndicators = ResultIndicators,
            ResultTitle = ResultTitle,
            ResultVerificationSource = ResultVerificationSource,
            SpecificGoalAssumptions = SpecificGoalAssumptions,
            SpecificGoalIndicators = SpecificGoalIndicators,
            SpecificGoalTitle = SpecificGoalTitle,
            SpecificGoalVerificationSource = SpecificGoalVerificationSource,
            CommonGoalAssumptions = CommonGoalAssumptions,
            CommonGoalIndicators = CommonGoalIndicators,
            CommonGoalTitle = CommonGoalTitle,
            CommonGoalVerificationSource = CommonGoalVerificationSource,
            Assumptions = Assumptions,
            ProjectId = ProjectId,
            Version = (Version ?? 0) + 1,
            IsLastVersion = true
        };

        #endregion

        #region Factory Method
        
        /// <summary>
        /// Create a new Logframe object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="projectId">Initial value of the ProjectId property.</param>
        /// <param name="dateCreated">Initial value of the DateCreated property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        public static Logframe CreateLogframe(global::System.Int64 id, global::System.Int64 projectId, global::System.DateTime dateCreated, global::System.Int64 createdBy)
        {
            Logframe logframe = new Logframe();
            logframe.Id = id;
            logframe.ProjectId = projectId;
            logframe.DateCreated = dateCreated;
            logframe.CreatedBy = createdBy;
            return logframe;
        }

        #endregion

        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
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
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
        private global::System.Int64 _ProjectId;
        private global::System.String _CommonGoalTitle;
        private global::System.String _CommonGoalIndicators;
        private global::System.String _CommonGoalVerificationSource;
        private global::System.String _CommonGoalAssumptions;
        private global::System.String _SpecificGoalTitle;
        private global::System.String _SpecificGoalIndicators;
        private global::System.String _SpecificGoalVerificationSource;
        private global::System.String _SpecificGoalAssumptions;
        private global::System.Nullable<global::System.Int32> _Version;
        private global::System.DateTime _DateCreated;
        private global::System.Int64 _CreatedBy;
        private global::System.Nullable<global::System.DateTime> _DeactivationDate;
        private global::System.String _ResultTitle;
        private global::System.String _ResultIndicators;
        private global::System.String _ResultVerificationSource;
        private global::System.String _ResultAssumptions;
        private global::System.String _ActivityTitle;
        private global::System.String _ActivityIndicators;
        private global::System.String _ActivityVerificationSource;
        private global::System.String _ActivityAssumptions;
        private global::System.Nullable<global::System.Boolean> _IsLastVersion;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ProjectId
        {
            get
            {
                return _ProjectId;
            }
            set
            {
                ReportPropertyChanging("ProjectId");
                _ProjectId = StructuralObject.SetValidValue(value, "ProjectId");
                ReportPropertyChanged("ProjectId");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CommonGoalTitle
        {
            get
            {
                return _CommonGoalTitle;
            }
            set
            {
                ReportPropertyChanging("CommonGoalTitle");
                _CommonGoalTitle = StructuralObject.SetValidValue(value, true, "CommonGoalTitle");
                ReportPropertyChanged("CommonGoalTitle");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CommonGoalIndicators
        {
            get
            {
                return _CommonGoalIndicators;
            }
            set
            {
                ReportPropertyChanging("CommonGoalIndicators");
                _CommonGoalIndicators = StructuralObject.SetValidValue(value, true, "CommonGoalIndicators");
                ReportPropertyChanged("CommonGoalIndicators");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CommonGoalVerificationSource
        {
            get
            {
                return _CommonGoalVerificationSource;
            }
            set
            {
                ReportPropertyChanging("CommonGoalVerificationSource");
                _CommonGoalVerificationSource = StructuralObject.SetValidValue(value, true, "CommonGoalVerificationSource");
                ReportPropertyChanged("CommonGoalVerificationSource");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CommonGoalAssumptions
        {
            get
            {
                return _CommonGoalAssumptions;
            }
            set
            {
                ReportPropertyChanging("CommonGoalAssumptions");
                _CommonGoalAssumptions = StructuralObject.SetValidValue(value, true, "CommonGoalAssumptions");
                ReportPropertyChanged("CommonGoalAssumptions");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SpecificGoalTitle
        {
            get
            {
                return _SpecificGoalTitle;
            }
            set
            {
                ReportPropertyChanging("SpecificGoalTitle");
                _SpecificGoalTitle = StructuralObject.SetValidValue(value, true, "SpecificGoalTitle");
                ReportPropertyChanged("SpecificGoalTitle");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SpecificGoalIndicators
        {
            get
            {
                return _SpecificGoalIndicators;
            }
            set
            {
                ReportPropertyChanging("SpecificGoalIndicators");
                _SpecificGoalIndicators = StructuralObject.SetValidValue(value, true, "SpecificGoalIndicators");
                ReportPropertyChanged("SpecificGoalIndicators");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SpecificGoalVerificationSource
        {
            get
            {
                return _SpecificGoalVerificationSource;
            }
            set
            {
                ReportPropertyChanging("SpecificGoalVerificationSource");
                _SpecificGoalVerificationSource = StructuralObject.SetValidValue(value, true, "SpecificGoalVerificationSource");
                ReportPropertyChanged("SpecificGoalVerificationSource");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SpecificGoalAssumptions
        {
            get
            {
                return _SpecificGoalAssumptions;
            }
            set
            {
                ReportPropertyChanging("SpecificGoalAssumptions");
                _SpecificGoalAssumptions = StructuralObject.SetValidValue(value, true, "SpecificGoalAssumptions");
                ReportPropertyChanged("SpecificGoalAssumptions");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> Version
        {
            get
            {
                return _Version;
            }
            set
            {
                ReportPropertyChanging("Version");
                _Version = StructuralObject.SetValidValue(value, "Version");
                ReportPropertyChanged("Version");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                ReportPropertyChanging("DateCreated");
                _DateCreated = StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DeactivationDate
        {
            get
            {
                return _DeactivationDate;
            }
            set
            {
                ReportPropertyChanging("DeactivationDate");
                _DeactivationDate = StructuralObject.SetValidValue(value, "DeactivationDate");
                ReportPropertyChanged("DeactivationDate");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ResultTitle
        {
            get
            {
                return _ResultTitle;
            }
            set
            {
                ReportPropertyChanging("ResultTitle");
                _ResultTitle = StructuralObject.SetValidValue(value, true, "ResultTitle");
                ReportPropertyChanged("ResultTitle");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ResultIndicators
        {
            get
            {
                return _ResultIndicators;
            }
            set
            {
                ReportPropertyChanging("ResultIndicators");
                _ResultIndicators = StructuralObject.SetValidValue(value, true, "ResultIndicators");
                ReportPropertyChanged("ResultIndicators");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ResultVerificationSource
        {
            get
            {
                return _ResultVerificationSource;
            }
            set
            {
                ReportPropertyChanging("ResultVerificationSource");
                _ResultVerificationSource = StructuralObject.SetValidValue(value, true, "ResultVerificationSource");
                ReportPropertyChanged("ResultVerificationSource");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ResultAssumptions
        {
            get
            {
                return _ResultAssumptions;
            }
            set
            {
                ReportPropertyChanging("ResultAssumptions");
                _ResultAssumptions = StructuralObject.SetValidValue(value, true, "ResultAssumptions");
                ReportPropertyChanged("ResultAssumptions");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ActivityTitle
        {
            get
            {
                return _ActivityTitle;
            }
            set
            {
                ReportPropertyChanging("ActivityTitle");
                _ActivityTitle = StructuralObject.SetValidValue(value, true, "ActivityTitle");
                ReportPropertyChanged("ActivityTitle");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ActivityIndicators
        {
            get
            {
                return _ActivityIndicators;
            }
            set
            {
                ReportPropertyChanging("ActivityIndicators");
                _ActivityIndicators = StructuralObject.SetValidValue(value, true, "ActivityIndicators");
                ReportPropertyChanged("ActivityIndicators");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ActivityVerificationSource
        {
            get
            {
                return _ActivityVerificationSource;
            }
            set
            {
                ReportPropertyChanging("ActivityVerificationSource");
                _ActivityVerificationSource = StructuralObject.SetValidValue(value, true, "ActivityVerificationSource");
                ReportPropertyChanged("ActivityVerificationSource");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ActivityAssumptions
        {
            get
            {
                return _ActivityAssumptions;
            }
            set
            {
                ReportPropertyChanging("ActivityAssumptions");
                _ActivityAssumptions = StructuralObject.SetValidValue(value, true, "ActivityAssumptions");
                ReportPropertyChanged("ActivityAssumptions");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> IsLastVersion
        {
            get
            {
                return _IsLastVersion;
            }
            set
            {
                ReportPropertyChanging("IsLastVersion");
                _IsLastVersion = StructuralObject.SetValidValue(value, "IsLastVersion");
                ReportPropertyChanged("IsLastVersion");
            }
        }

        private global::System.String _Assumptions;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Assumptions
        {
            get
            {
                return _Assumptions;
            }
            set
            {
                ReportPropertyChanging("Assumptions");
                _Assumptions = StructuralObject.SetValidValue(value, true, "Assumptions");
                ReportPropertyChanged("Assumptions");
            }
        }

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_Logframe_Project", "Project")]
        public Project Project
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Logframe_Project", "Project").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Logframe_Project", "Project").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Project> ProjectReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Logframe_Project", "Project");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Project>("ProjectManagementModel.FK_Logframe_Project", "Project", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_Logframe_User", "User")]
        public User User
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_Logframe_User", "User").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_Logframe_User", "User").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<User> UserReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_Logframe_User", "User");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("ProjectManagementModel.FK_Logframe_User", "User", value);
                }
            }
        }

        #endregion

    }

    #endregion
    
}
