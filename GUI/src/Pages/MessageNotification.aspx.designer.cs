namespace GUI.Pages
{
    public partial class MessageNotification
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.Panel pnlShort;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor lnkTitle;
        protected global::System.Web.UI.WebControls.Literal ltrTitle;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.Literal ltrBody;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal ltrDate;
        protected global::System.Web.UI.WebControls.Panel pnlDetailed;
        protected global::System.Web.UI.WebControls.Literal ltrDetailedContent;
    }
}
