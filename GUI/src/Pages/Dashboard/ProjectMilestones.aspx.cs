/*
 * Lists the current project's milestones in a grid, filtered by the "type" query value, and opens
 * the activity page for a selected row. Page_Load stores a back link in session on every request.
 * The Select command replaces it with this list's URL before redirecting, and because that handler
 * runs after Page_Load on the postback, its value is the one left in session. The data handler
 * loads active activities for the project and narrows them by end date, closed state and the
 * milestone flag.
 */
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Linq;
using Telerik.Web.UI;
using Utilities;
using Utilities.IO;
using Utilities.Text;

namespace GUI.Pages.Dashboard
{
    public partial class ProjectMilestones : BasePage
    {
        ActivityRepository _repo = new ActivityRepository();
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on postbacks too, so every request first resets the back link to the
            // project overview, or to a fixed page when no project is selected.
            if (currentProject != null)
            {
                Session["ActivityBackLink"] = null;
                Session["ActivityBackLink"] = "/Pages/ProjectOverview.aspx?pid=" + currentProject.Id.ToString();
            }
            else
            {
                Session["ActivityBackLink"] = null;
                Session["ActivityBackLink"] = "/Deafult.aspx";
            }

            // The title is set only on the first load, and only when a type is given.
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                    GuiHelpers.SetPageTitleToDashboardList(pageTitle, Request.QueryString["type"]);
            }
        }

        protected void grdTaskList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            GridDataItem item = e.Item as GridDataItem;
            if (item != null)
            {
                // The unboxing cast throws unless the grid's "Id" data key holds a long.
                long id = (long)(item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                switch (e.CommandName)
                {
                    case "Delete":
                        break;

                    case "Select":

                        // Without a type, the back link points at the "today" view.
                        if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                        {
                            Session["ActivityBackLink"] = null;
                            Session["ActivityBackLink"] = "/Pages/Dashboard/ProjectMilestones.aspx?type=" + Request.QueryString["type"];
                        }
                        else
                        {
                            Session["ActivityBackLink"] = null;
                            Session["ActivityBackLink"] = "/Pages/Dashboard/ProjectMilestones.aspx?type=today";
                        }

                        // Passing false keeps Redirect from aborting the thread.
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/Activity.aspx?fromDashboard=true&aid={0}", id), false);
                        // Skips the remaining pipeline events, so no exception is thrown to stop
                        // the request.
                        Context.ApplicationInstance.CompleteRequest();
                        break;

                    default:
                        break;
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
            // A project Id of zero or less counts as no project selected.
            if ((currentProject == null) || (currentProject.Id <= 0))
            {
                Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                return;
            }

            var data = _repo.GetAllActiveByProjectId(currentProject.Id, false);

            // Each filter below also requires IsMilestone. With no type, or an unknown one, the
            // list is bound as loaded, non-milestone activities included.
            if (!string.IsNullOrEmpty(Request.QueryString["type"]))
            {
                switch (Request.QueryString["type"])
                {
                    case "today":
                        // EndDate is compared by date only. For example, with today the 10th, an
                        // open milestone ending at any time on the 10th matches.
                        data = data.Where(t => t.EndDate.Date == DateTime.Now.Date && !t.IsClosed && t.IsMilestone).ToList();
                        break;

                    case "soon":
                        // The lower bound excludes today, so items ending today show only under
                        // "today". The upper bound is compared against Date.GetFullDay of the
                        // moment seven days ahead.
                        data = data.Where(t => t.EndDate.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.EndDate.Date > DateTime.Now.Date && !t.IsClosed && t.IsMilestone).ToList();
                        break;

                    case "critical":
                        // Open milestones whose end date is strictly before today.
                        data = data.Where(t => t.EndDate.Date < DateTime.Now.Date && !t.IsClosed && t.IsMilestone).ToList();
                        break;

                    case "finished":
                        // Closed milestones regardless of end date.
                        data = data.Where(t => t.IsClosed && t.IsMilestone).ToList();
                        break;

                    case "all":
                        // The only sorted view: open milestones by ascending PriorityId.
                        data = data.Where(t => !t.IsClosed && t.IsMilestone).OrderBy(t => t.PriorityId).ToList();
                        break;

                    case "late":
                        // Same predicate as "critical".
                        data = data.Where(t => t.EndDate.Date < DateTime.Now.Date && !t.IsClosed && t.IsMilestone).ToList();
                        break;

                    case "upcoming":
                        // Same predicate as "soon".
                        data = data.Where(t => t.EndDate.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.EndDate.Date > DateTime.Now.Date && !t.IsClosed && t.IsMilestone).ToList();
                        break;

                    default:
                        break;
                }
            }
            // The grid binds this source itself after the handler returns.
            grdList.DataSource = data;
        }

    }
}
