namespace GUI.Pages
{
    public partial class GanttOld
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageTitle;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.HiddenField hdnProjectId;
        protected global::System.Web.UI.WebControls.HiddenField hdnUser;
        protected global::System.Web.UI.WebControls.HiddenField hdnOrdNum;
        protected global::System.Web.UI.WebControls.HiddenField hdnTaskdata;
        protected global::System.Web.UI.WebControls.HiddenField hdnLanguage;
        protected global::System.Web.UI.WebControls.HiddenField hdnRoles;
        protected global::System.Web.UI.WebControls.Button btnKanban;
        protected global::System.Web.UI.WebControls.Button btnActivity;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl filteringId;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton zerovalue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl altasks;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton highvalue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl high;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton lowvalue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl low;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton mediumvalue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl medium;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl assigned;
        protected global::Telerik.Web.UI.RadComboBox rcbUserFilter;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl finishedh;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl alltasks1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl notfinished;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl finished;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl zooming;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl hours;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl days;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl months;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl year;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl display;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fullweek;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl workdays;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl display1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fullday;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl officehours;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadWindow RadWindow1;
    }
}
