/*
 * Shows the current project's non-milestone activities in one grid, narrowed by the type query
 * value to a progress state, a due-date window or a priority. Page_Load writes the
 * ActivityBackLink session value on every request and sets the title on first load. Selecting a
 * row replaces that back link with this list's URL and redirects to the activity page with the
 * row's id. The data-source handler refuses to run without a logged user and a selected project
 * with a positive id.
 */
namespace GUI.Pages.Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.UI;
    using Shared;
    using ProjectManagement.Model.EntityDataModel;
    using Repository;
    using Telerik.Web.UI;
    using Utilities.IO;
    using Utilities.Text;
    using ResourcesW = Resources.ProjectManagementUI;
    using Helpers;

    public partial class ProjectActivities : BasePage
    {
        private ActivityRepository _repo = new ActivityRepository();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Reset on every request, postbacks included; the Select handler runs after Page_Load
            // and overrides the value for that request.
            if (currentProject != null)
            {
                Session["ActivityBackLink"] = null;
                Session["ActivityBackLink"] = "/Pages/ProjectOverview.aspx?pid=" + currentProject.Id;
            }
            else
            {
                Session["ActivityBackLink"] = null;
                Session["ActivityBackLink"] = "/Default.aspx";
            }

            if (Page.IsPostBack == false)
            {
                if (string.IsNullOrEmpty(Request.QueryString["type"]) == false)
                {
                    GuiHelpers.SetPageTitleToDashboardList(pageTitle, Request.QueryString["type"]);
                }
            }
        }

        protected void grdTaskList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var item = e.Item as GridDataItem;
            if (item != null)
            {
                var projectId = (long)(item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                if (e.CommandName == "Select")
                {

                    // With no type in the URL the back link defaults to the today list, unlike the
                    // problems page, which falls back to the home page.
                    if (string.IsNullOrEmpty(Request.QueryString["type"]) == false)
                    {
                        Session["ActivityBackLink"] = null;
                        Session["ActivityBackLink"] = "/Pages/Dashboard/ProjectActivities.aspx?type=" + Request.QueryString["type"];
                    }
                    else
                    {
                        Session["ActivityBackLink"] = null;
                        Session["ActivityBackLink"] = "/Pages/Dashboard/ProjectActivities.aspx?type=today";
                    }

                        // The row key Id is an activity id, sent as aid even though the variable
                        // is named projectId; false plus CompleteRequest ends the request without
                        // a thread-abort exception.
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/Activity.aspx?fromDashboard=true&aid={0}", projectId), false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        protected void grdList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }
            // A missing project is logged as an exception before the redirect, while a missing
            // user is only redirected.
            if (currentProject == null || currentProject.Id <= 0)
            {
                Logger.LogException(new Exception(ResourcesW.error_project_pages_unavailable));
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                return;
            }
            List<Activity> projectActivities = null;
            List<Activity> All = null;
            List<Activity> AllWorking = null;
            List<Activity> AllDone = null;




            // Each of the four lists comes from its own repository call with the same arguments,
            // so every filter below works on a separate list; milestones are removed here, before
            // any type filter.
            All = _repo.GetAllActiveByProjectId(currentProject.Id, false).Where(t => t.IsMilestone == false).ToList();
            AllWorking = _repo.GetAllActiveByProjectId(currentProject.Id, false).Where(t => t.IsMilestone == false).ToList();
            AllDone = _repo.GetAllActiveByProjectId(currentProject.Id, false).Where(t => t.IsMilestone == false).ToList();
            var AllDone2 = _repo.GetAllActiveByProjectId(currentProject.Id, false).Where(t => t.IsMilestone == false).ToList();
            // With no type or an unrecognised one, the grid shows all non-milestone activities,
            // closed ones included.
            projectActivities = All;

            if (string.IsNullOrEmpty(Request.QueryString["type"]) == false)
            {
                switch (Request.QueryString["type"])
                {
                    case "notStarted":
                        {
                            // A null progress counts as not started; for example progress 0 or
                            // null lands here, 50 goes to started, and 100 appears in neither.
                            projectActivities = AllWorking.Where(t => t.Progress == null || t.Progress != null && t.Progress.Value == 0).ToList();
                            break;
                        }
                    case "started":
                        {
                            projectActivities = AllWorking.Where(t => t.Progress != null && t.Progress.Value > 0 && t.Progress.Value < 100).ToList();
                            break;
                        }
                    case "finished":
                        {
                            // Finished needs the closed flag and a non-null progress, so a closed
                            // activity whose progress was never set is left out.
                            projectActivities = AllDone2.Where(t => t.Progress != null && t.IsClosed == true && t.IsMilestone == false).ToList();
                            break;
                        }
                    case "today":
                        {
                            // Today matches the end date whether or not the activity is closed.
                            projectActivities = All.Where(t => t.EndDate.Date == DateTime.Now.Date).ToList();
                            break;
                        }
                    case "soon":
                        {
                            projectActivities = All.Where(t => t.EndDate.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.EndDate.Date > DateTime.Now.Date && t.IsClosed == false && t.IsMilestone == false).ToList();
                            break;
                        }
                    case "critical":
                        {

                            projectActivities = All.Where(t => t.EndDate.Date < DateTime.Now.Date && t.IsClosed == false && t.IsMilestone == false).ToList();
                            break;
                        }
                    case "high":
                        {
                         
                            // Priority ids follow the same mapping as the problems page: high 1,
                            // normal 3, low 2; activities without a priority appear under none of
                            // them.
                            projectActivities = AllWorking.Where(t => t.PriorityId.HasValue && t.PriorityId.Value == 1 && t.IsMilestone == false).ToList();
                            break;
                        }
                    case "normal":
                        {
                            projectActivities = AllWorking.Where(t => t.PriorityId.HasValue && t.PriorityId.Value == 3 && t.IsMilestone == false).ToList();

                            break;
                        }
                    case "low":
                        {
                            projectActivities = AllWorking.Where(t => t.PriorityId.HasValue && t.PriorityId.Value == 2 && t.IsMilestone == false).ToList();

                            break;
                        }
                    case "upcoming":
                        {
                            // Upcoming uses the same condition as soon, and late the same as
                            // critical: open activities ending after today within the week, or
                            // ending before today.
                            projectActivities = All.Where(t => t.EndDate.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.EndDate.Date > DateTime.Now.Date && t.IsClosed == false && t.IsMilestone == false).ToList();
                            break;
                        }
                    case "late":
                        {
                            projectActivities = All.Where(t => t.EndDate.Date < DateTime.Now.Date && t.IsClosed == false && t.IsMilestone == false).ToList();

                            break;
                        }
                }
            }
           
            grdList.DataSource = projectActivities;
        }
    }
}
