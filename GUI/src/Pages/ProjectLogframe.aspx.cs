/*
 * Shows and edits the logframe matrix of the project held in session, keeps its versions, and
 * lists them in a grid. Page_Load checks membership, then on the first request loads the logframe
 * named by the logframeId query value, or the one flagged as last version. SetFormData copies that
 * logframe into text boxes and hidden fields. The hidden fields carry its id, version and flag
 * across postbacks, so BtnSaveClick can reload the stored record, write the boxes back and
 * redirect to it. BtnNewClick unflags the stored logframe and saves its NewVersion.
 * ManagePermissions runs on each request.
 */
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using GUI.Helpers;
using ProjectManagement.Model.Constants;



namespace GUI.Pages
{
    public partial class ProjectLogframe : Shared.BasePage
    {
        /// <summary>
        /// The logframe shown or saved in this request; it is not kept between requests, so each
        /// handler rebuilds it from txtLogframeId or the query string.
        /// </summary>
        private Logframe logframe ;
        /// <summary>
        /// Context used only by the role lookups in ManagePermissions.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The project comes from session and may be null; the membership checks run only when
            // it is present, and a null project ends in a redirect further down.
            Project project = (Project)Session["CurrentProject"];
            if (project != null)
            {
                //check user project permissions
                this.currentProject = project;
                // Members always pass; a non-member is sent to the error page if the project is
                // private, or if the user's global role is ExternalUser.
                bool belongs = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!belongs && currentProject.IsPrivate)
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!belongs && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }
            // On postbacks the text boxes keep their posted values, so the logframe is loaded into
            // the form only on the first request.
            if (!Page.IsPostBack)
            {
                if (project != null)
                {
                    this.currentProject = project;

                    if (!string.IsNullOrEmpty(Request.QueryString["logframeId"]))
                    {
                        // The id is searched only among this project's logframes, so an id from
                        // another project, or one that does not parse, gives null and SetFormData
                        // leaves the form unfilled.
                        this.logframe = this.currentProject.Logframes.ToList().FirstOrDefault(t => t.Id == Helpers.GuiHelpers.ParseToLong(Request.QueryString["logframeId"]));
                        SetFormData();
                    }
                    else
                    {
                        // Without a logframeId the page opens on the current version, creating an
                        // unsaved one if none exists.
                        ShowActiveLogframe();
                    }
                }
                else
                {
                    this.currentProject = null;
                    // Redirect with false plus CompleteRequest skips the remaining pipeline events
                    // without aborting the thread.
                    this.Response.Redirect("/Pages/Project.aspx", false);
                    this.Context.ApplicationInstance.CompleteRequest();
                }
            }
            if (project == null)
            {
                // Redirect with true ends the response here, so ManagePermissions is never reached
                // without a project.
                this.Response.Redirect("/Pages/Project.aspx", true);
            }
            this.ManagePermissions();
        }

        private void ShowActiveLogframe()
        {
            if (currentProject.Logframes != null)
            {
                // IsLastVersion is nullable and null counts as false; if several logframes are
                // flagged, the first in collection order is taken.
                this.logframe = currentProject.Logframes.FirstOrDefault(l => l.IsLastVersion.GetValueOrDefault(false));

                if (this.logframe == null)
                {
                    // This instance is not saved here; its unsaved Id goes into txtLogframeId, and
                    // BtnSaveClick treats any id that is not above zero as a new record.
                    this.logframe = new Logframe { ProjectId = currentProject.Id, IsLastVersion = true, Version = 1 };
                }

                this.SetFormData();
            }
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            // A missing or unparsable hidden id gives null, which GetValueOrDefault turns into 0,
            // so the else branch creates a new logframe.
            long? logId = Helpers.GuiHelpers.ParseToLong(txtLogframeId.Value);
            if (logId.GetValueOrDefault(0) > 0)
            {
                this.logframe = new GenericRepository<Logframe>(this.LoggedUser).GetById(logId.Value);
                // A posted id whose logframe is missing or belongs to another project is refused
                // before any field is overwritten.
                if (this.logframe == null || this.logframe.ProjectId != currentProject.Id)
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                    return;
                }
            }
            else
            {
                this.logframe = new Logframe();
            }
            this.logframe.ActivityAssumptions = this.txtActivityAssumptions.Text;
            this.logframe.ActivityIndicators = this.txtActivityIndicators.Text;
            this.logframe.ActivityTitle = this.txtActivityTitle.Text;
            this.logframe.ActivityVerificationSource = this.txtActivityVerificationSource.Text;
            this.logframe.ResultAssumptions = this.txtResultAssumptions.Text;
            this.logframe.ResultIndicators = this.txtResultIndicators.Text;
            this.logframe.ResultTitle = this.txtResultTitle.Text;
            this.logframe.ResultVerificationSource = this.txtResultVerificationSource.Text;
            this.logframe.SpecificGoalAssumptions = this.txtSpecificGoalAssumptions.Text;
            this.logframe.SpecificGoalIndicators = this.txtSpecificGoalIndicators.Text;
            this.logframe.SpecificGoalTitle = this.txtSpecificGoalTitle.Text;
            this.logframe.SpecificGoalVerificationSource = this.txtSpecificGoalVerificationSource.Text;
            this.logframe.CommonGoalAssumptions = this.txtCommonGoalAssumptions.Text;
            this.logframe.CommonGoalIndicators = this.txtCommonGoalIndicators.Text;
            this.logframe.CommonGoalTitle = this.txtCommonGoalTitle.Text;
            this.logframe.CommonGoalVerificationSource = this.txtCommonGoalVerificationSource.Text;
            // Set on both paths, so a new logframe is attached to the current project.
            this.logframe.ProjectId = currentProject.Id;

            // Both values come back from the hidden fields written by SetFormData; when Version or
            // IsLastVersion was null, the field holds an empty string and Parse throws
            // FormatException.
            this.logframe.Version = int.Parse(txtVersion.Value);
            this.logframe.IsLastVersion = bool.Parse(txtIsLastVersion.Value);

            this.logframe.Assumptions = txtAssumptions.Text;

            new GenericRepository<Logframe>(this.LoggedUser).Save(this.logframe);

            currentProject = new ProjectRepository().GetById(currentProject.Id);

            // Redirecting to the same page with logframeId makes the next GET reload the saved
            // record through the query-string branch of Page_Load.
            this.Response.Redirect(this.Request.Url.LocalPath + "?pid=" + currentProject.Id + "&logframeId=" + logframe.Id, false);
            this.Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Works only on a saved logframe of the current project; otherwise it returns silently
        /// without any message.
        /// </summary>
        protected void BtnNewClick(object source, EventArgs e)
        {
            long? logId = Helpers.GuiHelpers.ParseToLong(txtLogframeId.Value);
            if (logId.GetValueOrDefault(0) <= 0)
            {
                return;
            }
            this.logframe = new GenericRepository<Logframe>(this.LoggedUser).GetById(logId.Value);
            if (this.logframe == null || this.logframe.ProjectId != currentProject.Id)
            {
                return;
            }
            // The old version is unflagged and saved before its NewVersion is saved, and
            // SetFormData then shows NewVersion.
            logframe.IsLastVersion = false;
            new GenericRepository<Logframe>(LoggedUser).Save(logframe);

            logframe = logframe.NewVersion;
            new GenericRepository<Logframe>(LoggedUser).Save(logframe);

            this.SetFormData();


            // The project is reloaded so the grid source below reads the updated Logframes
            // collection.
            currentProject = new ProjectRepository().GetById(currentProject.Id);
            // The handler is called directly with null arguments; it only reads currentProject and
            // assigns the grid's DataSource.
            this.grdLogframeList_OnNeedDataSource(this, null);
        }

        /// <summary>
        /// Copies the current logframe into the form and hidden fields; a null logframe leaves
        /// every control unchanged.
        /// </summary>
        private void SetFormData()
        {
            if (this.logframe != null)
            {
                this.txtLogframeId.Value = this.logframe.Id.ToString();
                this.txtActivityAssumptions.Text = this.logframe.ActivityAssumptions;
                this.txtActivityIndicators.Text = this.logframe.ActivityIndicators;
                this.txtActivityTitle.Text = this.logframe.ActivityTitle;
                this.txtActivityVerificationSource.Text = this.logframe.ActivityVerificationSource;
                this.txtResultAssumptions.Text = this.logframe.ResultAssumptions;
                this.txtResultIndicators.Text = this.logframe.ResultIndicators;
                this.txtResultTitle.Text = this.logframe.ResultTitle;
                this.txtResultVerificationSource.Text = this.logframe.ResultVerificationSource;
                this.txtSpecificGoalAssumptions.Text = this.logframe.SpecificGoalAssumptions;
                this.txtSpecificGoalIndicators.Text = this.logframe.SpecificGoalIndicators;
                this.txtSpecificGoalTitle.Text = this.logframe.SpecificGoalTitle;
                this.txtSpecificGoalVerificationSource.Text = this.logframe.SpecificGoalVerificationSource;
                this.txtCommonGoalAssumptions.Text = this.logframe.CommonGoalAssumptions;
                this.txtCommonGoalIndicators.Text = this.logframe.CommonGoalIndicators;
                this.txtCommonGoalTitle.Text = this.logframe.CommonGoalTitle;
                this.txtCommonGoalVerificationSource.Text = this.logframe.CommonGoalVerificationSource;

                this.txtAssumptions.Text = this.logframe.Assumptions;

                // For Version 3 the label reads the localized Common_Version text followed by "
                // 3"; a null Version gives an empty label.
                this.lblVersion.Text = this.logframe.Version != null ? string.Format(GetLexicalItem("Common_Version") + " {0}", this.logframe.Version) : string.Empty;
                this.txtVersion.Value = this.logframe.Version.ToString();

                this.txtIsLastVersion.Value = this.logframe.IsLastVersion.ToString();
                // Older versions are read-only, so Save and New are hidden; this method only hides
                // them and never makes them visible.
                if (!this.logframe.IsLastVersion.GetValueOrDefault(false))
                {
                    this.btnNew.Visible = false;
                    this.btnSave.Visible = false;
                }
            }
        }

        protected void grdLogframeList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var dataItem = e.Item as GridDataItem;
            if (dataItem != null)
            {
                // Reads the row's Id data key; the cast requires that key to hold a long.
                long logframeId = (long)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                if (e.CommandName == Telerik.Web.UI.RadGrid.DeleteCommandName)
                {
                    // After deleting, the project is reloaded so the rebuilt grid source no longer
                    // lists the deleted logframe.
                    new GenericRepository<Logframe>(LoggedUser).Delete(logframeId);
                    currentProject = new ProjectRepository().GetById(currentProject.Id);

                    this.grdLogframeList_OnNeedDataSource(this, null);
                    return;
                }
                if (e.CommandName == Telerik.Web.UI.RadGrid.SelectCommandName)
                {
                    // Select opens the chosen logframe through the logframeId query value handled
                    // in Page_Load.
                    Response.Redirect(string.Format("/Pages/ProjectLogframe.aspx?pId={0}&logframeId={1}", currentProject.Id, logframeId), false);
                    this.Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        protected void grdLogframeList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Only logframes without a DeactivationDate are listed.
            SetDataSource(this.currentProject.Logframes.Where(lf => !lf.DeactivationDate.HasValue).ToList());
        }

        /// <summary>
        /// A null list leaves the grid's previous DataSource in place.
        /// </summary>
        private void SetDataSource(List<Logframe> logframes)
        {
            if (logframes != null)
            {
                this.grdLogframeList.DataSource = logframes;
            }
        }

        #region [ Permissions ]

        /// <summary>
        /// Picks one role: the user's role in this project if they are a member, else the global
        /// role for an ApplicationAdministrator, else Guest. It then derives button and column
        /// states from that role's permissions.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;

            // SingleOrDefault throws if more than one UserProject row matches this user and
            // project.
            UserProject userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            Project project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<ProjectManagement.Model.EntityDataModel.Permission> permissions = new List<ProjectManagement.Model.EntityDataModel.Permission>();
            //if the User is NOT in the Project, the Permissions will be the ones for Guest, 
            if (userProject != null)
            {
                roleId = userProject.RoleId;
            }
            //unless it is Admin
            else if (this.LoggedUser.RoleId == (long)BaseEnum.RoleType.ApplicationAdministrator)
            {
                roleId = LoggedUser.RoleId;
            }
            else
            {
                roleId = (long)BaseEnum.RoleType.Guest;
            }
            permissions = new RolePermissionRepository().GetRolePermissions(roleId);

            // Save and New are gated separately by the edit and new permissions; the select column
            // gets a comma-joined list of three codes, and the delete column is shown only with
            // the delete permission.
            this.btnSave.Enabled = Helpers.GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectLogMatrixEdit);
            this.btnNew.Enabled = Helpers.GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectLogMatrixNew);
            GUI.Helpers.GuiHelpers.SetGridColumnState(
                     this.grdLogframeList.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn,
                     permissions,
                     PermissionConstants.ProjectLogMatrixEdit + "," + PermissionConstants.ProjectLogMatrixView + "," + PermissionConstants.ProjectEditAll);
            (this.grdLogframeList.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn).Visible =
                    Helpers.GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectLogMatrixDelete);

            // The page check receives the view codes joined by a comma.
            CheckPagePermission(permissions, PermissionConstants.ProjectLogMatrixView + "," + PermissionConstants.ProjectViewAll);
        }

        #endregion
    }
}
