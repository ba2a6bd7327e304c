/*
 * Defines an Entity Framework entity that pairs one Milestone with one User, carrying its own long
 * key alongside the two foreign-key ids. Each scalar setter runs the partial Changing hook, then
 * ReportPropertyChanging, then SetValidValue, then ReportPropertyChanged, and then the Changed
 * hook. The Milestone and User navigation properties and their Reference forms go through the
 * relationship manager for the FK_MilestoneUser_Milestone and FK_MilestoneUser_User associations.
 */
namespace ProjectManagement.Model.EntityDataModel
{
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="MilestoneUser")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class MilestoneUser : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// All three parameters are required non-nullable longs. No navigation property is set, so
        /// a new instance refers to its Milestone and User only through the ids until references
        /// are assigned or loaded.
        /// </summary>
        public static MilestoneUser CreateMilestoneUser(long id, long milestoneId, long userId)
        {
            return new MilestoneUser {Id = id, MilestoneId = milestoneId, UserId = userId};
        }
        private long _Id;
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
                // Only the key setter has this guard; assigning the same Id again raises no change
                // notifications.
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
        /// This is the foreign-key value for the Milestone association. The class does not copy it
        /// to or from the Milestone navigation property.
        /// </summary>
        private long _MilestoneId;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long MilestoneId
        {
            get
            {
                return _MilestoneId;
            }
            set
            {
                OnMilestoneIdChanging(value);
                ReportPropertyChanging("MilestoneId");
                _MilestoneId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "MilestoneId");
                ReportPropertyChanged("MilestoneId");
                OnMilestoneIdChanged();
            }
        }
        partial void OnMilestoneIdChanging(long value);
        partial void OnMilestoneIdChanged();
    
        /// <summary>
        /// The foreign-key value for the User association, stored as a plain long.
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
        /// XmlIgnore and SoapIgnore exclude the Milestone from XML and SOAP output, while
        /// DataMember keeps it for data-contract serialization.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_MilestoneUser_Milestone", "Milestone")]
        public Milestone Milestone
        {
            get
            {
                // Returns null while the reference holds no Milestone.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Milestone>("ProjectManagementModel.FK_MilestoneUser_Milestone", "Milestone").Value;
            }
            // Assigning null removes the Milestone from this entity's reference; a non-null value
            // sets the relationship.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Milestone>("ProjectManagementModel.FK_MilestoneUser_Milestone", "Milestone").Value = value;
            }
        }
        /// <summary>
        /// Gives direct access to the EntityReference for loading or key inspection, and is hidden
        /// from property grids.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<Milestone> MilestoneReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Milestone>("ProjectManagementModel.FK_MilestoneUser_Milestone", "Milestone");
            }
            set
            {
                // Null is ignored, so this setter only attaches a supplied reference and never
                // clears one.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Milestone>("ProjectManagementModel.FK_MilestoneUser_Milestone", "Milestone", value);
                }
            }
        }
    
        /// <summary>
        /// Same pattern as Milestone, for the FK_MilestoneUser_User association.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_MilestoneUser_User", "User")]
        public User User
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_MilestoneUser_User", "User").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_MilestoneUser_User", "User").Value = value;
            }
        }
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<User> UserReference
        {
            get
            {
                // Returns the reference object for the User end, not the User itself.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_MilestoneUser_User", "User");
            }
            set
            {
                // A non-null reference is attached to the manager; null leaves the current one in
                // place.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("ProjectManagementModel.FK_MilestoneUser_User", "User", value);
                }
            }
        }
    }
}
