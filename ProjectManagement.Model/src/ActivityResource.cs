/*
 * Defines the ActivityResource entity of the ProjectManagementModel conceptual model as an Entity
 * Framework EntityObject made up only of scalar properties: id-valued longs, nullable decimals and
 * ints, dates and text. Each setter passes the incoming value through a partial Changing hook,
 * ReportPropertyChanging, SetValidValue, ReportPropertyChanged and a partial Changed hook, in that
 * order. This order lets the object context's change tracker capture the original value before the
 * private field changes. Only the key setter first checks whether the value differs. No member
 * computes one value from another, so each property is read back exactly as assigned. The
 * serialization attributes let the entity cross binary and data-contract boundaries with object
 * references preserved.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "ActivityResource")]
    [DataContract(IsReference = true)]
    public partial class ActivityResource : EntityObject, IDomainObject
    {
        #region Primitive Properties

        /// <summary>
        /// Entity key; the equality guard means an unchanged assignment reports nothing, which
        /// keeps Entity Framework from rejecting it as a key edit on an attached entity.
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
                    // Partial hook; without an implementation in another part of the class, the
                    // call does nothing. An implementation that throws aborts the change before
                    // anything is reported.
                    OnIdChanging(value);
                    // Has to precede the write so the tracker still sees the original key.
                    ReportPropertyChanging("Id");
                    // Returns the given long; no range check applies.
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    // Runs last, after both reports, so an implementation sees the state that has
                    // already changed.
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Backing field, 0 until assigned or loaded.
        /// </summary>
        private long _Id;
        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        /// <summary>
        /// Required long; from here on, setters report a change even when the new value equals the
        /// old one.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ActivityId
        {
            get { return _ActivityId; }
            set
            {
                OnActivityIdChanging(value);
                ReportPropertyChanging("ActivityId");
                _ActivityId = StructuralObject.SetValidValue(value, "ActivityId");
                ReportPropertyChanged("ActivityId");
                OnActivityIdChanged();
            }
        }
        private long _ActivityId;
        partial void OnActivityIdChanging(long value);
        partial void OnActivityIdChanged();

        /// <summary>
        /// Nullable int with no range check in this setter, so any int, including a negative one,
        /// is stored.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> Allocation
        {
            get { return _Allocation; }
            set
            {
                OnAllocationChanging(value);
                ReportPropertyChanging("Allocation");
                _Allocation = StructuralObject.SetValidValue(value, "Allocation");
                ReportPropertyChanged("Allocation");
                OnAllocationChanged();
            }
        }
        private Nullable<int> _Allocation;
        partial void OnAllocationChanging(Nullable<int> value);
        partial void OnAllocationChanged();

        /// <summary>
        /// Nullable decimal stored as given; it is not derived from Cost or UnitPrice in this
        /// class.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> Amount
        {
            get { return _Amount; }
            set
            {
                OnAmountChanging(value);
                ReportPropertyChanging("Amount");
                _Amount = StructuralObject.SetValidValue(value, "Amount");
                ReportPropertyChanged("Amount");
                OnAmountChanged();
            }
        }
        private Nullable<decimal> _Amount;
        partial void OnAmountChanging(Nullable<decimal> value);
        partial void OnAmountChanged();

        /// <summary>
        /// Nullable decimal, independent of Amount and UnitPrice; null means no value is set.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> Cost
        {
            get { return _Cost; }
            set
            {
                OnCostChanging(value);
                ReportPropertyChanging("Cost");
                _Cost = StructuralObject.SetValidValue(value, "Cost");
                ReportPropertyChanged("Cost");
                OnCostChanged();
            }
        }
        private Nullable<decimal> _Cost;
        partial void OnCostChanging(Nullable<decimal> value);
        partial void OnCostChanged();

        /// <summary>
        /// Nullable decimal; assigning it changes neither Amount nor Cost here.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> UnitPrice
        {
            get { return _UnitPrice; }
            set
            {
                OnUnitPriceChanging(value);
                ReportPropertyChanging("UnitPrice");
                _UnitPrice = StructuralObject.SetValidValue(value, "UnitPrice");
                ReportPropertyChanged("UnitPrice");
                OnUnitPriceChanged();
            }
        }
        private Nullable<decimal> _UnitPrice;
        partial void OnUnitPriceChanging(Nullable<decimal> value);
        partial void OnUnitPriceChanged();

        /// <summary>
        /// Required long; an instance that never sets it keeps 0.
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
        /// Non-nullable; left unset, it holds DateTime.MinValue.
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

        /// <summary>
        /// Nullable; this setter does not touch UpdatedBy, so each of the two must be assigned
        /// separately.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> DateUpdated
        {
            get { return _DateUpdated; }
            set
            {
                OnDateUpdatedChanging(value);
                ReportPropertyChanging("DateUpdated");
                _DateUpdated = StructuralObject.SetValidValue(value, "DateUpdated");
                ReportPropertyChanged("DateUpdated");
                OnDateUpdatedChanged();
            }
        }
        private Nullable<DateTime> _DateUpdated;
        partial void OnDateUpdatedChanging(Nullable<DateTime> value);
        partial void OnDateUpdatedChanged();

        /// <summary>
        /// Nullable long, independent of DateUpdated; null and 0 are distinct stored values.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> UpdatedBy
        {
            get { return _UpdatedBy; }
            set
            {
                OnUpdatedByChanging(value);
                ReportPropertyChanging("UpdatedBy");
                _UpdatedBy = StructuralObject.SetValidValue(value, "UpdatedBy");
                ReportPropertyChanged("UpdatedBy");
                OnUpdatedByChanged();
            }
        }
        private Nullable<long> _UpdatedBy;
        partial void OnUpdatedByChanging(Nullable<long> value);
        partial void OnUpdatedByChanged();

        /// <summary>
        /// Nullable DateTime; null passes validation and is stored.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> DeactivationDate
        {
            get { return _DeactivationDate; }
            set
            {
                OnDeactivationDateChanging(value);
                ReportPropertyChanging("DeactivationDate");
                _DeactivationDate = StructuralObject.SetValidValue(value, "DeactivationDate");
                ReportPropertyChanged("DeactivationDate");
                OnDeactivationDateChanged();
            }
        }
        private Nullable<DateTime> _DeactivationDate;
        partial void OnDeactivationDateChanging(Nullable<DateTime> value);
        partial void OnDeactivationDateChanged();

        /// <summary>
        /// The true flag tells SetValidValue that null is allowed; passing false would make a null
        /// assignment throw ConstraintException.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();

        /// <summary>
        /// Required long, 0 if it is never assigned; it is a plain value with no navigation
        /// property beside it in this class.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ProjectResourceId
        {
            get { return _ProjectResourceId; }
            set
            {
                OnProjectResourceIdChanging(value);
                ReportPropertyChanging("ProjectResourceId");
                _ProjectResourceId = StructuralObject.SetValidValue(value, "ProjectResourceId");
                ReportPropertyChanged("ProjectResourceId");
                OnProjectResourceIdChanged();
            }
        }
        private long _ProjectResourceId;
        partial void OnProjectResourceIdChanging(long value);
        partial void OnProjectResourceIdChanged();

        /// <summary>
        /// Nullable string, checked only for nullability, so an empty string is stored as it is.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ResourceDescription
        {
            get { return _ResourceDescription; }
            set
            {
                OnResourceDescriptionChanging(value);
                ReportPropertyChanging("ResourceDescription");
                _ResourceDescription = StructuralObject.SetValidValue(value, true, "ResourceDescription");
                ReportPropertyChanged("ResourceDescription");
                OnResourceDescriptionChanged();
            }
        }
        private string _ResourceDescription;
        partial void OnResourceDescriptionChanging(string value);
        partial void OnResourceDescriptionChanged();

        /// <summary>
        /// Nullable long stored as given; no other property in this class reads or derives it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> ValueResource
        {
            get { return _ValueResource; }
            set
            {
                OnValueResourceChanging(value);
                ReportPropertyChanging("ValueResource");
                _ValueResource = StructuralObject.SetValidValue(value, "ValueResource");
                ReportPropertyChanged("ValueResource");
                OnValueResourceChanged();
            }
        }
        private Nullable<long> _ValueResource;
        partial void OnValueResourceChanging(Nullable<long> value);
        partial void OnValueResourceChanged();

        #endregion
    }
}
