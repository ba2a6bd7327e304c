namespace GUI.Pages
{
    public partial class MessageNew
    {
        protected global::GUI.Controls.FolderNavigationControl FolderNavigationControl;
        protected global::System.Web.UI.WebControls.Button btnSend;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::Telerik.Web.UI.RadAutoCompleteBox radAddUserAutocompleteFrom;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::Telerik.Web.UI.RadAutoCompleteBox radAddUserAutocomplete;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator radAddUserAutocompleteRequired;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.TextBox txtSubject;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtSubjectRequired;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::Telerik.Web.UI.RadEditor Body;
    }
}
