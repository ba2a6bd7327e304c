/*
 * Lists the current project's active risks in a Telerik grid, optionally narrowed by the "type"
 * query value, and opens a selected risk on ProjectRisk.aspx. Page_Load records a return address
 * in the session key RiskBackLink and sets the title. The grid's NeedDataSource handler loads and
 * filters the risks. The item command handler replaces RiskBackLink with a link back to this list
 * before redirecting. Postback events run after Page_Load, so the handler's value is the one left
 * in the session.
 */
using Repository;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Utilities.Text;
using GUI.Helpers;
using System.Web.UI.WebControls;
using GUI.Shared;

namespace GUI.Pages.Dashboard
{
    public class ProjectRisks : BasePage
    {
        protected Literal Literal1;
        protected HtmlGenericControl pageTitle;
        protected HtmlButton btnBack;
        protected Literal Literal3;
        protected RadAjaxPanel RadAjaxPanel2;
        protected RadGrid grdList;
        protected RadAjaxLoadingPanel RadAjaxLoadingPanel2;
        protected Literal Literal2;
        /// <summary>
        /// One repository instance per page object, used only by the data source handler.
        /// </summary>
        private RiskRepository _repo = new RiskRepository();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The back address depends on where the list was opened from. The fromDashboard query
            // value picks the project dashboard, and its absence picks the project overview. With
            // no current project it falls back to the root page.
            if (currentProject != null)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["fromDashboard"]))
                {
                    Session["RiskBackLink"] = null;
                    Session["RiskBackLink"] = "/Pages/ProjectDashboard.aspx?pid=" + currentProject.Id.ToString();
                }
                else
                {
                    Session["RiskBackLink"] = null;
                    Session["RiskBackLink"] = "/Pages/ProjectOverview.aspx?pid=" + currentProject.Id.ToString();
                }
            }
            else
            {
                Session["RiskBackLink"] = null;
                Session["RiskBackLink"] = "/Default.aspx";
            }

            // The title is set only on the first request, not on postbacks.
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                {
                    GuiHelpers.SetPageTitleToDashboardList(pageTitle, Request.QueryString["type"]);
                }
            }
        }

        protected void grdTaskList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.Item is GridDataItem dataItem)
            {
                // The key is read from DataKeyValues by row index, so the grid must declare Id as
                // a data key holding a long; any other boxed type makes this unboxing cast throw.
                long riskId = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                if (e.CommandName == "Select")
                {
                    // Without a type, the back link points at the problems list for today rather
                    // than at this page.
                    if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                    {
                        Session["RiskBackLink"] = null;
                        Session["RiskBackLink"] = "/Pages/Dashboard/ProjectRisks.aspx?type=" + Request.QueryString["type"];
                    }
                    else
                    {
                        Session["RiskBackLink"] = null;
                        Session["RiskBackLink"] = "/Pages/Dashboard/ProjectProblems.aspx?type=today";
                    }
                    // Passing false keeps Redirect from aborting the thread, and CompleteRequest
                    // then skips the rest of the pipeline so the response ends with the redirect.
                    Response.Redirect($"{getVirtualPath()}/Pages/ProjectRisk.aspx?fromDashboard=true&riskId={riskId}", false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        #region Events
        protected void grdList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Both guards redirect and return before the repository is touched, so the grid gets
            // no data source on those paths.
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }

            // A missing project or a non-positive Id is logged as an exception before the
            // redirect.
            if (currentProject == null || currentProject.Id <= 0)
            {
                Utilities.IO.Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                return;
            }

            var risks = _repo.GetAllActiveByProjectId(currentProject.Id);

            // With no type, every active risk is listed in repository order. An unknown type value
            // matches no case and also leaves the list as loaded.
            if (!string.IsNullOrEmpty(Request.QueryString["type"]))
            {
                switch (Request.QueryString["type"])
                {
                    case "today":
                        // Compares calendar dates only. If today is the 10th, an open risk due on
                        // the 10th at 18:00 is kept and one due on the 11th is not.
                        risks = risks.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date == DateTime.Now.Date && !t.IsClosed).ToList();
                        break;
                    case "soon":
                        // The lower bound is strict, so a risk due today belongs to today and not
                        // here. The upper bound is the value Date.GetFullDay gives for seven days
                        // ahead. The upcoming case uses the same condition.
                        risks = risks.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.ResolveUntil.Value.Date > DateTime.Now.Date && !t.IsClosed).ToList();
                        break;
                    case "critical":
                        // Unlike late, this keeps closed risks whose date has passed.
                        risks = risks.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date < DateTime.Now.Date).ToList();
                        break;
                    case "finished":
                        risks = risks.Where(t => t.IsClosed).ToList();
                        break;
                    case "all":
                        // Only open risks, ordered by Influence ascending.
                        risks = risks.Where(t => !t.IsClosed).OrderBy(t => t.Influence).ToList();
                        break;
                    case "upcoming":
                        risks = risks.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.ResolveUntil.Value.Date > DateTime.Now.Date && !t.IsClosed).ToList();
                        break;
                    case "late":
                        risks = risks.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date < DateTime.Now.Date && !t.IsClosed).ToList();
                        break;
                }
            }

            // Setting DataSource inside NeedDataSource lets the grid bind itself without a
            // DataBind call.
            grdList.DataSource = risks;
        }
        #endregion
    }
}
