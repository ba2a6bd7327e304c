namespace ProjectManagement.Model.EntityDataModel {
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="elmah_error")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class elmah_error : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new elmah_error object.
        /// </summary>
        /// <param name="errorId">Initial value of the ErrorId property.</param>
        /// <param name="application">Initial value of the Application property.</param>
        /// <param name="host">Initial value of the Host property.</param>
        /// <param name="type">Initial value of the Type property.</param>
        /// <param name="source">Initial value of the Source property.</param>
        /// <param name="message">Initial value of the Message property.</param>
        /// <param name="user">Initial value of the User property.</param>
        /// <param name="statusCode">Initial value of the StatusCode property.</param>
        /// <param name="timeUtc">Initial value of the TimeUtc property.</param>
        /// <param name="sequence">Initial value of the Sequence property.</param>
        /// <param name="allXml">Initial value of the AllXml property.</param>
        public static elmah_error Createelmah_error(string errorId, string application, string host, string type, string source, string message, string user, int statusCode, global::System.DateTime timeUtc, int sequence, string allXml) {
            elmah_error elmah_error = new elmah_error();
            elmah_error.ErrorId = errorId;
            elmah_error.Application = application;
            elmah_error.Host = host;
            elmah_error.Type = type;
            elmah_error.Source = source;
            elmah_error.Message = message;
            elmah_error.User = user;
            elmah_error.StatusCode = statusCode;
            elmah_error.TimeUtc = timeUtc;
            elmah_error.Sequence = sequence;
            elmah_error.AllXml = allXml;
            return elmah_error;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorId {
            get {
                return _ErrorId;
            }
            set {
                if (_ErrorId != value) {
                    OnErrorIdChanging(value);
                    ReportPropertyChanging("ErrorId");
                    _ErrorId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "ErrorId");
                    ReportPropertyChanged("ErrorId");
                    OnErrorIdChanged();
                }
            }
        }
        private string _ErrorId;
        partial void OnErrorIdChanging(string value);
        partial void OnErrorIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Application {
            get {
                return _Application;
            }
            set {
                OnApplicationChanging(value);
                ReportPropertyChanging("Application");
                _Application = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Application");
                ReportPropertyChanged("Application");
                OnApplicationChanged();
            }
        }
        private string _Application;
        partial void OnApplicationChanging(string value);
        partial void OnApplicationChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Host {
            get {
                return _Host;
            }
            set {
                OnHostChanging(value);
                ReportPropertyChanging("Host");
                _Host = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Host");
                ReportPropertyChanged("Host");
                OnHostChanged();
            }
        }
        private string _Host;
        partial void OnHostChanging(string value);
        partial void OnHostChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Type {
            get {
                return _Type;
            }
            set {
                OnTypeChanging(value);
                ReportPropertyChanging("Type");
                _Type = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Type");
                ReportPropertyChanged("Type");
                OnTypeChanged();
            }
        }
        private string _Type;
        partial void OnTypeChanging(string value);
        partial void OnTypeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Source {
            get {
                return _Source;
            }
            set {
                OnSourceChanging(value);
                ReportPropertyChanging("Source");
                _Source = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Source");
                ReportPropertyChanged("Source");
                OnSourceChanged();
            }
        }
        private string _Source;
        partial void OnSourceChanging(string value);
        partial void OnSourceChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return _Message;
            }
            set {
                OnMessageChanging(value);
                ReportPropertyChanging("Message");
                _Message = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Message");
                ReportPropertyChanged("Message");
                OnMessageChanged();
            }
        }
        private string _Message;
        partial void OnMessageChanging(string value);
        partial void OnMessageChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string User {
            get {
                return _User;
            }
            set {
                OnUserChanging(value);
                ReportPropertyChanging("User");
                _User = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "User");
                ReportPropertyChanged("User");
                OnUserChanged();
            }
        }
        private string _User;
        partial void OnUserChanging(string value);
        partial void OnUserChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StatusCode {
            get {
                return _StatusCode;
            }
            set {
                OnStatusCodeChanging(value);
                ReportPropertyChanging("StatusCode");
                _StatusCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "StatusCode");
                ReportPropertyChanged("StatusCode");
                OnStatusCodeChanged();
            }
        }
        private int _StatusCode;
        partial void OnStatusCodeChanging(int value);
        partial void OnStatusCodeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime TimeUtc {
            get {
                return _TimeUtc;
            }
            set {
                OnTimeUtcChanging(value);
                ReportPropertyChanging("TimeUtc");
                _TimeUtc = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "TimeUtc");
                ReportPropertyChanged("TimeUtc");
                OnTimeUtcChanged();
            }
        }
        private global::System.DateTime _TimeUtc;
        partial void OnTimeUtcChanging(global::System.DateTime value);
        partial void OnTimeUtcChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Sequence {
            get {
                return _Sequence;
            }
            set {
                OnSequenceChanging(value);
                ReportPropertyChanging("Sequence");
                _Sequence = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "Sequence");
                ReportPropertyChanged("Sequence");
                OnSequenceChanged();
            }
        }
        private int _Sequence;
        partial void OnSequenceChanging(int value);
        partial void OnSequenceChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AllXml {
            get {
                return _AllXml;
            }
            set {
                OnAllXmlChanging(value);
                ReportPropertyChanging("AllXml");
                _AllXml = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "AllXml");
                ReportPropertyChanged("AllXml");
                OnAllXmlChanged();
            }
        }
        private string _AllXml;
        partial void OnAllXmlChanging(string value);
        partial void OnAllXmlChanged();
    }
}
