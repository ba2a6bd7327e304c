/*
 * Holds one row made of an activity's text, an optional start date, an optional end date and a
 * text field of users, mapped through EdmComplexTypeAttribute onto the model's complex type of the
 * same name. All four properties accept null, so the type has only its default constructor and a
 * plain new instance is valid. Each setter calls its Changing hook, the changing notice,
 * SetValidValue, the changed notice and its Changed hook, in that order.
 */
namespace ProjectManagement.Model.EntityDataModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference=true)]
    [EdmComplexTypeAttribute(NamespaceName="ProjectManagementModel", Name="sp_GetProjectResourcesNewByActivityGroup_Result")]
    public partial class sp_GetProjectResourcesNewByActivityGroup_Result : ComplexObject
    {
        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Activity
        {
            get
            {
                return _Activity;
            }
            set
            {
                OnActivityChanging(value);
                ReportPropertyChanging("Activity");
                // The true flag lets Activity be null. This is the only check the setter makes, so
                // an empty string is also stored.
                _Activity = StructuralObject.SetValidValue(value, true, "Activity");
                ReportPropertyChanged("Activity");
                OnActivityChanged();
            }
        }
        private string _Activity;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<System.DateTime> ActivityStartDate
        {
            get
            {
                return _ActivityStartDate;
            }
            set
            {
                OnActivityStartDateChanging(value);
                ReportPropertyChanging("ActivityStartDate");
                // For a nullable DateTime, SetValidValue passes the value through, so null and any
                // date are accepted and the time and Kind stay as given.
                _ActivityStartDate = StructuralObject.SetValidValue(value, "ActivityStartDate");
                ReportPropertyChanged("ActivityStartDate");
                OnActivityStartDateChanged();
            }
        }
        private Nullable<System.DateTime> _ActivityStartDate;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<System.DateTime> ActivityEndDate
        {
            get
            {
                return _ActivityEndDate;
            }
            set
            {
                OnActivityEndDateChanging(value);
                ReportPropertyChanging("ActivityEndDate");
                // ActivityEndDate is never compared with ActivityStartDate, so an end earlier than
                // the start is stored as given.
                _ActivityEndDate = StructuralObject.SetValidValue(value, "ActivityEndDate");
                ReportPropertyChanged("ActivityEndDate");
                OnActivityEndDateChanged();
            }
        }
        private Nullable<System.DateTime> _ActivityEndDate;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string ActivityUsers
        {
            get
            {
                return _ActivityUsers;
            }
            set
            {
                OnActivityUsersChanging(value);
                ReportPropertyChanging("ActivityUsers");
                // ActivityUsers is a single string, not a collection. It is kept exactly as
                // assigned and may be null.
                _ActivityUsers = StructuralObject.SetValidValue(value, true, "ActivityUsers");
                ReportPropertyChanged("ActivityUsers");
                OnActivityUsersChanged();
            }
        }
        private string _ActivityUsers;
        #endregion

        #region Changed Methods
            
        /// <summary>
        /// These are the partial hook pairs for the four properties. Each Changing hook receives
        /// the incoming value before any notice is raised.
        /// </summary>
        partial void OnActivityChanging(string value);
        partial void OnActivityChanged();

        partial void OnActivityStartDateChanging(Nullable<System.DateTime> value);
        partial void OnActivityStartDateChanged();

        partial void OnActivityEndDateChanging(Nullable<System.DateTime> value);
        partial void OnActivityEndDateChanged();

        partial void OnActivityUsersChanging(string value);
        partial void OnActivityUsersChanged();
        #endregion

    }
}
