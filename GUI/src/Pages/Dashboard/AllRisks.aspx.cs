/*
 * Lists risks for the dashboard in one Telerik grid, filtered by the type query value, and opens a
 * risk's page when a row is selected. The NeedDataSource handler loads every risk and narrows the
 * list in memory. The ItemCommand handler stores a link back to this list in the RiskBackLink
 * session entry before redirecting. Page_Load resets that entry on each request, but it runs
 * before grid events, so a Select click still overwrites it.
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
    public partial class AllRisks : Shared.BasePage
    {
        RiskRepository _repo = new RiskRepository();

        protected void Page_Load(object sender, EventArgs e)
        {
            Session["RiskBackLink"] = null;
            Session["RiskBackLink"] = "/Pages/Dojo.aspx";

            if (!Page.IsPostBack)
            {
                if (!String.IsNullOrEmpty(Request.QueryString["type"]))
                {
                    GUI.Helpers.GuiHelpers.SetPageTitleToDashboardList(pageTitle, Request.QueryString["type"]);
                }
            }
        }
        protected void grdTaskList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var dataItem = e.Item as GridDataItem;
            if (dataItem != null)
            {
                // The grid's data key names must include Id, and its value must be a boxed long,
                // or this cast throws.
                long id = (long)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                switch (e.CommandName)
                {
                    case "Select":
                        // With no type, the back link points to the today list rather than the
                        // unfiltered one.
                        if (!String.IsNullOrEmpty(Request.QueryString["type"]))
                        {
                            Session["RiskBackLink"] = null;
                            Session["RiskBackLink"] = "/Pages/Dashboard/AllRisks.aspx?type=" + Request.QueryString["type"];
                        }
                        else
                        {
                            Session["RiskBackLink"] = null;
                            Session["RiskBackLink"] = "/Pages/Dashboard/AllRisks.aspx?type=today";
                        }
                        // Redirecting with false and then calling CompleteRequest ends the request
                        // without a thread abort.
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectRisk.aspx?fromDashboard=true&riskId={0}", id), false);
                        Context.ApplicationInstance.CompleteRequest();
                        break;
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

            // With an empty or unknown type this whole list is shown, closed risks included.
            List<Risk> ret = _repo.GetAllRisks();
            if (!String.IsNullOrEmpty(Request.QueryString["type"]))
            {
                switch (Request.QueryString["type"])
                {
                    case "today":
                        ret = ret.Where(t => (t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date == DateTime.Now.Date) && t.IsClosed == false).ToList();
                        break;

                    case "soon":
                        ret = ret.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.ResolveUntil.Value.Date > DateTime.Now.Date && t.IsClosed == false).ToList();
                        break;

                    case "critical":
                        // Unlike late, critical does not test IsClosed, so a closed risk with a
                        // past deadline is listed here.
                        ret = ret.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date < DateTime.Now.Date).ToList();
                        break;
                    case "finished":
                        ret = ret.Where(t => t.IsClosed == true).ToList();
                        break;

                    case "all":
                        // The all case shows open risks only, sorted ascending by Influence.
                        ret = ret.Where(t => t.IsClosed == false).OrderBy(t => t.Influence).ToList();
                        break;

                    case "upcoming":
                        ret = ret.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) && t.ResolveUntil.Value.Date > DateTime.Now.Date && t.IsClosed == false).ToList();
                        break;

                    case "late":
                        ret = ret.Where(t => t.ResolveUntil.HasValue && t.ResolveUntil.Value.Date < DateTime.Now.Date && t.IsClosed == false).ToList();
                        break;

                    default:
                        break;
                }
            }
            grdList.DataSource = ret;
        }
    }
}
