/*
 * Maps a message entity: Title, Body, Comment and Url text, an optional ProjectId, the int codes
 * Folder, MessagePriority and Type, an IsRead flag, an optional DateSentReceived, and the
 * IDomainObject audit columns. ProjectId is a plain nullable long with no navigation property, so
 * a message need not belong to a project, and the project must be loaded separately by its Id.
 * Nothing in this class gives a meaning to the numeric codes. Every setter follows hook, report,
 * validate, report, hook; only Id skips an unchanged value.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "Message")]
    [DataContract(IsReference = true)]
    public partial class Message : EntityObject, IDomainObject
    {
        #region Primitive Properties

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // The key is the only property compared before reporting, so writing the current
                // Id back raises no notifications.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Body
        {
            get { return _Body; }
            set
            {
                OnBodyChanging(value);
                ReportPropertyChanging("Body");
                // Body accepts null and has no length check here, so any limit comes from the
                // mapped column.
                _Body = StructuralObject.SetValidValue(value, true, "Body");
                ReportPropertyChanged("Body");
                OnBodyChanged();
            }
        }
        private string _Body;
        partial void OnBodyChanging(string value);
        partial void OnBodyChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Comment
        {
            get { return _Comment; }
            set
            {
                OnCommentChanging(value);
                ReportPropertyChanging("Comment");
                // Comment is a separate nullable text, independent of Body; either may be set
                // without the other.
                _Comment = StructuralObject.SetValidValue(value, true, "Comment");
                ReportPropertyChanged("Comment");
                OnCommentChanged();
            }
        }
        private string _Comment;
        partial void OnCommentChanging(string value);
        partial void OnCommentChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long CreatedBy
        {
            get { return _CreatedBy; }
            set
            {
                // CreatedBy stays 0 on a new message until assigned, since it is a non-nullable
                // long.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set
            {
                // DateCreated is distinct from DateSentReceived below; a new message holds
                // DateTime.MinValue here until assigned.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> DateSentReceived
        {
            get { return _DateSentReceived; }
            set
            {
                // One nullable column serves for both sending and receiving, and nothing in this
                // class records which applies. Null means no such date has been set.
                OnDateSentReceivedChanging(value);
                ReportPropertyChanging("DateSentReceived");
                _DateSentReceived = StructuralObject.SetValidValue(value, "DateSentReceived");
                ReportPropertyChanged("DateSentReceived");
                OnDateSentReceivedChanged();
            }
        }
        private Nullable<DateTime> _DateSentReceived;
        partial void OnDateSentReceivedChanging(Nullable<DateTime> value);
        partial void OnDateSentReceivedChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> DeactivationDate
        {
            get { return _DeactivationDate; }
            set
            {
                // Setting DeactivationDate leaves IsRead, Folder and every other column as they
                // were.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> Folder
        {
            get { return _Folder; }
            set
            {
                // Folder is a nullable int code; null and 0 are different stored values, and
                // nothing here limits the range.
                OnFolderChanging(value);
                ReportPropertyChanging("Folder");
                _Folder = StructuralObject.SetValidValue(value, "Folder");
                ReportPropertyChanged("Folder");
                OnFolderChanged();
            }
        }
        private Nullable<int> _Folder;
        partial void OnFolderChanging(Nullable<int> value);
        partial void OnFolderChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsRead
        {
            get { return _IsRead; }
            set
            {
                // IsRead is a non-nullable bool, so a new message reads as unread (false) until
                // set. Assigning true to an already read message still raises the Changing/Changed
                // pair.
                OnIsReadChanging(value);
                ReportPropertyChanging("IsRead");
                _IsRead = StructuralObject.SetValidValue(value, "IsRead");
                ReportPropertyChanged("IsRead");
                OnIsReadChanged();
            }
        }
        private bool _IsRead;
        partial void OnIsReadChanging(bool value);
        partial void OnIsReadChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> MessagePriority
        {
            get { return _MessagePriority; }
            set
            {
                // MessagePriority is nullable, so a message can carry no priority at all rather
                // than a default level.
                OnMessagePriorityChanging(value);
                ReportPropertyChanging("MessagePriority");
                _MessagePriority = StructuralObject.SetValidValue(value, "MessagePriority");
                ReportPropertyChanged("MessagePriority");
                OnMessagePriorityChanged();
            }
        }
        private Nullable<int> _MessagePriority;
        partial void OnMessagePriorityChanging(Nullable<int> value);
        partial void OnMessagePriorityChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> ProjectId
        {
            get { return _ProjectId; }
            set
            {
                // Setting ProjectId only stores the number. No relationship is checked or loaded,
                // and null detaches the message from any project.
                OnProjectIdChanging(value);
                ReportPropertyChanging("ProjectId");
                _ProjectId = StructuralObject.SetValidValue(value, "ProjectId");
                ReportPropertyChanged("ProjectId");
                OnProjectIdChanged();
            }
        }
        private Nullable<long> _ProjectId;
        partial void OnProjectIdChanging(Nullable<long> value);
        partial void OnProjectIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set
            {
                OnTitleChanging(value);
                ReportPropertyChanging("Title");
                // Title accepts null; nothing here requires a title when a Body is present.
                _Title = StructuralObject.SetValidValue(value, true, "Title");
                ReportPropertyChanged("Title");
                OnTitleChanged();
            }
        }
        private string _Title;
        partial void OnTitleChanging(string value);
        partial void OnTitleChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> Type
        {
            get { return _Type; }
            set
            {
                // Type is a nullable int code like Folder and MessagePriority, stored without a
                // range check.
                OnTypeChanging(value);
                ReportPropertyChanging("Type");
                _Type = StructuralObject.SetValidValue(value, "Type");
                ReportPropertyChanged("Type");
                OnTypeChanged();
            }
        }
        private Nullable<int> _Type;
        partial void OnTypeChanging(Nullable<int> value);
        partial void OnTypeChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Url
        {
            get { return _Url; }
            set
            {
                OnUrlChanging(value);
                ReportPropertyChanging("Url");
                // Url is stored as plain text; nothing here parses or validates it as an address.
                _Url = StructuralObject.SetValidValue(value, true, "Url");
                ReportPropertyChanged("Url");
                OnUrlChanged();
            }
        }
        private string _Url;
        partial void OnUrlChanging(string value);
        partial void OnUrlChanged();

        #endregion
    }
}
