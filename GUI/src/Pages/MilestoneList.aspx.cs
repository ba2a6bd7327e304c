/*
 * Lists a project's active milestones in a grid and handles the grid's row commands and document
 * exports. Page_Load resolves the project from pId on first load and leaves for the error page if
 * there is none. On every request it then checks private and external-user access and applies role
 * permissions to the grid's select and delete columns. The grid gets its rows through
 * NeedDataSource from the project's milestones that have no deactivation date. Delete removes a
 * milestone, posts a notification to the project's active users and rebinds; Select opens
 * Milestone.aspx for that row. The PDF, Excel and Word buttons export the grid, passing on the
 * chkShowAllData state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using GUI.Shared;
using Telerik.Web.UI;
using System.Web;
using Newtonsoft.Json;
using GUI.Helpers;
using Newtonsoft.Json.Linq;
using System.Web.UI;
using GUI.Controls;
using ProjectManagement.Reports;
using Telerik.Reporting;
using Utilities;
using Utilities.IO;
using ProjectManagement.Model.Constants;


namespace GUI.Pages
{
    public partial class MilestoneList : BasePage
    {
        /// <summary>
        /// Entity context used only by ManagePermissions to find the user's membership row for the
        /// project.
        /// </summary>
        ProjectManagementEntities entities = new ProjectManagementEntities();
        UserRepository userRepo = new UserRepository();

        #region PAGE EVENTS
        private long? logovaniUser;

        /// <summary>
        /// Page on load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The project is resolved only on first load. The return after the redirect keeps the
            // access checks and ManagePermissions from running without a project.
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pId"]))
                {
                    currentProject = new ProjectRepository().GetById(long.Parse(Request.QueryString["pId"]));
                }
                if (currentProject == null)
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                    return;
                }
            }
            if (currentProject != null && currentProject.Id > 0)
        {
                bool projecttop = new ProjectRepository().GetUserBelongsProjectById(this.LoggedUser.Id, currentProject.Id);

                if (projecttop == false && currentProject.IsPrivate ) //This project is not visible
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (projecttop == false && this.LoggedUser.RoleId == (long)ERole.ExternalUser)
                { this.RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission); }
            }
            ManagePermissions();
        }

        /// <summary>
        /// Event for command in grid
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void grdList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            GridDataItem gridItem = e.Item as GridDataItem;

            if (gridItem != null)
            {
                // DataKeyValues is indexed by the clicked row's position. The cast requires Id to
                // be a data key holding a long.
                var id = (long)(gridItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];

                if (e.CommandName == "Delete")
                {
                    try
                    {
                        var repository = new MilestoneRepository();
                        // The milestone is loaded before it is deleted, so its ProjectId and Name
                        // are still available for the notification.
                        var item = repository.GetById(id);

                        //Delete the item
                        new GenericRepository<ProjectManagement.Model.EntityDataModel.Milestone>(LoggedUser).Delete(id);

                        var users = userRepo.GetAllActiveByProjectId(item.ProjectId);

                        
                        var message = new Message();

                        message.ProjectId = item.ProjectId;                                              
                        message.Type = (int)EnumHelper.MessageGlobalType.Notification;
                        message.Title = currentProject.Name + " - " + item.Name;                                                  
                        message.MessagePriority = ((int)EnumHelper.MessagePriority.Normal);

                        // A deleted milestone gets no link, and the same empty Url is passed into
                        // the notification body.
                        message.Url = "";
                        message.Body = MessageHelper.GetNotificationBody(LoggedUser.Name, Resources.ProjectManagementUI.Milestone_Deleted, message.Url, item.Name, "");



                            new GenericRepository<Message>(LoggedUser).Save(message);

                            // Each active project user gets an unread MessageUser row for the
                            // message, except a user whose id equals logovaniUser.
                            foreach (User user in users)
                            {
                                if (user.Id != logovaniUser)
                                {
                                    var messageUser = new MessageUser();
                                    messageUser.IsRead = false;
                                    messageUser.MessageId = message.Id;
                                    messageUser.UserId = user.Id;

                                    new GenericRepository<MessageUser>(LoggedUser).Save(messageUser);
                                }

                            }
                        



                        //Update the list
                        List<ProjectManagement.Model.EntityDataModel.Milestone> milestones = new MilestoneRepository().GetAllActiveByProjectId(currentProject.Id);
                        // The grid is rebound right away from a fresh repository query, so the
                        // deleted row disappears in this response.
                        grdList.DataSource = milestones;
                        grdList.DataBind();
                    }
                    catch (Exception ex)
                    {
                        // Any failure while deleting or notifying is logged and shows the
                        // save-error popup.
                        Logger.LogException(ex);
                        this.ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                    }
                }
                else if (e.CommandName == "Select")
                {
                    // Opens the detail page for the row's milestone; passing false with
                    // CompleteRequest ends the request without aborting the thread.
                    this.Response.Redirect(string.Format(getVirtualPath() + "/Pages/Milestone.aspx?pId={0}&mId={1}", currentProject.Id, id), false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        /// <summary>
        /// Event for binding data for grid
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void grdList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Milestones with a DeactivationDate are excluded, so only active ones appear in the
            // grid.
            SetDataSource(currentProject.Milestones.Where(p => p.DeactivationDate == null).ToList());
            
        }

        /// <summary>
        /// Set the data to the grid
        /// </summary>
        /// <param name="milestones"></param>
        private void SetDataSource(List<ProjectManagement.Model.EntityDataModel.Milestone> milestones)
        {
            // A null list leaves the grid's current DataSource unchanged.
            if (milestones != null)
            {
                grdList.DataSource = milestones;
            }
        }
        protected void BtnPdfClick(object sender, EventArgs e)
        {
            // The export title is the resource text followed by the project name. The checkbox
            // state is passed to the BasePage export helper, as with the Excel and Word buttons
            // below.
            ExportPdf(this.grdList, Resources.ProjectManagementUI.Common_MilestoneListForProject + currentProject.Name, chkShowAllData.Checked);
        }
        protected void BtnExcelClick(object sender, EventArgs e)
        {
            ExportExcel(this.grdList, Resources.ProjectManagementUI.Common_MilestoneListForProject + currentProject.Name, chkShowAllData.Checked);
        }

        protected void BtnWordClick(object sender, EventArgs e)
        {
            ExportWord(this.grdList, Resources.ProjectManagementUI.Common_MilestoneListForProject + currentProject.Name, chkShowAllData.Checked);
        }

        #endregion
        /// <summary>
        /// Picks the role the same way as the milestone page: project membership role, else global
        /// admin, else plain user. SelectColumn's state is checked against the edit, view and
        /// edit-all permissions, and DeleteColumn's against delete and edit-all.
        /// </summary>
        private void ManagePermissions()
        {
            long RoleId = 0;

            UserProject userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            Project project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> permissions = new List<Permission>();

            if (userProject != null)
            {
                RoleId = userProject.RoleId;

            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                RoleId = LoggedUser.RoleId;
            }
            else
            {
                RoleId = (long)ERole.User;
            }
            permissions = new RolePermissionRepository().GetRolePermissions(RoleId);
            GuiHelpers.SetGridColumnState((grdList.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn), permissions, PermissionConstants.MilestoneEdit + "," + PermissionConstants.MilestoneView + "," + PermissionConstants.ProjectEditAll);
            GuiHelpers.SetGridColumnState((grdList.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn), permissions, PermissionConstants.MilestoneDelete + "," + PermissionConstants.ProjectEditAll);
            CheckPagePermission(permissions, PermissionConstants.MilestoneView + "," + PermissionConstants.ProjectViewAll);
        }
    }
}
