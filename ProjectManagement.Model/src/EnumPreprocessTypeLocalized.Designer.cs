namespace ProjectManagement.Model.EntityDataModel {
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="EnumPreprocessTypeLocalized")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class EnumPreprocessTypeLocalized : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new EnumPreprocessTypeLocalized object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="languageCode">Initial value of the LanguageCode property.</param>
        /// <param name="parentId">Initial value of the ParentId property.</param>
        /// <param name="code">Initial value of the Code property.</param>
        /// <param name="prefix">Initial value of the Prefix property.</param>
        /// <param name="sufix">Initial value of the Sufix property.</param>
        public static EnumPreprocessTypeLocalized CreateEnumPreprocessTypeLocalized(long id, string languageCode, long parentId, string code, string prefix, string sufix) {
            EnumPreprocessTypeLocalized enumPreprocessTypeLocalized = new EnumPreprocessTypeLocalized();
            enumPreprocessTypeLocalized.Id = id;
            enumPreprocessTypeLocalized.LanguageCode = languageCode;
            enumPreprocessTypeLocalized.ParentId = parentId;
            enumPreprocessTypeLocalized.Code = code;
            enumPreprocessTypeLocalized.Prefix = prefix;
            enumPreprocessTypeLocalized.Sufix = sufix;
            return enumPreprocessTypeLocalized;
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
        public string LanguageCode {
            get {
                return _LanguageCode;
            }
            set {
                OnLanguageCodeChanging(value);
                ReportPropertyChanging("LanguageCode");
                _LanguageCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "LanguageCode");
                ReportPropertyChanged("LanguageCode");
                OnLanguageCodeChanged();
            }
        }
        private string _LanguageCode;
        partial void OnLanguageCodeChanging(string value);
        partial void OnLanguageCodeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ParentId {
            get {
                return _ParentId;
            }
            set {
                OnParentIdChanging(value);
                ReportPropertyChanging("ParentId");
                _ParentId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "ParentId");
                ReportPropertyChanged("ParentId");
                OnParentIdChanged();
            }
        }
        private long _ParentId;
        partial void OnParentIdChanging(long value);
        partial void OnParentIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Code {
            get {
                return _Code;
            }
            set {
                OnCodeChanging(value);
                ReportPropertyChanging("Code");
                _Code = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Code");
                ReportPropertyChanged("Code");
                OnCodeChanged();
            }
        }
        private string _Code;
        partial void OnCodeChanging(string value);
        partial void OnCodeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Prefix {
            get {
                return _Prefix;
            }
            set {
                OnPrefixChanging(value);
                ReportPropertyChanging("Prefix");
                _Prefix = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Prefix");
                ReportPropertyChanged("Prefix");
                OnPrefixChanged();
            }
        }
        private string _Prefix;
        partial void OnPrefixChanging(string value);
        partial void OnPrefixChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Sufix {
            get {
                return _Sufix;
            }
            set {
                OnSufixChanging(value);
                ReportPropertyChanging("Sufix");
                _Sufix = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Sufix");
                ReportPropertyChanged("Sufix");
                OnSufixChanged();
            }
        }
        private string _Sufix;
        partial void OnSufixChanging(string value);
        partial void OnSufixChanged();
        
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
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return _Name;
            }
            set {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
    }
}
