/*
 * Lists the current project's active alterations for the project dashboard and keeps in session
 * the link that leads back from an opened alteration. Page_Load sets a default back link on each
 * request. The Select command replaces it with this list's own address before redirecting to the
 * alteration page. The grid's rows come from the repository, ordered by priority only for the
 * "all" filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
namespace GUI.Pages.Dashboard
{
    public partial class Alterationss : Shared.BasePage
    {
        AlterationRepository _repo = new AlterationRepository();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (currentProject != null)
            {
                // The back link goes to the project dashboard when a project is current, else to
                // the start page; a later Select on this page overwrites it.
                Session["AlterationBackLink"] = null;
                Session["AlterationBackLink"] = "/Pages/ProjectDashboard.aspx?pid=" + currentProject.Id.ToString();
            }
            else
            {
                Session["AlterationBackLink"] = null;
                Session["AlterationBackLink"] = "/Default.aspx";
            }
            // The filter is appended to the heading once, on the first load, so postbacks do not
            // add it again.
            if (!Page.IsPostBack)
            {
                if (!String.IsNullOrEmpty(Request.QueryString["type"]))
                {
                    GUI.Helpers.GuiHelpers.SetPageTitleToProjectDashboardList(pageTitle, Request.QueryString["type"]);
                }
            }
        }
        protected void grdTaskList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var dataItem = e.Item as GridDataItem;
            if (dataItem != null)
            {
                // The row's Id data key identifies the alteration passed to the alteration page.
                long id = (long)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                switch (e.CommandName)
                {
                    case "Select":
                        // The back link keeps this list's type and pd values: type=late and pd=5
                        // give "/Pages/Dashboard/Alterationss.aspx?type=late&pd=5". Without type,
                        // it is the start page.
                        if (!String.IsNullOrEmpty(Request.QueryString["type"]))
                        {
                            if (!string.IsNullOrEmpty(Request.QueryString["pd"]))
                            {
                                Session["AlterationBackLink"] = null;
                                Session["AlterationBackLink"] = "/Pages/Dashboard/Alterationss.aspx?type=" + Request.QueryString["type"] + "&pd=" + Request.QueryString["pd"];
                            }
                            else
                            {
                                Session["AlterationBackLink"] = null;
                                Session["AlterationBackLink"] = "/Pages/Dashboard/Alterationss.aspx?type=" + Request.QueryString["type"];
                            }
                        }
                        else
                        {
                            Session["AlterationBackLink"] = null;
                            Session["AlterationBackLink"] = "/Default.aspx";
                        }
                        // Redirect with false plus CompleteRequest ends the request without
                        // aborting the thread.
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectAlteration.aspx?fromDashboard=true&alterationId={0}", id), false);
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

            // Page_Load allows for currentProject being null; a null project yields an empty list.
            List<Alteration> ret = currentProject != null ? _repo.GetAllActiveByProjectId(currentProject.Id) : new List<Alteration>();
            if (!String.IsNullOrEmpty(Request.QueryString["type"]))
            {
                if (Request.QueryString["type"] == "all")
                {
                    // Only the "all" filter is sorted, ascending by Priority; other types keep the
                    // repository's order.
                    ret = ret.OrderBy(t => t.Priority).ToList();
                }
            }
            grdList.DataSource = ret;
        }
    }
}
