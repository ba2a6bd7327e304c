/*
 * Maps a link entity that pairs one activity with one user: its own key, the ActivityId and UserId
 * columns, and two single-valued navigation properties over FK_ActivityUser_Activity and
 * FK_ActivityUser_User. Each scalar setter follows the same order: hook, notify, store, notify,
 * hook. Each navigation pair, the entity property and its Reference property, works on one shared
 * RelationshipManager reference. Unlike ActivityUpdate, this class does not implement
 * IDomainObject.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "ActivityUser")]
    [DataContract(IsReference = true)]
    public partial class ActivityUser : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// The key setter skips equal values. Re-assigning the loaded key, say 40 over 40, is a
        /// no-op rather than a key change reported to the tracker.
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
        /// ActivityId and the Activity reference are written separately. Neither setter writes the
        /// other, so a caller that sets both decides whether they name the same activity.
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
        /// UserId follows the ActivityId rules: it is a non-null long with no equality check, so
        /// assigning the current value still passes through both Report calls and both hooks.
        /// </summary>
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

        #endregion
        #region Navigation Properties

        /// <summary>
        /// Reading returns the Value of the FK_ActivityUser_Activity reference, which is null while
        /// no activity is attached. Assigning null removes the relationship.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ActivityUser_Activity", "Activity")]
        public Activity Activity
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_ActivityUser_Activity", "Activity").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_ActivityUser_Activity", "Activity").Value = value; }
        }

        /// <summary>
        /// The getter returns the reference object itself, which carries the related EntityKey and
        /// can load the activity. The setter takes only a non-null reference, for rebuilding after
        /// data contract deserialization, and ignores null.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Activity> ActivityReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_ActivityUser_Activity", "Activity"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Activity>("ProjectManagementModel.FK_ActivityUser_Activity", "Activity", value);
                }
            }
        }

        /// <summary>
        /// The user end works like the activity end but over FK_ActivityUser_User. The two ends are
        /// separate references, so one can be set while the other stays null.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ActivityUser_User", "User")]
        public User User
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ActivityUser_User", "User").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ActivityUser_User", "User").Value = value; }
        }

        /// <summary>
        /// This exposes the same reference that User reads. A null assignment is ignored, as in
        /// ActivityReference.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<User> UserReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ActivityUser_User", "User"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("ProjectManagementModel.FK_ActivityUser_User", "User", value);
                }
            }
        }

        #endregion
    }
}
