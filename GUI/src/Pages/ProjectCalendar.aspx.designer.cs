namespace GUI.Pages
{
    public partial class ProjectCalendar
    {
        protected global::GUI.Controls.ProjectNavTest ProjectNavTest;

        protected global::System.Web.UI.WebControls.Literal Literal2;

        protected global::Telerik.Web.UI.RadScheduler calender;
    }
}
