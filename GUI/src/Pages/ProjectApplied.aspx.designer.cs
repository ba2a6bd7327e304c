namespace GUI.Pages
{
    public partial class ProjectApplied
    {
        protected global::GUI.Controls.ProjectNavTest ProjectNavTest;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.DropDownList ddlProjectApplied;
        protected global::System.Web.UI.WebControls.LinkButton btnAddApplied;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ddlProjectAppliedRequired;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::Telerik.Web.UI.RadGrid grdProjectApplied;
    }
}
