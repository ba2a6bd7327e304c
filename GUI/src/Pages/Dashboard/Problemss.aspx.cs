/*
 * Lists problems on the dashboard in one of two Telerik grids chosen by the query string: without
 * pd the user grid shows every problem of the logged user, optionally narrowed by type to a
 * due-date window or to closed problems; with pd the project grid shows the user's problems in the
 * current project for the priority named by type. Page_Load picks the visible grid and writes the
 * ProblemBackLink session value on every request. A row's Select command then overwrites that
 * value with this list's own URL before redirecting to the problem page with the row's id.
 */
namespace GUI.Pages.Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.UI;
    using Shared;
    using ProjectManagement.Model.EntityDataModel;
    using Repository;
    using Telerik.Web.UI;
    using Utilities.IO;
    using Utilities.Text;
    using ResourcesW = Resources.ProjectManagementUI;
    using Helpers;

    public partial class Problemss : BasePage
    {
        /// <summary>
        /// One repository instance per page object, shared by both data-source handlers.
        /// </summary>
        private ProblemRepository _repo = new ProblemRepository();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, so on every request the back link is reset to the project
            // dashboard, or to the home page when no project is selected; the Select handlers run
            // later in the page cycle and replace it.
            if (currentProject != null)
            {
                Session["ProblemBackLink"] = null;
                Session["ProblemBackLink"] = "/Pages/ProjectDashboard.aspx?pid=" + currentProject.Id;
            }
            else
            {
                Session["ProblemBackLink"] = null;
                Session["ProblemBackLink"] = "/Default.aspx";
            }

            // Title and grid visibility are set only on the first load and are carried by the
            // page's view state afterwards.
            if (Page.IsPostBack == false)
            {
                if (string.IsNullOrEmpty(Request.QueryString["type"]) == false)
                {
                    GuiHelpers.SetPageTitleToProjectDashboardList(pageTitle, Request.QueryString["type"]);
                }
                // Any non-empty pd value switches to the project grid; the value itself is only
                // copied into back links.
                if (string.IsNullOrEmpty(Request.QueryString["pd"]) == false)
                {
                    grdList_User.Visible = false;
                    grdList_Project.Visible = true;
                }
                else
                {
                    grdList_User.Visible = true;
                    grdList_Project.Visible = false;

                }
            }
        }

        protected void grdList_User_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var item = e.Item as GridDataItem;
            if (item != null)
            {
                // Each row in this grid is a ProblemUser, so the key Problem.Id reads the id of
                // its nested problem; despite its name, projectId holds that problem id.
                var projectId = (long)(item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Problem.Id"];
                if (e.CommandName == "Select")
                {

                    // The back link rebuilds this list's URL from type and pd so the same filtered
                    // view can be reopened; without type it falls back to the home page.
                    if (string.IsNullOrEmpty(Request.QueryString["type"]) == false)
                    {
                        if (string.IsNullOrEmpty(Request.QueryString["pd"]) == false)
                        {

                            Session["ProblemBackLink"] = null;
                            Session["ProblemBackLink"] = "/Pages/Dashboard/Problemss.aspx?type=" + Request.QueryString["type"]+ "&pd=" + Request.QueryString["pd"];
                        }
                        else
                        {
                            Session["ProblemBackLink"] = null;
                            Session["ProblemBackLink"] = "/Pages/Dashboard/Problemss.aspx?type=" + Request.QueryString["type"];
                        }
                    }
                    else
                    {
                        Session["ProblemBackLink"] = null;
                        Session["ProblemBackLink"] = "/Default.aspx";
                    }


                    // Passing false keeps Response.Redirect from ending the thread with an
                    // exception; CompleteRequest then skips the remaining pipeline events, though
                    // the rest of this page's lifecycle still runs.
                    Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectProblem.aspx?fromDashboard=true&problemId={0}", projectId), false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        protected void grdList_Project_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var item = e.Item as GridDataItem;
            if (item != null)
            {
                // Rows in this grid are Problem entities bound directly, so the key is Id rather
                // than Problem.Id.
                var projectId = (long)(item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                if (e.CommandName == "Select")
                {

                    if (string.IsNullOrEmpty(Request.QueryString["type"]) == false)
                    {


                        if (string.IsNullOrEmpty(Request.QueryString["pd"]) == false)
                        {
                            Session["ProblemBackLink"] = null;
                            Session["ProblemBackLink"] = "/Pages/Dashboard/Problemss.aspx?type=" + Request.QueryString["type"] + "&pd=" + Request.QueryString["pd"];

                        }
                        else
                        {
                            Session["ProblemBackLink"] = null;
                            Session["ProblemBackLink"] = "/Pages/Dashboard/Problemss.aspx?type=" + Request.QueryString["type"];
                        }
                    }
                    else
                    {
                        Session["ProblemBackLink"] = null;
                        Session["ProblemBackLink"] = "/Default.aspx";
                    }

                    Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectProblem.aspx?fromDashboard=true&problemId={0}", projectId), false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        /// <summary>
        /// Raised by the grid whenever it needs rows; the full list of the user's problems is
        /// loaded once, then filtered in memory by type.
        /// </summary>
        protected void grdList_User_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            if (LoggedUser == null)
            {
                RedirectToErrorPage("Korisnik nije ulogovan.");
                return;
            }
          

            List<ProblemUser> Problem = null;

            Problem = _repo.GetAllProblemsByUserId(LoggedUser.Id);
            // A missing or unrecognised type leaves the list unfiltered, with closed problems
            // still in it.
            if (string.IsNullOrEmpty(Request.QueryString["type"]) == false)
            {
                switch (Request.QueryString["type"])
                {
                    case "today":
                        {
                            // Rows without a ResolveUntil date are skipped by these date filters.
                            Problem = Problem.Where(t => t.Problem.ResolveUntil != null && ((DateTime)t.Problem.ResolveUntil).Date == DateTime.Now.Date && t.Problem.IsClosed == false).ToList();
                            break;
                        }
                    // Soon covers open problems due after today up to the value Date.GetFullDay
                    // gives for seven days ahead; a problem due today is left to the today filter
                    // because the lower bound is strictly after today.
                    case "soon":
                        {
                            Problem = Problem.Where(t => t.Problem.ResolveUntil != null && ((DateTime)t.Problem.ResolveUntil).Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && ((DateTime)t.Problem.ResolveUntil).Date > DateTime.Now.Date && t.Problem.IsClosed == false).ToList();
                            break;
                        }

                    case "critical":
                        {
                            Problem = Problem.Where(t => t.Problem.ResolveUntil != null && ((DateTime)t.Problem.ResolveUntil).Date < DateTime.Now.Date && t.Problem.IsClosed == false).ToList();
                            break;
                        }
                    // Finished ignores dates entirely, so closed problems without a due date are
                    // included.
                    case "finished":
                        {
                            Problem = Problem.Where(t => t.Problem.IsClosed == true).ToList();
                            break;
                        }
                }
            }

            grdList_User.DataSource = Problem;
        }
        /// <summary>
        /// Fills the project grid only when both pd and type are present and a project is selected;
        /// otherwise the grid is given a null data source.
        /// </summary>
        protected void grdList_Project_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }
            List<Problem> projectActivities = null;
            if (string.IsNullOrEmpty(Request.QueryString["pd"]) == false && string.IsNullOrEmpty(Request.QueryString["type"]) == false)
            {
                // The type names map to fixed priority ids: high to 1, low to 2, normal to 3; any
                // other type leaves 0, which is still passed to the repository.
                int priorityId = 0;
                switch (Request.QueryString["type"])
                {
                    case "high":
                        {
                            priorityId = 1;
                            break;
                        }
                    case "normal":
                        {
                            priorityId = 3;
                            break;
                        }
                    case "low":
                        {
                            priorityId = 2;
                            break;
                        }

                }

                // currentProject is checked for null here, as in Page_Load.
                if (currentProject != null)
                {
                    projectActivities = _repo.GetAllProblemsByUserIdProjectAndPriority(LoggedUser.Id, currentProject.Id, priorityId);
                }
            }


            grdList_Project.DataSource = projectActivities;
        }
    }
}
