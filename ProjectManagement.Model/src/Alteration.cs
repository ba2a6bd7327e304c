/*
 * Maps one Alteration row, tied to a project, as an Entity Framework entity. It holds a key, the
 * ProjectId column, descriptive text, creation and update audit fields, an optional deactivation
 * date, Influence and Priority numbers, and information, resolution and closing fields. Besides
 * the Project reference it exposes two collections, AlterationActivities and AlterationUsers, each
 * fetched from the RelationshipManager by association name. The navigation property is therefore
 * the tracked relationship itself. Every scalar setter runs the Changing hook,
 * ReportPropertyChanging, SetValidValue, ReportPropertyChanged and the Changed hook in that order.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "Alteration")]
    [DataContract(IsReference = true)]
    public partial class Alteration : EntityObject, IDomainObject
    {
        #region Primitive Properties

        /// <summary>
        /// This is the key setter with an equality guard. With _Id at 12, assigning 12 leaves the
        /// entity untouched, while assigning 13 is reported to the tracker as a key change.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                if (_Id != value)
                {
                    // The Changing hook runs before the tracker is told and before the write. A
                    // partial implementation therefore sees the new value while _Id still holds
                    // the old one.
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private long _Id;
        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        /// <summary>
        /// ProjectId and the Project reference are written separately. This setter does not update
        /// Project, and the Project setter below does not write this field.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ProjectId
        {
            get { return _ProjectId; }
            set
            {
                OnProjectIdChanging(value);
                ReportPropertyChanging("ProjectId");
                _ProjectId = StructuralObject.SetValidValue(value, "ProjectId");
                ReportPropertyChanged("ProjectId");
                OnProjectIdChanged();
            }
        }
        private long _ProjectId;
        partial void OnProjectIdChanging(long value);
        partial void OnProjectIdChanged();

        /// <summary>
        /// The true passed to SetValidValue lets null through, so an alteration can be stored with
        /// a null Name.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();

        /// <summary>
        /// Description uses the same nullable rule as Name. This setter checks no length, so any
        /// string is held as given.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Description
        {
            get { return _Description; }
            set
            {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();

        /// <summary>
        /// CreatedBy is a non-null long with no lookup. A new instance holds 0 until a caller sets
        /// the creator id.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long CreatedBy
        {
            get { return _CreatedBy; }
            set
            {
                OnCreatedByChanging(value);
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        private long _CreatedBy;
        partial void OnCreatedByChanging(long value);
        partial void OnCreatedByChanged();

        /// <summary>
        /// Neither this setter nor any other code in this class stamps DateCreated. Callers supply
        /// it, and otherwise default(DateTime) is kept.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set
            {
                OnDateCreatedChanging(value);
                ReportPropertyChanging("DateCreated");
                _DateCreated = StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
                OnDateCreatedChanged();
            }
        }
        private DateTime _DateCreated;
        partial void OnDateCreatedChanging(DateTime value);
        partial void OnDateCreatedChanged();

        /// <summary>
        /// DateUpdated may be null while UpdatedBy, below, cannot. On a fresh instance DateUpdated
        /// is null and UpdatedBy is 0.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> DateUpdated
        {
            get { return _DateUpdated; }
            set
            {
                OnDateUpdatedChanging(value);
                ReportPropertyChanging("DateUpdated");
                _DateUpdated = StructuralObject.SetValidValue(value, "DateUpdated");
                ReportPropertyChanged("DateUpdated");
                OnDateUpdatedChanged();
            }
        }
        private Nullable<DateTime> _DateUpdated;
        partial void OnDateUpdatedChanging(Nullable<DateTime> value);
        partial void OnDateUpdatedChanged();

        /// <summary>
        /// Assigning UpdatedBy does not touch DateUpdated. Each audit field changes only when it is
        /// set itself.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long UpdatedBy
        {
            get { return _UpdatedBy; }
            set
            {
                OnUpdatedByChanging(value);
                ReportPropertyChanging("UpdatedBy");
                // As with the other long setters, SetValidValue returns the value unchanged, so
                // zero or a negative id is kept.
                _UpdatedBy = StructuralObject.SetValidValue(value, "UpdatedBy");
                ReportPropertyChanged("UpdatedBy");
                OnUpdatedByChanged();
            }
        }
        private long _UpdatedBy;
        partial void OnUpdatedByChanging(long value);
        partial void OnUpdatedByChanged();

        /// <summary>
        /// This optional date is cleared by assigning null. Setting it does not change IsClosed or
        /// any other field.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> DeactivationDate
        {
            get { return _DeactivationDate; }
            set
            {
                OnDeactivationDateChanging(value);
                ReportPropertyChanging("DeactivationDate");
                _DeactivationDate = StructuralObject.SetValidValue(value, "DeactivationDate");
                ReportPropertyChanged("DeactivationDate");
                OnDeactivationDateChanged();
            }
        }
        private Nullable<DateTime> _DeactivationDate;
        partial void OnDeactivationDateChanging(Nullable<DateTime> value);
        partial void OnDeactivationDateChanged();

        /// <summary>
        /// Influence takes any int or null. No range is enforced here, so 0, negative and very
        /// large values are all stored.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> Influence
        {
            get { return _Influence; }
            set
            {
                OnInfluenceChanging(value);
                ReportPropertyChanging("Influence");
                _Influence = StructuralObject.SetValidValue(value, "Influence");
                ReportPropertyChanged("Influence");
                OnInfluenceChanged();
            }
        }
        private Nullable<int> _Influence;
        partial void OnInfluenceChanging(Nullable<int> value);
        partial void OnInfluenceChanged();

        /// <summary>
        /// Priority follows the same rule as Influence, and nothing in this class compares or
        /// orders priorities.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> Priority
        {
            get { return _Priority; }
            set
            {
                OnPriorityChanging(value);
                ReportPropertyChanging("Priority");
                _Priority = StructuralObject.SetValidValue(value, "Priority");
                ReportPropertyChanged("Priority");
                OnPriorityChanged();
            }
        }
        private Nullable<int> _Priority;
        partial void OnPriorityChanging(Nullable<int> value);
        partial void OnPriorityChanged();

        /// <summary>
        /// InformationDate and Informee are independent nullable fields, so either can be set while
        /// the other stays null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> InformationDate
        {
            get { return _InformationDate; }
            set
            {
                OnInformationDateChanging(value);
                ReportPropertyChanging("InformationDate");
                _InformationDate = StructuralObject.SetValidValue(value, "InformationDate");
                ReportPropertyChanged("InformationDate");
                OnInformationDateChanged();
            }
        }
        private Nullable<DateTime> _InformationDate;
        partial void OnInformationDateChanging(Nullable<DateTime> value);
        partial void OnInformationDateChanged();

        /// <summary>
        /// Informee is free text with null allowed. The setter makes no format or length check.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Informee
        {
            get { return _Informee; }
            set
            {
                OnInformeeChanging(value);
                ReportPropertyChanging("Informee");
                _Informee = StructuralObject.SetValidValue(value, true, "Informee");
                ReportPropertyChanged("Informee");
                OnInformeeChanged();
            }
        }
        private string _Informee;
        partial void OnInformeeChanging(string value);
        partial void OnInformeeChanged();

        /// <summary>
        /// IsClosed is a non-null flag that starts false on a new instance. Setting it to true does
        /// not fill SolveDate or SolveDescription.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsClosed
        {
            get { return _IsClosed; }
            set
            {
                OnIsClosedChanging(value);
                ReportPropertyChanging("IsClosed");
                _IsClosed = StructuralObject.SetValidValue(value, "IsClosed");
                ReportPropertyChanged("IsClosed");
                OnIsClosedChanged();
            }
        }
        private bool _IsClosed;
        partial void OnIsClosedChanging(bool value);
        partial void OnIsClosedChanged();

        /// <summary>
        /// ResolveUntil is not compared with SolveDate or DateCreated. Any date or null is stored,
        /// even one earlier than DateCreated.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> ResolveUntil
        {
            get { return _ResolveUntil; }
            set
            {
                OnResolveUntilChanging(value);
                ReportPropertyChanging("ResolveUntil");
                _ResolveUntil = StructuralObject.SetValidValue(value, "ResolveUntil");
                ReportPropertyChanged("ResolveUntil");
                OnResolveUntilChanged();
            }
        }
        private Nullable<DateTime> _ResolveUntil;
        partial void OnResolveUntilChanging(Nullable<DateTime> value);
        partial void OnResolveUntilChanged();

        /// <summary>
        /// SolveDate is set independently of IsClosed, so a closed alteration can still have a null
        /// SolveDate, and an open one can have a date.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> SolveDate
        {
            get { return _SolveDate; }
            set
            {
                OnSolveDateChanging(value);
                ReportPropertyChanging("SolveDate");
                _SolveDate = StructuralObject.SetValidValue(value, "SolveDate");
                ReportPropertyChanged("SolveDate");
                OnSolveDateChanged();
            }
        }
        private Nullable<DateTime> _SolveDate;
        partial void OnSolveDateChanging(Nullable<DateTime> value);
        partial void OnSolveDateChanged();

        /// <summary>
        /// SolveDescription accepts null like the other nullable strings. There is no equality
        /// check, so assigning the same text again still raises both notifications.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string SolveDescription
        {
            get { return _SolveDescription; }
            set
            {
                OnSolveDescriptionChanging(value);
                ReportPropertyChanging("SolveDescription");
                _SolveDescription = StructuralObject.SetValidValue(value, true, "SolveDescription");
                ReportPropertyChanged("SolveDescription");
                OnSolveDescriptionChanged();
            }
        }
        private string _SolveDescription;
        partial void OnSolveDescriptionChanging(string value);
        partial void OnSolveDescriptionChanged();

        #endregion
        #region Navigation Properties

        /// <summary>
        /// Reading returns the Value of the FK_Alteration_Project reference, which is null while no
        /// project is attached. Assigning a project relates this alteration to it, and assigning
        /// null removes that relationship.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Alteration_Project", "Project")]
        public Project Project
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Alteration_Project", "Project").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Alteration_Project", "Project").Value = value; }
        }

        /// <summary>
        /// This returns the reference object behind Project, which carries the project's EntityKey
        /// and can load it. The setter passes only a non-null reference to
        /// InitializeRelatedReference, as happens during data contract deserialization, and ignores
        /// null.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Project> ProjectReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Alteration_Project", "Project"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Project>("ProjectManagementModel.FK_Alteration_Project", "Project", value);
                }
            }
        }

        /// <summary>
        /// The getter hands out the tracked EntityCollection for FK_AlterationActivity_Alteration.
        /// Adding an AlterationActivity to it relates that item to this alteration, and removing
        /// one breaks the relationship.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_AlterationActivity_Alteration", "AlterationActivity")]
        public EntityCollection<AlterationActivity> AlterationActivities
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AlterationActivity>("ProjectManagementModel.FK_AlterationActivity_Alteration", "AlterationActivity"); }
            set
            {
                // A null assignment is ignored, so the collection the getter returns stays in
                // place. Only a non-null collection is passed to InitializeRelatedCollection,
                // which is how a deserialized collection is attached.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AlterationActivity>("ProjectManagementModel.FK_AlterationActivity_Alteration", "AlterationActivity", value);
                }
            }
        }

        /// <summary>
        /// AlterationUsers works like AlterationActivities but over FK_AlterationUser_Alteration.
        /// The two collections are separate related ends holding different item types.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_AlterationUser_Alteration", "AlterationUser")]
        public EntityCollection<AlterationUser> AlterationUsers
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AlterationUser>("ProjectManagementModel.FK_AlterationUser_Alteration", "AlterationUser"); }
            set
            {
                // This follows the same null rule as the AlterationActivities setter: only a
                // non-null collection reaches InitializeRelatedCollection.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AlterationUser>("ProjectManagementModel.FK_AlterationUser_Alteration", "AlterationUser", value);
                }
            }
        }

        #endregion
    }
}
