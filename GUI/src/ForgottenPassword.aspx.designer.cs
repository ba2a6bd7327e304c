namespace GUI
{
    public partial class ForgottenPassword
    {
        protected global::System.Web.UI.WebControls.Literal ltr1;

        protected global::System.Web.UI.WebControls.Literal Literal1;

        protected global::System.Web.UI.WebControls.TextBox txtEmail;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.Literal Literal3;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        protected global::System.Web.UI.WebControls.Literal Literal4;

        protected global::System.Web.UI.WebControls.Button btnSendEmail;
    }
}
