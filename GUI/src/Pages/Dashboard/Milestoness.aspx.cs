/*
 * Lists the current project's active milestone activities in a Telerik grid. Page_Load stores a
 * back link path in Session["ActivityBackLink"], and grdList_OnNeedDataSource supplies the rows
 * whenever the grid asks for them. Selecting a row replaces that back link with this list's
 * address and its type, then redirects to Activity.aspx for the chosen id.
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
    public partial class Milestoness : Shared.BasePage
    {
        /// <summary>
        /// A new repository is created with each page instance, which means once per request.
        /// </summary>
        ActivityRepository _repo = new ActivityRepository();

        /// <summary>
        /// Back link defaults to the project dashboard, or to the start page when no project is
        /// set.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on postbacks as well, so the back link is reset on every request until a
            // row's Select command replaces it.
            if (currentProject != null)
            {
                Session["ActivityBackLink"] = null;
                Session["ActivityBackLink"] = "/Pages/ProjectDashboard.aspx?pid=" + currentProject.Id.ToString();
            }
            else
            {
                Session["ActivityBackLink"] = null;
                Session["ActivityBackLink"] = "/Default.aspx";
            }
            if (!Page.IsPostBack)
            {
                if (!String.IsNullOrEmpty(Request.QueryString["type"]))
                {
                    // The page title is set from the type value only on the first request.
                    GUI.Helpers.GuiHelpers.SetPageTitleToProjectDashboardList(pageTitle, Request.QueryString["type"]);
                }
            }
        }
        protected void grdTaskList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var dataItem = e.Item as GridDataItem;
            if (dataItem != null)
            {
                // The Id is taken from the grid's data keys for the clicked row and cast to long.
                long id = (long)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                switch (e.CommandName)
                {
                    case "Select":
                        // The back link keeps only "type", so any "pd" value is not restored on
                        // return.
                        if (!String.IsNullOrEmpty(Request.QueryString["type"]))
                        {
                            Session["ActivityBackLink"] = null;
                            Session["ActivityBackLink"] = "/Pages/Dashboard/Milestoness.aspx?type=" + Request.QueryString["type"];
                        }
                        else
                        {
                            Session["ActivityBackLink"] = null;
                            Session["ActivityBackLink"] = "/Default.aspx";
                        }
                        // The id fills the {0} placeholder, so id 42 ends the address with aid=42.
                        // Redirect with false plus CompleteRequest ends the request without
                        // aborting the thread.
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/Activity.aspx?fromDashboard=true&aid={0}", id), false);
                        Context.ApplicationInstance.CompleteRequest();
                        break;
                }
            }
        }

        protected void grdList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            if (LoggedUser == null)
            {
                // The return after the error-page redirect leaves the grid with no data source.
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }

            // With no current project set, the grid shows an empty list.
            if (currentProject == null)
            {
                grdList.DataSource = new List<Activity>();
                return;
            }
            // The project's active milestones are listed whatever the type; "all" sorts them by
            // PriorityId.
            List<Activity> ret = _repo.GetAllActiveByProjectId(currentProject.Id, false).Where(t => t.IsMilestone == true).ToList();
            if (!String.IsNullOrEmpty(Request.QueryString["type"]))
            {
                if (Request.QueryString["type"] == "all")
                {
                    ret = ret.OrderBy(t => t.PriorityId).ToList();
                }
            }
            grdList.DataSource = ret;
        }

    }
}
