/*
 * Lists, adds, edits and deactivates the preprocess links of one activity, the activity whose id
 * comes from the "aid" query string, inside the current project. Page_Load checks project access,
 * fills the preprocess type combo on the first request and calls ResetForm, which binds the grid
 * through RefreshData. ManagePermissions then runs on every request to enable or disable buttons
 * and grid columns. The hidden field hdnPreprocessId carries state between requests: a grid select
 * puts a record id in it, so the next save updates that record, and ResetForm sets it back to "0"
 * for a new record.
 */
namespace GUI.Pages
{
    using System;
    using System.Linq;
    using System.Web.UI.WebControls;
    using GUI.Helpers;
    using GUI.Shared;
    using ProjectManagement.Model.EntityDataModel;
    using Repository;
    using Telerik.Web.UI;
    using Utilities.IO;    
    using System.Collections.Generic;

    /// <summary>
    /// Code behind for the preprocesses screen
    /// </summary>
    public partial class ActivityPreprocesses : BasePage
    {
        /// <summary>
        /// Role ids compared with the user's global role and used as the fallback project role in
        /// Page_Load and ManagePermissions.
        /// </summary>
        private const long AdministratorRoleId = 1;
        private const long DefaultProjectRoleId = 4;
        private const long ExternalUserRoleId = 7;

        /// <summary>
        /// ASP.NET creates a new page instance for each request, so the repository and entity
        /// context live for one request only.
        /// </summary>
        private ActivityRepository repo = new ActivityRepository();
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        /// <summary>
        /// Page load event.
        /// </summary>
        /// <param name="sender">Sender parameter.</param>
        /// <param name="e">Event args instance.</param>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (this.currentProject == null)
            {
                Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
            }

            //Check current user belongs to the project if the project is private return error page
            if (this.currentProject.Id > 0)
            {
                bool userBelongsToProject = new ProjectRepository().GetUserBelongsProjectById(this.LoggedUser.Id, this.currentProject.Id);

                // A non-member is refused for a private project, and a non-member with the
                // external role 7 is refused even when the project is public.
                if (!userBelongsToProject && currentProject.IsPrivate)
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!userBelongsToProject && LoggedUser.RoleId == ExternalUserRoleId)
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }

            // Set on every request, postbacks included.
            this.hdnProjectId.Value = this.currentProject.Id.ToString();

