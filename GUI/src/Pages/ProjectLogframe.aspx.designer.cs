namespace GUI.Pages
{
    public partial class ProjectLogframe
    {
        protected global::GUI.Controls.ProjectNavTest ProjectNavigation;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.HiddenField txtLogframeId;
        protected global::System.Web.UI.WebControls.HiddenField txtVersion;
        protected global::System.Web.UI.WebControls.HiddenField txtIsLastVersion;
        protected global::System.Web.UI.WebControls.Label lblVersion;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::System.Web.UI.WebControls.TextBox txtCommonGoalTitle;
        protected global::System.Web.UI.WebControls.TextBox txtCommonGoalIndicators;
        protected global::System.Web.UI.WebControls.TextBox txtCommonGoalVerificationSource;
        protected global::System.Web.UI.WebControls.TextBox txtCommonGoalAssumptions;
        protected global::System.Web.UI.WebControls.Literal Literal7;
        protected global::System.Web.UI.WebControls.TextBox txtSpecificGoalTitle;
        protected global::System.Web.UI.WebControls.TextBox txtSpecificGoalIndicators;
        protected global::System.Web.UI.WebControls.TextBox txtSpecificGoalVerificationSource;
        protected global::System.Web.UI.WebControls.TextBox txtSpecificGoalAssumptions;
        protected global::System.Web.UI.WebControls.Literal Literal8;
        protected global::System.Web.UI.WebControls.TextBox txtResultTitle;
        protected global::System.Web.UI.WebControls.TextBox txtResultIndicators;
        protected global::System.Web.UI.WebControls.TextBox txtResultVerificationSource;
        protected global::System.Web.UI.WebControls.TextBox txtResultAssumptions;
        protected global::System.Web.UI.WebControls.Literal Literal9;
        protected global::System.Web.UI.WebControls.TextBox txtActivityTitle;
        protected global::System.Web.UI.WebControls.TextBox txtActivityIndicators;
        protected global::System.Web.UI.WebControls.TextBox txtActivityVerificationSource;
        protected global::System.Web.UI.WebControls.TextBox txtActivityAssumptions;
        protected global::System.Web.UI.WebControls.TextBox txtAssumptions;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::Telerik.Web.UI.RadGrid grdLogframeList;
    }
}
