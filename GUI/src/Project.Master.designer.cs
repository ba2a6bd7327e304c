namespace GUI
{
    public partial class ProjectMaster
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder TitlePlaceHolder;

        protected global::System.Web.UI.WebControls.Literal Literal1;

        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder InfoPlaceHolder;

        protected global::System.Web.UI.WebControls.Literal Literal2;

        protected global::System.Web.UI.WebControls.Literal ltrCreatedDate;

        protected global::System.Web.UI.WebControls.Literal Literal3;

        protected global::System.Web.UI.WebControls.Literal ltrUser;

        protected global::System.Web.UI.WebControls.Literal Literal4;

        protected global::System.Web.UI.WebControls.Literal ltrNumberOfUsers;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divArchive;

        protected global::System.Web.UI.WebControls.Literal Literal5;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder LeftNavigationPlaceHolder;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder FormPlaceHolder;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ScriptPlacerholder;
    }
}
