/*
 * Lists the current project's alterations in a grid, filtered by the "type" query value, and opens
 * the alteration detail page for a selected row. Page_Load stores a back link in session on every
 * request. grdList_OnNeedDataSource loads and filters the rows whenever the grid asks for data.
 * grdTaskList_OnItemCommand replaces the back link with this list's own URL and then redirects. On
 * a postback, control events run after Page_Load, so after a Select the session holds the list
 * URL, not the project overview.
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
    public partial class ProjectAlterations : BasePage
    {
        AlterationRepository _repo = new AlterationRepository();
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on postbacks too, so every request first resets the back link to the
            // project overview, or to a fixed page when no project is selected.
            if (currentProject != null)
            {
                Session["AlterationBackLink"] = null;
                Session["AlterationBackLink"] = "/Pages/ProjectOverview.aspx?pid=" + currentProject.Id.ToString();
            }
            else
            {
                Session["AlterationBackLink"] = null;
                Session["AlterationBackLink"] = "/Deafult.aspx";
            }

            // The title is set only on the first load, and only when a type is given; otherwise
            // the markup's title stays.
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
                // The row's Id is read from the grid's data keys by item index; the unboxing cast
                // throws unless the key is stored as a long.
                long id = (long)(item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                switch (e.CommandName)
                {
                    case "Delete":
                        break;

                    case "Select":

                        // A list opened without a type links back to the "today" view.
                        if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                        {
                            Session["AlterationBackLink"] = null;
                            Session["AlterationBackLink"] = "/Pages/Dashboard/ProjectAlterations.aspx?type=" + Request.QueryString["type"];
                        }
                        else
                        {
                            Session["AlterationBackLink"] = null;
                            Session["AlterationBackLink"] = "/Pages/Dashboard/ProjectAlterations.aspx?type=today";
                        }


                        // Passing false keeps Redirect from aborting the thread.
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectAlteration.aspx?fromDashboard=true&alterationId={0}", id), false);
                        // Skips the remaining pipeline events, so the redirect response goes out
                        // without throwing.
                        Context.ApplicationInstance.CompleteRequest();
                        break;

                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Runs whenever the grid needs rows: on first bind, and again after paging, sorting or a
        /// rebind.
        /// </summary>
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

            var data = _repo.GetAllActiveByProjectId(currentProject.Id);

            // A missing or unknown type leaves the full active list unfiltered.
            if (!string.IsNullOrEmpty(Request.QueryString["type"]))
            {
                switch (Request.QueryString["type"])
                {
                    case "today":
                        // Alterations with no deadline drop out of every date-based view. For
                        // example, if today is the 10th, only open items due on the 10th remain.
                        data = data.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date == DateTime.Now.Date && !t.IsClosed).ToList();
                        break;

                    case "soon":
                        // The lower bound excludes today, so items due today show only under
                        // "today". The upper bound is compared against Date.GetFullDay of the
                        // moment seven days ahead.
                        data = data.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.ResolveUntil.Value.Date > DateTime.Now.Date && !t.IsClosed).ToList();
                        break;

                    case "critical":
                        // Open items whose deadline date is strictly before today.
                        data = data.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date < DateTime.Now.Date && !t.IsClosed).ToList();
                        break;

                    case "finished":
                        // Closed items are kept whatever their deadline, including those with
                        // none.
                        data = data.Where(t => t.IsClosed).ToList();
                        break;

                    case "all":
                        // This is the only view that sorts: open items by ascending Priority.
                        data = data.Where(t => !t.IsClosed).OrderBy(t => t.Priority).ToList();
                        break;

                    case "late":
                        // Same predicate as "critical", so both views show the same rows.
                        data = data.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date < DateTime.Now.Date && !t.IsClosed).ToList();
                        break;

                    case "upcoming":
                        // Same predicate as "soon".
                        data = data.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.ResolveUntil.Value.Date > DateTime.Now.Date && !t.IsClosed).ToList();
                        break;

                    default:
                        break;
                }
            }
            // Only assigns the source; the grid binds it after this handler returns.
            grdList.DataSource = data;
        }
    }
}
