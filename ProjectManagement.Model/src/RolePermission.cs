/*
 * Maps the RolePermission entity, which carries a required RoleId and PermissionId plus a
 * Permission navigation reference. Scalar setters follow the usual sequence: Changing hook,
 * pending-change report to EntityObject, checked store, finished-change report, Changed hook.
 * Permission and PermissionReference both resolve the FK_RolePermission_Permission relationship
 * through the relationship manager, and neither keeps a field.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "RolePermission")]
    [DataContract(IsReference = true)]
    public partial class RolePermission : EntityObject
    {
        #region Primitive Properties

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Only the key setter skips an unchanged value, so reassigning the same Id raises
                // no notifications.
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
        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long PermissionId
        {
            get { return _PermissionId; }
            set
            {
                OnPermissionIdChanging(value);
                ReportPropertyChanging("PermissionId");
                _PermissionId = StructuralObject.SetValidValue(value, "PermissionId");
                ReportPropertyChanged("PermissionId");
                OnPermissionIdChanged();
            }
        }
        private long _PermissionId;
        partial void OnPermissionIdChanging(long value);
        partial void OnPermissionIdChanged();

        /// <summary>
        /// No role navigation property is declared here; that side of the link is reached from
        /// Role.RolePermissions over FK_RolePermission_Role.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long RoleId
        {
            get { return _RoleId; }
            set
            {
                OnRoleIdChanging(value);
                ReportPropertyChanging("RoleId");
                _RoleId = StructuralObject.SetValidValue(value, "RoleId");
                ReportPropertyChanged("RoleId");
                OnRoleIdChanged();
            }
        }
        private long _RoleId;
        partial void OnRoleIdChanging(long value);
        partial void OnRoleIdChanged();

        #endregion
        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_RolePermission_Permission", "Permission")]
        public Permission Permission
        {
            // Value is the Permission currently held by the reference, null when none is loaded or
            // attached; assigning it changes that end of the relationship.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Permission>("ProjectManagementModel.FK_RolePermission_Permission", "Permission").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Permission>("ProjectManagementModel.FK_RolePermission_Permission", "Permission").Value = value; }
        }

        /// <summary>
        /// Browsable(false) hides the raw reference from property grids, yet DataMember still
        /// serializes it, so a reference arriving by data contract deserialization passes through
        /// the setter below.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Permission> PermissionReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Permission>("ProjectManagementModel.FK_RolePermission_Permission", "Permission"); }
            set
            {
                // A null reference is ignored; a non-null one is installed on this object's
                // relationship manager through InitializeRelatedReference.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Permission>("ProjectManagementModel.FK_RolePermission_Permission", "Permission", value);
                }
            }
        }

        #endregion
    }
}
