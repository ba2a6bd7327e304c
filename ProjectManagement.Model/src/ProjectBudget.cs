/*
 * Maps one ProjectBudget row as an Entity Framework EntityObject. It holds a key, a non-nullable
 * ProjectId and CurrencyId, and nullable computed-currency, computed-value, organization-unit and
 * value columns, plus a deactivation date. Setters follow the same hook, report, store, report,
 * hook order as the other entities, with the same equality guard only on the key. This declaration
 * has EntityObject as its only base; the OrganizationUnit and Currency navigation properties are
 * added by another partial declaration of ProjectBudget.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "ProjectBudget")]
    [DataContract(IsReference = true)]
    public partial class ProjectBudget : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Entity key; the inequality guard keeps a repeated assignment of the same key away from
        /// the change tracker, which does not accept key changes on attached entities.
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
        /// Partial hooks for key changes; without an implementing declaration the calls in the
        /// setter have no effect.
        /// </summary>
        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        /// <summary>
        /// Required long: the model marks it non-nullable, so an unset instance carries 0.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ProjectId
        {
            get { return _ProjectId; }
            set
            {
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
        /// Required, unlike ComputedCurrencyId below, which may be null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long CurrencyId
        {
            get { return _CurrencyId; }
            set
            {
                OnCurrencyIdChanging(value);
                ReportPropertyChanging("CurrencyId");
                _CurrencyId = StructuralObject.SetValidValue(value, "CurrencyId");
                ReportPropertyChanged("CurrencyId");
                OnCurrencyIdChanged();
            }
        }
        private long _CurrencyId;
        partial void OnCurrencyIdChanging(long value);
        partial void OnCurrencyIdChanged();

        /// <summary>
        /// Nullable long; SetValidValue passes null through, so a budget can exist without this
        /// column set.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> ComputedCurrencyId
        {
            get { return _ComputedCurrencyId; }
            set
            {
                OnComputedCurrencyIdChanging(value);
                ReportPropertyChanging("ComputedCurrencyId");
                _ComputedCurrencyId = StructuralObject.SetValidValue(value, "ComputedCurrencyId");
                ReportPropertyChanged("ComputedCurrencyId");
                OnComputedCurrencyIdChanged();
            }
        }
        private Nullable<long> _ComputedCurrencyId;
        partial void OnComputedCurrencyIdChanging(Nullable<long> value);
        partial void OnComputedCurrencyIdChanged();

        /// <summary>
        /// Nullable decimal, stored as given: SetValidValue does no rounding or range check on it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> ComputedValue
        {
            get { return _ComputedValue; }
            set
            {
                OnComputedValueChanging(value);
                ReportPropertyChanging("ComputedValue");
                _ComputedValue = StructuralObject.SetValidValue(value, "ComputedValue");
                ReportPropertyChanged("ComputedValue");
                OnComputedValueChanged();
            }
        }
        private Nullable<decimal> _ComputedValue;
        partial void OnComputedValueChanging(Nullable<decimal> value);
        partial void OnComputedValueChanged();

        /// <summary>
        /// Optional link column: null is allowed here, while the OrganizationUnit navigation
        /// property in the other partial declaration reads the related row through the relationship
        /// manager.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> OrganizationUnitId
        {
            get { return _OrganizationUnitId; }
            set
            {
                OnOrganizationUnitIdChanging(value);
                ReportPropertyChanging("OrganizationUnitId");
                _OrganizationUnitId = StructuralObject.SetValidValue(value, "OrganizationUnitId");
                ReportPropertyChanged("OrganizationUnitId");
                OnOrganizationUnitIdChanged();
            }
        }
        private Nullable<long> _OrganizationUnitId;
        partial void OnOrganizationUnitIdChanging(Nullable<long> value);
        partial void OnOrganizationUnitIdChanged();

        /// <summary>
        /// Nullable decimal; every assignment, including one equal to the current value, is
        /// reported as a change because the setter has no equality check.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> Value
        {
            get { return _Value; }
            set
            {
                OnValueChanging(value);
                ReportPropertyChanging("Value");
                _Value = StructuralObject.SetValidValue(value, "Value");
                ReportPropertyChanged("Value");
                OnValueChanged();
            }
        }
        private Nullable<decimal> _Value;
        partial void OnValueChanging(Nullable<decimal> value);
        partial void OnValueChanged();

        /// <summary>
        /// Nullable DateTime; null is a valid stored value.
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

        #endregion
    }
}
