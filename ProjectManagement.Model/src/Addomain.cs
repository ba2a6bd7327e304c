/*
 * Maps an Addomain row as an entity with a key, three nullable settings (DName, DServer, DPort), a
 * creation date, an optional DeactivationDate and an IsActive flag. It has no navigation
 * properties. Each setter routes its value through the partial Changing hook, the change tracker,
 * StructuralObject.SetValidValue and the Changed hook. IsActive and DeactivationDate are
 * independent fields, and nothing here keeps them in step.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "Addomain")]
    [DataContract(IsReference = true)]
    public partial class Addomain : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Only the key setter guards against equal values. Assigning the current Id raises
        /// nothing, while a different value is reported to the tracker as a key change.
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
        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        /// <summary>
        /// The true passed to SetValidValue allows null, so an Addomain can be saved without a
        /// DName.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string DName
        {
            get { return _DName; }
            set
            {
                OnDNameChanging(value);
                ReportPropertyChanging("DName");
                _DName = StructuralObject.SetValidValue(value, true, "DName");
                ReportPropertyChanged("DName");
                OnDNameChanged();
            }
        }
        private string _DName;
        partial void OnDNameChanging(string value);
        partial void OnDNameChanged();

        /// <summary>
        /// SetValidValue applies no range to Nullable&lt;int&gt;, so any int, negative or above
        /// 65535 included, or null, is stored as given.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> DPort
        {
            get { return _DPort; }
            set
            {
                OnDPortChanging(value);
                ReportPropertyChanging("DPort");
                _DPort = StructuralObject.SetValidValue(value, "DPort");
                ReportPropertyChanged("DPort");
                OnDPortChanged();
            }
        }
        private Nullable<int> _DPort;
        partial void OnDPortChanging(Nullable<int> value);
        partial void OnDPortChanged();

        /// <summary>
        /// DServer uses the same nullable string rule as DName. The setter does no format check, so
        /// any text is held as given.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string DServer
        {
            get { return _DServer; }
            set
            {
                OnDServerChanging(value);
                ReportPropertyChanging("DServer");
                _DServer = StructuralObject.SetValidValue(value, true, "DServer");
                ReportPropertyChanged("DServer");
                OnDServerChanged();
            }
        }
        private string _DServer;
        partial void OnDServerChanging(string value);
        partial void OnDServerChanged();

        /// <summary>
        /// DateCreated is non-null but is not filled in here. A new instance holds
        /// default(DateTime) until a caller sets it.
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
        /// Null is a valid stored value here. Assigning null over an existing date clears it and
        /// still raises both notifications.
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
        /// The backing bool starts at false, so a new instance is inactive until IsActive is set.
        /// Setting it leaves DeactivationDate untouched, and the reverse also holds.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsActive
        {
            get { return _IsActive; }
            set
            {
                OnIsActiveChanging(value);
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value, "IsActive");
                ReportPropertyChanged("IsActive");
                OnIsActiveChanged();
            }
        }
        private bool _IsActive;
        partial void OnIsActiveChanging(bool value);
        partial void OnIsActiveChanged();

        #endregion
    }
}
