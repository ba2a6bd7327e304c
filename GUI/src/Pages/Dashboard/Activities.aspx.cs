/*
 * Backs a dashboard page that lists activities in a Telerik grid, chosen by the "type" query
 * value. When the grid asks for data, it loads the logged-in user's active, non-archived,
 * non-milestone activities and, if there is a current project, that project's active activities.
 * It then narrows one of these lists according to the type. Selecting a row stores a back link in
 * session and redirects to the activity detail page.
 */
using GUI.Helpers;
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Utilities.Text;
using String = System.String;

namespace GUI.Pages.Dashboard
{
    public partial class Activities : Shared.BasePage
    {
        /// <summary>
        /// A new repository is created for each page instance, so each request gets its own.
        /// </summary>
        private Repository.ActivityRepository _repo = new Repository.ActivityRepository();


        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on every request, including postbacks, and before the grid's command
            // event, so a Select in the same request overwrites this default.
            Session["ActivityBackLink"] = null;
            Session["ActivityBackLink"] = "/Default.aspx";
            if (!Page.IsPostBack && !String.IsNullOrEmpty(Request.QueryString["type"]))
                GuiHelpers.SetPageTitleToDashboardList(pageTitle, Request.QueryString["type"]);
        }

        protected void grdTaskList_OnItemCommand(object source, Telerik.Web.UI.GridCommandEventArgs e)
        {
            Telerik.Web.UI.GridDataItem dataItem = e.Item as Telerik.Web.UI.GridDataItem;
            if (dataItem != null)
            {
                // Assumes the grid declares "Id" as a data key holding an Int64; any other key
                // setup makes this cast throw.
                Int64 aid = (Int64)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];

                switch (e.CommandName)
                {
                    case "Delete":
                        break;

                    case "Select":

                        // The detail page can return to the same filtered list, or to the home
                        // page when no type was given.
                        if (!String.IsNullOrEmpty(Request.QueryString["type"]))
                        {
                            Session["ActivityBackLink"] = null;
                            Session["ActivityBackLink"] = "/Pages/Dashboard/Activities.aspx?type=" + Request.QueryString["type"];
                        }
                        else
                        {
                            Session["ActivityBackLink"] = null;
                            Session["ActivityBackLink"] = "/Default.aspx";
                        }


                        // Passing false and calling CompleteRequest ends the request without the
                        // thread abort that Response.Redirect(url) would raise.
                        Response.Redirect(String.Format(this.getVirtualPath() + "/Pages/Activity.aspx?fromDashboard=true&aid={0}", aid), false);
                        Context.ApplicationInstance.CompleteRequest();

                        break;
                }
            }
        }

        protected void grdList_OnNeedDataSource(Object source, Telerik.Web.UI.GridNeedDataSourceEventArgs e)
        {
            // Without a user the grid gets no data source.
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }

            List<Activity> tm = null;
            List<Activity> pm = null;
            List<Activity> pa = null;
            List<Activity> fa = null;

            tm = _repo.GetAllActiveNonArchivedByUserId(LoggedUser.Id)
       .Where(t => !t.IsMilestone).ToList();

            // With no current project, the project-based filters below always yield empty lists.
            pm = currentProject != null ? _repo.GetAllActiveByProjectId(currentProject.Id, false) : new List<Activity>();

            pa = currentProject != null ? _repo.GetAllActiveByProjectId(currentProject.Id, false) : new List<Activity>();
            fa = _repo.GetAllActiveNonArchivedByUserId(LoggedUser.Id)
              .Where(t => !t.IsMilestone).ToList();

            // A missing or unrecognised type leaves tm as the user's unfiltered list.
            if (!String.IsNullOrEmpty(Request.QueryString["type"]))
            {
                switch (Request.QueryString["type"])
                {
                    case "notStarted":
                        // A null progress counts as not started, the same as 0.
                        tm = pa.Where(t => !t.Progress.HasValue || (t.Progress.HasValue && t.Progress.Value == 0)).ToList();
                        break;

                    case "started":
                        tm = pa.Where(t => t.Progress.HasValue && (t.Progress.Value > 0 && t.Progress.Value < 100)).ToList();
                        break;

                    case "finished":
                        tm = fa.Where(t => t.Progress.HasValue && t.IsClosed == true && !t.IsMilestone).ToList();
                        break;

                    case "today":
                        // All date checks use the server's local clock.
                        tm = tm.Where(t => t.EndDate.Date == DateTime.Now.Date && t.IsClosed != true).ToList();
                        break;

                    case "soon":
                        // Keeps open, non-milestone items due strictly after today and on or
                        // before the date taken from seven days ahead.
                        tm = tm.Where(t => t.EndDate.Date <= DateTime.Now.AddDays(7).GetFullDay().Date && (t.EndDate.Date > DateTime.Now.Date) && t.IsClosed != true && !t.IsMilestone).ToList();
                        break;

                    case "critical":
                        // Overdue means an end date before today that is still not closed.
                        tm = tm.Where(t => t.EndDate.Date < DateTime.Now.Date && t.IsClosed != true && !t.IsMilestone).ToList();
                        break;
                    case "high":
                        // The high, normal and low cases select PriorityId 1, 3 and 2 in that
                        // order, from the project list only.
                        tm = pm.Where(t =>  t.PriorityId.HasValue && t.PriorityId.Value == 1 && !t.IsMilestone).ToList();
                        break;
                    case "normal":
                        tm = pm.Where(t => t.PriorityId.HasValue && t.PriorityId.Value == 3 && !t.IsMilestone).ToList();
                        break;
                    case "low":
                        tm = pm.Where(t =>  t.PriorityId.HasValue && t.PriorityId.Value == 2 && !t.IsMilestone).ToList();
                        break;
                }
            }
            // Only the data source is assigned; the grid then binds the list itself.
            grdList.DataSource = tm;
        }
    }
}
