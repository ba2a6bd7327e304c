/*
 * Represents the RiskUser entity of the ProjectManagementModel as an Entity Framework object that
 * pairs a risk with a user and carries an optional deactivation date. Each side appears twice: as
 * a long (RiskId, UserId) and as a navigation property with a matching Reference property. Each
 * navigation pair shares one EntityReference from the RelationshipManager. Scalar setters follow
 * the order OnXChanging, ReportPropertyChanging, SetValidValue, ReportPropertyChanged, OnXChanged.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "RiskUser")]
    [DataContract(IsReference = true)]
    public partial class RiskUser : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Key property. An equal assignment skips the body, so no hooks or notifications run.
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
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private long _Id;
        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        /// <summary>
        /// Set without an equality check; nothing in this class keeps it in step with the Risk
        /// property.
        /// </summary>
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long UserId
        {
            get { return _UserId; }
            set
            {
                OnUserIdChanging(value);
                ReportPropertyChanging("UserId");
                _UserId = StructuralObject.SetValidValue(value, "UserId");
                ReportPropertyChanged("UserId");
                OnUserIdChanged();
            }
        }
        private long _UserId;
        partial void OnUserIdChanging(long value);
        partial void OnUserIdChanged();

        /// <summary>
        /// Null is a valid value and clears the date.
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
        /// Skipped by the XML and SOAP serializers but kept for the data contract serializer.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_RiskUser_Risk", "Risk")]
        public Risk Risk
        {
            // Uses FK_RiskUser_Risk, which is separate from the User association below, so setting
            // one never changes the other.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Risk>("ProjectManagementModel.FK_RiskUser_Risk", "Risk").Value; }
            // Assigning null removes the link to the risk.
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Risk>("ProjectManagementModel.FK_RiskUser_Risk", "Risk").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Risk> RiskReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Risk>("ProjectManagementModel.FK_RiskUser_Risk", "Risk"); }
            set
            {
                // Null is ignored; a non-null reference is installed as the Risk end.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Risk>("ProjectManagementModel.FK_RiskUser_Risk", "Risk", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_RiskUser_User", "User")]
        public User User
        {
            // Returns null when no User is attached or loaded.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_RiskUser_User", "User").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_RiskUser_User", "User").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<User> UserReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_RiskUser_User", "User"); }
            set
            {
                // Follows the same null rule as RiskReference: null leaves the current User
                // reference in place.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("ProjectManagementModel.FK_RiskUser_User", "User", value);
                }
            }
        }

        #endregion
    }
}
