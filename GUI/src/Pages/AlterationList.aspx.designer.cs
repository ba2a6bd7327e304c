namespace GUI.Pages
{
    public partial class AlterationList
    {
        protected global::GUI.Controls.ProjectNavTest ProjectNavTest;
        protected global::System.Web.UI.WebControls.HiddenField hdnDeletePitanje;
        protected global::System.Web.UI.WebControls.HiddenField hdnDeleteIndeks;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::Telerik.Web.UI.RadGrid grdAlterationList;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock2;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::System.Web.UI.WebControls.Literal Literal8;
    }
}
