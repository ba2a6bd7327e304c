namespace GUI.Pages
{
    public partial class MailSettings
    {
        protected global::System.Web.UI.WebControls.HiddenField hdnDeletePitanje;
        protected global::System.Web.UI.WebControls.HiddenField hdnDeleteIndeks;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager2;
        protected global::System.Web.UI.UpdatePanel updPanel1;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.HiddenField hdnId;
        protected global::System.Web.UI.WebControls.HiddenField hdnRola;
        protected global::System.Web.UI.HtmlControls.HtmlImage imgAvatar;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.TextBox txtHost;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtHostRequiered;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.Literal Literal8;
        protected global::System.Web.UI.WebControls.TextBox txtMailUserName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtMailUserNameRequired;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.Literal Literal10;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtPasswordRequired;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.Literal Literal11;
        protected global::System.Web.UI.WebControls.TextBox txtPort;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtPortRequired;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::System.Web.UI.WebControls.Literal Literal9;
        protected global::System.Web.UI.WebControls.TextBox txtMailFrom;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtMailFromRequired;
        protected global::System.Web.UI.WebControls.Literal Literal13;
        protected global::System.Web.UI.WebControls.Literal Literal14;
        protected global::System.Web.UI.WebControls.TextBox txtDisplayName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtDisplayNameRequired;
        protected global::System.Web.UI.WebControls.Literal Literal15;
        protected global::System.Web.UI.WebControls.CheckBox chkenableSSL;
        protected global::System.Web.UI.WebControls.Literal chkenableSSLLiteral;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl rbUseWebService;
        protected global::System.Web.UI.WebControls.RadioButton button1;
        protected global::System.Web.UI.WebControls.RadioButton button2;
        protected global::System.Web.UI.WebControls.CheckBox chkActive;
        protected global::System.Web.UI.WebControls.Literal chkActiveLiteral;
        protected global::System.Web.UI.WebControls.CheckBox chkIsValidated;
        protected global::System.Web.UI.WebControls.Literal chkIsValidatedLiteral;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::Telerik.Web.UI.RadGrid grdMail;
        protected global::System.Web.UI.UpdateProgress UpdateProgress1;
    }
}
