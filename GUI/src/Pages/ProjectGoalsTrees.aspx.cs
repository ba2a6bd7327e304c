/*
 * Uploads goals-tree documents for the project given by the pid query value and lists the ones
 * already stored. Files go under a per-project folder built from the ProjectGoalsTreesPath setting
 * plus "Project{pid}/", which is created on first load. Each upload is written to disk under a
 * generated name, and a ProjectGoalsTree record keeps that name, the original name and the
 * description. The grid and the latest-document link are filled from the project's stored records.
 * Buttons and page access follow the same role lookup as the other project pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.Web.UI;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Utilities.Config;
using Utilities.Text;
using GUI.Helpers;
using GUI.Shared;
using Utilities.IO;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class ProjectGoalsTree : BasePage
    {
        private readonly ProjectRepository repo = new ProjectRepository();

        private readonly ProjectManagementEntities entities = new ProjectManagementEntities();

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing project is logged before the redirect to the error page.
            if (currentProject==null)
            {
                Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
            }
            if (currentProject.Id > 0)
            {
                var isInProject = repo.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!isInProject && currentProject.IsPrivate)
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                else if (!isInProject && LoggedUser.RoleId.Equals(7)) //Read Only User 
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
            }
            // Example: for pid 5 the folder is the virtual root, then the configured path, then
            // "Project5/". Both the download link and the upload target use it.
            var path = getVirtualPath() + ConfigurationReader.Get("ProjectGoalsTreesPath") + "Project" + Request.QueryString["pid"] + "/";
            // The link is set on every request, so after an upload postback it points to the
            // newest stored document.
            var res = repo.GetLatestGoalsTreeById(long.Parse(Request.QueryString["pid"]));
            if (res != null)
            {
                lnkLatest.HRef = path + res.FileName;
            }
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pid"]))
                {
                    // The folder is created on first load so the save handler can write into it
                    // without checking.
                    if (!Directory.Exists(Server.MapPath(path)))
                    {
                        Directory.CreateDirectory(Server.MapPath(path));
                    }
                    ResetForm();
                }
                else
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                }
            }
            ManagePermissions();
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            var id = long.Parse(Request.QueryString["pid"]);
            var path = getVirtualPath() + ConfigurationReader.Get("ProjectGoalsTreesPath") + "Project" + Request.QueryString["pid"] + "/";
            try
            {
                if (docUpload.UploadedFiles != null)
                {
                    // Each uploaded file gets its own record; all of them share the one
                    // description typed in the form.
                    foreach (UploadedFile file in docUpload.UploadedFiles)
                    {
                        var p = new ProjectManagement.Model.EntityDataModel.ProjectGoalsTree();
                        // The stored name is the String.Random(null, 10) result followed by the
                        // original name with spaces turned into underscores. For "my plan.pdf" it
                        // ends in "my_plan.pdf". The prefix keeps same-named uploads apart on
                        // disk.
                        var r = Utilities.Text.String.Random(null, 10) + file.FileName.Replace(" ", "_");
                        File.WriteAllBytes(string.Format("{0}{1}", Server.MapPath(path), r), StreamHelper.ReadFully(file.InputStream));
                        p.ProjectId = id;
                        p.Description = txtDescription.Text;
                        p.FileName = r;
                        // The original file name is kept separately as DocumentName, while
                        // FileName holds the name on disk that the link uses.
                        p.DocumentName = file.FileName;
                        new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectGoalsTree>(LoggedUser).Save(p);
                    }
                    ShowPopupAc(Resources.ProjectManagementUI.Common_SaveSuccess, false);
                    // Resetting clears the description and rebinds the grid so the new documents
                    // show at once.
                    ResetForm();
                }
                else
                {
                    ShowPopup(Resources.ProjectManagementUI.Error_DocNotSeleted, true);
                }
            }
            catch (Exception exception)
            {
                // Any failure in writing or saving goes to the error page after logging, rather
                // than to a popup.
                Logger.LogException(exception);
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_DocUploadFail);
            }
        }

        protected void BtnNewClick(object source, EventArgs e)
        {
            ResetForm();
        }

        private void RefreshData()
        {
            var id = long.Parse(Request.QueryString["pid"]);
            var documents = repo.GetGoalsTreesByProjectId(id);
            if (documents != null)
            {
                grdDocuments.DataSource = documents;
                grdDocuments.DataBind();
            }
        }

        private void ResetForm()
        {
            txtDescription.Text = "";
            RefreshData();
        }

        /// <summary>
        /// Called by the grid when it needs its data again, for example on paging. The source is
        /// set only when the project has at least one document.
        /// </summary>
        protected void grdDocuments_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            var id = long.Parse(Request.QueryString["pid"]);
            var documents = repo.GetGoalsTreesByProjectId(id);
            if (documents != null && documents.Count > 0)
            {
                grdDocuments.DataSource = documents;
            }
        }

        /// <summary>
        /// Resolves the role the same way as the expense page: the project membership role first,
        /// then Admin for global admins, otherwise ERole.User. Save and New both need the
        /// new-goals-tree permission or ProjectEditAll. Viewing the page needs the goals-tree view
        /// permission or ProjectViewAll.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;
            var userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id
                                                     && p.ProjectId == currentProject.Id).SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

            var permissions = new List<Permission>();
            if (userProject != null)
            {
                roleId = userProject.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin) //Admin
                {
                    roleId = LoggedUser.RoleId;
                }
                else
                {
                    roleId = (long)ERole.User; //Viewer
                }
            }

            permissions = new RolePermissionRepository().GetRolePermissions(roleId);
            GuiHelpers.SetControlState(btnSave, permissions, PermissionConstants.ProjectTargetTreeNew + "," + PermissionConstants.ProjectEditAll);
            GuiHelpers.SetControlState(btnNew, permissions, PermissionConstants.ProjectTargetTreeNew + "," + PermissionConstants.ProjectEditAll);

            CheckPagePermission(permissions, PermissionConstants.ProjectTargetTreeView + "," + PermissionConstants.ProjectViewAll);
        }
    }
}
