/*
 * Shows all active risks of the current project in a Telerik grid and opens a selected one on
 * ProjectRisk.aspx. Page_Load points RiskBackLink at the project dashboard, or at the root page
 * when no project is selected. When a row is selected, the item command handler runs after
 * Page_Load and replaces that value with a link back to this list, carrying over the type and pd
 * query values. Here type only changes the title and, for all, the sort order; it never filters
 * rows.
 */
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Utilities;
using GUI.Helpers;
using System.Web.UI.WebControls;
using GUI.Shared;

namespace GUI.Pages.Dashboard
{
    public class Riskss : BasePage
    {
        protected Literal Literal1;
        protected HtmlGenericControl pageTitle;
        protected HtmlButton btnBack;
        protected Literal Literal2;
        protected RadAjaxPanel RadAjaxPanel2;
        protected RadGrid grdList;
        protected RadAjaxLoadingPanel RadAjaxLoadingPanel2;
        protected Literal ltrPLeaseWait;
        private RiskRepository _repo = new RiskRepository();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (currentProject != null)
            {
                Session["RiskBackLink"] = null;
                Session["RiskBackLink"] = "/Pages/ProjectDashboard.aspx?pid=" + currentProject.Id.ToString();
            }
            else
            {
                Session["RiskBackLink"] = null;
                Session["RiskBackLink"] = "/Default.aspx";
            }

            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                {
                    GuiHelpers.SetPageTitleToProjectDashboardList(pageTitle, Request.QueryString["type"]);
                }
            }
        }

        protected void grdTaskList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.Item is GridDataItem dataItem)
            {
                // The grid must declare Id as a data key holding a long, or the unboxing cast
                // throws.
                long riskId = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                if (e.CommandName == "Select")
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                    {
                        // pd is appended only when present, so the back link restores both type
                        // and pd as this page received them.
                        if (!string.IsNullOrEmpty(Request.QueryString["pd"]))
                        {
                            Session["RiskBackLink"] = null;
                            Session["RiskBackLink"] = "/Pages/Dashboard/Riskss.aspx?type=" + Request.QueryString["type"] + "&pd=" + Request.QueryString["pd"];
                        }
                        else
                        {
                            Session["RiskBackLink"] = null;
                            Session["RiskBackLink"] = "/Pages/Dashboard/Riskss.aspx?type=" + Request.QueryString["type"];
                        }
                    }
                    else
                    {
                        // Without a type, the back link goes to the root page.
                        Session["RiskBackLink"] = null;
                        Session["RiskBackLink"] = "/Default.aspx";
                    }
                    // Redirect without aborting the thread, then end the request so no further
                    // pipeline steps run.
                    Response.Redirect($"{getVirtualPath()}/Pages/ProjectRisk.aspx?fromDashboard=true&riskId={riskId}", false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        #region Events
        protected void grdList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }

            // With no selected project the list is shown empty.
            if (currentProject == null)
            {
                // An empty array gives the grid zero rows to bind.
                grdList.DataSource = new object[0];
                return;
            }

            var risks = _repo.GetAllActiveByProjectId(currentProject.Id);

            // Any other type, or none, leaves the risks in repository order.
            if (!string.IsNullOrEmpty(Request.QueryString["type"]) && Request.QueryString["type"] == "all")
            {
                risks = risks.OrderBy(t => t.Influence).ToList();
            }

            grdList.DataSource = risks;
        }
        #endregion
    }
}
