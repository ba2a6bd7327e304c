/*
 * Represents the RiskDocumentNote entity of the ProjectManagementModel as an Entity Framework
 * object: a document with a description, names and a creator, attached to a risk update. The
 * attachment is held twice: as the RiskUpdateId number, and as the RiskUpdate navigation property
 * backed by the FK_RiskDocumentNote_RiskUpdate reference in the RelationshipManager. Every scalar
 * setter follows the same order: OnXChanging, ReportPropertyChanging, SetValidValue into the
 * field, ReportPropertyChanged, then OnXChanged.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "RiskDocumentNote")]
    [DataContract(IsReference = true)]
    public partial class RiskDocumentNote : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Key property. The equality check makes re-assigning the current key a no-op; any other
        /// value goes through the full notify, validate and notify sequence.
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
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    // Reporting after the write and before OnIdChanged means the hook sees the new
                    // value already stored and tracked.
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private long _Id;
        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        /// <summary>
        /// Set without a comparison, so even an unchanged value raises notifications. Nothing in
        /// this class keeps it in step with the RiskUpdate property below.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long RiskUpdateId
        {
            get { return _RiskUpdateId; }
            set
            {
                OnRiskUpdateIdChanging(value);
                ReportPropertyChanging("RiskUpdateId");
                _RiskUpdateId = StructuralObject.SetValidValue(value, "RiskUpdateId");
                ReportPropertyChanged("RiskUpdateId");
                OnRiskUpdateIdChanged();
            }
        }
        private long _RiskUpdateId;
        partial void OnRiskUpdateIdChanging(long value);
        partial void OnRiskUpdateIdChanged();

        /// <summary>
        /// Nullable; assigning null clears the date.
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
        /// SetValidValue with true accepts null; with false it would throw on null. DocumentName
        /// and FileName below follow the same rule.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string DocumentName
        {
            get { return _DocumentName; }
            set
            {
                OnDocumentNameChanging(value);
                ReportPropertyChanging("DocumentName");
                _DocumentName = StructuralObject.SetValidValue(value, true, "DocumentName");
                ReportPropertyChanged("DocumentName");
                OnDocumentNameChanged();
            }
        }
        private string _DocumentName;
        partial void OnDocumentNameChanging(string value);
        partial void OnDocumentNameChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string FileName
        {
            get { return _FileName; }
            set
            {
                OnFileNameChanging(value);
                ReportPropertyChanging("FileName");
                _FileName = StructuralObject.SetValidValue(value, true, "FileName");
                ReportPropertyChanged("FileName");
                OnFileNameChanged();
            }
        }
        private string _FileName;
        partial void OnFileNameChanging(string value);
        partial void OnFileNameChanged();

        /// <summary>
        /// Non-nullable long that holds 0 on a new instance until it is assigned.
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
        /// Stays at DateTime.MinValue unless it is assigned.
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

        #endregion
        #region Navigation Properties

        /// <summary>
        /// Hidden from XML and SOAP serialization but kept as a data member, so only the data
        /// contract serializer carries the related RiskUpdate.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_RiskDocumentNote_RiskUpdate", "RiskUpdate")]
        public RiskUpdate RiskUpdate
        {
            // Returns null when no RiskUpdate is attached or loaded for this note.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RiskUpdate>("ProjectManagementModel.FK_RiskDocumentNote_RiskUpdate", "RiskUpdate").Value; }
            // Assigning null removes the link; assigning an entity sets it.
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RiskUpdate>("ProjectManagementModel.FK_RiskDocumentNote_RiskUpdate", "RiskUpdate").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<RiskUpdate> RiskUpdateReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RiskUpdate>("ProjectManagementModel.FK_RiskDocumentNote_RiskUpdate", "RiskUpdate"); }
            set
            {
                // A null reference is ignored; any other value is installed as this note's end of
                // the association.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<RiskUpdate>("ProjectManagementModel.FK_RiskDocumentNote_RiskUpdate", "RiskUpdate", value);
                }
            }
        }

        #endregion
    }
}
