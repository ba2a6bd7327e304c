/*
 * Manages which locations are linked to the project held in Session["CurrentProject"]. Page_Load
 * checks access and sends the user to Project.aspx when no project is in session. It fills the
 * location combo on first load and rebinds the grid and button permissions on every request.
 * Saving and deleting change ProjectProjectLocation rows, then reload the project from the
 * repository and put it back in session, so the grid and later requests see the change. Button and
 * column states come from the user's role on the project through GetProjectPermissions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GUI.Controls;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using ProjectManagement.Model.Constants;


namespace GUI.Pages
{
    public partial class ProjectLocation : BasePage
    {
        /// <summary>
        /// Used only to look up the user's membership row when permissions are resolved.
        /// </summary>
        private readonly ProjectManagementEntities entities = new ProjectManagementEntities();

        protected ProjectNavTest ProjectNavTest;
        protected System.Web.UI.WebControls.Literal Literal4;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.DropDownList ddlLocation;
        protected System.Web.UI.WebControls.LinkButton btnAddLocation;
        protected System.Web.UI.WebControls.RequiredFieldValidator ddlLocationRequired;
        protected System.Web.UI.WebControls.Literal Literal5;
        protected System.Web.UI.WebControls.Button btnSave;
        protected RadGrid grdProjectLocations;

        /// <summary>
        /// Set from session on each Page_Load; null when no project was chosen.
        /// </summary>
        private ProjectManagement.Model.EntityDataModel.Project currentProject;


        #region Events Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            var currentProjectSession = (ProjectManagement.Model.EntityDataModel.Project)Session["CurrentProject"];

            if (currentProjectSession != null)
            {
                currentProject = currentProjectSession;
                //projekat je privatan ako korisnik ne ucestvuje u projektu ne moze da vidi projekat
                var userbelongstoProject = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                // Non-members are refused a private project, and non-members with the ExternalUser
                // role are refused any project.
                if (!userbelongstoProject && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!userbelongstoProject && LoggedUser.RoleId == (long)ERole.ExternalUser) // manager svih kompanija
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }

            if (!Page.IsPostBack)
            {
                if (currentProjectSession != null)
                {
                    currentProject = currentProjectSession;
                }
                else
                {
                    currentProject = null;
                    // With false the rest of Page_Load still runs; RefreshGrid and
                    // ManagePermissions both do nothing on a null project.
                    Response.Redirect("/Pages/Project.aspx", false);
                    Context.ApplicationInstance.CompleteRequest();
                }

                RefreshCombos();
            }

            // The grid is rebound on every request, before any button or grid event handler runs.
            RefreshGrid();
            ManagePermissions();
        }

        protected void grdProjectLocationsItemCommand(object source, GridCommandEventArgs e)
        {
            var dataItem = e.Item as GridDataItem;
            if (dataItem != null)
            {
                //izvlacenje ID-a projektne lokacije, u slucaju brisanja
                var id = (long)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];

                //logika u slucaju Delete dugmeta
                if (e.CommandName == "Delete")
                {
                    // Permission is checked here as well, so a delete command that reaches the
                    // server is refused without ProjectLocationDelete or ProjectEditAll.
                    var activities = GetProjectPermissions();
                    if (!GuiHelpers.UserHasPermissions(activities, PermissionConstants.ProjectLocationDelete) &&
                        !GuiHelpers.UserHasPermissions(activities, PermissionConstants.ProjectEditAll))
                    {
                        ShowPopup(Resources.ProjectManagementUI.error_invalid_permission, false);
                        return;
                    }

                    new GenericRepository<ProjectProjectLocation>(LoggedUser).Delete(id);

                    //refresh projekta 
                    currentProject = new ProjectRepository().GetById(currentProject.Id);
                    // Page_Load reads the project from session, so storing the reloaded copy keeps
                    // later requests in step with the deletion.
                    Session["CurrentProject"] = currentProject;
                    RefreshGrid();
                }
            }
        }

        //klik na novo
        protected void BtnNewClick(object source, EventArgs e)
        {
            // Only puts the combo back on its first item.
            ClearFormData();
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Refresh grida od strane korisnika
        /// </summary>
        private void RefreshGrid()
        {
            if (currentProject != null && currentProject.ProjectProjectLocations != null)
            {
                // Only links without a DeactivationDate are listed.
                grdProjectLocations.DataSource = currentProject.ProjectProjectLocations.Where(pl => !pl.DeactivationDate.HasValue);
                grdProjectLocations.DataBind();
            }
        }

        /// <summary>
        /// Upisivanje vezane lokacije za projekat 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            // ParseToLong returns a nullable; a null or 0 fails the > 0 test and falls to the
            // popup below.
            var locationId = GuiHelpers.ParseToLong(ddlLocation.SelectedValue);

            if (locationId > 0 && currentProject != null && currentProject.ProjectProjectLocations != null)
            {
                //provera da li ne postoji vec lokacija
                var exists = currentProject.ProjectProjectLocations.Any(l => l.ProjectLocationId == locationId);

                //provera da li lokacija nije ranije dodata vec, pa samo nije obrisana
                var isAlreadySaved = currentProject.ProjectProjectLocations.FirstOrDefault(l => l.ProjectLocationId == locationId) != null;
                // A location may be added when it has no link yet or every link it has carries a
                // DeactivationDate: location 7 linked once and later deactivated passes and gets a
                // new row, while one active link shows the popup. isAlreadySaved gives the same
                // answer as exists.
                var isDeactivated = currentProject.ProjectProjectLocations.Where(l => l.ProjectLocationId == locationId).All(l => l.DeactivationDate != null);
                if (!exists || (isAlreadySaved && isDeactivated))
                {
                    var projectLocation = new ProjectProjectLocation();
                    projectLocation.ProjectId = currentProject.Id;
                    projectLocation.ProjectLocationId = locationId.Value;

                    new GenericRepository<ProjectProjectLocation>(LoggedUser).Save(projectLocation);
                    // Reloading picks up the new row, and the session copy lets later requests and
                    // RefreshGrid show it.
                    currentProject = new ProjectRepository().GetById(currentProject.Id);
                    Session["CurrentProject"] = currentProject;
                    RefreshGrid();
                    RefreshCombos();
                }
                else
                {
                    ShowPopup(Resources.ProjectManagementUI.Error_LocationAlreadyExist, false);
                }
            }
            else
            {
                // The same message is shown when nothing is selected or no project is loaded.
                ShowPopup(Resources.ProjectManagementUI.Error_LocationAlreadyExist, false);
            }
        }

        /// <summary>
        /// Pravljenje nove lokacije i vezivanje za projekat
        /// </summary>
        protected void BtnAddClick(object source, EventArgs e)
        {
            // Passes the current project id as pid along with comm=1.
            Response.Redirect("" + getVirtualPath() + "/CodeTables/ProjectLocationLists.aspx?comm=1&pid=" + currentProject.Id, false);
            Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Brisanje forme
        /// </summary>
        private void ClearFormData()
        {
            ddlLocation.SelectedIndex = 0;
        }

        /// <summary>
        /// Refresh comboboxa koji se koriste
        /// </summary>
        private void RefreshCombos()
        {
            GuiHelpers.SetComboData(ddlLocation,
                new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectLocation>(LoggedUser).GetAll(false), true,
                "Id",
                "NameLocalized");
        }

        /// <summary>
        /// Returns no permissions when no project is loaded.
        /// </summary>
        private List<Permission> GetProjectPermissions()
        {
            if (currentProject == null)
                return new List<Permission>();

            //project role
            long roleId = 0;
            // SingleOrDefault throws if the user has several membership rows for the project. The
            // role comes from that row first, then from an Admin user's own role, otherwise Guest.
            var userproject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id)
            .SingleOrDefault();
            if (userproject != null)
            {
                roleId = userproject.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                roleId = LoggedUser.RoleId;
            }
            else
            {
                roleId = (long)Roles.Guest;
            }

            return new RolePermissionRepository().GetRolePermissions(roleId);
        }

        private void ManagePermissions()
        {
            if (currentProject == null)
                return;

            var activities = GetProjectPermissions();

            // Adding a location, from the combo or through the location list page, needs
            // ProjectLocationNew.
            btnSave.Enabled = GuiHelpers.UserHasPermissions(activities, PermissionConstants.ProjectLocationNew);
            btnAddLocation.Enabled = GuiHelpers.UserHasPermissions(activities, PermissionConstants.ProjectLocationNew);

            // The delete column is governed by ProjectLocationDelete or ProjectEditAll, the same
            // pair the item command handler checks.
            GuiHelpers.SetGridColumnState(grdProjectLocations.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, activities,
                PermissionConstants.ProjectLocationDelete + "," + PermissionConstants.ProjectEditAll);

            CheckPagePermission(activities, PermissionConstants.ProjectLocationView + "," + PermissionConstants.ProjectViewAll);
        }

        #endregion
    }
}
