/*
 * Lists the activities linked to the current risk in a grid and lets permitted users link more
 * activities or unlink existing ones. Page_Load loads the risk named in the query string, checks
 * that the user may see it, and then calls ManagePermissions, which sets whether the add button is
 * enabled and the delete column is shown. Add and delete handlers write through the repositories,
 * reload the risk with repo.GetById, and rebind the grid through SetDataSource. Deleting takes two
 * postbacks, linked by the hdnDeletePitanje hidden field and a client confirm dialog.
 */
using GUI.Helpers;
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ProjectManagement.Model.EntityDataModel;
using Resources;
using Telerik.Web.UI;
using Repository;
using Utilities.IO;
using ProjectManagement.Model.Constants;
namespace GUI.Pages
{
    public partial class RiskActivities : Shared.BasePage
    {
        /// <summary>
        /// Each page instance creates its own repositories and entity context, so nothing is shared
        /// between requests.
        /// </summary>
        private ProjectRepository repopr = new ProjectRepository();
        RiskRepository repo = new RiskRepository();
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        protected void Page_Load(object sender, EventArgs e)
        {
            //ako postoji project id u query stringu
            if (!string.IsNullOrEmpty(Request.QueryString["pid"]))
            {

                //ako postoji risk id u query stirngu
                if (!string.IsNullOrEmpty(Request.QueryString["riskId"]))
                {
                    // The risk is reloaded from the database on every request that carries a
                    // riskId, and stored in the session.
                    Session["CurrentRisk"] = repo.GetById(long.Parse(Request.QueryString["riskId"]));

                    //ako postoji trenutni projekat potrebno je provjeriti koja
                    // od rola je prijavljenog korisnika
                    if (currentProject != null)
                    {
                        // provjera da li je user dodanj na project, ukoliko je dodan na projekat projectId se prenosi u metodu i
                        // provjera se vrsi u bazi
                        bool loggedUserBelongToProject = repopr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                        //Administratoru nije potrebno da provrijeri da li je  na projektu
                        if (!loggedUserBelongToProject && currentProject.IsPrivate)
                        {
                            // The checks run in order and only the first match redirects:
                            // non-members are refused on private projects first, then external
                            // users who are not members, and last a risk whose ProjectId differs
                            // from the current project.
                            RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                        }
                        else if (!loggedUserBelongToProject && LoggedUser.RoleId == (long)ERole.ExternalUser)
                        {
                            RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                        }
                        else if (currentRisk.ProjectId != currentProject.Id)
                        {
                            RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                        }
                    }
                }

            }
            // This runs whether or not pid was given, so a request without a usable current
            // project is logged and redirected.
            if (currentProject == null || currentProject.Id == 0)
            {
                Logger.LogException(new Exception(ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
            }


            hdnProjectId.Value = currentProject.Id.ToString();

            if (currentProject != null)
            {
                var riskActivities = currentProject.Activities;
            }

            // Permissions are applied on every load, postbacks included, so the button and delete
            // column always match the user's current role.
            ManagePermissions();
        }
        protected void grdRiskActivities_OnItemCommand(object source, GridCommandEventArgs e)
        {

            if (e.CommandName == "Delete")
            {
                GridButtonColumn deleteColumn = grdRiskActivities.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn;
                // Deleting is refused when ManagePermissions has hidden the delete column, so a
                // posted Delete command without ProjectRiskNew does nothing.
                if (deleteColumn == null || !deleteColumn.Visible)
                {
                    return;
                }
                // On the first click the hidden field does not yet hold "Pitao": the row index
                // goes to the client through updateRowId and a confirm dialog opens, with
                // confirmCallBackFn as its callback.
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    GridDataItem item = e.Item as GridDataItem;
                    Zabrisanje = e.Item.ItemIndex.ToString();
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);

                    RadWindowManager1.RadConfirm(ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, ProjectManagementUI.Common_Deleting);
                }
                else if (hdnDeletePitanje.Value == "Pitao")
                {
                    GridDataItem item = e.Item as GridDataItem;
                    if (item != null)
                    {
                        // The grid's Id data key is the activity's Id, because SetDataSource binds
                        // Activity objects rather than RiskActivity links.
                        long Id = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                        var riskActivite = currentRisk.RiskActivities.FirstOrDefault(pa => pa.ActivityId == Id && pa.DeactivationDate==null);
                        repo.DeleteRiskActivities(Id, currentRisk.Id);
                        repo.Save();
                        Zabrisanje = string.Empty;
                        // After deletion the client state is reset: the row index is cleared and
                        // the question flag is set to "Nece", so the next Delete click asks again.
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript1", "updatePitanjeId('Nece');", true);

                        // The risk is fetched again so the grid shows the deletion rather than the
                        // links loaded earlier.
                        currentRisk = repo.GetById(currentRisk.Id);

                        SetDataSource(currentRisk.RiskActivities);
                        grdRiskActivities.DataBind();

                    }
                }
            }
        }
        protected void grdRiskActivities_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            SetDataSource(currentRisk.RiskActivities);
        }
        private void SetDataSource(EntityCollection<RiskActivity> riskActivities)
        {
            if (riskActivities != null)
            {
                // Only links with no DeactivationDate are shown, projected to their Activity. If
                // the collection is null the grid's DataSource is left unchanged.
                grdRiskActivities.DataSource = riskActivities.Where(pa => pa.DeactivationDate == null).Select(pa => pa.Activity).ToList();
               
            }
        }
        protected void btnAddActivity_onserverclick(Object source, EventArgs e)
        {
            bool addActivitySucces = false;
            // This repeats the permission check on the server, because a disabled button could
            // still post back.
            if (btnAddActivity.Disabled)
            {
                return;
            }
            if (radAddActivityAutocomplete.Entries == null || radAddActivityAutocomplete.Entries.Count == 0)
            {
                return;
            }

            foreach (var entry in radAddActivityAutocomplete.Entries)
            {
                // Entries are compared as strings with the active links' ActivityId. For example,
                // with entries "5" and "7" where 5 is already linked, only 7 is saved.
                if (!currentRisk.RiskActivities.Any(pa => pa.ActivityId.ToString() == entry.Value && pa.DeactivationDate==null))
                {

                    var projectActivity = new RiskActivity();
                    // A non-numeric entry value makes long.Parse throw.
                    projectActivity.ActivityId = long.Parse(entry.Value);
                    projectActivity.RiskId = currentRisk.Id;

                    // Each new link is saved on its own through a repository created with the
                    // logged-in user.
                    var ra = new GenericRepository<RiskActivity>(LoggedUser);
                    ra.Save(projectActivity);
                    addActivitySucces = true;

                }
            }

            // The grid is reloaded and rebound only when at least one link was added.
            if (addActivitySucces)
            {
                currentRisk = repo.GetById(currentRisk.Id);
                SetDataSource(currentRisk.RiskActivities);
                grdRiskActivities.DataBind();
            }
        }
        private void ManagePermissions()
        {
            long roleId = 0;
            var usp = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

            List<Permission> permissions = new List<Permission>();
            // A role on the project membership takes precedence. Without one, an Admin keeps the
            // Admin role and any other user gets ERole.User.
            if (usp != null)
                roleId = usp.RoleId;
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin)
                {
                    roleId = LoggedUser.RoleId;
                }
                else
                {
                    roleId = (long)ERole.User; //Member ukoliko je role id co member
                }
            }
            RolePermissionRepository rpr = new RolePermissionRepository();

            //uzimanje permisija po roli
            permissions = rpr.GetRolePermissions(roleId);

            // Adding and deleting both depend on ProjectRiskNew. Viewing depends on
            // ProjectRiskView or ProjectViewAll, joined with a comma.
            btnAddActivity.Disabled = !GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectRiskNew);
            GridButtonColumn deleteColumn = grdRiskActivities.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn;
            deleteColumn.Visible = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectRiskNew);

            CheckPagePermission(permissions, PermissionConstants.ProjectRiskView + "," + PermissionConstants.ProjectViewAll);
        }
        /// <summary>
        /// Holds the grid row index passed to updateRowId during the delete confirmation, and is
        /// emptied after a deletion.
        /// </summary>
        string Zabrisanje = "";
    }
}
