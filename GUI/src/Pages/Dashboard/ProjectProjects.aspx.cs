/*
 * Lists projects in one grid, choosing among archived, done, working and late project lists by the
 * type query value. The language read from the session in Page_Load is passed to each repository
 * query, and all four lists are loaded on every data-source request before one is picked.
 * Selecting a row redirects to the project dashboard with its id. A private helper works out a
 * role id for a user and checks that role for the view-all-projects permission.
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
    using ProjectManagement.Model.Constants;

    public partial class ProjectProjects : BasePage
    {

        private ProjectRepository _repo = new ProjectRepository();
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Read from the session on every request, postbacks included; without a lang entry it
        /// keeps its initial value.
        /// </summary>
        private string language = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["lang"] != null)
            {
                language = Session["lang"].ToString();
            }


            if (Page.IsPostBack == false)
            {
                if (string.IsNullOrEmpty(Request.QueryString["type"]) == false)
                {
                    GuiHelpers.SetPageTitleToProjectDojoList(pageTitle, Request.QueryString["type"]);
                }
            }
        }

        protected void grdProjectList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var item = e.Item as GridDataItem;
            if (item != null)
            {
                var projectId = (long)(item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                if (e.CommandName == "Select")
                {
                    // The row key Id is the project id, passed as pId; false plus CompleteRequest
                    // avoids the thread-abort exception of a plain redirect.
                    Response.Redirect("/Pages/ProjectDashboard.aspx?pId=" + projectId, false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        



        }

        protected void grdProjectList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }
            List<ProjectWithProgres> projectActivities = null;
            List<ProjectWithProgres> AllWorkingProjects = null;
            List<ProjectWithProgres> AllDoneProjects = null;
            List<ProjectWithProgres> AllLateProjects = null;

            List<ProjectWithProgres> AllArchiveProjects = null;



            // The four queries run whatever the type is, and only the list for the chosen branch
            // reaches the grid.
            AllArchiveProjects = _repo.GetAllProjectsArchived(language).ToList();
            AllDoneProjects = _repo.GetAllProjectsActiveDone(language).ToList();
            AllWorkingProjects = _repo.GetAllWorkingProjects(language).ToList();
            AllLateProjects = _repo.GetAllLateProjects(language).ToList();
            // A missing or unknown type leaves projectActivities null, so the grid is bound to no
            // data source.
            if (string.IsNullOrEmpty(Request.QueryString["type"]) == false)
            {
                switch (Request.QueryString["type"])
                {
                    case "working":
                        {
                            projectActivities = AllWorkingProjects;
                            break;
                        }
                    case "done":
                        {
                            projectActivities = AllDoneProjects;
                            break;
                        }
                    case "late":
                        {
                            projectActivities = AllLateProjects;
                            break;
                        }
                    case "archived":
                        {
                            projectActivities = AllArchiveProjects;
                            break;
                        }

                }
            }
            grdProjectList.DataSource = projectActivities;
        }

        /// <summary>
        /// Builds a role id and returns whether that role's permissions include ProjectViewAll; a
        /// null user falls back to the external-user role.
        /// </summary>
        private bool CheckUserProjectView(User userProject)
        {
            long roleId = 0;
            var permissions = new List<Permission>();
            if (userProject != null)
            {

                // The logged user with id 1 gets the admin role in both branches, whatever
                // userProject holds.
                if (LoggedUser.Id == 1)
                {
                    roleId = (long)ERole.Admin;
                }
                else
                {
                    roleId = userProject.RoleId;
                }
            }
            else
            {
                if (LoggedUser.Id == 1)
                {
                    roleId = (long)ERole.Admin;
                }
                else
                {
                    roleId = (long)ERole.ExternalUser;
                }
            }
            // Permissions come from the role alone; the user object only supplies its RoleId.
            permissions = new RolePermissionRepository().GetRolePermissions(roleId);

            return GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectViewAll);
        }

    }
}
