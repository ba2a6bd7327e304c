/*
 * Maps the Language entity, an Int64 key with a required Name and Code, onto an Entity Framework
 * EntityObject. Both string setters throw ConstraintException on null after raising the changing
 * notification. Every setter reports changes to the change tracker, with Id doing so only when its
 * value differs. The class has no navigation properties.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Web;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="Language")]
    [DataContract(IsReference=true)]
    public class Language : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Language object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="code">Initial value of the Code property.</param>
        public static Language CreateLanguage(global::System.Int64 id, global::System.String name, global::System.String code)
        {
            // CreateLanguage with a null name throws at the Name assignment, before Code is set,
            // so no Language is returned.
            Language language = new Language();
            language.Id = id;
            language.Name = name;
            language.Code = code;
            return language;
        }
        #endregion
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Skips notification when the key is reassigned its current value. A tracked,
                // unchanged entity would otherwise reject the key edit.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Code
        {
            // Code must be non-null; nothing here checks its length or format.
            get
            {
                return _Code;
            }
            set
            {
                ReportPropertyChanging("Code");
                _Code = StructuralObject.SetValidValue(value, false, "Code");
                ReportPropertyChanged("Code");
            }
        }
        private global::System.String _Code;
        #endregion
    }
}
