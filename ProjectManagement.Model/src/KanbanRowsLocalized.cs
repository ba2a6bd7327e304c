/*
 * Maps the KanbanRowsLocalized entity, which carries a Name and Description under a LanguageCode,
 * plus a ParentId, and refers back to one KanbanRow. LanguageCode, Name and Description are
 * required strings whose setters throw ConstraintException on null. Every scalar setter reports
 * the change before and after storing. KanbanRow and KanbanRowReference both read the same
 * EntityReference on the KanbanRowKanbanRowsLocalized association, which is the other end of
 * KanbanRow.KanbanRowsLocalizeds.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Web;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    /// <summary>
    /// IsReference=true lets an entry and its parent row, which refer to each other through
    /// DataMember navigation properties, be serialized without looping forever.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="KanbanRowsLocalized")]
    [DataContract(IsReference=true)]
    public class KanbanRowsLocalized : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new KanbanRowsLocalized object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="languageCode">Initial value of the LanguageCode property.</param>
        /// <param name="parentId">Initial value of the ParentId property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="description">Initial value of the Description property.</param>
        public static KanbanRowsLocalized CreateKanbanRowsLocalized(global::System.Int64 id, global::System.String languageCode, global::System.Int64 parentId, global::System.String name, global::System.String description)
        {
            // The string arguments are checked as they are assigned, in the order languageCode,
            // name, description. The first null among them throws ConstraintException, and the
            // object is never returned.
            KanbanRowsLocalized kanbanRowsLocalized = new KanbanRowsLocalized();
            kanbanRowsLocalized.Id = id;
            kanbanRowsLocalized.LanguageCode = languageCode;
            kanbanRowsLocalized.ParentId = parentId;
            kanbanRowsLocalized.Name = name;
            kanbanRowsLocalized.Description = description;
            return kanbanRowsLocalized;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// This is the entity key. A reassignment with the same value raises no change
        /// notification, which keeps the tracker's key-change check from being hit.
        /// </summary>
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
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
    
        /// <summary>
        /// LanguageCode is a required string. The setter rejects only null; it makes no format
        /// check and no comparison with any Language entity's Code.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String LanguageCode
        {
            get
            {
                return _LanguageCode;
            }
            set
            {
                ReportPropertyChanging("LanguageCode");
                _LanguageCode = StructuralObject.SetValidValue(value, false, "LanguageCode");
                ReportPropertyChanged("LanguageCode");
            }
        }
        private global::System.String _LanguageCode;
    
        /// <summary>
        /// Assigned from the factory's parentId argument and stored as given, with no range check.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ParentId
        {
            get
            {
                return _ParentId;
            }
            set
            {
                ReportPropertyChanging("ParentId");
                _ParentId = StructuralObject.SetValidValue(value, "ParentId");
                ReportPropertyChanged("ParentId");
            }
        }
        private global::System.Int64 _ParentId;
    
        /// <summary>
        /// Name is a required string, so null throws ConstraintException after the changing
        /// notification has already been raised.
        /// </summary>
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
    
        /// <summary>
        /// Description is validated the same way as Name.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, false, "Description");
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Setting this to a row moves the entry into that row's KanbanRowsLocalizeds collection
        /// and out of any previous row's collection. Assigning null removes the relationship to the
        /// current row.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "KanbanRowKanbanRowsLocalized", "KanbanRow")]
        public KanbanRow KanbanRow
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KanbanRow>("ProjectManagementModel.KanbanRowKanbanRowsLocalized", "KanbanRow").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KanbanRow>("ProjectManagementModel.KanbanRowKanbanRowsLocalized", "KanbanRow").Value = value;
            }
        }
        /// <summary>
        /// Exposes the same EntityReference whose Value the KanbanRow property uses, so loading or
        /// changing it here shows through KanbanRow. Browsable(false) hides it from property grids.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<KanbanRow> KanbanRowReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KanbanRow>("ProjectManagementModel.KanbanRowKanbanRowsLocalized", "KanbanRow");
            }
            set
            {
                // Null is ignored. A non-null reference is attached through
                // InitializeRelatedReference, as during deserialization.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<KanbanRow>("ProjectManagementModel.KanbanRowKanbanRowsLocalized", "KanbanRow", value);
                }
            }
        }
        #endregion
    }
}
