/*
 * Defines an Entity Framework entity that holds one mail-sending configuration: server,
 * credentials, port, sender address, SSL and web-service switches, plus creation, validation and
 * activation state. Each scalar setter follows the same sequence: a partial Changing hook, then
 * ReportPropertyChanging so the change tracker learns a change is pending, then SetValidValue to
 * enforce the nullability declared in the model, then ReportPropertyChanged, and finally a partial
 * Changed hook. CreateMailsetting builds an instance through those same setters, so new objects
 * pass the same checks as edits. The class is marked for both data-contract and binary
 * serialization.
 */
namespace ProjectManagement.Model.EntityDataModel
{
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="Mailsetting")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class Mailsetting : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Takes every property the model marks non-nullable; DeactivationDate and protocol are
        /// left null. Inside the initializer, the left-hand names bind to the properties and the
        /// right-hand names bind to the parameters, even where they match, as with mailServer =
        /// mailServer. Each setter runs in the listed order, so a null mailServer, mailUsername,
        /// mailPassword, mailFrom or DisplayName throws before the object is returned. The new
        /// entity is not attached to any context until it is added to one.
        /// </summary>
        public static Mailsetting CreateMailsetting(long id, string mailServer, string mailUsername, string mailPassword, long mailPort, string mailFrom, bool enableSSL, global::System.DateTime dateCreated, bool isMailValidated, string displayName, bool useWebService, bool isActive)
        {
            return new Mailsetting {Id = id, mailServer = mailServer, mailUsername = mailUsername, mailPassword = mailPassword, mailPort = mailPort, mailFrom = mailFrom, enableSSL = enableSSL, DateCreated = dateCreated, IsMailValidated = isMailValidated, DisplayName = displayName, useWebService = useWebService, IsActive = isActive};
        }
        /// <summary>
        /// Backing field for the entity key; EntityKeyProperty=true marks Id as the column that
        /// identifies the row.
        /// </summary>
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
                // The equality guard means that assigning the current key again, for example 5 to
                // 5, raises no notifications, so the tracker never sees a key edit that did not
                // happen. This is the only setter in the class with such a guard; every other
                // setter notifies even when the value is unchanged.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    // This must run before the field is written so the tracker can still read the
                    // original value.
                    ReportPropertyChanging("Id");
                    // For a long, SetValidValue returns the value as given; no range is checked
                    // here.
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// These are partial hooks: if no other part of this partial class implements them, calls
        /// to them do nothing. An implementation of the Changing hook receives the new value before
        /// the field changes.
        /// </summary>
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
    
        private string _mailServer;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mailServer
        {
            get
            {
                return _mailServer;
            }
            set
            {
                OnmailServerChanging(value);
                ReportPropertyChanging("mailServer");
                // Passing false forbids null, matching IsNullable=false on the attribute, so
                // assigning null throws a ConstraintException and the old value stays in the
                // field.
                _mailServer = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "mailServer");
                ReportPropertyChanged("mailServer");
                OnmailServerChanged();
            }
        }
        partial void OnmailServerChanging(string value);
        partial void OnmailServerChanged();
    
        private string _mailUsername;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mailUsername
        {
            get
            {
                return _mailUsername;
            }
            set
            {
                OnmailUsernameChanging(value);
                ReportPropertyChanging("mailUsername");
                _mailUsername = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "mailUsername");
                ReportPropertyChanged("mailUsername");
                OnmailUsernameChanged();
            }
        }
        partial void OnmailUsernameChanging(string value);
        partial void OnmailUsernameChanged();
    
        /// <summary>
        /// The value is stored and returned exactly as assigned; this class applies no
        /// transformation to it.
        /// </summary>
        private string _mailPassword;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mailPassword
        {
            get
            {
                return _mailPassword;
            }
            set
            {
                OnmailPasswordChanging(value);
                ReportPropertyChanging("mailPassword");
                _mailPassword = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "mailPassword");
                ReportPropertyChanged("mailPassword");
                OnmailPasswordChanged();
            }
        }
        partial void OnmailPasswordChanging(string value);
        partial void OnmailPasswordChanged();
    
        private long _mailPort;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long mailPort
        {
            get
            {
                return _mailPort;
            }
            set
            {
                OnmailPortChanging(value);
                ReportPropertyChanging("mailPort");
                // Port is a long passed through unchanged, so no check in this class rejects a
                // value such as 70000 or -1.
                _mailPort = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "mailPort");
                ReportPropertyChanged("mailPort");
                OnmailPortChanged();
            }
        }
        partial void OnmailPortChanging(long value);
        partial void OnmailPortChanged();
    
        private string _mailFrom;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mailFrom
        {
            get
            {
                return _mailFrom;
            }
            set
            {
                OnmailFromChanging(value);
                ReportPropertyChanging("mailFrom");
                _mailFrom = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "mailFrom");
                ReportPropertyChanged("mailFrom");
                OnmailFromChanged();
            }
        }
        partial void OnmailFromChanging(string value);
        partial void OnmailFromChanged();
    
        /// <summary>
        /// A plain flag copied from the factory or a setter; nothing in this class reads it.
        /// </summary>
        private bool _enableSSL;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool enableSSL
        {
            get
            {
                return _enableSSL;
            }
            set
            {
                OnenableSSLChanging(value);
                ReportPropertyChanging("enableSSL");
                _enableSSL = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "enableSSL");
                ReportPropertyChanged("enableSSL");
                OnenableSSLChanged();
            }
        }
        partial void OnenableSSLChanging(bool value);
        partial void OnenableSSLChanged();
    
        /// <summary>
        /// This is a non-nullable DateTime, so an instance built with new and never assigned keeps
        /// DateTime.MinValue; CreateMailsetting requires a value.
        /// </summary>
        private global::System.DateTime _DateCreated;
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
                OnDateCreatedChanging(value);
                ReportPropertyChanging("DateCreated");
                _DateCreated = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
                OnDateCreatedChanged();
            }
        }
        partial void OnDateCreatedChanging(global::System.DateTime value);
        partial void OnDateCreatedChanged();
    
        /// <summary>
        /// Nullable in the model and absent from CreateMailsetting, so it stays null until
        /// assigned, and SetValidValue lets null through. Nothing here ties it to IsActive; each
        /// must be set on its own.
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
        /// An independent flag; no setter in this class changes it when server, username, password
        /// or port change.
        /// </summary>
        private bool _IsMailValidated;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsMailValidated
        {
            get
            {
                return _IsMailValidated;
            }
            set
            {
                OnIsMailValidatedChanging(value);
                ReportPropertyChanging("IsMailValidated");
                _IsMailValidated = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "IsMailValidated");
                ReportPropertyChanged("IsMailValidated");
                OnIsMailValidatedChanged();
            }
        }
        partial void OnIsMailValidatedChanging(bool value);
        partial void OnIsMailValidatedChanged();
    
        /// <summary>
        /// This is the only string property in this class built with true for SetValidValue, so
        /// assigning null stores null without an exception.
        /// </summary>
        private string _protocol;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string protocol
        {
            get
            {
                return _protocol;
            }
            set
            {
                OnprotocolChanging(value);
                ReportPropertyChanging("protocol");
                _protocol = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "protocol");
                ReportPropertyChanged("protocol");
                OnprotocolChanged();
            }
        }
        partial void OnprotocolChanging(string value);
        partial void OnprotocolChanged();
    
        /// <summary>
        /// Required like the other non-nullable strings; an empty string passes the null check, but
        /// null throws.
        /// </summary>
        private string _DisplayName;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayName
        {
            get
            {
                return _DisplayName;
            }
            set
            {
                OnDisplayNameChanging(value);
                ReportPropertyChanging("DisplayName");
                _DisplayName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "DisplayName");
                ReportPropertyChanged("DisplayName");
                OnDisplayNameChanged();
            }
        }
        partial void OnDisplayNameChanging(string value);
        partial void OnDisplayNameChanged();
    
        /// <summary>
        /// A plain flag with no link in this class to mailServer or mailPort.
        /// </summary>
        private bool _useWebService;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool useWebService
        {
            get
            {
                return _useWebService;
            }
            set
            {
                OnuseWebServiceChanging(value);
                ReportPropertyChanging("useWebService");
                _useWebService = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "useWebService");
                ReportPropertyChanged("useWebService");
                OnuseWebServiceChanged();
            }
        }
        partial void OnuseWebServiceChanging(bool value);
        partial void OnuseWebServiceChanged();
    
        /// <summary>
        /// Setting this to false leaves DeactivationDate untouched, and setting a DeactivationDate
        /// does not change this flag.
        /// </summary>
        private bool _IsActive;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                OnIsActiveChanging(value);
                ReportPropertyChanging("IsActive");
                _IsActive = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "IsActive");
                ReportPropertyChanged("IsActive");
                OnIsActiveChanged();
            }
        }
        partial void OnIsActiveChanging(bool value);
        partial void OnIsActiveChanged();
    }
}
