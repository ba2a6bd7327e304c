/*
 * Lets the user reorder the child activities of the activity named by the aid query value and
 * stores the order as OrdinalNumber. Page_Load checks membership and, on the first request, binds
 * the children to the tree view by name and id. BtnSaveClick walks the top-level nodes in their
 * current order and saves each position inside one transaction, then rebinds the tree from the
 * repository. ManagePermissions enables Save only with the activity edit permission.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using Telerik.Web.UI;
using GUI.Helpers;
using Utilities.IO;
using ProjectManagement.Model.Constants;


namespace GUI.Pages
{
    public partial class SubActivities : Shared.BasePage
    {
        /// <summary>
        /// Loads child activities for binding and the single activities updated on save.
        /// </summary>
        private ActivityRepository repo = new ActivityRepository();
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.currentProject == null)
            {
                Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
            }
            if (this.currentProject.Id > 0)
            {
                //check user project permissions
                bool belongs = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, this.currentProject.Id);
                // Members always pass; non-members are refused for a private project or an
                // ExternalUser global role.
                if (!belongs && currentProject.IsPrivate)
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!belongs && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }
            if (!Page.IsPostBack)
            {
                if (!String.IsNullOrEmpty(Request.QueryString["aid"]))
                {
                    List<Activity> childActivities = repo.GetChildActivities(long.Parse(Request.QueryString["aid"]));
                    // With no children the tree stays unbound, so BtnSaveClick finds no nodes and
                    // does nothing.
                    if (childActivities != null && childActivities.Count > 0)
                    {
                        this.treeView.DataTextField = "Name";
                        this.treeView.DataValueField = "Id";
                        this.treeView.DataSource = childActivities;
                        this.treeView.DataBind();
                    }
                }
                else
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ActivityMustBeSelected);
                }
            }
            this.ManagePermissions();
        }

        /// <summary>
        /// Repeats the first-load binding so the tree reflects the order just stored.
        /// </summary>
        private void RebindTreeView()
        {
            if (!String.IsNullOrEmpty(Request.QueryString["aid"]))
            {
                List<Activity> childActivities = repo.GetChildActivities(long.Parse(Request.QueryString["aid"]));
                if (childActivities != null && childActivities.Count > 0)
                {
                    this.treeView.DataTextField = "Name";
                    this.treeView.DataValueField = "Id";
                    this.treeView.DataSource = childActivities;
                    this.treeView.DataBind();
                }
            }
            else
            {
                this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ActivityMustBeSelected);
            }
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            // Only top-level nodes are walked; a node's Value is the activity Id bound through
            // DataValueField.
            if (this.treeView.Nodes != null && this.treeView.Nodes.Count > 0)
            {
                // The saves take effect only if Complete is reached; an exception skips Complete,
                // and the transaction is rolled back when the scope is disposed.
                using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope())
                {
                    try
                    {
                        foreach (RadTreeNode node in this.treeView.Nodes)
                        {
                            Activity activity = repo.GetById(long.Parse(node.Value));
                            if (activity != null)
                            {
                                // The node's zero-based position becomes a one-based ordinal; the
                                // third node gets 3.
                                activity.OrdinalNumber = node.Index + 1;
                                new GenericRepository<Activity>(LoggedUser).Save(activity);
                            }
                        }
                        // Rebinding and the popup happen inside the scope, before Complete.
                        RebindTreeView();
                        ShowPopup(Resources.ProjectManagementUI.Common_SaveSuccess, false);
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        scope.Dispose();
                        Logger.LogException(ex);
                        ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                    }
                }
            }
        }

        #region [ Permissions ]

        /// <summary>
        /// Role selection follows the other pages: project role, else administrator role, else
        /// Guest.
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

            // Saving needs ActivityEdit, while page access accepts the activity view code, the
            // activity edit code or the project view-all code.
            this.btnSave.Enabled = Helpers.GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityEdit);

            CheckPagePermission(permissions, PermissionConstants.ActivityView + "," + PermissionConstants.ActivityEdit + "," + PermissionConstants.ProjectViewAll);
        }

        #endregion
    }
}
