namespace GUI.Pages
{
	public partial class MilestoneUser
	{
		protected global::GUI.Controls.MilestoneNavigation MilestoneNavigation;
		protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
		protected global::System.Web.UI.WebControls.Literal Literal41;
		protected global::Telerik.Web.UI.RadAutoCompleteBox radAddUserAutocomplete;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator radAddUserAutocompleteRequired;
		protected global::System.Web.UI.HtmlControls.HtmlButton btnAddUser;
		protected global::Telerik.Web.UI.RadGrid grdProjectUsers;
		protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
		protected global::System.Web.UI.WebControls.Literal ltrPLeaseWait;
	}
}
