/*
 * Entity Framework entity holding one translated name for a ResourceMesurmentUnit. ParentId
 * carries the unit's Id, LanguageCode selects the language, and NameLocalized holds the text that
 * ResourceMesurmentUnit.NameLocalized returns when that text is non-empty. Each setter runs the
 * hook, report-changing, write, report-changed, hook sequence, so the change tracker sees the old
 * value first. No navigation property is declared, so the ParentId value alone links a row to its
 * parent.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "ResourceMesurmentUnitLocalized")]
    [DataContract(IsReference = true)]
    public partial class ResourceMesurmentUnitLocalized : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Same-value assignments skip change reporting, because the tracker refuses key changes on
        /// an attached entity.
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
                // No equality guard: every assignment raises change notifications, even when the
                // value does not change.
                OnCodeChanging(value);
                ReportPropertyChanging("Code");
                // true lets null through; Code, LanguageCode and NameLocalized are all declared
                // nullable.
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
        public string LanguageCode
        {
            get { return _LanguageCode; }
            set
            {
                OnLanguageCodeChanging(value);
                ReportPropertyChanging("LanguageCode");
                // ResourceMesurmentUnit.NameLocalized compares this against
                // DomainObjectHelpers.CurrentLanguage. A row is only found when it stores the
                // language in the same form as that value.
                _LanguageCode = StructuralObject.SetValidValue(value, true, "LanguageCode");
                ReportPropertyChanged("LanguageCode");
                OnLanguageCodeChanged();
            }
        }
        private string _LanguageCode;
        partial void OnLanguageCodeChanging(string value);
        partial void OnLanguageCodeChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string NameLocalized
        {
            get { return _NameLocalized; }
            set
            {
                OnNameLocalizedChanging(value);
                ReportPropertyChanging("NameLocalized");
                // A null or empty value here makes the parent's lookup fall back to the parent's
                // own Name, as if no row existed.
                _NameLocalized = StructuralObject.SetValidValue(value, true, "NameLocalized");
                ReportPropertyChanged("NameLocalized");
                OnNameLocalizedChanged();
            }
        }
        private string _NameLocalized;
        partial void OnNameLocalizedChanging(string value);
        partial void OnNameLocalizedChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ParentId
        {
            get { return _ParentId; }
            set
            {
                OnParentIdChanging(value);
                ReportPropertyChanging("ParentId");
                _ParentId = StructuralObject.SetValidValue(value, "ParentId");
                ReportPropertyChanged("ParentId");
                OnParentIdChanged();
            }
        }
        private long _ParentId;
        partial void OnParentIdChanging(long value);
        partial void OnParentIdChanged();

        #endregion
    }
}
