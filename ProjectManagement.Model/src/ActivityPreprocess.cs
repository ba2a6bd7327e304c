/*
 * Defines the ActivityPreprocess entity of the ProjectManagementModel conceptual model as an
 * Entity Framework EntityObject with scalar properties and two navigation properties. Every scalar
 * setter runs a partial Changing hook, ReportPropertyChanging, SetValidValue,
 * ReportPropertyChanged and a partial Changed hook, in that order, so the change tracker records
 * the old and new values. The navigation properties keep no fields of their own: each call asks
 * the RelationshipManager for the EntityReference named by the relationship and target role in its
 * attribute. The scalar ids and the navigation references are separate members; no code here
 * copies one into the other. Serialization attributes include the references in data contracts but
 * leave them out of XML and SOAP serialization.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "ActivityPreprocess")]
    [DataContract(IsReference = true)]
    public partial class ActivityPreprocess : EntityObject, IDomainObject
    {
        #region Primitive Properties

        /// <summary>
        /// Entity key; the guard returns early on an unchanged value, so no key-change report
        /// reaches Entity Framework, which rejects key edits on attached entities.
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
                    // Partial hook that has no effect unless another part of the class implements
                    // it; when implemented, it runs before the change is reported.
                    OnIdChanging(value);
                    // Reported before the write so the tracker can snapshot the original value.
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    // Reported after the write so listeners observe the new Id.
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Backing field, 0 until assigned or materialized.
        /// </summary>
        private long _Id;
        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        /// <summary>
        /// Required long; this and the later scalar setters report a change even when the value is
        /// unchanged.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ActivityId
        {
            get { return _ActivityId; }
            set
            {
                OnActivityIdChanging(value);
                ReportPropertyChanging("ActivityId");
                _ActivityId = StructuralObject.SetValidValue(value, "ActivityId");
                ReportPropertyChanged("ActivityId");
                OnActivityIdChanged();
            }
        }
        private long _ActivityId;
        partial void OnActivityIdChanging(long value);
        partial void OnActivityIdChanged();

        /// <summary>
        /// Required long, 0 if never assigned.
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
        /// Non-nullable; left unset, it holds DateTime.MinValue.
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
        /// Nullable; null passes SetValidValue and is stored.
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
        /// Nullable int with no range check here, so null, zero and negative counts all reach the
        /// field.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> NumberOfDays
        {
            get { return _NumberOfDays; }
            set
            {
                OnNumberOfDaysChanging(value);
                ReportPropertyChanging("NumberOfDays");
                _NumberOfDays = StructuralObject.SetValidValue(value, "NumberOfDays");
                ReportPropertyChanged("NumberOfDays");
                OnNumberOfDaysChanged();
            }
        }
        private Nullable<int> _NumberOfDays;
        partial void OnNumberOfDaysChanging(Nullable<int> value);
        partial void OnNumberOfDaysChanged();

        /// <summary>
        /// Required long held as a plain number next to the EnumPreprocessType navigation below;
        /// this setter does not update that reference.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long PreprocessType
        {
            get { return _PreprocessType; }
            set
            {
                OnPreprocessTypeChanging(value);
                ReportPropertyChanging("PreprocessType");
                _PreprocessType = StructuralObject.SetValidValue(value, "PreprocessType");
                ReportPropertyChanged("PreprocessType");
                OnPreprocessTypeChanged();
            }
        }
        private long _PreprocessType;
        partial void OnPreprocessTypeChanging(long value);
        partial void OnPreprocessTypeChanged();

        /// <summary>
        /// Required long; assigning it does not change the ReferingActivity navigation property
        /// within this class.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ReferingActivityId
        {
            get { return _ReferingActivityId; }
            set
            {
                OnReferingActivityIdChanging(value);
                ReportPropertyChanging("ReferingActivityId");
                _ReferingActivityId = StructuralObject.SetValidValue(value, "ReferingActivityId");
                ReportPropertyChanged("ReferingActivityId");
                OnReferingActivityIdChanged();
            }
        }
        private long _ReferingActivityId;
        partial void OnReferingActivityIdChanging(long value);
        partial void OnReferingActivityIdChanged();

        #endregion
        #region Navigation Properties

        /// <summary>
        /// Navigation to the related Activity. XmlIgnore and SoapIgnore keep it out of XML and SOAP
        /// output, while DataMember still includes it in data contracts.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ActivityPreprocess_Activity1", "Activity")]
        public Activity ReferingActivity
        {
            // Looks up the EntityReference by qualified relationship name and target role; Value
            // is null when no related Activity is loaded or attached.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_ActivityPreprocess_Activity1", "Activity").Value; }
            // Assigning through Value sets or replaces the related Activity, and assigning null
            // removes the relationship.
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_ActivityPreprocess_Activity1", "Activity").Value = value; }
        }

        /// <summary>
        /// Exposes the EntityReference itself, for example for loading; Browsable(false) hides it
        /// from designer property grids.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Activity> ReferingActivityReference
        {
            // Returns the reference object that the RelationshipManager holds for this
            // relationship, not a copy of the related entity.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_ActivityPreprocess_Activity1", "Activity"); }
            set
            {
                // A null assignment is ignored and leaves the current reference in place. Because
                // the property is a DataMember, a data-contract deserializer assigns it through
                // this setter.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Activity>("ProjectManagementModel.FK_ActivityPreprocess_Activity1", "Activity", value);
                }
            }
        }

        /// <summary>
        /// Navigation to the EnumPreprocessType entity, reached through the
        /// FK_ActivityPreprocess_EnumPreprocessType relationship, with the same serializer
        /// visibility as ReferingActivity.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ActivityPreprocess_EnumPreprocessType", "EnumPreprocessType")]
        public EnumPreprocessType EnumPreprocessType
        {
            // Value is null until the related entity is loaded or attached.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<EnumPreprocessType>("ProjectManagementModel.FK_ActivityPreprocess_EnumPreprocessType", "EnumPreprocessType").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<EnumPreprocessType>("ProjectManagementModel.FK_ActivityPreprocess_EnumPreprocessType", "EnumPreprocessType").Value = value; }
        }

        /// <summary>
        /// Hidden from designers; gives access to the EntityReference behind EnumPreprocessType.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<EnumPreprocessType> EnumPreprocessTypeReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<EnumPreprocessType>("ProjectManagementModel.FK_ActivityPreprocess_EnumPreprocessType", "EnumPreprocessType"); }
            set
            {
                // Null is ignored; a non-null reference is handed to InitializeRelatedReference
                // for this relationship and role.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<EnumPreprocessType>("ProjectManagementModel.FK_ActivityPreprocess_EnumPreprocessType", "EnumPreprocessType", value);
                }
            }
        }

        #endregion
    }
}
