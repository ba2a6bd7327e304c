/*
 * Lists, adds and removes the user links of the project kept in session under "CurrentProject".
 * Page_Load restores that project and calls RedirectToErrorPage for users without membership when
 * the project is private or they are external users. On first load it redirects to the project
 * list if no project is in session, otherwise it fills the user dropdown. Every request then
 * rebinds the grid of active links and applies role permissions. Saving or deleting a link reloads
 * the project from the repository before rebinding, so the grid reflects the stored rows.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq;
using GUI.Shared;
using Repository;
using GUI.Controls;
using Telerik.Web.UI;
using ProjectManagement.Model.EntityDataModel;
using GUI.Helpers;
using System.Collections.Generic;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
	public partial class ProjectUserPage : BasePage
    {
        #region Variables

        protected ProjectNavTest ProjectNavTest;
        protected Literal Literal1;
        protected Literal Literal38;
        protected DropDownList ddlUser;
        protected LinkButton btnAddUser;
        protected RequiredFieldValidator ddlUserRequired;
        protected Literal Literal4;
        protected Literal Literal39;
        protected TextBox txtDescription;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected Literal Literal2;
        protected Button btnSave;
        protected RadGrid grdProjectUsers;

        /// <summary>
        /// Entity context created per page instance and read only by ManagePermissions to look up
        /// the user's role in this project.
        /// </summary>
        ProjectManagementEntities entities = new ProjectManagementEntities();
        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            var sessionProject = (Project)Session["CurrentProject"];

            if (sessionProject != null)
            {
                currentProject = sessionProject;
                // True when the logged user is a member of the current project.
                var result = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);

                // Non-members are blocked from private projects; on non-private projects only
                // non-members with the external user role are blocked.
                if (!result && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if(!result && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }
            // Without a session project the request ends here, and the return keeps
            // ManagePermissions from reading currentProject.Id while it is null.
            if (!Page.IsPostBack)
            {
                if (sessionProject != null)
                {
                    currentProject = sessionProject; 
                }
                else
                {
                    currentProject = null;
                    Response.Redirect("/Pages/Project.aspx", false);
                    Context.ApplicationInstance.CompleteRequest();
                    return;
                }

                // The dropdown is filled only on first load, so a postback keeps the user picked
                // before Save.
                RefreshCombos();    
            }

            // Runs on every request, before click handlers; handlers that change data rebind again
            // after their change.
            RefreshGrid();
            ManagePermissions();
        }

        /// <summary>
        /// On Item command
        /// </summary>       
        protected void grdProjectUsers_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.Item is GridDataItem dataItem)
            {
                // Reads the "Id" data key of the clicked row, which is the ProjectProjectUser link
                // id, not the user id.
                var id = (long)((System.Collections.Hashtable) dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];

                if (e.CommandName == "Delete")
                {
                    new GenericRepository<ProjectProjectUser>(LoggedUser).Delete(id);
                    // Reloads the project so ProjectProjectUsers reflects the delete before the
                    // grid is rebound.
                    currentProject = new ProjectRepository().GetById(currentProject.Id);

                    RefreshGrid();
                }
            }
        }

        /// <summary>
        /// Refresh form to enter new name
        /// </summary>
        protected void BtnNewClick(object source, EventArgs e)
        {
            this.ClearFormData();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refreshes list
        /// </summary>
        private void RefreshGrid()
        {
            if (currentProject != null && currentProject.ProjectProjectUsers != null)
            {
                // Links with a DeactivationDate remain in the collection but are hidden from the
                // grid.
                grdProjectUsers.DataSource = currentProject.ProjectProjectUsers
                                     .Where(pl => !pl.DeactivationDate.HasValue);
                grdProjectUsers.DataBind();
                
            }
        }

        /// <summary>
        /// Button "Save" is clicked
        /// </summary>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            // Yields null when the selection does not parse; null or a value of zero or less is
            // treated as no user chosen.
            var userId = GuiHelpers.ParseToLong(ddlUser.SelectedValue);

            if (userId != null && userId > 0 
                               && currentProject != null 
                               && currentProject.ProjectProjectUsers != null)
            {
                // Adding is allowed when the user has no link or every link for that user is
                // deactivated; for example user 7 with one deactivated link may be added again,
                // while one active link shows the popup.
                if (!currentProject.ProjectProjectUsers.Any(l => l.ProjectUserId == userId) ||
                    currentProject.ProjectProjectUsers.FirstOrDefault(l => l.ProjectUserId == userId) != null && currentProject.ProjectProjectUsers
                                                                                                               .Where(l => l.ProjectUserId == userId)
                                                                                                               .All(l => l.DeactivationDate.HasValue))
                {
                    var projectProjectUser = new ProjectProjectUser
                    {
                        ProjectId = currentProject.Id,
                        ProjectUserId = (long) userId,
                        Description = txtDescription.Text
                    };
                    // Description comes straight from the text box, which RequiredFieldValidator1
                    // is declared alongside.
                    new GenericRepository<ProjectProjectUser>(LoggedUser).Save(projectProjectUser);
                    // Reload so the new link appears in the grid.
                    currentProject = new ProjectRepository().GetById(currentProject.Id);
                    RefreshGrid();
                    // Combos are refilled before ClearFormData so the reset selection applies to
                    // the fresh list.
                    RefreshCombos();
                    ClearFormData();
                }
                else
                {
                    ShowPopup(Resources.ProjectManagementUI.Error_UserAlreadyAdded, false);
                }
            }
            else
            {
                // The same message is shown when no valid user is selected or no project or link
                // collection is loaded.
                ShowPopup(Resources.ProjectManagementUI.Error_UserAlreadyAdded, false);
            }
        }

        /// <summary>
        /// Clears form data
        /// </summary>
        private void ClearFormData()
        {
            ddlUser.SelectedIndex = 0;
            txtDescription.Text = "";
        }

        /// <summary>
        /// Button "New" is clicked
        /// </summary>
        protected void BtnAddClick(object source, EventArgs e)
        {
            // Opens the user code table for this project; currentProject must be set, which
            // Page_Load ensures on every request that reaches here.
            Response.Redirect(
                getVirtualPath() + "/CodeTables/ProjectUserLists.aspx?comm=1&pid=" + currentProject.Id.ToString(), false);
            this.Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Refreshes combos
        /// </summary>
        private void RefreshCombos()
        {
            // Only active users are offered, bound with Id as value and NameLocalized as text.
            var users = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectUser>(LoggedUser).GetAllActive();

            GuiHelpers.SetComboData(ddlUser, users, true, "Id", "NameLocalized", "");
        }
        #endregion

        #region Permissions

        private void ManagePermissions()
        {
            // Role precedence: the user's role in this project, then the global Admin role,
            // otherwise the generic User role.
            long roleId = 0;

            // SingleOrDefault throws if more than one membership row exists for the same user and
            // project.
            var projectUserRole = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            var permissions = new List<Permission>();
            if (projectUserRole != null)
            {
                roleId = projectUserRole.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                roleId = LoggedUser.RoleId;
            }
            else
            {
                roleId = (long)ERole.User;
            }

            permissions = new RolePermissionRepository().GetRolePermissions(roleId);

            // Save and Add share the same permission list, either a user-link permission or
            // edit-all on the project.
            btnSave.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectUsersNew + "," + PermissionConstants.ProjectEditAll);
            btnAddUser.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectUsersNew + "," + PermissionConstants.ProjectEditAll);

            // The delete column state also depends on the team member delete permission.
            GuiHelpers.SetGridColumnState(grdProjectUsers.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, permissions, PermissionConstants.ProjectUsersDelete + "," + PermissionConstants.ProjectEditAll + "," +PermissionConstants.TeamMembersDelete);

            // The page-level view check runs after the controls are set up.
            CheckPagePermission(permissions, PermissionConstants.ProjectUsersView + "," + PermissionConstants.ProjectViewAll);
        }
        #endregion
    }
}
