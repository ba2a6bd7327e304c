/*
 * Holds one row of seven strings, mapped through EdmComplexTypeAttribute onto the model's complex
 * type of the same name. Five of the strings are required. The static factory takes those five and
 * assigns each through its setter, where SetValidValue with false rejects null. RiskUsers and
 * RiskActivities accept null and start out that way. Every setter runs its Changing hook, the
 * changing notice, the validation, the changed notice and its Changed hook in that order, so a
 * rejected null leaves the field unchanged after only the changing notice has gone out.
 */
namespace ProjectManagement.Model.EntityDataModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference=true)]
    [EdmComplexTypeAttribute(NamespaceName="ProjectManagementModel", Name="sp_GetProjectRisks_Result")]
    public partial class sp_GetProjectRisks_Result : ComplexObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new sp_GetProjectRisks_Result object.
        /// </summary>
        /// <param name="riskName">Initial value of the RiskName property.</param>
        /// <param name="isClosed">Initial value of the IsClosed property.</param>
        /// <param name="influence">Initial value of the Influence property.</param>
        /// <param name="priority">Initial value of the Priority property.</param>
        /// <param name="solved">Initial value of the Solved property.</param>
        public static sp_GetProjectRisks_Result Createsp_GetProjectRisks_Result(global::System.String riskName, global::System.String isClosed, global::System.String influence, global::System.String priority, global::System.String solved)
        {
            // The new instance starts with all seven fields null. The assignments below go through
            // the setters, so a null argument throws at the first property it reaches, and the
            // partly filled object is never returned.
            sp_GetProjectRisks_Result sp_GetProjectRisks_Result = new sp_GetProjectRisks_Result();
            sp_GetProjectRisks_Result.RiskName = riskName;
            // IsClosed is typed string, not bool, so any text is stored; only null is refused.
            sp_GetProjectRisks_Result.IsClosed = isClosed;
            sp_GetProjectRisks_Result.Influence = influence;
            sp_GetProjectRisks_Result.Priority = priority;
            sp_GetProjectRisks_Result.Solved = solved;
            return sp_GetProjectRisks_Result;
        }
        #endregion

        #region Properties
        /// <summary>
        /// An instance built with new instead of the factory holds null in this and the other
        /// required fields until each one is set. The check runs only inside the setter.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string RiskName
        {
            get
            {
                return _RiskName;
            }
            set
            {
                // The hook sees the incoming value before validation, so an implementation can
                // observe a null that SetValidValue will reject on the next step.
                OnRiskNameChanging(value);
                // When the value is null, this changing notice has already been raised by the time
                // SetValidValue throws, and no matching changed notice follows.
                ReportPropertyChanging("RiskName");
                // The false argument makes SetValidValue throw a ConstraintException on null. An
                // empty string passes, because only null is tested.
                _RiskName = StructuralObject.SetValidValue(value, false, "RiskName");
                ReportPropertyChanged("RiskName");
                OnRiskNameChanged();
            }
        }
        private string _RiskName;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string IsClosed
        {
            get
            {
                return _IsClosed;
            }
            set
            {
                OnIsClosedChanging(value);
                ReportPropertyChanging("IsClosed");
                _IsClosed = StructuralObject.SetValidValue(value, false, "IsClosed");
                ReportPropertyChanged("IsClosed");
                OnIsClosedChanged();
            }
        }
        private string _IsClosed;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string RiskUsers
        {
            get
            {
                return _RiskUsers;
            }
            set
            {
                OnRiskUsersChanging(value);
                ReportPropertyChanging("RiskUsers");
                // The true flag lets RiskUsers stay null. The factory does not take it, so it is
                // set only through this property.
                _RiskUsers = StructuralObject.SetValidValue(value, true, "RiskUsers");
                ReportPropertyChanged("RiskUsers");
                OnRiskUsersChanged();
            }
        }
        private string _RiskUsers;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string RiskActivities
        {
            get
            {
                return _RiskActivities;
            }
            set
            {
                OnRiskActivitiesChanging(value);
                ReportPropertyChanging("RiskActivities");
                // RiskActivities is a single nullable string and holds exactly the text it is
                // given.
                _RiskActivities = StructuralObject.SetValidValue(value, true, "RiskActivities");
                ReportPropertyChanged("RiskActivities");
                OnRiskActivitiesChanged();
            }
        }
        private string _RiskActivities;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Influence
        {
            get
            {
                return _Influence;
            }
            set
            {
                OnInfluenceChanging(value);
                ReportPropertyChanging("Influence");
                // Influence is required in the same way as RiskName: null throws, while any other
                // text, including empty, is stored.
                _Influence = StructuralObject.SetValidValue(value, false, "Influence");
                ReportPropertyChanged("Influence");
                OnInfluenceChanged();
            }
        }
        private string _Influence;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Priority
        {
            get
            {
                return _Priority;
            }
            set
            {
                OnPriorityChanging(value);
                ReportPropertyChanging("Priority");
                // Priority is a string, so values compare and sort as text; for example, "10"
                // orders before "9".
                _Priority = StructuralObject.SetValidValue(value, false, "Priority");
                ReportPropertyChanged("Priority");
                OnPriorityChanged();
            }
        }
        private string _Priority;
        #endregion

        #region Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Solved
        {
            get
            {
                return _Solved;
            }
            set
            {
                OnSolvedChanging(value);
                ReportPropertyChanging("Solved");
                // Solved, like IsClosed, is text rather than bool and refuses only null.
                _Solved = StructuralObject.SetValidValue(value, false, "Solved");
                ReportPropertyChanged("Solved");
                OnSolvedChanged();
            }
        }
        private string _Solved;
        #endregion

        #region Changed Methods
            
        /// <summary>
        /// These are the partial hook pairs for the seven properties. A Changing implementation
        /// that throws stops the setter before any notice is raised.
        /// </summary>
        partial void OnRiskNameChanging(string value);
        partial void OnRiskNameChanged();

        partial void OnIsClosedChanging(string value);
        partial void OnIsClosedChanged();

        partial void OnRiskUsersChanging(string value);
        partial void OnRiskUsersChanged();

        partial void OnRiskActivitiesChanging(string value);
        partial void OnRiskActivitiesChanged();

        partial void OnInfluenceChanging(string value);
        partial void OnInfluenceChanged();

        partial void OnPriorityChanging(string value);
        partial void OnPriorityChanged();

        partial void OnSolvedChanging(string value);
        partial void OnSolvedChanged();
        #endregion

    }
}
