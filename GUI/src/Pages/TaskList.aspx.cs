/*
 * Shows a project's active tasks in a Telerik RadGrid, with open, delete and export actions. On
 * the first load the project comes from the pId query string. The access checks and
 * ManagePermissions run on every request. A delete happens at once on the first postback, with no
 * confirmation step, file removal or notification, and the grid is rebound afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using GUI.Shared;
using Resources;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class TaskList : BasePage
    {
        ProjectManagementEntities entities = new ProjectManagementEntities();
        protected void Page_Load(object sender, EventArgs e)
        {
            // This membership check runs on every request, using whatever currentProject holds
            // when loading starts. That happens before the first-load branch below replaces the
            // project from the query string.
            if (currentProject.Id > 0)
            {
                bool ret = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                // A non-member is redirected only for a private project or a global ExternalUser
                // role.
                if (!ret && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!ret && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                }
            }
            if (!Page.IsPostBack)
            {
                // An empty or missing pId leads to the error page. A non-numeric pId such as "abc"
                // makes long.Parse throw.
                if (!string.IsNullOrEmpty(Request.QueryString["pId"]))
                {
                    currentProject = new ProjectRepository().GetById(long.Parse(Request.QueryString["pId"]));
                }
                else
                {
                    currentProject = null;
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
                }
            }
            ManagePermissions();
        }

        protected void grdTaskList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            // Both commands read the task Id from the grid's data keys for the clicked row; header
            // and other non-data items are skipped.
            var dataItem = e.Item as GridDataItem;
            if (dataItem != null)
            {
                long id = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                if (e.CommandName == "Delete")
                {
                    // The task is deleted immediately and the grid is rebound from TaskRepository,
                    // so the row disappears in this response.
                    var genericProjectRepo = new GenericRepository<Task>(LoggedUser);
                    genericProjectRepo.Delete(id);

                    var tasks = new TaskRepository().GetAllActiveByProjectId(currentProject.Id);
                    grdTaskList.DataSource = tasks;
                    grdTaskList.DataBind();
                }
                else if (e.CommandName == "Select")
                {
                    // endResponse false plus CompleteRequest ends the request without aborting the
                    // thread. Project 42 with task 9 goes to ProjectTask.aspx?pId=42&taskId=9.
                    Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectTask.aspx?pId={0}&taskId={1}", currentProject.Id, id), false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        protected void grdTaskList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Active tasks are those whose DeactivationDate is null, taken from the project's
            // Tasks collection instead of a repository query.
            SetDataSource(currentProject.Tasks.Where(p => p.DeactivationDate == null).ToList());

        }

        #region Set Data Source to Grid
        /// <summary>
        /// Sets the data source.
        /// </summary>
        /// <param name="tasks">The tasks.</param>
        private void SetDataSource(List<Task> tasks)
        {
            if (tasks != null)
            {
                grdTaskList.DataSource = tasks;
            }
        }
        #endregion

        protected void BtnPdfClick(object sender, EventArgs e)
        {
            // The state of chkShowAllData is passed as the third argument in all three exports.
            ExportPdf(grdTaskList, ProjectManagementUI.Common_TasksListForProject + " " + currentProject.Name, chkShowAllData.Checked);
        }

        protected void BtnExcelClick(object sender, EventArgs e)
        {
            ExportExcel(grdTaskList, ProjectManagementUI.Common_TasksListForProject + " " + currentProject.Name, chkShowAllData.Checked);
        }

        protected void BtnWordClick(object sender, EventArgs e)
        {
            ExportWord(grdTaskList, ProjectManagementUI.Common_TasksListForProject + " " + currentProject.Name, chkShowAllData.Checked);
        }

        /// <summary>
        /// Manages the permissions.
        /// </summary>
        private void ManagePermissions()
        {
            // The role comes from the user's membership row, else Admin for a global admin, else
            // ERole.User. Here only the delete column and the page-level view check depend on it.
            long roleId = 0;
            var userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> permissions = new List<Permission>();

            if (userProject != null)
            {
                roleId = userProject.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin) //admin invokator moze da edituje
                {
                    roleId = LoggedUser.RoleId;
                }
                else
                {
                    roleId = (long)ERole.User;
                }
            }

            permissions = new RolePermissionRepository().GetRolePermissions(roleId);

            GUI.Helpers.GuiHelpers.SetGridColumnState((grdTaskList.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn), permissions, GUI.Helpers.PermissionConstants.TaskEdit + "," + GUI.Helpers.PermissionConstants.ProjectEditAll);
            CheckPagePermission(permissions, GUI.Helpers.PermissionConstants.TaskView + "," + GUI.Helpers.PermissionConstants.ProjectViewAll);
        }
    }
}
