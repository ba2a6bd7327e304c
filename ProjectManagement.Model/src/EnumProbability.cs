/*
 * Represents an EnumProbability row as an Entity Framework EntityObject with a long key and
 * required Name and Description strings. CreateEnumProbability fills all three through their
 * setters. Each setter calls its partial OnXChanging hook, reports the change to the tracker,
 * validates with SetValidValue, reports completion and calls OnXChanged. EnumProbabilityLocalized
 * has LanguageCode and ParentId in addition to the same Name and Description.
 */
#pragma warning disable 1591

namespace ProjectManagement.Model.EntityDataModel
{
    #region Entities
    #region EnumProbability
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="EnumProbability")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class EnumProbability : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new EnumProbability object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="description">Initial value of the Description property.</param>
        public static EnumProbability CreateEnumProbability(long id, string name, string description)
        {
            // Every value passes through a setter, so a null name or description throws
            // ConstraintException before the object is returned.
            EnumProbability enumProbability = new EnumProbability();
            enumProbability.Id = id;
            enumProbability.Name = name;
            enumProbability.Description = description;
            return enumProbability;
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
                // Key guard. Reassigning the current Id does nothing, so CreateEnumProbability(0,
                // ...) leaves Id at its default 0 without any notification.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    // ReportPropertyChanging must come before the field is written, so the tracker
                    // can capture this property's old value.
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
                // The false flag rejects null with ConstraintException. An empty string is
                // accepted, since only null is tested.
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
                // Same rule as Name. This setter has no equality guard, so writing an identical
                // description still reports a change.
                _Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Description");
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();

        #endregion

    }
    
    #endregion

    #endregion

}
