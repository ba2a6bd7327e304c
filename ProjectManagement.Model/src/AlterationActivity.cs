/*
 * Represents one row linking an Alteration to an Activity as an Entity Framework EntityObject:
 * scalar properties carry the key, the AlterationId and ActivityId values and an optional
 * DeactivationDate, and two navigation properties reach the linked Alteration and Activity through
 * the entity's RelationshipManager. Each scalar setter runs the same steps in a fixed order:
 * partial Changing hook, ReportPropertyChanging, SetValidValue, ReportPropertyChanged, partial
 * Changed hook. That order lets an attached context's change tracker record the write and lets
 * PropertyChanged listeners hear of it. The partial hooks do nothing unless another part of this
 * partial class gives them a body.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "AlterationActivity")]
    [DataContract(IsReference = true)]
    public partial class AlterationActivity : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Entity key (EntityKeyProperty = true); with the entity set it forms the EntityKey the
        /// object context uses to identify and track this instance.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Only a different value goes through the notification steps, so reassigning the
                // current key, e.g. 7 over 7, raises no events and records no change on the key.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    // Must run before the field is written so the change tracker can keep the old
                    // value; a ReportPropertyChanged without this preceding call makes the tracker
                    // throw.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ActivityId
        {
            get { return _ActivityId; }
            set
            {
                // There is no equality guard here, unlike Id: assigning the value it already holds
                // still raises both notifications and runs both hooks.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long AlterationId
        {
            get { return _AlterationId; }
            set
            {
                OnAlterationIdChanging(value);
                ReportPropertyChanging("AlterationId");
                _AlterationId = StructuralObject.SetValidValue(value, "AlterationId");
                ReportPropertyChanged("AlterationId");
                OnAlterationIdChanged();
            }
        }
        private long _AlterationId;
        partial void OnAlterationIdChanging(long value);
        partial void OnAlterationIdChanged();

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

        #endregion
        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore keep XML and SOAP serializers off this navigation property,
        /// while DataMember lets the DataContract serializer include it; DataContract(IsReference =
        /// true) on the class writes a cycle such as this entity and its Alteration as references
        /// instead of recursing.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_AlterationActivity_Alteration", "Alteration")]
        public Alteration Alteration
        {
            // Reads the EntityReference for the Alteration role of
            // FK_AlterationActivity_Alteration and returns its Value, which is null when the
            // reference holds no entity.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Alteration>("ProjectManagementModel.FK_AlterationActivity_Alteration", "Alteration").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Alteration>("ProjectManagementModel.FK_AlterationActivity_Alteration", "Alteration").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Alteration> AlterationReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Alteration>("ProjectManagementModel.FK_AlterationActivity_Alteration", "Alteration"); }
            set
            {
                // A null assignment is ignored and the existing reference stays; a non-null one is
                // handed to InitializeRelatedReference, which joins a reference built elsewhere,
                // such as by deserialization, to this entity's relationship manager.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Alteration>("ProjectManagementModel.FK_AlterationActivity_Alteration", "Alteration", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_AlterationActivity_Activity", "Activity")]
        public Activity Activity
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_AlterationActivity_Activity", "Activity").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_AlterationActivity_Activity", "Activity").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Activity> ActivityReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_AlterationActivity_Activity", "Activity"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Activity>("ProjectManagementModel.FK_AlterationActivity_Activity", "Activity", value);
                }
            }
        }

        #endregion
    }
}
