/*
 * Stores uploaded problem-tree documents for a project in a per-project folder and lists them in a
 * grid. Page_Load checks membership and builds the folder path from the configured base path and
 * the pid query value. It links the latest stored file, and on the first request creates the
 * folder and binds the grid. BtnSaveClick writes each uploaded file under a random prefix and
 * saves one ProjectProblemTree record per file. ManagePermissions sets both buttons from the
 * user's role on every request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Repository;
using Telerik.Web.UI;
using Utilities;
using ProjectManagement.Model.EntityDataModel;
using GUI.Helpers;
using ProjectManagement.Model.Constants;



namespace GUI.Pages
{
    public partial class ProjectProblemsTree : Shared.BasePage
    {
        /// <summary>
        /// Shared by page load, grid binding and the latest-file lookup.
        /// </summary>
        private ProjectRepository repo = new ProjectRepository();
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.currentProject == null)
            {
                Utilities.IO.Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
            }
            // Members always pass; non-members are refused for a private project or an
            // ExternalUser global role.
            if (this.currentProject.Id > 0)
            {
                //check user project permissions
                bool belongs = this.repo.GetUserBelongsProjectById(LoggedUser.Id, this.currentProject.Id);
                if (!belongs && currentProject.IsPrivate)
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!belongs && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }
            // With made-up values, a virtual root of "/", a configured path of "Docs/Trees/" and
            // pid 7 give "/Docs/Trees/Project7/".
            string virtualPath = this.getVirtualPath() + Utilities.Config.ConfigurationReader.Get("ProjectProblemTreesPath") + "Project" + Request.QueryString["pid"] + "/";
            // long.Parse requires pid to be a numeric query value at this point.
            ProjectProblemTree latest = repo.GetLatestProblemTreeById(long.Parse(Request.QueryString["pid"]));

            // The link is set on every request, so it follows the newest file after a save.
            if (latest != null)
            {
                this.lnkLatest.HRef = virtualPath + latest.FileName;
            }

            if (!Page.IsPostBack)
            {
                if (!String.IsNullOrEmpty(Request.QueryString["pid"]))
                {
                    // The folder is created on the first request, so BtnSaveClick can write into
                    // it later.
                    if (!System.IO.Directory.Exists(Server.MapPath(virtualPath)))
                    {
                        System.IO.Directory.CreateDirectory(Server.MapPath(virtualPath));
                    }
                    this.ResetForm();
                }
                else
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                }
            }
            this.ManagePermissions();
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            long pid = long.Parse(Request.QueryString["pid"]);
            string virtualPath = this.getVirtualPath() + Utilities.Config.ConfigurationReader.Get("ProjectProblemTreesPath") + "Project" + pid + "/";
           
                try
                {
                    // An empty collection is not null, so it reaches the success popup without
                    // saving anything.
                    if (docUpload.UploadedFiles != null)
                    {
                        foreach (UploadedFile file in docUpload.UploadedFiles)
                        {
                            ProjectProblemTree newProblemTree = new ProjectProblemTree();
                            // Path.GetFileName drops any client folder, and spaces become
                            // underscores; "my tree.pdf" is stored as the random prefix followed
                            // by "my_tree.pdf".
                            string newFileName = Utilities.Text.String.Random(null, 10) + System.IO.Path.GetFileName(file.FileName).Replace(" ", "_");
                            // The file is written to disk before its record is saved.
                            System.IO.File.WriteAllBytes(string.Format("{0}{1}", Server.MapPath(virtualPath), newFileName), Utilities.IO.StreamHelper.ReadFully(file.InputStream));

                            newProblemTree.ProjectId = pid;
                            newProblemTree.Description = txtDescription.Text;
                            newProblemTree.FileName = newFileName;
                            // DocumentName keeps the client's name as sent, while FileName holds
                            // the stored name used by the latest link.
                            newProblemTree.DocumentName = file.FileName;
                            new GenericRepository<ProjectProblemTree>(LoggedUser).Save(newProblemTree);
                        }
                        ShowPopupAc(Resources.ProjectManagementUI.Common_SaveSuccess, false);
                        // ResetForm clears the description and rebinds the grid, so the new rows
                        // appear.
                        this.ResetForm();           
                    }
                    else
                    {
                        ShowPopup(Resources.ProjectManagementUI.Error_DocNotSeleted, true);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while writing or saving is logged and ends on the error page.
                    Utilities.IO.Logger.LogException(ex);
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_DocUploadFail);
                }
        }

        protected void BtnNewClick(object source, EventArgs e)
        {

            ResetForm();
        }

        private void RefreshData()
        {
            // Binds explicitly with DataBind, unlike the NeedDataSource handler; a null list
            // leaves the grid as it was.
            List<ProjectProblemTree> list = repo.GetProblemTreesByProjectId(long.Parse(Request.QueryString["pid"]));
            if (list != null)
            {
                this.grdDocuments.DataSource = list;
                this.grdDocuments.DataBind();
            }
        }

        private void ResetForm()
        {
            this.txtDescription.Text = "";
            this.RefreshData();
        }

        protected void grdDocuments_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            List<ProjectProblemTree> list =  repo.GetProblemTreesByProjectId(long.Parse(Request.QueryString["pid"]));
            // An empty list leaves DataSource unchanged.
            if (list != null && list.Count > 0)
            {
                this.grdDocuments.DataSource = list;
            }
        }

        #region [ Permissions ]

        /// <summary>
        /// Uses the same role selection as the other project pages: project role, else
        /// administrator role, else Guest.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;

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

            // Save and New are both gated by any of the same three codes: document edit, document
            // new or project edit-all.
            GUI.Helpers.GuiHelpers.SetControlState(this.btnSave, permissions, PermissionConstants.ProjectDocumentsEdit + "," + PermissionConstants.ProjectDocumentsNew + "," + PermissionConstants.ProjectEditAll);
            GUI.Helpers.GuiHelpers.SetControlState(this.btnNew, permissions, PermissionConstants.ProjectDocumentsEdit + "," + PermissionConstants.ProjectDocumentsNew + "," + PermissionConstants.ProjectEditAll);

            // Page access needs the problem-tree view code or the project view-all code.
            CheckPagePermission(permissions, PermissionConstants.ProjectProblemsTreeView + "," + PermissionConstants.ProjectViewAll);
        }

        #endregion
    }
}
