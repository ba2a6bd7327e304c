/*
 * Lists active activities that are not milestones in a Telerik grid, narrowed by the "type"
 * query-string value, and sends a selected row to the activity detail page. Page_Load resets the
 * session back link to the dashboard on every request and sets the title on the first load.
 * Because ASP.NET runs Page_Load before postback event handlers, grdTaskList_OnItemCommand can
 * then replace that link with this list's own address before redirecting. grdList_OnNeedDataSource
 * loads the records, applies the filter chosen by type and binds the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GUI.Helpers;
using GUI.Shared;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using Telerik.Web.UI;
using Utilities.Text;

namespace GUI.Pages.Dashboard
{
    public partial class AllActivities : BasePage
    {
        private ActivityRepository _repo = new ActivityRepository();

        /// <summary>
        /// Runs on postbacks too, so the back link returns to the dashboard unless a later Select
        /// command replaces it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Session["ActivityBackLink"] = null;
            Session["ActivityBackLink"] = "/Pages/Dojo.aspx";
            if (!Page.IsPostBack)
                if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                    GuiHelpers.SetPageTitleToDashboardList(pageTitle, Request.QueryString["type"]);
        }

        protected void grdTaskList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var item = e.Item as GridDataItem;

            if (item != null)
            {
                // The row is found by the clicked item's index, and its Id key must be a boxed
                // long or the cast throws.
                var taskId = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                if (e.CommandName != "Delete")
                {
                    if (e.CommandName == "Select")
                    {
                        // Keeps the current type in the back link so the user returns to the same
                        // list; with no type the link points to the "today" list.
                        if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                        {
                            Session["ActivityBackLink"] = null;
                            Session["ActivityBackLink"] = "/Pages/Dashboard/AllActivities.aspx?type=" + Request.QueryString["type"];
                        }
                        else
                        {
                            Session["ActivityBackLink"] = null;
                            Session["ActivityBackLink"] = "/Pages/Dashboard/AllActivities.aspx?type=today";
                        }


                        // Passing false keeps Redirect from ending the thread; CompleteRequest
                        // then skips the rest of the pipeline so the redirect response goes out.
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/Activity.aspx?fromDashboard=true&aid={0}", taskId), false);
                        Context.ApplicationInstance.CompleteRequest();
                    }
                }
            }
        }
        protected void grdList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Without a logged-in user the grid's data source is left unset after the redirect.
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }
            // Default result: with no type, or a type no case matches, the grid shows every active
            // non-milestone activity. The three lists below are loaded the same way, and each case
            // filters one of them.
            List<Activity> result = _repo.GetAllActive().Where(t => !t.IsMilestone).ToList();

            List<Activity> listCritical = _repo.GetAllActive().Where(t => !t.IsMilestone).ToList();
            List<Activity> listFinished = _repo.GetAllActive().Where(t => !t.IsMilestone).ToList();
            List<Activity> listHigh = _repo.GetAllActive().Where(t => !t.IsMilestone).ToList();

            if (!string.IsNullOrEmpty(Request.QueryString["type"]))
            {
                switch (Request.QueryString["type"])
                {
                    case "notStarted":
                        // A null Progress counts as not started: Progress null or 0 matches here,
                        // 50 matches "started", and 100 matches neither.
                        result = listFinished.Where(t => (t.Progress == null) || (t.Progress != null && t.Progress == 0)).ToList();
                        break;
                    case "started":
                        result = listFinished.Where(t => t.Progress != null && t.Progress > 0 && t.Progress < 100).ToList();
                        break;
                    case "finished":
                        // Closed activities count as finished whatever their Progress, as long as
                        // it is set.
                        result = listHigh.Where(t => t.Progress != null && t.IsClosed && !t.IsMilestone).ToList();
                        break;
                    case "today":
                        // Compares calendar dates in server local time, so an activity ending at
                        // 17:00 today matches at any hour; closed ones drop out.
                        result = result.Where(t => t.EndDate.Date == DateTime.Now.Date && !t.IsClosed).ToList();
                        break;
                    case "soon":
                        // Takes end dates after today and up to Date.GetFullDay of seven days
                        // ahead; "upcoming" applies the same test.
                        result = result.Where(t => t.EndDate.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) &&
                                                    t.EndDate.Date > DateTime.Now.Date && !t.IsClosed && !t.IsMilestone).ToList();
                        break;
                    case "critical":
                        // Open activities whose end date is before today, for example yesterday;
                        // "late" uses the same test.
                        result = result.Where(t => t.EndDate.Date < DateTime.Now.Date && !t.IsClosed && !t.IsMilestone).ToList();
                        break;
                    case "high":
                        // Compares PriorityId with the Enumerators.Priority value cast to long;
                        // rows with a null PriorityId never match any priority case.
                        result = listCritical.Where(t => t.PriorityId != null && t.PriorityId == (long)Enumerators.Priority.High && !t.IsMilestone).ToList();
                        break;
                    case "normal":
                        result = listCritical.Where(t => t.PriorityId != null && t.PriorityId == (long)Enumerators.Priority.Normal && !t.IsMilestone).ToList();
                        break;
                    case "low":
                        result = listCritical.Where(t => t.PriorityId != null && t.PriorityId == (long)Enumerators.Priority.Low && !t.IsMilestone).ToList();
                        break;
                    case "upcoming":
                        result = result.Where(t => t.EndDate.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) &&
                                                    t.EndDate.Date > DateTime.Now.Date && !t.IsClosed && !t.IsMilestone).ToList();
                        break;
                    case "late":
                        result = result.Where(t => t.EndDate.Date < DateTime.Now.Date && !t.IsClosed && !t.IsMilestone).ToList();
                        break;
                }
            }

            grdList.DataSource = result;
        }
    }
}
