/*
 * Shows active alterations in a Telerik grid, narrowed by the "type" query-string value, and opens
 * a selected row on the project alteration page. Page_Load resets the session back link to the
 * dashboard on every request. A Select command is handled after Page_Load, so it can replace that
 * link with this list's address before redirecting. grdList_OnNeedDataSource loads all active
 * alterations once and filters that single list by type.
 */
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Web.UI;
using Utilities.Text;

namespace GUI.Pages.Dashboard
{
    public partial class AllAlterations : BasePage
    {
        private AlterationRepository _repo = new AlterationRepository();

        protected void Page_Load(object sender, EventArgs e)
        {
            Session["AlterationBackLink"] = null;
            Session["AlterationBackLink"] = "/Pages/Dojo.aspx";
            if (!Page.IsPostBack)
                if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                    GuiHelpers.SetPageTitleToDashboardList(pageTitle, Request.QueryString["type"]);
        }

        protected void grdTaskList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var item = e.Item as GridDataItem;
            if (item != null)
            {
                // The Id data key is cast to long, so it must be stored as a long.
                var alterationId = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                if (e.CommandName != "Delete")
                {
                    if (e.CommandName == "Select")
                    {
                        // Without a type the back link falls back to the "today" list.
                        if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                        {
                            Session["AlterationBackLink"] = null;
                            Session["AlterationBackLink"] = "/Pages/Dashboard/AllAlterations.aspx?type=" + Request.QueryString["type"];
                        }
                        else
                        {
                            Session["AlterationBackLink"] = null;
                            Session["AlterationBackLink"] = "/Pages/Dashboard/AllAlterations.aspx?type=today";
                        }

                        // Redirects without ending the thread, then skips the remaining pipeline
                        // stages.
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectAlteration.aspx?fromDashboard=true&alterationId={0}", alterationId), false);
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
            // Starts as null, but the full list replaces it below, so a missing or unmatched type
            // binds every active alteration.
            List<Alteration> result = null;

            List<Alteration> allAlterations = _repo.GetAllActiveAlterations();
            result = allAlterations;

            if (!string.IsNullOrEmpty(Request.QueryString["type"]))
            {
                switch (Request.QueryString["type"])
                {
                    case "today":
                        // Alterations with no ResolveUntil never match the date-based cases. Here
                        // the due date's calendar day must equal today's in server local time.
                        result = allAlterations.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date == DateTime.Now.Date && !t.IsClosed
                                                            && !t.IsClosed).ToList();
                        break;
                    case "soon":
                        // Due after today and up to Date.GetFullDay of seven days ahead;
                        // "upcoming" repeats this test.
                        result = allAlterations.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) &&
                                                           t.ResolveUntil.Value.Date > DateTime.Now.Date && !t.IsClosed).ToList();
                        break;
                    case "critical":
                        // Open and due before today, for example due yesterday; "late" is the same
                        // filter.
                        result = allAlterations.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date < DateTime.Now.Date && !t.IsClosed).ToList();
                        break;
                    case "finished":
                        // Every closed alteration, whatever its due date.
                        result = allAlterations.Where(t => t.IsClosed).ToList();
                        break;
                    case "all":
                        // Only this case sorts: open alterations in ascending Priority order.
                        result = allAlterations.Where(t => !t.IsClosed).OrderBy(t => t.Priority).ToList();
                        break;
                    case "upcoming":
                        result = allAlterations.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) &&
                                                           t.ResolveUntil.Value.Date > DateTime.Now.Date && !t.IsClosed).ToList();
                        break;
                    case "late":
                        result = allAlterations.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date < DateTime.Now.Date && !t.IsClosed).ToList();
                        break;
                }
            }

            grdList.DataSource = result;
        }
    }
}
