namespace GUI
{
    public partial class Login
    {
        protected global::System.Web.UI.WebControls.Login lgnUser;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.HiddenField hdnField1;

        protected global::System.Web.UI.WebControls.HiddenField hdnField2;

        protected global::System.Web.UI.WebControls.HiddenField hdnField3;

        protected global::System.Web.UI.WebControls.HiddenField hdnField4;
    }
}
