namespace GUI.Pages
{
	public partial class Files
	{
		protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel2;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageTitle;
		protected global::System.Web.UI.WebControls.Literal Literal4;
		protected global::Telerik.Web.UI.RadGrid grdDocuments;
		protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
		protected global::System.Web.UI.WebControls.Literal ltrPLeaseWait;
	}
}
