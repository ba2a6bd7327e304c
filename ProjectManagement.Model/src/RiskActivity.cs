/*
 * Represents the RiskActivity entity of the ProjectManagementModel as an Entity Framework object
 * that links a risk number to an activity. Each scalar setter runs these steps in order: the
 * OnXChanging hook, ReportPropertyChanging, StructuralObject.SetValidValue into the private field,
 * ReportPropertyChanged, then the OnXChanged hook. Activity and ActivityReference both read the
 * same EntityReference from the RelationshipManager, so a change made through one is visible
 * through the other.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "RiskActivity")]
    [DataContract(IsReference = true)]
    public partial class RiskActivity : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Entity key. The setter compares first, so assigning the value it already holds raises no
        /// notification and runs neither hook.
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
                    // Changing is reported before the field is written and Changed after it, so
                    // the change tracker sees the old value first and then the new one.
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
        /// There is no equality test here, so assigning the same number still runs both hooks and
        /// both notifications.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long RiskId
        {
            get { return _RiskId; }
            set
            {
                OnRiskIdChanging(value);
                ReportPropertyChanging("RiskId");
                _RiskId = StructuralObject.SetValidValue(value, "RiskId");
                ReportPropertyChanged("RiskId");
                OnRiskIdChanged();
            }
        }
        private long _RiskId;
        partial void OnRiskIdChanging(long value);
        partial void OnRiskIdChanged();

        /// <summary>
        /// Null passes through SetValidValue unchanged and is stored as is.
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

        #endregion
        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the XML and SOAP serializers out of the related Activity,
        /// while DataMember still includes it for the data contract serializer.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_RiskActivity_Activity", "Activity")]
        public Activity Activity
        {
            // Value is null while no Activity is attached or loaded for this entity.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_RiskActivity_Activity", "Activity").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_RiskActivity_Activity", "Activity").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Activity> ActivityReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_RiskActivity_Activity", "Activity"); }
            set
            {
                // A null assignment is ignored and the current reference stays; a non-null
                // reference is installed for this association.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Activity>("ProjectManagementModel.FK_RiskActivity_Activity", "Activity", value);
                }
            }
        }

        #endregion
    }
}
