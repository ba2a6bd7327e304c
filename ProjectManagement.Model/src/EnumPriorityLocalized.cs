#pragma warning disable 1591

namespace ProjectManagement.Model.EntityDataModel
{
    #region Entities
    #region EnumPriorityLocalized
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="EnumPriorityLocalized")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class EnumPriorityLocalized : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new EnumPriorityLocalized object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="languageCode">Initial value of the LanguageCode property.</param>
        /// <param name="parentId">Initial value of the ParentId property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="description">Initial value of the Description property.</param>
        public static EnumPriorityLocalized CreateEnumPriorityLocalized(long id, string languageCode, long parentId, string name, string description)
        {
            // The new object starts with Id 0 and null strings. Each assignment below goes through
            // a setter, so a null languageCode, name or description makes SetValidValue throw
            // ConstraintException and no object is returned. FileName is not a parameter and stays
            // null, which its nullable mapping allows.
            EnumPriorityLocalized enumPriorityLocalized = new EnumPriorityLocalized();
            // With id 0 the key equals the field's default, so the Id setter's guard skips its
            // whole body and no hook or notification runs. Any other id goes through the full
            // setter sequence.
            enumPriorityLocalized.Id = id;
            enumPriorityLocalized.LanguageCode = languageCode;
            enumPriorityLocalized.ParentId = parentId;
            enumPriorityLocalized.Name = name;
            enumPriorityLocalized.Description = description;
            return enumPriorityLocalized;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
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
                // Assigning the key its current value does nothing: no hooks and no change
                // notifications. Only a different key reaches the change tracker, and the tracker
                // can reject the edit if this entity is already attached to a context.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    // For a value type SetValidValue has no null to check and returns the long
                    // unchanged.
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private long _Id;
        /// <summary>
        /// These are partial method declarations. If no other part of the partial class implements
        /// them, the compiler removes the calls. An implementation of OnIdChanging receives the new
        /// value while _Id still holds the old one.
        /// </summary>
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LanguageCode
        {
            get
            {
                return _LanguageCode;
            }
            set
            {
                // Unlike Id, this setter has no equality check. Assigning the same code again
                // still runs both hooks and both notifications.
                OnLanguageCodeChanging(value);
                ReportPropertyChanging("LanguageCode");
                // The false argument marks the property as non-nullable. A null value throws
                // ConstraintException here, after ReportPropertyChanging has already run, and
                // _LanguageCode keeps its old value. An empty string passes, because only null is
                // checked.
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
        public long ParentId
        {
            get
            {
                return _ParentId;
            }
            set
            {
                // ParentId is a plain long. This class has no navigation property that resolves it
                // to another entity object.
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
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Same non-nullable rule as LanguageCode: null throws and any other string,
                // including an empty one, is stored.
                _Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                _Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Description");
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
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                OnFileNameChanging(value);
                ReportPropertyChanging("FileName");
                // Passing true allows null, matching IsNullable=true on FileName, so assigning
                // null clears it without an exception.
                _FileName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "FileName");
                ReportPropertyChanged("FileName");
                OnFileNameChanged();
            }
        }
        private string _FileName;
        partial void OnFileNameChanging(string value);
        partial void OnFileNameChanged();

        #endregion

    }
    
    #endregion

    #endregion

}
