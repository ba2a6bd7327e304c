namespace GUI.Pages
{
    public partial class ProjectSettings
    {
        protected global::GUI.Controls.ProjectNavTest ProjectNavigation;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.HiddenField txtSettingsId;
        protected global::System.Web.UI.WebControls.CheckBox chkUsers;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.CheckBox chkCalendar;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.CheckBox chkLocations;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.CheckBox chkProjectApplied;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.CheckBox chkTeamMembers;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::System.Web.UI.WebControls.CheckBox chkBudget;
        protected global::System.Web.UI.WebControls.Literal Literal7;
        protected global::System.Web.UI.WebControls.CheckBox chkDeographicData;
        protected global::System.Web.UI.WebControls.Literal Literal8;
        protected global::System.Web.UI.WebControls.CheckBox chkDocuments;
        protected global::System.Web.UI.WebControls.Literal Literal9;
        protected global::System.Web.UI.WebControls.CheckBox chkProjectOverview;
        protected global::System.Web.UI.WebControls.Literal Literal12;
        protected global::System.Web.UI.WebControls.CheckBox chkReports;
        protected global::System.Web.UI.WebControls.Literal Literal13;
        protected global::System.Web.UI.WebControls.CheckBox chkBudgetInAC;
        protected global::System.Web.UI.WebControls.Literal Literal10;
        protected global::System.Web.UI.WebControls.CheckBox chkRecalculatedCosts;
        protected global::System.Web.UI.WebControls.Literal Literal14;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.RadioButtonList rbDefaultActivitiesView;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
