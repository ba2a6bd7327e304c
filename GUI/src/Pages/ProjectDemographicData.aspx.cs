using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using GUI.Helpers;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Resources;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class ProjectDemographicDataPage : Shared.BasePage
    {
        /// <summary>
        /// Instance of the entities (ORM) objects model
        /// </summary>
        private readonly ProjectManagementEntities entities = new ProjectManagementEntities();

        /// <summary>
        /// The current project
        /// </summary>
        private Project currentProject;

        #region events
        #region "PageEvents"

        /// <summary>
        /// Handles the Load event of the Page control. 
        /// Checks that the user is allowed to see the page.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            var project = (Project)Session["CurrentProject"];
            
            if (project != null)
            {
                currentProject = project;
           
                var repo = new ProjectRepository();

                // Membership and privacy are checked on every request, including postbacks, so a
                // user removed from the project loses access on the next action.
                var userIsInProject = repo.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                // Non-members are refused on private projects, and users with role id 7 are
                // refused on any project they do not belong to.
                if (!userIsInProject && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if(!userIsInProject && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                }
            }

            // The form and combo are reset only on the first load; on postbacks they keep the
            // values the user posted.
            if (!Page.IsPostBack)
            {
                if (project != null)
                {
                    currentProject = project;
                    ClearFormData();
                  
                }
                else
                {
                    currentProject = null;
                    // Passing false and completing the request avoids the ThreadAbortException
                    // that Response.Redirect(url) would raise.
                    Response.Redirect("/Pages/Project.aspx", false);
                    Context.ApplicationInstance.CompleteRequest();
                }

                RefreshCombos();
              
            }

            // The grid is rebound on every request because it is bound from the in-memory project,
            // not from view state.
            RefreshGrid();
            if (currentProject == null)
            {
                if (Page.IsPostBack)
                {
                    Response.Redirect("/Pages/Project.aspx", false);
                    Context.ApplicationInstance.CompleteRequest();
                }
                return;
            }
            ManagePermissions();
        }

        #endregion

        #region grids

        /// <summary>
        /// Handles the OnItemCommand event of the grdProjectDemographicData control.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e">The <see cref="Telerik.Web.UI.GridCommandEventArgs" /> instance containing the event data.</param>
        protected void grdProjectDemographicDataItemCommand(object source, Telerik.Web.UI.GridCommandEventArgs e)
        {
            var dataItem = e.Item as Telerik.Web.UI.GridDataItem;
            if (dataItem != null)
            {
                // The grid's data keys hold the record Id as a long; the cast fails if the key
                // column is declared with another type.
                var itemID = (Int64)((System.Collections.Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                if (e.CommandName == "Delete")
                {
                    var projectDemographicDataRepo = new GenericRepository<ProjectDemographicData>(LoggedUser);
                    projectDemographicDataRepo.Delete(itemID);
                    // The project is reloaded so the deleted record drops out of the grid bound
                    // from its collection.
                    currentProject = new ProjectRepository().GetById(currentProject.Id);
                    Session["CurrentProject"] = currentProject;

                    ClearFormData();
                    RefreshGrid();
                }
                else
                {
                    var selectedProjectDemographicData = new GenericRepository<ProjectDemographicData>(LoggedUser).GetById(itemID);

                    //Load the data on the editable form
                    if (selectedProjectDemographicData != null)
                    {
                        ddlProjectUser.SelectedValue = selectedProjectDemographicData.ProjectUserId.ToString();
                        txtProjectDemographicDataId.Value = itemID.ToString();
                        txtNumberOfUsers.Value = selectedProjectDemographicData.NumberOfUsers;
                        chkGenderPresence.Checked = selectedProjectDemographicData.GenderPresence;
                        // Null breakdown values are shown as 0 in the numeric boxes.
                        txtMen.Value = selectedProjectDemographicData.Men.GetValueOrDefault(0);
                        txtWomen.Value = selectedProjectDemographicData.Women.GetValueOrDefault(0);
                        txtChildren.Value = selectedProjectDemographicData.Children.GetValueOrDefault(0);
                        txtUnknown.Value = selectedProjectDemographicData.Unknown.GetValueOrDefault(0);
                        txtDescription.Text = selectedProjectDemographicData.Description;

                        // The four breakdown boxes follow the stored flag, matching what the
                        // checkbox handler does when toggled by hand.
                        txtMen.Enabled = txtWomen.Enabled = txtChildren.Enabled = txtUnknown.Enabled = selectedProjectDemographicData.GenderPresence;
                        txtNumberOfUsers.Focus();
                    }
                }
            }
        }

        protected void chkGenderPresenceCheckedChanged(object source, EventArgs e)
        {
            txtMen.Enabled = txtWomen.Enabled = txtChildren.Enabled = txtUnknown.Enabled = chkGenderPresence.Checked;
            // Unchecking empties the boxes so the hidden values are not read back later.
            if (!chkGenderPresence.Checked)
            {
                txtMen.Text = string.Empty;
                txtWomen.Text = string.Empty;
                txtChildren.Text = string.Empty;
                txtUnknown.Text = string.Empty;
            }
            else
            {
                txtMen.Focus();
            }
        }
        #endregion
        #endregion
        #region methods

        /// <summary>
        /// Refreshes the grid.
        /// Shows only the active demographic data of the project
        /// </summary>
        private void RefreshGrid()
        {
            if(currentProject != null && currentProject.ProjectDemographicDatas != null)
            {
                // Only records without a deactivation date are listed.
                grdProjectDemographicData.DataSource = currentProject.ProjectDemographicDatas.Where(pl => pl.DeactivationDate == null); 
                grdProjectDemographicData.DataBind();
            }
            
        }

        /// <summary>
        /// Handles the Click event of the btnSave control.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            long? itemId = GuiHelpers.ParseToLong(txtProjectDemographicDataId.Value);

            //Insert or update
            var projectDemographicDataToSave = new ProjectDemographicData();
            long? projectUserId = GuiHelpers.ParseToLong(ddlProjectUser.SelectedValue);

            // A null or non-positive id means insert: the fresh entity created above is kept and
            // saved as a new record.
            if (itemId > 0)
            {
                var existingDemographicData = new GenericRepository<ProjectDemographicData>(LoggedUser).GetById(itemId.Value);
                // The posted id comes from a hidden field, so the record is reloaded and must
                // belong to the current project before it can be overwritten; otherwise nothing is
                // saved.
                if (existingDemographicData == null || currentProject == null || existingDemographicData.ProjectId != currentProject.Id)
                {
                    ShowPopup(ProjectManagementUI.error_invalid_permission, false);
                    return;
                }
                projectDemographicDataToSave = existingDemographicData;
            }

            if (projectUserId > 0 && currentProject != null && currentProject.ProjectDemographicDatas != null)
            {
                //if the target user already has active data, only that same record may be edited
                if (currentProject.ProjectDemographicDatas.Any(l => l.ProjectUserId == projectUserId) && (currentProject.ProjectDemographicDatas.Where(l => l.ProjectUserId == projectUserId).FirstOrDefault() != null) && (!currentProject.ProjectDemographicDatas.Where(l => l.ProjectUserId == projectUserId).All(l => l.DeactivationDate != null))) 
                {
                    // The save is allowed only when the form is editing that user's own record. A
                    // new entry (no id, so Id 0 against a null itemId) or a record being moved to
                    // another user who already has active data shows the duplicate popup.
                    if (projectDemographicDataToSave.Id != itemId || projectDemographicDataToSave.ProjectUserId != projectUserId)
                    {
                        ShowPopup(ProjectManagementUI.Error_ProjectTargetUserAlreadyExists, false);
                        return;
                    }
                }
                
                //Save or update the project demographic data
                projectDemographicDataToSave.ProjectId = currentProject.Id;
                projectDemographicDataToSave.NumberOfUsers = int.Parse(txtNumberOfUsers.Text);
                projectDemographicDataToSave.ProjectUserId = long.Parse(ddlProjectUser.SelectedValue);
                projectDemographicDataToSave.GenderPresence = chkGenderPresence.Checked;
                // Breakdown values are stored only when gender presence is checked; otherwise all
                // four are cleared to null so no stale counts survive an unchecked save.
                if (projectDemographicDataToSave.GenderPresence)
                {
                    projectDemographicDataToSave.Men = GuiHelpers.ParseToInt(txtMen.Text);
                    projectDemographicDataToSave.Women = GuiHelpers.ParseToInt(txtWomen.Text);
                    projectDemographicDataToSave.Children = GuiHelpers.ParseToInt(txtChildren.Text);
                    projectDemographicDataToSave.Unknown = GuiHelpers.ParseToInt(txtUnknown.Text);
                }
                else
                {
                    projectDemographicDataToSave.Men = projectDemographicDataToSave.Women = projectDemographicDataToSave.Children = projectDemographicDataToSave.Unknown = null;
                }
                projectDemographicDataToSave.Description = txtDescription.Text;

                // save the demographic data
                var projectDemographicDataRepo = new GenericRepository<ProjectDemographicData>(LoggedUser);
                projectDemographicDataRepo.Save(projectDemographicDataToSave);
                // The project is reloaded after saving so its ProjectDemographicDatas collection
                // includes the change before the grid is rebound.
                currentProject = new ProjectRepository().GetById(currentProject.Id);
                Session["CurrentProject"] = currentProject;

                // Redraw the list 
                RefreshGrid();
                return;
            }

            // Reached when no project user is selected or there is no current project; the same
            // popup is used for both cases.
            ShowPopup(ProjectManagementUI.Error_ProjectTargetUserAlreadyExists, false);
        }


        /// <summary>
        /// Handles the Click event of the btnAdd control.
        /// Redirects to the project users list to add a new user
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void BtnAddClick(object source, EventArgs e)
        {
            // The pid query value carries the current project to the project users list; comm=2 is
            // passed as it stands.
            Response.Redirect(getVirtualPath() + "/CodeTables/ProjectUserLists.aspx?comm=2&pid=" + currentProject.Id, false);
            Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Clears the form to let the user enter new demographic data of the project;
        /// after this, the grid is refreshed with no selected items
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void BtnNewClick(object source, EventArgs e)
        {
            ClearFormData();
            RefreshGrid();
            // The combo is reloaded so users added on the project users page appear without a full
            // reload.
            RefreshCombos();
            
        }

        /// <summary>
        /// Restore the status of the form to be ready for a new entry
        /// </summary>
        private void ClearFormData()
        {
            // Index 0 is the entry added by SetComboData for no selection, which the required
            // validator rejects.
            ddlProjectUser.SelectedIndex = 0;
            txtProjectDemographicDataId.Value = string.Empty;
            txtNumberOfUsers.Text = string.Empty; 
            chkGenderPresence.Checked= false;
            txtMen.Text = string.Empty;
            txtWomen.Text = string.Empty;
            txtChildren.Text= string.Empty;
            txtUnknown.Text= string.Empty;
            // Called directly with a null argument to disable the breakdown boxes after the
            // checkbox is cleared; the handler does not use its arguments.
            chkGenderPresenceCheckedChanged(this,null);
        
            txtDescription.Text = string.Empty;
        }

        /// <summary>
        /// Refreshes the combo.
        /// </summary>
        private void RefreshCombos()
        {
            //Loading the project users

            var projectUsers = new GenericRepository<ProjectUser>(LoggedUser).GetAll(false);
            GuiHelpers.SetComboData(ddlProjectUser, projectUsers, true, "Id", "NameLocalized", "");

        }

        /// <summary>
        /// Manages the permissions.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;
            
            //first check if we are part of the project team
            var currentUserproject = (from p in entities.UserProjects where p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id select p).SingleOrDefault();
            var projectRecord = (from pr in entities.Projects where pr.Id == currentProject.Id select pr).SingleOrDefault();
            
            if (currentUserproject != null)
            {
                roleId = currentUserproject.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                //Only super admin has access if is not a member of the team
                roleId = LoggedUser.RoleId;
            }
            else
            {
                //Otherwise the id has to be 4
                roleId = (long)ERole.User;
            }

            var repo = new RolePermissionRepository();
            var permissions = repo.GetRolePermissions(roleId);

            btnSave.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectDemographicDataEdit);
            btnNew.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectDemographicDataNew);
            // The add-user link is enabled by either the edit or the new permission, given as a
            // comma-separated list.
            btnAddUser.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectDemographicDataEdit + "," + PermissionConstants.ProjectDemographicDataNew);
            
            // The delete column is governed by the delete permission or the project-wide edit
            // permission.
            GuiHelpers.SetGridColumnState(grdProjectDemographicData.MasterTableView.GetColumn("DeleteColumn") as Telerik.Web.UI.GridButtonColumn, permissions,
                PermissionConstants.ProjectDemographicDataDelete + "," + PermissionConstants.ProjectEditAll);

            // Viewing needs either the page view permission or the project-wide view permission;
            // this check runs after the controls are set.
            CheckPagePermission(permissions, PermissionConstants.ProjectDemographicDataView + "," + PermissionConstants.ProjectViewAll);
        }
        #endregion

      
    }
}
