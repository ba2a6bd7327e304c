/*
 * Shows the active risks of the project kept in session in a Telerik RadGrid, with actions to
 * open, create, export and delete. On the first load, Page_Load reloads the project, sets the
 * export title and turns away users who may not see it. On every request, ManagePermissions
 * resolves a role and switches columns and page access. A delete is confirmed through a client
 * dialog on one postback and carried out on a later one that brings "Pitao" back. It then removes
 * the risk's files and the risk and posts a notification to the other members.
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
    public partial class RiskList : BasePage
    {
        /// <summary>
        /// Filled at the start of each Page_Load; the delete handler compares member ids with it so
        /// the deleting user gets no notification.
        /// </summary>
        private long? logovaniUser = null;
        ProjectManagementEntities entities = new ProjectManagementEntities();
        UserRepository userRepo = new UserRepository();
        /// <summary>
        /// Row index passed to the client through updateRowId; it holds the clicked row while
        /// confirming and is emptied once the delete is done.
        /// </summary>
        String Zabrisanje = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            logovaniUser = LoggedUser.Id;
            // Postbacks keep using this session project; the repository reload below happens only
            // on the first request.
            Project project = (Project)Session["CurrentProject"];
            currentProject = project; // for master page 

            if (!Page.IsPostBack)
            {
                if (project != null && project.Id > 0)
                {
                    currentProject = new ProjectRepository().GetById(project.Id);
                    // The inherited exportTitle is set only on the first load, as the risk list
                    // resource text, a space and the project name.
                    exportTitle = ProjectManagementUI.Common_RiskListForProject + " " + currentProject.Name;
                    if (currentProject.Id > 0)
                    {
                        // A non-member is redirected only when the project is private or their
                        // global role is ExternalUser; other non-members can view public projects.
                        bool ret = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                        if (!ret && currentProject.IsPrivate)
                        {
                            RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                        }
                        else if (!ret && LoggedUser.RoleId == (long)ERole.ExternalUser)
                        {
                            RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                        }
                    }
                }
                else
                {
                    currentProject = null;
                    // Reached when the session holds no project or one whose Id is zero or below.
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
                }
            }
            // Called on every request, postbacks included, so permissions are reapplied each time.
            ManagePermissions();
        }
        protected void grdRiskList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            // On the first Delete postback, any value other than "Pitao" in the hidden field leads
            // only to the confirm dialog and an early return. This handler does not write that
            // field.
            if (e.CommandName == "Delete")
            {
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    Zabrisanje = e.Item.ItemIndex.ToString();
                    // The clicked row index, such as "0" for the first row, goes to updateRowId;
                    // the dialog's answer goes to the client function confirmCallBackFn.
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);

                    RadWindowManager1.RadConfirm(ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, ProjectManagementUI.Common_Deleting);
                    return;
                }
                if (hdnDeletePitanje.Value == "Pitao")
                {
                    
                    var dataItem = e.Item as GridDataItem;
                    if (dataItem != null)
                    {
                        // The risk Id comes from the grid's DataKeyValues for the clicked row and
                        // is cast to long.
                        long id = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                        if (e.CommandName == "Delete")
                        {
                            // Read before deletion so the risk's Name and ProjectId can still be
                            // used in the notification.
                            var ris = new RiskRepository().GetById(id);
                            // The risk's files are deleted first, then the risk row through the
                            // generic repository.
                            RiskRepository.DeleteFilesByRiskId(id);

                            var repo = new GenericRepository<Risk>(LoggedUser);
                            repo.Delete(id);

                            //dodao sta je uradjeno
                            List<User> projectUsers = userRepo.GetAllActiveByProjectId(ris.ProjectId);
                            // The Message is saved before the loop because each MessageUser row
                            // needs message.Id.
                            var genericMsgRepo = new GenericRepository<Message>(LoggedUser);
                            Message message = new Message();
                            message.ProjectId = ris.ProjectId;
                            message.Type = (int)MessageTypeEnum.Notification;
                            message.Title = currentProject.Name + " - " + ris.Name;
                            message.MessagePriority = (int)MessagePriorityEnum.Medium;
                            message.Url = ""; // this message now has no web link, only popup with message 
                            message.Body = GUI.Helpers.MessageHelper.GetNotificationBody(LoggedUser.Name, ProjectManagementUI.Risk_Deleted, message.Url, ris.Name, "");
                            genericMsgRepo.Save(message);
                            // Each active member of the risk's project other than the deleting
                            // user gets an unread MessageUser row. When the deleter is the only
                            // member, the message has no recipients.
                            foreach (User user in projectUsers)
                            {
                                if (user.Id != (long)logovaniUser)
                                {
                                    MessageUser messageUser = new MessageUser();
                                    messageUser.IsRead = false;
                                    messageUser.MessageId = message.Id;
                                    messageUser.UserId = user.Id;
                                    var msgUserRepo = new GenericRepository<MessageUser>(LoggedUser);
                                    msgUserRepo.Save(messageUser);
                                }
                            }
                            // The row id is reset to empty and updatePitanjeId('Nece') sends a
                            // value other than "Pitao" to the client.
                            Zabrisanje = string.Empty;
                            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript1", "updatePitanjeId('Nece');", true);

                            // Rebinding here removes the deleted risk from the grid in this same
                            // response.
                            var risk = new RiskRepository().GetAllActiveByProjectId(currentProject.Id);
                            grdRiskList.DataSource = risk;
                            grdRiskList.DataBind();
                        }

                    }
                }
                
            }
            // Saves this list as RiskBackLink and redirects without aborting the thread. Project
            // 42 with risk 5 goes to ProjectRisk.aspx?pId=42&riskId=5 under the virtual path.
            if (e.CommandName == "Select")
            {
                var dataItem = e.Item as GridDataItem;
                if (dataItem != null)
                {
                    long id = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                    Session["RiskBackLink"] = null;
                    Session["RiskBackLink"] = "/Pages/RiskList.aspx?pid=" + currentProject.Id.ToString();
                    Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectRisk.aspx?pId={0}&riskId={1}", currentProject.Id, id), false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        /// <summary>
        /// RadGrid calls this when it needs data, for example on first display, paging or sorting;
        /// it loads the project's active risks.
        /// </summary>
        protected void grdRiskList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            SetDataSource(new RiskRepository().GetAllActiveByProjectId(currentProject.Id).ToList());
        }

        #region Set Data Source to Grid
        /// <summary>
        /// Sets the data source.
        /// </summary>
        /// <param name="risks">The risks.</param>
        private void SetDataSource(List<Risk> risks)
        {
            // A null list leaves the grid's existing data source in place.
            if (risks != null)
            {
                grdRiskList.DataSource = risks;
            }
        }
        #endregion

        protected void BtnPdfClick(object sender, EventArgs e)
        {
            // All three exports put a space between the resource text and the project name.
            ExportPdf(grdRiskList, ProjectManagementUI.Common_RiskListForProject + " " + currentProject.Name, true);
        }

        protected void BtnExcelClick(object sender, EventArgs e)
        {
            ExportExcel(grdRiskList, ProjectManagementUI.Common_RiskListForProject + " " + currentProject.Name, true);
        }

        protected void BtnWordClick(object sender, EventArgs e)
        {
            ExportWord(grdRiskList, ProjectManagementUI.Common_RiskListForProject + " " + currentProject.Name, true);
        }
        /// <summary>
        /// Manages the permissions.
        /// </summary>
        private void ManagePermissions()
        {
            // Role order: the project membership role if a UserProjects row exists, otherwise
            // Admin for a global admin, otherwise ERole.User.
            long roleId = 0;
            // SingleOrDefault yields null for a non-member and throws on duplicate membership
            // rows.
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

            // Each control and the page check get a comma-joined list of permission names for the
            // role's permissions.
            permissions = new RolePermissionRepository().GetRolePermissions(roleId);
            GUI.Helpers.GuiHelpers.SetGridColumnState((grdRiskList.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn), permissions, GUI.Helpers.PermissionConstants.ProjectRiskDelete + "," + GUI.Helpers.PermissionConstants.ProjectEditAll);
            GUI.Helpers.GuiHelpers.SetGridColumnState((grdRiskList.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn), permissions, GUI.Helpers.PermissionConstants.ProjectRiskEdit + "," + GUI.Helpers.PermissionConstants.ProjectRiskView + "," + GUI.Helpers.PermissionConstants.ProjectEditAll);
            CheckPagePermission(permissions, GUI.Helpers.PermissionConstants.ProjectRiskView + "," + GUI.Helpers.PermissionConstants.ProjectViewAll);
        }

        /// <summary>
        /// The redirect carries only pid, so ProjectRisk.aspx gets no riskId; the return link
        /// matches the one set by Select.
        /// </summary>
        protected void btnNewClick(object sender, EventArgs e)
        {
            Session["RiskBackLink"] = null;
            Session["RiskBackLink"] = "/Pages/RiskList.aspx?pid=" + currentProject.Id.ToString();
            Response.Redirect(getVirtualPath() + "/Pages/ProjectRisk.aspx?pid=" + currentProject.Id.ToString(), false);
            this.Context.ApplicationInstance.CompleteRequest();
        }

    }
}
