namespace ProjectManagement.Model.EntityDataModel {
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="AlternationDocumentNote")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class AlternationDocumentNote : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new AlternationDocumentNote object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="documentName">Initial value of the DocumentName property.</param>
        /// <param name="alternationUpdateId">Initial value of the AlternationUpdateId property.</param>
        /// <param name="dateCreated">Initial value of the DateCreated property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="fileName">Initial value of the FileName property.</param>
        public static AlternationDocumentNote CreateAlternationDocumentNote(long id, string documentName, long alternationUpdateId, global::System.DateTime dateCreated, long createdBy, string fileName) {
            AlternationDocumentNote alternationDocumentNote = new AlternationDocumentNote();
            alternationDocumentNote.Id = id;
            alternationDocumentNote.DocumentName = documentName;
            alternationDocumentNote.AlternationUpdateId = alternationUpdateId;
            alternationDocumentNote.DateCreated = dateCreated;
            alternationDocumentNote.CreatedBy = createdBy;
            alternationDocumentNote.FileName = fileName;
            return alternationDocumentNote;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Id {
            get {
                return _Id;
            }
            set {
                if (_Id != value) {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private long _Id;
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentName {
            get {
                return _DocumentName;
            }
            set {
                OnDocumentNameChanging(value);
                ReportPropertyChanging("DocumentName");
                _DocumentName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "DocumentName");
                ReportPropertyChanged("DocumentName");
                OnDocumentNameChanged();
            }
        }
        private string _DocumentName;
        partial void OnDocumentNameChanging(string value);
        partial void OnDocumentNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long AlternationUpdateId {
            get {
                return _AlternationUpdateId;
            }
            set {
                OnAlternationUpdateIdChanging(value);
                ReportPropertyChanging("AlternationUpdateId");
                _AlternationUpdateId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "AlternationUpdateId");
                ReportPropertyChanged("AlternationUpdateId");
                OnAlternationUpdateIdChanged();
            }
        }
        private long _AlternationUpdateId;
        partial void OnAlternationUpdateIdChanging(long value);
        partial void OnAlternationUpdateIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> OriginId {
            get {
                return _OriginId;
            }
            set {
                OnOriginIdChanging(value);
                ReportPropertyChanging("OriginId");
                _OriginId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "OriginId");
                ReportPropertyChanged("OriginId");
                OnOriginIdChanged();
            }
        }
        private global::System.Nullable<long> _OriginId;
        partial void OnOriginIdChanging(global::System.Nullable<long> value);
        partial void OnOriginIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> UploadType {
            get {
                return _UploadType;
            }
            set {
                OnUploadTypeChanging(value);
                ReportPropertyChanging("UploadType");
                _UploadType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "UploadType");
                ReportPropertyChanged("UploadType");
                OnUploadTypeChanged();
            }
        }
        private global::System.Nullable<int> _UploadType;
        partial void OnUploadTypeChanging(global::System.Nullable<int> value);
        partial void OnUploadTypeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime DateCreated {
            get {
                return _DateCreated;
            }
            set {
                OnDateCreatedChanging(value);
                ReportPropertyChanging("DateCreated");
                _DateCreated = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "DateCreated");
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
        public long CreatedBy {
            get {
                return _CreatedBy;
            }
            set {
                OnCreatedByChanging(value);
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        private long _CreatedBy;
        partial void OnCreatedByChanging(long value);
        partial void OnCreatedByChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DeactivationDate {
            get {
                return _DeactivationDate;
            }
            set {
                OnDeactivationDateChanging(value);
                ReportPropertyChanging("DeactivationDate");
                _DeactivationDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "DeactivationDate");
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
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return _Description;
            }
            set {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                _Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName {
            get {
                return _FileName;
            }
            set {
                OnFileNameChanging(value);
                ReportPropertyChanging("FileName");
                _FileName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "FileName");
                ReportPropertyChanged("FileName");
                OnFileNameChanged();
            }
        }
        private string _FileName;
        partial void OnFileNameChanging(string value);
        partial void OnFileNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ContentLength {
            get {
                return _ContentLength;
            }
            set {
                OnContentLengthChanging(value);
                ReportPropertyChanging("ContentLength");
                _ContentLength = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "ContentLength");
                ReportPropertyChanged("ContentLength");
                OnContentLengthChanged();
            }
        }
        private string _ContentLength;
        partial void OnContentLengthChanging(string value);
        partial void OnContentLengthChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FilePath {
            get {
                return _FilePath;
            }
            set {
                OnFilePathChanging(value);
                ReportPropertyChanging("FilePath");
                _FilePath = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "FilePath");
                ReportPropertyChanged("FilePath");
                OnFilePathChanged();
            }
        }
        private string _FilePath;
        partial void OnFilePathChanging(string value);
        partial void OnFilePathChanged();
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_AlternationDocumentNote_AlternationUpdate", "AlternationUpdate")]
        public ProjectManagement.Model.EntityDataModel.AlternationUpdate AlternationUpdate {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<ProjectManagement.Model.EntityDataModel.AlternationUpdate>("ProjectManagementModel.FK_AlternationDocumentNote_AlternationUpdate", "AlternationUpdate").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<ProjectManagement.Model.EntityDataModel.AlternationUpdate>("ProjectManagementModel.FK_AlternationDocumentNote_AlternationUpdate", "AlternationUpdate").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<ProjectManagement.Model.EntityDataModel.AlternationUpdate> AlternationUpdateReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<ProjectManagement.Model.EntityDataModel.AlternationUpdate>("ProjectManagementModel.FK_AlternationDocumentNote_AlternationUpdate", "AlternationUpdate");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<ProjectManagement.Model.EntityDataModel.AlternationUpdate>("ProjectManagementModel.FK_AlternationDocumentNote_AlternationUpdate", "AlternationUpdate", value);
                }
            }
        }

        #endregion
    }
}
