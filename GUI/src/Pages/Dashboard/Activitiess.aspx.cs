/*
 * Fills a Telerik RadGrid with activities chosen by the type query string, and redirects a
 * selected row to the activity details page. Page_Load resets the ActivityBackLink session value
 * on every request and sets the title from type on first load. grdList_OnNeedDataSource loads the
 * user's non-milestone activities twice and the project's active activities twice, then keeps one
 * list filtered by type. Its rules differ from Activitiesp in the finished and today filters and
 * in the project query used for progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GUI.Helpers;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using Utilities.Text;

namespace GUI.Pages.Dashboard
{
    public partial class Activitiess : GUI.Shared.BasePage
    {
        #region Private members
        /// <summary>
        /// Both grid handlers share this repository. A new page object, and so a new repository,
        /// serves each request.
        /// </summary>
        private ActivityRepository _repo = new ActivityRepository();
        #endregion

        #region Page events
        /// <summary>
        /// Page load method.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This also runs on postbacks. The Select handler runs after Load, so its back link is
            // the one that stays.
            if (currentProject != null)
            {
                Session["ActivityBackLink"] = null;
                Session["ActivityBackLink"] = string.Format("/Pages/ProjectDashboard.aspx?pid={0}", currentProject.Id.ToString());
            }
            else
            {
                Session["ActivityBackLink"] = null;
                Session["ActivityBackLink"] = string.Format("/Default.aspx");
            }

            if (!this.Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                {
                    GuiHelpers.SetPageTitleToProjectDashboardList(this.pageTitle, Request.QueryString["type"]);
                }
            }
        }
        #endregion

        #region Grid events
        protected void grdTaskList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var item = e.Item as GridDataItem;
            if (item == null)
                return;

            // The grid's data keys must hold Id as a long; otherwise this cast throws before any
            // command is checked.
            var id = (long)((System.Collections.Hashtable)(item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]))["Id"];

            if ((e.CommandName != "Delete"))
            {
                if (e.CommandName == "Select")
                {
                    // Go to the activity details page
                    Session["ActivityBackLink"] = null;
                    // The link returns to this list with the same type plus pd=true. Without a
                    // type it falls back to the project dashboard or the default page, as in
                    // Page_Load.
                    if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                        Session["ActivityBackLink"] = "/Pages/Dashboard/Activitiess.aspx?type=" + Request.QueryString["type"]+"&pd=true";
                    else if (currentProject != null)
                        Session["ActivityBackLink"] = string.Format("/Pages/ProjectDashboard.aspx?pid=" + currentProject.Id.ToString());
                    else
                        Session["ActivityBackLink"] = string.Format("/Default.aspx");

                    // Passing false to Redirect skips the thread abort. CompleteRequest ends the
                    // pipeline early, and return leaves this handler.
                    Response.Redirect(string.Format(getVirtualPath() + "/Pages/Activity.aspx?fromDashboard=true&aid={0}", id), false);
                    Context.ApplicationInstance.CompleteRequest();
                    return;
                }
            }
        }
        protected void grdList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Without a user there is no id to query, so the grid gets no data source.
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }
            List<ProjectManagement.Model.EntityDataModel.Activity> tasks = null;
            List<ProjectManagement.Model.EntityDataModel.Activity> tasks2 = null;
            List<ProjectManagement.Model.EntityDataModel.Activity> tasks3 = null;
            List<ProjectManagement.Model.EntityDataModel.Activity> tasks4 = null;

            tasks = _repo.GetAllActiveNonArchivedByUserId(LoggedUser.Id).Where(t => !t.IsMilestone).ToList();
            // The second and third lists are the same project query, one for the priority filters
            // and one for the progress filters. Without a current project both are empty.
            tasks2 = currentProject != null ? _repo.GetAllActiveByProjectId(currentProject.Id, false) : new List<ProjectManagement.Model.EntityDataModel.Activity>();
            tasks3 = currentProject != null ? _repo.GetAllActiveByProjectId(currentProject.Id, false) : new List<ProjectManagement.Model.EntityDataModel.Activity>();
            // This is a second load of the user's non-milestone activities, and only the finished
            // filter reads it.
            tasks4 = _repo.GetAllActiveNonArchivedByUserId(LoggedUser.Id).Where(t => !t.IsMilestone).ToList();
            // Filter by QueryString variables
            if (!string.IsNullOrEmpty(Request.QueryString["type"]))
            {
                // There is no default case, so an unknown type leaves the user's list as loaded.
                switch (Request.QueryString["type"])
                {
                    case "notStarted":
                        {
                            // The progress filters read the project list: null or 0 is not
                            // started, 1 to 99 is started, and 100 is in neither.
                            tasks = tasks3.Where(t => !t.Progress.HasValue || (t.Progress.HasValue && t.Progress.Value == 0) ).ToList();
                        }
                        break;
                    case "started":
                        {
                            tasks = tasks3.Where(t => (t.Progress.HasValue ? t.Progress.Value > 0 : false) && (t.Progress.HasValue ? t.Progress.Value < 100 : false)).ToList();
                        }
                        break;
                    case "finished":
                        {
                            // Finished here means a closed activity from the user's list with any
                            // Progress value. An activity closed at 40 counts; one closed with a
                            // null Progress does not.
                            tasks = tasks4.Where(t => t.Progress.HasValue && t.IsClosed && !t.IsMilestone).ToList();
                        }
                        break;
                    case "today":
                        {
                            // Today keeps only open activities whose end date is today, whatever
                            // the hour.
                            tasks = tasks.Where(t => t.EndDate.Date == DateTime.Now.Date && !t.IsClosed).ToList();
                        }
                        break;
                    case "soon":
                        {
                            // This keeps open activities that end after today and no later than
                            // the GetFullDay result for seven days ahead.
                            tasks = tasks.Where(t => (t.EndDate.Date <= DateTime.Now.AddDays(7).GetFullDay()) && t.EndDate.Date > DateTime.Now.Date && !t.IsClosed && !t.IsMilestone).ToList();
                        }
                        break;
                    case "critical":
                        {
                            tasks = tasks.Where(t => (t.EndDate.Date < DateTime.Now.Date) && !t.IsClosed && !t.IsMilestone).ToList();
                        }
                        break;
                    case "high":
                        {
                            // PriorityId must match exactly: high keeps 1, normal keeps 3 and low
                            // keeps 2. A null PriorityId is never listed.
                            tasks = tasks2.Where(t => t.PriorityId.HasValue && t.PriorityId.Value == 1 && !t.IsMilestone).ToList();
                        }
                        break;
                    case "normal":
                        {
                            tasks = tasks2.Where(t => t.PriorityId.HasValue && t.PriorityId.Value == 3 && !t.IsMilestone).ToList();
                        }
                        break;
                    case "low":
                        {
                            tasks = tasks2.Where(t => t.PriorityId.HasValue && t.PriorityId.Value == 2 && !t.IsMilestone).ToList();
                        }
                        break;
                }
            }
            
            // RadGrid binds this list itself after the event, so no DataBind call is needed.
            grdList.DataSource = tasks;
        }
        #endregion
    }
}
