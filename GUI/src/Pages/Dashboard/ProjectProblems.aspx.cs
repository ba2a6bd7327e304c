/*
 * Lists the current project's problems and opens the problem detail page for a selected row. The
 * "pd" query value chooses the back link stored in session: the project dashboard when "pd" is
 * present, the overview otherwise. On the first load, "pd" also hides the user grid. The user
 * grid's data handler filters rows by the "type" query value. Its Select command replaces the back
 * link with this list's URL before redirecting. The project grid's Select redirects without
 * touching the back link, so the session keeps the value Page_Load set on that same postback.
 */
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Web.UI;
using Utilities;
using Utilities.IO;
using Utilities.Text;

namespace GUI.Pages.Dashboard
{
    public partial class ProjectProblems : BasePage
    {

        ProblemRepository _repo = new ProblemRepository();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included. Any back link set by an earlier Select is
            // overwritten here before the row commands run.
            if (currentProject != null)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pd"]))
                {
                    Session["ProblemBackLink"] = null;
                    Session["ProblemBackLink"] = "/Pages/ProjectDashboard.aspx?pid=" + currentProject.Id.ToString();
                }
                else
                {
                    Session["ProblemBackLink"] = null;
                    Session["ProblemBackLink"] = "/Pages/ProjectOverview.aspx?pid=" + currentProject.Id.ToString();
                }

            }
            else
            {
                Session["ProblemBackLink"] = null;
                Session["ProblemBackLink"] = "/Default.aspx";
            }

            // Title and grid visibility are set only on the first load. Visible is a control
            // property that Web Forms keeps in view state, so the choice carries across postbacks.
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                    GuiHelpers.SetPageTitleToDashboardList(pageTitle, Request.QueryString["type"]);

                // Opening the page with "pd" hides the user grid.
                if ((!string.IsNullOrEmpty(Request.QueryString["pd"])))
                {
                    grdList_User.Visible = false;
                }
                else
                {
                    grdList_User.Visible = true;
                }

            }

        }

        protected void grdList_User_OnItemCommand(object source, GridCommandEventArgs e)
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
                            Session["ProblemBackLink"] = null;
                            Session["ProblemBackLink"] = "/Pages/Dashboard/ProjectProblems.aspx?type=" + Request.QueryString["type"];
                        }
                        else
                        {
                            Session["ProblemBackLink"] = null;
                            Session["ProblemBackLink"] = "/Pages/Dashboard/ProjectProblems.aspx?type=today";
                        }

                        // Passing false keeps Redirect from aborting the thread. CompleteRequest
                        // then skips the remaining pipeline events.
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectProblem.aspx?fromDashboard=true&problemId={0}", id), false);
                        Context.ApplicationInstance.CompleteRequest();

                        break;

                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Handles row commands from the project grid. Unlike the user grid, Select leaves the back
        /// link that Page_Load chose from "pd".
        /// </summary>
        protected void grdList_Project_OnItemCommand(object source, GridCommandEventArgs e)
        {
            GridDataItem item = e.Item as GridDataItem;
            if (item != null)
            {
                long id = (long)(item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                switch (e.CommandName)
                {
                    case "Delete":
                        break;

                    case "Select":

                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectProblem.aspx?fromDashboard=true&problemId={0}", id), false);
                        Context.ApplicationInstance.CompleteRequest();

                        break;

                    default:
                        break;
                }
            }
        }

        protected void grdList_User_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            if (LoggedUser == null)
            {
                RedirectToErrorPage("Korisnik nije ulogovan.");
                return;
            }
            // A project Id of zero or less counts as no project selected.
            if ((currentProject == null) || (currentProject.Id <= 0))
            {
                Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                return;
            }
            List<ProjectManagement.Model.EntityDataModel.Problem> data = null;

            data = _repo.GetAllActiveByProjectId(currentProject.Id);


            // No "all" case exists here, so "all", like a missing or unknown type, binds the
            // active list unfiltered.
            if (!string.IsNullOrEmpty(Request.QueryString["type"]))
            {
                switch (Request.QueryString["type"])
                {
                    case "today":
                        // Problems with no deadline are excluded from every date-based view. With
                        // today the 10th, only open problems due on the 10th match.
                        data = data.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date == DateTime.Now.Date && !t.IsClosed).ToList();
                        break;

                    case "soon":
                        // The lower bound excludes today, keeping today's problems out of this
                        // view. The upper bound is compared against Date.GetFullDay of the moment
                        // seven days ahead.
                        data = data.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.ResolveUntil.Value.Date > DateTime.Now.Date && !t.IsClosed).ToList();
                        break;

                    case "critical":
                        // Open problems whose deadline date is strictly before today.
                        data = data.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date < DateTime.Now.Date && !t.IsClosed).ToList();
                        break;

                    case "finished":
                        // Closed problems regardless of deadline, including those with none.
                        data = data.Where(t => t.IsClosed).ToList();
                        break;

                    case "upcoming":
                        // Same predicate as "soon".
                        data = data.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.ResolveUntil.Value.Date > DateTime.Now.Date && !t.IsClosed).ToList();
                        break;

                    case "late":
                        // Same predicate as "critical".
                        data = data.Where(t => t.ResolveUntil != null && t.ResolveUntil.Value.Date < DateTime.Now.Date && !t.IsClosed).ToList();
                        break;

                    default:
                        break;
                }
            }

            // Only the user grid gets its source here; the grid binds it after this handler
            // returns.
            grdList_User.DataSource = data;
        }
    }
}
