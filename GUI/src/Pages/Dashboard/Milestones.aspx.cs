/*
 * Lists the logged user's milestones for the dashboard in a Telerik grid, filtered by the type
 * query value, and opens the activity page when a row is selected. Data comes from
 * GetAllActiveNonArchivedByUserId, and each type filter picks out the milestones among those
 * activities. Page_Load resets the ActivityBackLink session entry on each request. A Select click
 * then stores this list's URL there before redirecting.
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
    public partial class Milestones : Shared.BasePage
    {
        private Repository.ActivityRepository _repo = new Repository.ActivityRepository();


        protected void Page_Load(object sender, EventArgs e)
        {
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
                // Reads the Id key as a boxed Int64 and passes it to the activity page as aid.
                Int64 aid = (Int64)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];

                switch (e.CommandName)
                {
                    case "Delete":
                        break;

                    case "Select":

                        if (!String.IsNullOrEmpty(Request.QueryString["type"]))
                        {
                            Session["ActivityBackLink"] = null;
                            Session["ActivityBackLink"] = "/Pages/Dashboard/Milestones.aspx?type=" + Request.QueryString["type"];
                        }
                        else
                        {
                            Session["ActivityBackLink"] = null;
                            Session["ActivityBackLink"] = "/Default.aspx";
                        }


                        // Redirecting with false and then calling CompleteRequest ends the request
                        // without a thread abort.
                        Response.Redirect(String.Format(this.getVirtualPath() + "/Pages/Activity.aspx?fromDashboard=true&aid={0}", aid), false);
                        Context.ApplicationInstance.CompleteRequest();

                        break;
                }
            }
        }

        protected void grdList_OnNeedDataSource(Object source, Telerik.Web.UI.GridNeedDataSourceEventArgs e)
        {
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }

            // With no type or an unrecognised one, the list is not narrowed, so activities that
            // are not milestones are shown as well.
            List<Activity> am = _repo.GetAllActiveNonArchivedByUserId(LoggedUser.Id);
            if (!String.IsNullOrEmpty(Request.QueryString["type"]))
            {
                switch (Request.QueryString["type"])
                {
                    case "today":
                        // EndDate is read without a null check and only its date part is compared.
                        // A row counts as open unless IsClosed is true.
                        am = am.Where(t => t.EndDate.Date == DateTime.Now.Date && t.IsClosed != true && t.IsMilestone).ToList();
                        break;

                    case "soon":
                        // Keeps end dates after today, up to the date part of GetFullDay seven
                        // days ahead; milestones ending today are left to the today case.
                        am = am.Where(t => t.EndDate.Date <= DateTime.Now.AddDays(7).GetFullDay().Date && (t.EndDate.Date > DateTime.Now.Date) && t.IsClosed != true && t.IsMilestone).ToList();
                        break;

                    case "critical":
                        // Critical covers open milestones whose end date is before today.
                        am = am.Where(t => t.EndDate.Date < DateTime.Now.Date && t.IsClosed != true && t.IsMilestone).ToList();
                        break;

                    case "finished":
                        am = am.Where(t => t.IsClosed == true && t.IsMilestone).ToList();
                        break;

                    case "all":
                        // The all case sorts open milestones ascending by PriorityId.
                        am = am.Where(t => t.IsClosed != true && t.IsMilestone).OrderBy(t => t.PriorityId).ToList();
                        break;
                }
            }
            grdList.DataSource = am;
        }
    }
}
