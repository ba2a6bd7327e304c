/*
 * Lists projects in a Telerik grid: all active projects when the user's role grants
 * ProjectViewAll, otherwise only the user's own active projects. Page_Load clears the session
 * project, then ManagePermissions sets the delete and select column states and the page check.
 * Grid commands either delete a project, leaving for the site root when it was the current
 * project, or open its dashboard.
 */
using ProjectManagement.Model.EntityDataModel;
using GUI.Helpers;
using GUI.Shared;
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Web.UI;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class ProjectList : BasePage
    {
        #region Properties

        ProjectManagementEntities entities = new ProjectManagementEntities();
        #endregion
        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Clearing it means pages such as ProjectAlteration, which read CurrentProject from
            // the session, find no selected project after the list.
            Session["CurrentProject"]= null;
            var project = new Project();
           
            ManagePermissions();
          
        }
       

        protected void grdProjectList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var dataItem = e.Item as GridDataItem;
            if (dataItem != null)
            {
                // The Id key must be listed in the grid's data keys; it is read by the row's item
                // index.
                long id = (long)(dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"]);
                if (e.CommandName == "Delete")
                {
                    new GenericRepository<Project>(LoggedUser).Delete(id);
                    // Deleting the project currently in use sends the user to the site root rather
                    // than leaving a reference to a removed project.
                    if (currentProject != null && currentProject.Id == id)
                    {
                        currentProject = null;
                        Response.Redirect(getVirtualPath(), false);
                            this.Context.ApplicationInstance
            .CompleteRequest();
                         
                    }
                    // Calls the data handler directly to reassign the grid's source; the handler
                    // ignores its event arguments, so null is accepted.
                    grdProjectList_OnNeedDataSource(this, null);
                }
                else if (e.CommandName == "Select")
                {
                    Response.Redirect("/Pages/ProjectDashboard.aspx?pId=" + id, false);
                        this.Context.ApplicationInstance
           .CompleteRequest();
                }
            }
        }

        protected void grdProjectList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            var user = entities.Users.Where(p => p.Id == LoggedUser.Id).SingleOrDefault();
            // With ProjectViewAll every active project is shown; otherwise only projects the user
            // is assigned to.
            if (CheckUserProjectView(user))
            {
            
                SetDataSource(new ProjectRepository().GetAllActive());
            }
            else
            {
           
                SetDataSource(new ProjectRepository().GetAllActiveByUser(user.Id));

            }
        }

        /// <summary>
        /// A null list leaves the grid's previous data source in place.
        /// </summary>
        private void SetDataSource(List<Project> projects)
        {
            if (projects != null)
            {
                grdProjectList.DataSource = projects;
            }
        }
        protected void btnNewClick(object sender, EventArgs e)
        {
            Response.Redirect(getVirtualPath() + "/Pages/Project.aspx", false);
                this.Context.ApplicationInstance
.CompleteRequest();
        }

        #endregion

        /// <summary>
        /// Role choice: the user with id 1 is always checked as Admin; others use their own RoleId,
        /// or ExternalUser when no user row was found. The result is whether that role grants
        /// ProjectViewAll.
        /// </summary>
        private bool CheckUserProjectView(User userProject)
        {
         
            long roleId = 0;
            List<Permission> rolePermissions = new List<Permission>();
            if (userProject != null)
            {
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

            return
                GuiHelpers.UserHasPermissions(
                    new RolePermissionRepository().GetRolePermissions(roleId),
                    PermissionConstants.ProjectViewAll);
        }

        #region Private Methods

        /// <summary>
        /// Picks a role id: user 1 gets 1, a project member gets their project role, and otherwise
        /// external users get 7 and the rest 4.
        /// </summary>
        private void ManagePermissions()
        {
            long id = 0;
            var userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id&&p.ProjectId==currentProject.Id).SingleOrDefault();
            var loadedProject = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> rolePermissions = new List<Permission>();
            var testUser = LoggedUser.Id.ToString();
            var testRole = LoggedUser.RoleId.ToString();
            if (userProject != null)
            {
                if (LoggedUser.Id == 1)
                {
                    id = 1;
                }
                else
                {
                    id = userProject.RoleId;
                }
            }
            else
            {
                if (LoggedUser.Id == 1)
                {
                    id = 1;
                }
                else if (LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    id = 7;
                }
                else
                {
                    id = 4;
                }
            }
            // Users with ProjectViewAll get delete and select columns set and the page permission
            // check; others only have the delete column state set.
            if (CheckUserProjectView(LoggedUser))
            {
                rolePermissions = new RolePermissionRepository().GetRolePermissions(id);

                GuiHelpers.SetGridColumnState(grdProjectList.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn,
                   rolePermissions, PermissionConstants.ProjectDelete);

                GuiHelpers.SetGridColumnState(grdProjectList.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn,
                   rolePermissions, PermissionConstants.ProjectView + "," + PermissionConstants.ProjectViewAll + "," + PermissionConstants.ProjectEditAll);

                CheckPagePermission(rolePermissions, PermissionConstants.ProjectViewAll + "," + PermissionConstants.ProjectEditAll + "," + PermissionConstants.ProjectView);

            }
            else
            {
                rolePermissions = new RolePermissionRepository().GetRolePermissions(id);
                GuiHelpers.SetGridColumnState(grdProjectList.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn,
                 rolePermissions, PermissionConstants.ProjectDelete);
            }
           
        }

      
      

        #endregion



    
      

      
    }
}
