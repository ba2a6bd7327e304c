/*
 * Maps one ProblemActivity row as an Entity Framework ObjectContext entity with a long key, two
 * long reference numbers and an optional deactivation date. Each setter wraps the field write in
 * ReportPropertyChanging and ReportPropertyChanged, so the context's change tracker sees the old
 * value and then the new one. OnXChanging and OnXChanged partial hooks run around that pair, and
 * another part of the class may implement them. DataContract with IsReference = true keeps object
 * identity when DataContractSerializer writes the entity.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "ProblemActivity")]
    [DataContract(IsReference = true)]
    public partial class ProblemActivity : EntityObject
    {
        #region Primitive Properties

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Only the key setter skips work when the value is unchanged, so reassigning the
                // current Id raises no hooks or events. Entity Framework can refuse a different
                // key on an entity the context already tracks.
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
        public long ActivityId
        {
            get { return _ActivityId; }
            set
            {
                // Unlike Id, this setter runs the full sequence even when the new value equals the
                // old one, so listeners get a change event for every assignment.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ProblemId
        {
            get { return _ProblemId; }
            set
            {
                OnProblemIdChanging(value);
                ReportPropertyChanging("ProblemId");
                _ProblemId = StructuralObject.SetValidValue(value, "ProblemId");
                ReportPropertyChanged("ProblemId");
                OnProblemIdChanged();
            }
        }
        private long _ProblemId;
        partial void OnProblemIdChanging(long value);
        partial void OnProblemIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> DeactivationDate
        {
            get { return _DeactivationDate; }
            set
            {
                OnDeactivationDateChanging(value);
                ReportPropertyChanging("DeactivationDate");
                // SetValidValue with a Nullable<DateTime> accepts null, which matches IsNullable =
                // true. A newly constructed instance holds null here.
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
