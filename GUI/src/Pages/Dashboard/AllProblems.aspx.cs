/*
 * Lists problems for the dashboard in one of two Telerik grids, chosen on the first load by
 * whether the pd query value is present. Each grid's NeedDataSource handler loads problems from
 * ProblemRepository and narrows them by the type query value. Each ItemCommand handler turns a
 * Select click into a redirect to the problem page. Page_Load resets the ProblemBackLink session
 * entry on every request, and a Select click then overwrites it with this list's URL before
 * redirecting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using Utilities.Text;
using String = System.String;

namespace GUI.Pages.Dashboard
{
    public partial class AllProblems : Shared.BasePage
    {
        /// <summary>
        /// One repository per page object; ASP.NET builds a new page object for each request, so
        /// this instance lives only for that request.
        /// </summary>
        ProblemRepository _repo = new ProblemRepository();

        protected void Page_Load(object sender, EventArgs e)
        {
            Session["ProblemBackLink"] = null;
            // This runs on every request, postbacks included. Page_Load runs before grid command
            // events, so a Select click in the same postback still replaces this value.
            Session["ProblemBackLink"] = "/Pages/Dojo.aspx";

            if (!Page.IsPostBack)
            {
                // Here the type value only picks the title text; the same value drives the
                // filtering in the data source handlers.
                if (!String.IsNullOrEmpty(Request.QueryString["type"]))
                {
                    GUI.Helpers.GuiHelpers.SetPageTitleToDashboardList(pageTitle, Request.QueryString["type"]);
                }
                // Only whether pd is present matters, not its value. Visibility is set on the
                // first load only and kept across postbacks by view state.
                if (!string.IsNullOrEmpty(Request.QueryString["pd"]))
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
            // Only data rows carry a key; header, footer and other items fail this cast and are
            // ignored.
            var dataItem = e.Item as GridDataItem;
            if (dataItem != null)
            {
                // Reads the row's Id key. The grid's data key names must include Id and the stored
                // value must be a boxed long, or this cast throws.
                long id = (long)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                switch (e.CommandName)
                {
                    case "Select":
                        // Puts the current type in the back link so the user returns to the same
                        // filtered list; with no type it falls back to the today list.
                        if (!String.IsNullOrEmpty(Request.QueryString["type"]))
                        {
                            Session["ProblemBackLink"] = null;
                            Session["ProblemBackLink"] = "/Pages/Dashboard/AllProblems.aspx?type=" + Request.QueryString["type"];
                        }
                        else
                        {
                            Session["ProblemBackLink"] = null;
                            Session["ProblemBackLink"] = "/Pages/Dashboard/AllProblems.aspx?type=today";
                        }
                        // Redirecting with false and then calling CompleteRequest ends the request
                        // without the thread abort that a plain redirect would raise.
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectProblem.aspx?fromDashboard=true&problemId={0}", id), false);
                        Context.ApplicationInstance.CompleteRequest();
                        break;
                }
            }
        }

        /// <summary>
        /// Follows the same flow as the user grid handler; both set the same back link and open the
        /// same problem page.
        /// </summary>
        protected void grdList_Project_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var dataItem = e.Item as GridDataItem;
            if (dataItem != null)
            {
                long id = (long)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                switch (e.CommandName)
                {
                    case "Select":
                        if (!String.IsNullOrEmpty(Request.QueryString["type"]))
                        {
                            Session["ProblemBackLink"] = null;
                            Session["ProblemBackLink"] = "/Pages/Dashboard/AllProblems.aspx?type=" + Request.QueryString["type"];
                        }
                        else
                        {
                            Session["ProblemBackLink"] = null;
                            Session["ProblemBackLink"] = "/Pages/Dashboard/AllProblems.aspx?type=today";
                        }
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectProblem.aspx?fromDashboard=true&problemId={0}", id), false);
                        Context.ApplicationInstance.CompleteRequest();
                        break;
                }
            }
        }

        protected void grdList_User_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Without a logged user the error page is shown, and the grid is given no data source.
            if (LoggedUser == null)
            {
                RedirectToErrorPage("Korisnik nije ulogovan.");
                return;
            }

            // Filtering runs in memory over every active problem. The deadline filters leave out
            // problems that have no deadline.
            List<Problem> ret = null;
            // Loaded without any user id, unlike the project grid's data.
            ret = _repo.GetAllActiveProblems();
            if (!String.IsNullOrEmpty(Request.QueryString["type"]))
            {
                switch (Request.QueryString["type"])
                {
                    case "today":
                        // Only the date parts are compared. For example, with today D, an open
                        // problem due at 15:00 on D matches, and a closed problem due on D does
                        // not.
                        ret = ret.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date == DateTime.Now.Date && t.IsClosed == false).ToList();
                        break;

                    case "soon":
                        // Keeps deadlines after today, up to the bound GetFullDay gives for seven
                        // days ahead. A deadline today is left to the today case. The upcoming
                        // case uses this same test, just as late uses the critical test.
                        ret = ret.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.ResolveUntil.Value.Date > DateTime.Now.Date && t.IsClosed == false).ToList();
                        break;

                    case "critical":
                        ret = ret.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date < DateTime.Now.Date && t.IsClosed == false).ToList();
                        break;

                    case "upcoming":
                        ret = ret.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.ResolveUntil.Value.Date > DateTime.Now.Date && t.IsClosed == false).ToList();
                        break;

                    case "late":
                        ret = ret.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date < DateTime.Now.Date && t.IsClosed == false).ToList();
                        break;

                    case "finished":
                        // Finished ignores deadlines, so closed problems without one are listed
                        // too.
                        ret = ret.Where(t => t.IsClosed == true).ToList();
                        break;

                    // Any other type shows every active problem, unfiltered.
                    default:
                        break;
                }
            }
            grdList_User.DataSource = ret;
        }

        protected void grdList_Project_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }

            List<Problem> ret = null;
            // The project grid gets data only when both pd and type are present and currentProject
            // is set. Otherwise ret stays null and the grid is bound to null.
            if (!string.IsNullOrEmpty(Request.QueryString["pd"]) && !String.IsNullOrEmpty(Request.QueryString["type"]))
            {
                // An unrecognised type leaves priority at 0, and that value is passed on to the
                // repository as is.
                int priority = 0;
                switch (Request.QueryString["type"])
                {
                    case "high":
                        priority = (int)Enumerators.Priority.High;
                        break;

                    case "normal":
                        priority = (int)Enumerators.Priority.Normal;
                        break;

                    case "low":
                        priority = (int)Enumerators.Priority.Low;
                        break;
                }
                if (currentProject != null)
                {
                    // Filtering by user, project and priority is left to the repository.
                    ret = _repo.GetAllProblemsByUserIdProjectAndPriority(LoggedUser.Id, currentProject.Id, priority);
                }
                
            }
            
            grdList_Project.DataSource = ret;
        }
        
    }
}
