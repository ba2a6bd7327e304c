/*
 * Shows the child activities of the activity named by the "aid" query value in a Telerik tree view
 * and saves their order. Page_Load first checks the request: an error flag, the session user,
 * project selection and project privacy. On first load it binds the tree, and on every request it
 * applies role permissions through ManagePermissions. BtnSaveClick writes each root node's
 * position back as that activity's ordinal number inside a transaction, then rebinds the tree from
 * the repository.
 */
using Repository;
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Web.UI;
using Utilities.IO;
using GUI.Helpers;
using GUI.Shared;
using System.Transactions;
using System.Web.UI;
using Resources;

namespace GUI.Pages
{
    public partial class GanttSubActivities : BasePage
    {
        private ActivityRepository repo = new ActivityRepository();
        /// <summary>
        /// Context used by ManagePermissions for the membership and project lookups; it is separate
        /// from the one the repositories use.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(Request.QueryString["error"]))
            {
                // Only registers a client script that closes the window, and the rest of Page_Load
                // still runs on this request.
                CloseRadWindow();
            }

            if (Session["CurrentUser"] == null)
            {
                CloseRadWindow();
            }

            if (currentProject == null)
            {
                Logger.LogException(new Exception(ProjectManagementUI.error_project_pages_unavailable));
                this.RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
            }
            // Membership is checked only for projects with a positive Id. A non-member is refused
            // if the project is private, or if the user's own role is Private.
            if (currentProject.Id > 0)
            {
                bool projectbelongsuser = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!projectbelongsuser && currentProject.IsPrivate)
                {
                    this.RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!projectbelongsuser && LoggedUser.RoleId == (long)UserRoles.Private)
                {
                    this.RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                }
            }

            if (!this.Page.IsPostBack)
            {
                if (!String.IsNullOrEmpty(Request.QueryString["aid"]))
                {
                    Activity parentActivity = repo.GetById(Int64.Parse(Request.QueryString["aid"]));
                    // Children are loaded only when the parent exists and belongs to the current
                    // project. A non-numeric aid makes Int64.Parse throw a FormatException.
                    List<Activity> activities = parentActivity != null && parentActivity.ProjectId == currentProject.Id ? repo.GetChildActivities(parentActivity.Id) : null;

                    // With no children the tree stays empty, so BtnSaveClick finds no nodes and
                    // saves nothing.
                    if (activities != null && activities.Count > 0)
                    {
                        treeView.DataTextField = "Name";
                        treeView.DataValueField = "Id";
                        treeView.DataSource = activities;
                        treeView.DataBind();
                    }
                }
                else
                {
                    this.RedirectToErrorPageGantt(ProjectManagementUI.Error_ActivityMustBeSelected);
                }
            }

            // Runs on postbacks too, so the save button state and the page permission check are
            // applied again on every request.
            ManagePermissions();
        }

        private void CloseRadWindow()
        {
            // The handler removes itself after it runs, so closeWin fires once rather than on
            // every later client load event.
            string script = "function f(){closeWin(); Sys.Application.remove_load(f);}Sys.Application.add_load(f);";
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "key", script, true);
        }

        private void RebindTreeView()
        {
            if (!String.IsNullOrEmpty(Request.QueryString["aid"]))
            {
                // Reloads the children after saving so the tree shows the order as it was stored.
                List<Activity> activities = repo.GetChildActivities(Int64.Parse(Request.QueryString["aid"]));

                if (activities != null && activities.Count > 0)
                {
                    treeView.DataTextField = "Name";
                    treeView.DataValueField = "Id";
                    treeView.DataSource = activities;
                    treeView.DataBind();
                }
            }
            else
            {
                this.RedirectToErrorPageGantt(ProjectManagementUI.Error_ActivityMustBeSelected);
            }
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            if (treeView.Nodes != null && treeView.Nodes.Count > 0)
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    try
                    {
                        // Only root nodes are visited. Index is zero-based, so the node in third
                        // position gets OrdinalNumber 3.
                        foreach (RadTreeNode node in treeView.Nodes)
                        {
                            Activity activity = repo.GetById(Int64.Parse(node.Value));
                            // Nodes whose activity is missing or belongs to another project are
                            // skipped and keep their old ordinal.
                            if (activity != null && activity.ProjectId == currentProject.Id)
                            {
                                activity.OrdinalNumber = node.Index + 1;
                                new GenericRepository<Activity>(LoggedUser).Save(activity);
                            }
                        }

                        //Ukoliko se zavrsi gore sve potvrdjujem transakciju
                        RebindTreeView();
                        ShowPopupAc(ProjectManagementUI.Common_SaveSuccess, false);
                        // Complete is reached only if every save, the rebind and the popup
                        // succeed. If any of them throws, the scope ends without Complete and the
                        // work enlisted in it is rolled back.
                        ts.Complete();
                    }
                    catch (Exception exe)
                    {
                        ts.Dispose();
                        Logger.LogException(exe);
                        ShowPopupAc(ProjectManagementUI.Common_SaveError, true);
                    }
                }
            }
        }

        private void ManagePermissions()
        {
            long roleId = 0;
            // SingleOrDefault throws if more than one membership row matches this user and
            // project.
            UserProject projectUser = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> userPermissions = new List<Permission>();
            if (projectUser != null)
            {
                // A project membership role takes precedence over the global role. Administrator
                // applies only without membership, and everyone else gets Guest permissions.
                roleId = projectUser.RoleId;
            }
            else if (LoggedUser.RoleId == (long)UserRoles.Administrator)
            {
                roleId = LoggedUser.RoleId;
            }
            else
            {
                roleId = (long)UserRoles.Guest;
            }
            userPermissions = new RolePermissionRepository().GetRolePermissions(roleId);
            btnSave.Enabled = GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityEdit);
            CheckPagePermission(userPermissions, PermissionConstants.ActivityView + "," + PermissionConstants.ActivityEdit + "," + PermissionConstants.ProjectViewAll);
        }
    }
}
