/*
 * Fills a Telerik RadGrid with activities chosen by the type query string, and sends a selected
 * row to the activity details page. Page_Load runs first on every request: it resets the
 * ActivityBackLink session value and, on first load, sets the title. grdList_OnNeedDataSource then
 * picks one of three lists, either the user's activities or one of two project lists, and filters
 * it by type. A Select command replaces ActivityBackLink so the details page can return to this
 * filtered list.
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
    public partial class Activitiesp : GUI.Shared.BasePage
    {
        #region Private members
        private ActivityRepository _repo = new ActivityRepository();
        #endregion

        #region Page events
        /// <summary>
        /// Page load method.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on postbacks as well, so each request starts from the dashboard or default
            // back link. The Select handler runs after Load and overrides it.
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

            // The cast needs the grid's data keys to hold Id as a long. If Id is missing, null is
            // unboxed and a NullReferenceException is thrown.
            var id = (long)((System.Collections.Hashtable)(item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]))["Id"];

            if ((e.CommandName != "Delete"))
            {
                if (e.CommandName == "Select")
                {
                    // Go to the activity details page
                    Session["ActivityBackLink"] = null;
                    // A non-empty type gives a link back to this list with its filter plus
                    // fullList=true, with the type value added as it stands.
                    if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                        Session["ActivityBackLink"] = "/Pages/Dashboard/Activitiesp.aspx?type=" + Request.QueryString["type"] + "&fullList=true";
                    else if (currentProject != null)
                        Session["ActivityBackLink"] = string.Format("/Pages/ProjectDashboard.aspx?pid=" + currentProject.Id.ToString());
                    else
                        Session["ActivityBackLink"] = string.Format("/Default.aspx");

                    // Passing false to Redirect avoids ending the response by thread abort.
                    // CompleteRequest skips the rest of the pipeline, and return stops this
                    // handler. For example, an Id of 42 yields
                    // Activity.aspx?fromDashboard=true&aid=42.
                    Response.Redirect(string.Format(getVirtualPath() + "/Pages/Activity.aspx?fromDashboard=true&aid={0}", id), false);
                    Context.ApplicationInstance.CompleteRequest();
                    return;
                }
            }
        }

        protected void grdList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Without a user there is no id to query with, so the grid is left without a data
            // source.
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }
            List<ProjectManagement.Model.EntityDataModel.Activity> tasks = null;
            List<ProjectManagement.Model.EntityDataModel.Activity> tasks2 = new List<ProjectManagement.Model.EntityDataModel.Activity>();
            List<ProjectManagement.Model.EntityDataModel.Activity> tasks3 = new List<ProjectManagement.Model.EntityDataModel.Activity>();

            tasks = _repo.GetAllActiveNonArchivedByUserId(LoggedUser.Id).Where(t => !t.IsMilestone).ToList();
            // Without a current project the two project lists stay empty.
            if (currentProject != null)
            {
                // These are two different project queries: tasks2 serves the priority filters and
                // tasks3 the progress filters.
                tasks2 = _repo.GetAllActiveByProjectId(currentProject.Id, false);
                tasks3 = _repo.GetAllActiveByProjectIdAll(currentProject.Id);
            }
            // Filter by QueryString variables
            if (!string.IsNullOrEmpty(Request.QueryString["type"]))
            {
                // There is no default case, so an unknown type shows the base list unfiltered.
                switch (Request.QueryString["type"])
                {
                    case "notStarted":
                        {
                            // A Progress of null or 0 counts as not started. Started needs 1 to
                            // 99, because a null fails both of its checks.
                            tasks = tasks3.Where(t => !t.Progress.HasValue || (t.Progress.HasValue && t.Progress.Value == 0)).ToList();
                        }
                        break;
                    case "started":
                        {
                            tasks = tasks3.Where(t => (t.Progress.HasValue ? t.Progress.Value > 0 : false) && (t.Progress.HasValue ? t.Progress.Value < 100 : false)).ToList();
                        }
                        break;
                    case "finished":
                        {
                            // Finished needs Progress exactly 100 and IsClosed, so an open
                            // activity at 100 appears in none of the three progress lists.
                            tasks = tasks3.Where(t => t.Progress.HasValue && t.IsClosed && t.Progress.Value == 100).ToList();
                        }
                        break;
                    case "today":
                        {
                            tasks = tasks.Where(t => t.EndDate.Date == DateTime.Now.Date).ToList();
                        }
                        break;
                    case "soon":
                        {
                            // This keeps only open activities that end after today and no later
                            // than the GetFullDay result for seven days ahead. Activities ending
                            // today go to the today filter instead.
                            tasks = tasks.Where(t => (t.EndDate.Date <= DateTime.Now.AddDays(7).GetFullDay()) && t.EndDate.Date > DateTime.Now.Date && !t.IsClosed && !t.IsMilestone).ToList();
                        }
                        break;
                    case "critical":
                        {
                            // An open activity whose end date was yesterday or earlier is
                            // critical.
                            tasks = tasks.Where(t => (t.EndDate.Date < DateTime.Now.Date) && !t.IsClosed && !t.IsMilestone).ToList();
                        }
                        break;
                    case "high":
                        {
                            // PriorityId must match exactly: high keeps 1, normal keeps 3 and low
                            // keeps 2. An activity with a null PriorityId is in none of them.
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

            // RadGrid binds to this list itself once NeedDataSource returns, so no DataBind call
            // follows.
            grdList.DataSource = tasks;
        }
        #endregion
    }
}
