/*
 * Maps the KanbanRow entity of ProjectManagementModel. It holds an Int64 key, a required Name and
 * Description, an optional RowColor, a creator id, a creation date and an optional deactivation
 * date. Scalar setters announce the change, validate the value through
 * StructuralObject.SetValidValue, store it and announce completion, and the two string setters
 * reject null. Two EntityCollections reach the row's KanbanRowsLocalized entries and its
 * KanbanProjectActivity entries through the relationship manager. The first collection is the
 * opposite end of KanbanRowsLocalized.KanbanRow, and the relationship manager keeps the two sides
 * consistent.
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
    /// The only base is EntityObject, and no interface is declared. IsReference=true matters here
    /// because a row and its localized entries point at each other through serialized navigation
    /// properties.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="KanbanRow")]
    [DataContract(IsReference=true)]
    public class KanbanRow : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new KanbanRow object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="description">Initial value of the Description property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="dateCreated">Initial value of the DateCreated property.</param>
        public static KanbanRow CreateKanbanRow(global::System.Int64 id, global::System.String name, global::System.String description, global::System.Int64 createdBy, global::System.DateTime dateCreated)
        {
            // Name and Description pass through setters that reject null, so passing null for
            // either throws ConstraintException and no row is returned. RowColor and
            // DeactivationDate stay null.
            KanbanRow kanbanRow = new KanbanRow();
            kanbanRow.Id = id;
            kanbanRow.Name = name;
            kanbanRow.Description = description;
            kanbanRow.CreatedBy = createdBy;
            kanbanRow.DateCreated = dateCreated;
            return kanbanRow;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// This is the entity key. The equality check below turns a reassignment of the current id
        /// into a no-op, with no change notification.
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
        /// Name is non-nullable in the model, and the setter enforces that at assignment time
        /// rather than waiting for a save.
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
                // Passing false as isNullable makes SetValidValue throw ConstraintException on
                // null. ReportPropertyChanging has already run at that point, so a null assignment
                // announces a change, the field keeps its old value, and ReportPropertyChanged
                // never fires.
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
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
                // Description follows the same rule as Name: null throws before the field is
                // written.
                _Description = StructuralObject.SetValidValue(value, false, "Description");
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
    
        /// <summary>
        /// RowColor is a nullable Int64, unlike the required ColumnColor of the settings entities.
        /// Null is stored as is, and the factory leaves it null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> RowColor
        {
            get
            {
                return _RowColor;
            }
            set
            {
                ReportPropertyChanging("RowColor");
                _RowColor = StructuralObject.SetValidValue(value, "RowColor");
                ReportPropertyChanged("RowColor");
            }
        }
        private Nullable<global::System.Int64> _RowColor;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
            }
        }
        private global::System.Int64 _CreatedBy;
    
        /// <summary>
        /// If the row is built with new instead of the factory, this holds DateTime.MinValue until
        /// assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                ReportPropertyChanging("DateCreated");
                _DateCreated = StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
            }
        }
        private global::System.DateTime _DateCreated;
    
        /// <summary>
        /// DeactivationDate is nullable and not covered by the factory, so a new row starts with
        /// null here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DeactivationDate
        {
            get
            {
                return _DeactivationDate;
            }
            set
            {
                ReportPropertyChanging("DeactivationDate");
                _DeactivationDate = StructuralObject.SetValidValue(value, "DeactivationDate");
                ReportPropertyChanged("DeactivationDate");
            }
        }
        private Nullable<global::System.DateTime> _DeactivationDate;
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Returns the live EntityCollection for the KanbanRowsLocalized role of the
        /// KanbanRowKanbanRowsLocalized association. Adding or removing an entry here also sets or
        /// clears that entry's KanbanRow reference, because both ends use the same association.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "KanbanRowKanbanRowsLocalized", "KanbanRowsLocalized")]
        public EntityCollection<KanbanRowsLocalized> KanbanRowsLocalizeds
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<KanbanRowsLocalized>("ProjectManagementModel.KanbanRowKanbanRowsLocalized", "KanbanRowsLocalized");
            }
            set
            {
                // A null collection is ignored. A non-null one is attached through
                // InitializeRelatedCollection, the route by which a deserializer hands over a
                // populated collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<KanbanRowsLocalized>("ProjectManagementModel.KanbanRowKanbanRowsLocalized", "KanbanRowsLocalized", value);
                }
            }
        }
    
        /// <summary>
        /// The collection for the KanbanProjectActivityKanbanRow association. XmlIgnore and
        /// SoapIgnore on both collections mean XML and SOAP output carries only this row's scalar
        /// values.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "KanbanProjectActivityKanbanRow", "KanbanProjectActivity")]
        public EntityCollection<KanbanProjectActivity> KanbanProjectActivities
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<KanbanProjectActivity>("ProjectManagementModel.KanbanProjectActivityKanbanRow", "KanbanProjectActivity");
            }
            set
            {
                // As with the localized collection, null is ignored and a non-null collection is
                // attached through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<KanbanProjectActivity>("ProjectManagementModel.KanbanProjectActivityKanbanRow", "KanbanProjectActivity", value);
                }
            }
        }
        #endregion
    }
}