            if (!this.Page.IsPostBack)
            {
                List<EnumPreprocessType> projRoles = new Repository.GenericRepository<EnumPreprocessType>(LoggedUser).GetAll(true);

                // Binds the preprocess types to the combo, with Id as the value and Name as the
                // text.
                GuiHelpers.SetTelerikComboData(ddlPreprocess, projRoles, true, "Id", "Name", false, string.Empty);

                // Every handler later parses "aid" with long.Parse, so a non-numeric value throws
                // there.
                if (!string.IsNullOrEmpty(Request.QueryString["aid"]))
                {
                    this.ResetForm();
                }
                else
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ActivityMustBeSelected);
                }
            }

            // Runs after the form is filled so control states apply to the rendered controls on
            // each request.
            this.ManagePermissions();
        }

        /// <summary>
        /// Save preprocess.
        /// </summary>
        /// <param name="source">Source obejct instance.</param>
        /// <param name="e">Event args instance.</param>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            // Only exactly one autocomplete entry is accepted, so the loop below runs once.
            if (this.radActivityAutocomplete.Entries == null || this.radActivityAutocomplete.Entries.Count == 0 || this.radActivityAutocomplete.Entries.Count > 1)
            {
                return;
            }

            // Both long.Parse calls throw FormatException on non-numeric text.
            long id = long.Parse(Request.QueryString["aid"]);
            long preprocessId = long.Parse(hdnPreprocessId.Value);
            ActivityPreprocess record = repo.GetPreprocessById(preprocessId);

            // When no record is found a new one is created; with hdnPreprocessId at "0" after
            // ResetForm, that is the expected path.
            if (record == null)
            {
                record = new ActivityPreprocess();
            }
            else if (record.ActivityId != id)
            {
                return;
            }

            Activity parentActivity = repo.GetById(id);

            foreach (AutoCompleteBoxEntry entry in this.radActivityAutocomplete.Entries)
            {
                //Check if item already assigned as preprocess (by another active record)
                bool exists = false;
                // Another active link with the same referring activity blocks the save, while the
                // record itself is skipped so an edit can keep its target. Example: activity 5 has
                // active link 9 pointing to 12; a new entry 12 with record id 0 sets exists and
                // nothing is saved.
                foreach (ActivityPreprocess ap in parentActivity.ActivityPreprocesses.ToList())
                {
                    if (entry.Value == ap.ReferingActivityId.ToString() && ap.Id != record.Id && ap.DeactivationDate == null)
                    {
                        exists = true;
                    }
                }

                if (!exists)
                {
                    record.ActivityId = id;
                    record.ReferingActivityId = long.Parse(entry.Value);
                    record.PreprocessType = long.Parse(ddlPreprocess.SelectedValue);
                    // int.Parse throws if the days box is empty or non-numeric.
                    record.NumberOfDays = int.Parse(txtNumberOfDays.Text);
                    new GenericRepository<ActivityPreprocess>(LoggedUser).Save(record);
                }
            }

            //Confirmation
            this.ShowPopupAc(Resources.ProjectManagementUI.Common_SaveSuccess, false);
            this.ResetForm();
        }

        /// <summary>
        /// On new button click.
        /// </summary>
        /// <param name="source">Source obejct instance.</param>
        /// <param name="e">Event args instance.</param>
        protected void BtnNewClick(object source, EventArgs e)
        {
            this.ResetForm();
        }

        /// <summary>
        /// Method which fetches data for grid.
        /// </summary>
        private void RefreshData()
        {
            // The grid is only rebound when the repository returns a list.
            List<ActivityPreprocess> items = repo.GetPreprocessesByActivityId(long.Parse(Request.QueryString["aid"]));

            if (items != null)
            {
                this.grdPreprocesses.DataSource = items;
                this.grdPreprocesses.DataBind();
            }

        }
        /// <summary>
        /// Reset the form.
        /// </summary>
        private void ResetForm()
        {
            this.radActivityAutocomplete.Entries.Clear();
            // "0" marks the form as creating a new record for the next save.
            hdnPreprocessId.Value = "0";
            txtNumberOfDays.Text = "";
            ddlPreprocess.SelectedValue = "";
            RefreshData();
        }

        /// <summary>
        /// Handles item command events.
        /// </summary>
        /// <param name="source">Source obejct instance.</param>
        /// <param name="e">Event args instance.</param>
        protected void grdPreprocesses_ItemCommand(object source, GridCommandEventArgs e)
        {
            // Header, pager and other non-data items are ignored.
            if (e.Item is GridDataItem)
            {
                GridDataItem item = e.Item as GridDataItem;
                // Requires the grid's data keys to include "Id" holding a boxed long; otherwise
                // the cast throws.
                long id = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                if (e.CommandName == "Delete")
                {
                    // Calls the repository's deactivation rather than removing the row here, then
                    // rebinds so the grid reflects it.
                    repo.DeactivatePreprocesss(id);
                    this.RefreshData();
                }
                else
                {
                    // Any command other than "Delete" loads the record into the form, and the id
                    // stored in the hidden field makes the next save an update.
                    ActivityPreprocess preprocess = repo.GetPreprocessById(id);
                    if (preprocess != null)
                    {
                        this.radActivityAutocomplete.Entries.Clear();
                        this.radActivityAutocomplete.Entries.Add(
                            new AutoCompleteBoxEntry(preprocess.ReferingActivity.Name, preprocess.ReferingActivity.Id.ToString()));

                        hdnPreprocessId.Value = preprocess.Id.ToString();

                        ddlPreprocess.SelectedValue = preprocess.EnumPreprocessType.Id.ToString();

                        txtNumberOfDays.Text = preprocess.NumberOfDays.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Handles the data source requests.
        /// </summary>
        /// <param name="source">Source obejct instance.</param>
        /// <param name="e">Event args instance.</param>
        protected void grdPreprocesses_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Telerik calls this when the grid needs data; an empty or null list leaves DataSource
            // unset.
            List<ActivityPreprocess> items = repo.GetPreprocessesByActivityId(long.Parse(Request.QueryString["aid"]));

            if (items != null && items.Count > 0)
            {
                this.grdPreprocesses.DataSource = items;
            }

        }

        /* Permissions */
        private void ManagePermissions()
        {
            long roleId = 0;
            // SingleOrDefault throws if more than one membership row matches this user and
            // project.
            UserProject userProject = entities.UserProjects.Where(p => p.UserId == this.LoggedUser.Id && p.ProjectId == this.currentProject.Id).SingleOrDefault();

            Project currentProjectEntity = entities.Projects.Where(pr => pr.Id == this.currentProject.Id).SingleOrDefault();

            List<Permission> permissionsList = new List<Permission>();

            // The project role wins; a non-member administrator keeps role 1; any other non-member
            // gets role 4. Example: a user with global role 7 and no membership row is evaluated
            // with role 4's permissions.
            if (userProject != null)
            {
                roleId = userProject.RoleId;
            }
            else if (this.LoggedUser.RoleId == AdministratorRoleId)
            {
                roleId = this.LoggedUser.RoleId;
            }
            else
            { 
                roleId = DefaultProjectRoleId;
            }

            permissionsList = new RolePermissionRepository().GetRolePermissions(roleId);

            /* --Allowed actions-- */
            GuiHelpers.SetControlState(this.btnNew, permissionsList, PermissionConstants.ActivityPreprocessEdit + "," + PermissionConstants.ActivityPreprocessNew + "," + PermissionConstants.ProjectEditAll);
            GuiHelpers.SetControlState(this.btnSave, permissionsList, PermissionConstants.ActivityPreprocessEdit + "," + PermissionConstants.ActivityPreprocessNew + "," + PermissionConstants.ProjectEditAll);
            GuiHelpers.SetGridColumnState(this.grdPreprocesses.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, permissionsList, PermissionConstants.ActivityPreprocessDelete + "," + PermissionConstants.ProjectEditAll);
            GuiHelpers.SetGridColumnState(this.grdPreprocesses.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, permissionsList, PermissionConstants.ActivityPreprocessEdit + "," + PermissionConstants.ProjectEditAll);
            /* --//Allowed actions-- */

            /* --Permission which determines the access to the page-- */
            this.CheckPagePermission(permissionsList, PermissionConstants.ActivityPreprocessView + "," + PermissionConstants.ProjectViewAll);
            /* --/Permission which determines the access to the page-- */
        }
    }
}
