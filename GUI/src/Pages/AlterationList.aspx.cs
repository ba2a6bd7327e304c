/*
 * Lists the active alterations of the project stored in session under "CurrentProject" in a
 * Telerik grid, and handles row delete, row select, creating a new alteration and PDF, Excel or
 * Word export. On a first load, Page_Load reloads the project and blocks non-members of private
 * projects and external users who are not members. On every request, ManagePermissions then
 * resolves a role and shows or hides grid columns. Deleting takes two round trips: the first
 * Delete command registers the row index with the client and opens a RadConfirm. The second
 * Delete, arriving with hdnDeletePitanje set to "Pitao", deletes the alteration, notifies the
 * other active project users and rebinds the grid. Select and New both store a back link in
 * session under "AlterationBackLink" and redirect to ProjectAlteration.aspx.
 */
using GUI.Helpers;
using ProjectManagement.Model;
using ProjectManagement.Model.EntityDataModel;
using ProjectManagement.Reports;
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Utilities.IO;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class AlterationList : Shared.BasePage
    {
        /// <summary>
        /// Context used only by ManagePermissions for the UserProjects and Projects lookups.
        /// </summary>
        ProjectManagementEntities entities = new ProjectManagementEntities();
        UserRepository userRepo = new UserRepository();
        /// <summary>
        /// Cached id of the acting user; the delete handler compares it to skip that user when
        /// addressing notifications.
        /// </summary>
        private long? logovaniUser ;
        /// <summary>
        /// Row index sent to updateRowId on the confirmation pass, and reset to empty after a
        /// delete.
        /// </summary>
        private string Zabrisanje = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned on every request, postbacks included, because the delete handler that reads
            // it runs on a postback.
            logovaniUser = LoggedUser.Id;
            var project = (Project)Session["CurrentProject"];
            // Access checks run only on the first request and are skipped when the query string
            // carries fromDashboard.
            if (!IsPostBack && string.IsNullOrEmpty(Request.QueryString["fromDashboard"]))
            {
                if (project != null && project.Id > 0)
                {
                    // The session copy is used only for its Id; the project is reloaded from the
                    // repository.
                    currentProject = new ProjectRepository().GetById(project.Id);
                    if (currentProject.Id > 0)
                    {
                        bool userBelongsProject = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                        // A private project blocks every non-member, while an external user is
                        // blocked from any project they are not a member of, even a public one; a
                        // non-member external user on a public project falls to the second branch
                        // and gets error_invalid_permission.
                        if (!userBelongsProject && currentProject.IsPrivate == true)
                            RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                        else if (!userBelongsProject && LoggedUser.RoleId == (long)ERole.ExternalUser)
                            RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                    }
                }
                else
                {
                    currentProject = null;
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                }
            }

            // Runs on every request after the checks and reads currentProject.Id, so it depends on
            // currentProject having been set.
            ManagePermissions();
        }

        protected void grdAlterationList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                // First pass: nothing is deleted yet, only the row is remembered and the
                // confirmation opened.
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    GridDataItem dataItem = e.Item as GridDataItem;
                    Zabrisanje = e.Item.ItemIndex.ToString();

                    // Registered in the same response as the RadConfirm, so the client has the row
                    // index when confirmCallBackFn runs.
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                    RadWindowManager1.RadConfirm(Resources.ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, Resources.ProjectManagementUI.Common_Deleting);
                }
                else if (hdnDeletePitanje.Value == "Pitao")
                {
                    GridDataItem dataItem = e.Item as GridDataItem;
                    if (dataItem != null)
                    {
                        // The alteration id comes from the grid's "Id" data key at this row's item
                        // index.
                        long alterationId = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                        if (e.CommandName == "Delete")
                        {
                            // Loaded before the delete so its ProjectId and Name are still
                            // available to build the notification afterward.
                            Alteration alteration = new AlterationRepository().GetById(alterationId);
                            var Alterationkonekcija = new GenericRepository<Alteration>(LoggedUser);
                            Alterationkonekcija.Delete(alterationId);

                            List<User> projectUsers = userRepo.GetAllActiveByProjectId(alteration.ProjectId);
                            Message notification = new Message();
                            notification.ProjectId = alteration.ProjectId;
                            notification.Type = 1;
                            notification.Title = currentProject.Name + " - " + alteration.Name;
                            notification.MessagePriority = 2;
                            // The empty Url is also passed to GetNotificationBody as its link
                            // argument.
                            notification.Url = "";
                            notification.Body = Helpers.MessageHelper.GetNotificationBody(this.LoggedUser.Name, Resources.ProjectManagementUI.Alteration_Deleted, notification.Url, alteration.Name, "");

                            var Userkonekcija = new GenericRepository<ProjectManagement.Model.EntityDataModel.Message>(LoggedUser);
                            // Saved before the loop because each MessageUser row takes
                            // notification.Id.
                            Userkonekcija.Save(notification);
                            foreach (var projectUser in projectUsers)
                            {
                                // One MessageUser is written per active project user except the
                                // one performing the delete.
                                if (projectUser.Id != logovaniUser)
                                {
                                    var Userkonekcija1 = new GenericRepository<ProjectManagement.Model.EntityDataModel.MessageUser>(this.LoggedUser);
                                    var messageUser = new ProjectManagement.Model.EntityDataModel.MessageUser
                                    {
                                        IsRead = false,
                                        MessageId = notification.Id,
                                        UserId = projectUser.Id
                                    };
                                    Userkonekcija1.Save(messageUser);
                                }
                            }
                            // Clears the stored row index and passes 'Nece' to updatePitanjeId;
                            // the distinct keys Myscript and Myscript1 let both script blocks be
                            // emitted.
                            Zabrisanje = string.Empty;
                            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript1", "updatePitanjeId('Nece');", true);
                            // This rebind uses all active alterations of the project, without the
                            // archived and deactivation filter that OnNeedDataSource applies.
                            List<Alteration> dataSource = new AlterationRepository().GetAllActiveByProjectId(currentProject.Id);
                            grdAlterationList.DataSource = dataSource;
                            grdAlterationList.DataBind();
                        }
                    }
                }
            }
            // A separate check from Delete; selecting a row opens that alteration for editing.
            if (e.CommandName == "Select")
            {
                GridDataItem dataItem = e.Item as GridDataItem;
                if (dataItem != null)
                {
                    long alterationId = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                    Session["AlterationBackLink"] = null;
                    // The back link lets ProjectAlteration.aspx return to this list for the same
                    // project.
                    Session["AlterationBackLink"] = "/Pages/AlterationList.aspx?pid=" + currentProject.Id.ToString();

                    // Redirecting with endResponse false and then calling CompleteRequest ends the
                    // request without aborting the thread.
                    Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectAlteration.aspx?pId={0}&alterationId={1}", currentProject.Id, alterationId), false);
                    Context.ApplicationInstance.CompleteRequest();
                }

            }
        }

        protected void grdAlterationList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Alterations are shown only when their project is not archived and has no
            // DeactivationDate; otherwise the grid gets an empty list.
            SetDataSource(new AlterationRepository().GetAllActiveByProjectId(currentProject.Id).Where(p => !p.Project.IsArchived && p.Project.DeactivationDate == null).ToList());
        }

        private void SetDataSource(List<Alteration> alterations)
        {
            // A null list leaves the grid's current DataSource unchanged.
            if (alterations != null)
            {
                grdAlterationList.DataSource = alterations;
            }
        }

        protected void BtnPdfClick(object sender, EventArgs e)
        {
            // Exports the grid with a title made of the list caption and the project name; Excel
            // and Word use the same title.
            ExportPdf(grdAlterationList, Resources.ProjectManagementUI.Alteration_ListForProject + " " + currentProject.Name, true);
        }

        protected void BtnExcelClick(object sender, EventArgs e)
        {
            ExportExcel(grdAlterationList, Resources.ProjectManagementUI.Alteration_ListForProject + " " + currentProject.Name, true);
        }

        protected void BtnWordClick(object sender, EventArgs e)
        {
            ExportWord(grdAlterationList, Resources.ProjectManagementUI.Alteration_ListForProject + " " + currentProject.Name, true);
        }

        private void ManagePermissions()
        {
            // A project-specific role wins; otherwise a global Admin keeps the Admin role and
            // anyone else gets the User role's permissions.
            long roleId = 0;

            // SingleOrDefault throws if more than one UserProjects row matches this user and
            // project.
            var userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> permissions = new List<Permission>();
            if (userProject != null)
            {
                roleId = userProject.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin) { roleId = LoggedUser.RoleId; }
            else { roleId = (long)ERole.User; }

            RolePermissionRepository rolepermissionrepository = new RolePermissionRepository();
            permissions = rolepermissionrepository.GetRolePermissions(roleId);


            GridButtonColumn DeleteColumn = grdAlterationList.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn;
            // Permission names are passed as one comma-joined string; the delete column depends on
            // ProjectAlterationDelete or ProjectEditAll.
            GuiHelpers.SetGridColumnState(DeleteColumn, permissions, PermissionConstants.ProjectAlterationDelete + "," + PermissionConstants.ProjectEditAll);

            GridButtonColumn SelectColumn = grdAlterationList.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn;
            GuiHelpers.SetGridColumnState(SelectColumn, permissions, PermissionConstants.ProjectAlterationEdit + "," + PermissionConstants.ProjectAlterationView + "," + PermissionConstants.ProjectEditAll);

            // Checked after the column states are set; the page needs ProjectAlterationView or
            // ProjectViewAll.
            CheckPagePermission(permissions, PermissionConstants.ProjectAlterationView + "," + PermissionConstants.ProjectViewAll);
        }

        protected void btnNewClick(object sender, EventArgs e)
        {
            Session["AlterationBackLink"] = null;
            // Same back link as Select, so a newly created alteration returns to this list.
            Session["AlterationBackLink"] = "/Pages/AlterationList.aspx?pid=" + currentProject.Id.ToString();
            Response.Redirect(getVirtualPath() + "/Pages/ProjectAlteration.aspx?pid=" + currentProject.Id.ToString(), false);
            Context.ApplicationInstance.CompleteRequest();
        }
    }
}
