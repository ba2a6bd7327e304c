/*
 * Maps a priority row of the ProjectManagementModel entity model to an Entity Framework object and
 * adds NameLocalized, which looks up a translation in the ProjectPriorityLocalizeds set by
 * matching its PriorityId to this object's Id. Each scalar setter runs the same steps in order:
 * the OnXChanging hook, ReportPropertyChanging, StructuralObject.SetValidValue,
 * ReportPropertyChanged, then the OnXChanged hook. The change tracker and the PropertyChanging and
 * PropertyChanged events therefore see every assignment. The hooks are partial methods, so when no
 * other part of this class implements them the calls do nothing.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "ProjectPriority")]
    [DataContract(IsReference = true)]
    public partial class ProjectPriority : EntityObject, IDomainObject
    {
        /// <summary>
        /// Name in the current UI language, read from ProjectPriorityLocalizeds; the stored Name when no row exists for it.
        /// </summary>
        public string NameLocalized
        {
            get
            {
                string language = DomainObjectHelpers.CurrentLanguage;
                // Each read opens and disposes its own context and runs one database query, so
                // reading this for every item in a list costs one round trip per item. It needs
                // only _Id, so it also works on an object that is not attached to any context.
                using (var context = new ProjectManagementEntities())
                {
                    // With several rows for the same priority and language, FirstOrDefault takes
                    // whichever the database returns first, because no order is given.
                    var localized = context.ProjectPriorityLocalizeds.FirstOrDefault(l => l.PriorityId == _Id && l.LanguageCode == language);
                    // Example: if the language is "fr" and a row has Name "Haute", the result is
                    // "Haute". If that row's Name is null or empty, or no row matches, the stored
                    // Name is returned instead, and that may itself be null.
                    return localized != null && !string.IsNullOrEmpty(localized.Name) ? localized.Name : Name;
                }
            }
        }

        #region Primitive Properties

        /// <summary>
        /// Entity key. The equality check makes assigning the current Id do nothing: no hooks run
        /// and no events fire. The other setters report a change on every assignment, even when the
        /// value is the same.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Code
        {
            get { return _Code; }
            set
            {
                OnCodeChanging(value);
                ReportPropertyChanging("Code");
                // The true argument marks the value as nullable, so null is stored rather than
                // rejected.
                _Code = StructuralObject.SetValidValue(value, true, "Code");
                ReportPropertyChanged("Code");
                OnCodeChanged();
            }
        }
        private string _Code;
        partial void OnCodeChanging(string value);
        partial void OnCodeChanged();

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
    }
}
