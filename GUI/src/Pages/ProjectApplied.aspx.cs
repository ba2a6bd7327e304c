/*
 * Lets a user link "applied" entries from a code table to the project held in session, list the
 * active links and deactivate them. Page_Load checks the user's access on every request, fills the
 * dropdown on the first load, and then rebinds the grid and applies button permissions on each
 * request. After the save and delete handlers write through the repositories, they reload the
 * project so that its link collection is current before the grid is rebound. The currentProject
 * member is what connects Page_Load, the event handlers and ManagePermissions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web.UI.WebControls;
using GUI.Controls;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using ProjectManagement.Model.Constants;
namespace GUI.Pages
{
    /// <summary>
    /// Summary description for ProjectApplied.
    /// </summary>
    public partial class ProjectApplied : BasePage
    {
        /// <summary>
        /// Entity context used only by ManagePermissions to look up the user's project membership
        /// and the project row.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        private Project _currentProject;

        #region Page events

        protected void Page_Load(object sender, EventArgs e)
        {
            // The project comes from the "CurrentProject" session key, and the access checks below
            // run on postbacks as well as on the first load.
            Project project = (Project)Session["CurrentProject"];
            if (project != null)
            {
                currentProject = project;

                bool hasRight = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);

                // A user who is not a member is refused when the project is private, and an
                // external user is refused on any project they do not belong to.
                if (!hasRight && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!hasRight && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }


            if (!Page.IsPostBack)
            {
                // On a first load without a session project, the user is sent to the project list
                // instead of seeing an empty page.
                if (project != null)
                {
                    currentProject = project;
                }
                else
                {
                    currentProject = null;
                    // Returning after the redirect keeps the grid and permission calls below from
                    // being reached with a null project.
                    Response.Redirect("/Pages/Project.aspx", false);
                    Context.ApplicationInstance.CompleteRequest();
                    return;
                }
                // The dropdown is filled only on the first load, so the user's selection survives
                // postbacks through view state.
                RefreshCombos();
                
            }
            // These run on every request, including postbacks, so the grid and the button and
            // column states match the current project each time.
            RefreshGrid();
            ManagePermissions();
        }

        #endregion


        #region Project tab events


        protected void grdProjectAppliedItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.Item is GridDataItem)
            {
                GridDataItem dataItem = e.Item as GridDataItem;
                // The row id is read from the grid's data keys by item index, so the grid must
                // declare "Id" as a data key.
                long id = (long)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];

                if (e.CommandName == "Delete")
                {
                    GenericRepository<ProjectProjectApplied> orgRepository = new GenericRepository<ProjectProjectApplied>(LoggedUser);
                    orgRepository.Delete(id);
                    // The project is reloaded so that its link collection reflects the delete
                    // before the grid is rebound.
                    currentProject = new ProjectRepository().GetById(currentProject.Id);
                    RefreshGrid();
                }
            }
        }

        protected void BtnNewClick(object source, EventArgs e)
        {
            ClearFormData();
        }

        private void RefreshGrid()
        {
            if (currentProject != null && currentProject.ProjectProjectApplieds != null)
            {
                // Only links without a deactivation date are shown, so a deleted link that the
                // repository keeps as deactivated drops out of the grid.
                grdProjectApplied.DataSource = currentProject.ProjectProjectApplieds.Where(pl => !pl.DeactivationDate.HasValue);
                grdProjectApplied.DataBind();
            }
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            // An unparsable or empty selection gives null, which the check below treats as 0 and
            // rejects.
            long? appliedId = GuiHelpers.ParseToLong(ddlProjectApplied.SelectedValue);

            if (appliedId.GetValueOrDefault(0) > 0 &&
                currentProject != null && currentProject.ProjectProjectApplieds != null)
            {
                // A link is saved only when no link to this applied entry exists or every existing
                // one is deactivated; for example, if entry 3 was linked once and then
                // deactivated, saving 3 again adds a new link, while an active link to 3 falls
                // through to the popup.
                if (!currentProject.ProjectProjectApplieds.Any(l => l.ProjectAppliedId == appliedId) ||
                    (currentProject.ProjectProjectApplieds.FirstOrDefault(l => l.ProjectAppliedId == appliedId) != null &&
                     currentProject.ProjectProjectApplieds.Where(l => l.ProjectAppliedId == appliedId).All(l => l.DeactivationDate.HasValue)))
                {
                    ProjectProjectApplied projectApplied = new ProjectProjectApplied();
                    projectApplied.ProjectId = currentProject.Id;
                    projectApplied.ProjectAppliedId = appliedId.Value;
                    GenericRepository<ProjectProjectApplied> repository = new GenericRepository<ProjectProjectApplied>(LoggedUser);
                    repository.Save(projectApplied);

                    currentProject = new ProjectRepository().GetById(currentProject.Id);
                    RefreshGrid();
                    RefreshCombos();
                    return;
                }
            }

            // This message is shown for every rejected save, including the case where nothing is
            // selected.
            ShowPopup(Resources.ProjectManagementUI.Error_ProjectAppliedAlreadyExist, false);
        }

        protected void BtnAddClick(object source, EventArgs e)
        {
            // The current project's id is passed as pid to the code-table page.
            Response.Redirect(getVirtualPath() + "/CodeTables/ProjectAppliedLists.aspx?comm=1&pid=" + currentProject.Id, false);
            Context.ApplicationInstance.CompleteRequest();
        }

        private void ClearFormData()
        {
            // Index 0 is the first item that SetComboData adds.
            ddlProjectApplied.SelectedIndex = 0;
        }

        private void RefreshCombos()
        {
            GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectApplied> repository = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectApplied>(LoggedUser);
            var Applied = repository.GetAll(false);
            GuiHelpers.SetComboData(ddlProjectApplied, Applied, true, "Id", "NameLocalized", "");
        }

        #endregion

        #region Permissions


        /// <summary>
        /// Works out the user's role for this project, loads that role's permissions and uses them
        /// to enable the save and add buttons, set the delete column state and run the page-level
        /// check.
        /// </summary>
        private void ManagePermissions()
        {

            long roleId = 0;
            List<Permission> permision = new List<Permission>();

            var userProject = (from p in entities.UserProjects
                               where p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id
                               select p).SingleOrDefault();
            var project = (from pr in entities.Projects
                           where pr.Id == currentProject.Id
                           select pr).SingleOrDefault();

            // Membership gives a project-specific role; without it, an admin keeps the admin role
            // and everyone else falls back to the plain user role.
            if (userProject != null)
            {
                roleId = userProject.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin)
                {
                    roleId = LoggedUser.RoleId;
                }
                else
                {
                    roleId = (long)ERole.User;
                }
            }


            RolePermissionRepository repository = new RolePermissionRepository();

            permision = repository.GetRolePermissions(roleId);
            btnSave.Enabled = GuiHelpers.UserHasPermissions(permision, PermissionConstants.ProjectApliedNew);
            btnAddApplied.Enabled = GuiHelpers.UserHasPermissions(permision, PermissionConstants.ProjectApliedNew);
            GridButtonColumn colDeleteColumn = grdProjectApplied.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn;
            // Permission codes are passed as one comma-joined string, so either code is handed to
            // the helper.
            GuiHelpers.SetGridColumnState(colDeleteColumn, permision, PermissionConstants.ProjectApliedDelete + "," + PermissionConstants.ProjectEditAll);

            CheckPagePermission(permision, PermissionConstants.ProjectApliedView + "," + PermissionConstants.ProjectViewAll);





        }

        #endregion

    }
}
