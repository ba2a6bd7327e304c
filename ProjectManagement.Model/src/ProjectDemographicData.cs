#pragma warning disable 1591

using System.Data.Objects.DataClasses;

namespace ProjectManagement.Model.EntityDataModel
{
    #region Entities
    

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Serializable]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="ProjectDemographicData")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class ProjectDemographicData : global::System.Data.Objects.DataClasses.EntityObject, IDomainObject
    {
        /// <summary>
        /// Men display value.
        /// </summary>
        public string MenDisplayValue
        {
            // The result is the raw count followed by its share of NumberOfUsers, shown to at most
            // two decimals. For example, Men = 3 and NumberOfUsers = 8 gives 3 / 8.0 * 100 = 37.5,
            // so the text is "3 (37.5%)". Men = 1 and NumberOfUsers = 3 gives "1 (33.33%)",
            // because the 0.## format drops digits after the second decimal and any trailing
            // zeros. The interpolation formats with the current culture, so the decimal separator
            // follows it.
            get
            {
                // Both conditions must hold, otherwise the result is an empty string. A null Men
                // is read as 0 by GetValueOrDefault, so null, zero and negative counts all give
                // empty text. A zero NumberOfUsers is rejected before the division, which avoids a
                // division by zero. Multiplying by 1.0 turns the division into a double division;
                // without it, 3 / 8 would be integer division and give 0. The count is not capped,
                // so Men larger than NumberOfUsers prints a share above 100%.
                if ((Men.GetValueOrDefault(0) > 0) && (NumberOfUsers > 0))
                    return Men.Value + " (" + $"{Men.Value / (NumberOfUsers * 1.0) * 100:0.##}" + "%)";
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Women display value.
        /// </summary>
        public string WomenDisplayValue
        {
            // Built the same way as MenDisplayValue, but from Women. For example, Women = 5 and
            // NumberOfUsers = 20 gives 5 / 20.0 * 100 = 25, so the text is "5 (25%)" with no
            // decimals, because 0.## writes only the digits that are needed.
            get
            {
                // A null or non-positive Women, or a NumberOfUsers of zero or less, gives an empty
                // string instead of a percentage.
                if ((Women.GetValueOrDefault(0) > 0) && (NumberOfUsers > 0))
                    return Women.Value + " (" + $"{Women.Value / (NumberOfUsers * 1.0) * 100:0.##}" + "%)";
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Children display value.
        /// </summary>
        public string ChildrenDisplayValue
        {
            // Built the same way from Children. For example, Children = 2 and NumberOfUsers = 7
            // gives 28.571..., which prints as "2 (28.57%)".
            get
            {
                // The guard has the same meaning as the other display properties: an empty string
                // unless both the count and NumberOfUsers are positive.
                if ((Children.GetValueOrDefault(0) > 0) && (NumberOfUsers > 0))
                    return Children.Value + " (" + $"{Children.Value / (NumberOfUsers * 1.0) * 100:0.##}" + "%)";
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Unknown display value.
        /// </summary>
        public string UnknownDisplayValue
        {
            // Built the same way from Unknown. For example, Unknown = 1 and NumberOfUsers = 6
            // gives 16.666..., which prints as "1 (16.67%)" because the format rounds to two
            // decimals.
            get
            {
                // A null Unknown is read as 0, so a record with no unknown count shows an empty
                // string rather than "0 (0%)".
                if ((Unknown.GetValueOrDefault(0) > 0) && (NumberOfUsers > 0))
                    return Unknown.Value + " (" + $"{Unknown.Value / (NumberOfUsers * 1.0) * 100:0.##}" + "%)";
                else
                    return string.Empty;
            }
        }
        
        /// <summary>
        /// Gender presence display value.
        /// </summary>
        public string GenderPresenceDisplay
        {
            // Turns the non-nullable GenderPresence flag into display text through
            // DomainObjectHelpers.GetLexItem, looked up with one of two keys. The wording that
            // comes back depends on that lookup, not on this class.
            get
            {
                // false selects the "Common_No" key and true selects "Common_Yes". No third case
                // exists because the flag cannot be null.
                if (!GenderPresence)           
                    return DomainObjectHelpers.GetLexItem("Common_No");
                else
                    return DomainObjectHelpers.GetLexItem("Common_Yes");

            }
        }
        
        /// <summary>
        /// Create a new ProjectDemographicData object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="projectId">Initial value of the ProjectId property.</param>
        /// <param name="numberOfUsers">Initial value of the NumberOfUsers property.</param>
        /// <param name="genderPresence">Initial value of the GenderPresence property.</param>
        /// <param name="dateCreated">Initial value of the DateCreated property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="projectUserId">Initial value of the ProjectUserId property.</param>
        public static ProjectDemographicData CreateProjectDemographicData(global::System.Int64 id, global::System.Int64 projectId, global::System.Int32 numberOfUsers, global::System.Boolean genderPresence, global::System.DateTime dateCreated, global::System.Int64 createdBy, global::System.Int64 projectUserId)
        {
            // The object initializer assigns through the public setters, so each assignment runs
            // the full change-notification sequence. Men, Women, Children, Unknown,
            // DeactivationDate, Description and the four percentage flags are not set here and
            // stay null. Id is the one exception: when id is 0 it equals the default field value,
            // so the equality check in its setter skips the notification for that property.
            return new ProjectDemographicData {Id = id, ProjectId = projectId, NumberOfUsers = numberOfUsers, GenderPresence = genderPresence, DateCreated = dateCreated, CreatedBy = createdBy, ProjectUserId = projectUserId};
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Id
        {
            // The getter returns the backing field directly; only the setter goes through change
            // tracking.
            get
            {
                return _Id;
            }
            set
            {
                // Id is the entity key, and it is the only setter here that compares before
                // assigning. Reassigning the same key value therefore raises no change
                // notifications and runs no partial hooks. Every other setter in this class
                // reports a change even when the value is unchanged.
                if (_Id != value)
                {
                    // The partial Changing hook runs first and receives the incoming value while
                    // _Id still holds the old one. If no partial implementation exists, the call
                    // is removed at compile time.
                    OnIdChanging(value);
                    // ReportPropertyChanging must come before the field write so the tracker can
                    // capture the original value. ReportPropertyChanged after the write marks the
                    // property as modified.
                    ReportPropertyChanging("Id");
                    // For a non-nullable value type, SetValidValue returns the value unchanged;
                    // the property name is passed for its own reporting.
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    // The Changed hook runs last, after notifications have gone out, so an
                    // implementation sees the new value already in place.
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ProjectId
        {
            get
            {
                return _ProjectId;
            }
            set
            {
                // There is no equality check here, unlike Id. Assigning the current ProjectId
                // again still reports the property as changing and changed.
                OnProjectIdChanging(value);
                ReportPropertyChanging("ProjectId");
                _ProjectId = StructuralObject.SetValidValue(value, "ProjectId");
                ReportPropertyChanged("ProjectId");
                OnProjectIdChanged();
            }
        }
        private global::System.Int64 _ProjectId;
        partial void OnProjectIdChanging(global::System.Int64 value);
        partial void OnProjectIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 NumberOfUsers
        {
            get
            {
                return _NumberOfUsers;
            }
            set
            {
                // NumberOfUsers is the denominator for all four display properties. A value of 0
                // or less makes all of them return empty strings, whatever the counts are.
                OnNumberOfUsersChanging(value);
                ReportPropertyChanging("NumberOfUsers");
                // Like every non-key setter, this runs even when the value is unchanged.
                _NumberOfUsers = StructuralObject.SetValidValue(value, "NumberOfUsers");
                ReportPropertyChanged("NumberOfUsers");
                OnNumberOfUsersChanged();
            }
        }
        private global::System.Int32 _NumberOfUsers;
        partial void OnNumberOfUsersChanging(global::System.Int32 value);
        partial void OnNumberOfUsersChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean GenderPresence
        {
            get
            {
                return _GenderPresence;
            }
            set
            {
                // The GenderPresence value is what GenderPresenceDisplay reads to pick the yes or
                // no text.
                OnGenderPresenceChanging(value);
                ReportPropertyChanging("GenderPresence");
                _GenderPresence = StructuralObject.SetValidValue(value, "GenderPresence");
                ReportPropertyChanged("GenderPresence");
                OnGenderPresenceChanged();
            }
        }
        private global::System.Boolean _GenderPresence;
        partial void OnGenderPresenceChanging(global::System.Boolean value);
        partial void OnGenderPresenceChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> Men
        {
            get
            {
                return _Men;
            }
            set
            {
                // The column is declared nullable, so null is accepted here. MenDisplayValue
                // treats null the same as zero.
                OnMenChanging(value);
                ReportPropertyChanging("Men");
                // SetValidValue takes the nullable overload here and stores null as is.
                _Men = StructuralObject.SetValidValue(value, "Men");
                ReportPropertyChanged("Men");
                OnMenChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _Men;
        partial void OnMenChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnMenChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> Women
        {
            get
            {
                return _Women;
            }
            set
            {
                // Women follows the same nullable pattern as Men and feeds WomenDisplayValue.
                OnWomenChanging(value);
                ReportPropertyChanging("Women");
                _Women = StructuralObject.SetValidValue(value, "Women");
                ReportPropertyChanged("Women");
                OnWomenChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _Women;
        partial void OnWomenChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnWomenChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> Children
        {
            get
            {
                return _Children;
            }
            set
            {
                // Children follows the same nullable pattern and feeds ChildrenDisplayValue.
                OnChildrenChanging(value);
                ReportPropertyChanging("Children");
                _Children = StructuralObject.SetValidValue(value, "Children");
                ReportPropertyChanged("Children");
                OnChildrenChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _Children;
        partial void OnChildrenChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnChildrenChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> Unknown
        {
            get
            {
                return _Unknown;
            }
            set
            {
                // Unknown follows the same nullable pattern and feeds UnknownDisplayValue.
                OnUnknownChanging(value);
                ReportPropertyChanging("Unknown");
                _Unknown = StructuralObject.SetValidValue(value, "Unknown");
                ReportPropertyChanged("Unknown");
                OnUnknownChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _Unknown;
        partial void OnUnknownChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnUnknownChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                // DateCreated is non-nullable and is one of the values the factory method
                // requires.
                OnDateCreatedChanging(value);
                ReportPropertyChanging("DateCreated");
                _DateCreated = StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
                OnDateCreatedChanged();
            }
        }
        private global::System.DateTime _DateCreated;
        partial void OnDateCreatedChanging(global::System.DateTime value);
        partial void OnDateCreatedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                // CreatedBy is a non-nullable Int64 and is also required by the factory method.
                OnCreatedByChanging(value);
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        private global::System.Int64 _CreatedBy;
        partial void OnCreatedByChanging(global::System.Int64 value);
        partial void OnCreatedByChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DeactivationDate
        {
            get
            {
                return _DeactivationDate;
            }
            // DeactivationDate is nullable and is not set by the factory method, so a new record
            // starts with it null.
            set
            {
                OnDeactivationDateChanging(value);
                ReportPropertyChanging("DeactivationDate");
                _DeactivationDate = StructuralObject.SetValidValue(value, "DeactivationDate");
                ReportPropertyChanged("DeactivationDate");
                OnDeactivationDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _DeactivationDate;
        partial void OnDeactivationDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnDeactivationDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ProjectUserId
        {
            get
            {
                return _ProjectUserId;
            }
            set
            {
                // ProjectUserId is stored as its own scalar column, separate from the ProjectUser
                // navigation property further down, and is required by the factory method.
                OnProjectUserIdChanging(value);
                ReportPropertyChanging("ProjectUserId");
                _ProjectUserId = StructuralObject.SetValidValue(value, "ProjectUserId");
                ReportPropertyChanged("ProjectUserId");
                OnProjectUserIdChanged();
            }
        }
        private global::System.Int64 _ProjectUserId;
        partial void OnProjectUserIdChanging(global::System.Int64 value);
        partial void OnProjectUserIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            // Description is the only reference-type scalar here, so its setter uses the string
            // overload of SetValidValue.
            set
            {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                // The true argument is the isNullable flag, which lets null pass through. With
                // false, SetValidValue would throw a constraint exception on null, which would
                // conflict with the IsNullable=true mapping above.
                _Description = StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> MenInPercentage
        {
            get
            {
                return _MenInPercentage;
            }
            // The declared type is Nullable<bool>, the same type as the Nullable<Boolean> backing
            // field, so null, true and false can all be stored. None of the display properties in
            // this class read this flag.
            set
            {
                OnMenInPercentageChanging(value);
                ReportPropertyChanging("MenInPercentage");
                _MenInPercentage = StructuralObject.SetValidValue(value, "MenInPercentage");
                ReportPropertyChanged("MenInPercentage");
                OnMenInPercentageChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _MenInPercentage;
        partial void OnMenInPercentageChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnMenInPercentageChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> WomenInPercentage
        {
            get
            {
                return _WomenInPercentage;
            }
            // WomenInPercentage is a nullable flag set the same way as MenInPercentage.
            set
            {
                OnWomenInPercentageChanging(value);
                ReportPropertyChanging("WomenInPercentage");
                _WomenInPercentage = StructuralObject.SetValidValue(value, "WomenInPercentage");
                ReportPropertyChanged("WomenInPercentage");
                OnWomenInPercentageChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _WomenInPercentage;
        partial void OnWomenInPercentageChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnWomenInPercentageChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> ChildrenInPercentage
        {
            get
            {
                return _ChildrenInPercentage;
            }
            // ChildrenInPercentage is a nullable flag set the same way as the other percentage
            // flags.
            set
            {
                OnChildrenInPercentageChanging(value);
                ReportPropertyChanging("ChildrenInPercentage");
                _ChildrenInPercentage = StructuralObject.SetValidValue(value, "ChildrenInPercentage");
                ReportPropertyChanged("ChildrenInPercentage");
                OnChildrenInPercentageChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _ChildrenInPercentage;
        partial void OnChildrenInPercentageChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnChildrenInPercentageChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> UnknownInPercentage
        {
            get
            {
                return _UnknownInPercentage;
            }
            // UnknownInPercentage is a nullable flag set the same way as the other percentage
            // flags.
            set
            {
                OnUnknownInPercentageChanging(value);
                ReportPropertyChanging("UnknownInPercentage");
                _UnknownInPercentage = StructuralObject.SetValidValue(value, "UnknownInPercentage");
                ReportPropertyChanged("UnknownInPercentage");
                OnUnknownInPercentageChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _UnknownInPercentage;
        partial void OnUnknownInPercentageChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnUnknownInPercentageChanged();

        /// <summary>
        /// Defines the Project navigation property.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_ProjectDemographicData_Project", "Project")]
        public Project Project
        {
            // The getter returns Value from the EntityReference that GetRelatedReference returns
            // for this association. The result is null when no Project is related, or when the
            // related Project has not been loaded.
            get
            {
                // The association and role names must match the ProjectManagementModel metadata
                // exactly; the relationship manager resolves the reference through these strings.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_ProjectDemographicData_Project", "Project").Value;
            }
            // Assigning Value sets or replaces the related Project through the relationship
            // manager instead of through a field. Assigning null removes the relation.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_ProjectDemographicData_Project", "Project").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<Project> ProjectReference
        {
            // This exposes the EntityReference itself rather than the Project, so callers can
            // check whether it is loaded, load it, or read its key without going through Value.
            get
            {
                // The getter uses the same association and role strings as the Project property,
                // so both properties work on one shared reference object.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_ProjectDemographicData_Project", "Project");
            }
            set
            {
                // A null value is ignored, and the existing reference stays in place. A non-null
                // reference is handed to InitializeRelatedReference, which attaches it under this
                // association. That is how a reference coming back from data-contract
                // deserialization is reconnected.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Project>("ProjectManagementModel.FK_ProjectDemographicData_Project", "Project", value);
                }
            }
        }
    
        /// <summary>
        /// Defines the User navigation property.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_ProjectDemographicData_User", "User")]
        public User User
        {
            // Works the same way as Project, but over the user association. It returns null when
            // no User is related or the User is not loaded.
            get
            {
                // The association name here must match the user relationship in the model
                // metadata.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ProjectDemographicData_User", "User").Value;
            }
            // Setting User goes through the relationship manager in the same way as setting
            // Project.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ProjectDemographicData_User", "User").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<User> UserReference
        {
            // Returns the raw EntityReference for the user association, just as ProjectReference
            // does for the project.
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ProjectDemographicData_User", "User");
            }
            set
            {
                // As with ProjectReference, null is ignored and a non-null reference is
                // initialized under the user association.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("ProjectManagementModel.FK_ProjectDemographicData_User", "User", value);
                }
            }
        }
    
        /// <summary>
        /// Defines the ProjectUser navigation property.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_ProjectDemographicData_ProjectUser", "ProjectUser")]
        public ProjectUser ProjectUser
        {
            // Works the same way over the project-user association. The ProjectUserId scalar above
            // is a separate member that this getter does not read.
            get
            {
                // Returns the loaded ProjectUser, or null when none is related or it has not been
                // loaded.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProjectUser>("ProjectManagementModel.FK_ProjectDemographicData_ProjectUser", "ProjectUser").Value;
            }
            // Assigning ProjectUser sets the relation through the relationship manager; it does
            // not write ProjectUserId.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProjectUser>("ProjectManagementModel.FK_ProjectDemographicData_ProjectUser", "ProjectUser").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<ProjectUser> ProjectUserReference
        {
            // Returns the reference object for the project-user association so callers can load it
            // or inspect it.
            get
            {
                // This uses the same association string as the ProjectUser property, so both
                // properties share one reference.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProjectUser>("ProjectManagementModel.FK_ProjectDemographicData_ProjectUser", "ProjectUser");
            }
            set
            {
                // A null value leaves the current reference untouched. A non-null value is
                // initialized under the project-user association, as the other reference setters
                // do.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ProjectUser>("ProjectManagementModel.FK_ProjectDemographicData_ProjectUser", "ProjectUser", value);
                }
            }
        }

        #endregion
    }
}
