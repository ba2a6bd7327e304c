namespace GUI.Pages
{
    public partial class GanttActivityUsers
    {
        protected global::System.Web.UI.WebControls.HiddenField hdnDeletePitanje;
        protected global::System.Web.UI.WebControls.HiddenField hdnDeleteIndeks;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::Telerik.Web.UI.RadAutoCompleteBox radAddUserAutocomplete;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnAddUser;
        protected global::Telerik.Web.UI.RadGrid grdProjectUsers;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
    }
}
