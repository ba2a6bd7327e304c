/*
 * Lists milestone activities in a Telerik grid by the "type" query-string value and sends a
 * selected row to the activity page. It shares the ActivityBackLink session value with the
 * activity list page. Page_Load resets that value to the dashboard on every request, and a Select
 * command, handled after Page_Load, replaces it before redirecting. grdList_OnNeedDataSource
 * filters the active activities by type, and each case also requires IsMilestone.
 */
using System;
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
    public partial class AllMilestones : BasePage
    {
        private ActivityRepository _repo = new ActivityRepository();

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
                // The row's Id key must be a boxed long or the cast throws.
                var taskId = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                if (e.CommandName != "Delete")
                {
                    if (e.CommandName == "Select")
                    {
                        // With a type the back link returns to this list; without one it goes to
                        // /Default.aspx.
                        if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                        {
                            Session["ActivityBackLink"] = null;
                            Session["ActivityBackLink"] = "/Pages/Dashboard/AllMilestones.aspx?type=" + Request.QueryString["type"];
                        }
                        else
                        {
                            Session["ActivityBackLink"] = null;
                            Session["ActivityBackLink"] = "/Default.aspx";
                        }

                        // Passing false avoids ending the thread; CompleteRequest then skips the
                        // remaining pipeline stages.
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/Activity.aspx?fromDashboard=true&aid={0}", taskId), false);
                        Context.ApplicationInstance.CompleteRequest();
                    }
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
            // With no type or an unmatched one, this result is bound as GetAllActive returns it
            // and is not narrowed to milestones.
            var result = _repo.GetAllActive();

            if (!string.IsNullOrEmpty(Request.QueryString["type"]))
            {
                switch (Request.QueryString["type"])
                {
                    case "today":
                        // Open milestones whose end date falls on today's calendar date in server
                        // local time.
                        result = result.Where(t => t.EndDate.Date == DateTime.Now.Date && !t.IsClosed && t.IsMilestone).ToList();
                        break;
                    case "soon":
                        // End date after today and up to Date.GetFullDay of seven days ahead;
                        // "upcoming" uses the same test.
                        result = result.Where(t => t.EndDate.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) &&
                                                    t.EndDate.Date > DateTime.Now.Date && !t.IsClosed && t.IsMilestone).ToList();
                        break;
                    case "critical":
                        // Open milestones past their end date, for example due yesterday; "late"
                        // is identical.
                        result = result.Where(t => t.EndDate.Date < DateTime.Now.Date && !t.IsClosed && t.IsMilestone).ToList();
                        break;
                    case "finished":
                        result = result.Where(t => t.IsClosed && t.IsMilestone).ToList();
                        break;
                    case "all":
                        // Open milestones in ascending PriorityId order; this is the only case
                        // that sorts.
                        result = result.Where(t => !t.IsClosed && t.IsMilestone).OrderBy(t => t.PriorityId).ToList();
                        break;
                    case "upcoming":
                        result = result.Where(t => t.EndDate.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) &&
                                                    t.EndDate.Date > DateTime.Now.Date && !t.IsClosed && t.IsMilestone).ToList();
                        break;
                    case "late":
                        result = result.Where(t => t.EndDate.Date < DateTime.Now.Date && !t.IsClosed && t.IsMilestone).ToList();
                        break;
                }
            }

            grdList.DataSource = result;
        }
    }
}
