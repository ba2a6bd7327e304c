/*
 * Shows the activities linked to one alteration of a project and lets the user add or delete those
 * links. When both pid and alterationId are in the query string, Page_Load loads the project and
 * the alteration into Session and redirects to the error page if the user may not see them; the
 * handlers then read currentProject and currentAlteration. The grid lists the Activity of each
 * AlterationActivity that has no DeactivationDate. Deletion uses a two-postback confirm driven by
 * hdnDeletePitanje, and permissions come from the user's role within the project.
 */
using GUI.Helpers;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Web.UI;
using GUI.Shared;
using Telerik.Web.UI;
using Utilities.IO;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class AlterationActivities : BasePage
    {
        private ProjectRepository repopr = new ProjectRepository();
        private AlterationRepository repo = new AlterationRepository();
        /// <summary>
        /// Used only in ManagePermissions, to query UserProjects and Projects.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        String Zabrisanje = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Session values are replaced only when both query values are present; long.Parse
            // throws on non-numeric text.
            if (!String.IsNullOrEmpty(Request.QueryString["pid"]) && !String.IsNullOrEmpty(Request.QueryString["alterationId"]))
            {
                Session["CurrentProject"] = repopr.GetById(long.Parse(Request.QueryString["pid"]));
                Session["CurrentAlteration"] = repo.GetById(long.Parse(Request.QueryString["alterationId"]));
                if (currentProject.Id > 0)
                {
                    // Three rules lead to the error page: a non-member on a private project, a
                    // non-member whose role is ExternalUser, and an alteration whose ProjectId
                    // differs from the project. For example, an alteration with ProjectId 7 opened
                    // with pid=9 is redirected.
                    var members = repopr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                    if (!members && currentProject.IsPrivate)
                    {
                        this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                    }
                    else if (!members && LoggedUser.RoleId == (long)ERole.ExternalUser)
                    {
                        this.RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                    }
                    else if (currentAlteration.ProjectId != currentProject.Id)
                    {
                        this.RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                    }

                }
            }
            // Runs whether or not the query values were present, so the page needs a selected
            // project from either source.
            if (currentProject == null || currentProject.Id == 0)
            {
                Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
            }
            hdnProjectId.Value = currentProject.Id.ToString();
            if (this.currentProject != null)
            {
                var activities = currentProject.Activities;
            }
            ManagePermissions();
        }

        protected void grdAlterationActivities_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                // First pass: the row index goes to updateRowId on the client and the confirm
                // dialog opens; the link is removed only on a later Delete command arriving with
                // hdnDeletePitanje equal to "Pitao".
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    var item = e.Item;
                    Zabrisanje = e.Item.ItemIndex.ToString();
                    string toRespond = "updateRowId('" + Zabrisanje + "');";
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", toRespond, true);
                    RadWindowManager1.RadConfirm(Resources.ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, Resources.ProjectManagementUI.Common_Deleting);
                }
                else if (hdnDeletePitanje.Value == "Pitao")
                {
                    var item = e.Item as GridDataItem;
                    if (item != null)
                    {
                        // The grid is bound to Activity objects, so this key is an activity id and
                        // not the id of the link row.
                        long activityId = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                        var act = currentAlteration.AlterationActivities.FirstOrDefault(pa => pa.ActivityId == activityId && !pa.DeactivationDate.HasValue);
                        // The alteration id is parsed again from the query string rather than
                        // taken from currentAlteration.
                        repo.DeleteAlterationActivities(activityId, long.Parse(Request.QueryString["alterationId"]));
                        repo.Save();
                        Zabrisanje = string.Empty;
                        string script = "updateRowId('" + Zabrisanje + "');";
                        ScriptManager.RegisterClientScriptBlock(Page, GetType(), "Myscript", script, true);
                        string toRespond2 = "updatePitanjeId('Nece');";
                        // A second key, "Myscript1", is used because ScriptManager registers only
                        // one block per type and key pair, and without it this script would be
                        // dropped after the updateRowId block.
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript1", toRespond2, true);

                        SetDataSource(currentAlteration.AlterationActivities);
                        grdAlterationActivities.DataBind();
                    }
                }
            }
        }

        protected void grdAlterationActivities_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            SetDataSource(currentAlteration.AlterationActivities);
        }

        /// <summary>
        /// Deactivated links are filtered out and each remaining link is projected to its Activity.
        /// For example, three links with one deactivated show two activities. A null collection
        /// leaves the DataSource unchanged.
        /// </summary>
        private void SetDataSource(EntityCollection<AlterationActivity> alterationActivities)
        {
            if (alterationActivities != null)
            {
                this.grdAlterationActivities.DataSource = alterationActivities.Where(pa => !pa.DeactivationDate.HasValue).Select(pa => pa.Activity).ToList();
            }
        }

        protected void btnAddActivity_onserverclick(object source, EventArgs e)
        {
            bool refreshDataSource = false;
            // With no autocomplete entries, nothing is saved and the grid is not rebound.
            if (this.radAddActivityAutocomplete.Entries == null || this.radAddActivityAutocomplete.Entries.Count == 0)
            {
                return;
            }
            foreach (Telerik.Web.UI.AutoCompleteBoxEntry entry in this.radAddActivityAutocomplete.Entries)
            {
                // An entry is skipped when an active link already has that activity id, compared
                // as text against entry.Value.
                if (!currentAlteration.AlterationActivities.Any(pa => (pa.ActivityId.ToString() == entry.Value) && !pa.DeactivationDate.HasValue))
                {
                    ProjectManagement.Model.EntityDataModel.AlterationActivity pa = new ProjectManagement.Model.EntityDataModel.AlterationActivity();

                    pa.ActivityId = long.Parse(entry.Value);
                    pa.AlterationId = currentAlteration.Id;
                    var repoActivities = new Repository.GenericRepository<AlterationActivity>(LoggedUser);
                    repoActivities.Save(pa);
                    refreshDataSource = true;
                }
            }
            if (refreshDataSource == true)
            {
                // The alteration is reloaded from the repository before binding, so the newly
                // saved links appear. For example, with entries 4 and 5 where 4 is already active,
                // only 5 is saved and the grid then shows both.
                this.currentAlteration = this.repo.GetById(this.currentAlteration.Id);
                SetDataSource(currentAlteration.AlterationActivities);
                grdAlterationActivities.DataBind();
            }
        }

        private void ManagePermissions()
        {
            // The role is taken from the user's UserProjects row for this project. Without such a
            // row, an Admin keeps the Admin role and everyone else is treated as User.
            // SingleOrDefault throws if more than one row matches.
            long roleId = 0;
            var loggedUser = this.LoggedUser;
            var project = this.entities.UserProjects.Where(p => p.UserId == loggedUser.Id && p.ProjectId == this.currentProject.Id).SingleOrDefault();
            var currentProject = this.currentProject;
            var projectsss = this.entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

            List<Permission> permissions = new List<Permission>();
            if (project != null)
            {
                roleId = project.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                roleId = loggedUser.RoleId;
            }
            else
            {
                roleId = (long)ERole.User;
            }

            var repoActivities = new RolePermissionRepository();
            permissions = repoActivities.GetRolePermissions(roleId);

            // btnAddActivity is an HtmlButton, so it is switched off through Disabled rather than
            // Enabled.
            this.btnAddActivity.Disabled = !GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectAlterationNew);

            this.grdAlterationActivities.MasterTableView.GetColumn("DeleteColumn").Visible = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectAlterationDelete);

            this.CheckPagePermission(permissions, PermissionConstants.ActivityUserView + "," + PermissionConstants.ProjectViewAll);
        }
    }
}
