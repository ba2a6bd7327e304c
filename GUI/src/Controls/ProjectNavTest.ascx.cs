/*
 * Runs on each load of the project tab bar. With no current project, the links stay as the markup
 * has them. Otherwise it reads the logged user's setting for that project once and, for each
 * anchor, applies the setting and then adds the project id. A missing user or setting leaves every
 * link visible with its markup target.
 */
using System;
using System.Linq;
using System.Web.UI.HtmlControls;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;

namespace GUI.Controls
{
    /// <summary>
    /// Tab bar of the project pages; every link carries the current project's id as "pid". The logged user's
    /// settings of the project (ProjectSettings.aspx) hide tabs and choose the page the activities tab opens.
    /// </summary>
    public class ProjectNavTest : BaseUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (currentProject == null)
                return;
            ProjectSetting setting = LoggedUser == null ? null : new ProjectRepository().GetSettingByUserAndProjectId(currentProject.Id, LoggedUser.Id);
            // Only anchors that sit directly in this control are visited. The setting is applied
            // before pid is added because the activities link may get a new target, and that new
            // target still needs the project id.
            foreach (HtmlAnchor link in Controls.OfType<HtmlAnchor>())
            {
                if (setting != null)
                    ApplySetting(link, setting);
                GuiHelpers.SetLinkParam(link, "pid", currentProject.Id.ToString());
            }
        }

        private static void ApplySetting(HtmlAnchor link, ProjectSetting setting)
        {
            bool? visible = null;
            // The key is "ProjectReports" for any link into that folder, else the file name after
            // the last slash: "~/Pages/ProjectBudget.aspx" gives "ProjectBudget.aspx". A target
            // that still carries a query string after the name matches no case.
            switch (link.HRef.Contains("/ProjectReports/") ? "ProjectReports" : link.HRef.Substring(link.HRef.LastIndexOf('/') + 1))
            {
                case "ProjectDashboard.aspx": visible = setting.DashbordVisible; break;
                case "Project.aspx": visible = setting.BasicDataVisible; break;
                case "ProjectOverview.aspx": visible = setting.ProjectOverviewVisible; break;
                case "ProjectUsers.aspx": visible = setting.ProjectUsersVisible; break;
                case "ProjectUser.aspx": visible = setting.TeamMembersVisible; break;
                case "ProjectCalendar.aspx": visible = setting.CalendarVisible; break;
                case "ProjectLocation.aspx": visible = setting.LocationsVisible; break;
                case "ProjectApplied.aspx": visible = setting.ProjectAppliedVisible; break;
                case "ProjectBudget.aspx": visible = setting.BudgetVisible; break;
                case "ProjectDemographicData.aspx": visible = setting.DemographicDataVisible; break;
                case "ProjectDocuments.aspx": visible = setting.DocumentsVisible; break;
                case "ProjectReports": visible = setting.ReportsView; break;
                case "ActivityList.aspx":
                    // default activity view: 1 list, 2 Gantt, 3 Kanban
                    if (setting.DefaultActivityView == 2)
                        link.HRef = "~/Pages/Gantt.aspx";
                    else if (setting.DefaultActivityView == 3)
                        link.HRef = "~/Pages/Kanban.aspx";
                    break;
            }
            // A link is hidden only when its matched flag is false; links that match no case, and
            // the activities link, end up visible.
            link.Visible = visible != false;
        }
    }
}
