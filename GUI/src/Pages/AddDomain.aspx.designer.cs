namespace GUI.Pages
{
    public partial class AddDomain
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
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtNameRequired;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.Literal Literal8;
        protected global::System.Web.UI.WebControls.TextBox txtServerAdress;
        protected global::System.Web.UI.WebControls.Literal Literal10;
        protected global::System.Web.UI.WebControls.TextBox txtServerPort;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtServerPortRequired;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.CheckBox isActive;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::Telerik.Web.UI.RadGrid grdDomain;
        protected global::System.Web.UI.UpdateProgress UpdateProgress1;
    }
}
