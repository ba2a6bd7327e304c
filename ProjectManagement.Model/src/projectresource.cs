/*
 * Maps one project resource row as an Entity Framework entity object with scalar properties only.
 * Each setter runs its partial hook, reports the change, stores a validated value and reports
 * again. There are no navigation properties, so the project, resource and resource type are
 * reachable only by looking them up with ProjectId, ResourceId and ResourceTypeId. The
 * EdmEntityType attribute, not the class name, binds this type to the model entity, so its Name
 * must keep matching the lowercase entity name in the model.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "projectresource")]
    [DataContract(IsReference = true)]
    public partial class projectresource : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Entity key; a new object holds 0 until a value is assigned.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Equality guard as on the other key setters, so reassigning the same key never
                // reaches the tracker.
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
        public long ProjectId
        {
            get { return _ProjectId; }
            set
            {
                // Non-key setters have no equality check, so each assignment runs the hook and
                // both reports.
                OnProjectIdChanging(value);
                ReportPropertyChanging("ProjectId");
                _ProjectId = StructuralObject.SetValidValue(value, "ProjectId");
                ReportPropertyChanged("ProjectId");
                OnProjectIdChanged();
            }
        }
        private long _ProjectId;
        partial void OnProjectIdChanging(long value);
        partial void OnProjectIdChanged();

        /// <summary>
        /// These are plain ids, not related objects. Nothing here checks that ResourceId and
        /// ResourceTypeId name existing rows or belong together.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ResourceId
        {
            get { return _ResourceId; }
            set
            {
                OnResourceIdChanging(value);
                ReportPropertyChanging("ResourceId");
                _ResourceId = StructuralObject.SetValidValue(value, "ResourceId");
                ReportPropertyChanged("ResourceId");
                OnResourceIdChanged();
            }
        }
        private long _ResourceId;
        partial void OnResourceIdChanging(long value);
        partial void OnResourceIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ResourceTypeId
        {
            get { return _ResourceTypeId; }
            set
            {
                OnResourceTypeIdChanging(value);
                ReportPropertyChanging("ResourceTypeId");
                _ResourceTypeId = StructuralObject.SetValidValue(value, "ResourceTypeId");
                ReportPropertyChanged("ResourceTypeId");
                OnResourceTypeIdChanged();
            }
        }
        private long _ResourceTypeId;
        partial void OnResourceTypeIdChanging(long value);
        partial void OnResourceTypeIdChanged();

        /// <summary>
        /// Non-nullable long, so a new object reads 0 here until it is set.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ValueProjectResource
        {
            get { return _ValueProjectResource; }
            set
            {
                OnValueProjectResourceChanging(value);
                ReportPropertyChanging("ValueProjectResource");
                _ValueProjectResource = StructuralObject.SetValidValue(value, "ValueProjectResource");
                ReportPropertyChanged("ValueProjectResource");
                OnValueProjectResourceChanged();
            }
        }
        private long _ValueProjectResource;
        partial void OnValueProjectResourceChanging(long value);
        partial void OnValueProjectResourceChanged();

        /// <summary>
        /// Decimal, unlike the long value above. SetValidValue passes the decimal through
        /// unchanged, with no rounding in this setter.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Cost
        {
            get { return _Cost; }
            set
            {
                OnCostChanging(value);
                ReportPropertyChanging("Cost");
                // The value is stored between the two reports, so the tracker sees the old value
                // first and the new one second.
                _Cost = StructuralObject.SetValidValue(value, "Cost");
                ReportPropertyChanged("Cost");
                OnCostChanged();
            }
        }
        private decimal _Cost;
        partial void OnCostChanging(decimal value);
        partial void OnCostChanged();

        /// <summary>
        /// Non-nullable like Cost, so an unset amount reads as 0, not null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal PlanedAmount
        {
            get { return _PlanedAmount; }
            set
            {
                OnPlanedAmountChanging(value);
                ReportPropertyChanging("PlanedAmount");
                _PlanedAmount = StructuralObject.SetValidValue(value, "PlanedAmount");
                ReportPropertyChanged("PlanedAmount");
                OnPlanedAmountChanged();
            }
        }
        private decimal _PlanedAmount;
        partial void OnPlanedAmountChanging(decimal value);
        partial void OnPlanedAmountChanged();

        /// <summary>
        /// As on User, the creator is stored only as an id, with no navigation property to the
        /// creating user.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long CreatedBy
        {
            get { return _CreatedBy; }
            set
            {
                OnCreatedByChanging(value);
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        private long _CreatedBy;
        partial void OnCreatedByChanging(long value);
        partial void OnCreatedByChanged();

        /// <summary>
        /// DateCreated is non-nullable, so an unassigned value reads as DateTime.MinValue.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set
            {
                OnDateCreatedChanging(value);
                ReportPropertyChanging("DateCreated");
                _DateCreated = StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
                OnDateCreatedChanged();
            }
        }
        private DateTime _DateCreated;
        partial void OnDateCreatedChanging(DateTime value);
        partial void OnDateCreatedChanged();

        #endregion
    }
}
