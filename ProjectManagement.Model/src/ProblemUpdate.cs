/*
 * Maps one ProblemUpdate row for Entity Framework. Its scalar fields hold the key, the problem
 * number, a free-text string, the creator number, the creation time and an optional deactivation
 * date, and it also links to one User. Scalar setters notify the ObjectContext's change tracker
 * around each write and call partial hooks before and after. The User members read and write
 * through the RelationshipManager that EntityObject supplies, so the related entity lives in that
 * manager rather than in a field of this class. The class also implements IDomainObject.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "ProblemUpdate")]
    [DataContract(IsReference = true)]
    public partial class ProblemUpdate : EntityObject, IDomainObject
    {
        #region Primitive Properties

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // A matching value skips the whole sequence. Entity Framework can refuse a
                // different key on an entity the context already tracks.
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
        public string ProblemUpdate1
        {
            get { return _ProblemUpdate1; }
            set
            {
                OnProblemUpdate1Changing(value);
                ReportPropertyChanging("ProblemUpdate1");
                // The true argument allows null, so ProblemUpdate1 may be cleared. The string is
                // stored as given, with no length check here.
                _ProblemUpdate1 = StructuralObject.SetValidValue(value, true, "ProblemUpdate1");
                ReportPropertyChanged("ProblemUpdate1");
                OnProblemUpdate1Changed();
            }
        }
        private string _ProblemUpdate1;
        partial void OnProblemUpdate1Changing(string value);
        partial void OnProblemUpdate1Changed();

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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set
            {
                OnDateCreatedChanging(value);
                ReportPropertyChanging("DateCreated");
                // DateTime is a value type, so this field is never null. A new instance holds
                // DateTime.MinValue until this setter runs.
                _DateCreated = StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
                OnDateCreatedChanged();
            }
        }
        private DateTime _DateCreated;
        partial void OnDateCreatedChanging(DateTime value);
        partial void OnDateCreatedChanged();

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
        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ProblemUpdate_User", "User")]
        public User User
        {
            // Reads the Value of the reference named by the relationship and role strings. Those
            // strings must match an association the model declares, or the lookup fails at run
            // time. Value is null while the reference holds no User, for example before
            // UserReference.Load() when nothing else has loaded it. Setting Value to null removes
            // the relationship without deleting the User.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ProblemUpdate_User", "User").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ProblemUpdate_User", "User").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<User> UserReference
        {
            // Returns the EntityReference object itself. Callers use it to Load the User or to
            // read its EntityKey without loading the entity.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_ProblemUpdate_User", "User"); }
            set
            {
                // A null reference is ignored rather than clearing the link.
                // DataContractSerializer sets DataMember properties through their setters, and
                // InitializeRelatedReference attaches the incoming reference to this entity's
                // RelationshipManager.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("ProjectManagementModel.FK_ProblemUpdate_User", "User", value);
                }
            }
        }

        #endregion
    }
}
