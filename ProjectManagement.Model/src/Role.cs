/*
 * Maps the Role entity of the ProjectManagementModel model to a change-tracked object. Each scalar
 * setter runs a partial Changing hook, reports the pending change to the base EntityObject, stores
 * the value through StructuralObject.SetValidValue, reports the finished change and runs a Changed
 * hook, in that order. RolePermissions keeps no field and reads its collection from the
 * relationship manager. It therefore holds only the RolePermission objects loaded or added through
 * that manager.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "Role")]
    [DataContract(IsReference = true)]
    public partial class Role : EntityObject
    {
        /// <summary>Roles have no localized table; the stored name is shown.</summary>
        public string NameLocalized
        {
            // Nothing maps this property with EdmScalarProperty or marks it DataMember, so it is
            // neither stored nor sent by data contract serialization; it yields null whenever Name
            // is null.
            get { return Name; }
        }

        #region Primitive Properties

        /// <summary>
        /// The key. Only this setter skips an unchanged value, so assigning the current Id runs no
        /// hooks and reports nothing.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private long _Id;
        /// <summary>
        /// Another part of the partial class may give these hooks bodies; without one, the calls do
        /// nothing.
        /// </summary>
        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // The true argument lets null through, so a null Name is stored rather than
                // rejected.
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();

        /// <summary>
        /// Non-nullable flag, false on a new Role until set; every assignment, even of the same
        /// value, reports a change.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsProjectManager
        {
            get { return _IsProjectManager; }
            set
            {
                OnIsProjectManagerChanging(value);
                ReportPropertyChanging("IsProjectManager");
                _IsProjectManager = StructuralObject.SetValidValue(value, "IsProjectManager");
                ReportPropertyChanged("IsProjectManager");
                OnIsProjectManagerChanged();
            }
        }
        private bool _IsProjectManager;
        partial void OnIsProjectManagerChanging(bool value);
        partial void OnIsProjectManagerChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsSuperAdmin
        {
            get { return _IsSuperAdmin; }
            set
            {
                OnIsSuperAdminChanging(value);
                ReportPropertyChanging("IsSuperAdmin");
                _IsSuperAdmin = StructuralObject.SetValidValue(value, "IsSuperAdmin");
                ReportPropertyChanged("IsSuperAdmin");
                OnIsSuperAdminChanged();
            }
        }
        private bool _IsSuperAdmin;
        partial void OnIsSuperAdminChanging(bool value);
        partial void OnIsSuperAdminChanged();

        #endregion
        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the collection out of XML and SOAP output, while
        /// DataMember keeps it in data contract output, where the class's IsReference setting stops
        /// back references from looping.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_RolePermission_Role", "RolePermission")]
        public EntityCollection<RolePermission> RolePermissions
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<RolePermission>("ProjectManagementModel.FK_RolePermission_Role", "RolePermission"); }
            set
            {
                // A null assignment is ignored and the current collection stays; a non-null one is
                // handed to the relationship manager as this role's collection.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<RolePermission>("ProjectManagementModel.FK_RolePermission_Role", "RolePermission", value);
                }
            }
        }

        #endregion
    }
}
