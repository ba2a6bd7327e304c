/*
 * Represents one message as seen by one user, as an Entity Framework EntityObject whose scalar
 * properties are mapped through EdmScalarProperty attributes and serialized as data members. Every
 * setter brackets its write with ReportPropertyChanging and ReportPropertyChanged so the object
 * context tracks edits. Six properties form the entity key, and only their setters skip the
 * notifications when the new value equals the old one; the rest report on every assignment.
 * CreateViewMessage fills all eight non-nullable members, and IsReadDisplay turns IsRead into
 * localized Yes/No text.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    #region BaseDTO

    /// <summary>
    /// Serializable allows binary serialization. DataContract with IsReference set makes the data
    /// contract serializer write each instance once and refer back to it, so shared or cyclic
    /// references survive a round trip. EdmEntityType binds the class to the ViewMessage entity
    /// type of the ProjectManagementModel conceptual namespace.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "ViewMessage")]
    [DataContract(IsReference = true)]
    public class ViewMessage : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Has no EdmScalarProperty or DataMember attribute, so it is neither mapped to storage nor
        /// written by the data contract serializer; it is recomputed from IsRead on every read.
        /// </summary>
        public string IsReadDisplay
        {
            get
            {
                // False picks the lexicon key Common_No and true picks Common_Yes; the returned
                // text is whatever DomainObjectHelpers.GetLexItem resolves for that key.
                if (IsRead == false)
                    return DomainObjectHelpers.GetLexItem("Common_No");
                else
                    return DomainObjectHelpers.GetLexItem("Common_Yes");
            }
        }

        #region Factory Method

        /// <summary>
        /// Create a new ViewMessage object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="type">Initial value of the Type property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="title">Initial value of the Title property.</param>
        /// <param name="dateCreated">Initial value of the DateCreated property.</param>
        /// <param name="isRead">Initial value of the IsRead property.</param>
        /// <param name="userId">Initial value of the UserId property.</param>
        /// <param name="messageUserId">Initial value of the MessageUserId property.</param>
        public static ViewMessage CreateViewMessage(long id, int type, long createdBy, string title, global::System.DateTime dateCreated, bool isRead, long userId, long messageUserId)
        {
            // The initializer assigns through the public setters, so each value passes
            // SetValidValue and raises change notifications, and a null title throws here. The
            // nullable members are left null.
            ViewMessage viewMessage = new ViewMessage()
            {
                Id = id,
                Type = type,
                CreatedBy = createdBy,
                Title = title,
                DateCreated = dateCreated,
                IsRead = isRead,
                UserId = userId,
                MessageUserId = messageUserId
            };

            return viewMessage;
        }

        #endregion
        #region Primitive Properties

        /// <summary>
        /// This is one of the six entity key members; the object context identifies an instance by
        /// Id, Title, DateCreated, IsRead, UserId and MessageUserId together.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Key setters notify only on a real change. The context rejects a reported change
                // to a key member once the entity is tracked as unchanged or modified, so
                // assigning the current value again would otherwise throw.
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    // For a long, SetValidValue returns the value unchanged; the property name is
                    // passed so that any validation error names it.
                    this._Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "Id");
                    this.ReportPropertyChanged("Id");
                }
            }
        }

        private long _Id;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int Type
        {
            get
            {
                return _Type;
            }
            // Non-key setters skip the equality check, so assigning the value the property already
            // holds still raises both notifications and the context records Type as modified.
            set
            {
                this.ReportPropertyChanging("Type");
                this._Type = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "Type");
                this.ReportPropertyChanged("Type");
            }
        }

        private int _Type;

        /// <summary>
        /// Nullable column, so null is accepted and stored as is, unlike the non-nullable members.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<int> Folder
        {
            get
            {
                return _Folder;
            }
            set
            {
                this.ReportPropertyChanging("Folder");
                this._Folder = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "Folder");
                this.ReportPropertyChanged("Folder");
            }
        }

        private Nullable<int> _Folder;

        /// <summary>
        /// Non-nullable but not part of the key, so it can change on a tracked entity;
        /// CreateViewMessage still requires it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public long CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                this.ReportPropertyChanging("CreatedBy");
                this._CreatedBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "CreatedBy");
                this.ReportPropertyChanged("CreatedBy");
            }
        }

        private long _CreatedBy;

        /// <summary>
        /// Title is a key member and the only non-nullable string, so it cannot be null and cannot
        /// be changed once the entity is tracked as unchanged or modified.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                if (_Title != value)
                {
                    this.ReportPropertyChanging("Title");
                    // Passing false makes SetValidValue throw a ConstraintException for null, so
                    // null never reaches _Title through this setter.
                    this._Title = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Title");
                    this.ReportPropertyChanged("Title");
                }
            }
        }

        private string _Title;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string Body
        {
            get
            {
                return _Body;
            }
            set
            {
                this.ReportPropertyChanging("Body");
                // Passing true accepts null, so a message without a body is valid.
                this._Body = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "Body");
                this.ReportPropertyChanged("Body");
            }
        }

        private string _Body;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string Url
        {
            get
            {
                return _Url;
            }
            set
            {
                this.ReportPropertyChanging("Url");
                // Uses the same null-accepting rule as Body; the text is stored without any format
                // check.
                this._Url = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "Url");
                this.ReportPropertyChanged("Url");
            }
        }

        private string _Url;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                this.ReportPropertyChanging("Comment");
                this._Comment = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "Comment");
                this.ReportPropertyChanged("Comment");
            }
        }

        private string _Comment;

        /// <summary>
        /// Key member holding the creation time; assigning an equal value on an attached entity is
        /// ignored by the check below.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public global::System.DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                // DateTime inequality compares ticks only, so a value with the same ticks but a
                // different Kind counts as equal and is not written. The stored Kind then stays
                // that of the earlier value.
                if (_DateCreated != value)
                {
                    this.ReportPropertyChanging("DateCreated");
                    this._DateCreated = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "DateCreated");
                    this.ReportPropertyChanged("DateCreated");
                }
            }
        }

        private global::System.DateTime _DateCreated;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string ProjectName
        {
            get
            {
                return _ProjectName;
            }
            set
            {
                this.ReportPropertyChanging("ProjectName");
                this._ProjectName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "ProjectName");
                this.ReportPropertyChanged("ProjectName");
            }
        }

        private string _ProjectName;

        /// <summary>
        /// IsRead is part of the key, so marking a tracked message as read changes its identity;
        /// the context rejects the change unless the entity is detached or newly added.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public bool IsRead
        {
            get
            {
                return _IsRead;
            }
            set
            {
                if (_IsRead != value)
                {
                    this.ReportPropertyChanging("IsRead");
                    this._IsRead = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "IsRead");
                    this.ReportPropertyChanged("IsRead");
                }
            }
        }

        private bool _IsRead;

        /// <summary>
        /// Three-state flag in which null is stored as null, separately from false.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<bool> IsReplayed
        {
            get
            {
                return _IsReplayed;
            }
            set
            {
                this.ReportPropertyChanging("IsReplayed");
                this._IsReplayed = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "IsReplayed");
                this.ReportPropertyChanged("IsReplayed");
            }
        }

        private Nullable<bool> _IsReplayed;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<bool> IsForwarded
        {
            get
            {
                return _IsForwarded;
            }
            set
            {
                this.ReportPropertyChanging("IsForwarded");
                this._IsForwarded = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "IsForwarded");
                this.ReportPropertyChanged("IsForwarded");
            }
        }

        private Nullable<bool> _IsForwarded;

        /// <summary>
        /// Nullable, so callers testing it must treat null apart from false; reading
        /// IsDeleted.Value throws InvalidOperationException when it is null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<bool> IsDeleted
        {
            get
            {
                return _IsDeleted;
            }
            set
            {
                this.ReportPropertyChanging("IsDeleted");
                this._IsDeleted = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "IsDeleted");
                this.ReportPropertyChanged("IsDeleted");
            }
        }

        private Nullable<bool> _IsDeleted;

        /// <summary>
        /// Nullable text that is independent of UserId; setting one does not update the other.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                this.ReportPropertyChanging("UserName");
                this._UserName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "UserName");
                this.ReportPropertyChanged("UserName");
            }
        }

        private string _UserName;

        /// <summary>
        /// Key member; like MessageUserId, its setter notifies only when the value differs, because
        /// any reported key change on a tracked entity is rejected.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public long UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                if (_UserId != value)
                {
                    this.ReportPropertyChanging("UserId");
                    this._UserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "UserId");
                    this.ReportPropertyChanged("UserId");
                }
            }
        }

        private long _UserId;

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public long MessageUserId
        {
            get
            {
                return _MessageUserId;
            }
            set
            {
                if (_MessageUserId != value)
                {
                    this.ReportPropertyChanging("MessageUserId");
                    this._MessageUserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "MessageUserId");
                    this.ReportPropertyChanged("MessageUserId");
                }
            }
        }

        private long _MessageUserId;

        /// <summary>
        /// Nullable priority with no range check, so any int, including a negative one, is stored.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<int> MessagePriority
        {
            get
            {
                return _MessagePriority;
            }
            set
            {
                this.ReportPropertyChanging("MessagePriority");
                this._MessagePriority = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "MessagePriority");
                this.ReportPropertyChanged("MessagePriority");
            }
        }

        private Nullable<int> _MessagePriority;

        /// <summary>
        /// Nullable timestamp; unlike DateCreated, it is not a key member and reports a change on
        /// every assignment.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.DateTime> DateSendReceived
        {
            get
            {
                return _DateSendReceived;
            }
            set
            {
                this.ReportPropertyChanging("DateSendReceived");
                this._DateSendReceived = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "DateSendReceived");
                this.ReportPropertyChanged("DateSendReceived");
            }
        }

        private Nullable<global::System.DateTime> _DateSendReceived;

        /// <summary>
        /// Nullable date that nothing in this class compares with the current time, so setting it
        /// does not by itself change IsReadDisplay or any other property.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.DateTime> DeactivationDate
        {
            get
            {
                return _DeactivationDate;
            }
            set
            {
                this.ReportPropertyChanging("DeactivationDate");
                this._DeactivationDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "DeactivationDate");
                this.ReportPropertyChanged("DeactivationDate");
            }
        }

        /// <summary>
        /// Backing field for DeactivationDate; assigning it directly bypasses the change
        /// notifications, so the context would not see the edit.
        /// </summary>
        private Nullable<global::System.DateTime> _DeactivationDate;

        #endregion
    }

    #endregion
}
