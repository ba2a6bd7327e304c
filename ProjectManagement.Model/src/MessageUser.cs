/*
 * Defines an Entity Framework entity that links one Message to one User. It carries a required
 * IsRead flag, nullable IsReplayed, IsForwarded and IsDeleted flags, and an optional
 * DeactivationDate. Each scalar setter reports to the change tracker around a SetValidValue check
 * and is wrapped by partial hooks. MessageId and UserId hold the foreign-key values as plain
 * longs. Beside them, the Message and User navigation properties and their Reference forms read
 * and write the relationship manager's entity references for the FK_MessageUser_Message and
 * FK_MessageUser_User associations.
 */
namespace ProjectManagement.Model.EntityDataModel
{
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="MessageUser")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class MessageUser : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Requires the key, both foreign-key ids and IsRead; the three nullable flags and
        /// DeactivationDate start as null. Only the id values are set, not the Message or User
        /// navigation properties, so on the new detached object those references hold nothing.
        /// </summary>
        public static MessageUser CreateMessageUser(long id, long messageId, long userId, bool isRead)
        {
            return new MessageUser {Id = id, MessageId = messageId, UserId = userId, IsRead = isRead};
        }
        private long _Id;
        /// <summary>
        /// Marks Id as the entity key.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only the key setter skips notifications when the value is unchanged; the other
                // setters in this class report even a same-value assignment as a change.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
    
        /// <summary>
        /// This is the foreign-key value for the Message association. Nothing in this class copies
        /// it to or from the Message navigation property.
        /// </summary>
        private long _MessageId;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long MessageId
        {
            get
            {
                return _MessageId;
            }
            set
            {
                OnMessageIdChanging(value);
                ReportPropertyChanging("MessageId");
                _MessageId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "MessageId");
                ReportPropertyChanged("MessageId");
                OnMessageIdChanged();
            }
        }
        partial void OnMessageIdChanging(long value);
        partial void OnMessageIdChanged();
    
        /// <summary>
        /// The foreign-key value for the User association, kept as a scalar separate from the User
        /// navigation property.
        /// </summary>
        private long _UserId;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                OnUserIdChanging(value);
                ReportPropertyChanging("UserId");
                _UserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "UserId");
                ReportPropertyChanged("UserId");
                OnUserIdChanged();
            }
        }
        partial void OnUserIdChanging(long value);
        partial void OnUserIdChanged();
    
        /// <summary>
        /// A non-nullable bool, so it is false unless assigned; CreateMailsetting-style factories
        /// here always pass it explicitly.
        /// </summary>
        private bool _IsRead;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRead
        {
            get
            {
                return _IsRead;
            }
            set
            {
                OnIsReadChanging(value);
                ReportPropertyChanging("IsRead");
                _IsRead = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "IsRead");
                ReportPropertyChanged("IsRead");
                OnIsReadChanged();
            }
        }
        partial void OnIsReadChanging(bool value);
        partial void OnIsReadChanged();
    
        /// <summary>
        /// This flag has three states: null, true and false. SetValidValue passes null through, so
        /// a test such as IsReplayed == true is false for both null and false, while IsReplayed ==
        /// false is true only for false.
        /// </summary>
        private global::System.Nullable<bool> _IsReplayed;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> IsReplayed
        {
            get
            {
                return _IsReplayed;
            }
            set
            {
                OnIsReplayedChanging(value);
                ReportPropertyChanging("IsReplayed");
                _IsReplayed = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "IsReplayed");
                ReportPropertyChanged("IsReplayed");
                OnIsReplayedChanged();
            }
        }
        partial void OnIsReplayedChanging(global::System.Nullable<bool> value);
        partial void OnIsReplayedChanged();
    
        /// <summary>
        /// Tri-state like IsReplayed; null means the flag was never set.
        /// </summary>
        private global::System.Nullable<bool> _IsForwarded;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> IsForwarded
        {
            get
            {
                return _IsForwarded;
            }
            set
            {
                OnIsForwardedChanging(value);
                ReportPropertyChanging("IsForwarded");
                _IsForwarded = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "IsForwarded");
                ReportPropertyChanged("IsForwarded");
                OnIsForwardedChanged();
            }
        }
        partial void OnIsForwardedChanging(global::System.Nullable<bool> value);
        partial void OnIsForwardedChanged();
    
        /// <summary>
        /// Setting this only changes a column value; it does not remove the entity from the store.
        /// Null is distinct from false.
        /// </summary>
        private global::System.Nullable<bool> _IsDeleted;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> IsDeleted
        {
            get
            {
                return _IsDeleted;
            }
            set
            {
                OnIsDeletedChanging(value);
                ReportPropertyChanging("IsDeleted");
                _IsDeleted = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "IsDeleted");
                ReportPropertyChanged("IsDeleted");
                OnIsDeletedChanged();
            }
        }
        partial void OnIsDeletedChanging(global::System.Nullable<bool> value);
        partial void OnIsDeletedChanged();
    
        /// <summary>
        /// Optional and independent of IsDeleted; neither setter changes the other.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _DeactivationDate;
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
                _DeactivationDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "DeactivationDate");
                ReportPropertyChanged("DeactivationDate");
                OnDeactivationDateChanged();
            }
        }
        partial void OnDeactivationDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnDeactivationDateChanged();
    
        /// <summary>
        /// XmlIgnore and SoapIgnore keep the related Message out of XML and SOAP serialization,
        /// while DataMember keeps it in data-contract serialization. In that serialization,
        /// IsReference=true on the class lets shared or cyclic references be written once.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_MessageUser_Message", "Message")]
        public Message Message
        {
            get
            {
                // Returns the Value of the EntityReference, which is null whenever the reference
                // holds no Message, even if MessageId is set.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Message>("ProjectManagementModel.FK_MessageUser_Message", "Message").Value;
            }
            // Assigning through Value changes the relationship held by the manager; assigning null
            // removes the current Message from this MessageUser's reference.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Message>("ProjectManagementModel.FK_MessageUser_Message", "Message").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference itself, so callers can use its Load method or EntityKey.
        /// Browsable(false) hides it from designer property grids.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<Message> MessageReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Message>("ProjectManagementModel.FK_MessageUser_Message", "Message");
            }
            set
            {
                // A null assignment is ignored, so this setter can never clear the reference. A
                // non-null reference, such as one produced by deserialization, is attached to this
                // entity's relationship manager.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Message>("ProjectManagementModel.FK_MessageUser_Message", "Message", value);
                }
            }
        }
    
        /// <summary>
        /// Same pattern as Message, but for the FK_MessageUser_User association, with UserId as the
        /// scalar counterpart.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_MessageUser_User", "User")]
        public User User
        {
            get
            {
                // Returns null while no User is held in the reference.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_MessageUser_User", "User").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_MessageUser_User", "User").Value = value;
            }
        }
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<User> UserReference
        {
            get
            {
                // Returns the reference object for the User end, which callers use to load it or
                // to read its key.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_MessageUser_User", "User");
            }
            set
            {
                // As with MessageReference, null is ignored and a non-null reference is attached
                // for the User end.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("ProjectManagementModel.FK_MessageUser_User", "User", value);
                }
            }
        }
    }
}
