/*
 * Lists tasks for two dashboards using one of two Telerik grids, chosen on the first request by
 * whether the pd query value is present. The user dashboard grid binds the logged-in user's task
 * entries, each wrapping a Task, filtered by a due-date type. The project dashboard grid binds the
 * user's tasks in the current project at a priority taken from type. Both grids send a selected
 * row to ProjectTask.aspx with its task id, and both data source handlers first send a missing
 * user to the error page.
 */
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Utilities.Text;
using GUI.Helpers;
using System.Web.UI.WebControls;
using GUI.Shared;

namespace GUI.Pages.Dashboard
{
    public class Taskss : BasePage
    {
        protected Literal Literal1;
        protected HtmlGenericControl pageTitle;
        protected RadAjaxPanel RadAjaxPanel2;
        protected RadGrid grdTaskList_UserDashboard;
        protected RadGrid grdTaskList_ProjectDashboard;
        protected RadAjaxLoadingPanel RadAjaxLoadingPanel2;
        protected Literal Literal2;
        private TaskRepository _taskRepo = new TaskRepository();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                {
                    GuiHelpers.SetPageTitleToDashboardList(pageTitle, Request.QueryString["type"]);
                }

                if (!string.IsNullOrEmpty(Request.QueryString["pd"]))
                {
                    // Only one grid is shown, and pd decides which.
                    grdTaskList_UserDashboard.Visible = false;
                    grdTaskList_ProjectDashboard.Visible = true;
                }
                else
                {
                    grdTaskList_UserDashboard.Visible = true;
                    grdTaskList_ProjectDashboard.Visible = false;
                }
            }
        }

        protected void grdTaskList_UserDashboard_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.Item is GridDataItem dataItem)
            {
                // Rows of this grid wrap a task, so the key is the nested Task.Id, and it must
                // hold a long for the cast to succeed.
                long taskId = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Task.Id"];

                if (e.CommandName == "Select")
                {
                    // Redirect without aborting the thread, then skip the remaining pipeline
                    // steps.
                    Response.Redirect($"{getVirtualPath()}/Pages/ProjectTask.aspx?fromDashboard=true&taskId={taskId}", false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        protected void grdTaskList_ProjectDashboard_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.Item is GridDataItem dataItem)
            {
                // Rows here are tasks themselves, so the key is the plain Id.
                long taskId = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                if (e.CommandName == "Select")
                {
                    Response.Redirect($"{getVirtualPath()}/Pages/ProjectTask.aspx?fromDashboard=true&taskId={taskId}", false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        #region Events
        protected void grdTaskList_UserDashboard_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }

            var tasks = _taskRepo.GetAllTasksByUserId(LoggedUser.Id);

            // With no type or an unknown one, every entry returned for the user is shown. Each
            // filter below first drops entries whose Task is null.
            if (!string.IsNullOrEmpty(Request.QueryString["type"]))
            {
                switch (Request.QueryString["type"])
                {
                    case "today":
                        // Calendar-date match: an open task due today at any hour is kept.
                        tasks = tasks.Where(t => t.Task != null && t.Task.ResolveUntil.HasValue && t.Task.ResolveUntil.Value.Date == DateTime.Now.Date && !t.Task.IsClosed).ToList();
                        break;
                    case "soon":
                        // Due after today and no later than the value Date.GetFullDay gives for
                        // seven days ahead. A task due today belongs to today instead.
                        tasks = tasks.Where
                            (t => t.Task != null && t.Task.ResolveUntil.HasValue && t.Task.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7))
                        && t.Task.ResolveUntil.Value.Date > DateTime.Now.Date && !t.Task.IsClosed).ToList();
                        break;
                    case "critical":
                        // Open tasks whose due date is before today.
                        tasks = tasks.Where(t => t.Task != null && t.Task.ResolveUntil.HasValue && t.Task.ResolveUntil.Value.Date < DateTime.Now.Date && !t.Task.IsClosed).ToList();
                        break;
                }
            }

            grdTaskList_UserDashboard.DataSource = tasks;
        }

        protected void grdTaskList_ProjectDashboard_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }

            // tasks stays null unless pd and type are both set and a project is selected, and that
            // null is what the grid receives.
            System.Collections.Generic.List<Task> tasks = null;
            if (!string.IsNullOrEmpty(Request.QueryString["pd"]))
            {
                if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                {
                    long priority = 0;
                    // A type other than high, normal or low leaves priority at 0, and that value
                    // is still passed to the repository.
                    switch (Request.QueryString["type"])
                    {
                        case "high":
                            priority = (long)Enumerators.Priority.High;
                            break;
                        case "normal":
                            priority = (long)Enumerators.Priority.Normal;
                            break;
                        case "low":
                            priority = (long)Enumerators.Priority.Low;
                            break;
                    }
                    // Without a selected project the list stays empty.
                    if (currentProject != null)
                    {
                        tasks = _taskRepo.GetAllTasksByUserIdProjectIdAndPriority(LoggedUser.Id, currentProject.Id, priority);
                    }
                }
            }

            grdTaskList_ProjectDashboard.DataSource = tasks;
        }
        #endregion
    }
}
