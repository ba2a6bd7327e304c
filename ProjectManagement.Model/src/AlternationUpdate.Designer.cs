namespace ProjectManagement.Model.EntityDataModel {
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="AlternationUpdate")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class AlternationUpdate : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new AlternationUpdate object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="alternationUpdate1">Initial value of the AlternationUpdate1 property.</param>
        /// <param name="alternationId">Initial value of the AlternationId property.</param>
        /// <param name="dateCreated">Initial value of the DateCreated property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        public static AlternationUpdate CreateAlternationUpdate(long id, string alternationUpdate1, long alternationId, global::System.DateTime dateCreated, long createdBy) {
            AlternationUpdate alternationUpdate = new AlternationUpdate();
            alternationUpdate.Id = id;
            alternationUpdate.AlternationUpdate1 = alternationUpdate1;
            alternationUpdate.AlternationId = alternationId;
            alternationUpdate.DateCreated = dateCreated;
            alternationUpdate.CreatedBy = createdBy;
            return alternationUpdate;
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
        public string AlternationUpdate1 {
            get {
                return _AlternationUpdate1;
            }
            set {
                OnAlternationUpdate1Changing(value);
                ReportPropertyChanging("AlternationUpdate1");
                _AlternationUpdate1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "AlternationUpdate1");
                ReportPropertyChanged("AlternationUpdate1");
                OnAlternationUpdate1Changed();
            }
        }
        private string _AlternationUpdate1;
        partial void OnAlternationUpdate1Changing(string value);
        partial void OnAlternationUpdate1Changed();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long AlternationId {
            get {
                return _AlternationId;
            }
            set {
                OnAlternationIdChanging(value);
                ReportPropertyChanging("AlternationId");
                _AlternationId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "AlternationId");
                ReportPropertyChanged("AlternationId");
                OnAlternationIdChanged();
            }
        }
        private long _AlternationId;
        partial void OnAlternationIdChanging(long value);
        partial void OnAlternationIdChanged();
        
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
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_AlternationUpdate_Alteration", "Alteration")]
        public ProjectManagement.Model.EntityDataModel.Alteration Alteration {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<ProjectManagement.Model.EntityDataModel.Alteration>("ProjectManagementModel.FK_AlternationUpdate_Alteration", "Alteration").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<ProjectManagement.Model.EntityDataModel.Alteration>("ProjectManagementModel.FK_AlternationUpdate_Alteration", "Alteration").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<ProjectManagement.Model.EntityDataModel.Alteration> AlterationReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<ProjectManagement.Model.EntityDataModel.Alteration>("ProjectManagementModel.FK_AlternationUpdate_Alteration", "Alteration");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<ProjectManagement.Model.EntityDataModel.Alteration>("ProjectManagementModel.FK_AlternationUpdate_Alteration", "Alteration", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_AlternationDocumentNote_AlternationUpdate", "AlternationDocumentNote")]
        public global::System.Data.Objects.DataClasses.EntityCollection<ProjectManagement.Model.EntityDataModel.AlternationDocumentNote> AlternationDocumentNotes {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<ProjectManagement.Model.EntityDataModel.AlternationDocumentNote>("ProjectManagementModel.FK_AlternationDocumentNote_AlternationUpdate", "AlternationDocumentNote");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<ProjectManagement.Model.EntityDataModel.AlternationDocumentNote>("ProjectManagementModel.FK_AlternationDocumentNote_AlternationUpdate", "AlternationDocumentNote", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_AlternationUpdate_User", "User")]
        public ProjectManagement.Model.EntityDataModel.User User
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<ProjectManagement.Model.EntityDataModel.User>("ProjectManagementModel.FK_AlternationUpdate_User", "User").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<ProjectManagement.Model.EntityDataModel.User>("ProjectManagementModel.FK_AlternationUpdate_User", "User").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<ProjectManagement.Model.EntityDataModel.User> UserReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<ProjectManagement.Model.EntityDataModel.User>("ProjectManagementModel.FK_AlternationUpdate_User", "User");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<ProjectManagement.Model.EntityDataModel.User>("ProjectManagementModel.FK_AlternationUpdate_User", "User", value);
                }
            }
        }
        #endregion
    }
}
