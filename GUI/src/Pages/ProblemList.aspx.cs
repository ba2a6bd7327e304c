/*
 * Lists the active problems of the project kept in session in a Telerik RadGrid, and lets the user
 * open, create, export or delete them. Page_Load checks that a project is selected and that the
 * user may see it. ManagePermissions then works out a role and applies column and page permissions
 * on every request. Deleting takes two round trips: the first only shows a confirm dialog, and a
 * later postback with "Pitao" in hdnDeletePitanje removes the problem and its files and notifies
 * the other project members. Opening or creating a problem stores a return link in session before
 * redirecting.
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
    public partial class ProblemList : BasePage
    {
        /// <summary>
        /// Set from LoggedUser at the start of every Page_Load, so it always has a value when the
        /// delete handler uses it to leave the deleting user out of the notification recipients.
        /// </summary>
        private long? logovaniUser = null;
        ProjectManagementEntities entities = new ProjectManagementEntities();
        UserRepository userRepo = new UserRepository();
        /// <summary>
        /// Row index handed to the client function updateRowId: the clicked row before the confirm
        /// dialog, empty after a delete.
        /// </summary>
        String Zabrisanje = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            logovaniUser = LoggedUser.Id;
            // On postbacks this session copy is the project that the handlers and
            // ManagePermissions use; only the first load reloads it from the repository.
            Project project = (Project)Session["CurrentProject"];
            currentProject = project; // for master page 

            if (!Page.IsPostBack)
            {
                // If there is no session project, or its Id is zero or below, the user goes to the
                // error page that asks for a project to be selected.
                if (project != null && project.Id > 0)
                {
                    currentProject = new ProjectRepository().GetById(project.Id);
                    if (currentProject.Id > 0)
                    {
                        // Not being a member is not enough to block access: a non-member is turned
                        // away only if the project is private or their global role is
                        // ExternalUser, so other non-members can view a public project.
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
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
                }
            }
            // Runs on the first load and on every postback, so the column states and the page
            // permission check are applied again each time.
            ManagePermissions();
        }
        protected void grdProblemList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            // Without "Pitao" in the hidden field, the handler only asks for confirmation and
            // returns. The row is removed only on a later postback where the field holds "Pitao",
            // and this handler never sets that value itself.
            if (e.CommandName == "Delete")
            {
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    // For the fourth row the client receives updateRowId('3'); the confirm dialog
                    // answers through the client function confirmCallBackFn.
                    Zabrisanje = e.Item.ItemIndex.ToString();
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);

                    RadWindowManager1.RadConfirm(ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, ProjectManagementUI.Common_Deleting);
                    return;
                }
                if (hdnDeletePitanje.Value == "Pitao")
                {
                    
                    var dataItem = e.Item as GridDataItem;
                    if (dataItem != null)
                    {
                        long id = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                        if (e.CommandName == "Delete")
                        {
                            // The problem is read before it is deleted, so its Name and ProjectId
                            // are still available for the notification below.
                            var prb = new ProblemRepository().GetById(id);
                            // Attached files are removed before the problem row itself is deleted
                            // through the generic repository.
                            ProblemRepository.DeleteFilesByProblemId(id);

                            var repo = new GenericRepository<Problem>(LoggedUser);
                            repo.Delete(id);

                            //dodao sta je uradjeno
                            List<User> projectUsers = userRepo.GetAllActiveByProjectId(prb.ProjectId);
                            // One notification Message is saved for the project, followed by an
                            // unread MessageUser link for each recipient. The message is saved
                            // first because each link takes message.Id.
                            var genericMsgRepo = new GenericRepository<Message>(LoggedUser);
                            Message message = new Message();
                            message.ProjectId = prb.ProjectId;
                            message.Type = (int)MessageTypeEnum.Notification;
                            message.Title = currentProject.Name + " - " + prb.Name;
                            message.MessagePriority = (int)MessagePriorityEnum.Medium;
                            
                            message.Url = ""; // this message now has no web link, only popup with message 
                            message.Body = GUI.Helpers.MessageHelper.GetNotificationBody(LoggedUser.Name, ProjectManagementUI.Problem_Deleted, message.Url, prb.Name, "");
                            genericMsgRepo.Save(message);
                            // Every active member of the problem's project except the deleting
                            // user gets a link. If there are no other members, the message is
                            // saved with no recipients.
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
                            // After the delete, the client gets an empty row id and
                            // updatePitanjeId('Nece'), a value other than "Pitao".
                            Zabrisanje = string.Empty;
                            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript1", "updatePitanjeId('Nece');", true);

                            // The grid is rebound right away so the deleted row is gone in this
                            // response.
                            var risk = new ProblemRepository().GetAllActiveByProjectId(currentProject.Id);
                            grdProblemList.DataSource = risk;
                            grdProblemList.DataBind();
                        }

                    }
                }
                
            }
            // Select stores this list as the return link and redirects with endResponse false plus
            // CompleteRequest, which ends the request without aborting the thread. For project 42
            // and problem 7 the target is ProjectProblem.aspx?pId=42&problemId=7 under the virtual
            // path.
            if (e.CommandName == "Select")
            {
                var dataItem = e.Item as GridDataItem;
                if (dataItem != null)
                {
                    long id = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                    Session["ProblemBackLink"] = null;
                    Session["ProblemBackLink"] = "/Pages/ProblemList.aspx?pid=" + currentProject.Id.ToString();
                    Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectProblem.aspx?pId={0}&problemId={1}", currentProject.Id, id), false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        /// <summary>
        /// RadGrid raises this whenever it needs data, for example on first display, paging or
        /// sorting.
        /// </summary>
        protected void grdProblemList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
      
                SetDataSource(new ProblemRepository().GetAllActiveByProjectId(currentProject.Id).ToList());
 
        }

        #region Set Data Source to Grid
        /// <summary>
        /// Sets the data source.
        /// </summary>
        /// <param name="problems">The problems.</param>
        private void SetDataSource(List<Problem> problems)
        {
            if (problems != null)
            {
                grdProblemList.DataSource = problems;
            }
        }
        #endregion

        protected void BtnPdfClick(object sender, EventArgs e)
        {
            ExportPdf(grdProblemList, ProjectManagementUI.Problem_ListForProject + currentProject.Name, true);
        }

        protected void BtnExcelClick(object sender, EventArgs e)
        {
            ExportExcel(grdProblemList, ProjectManagementUI.Problem_ListForProject + currentProject.Name, true);
        }

        protected void BtnWordClick(object sender, EventArgs e)
        {
            ExportWord(grdProblemList, ProjectManagementUI.Problem_ListForProject + currentProject.Name, true);
        }
        /// <summary>
        /// Manages the permissions.
        /// </summary>
        private void ManagePermissions()
        {
            // The role is the user's role in this project when a membership row exists. Without
            // one, a global Admin keeps the Admin role and everyone else falls back to ERole.User.
            long roleId = 0;
            // SingleOrDefault returns null when the user has no membership row and throws if more
            // than one row matches.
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

            // Each control is checked against a comma-joined list of permission names. For
            // example, the delete column gets "ProjectProblemsDelete,ProjectEditAll" built from
            // the constants.
            permissions = new RolePermissionRepository().GetRolePermissions(roleId);
            GUI.Helpers.GuiHelpers.SetGridColumnState((grdProblemList.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn), permissions, GUI.Helpers.PermissionConstants.ProjectProblemsDelete + "," + GUI.Helpers.PermissionConstants.ProjectEditAll);
            GUI.Helpers.GuiHelpers.SetGridColumnState((grdProblemList.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn), permissions, GUI.Helpers.PermissionConstants.ProjectProblemsEdit + "," + GUI.Helpers.PermissionConstants.ProjectProblemsView + "," + GUI.Helpers.PermissionConstants.ProjectEditAll);
            CheckPagePermission(permissions, GUI.Helpers.PermissionConstants.ProjectProblemsView + "," + GUI.Helpers.PermissionConstants.ProjectViewAll);
        }

        /// <summary>
        /// Uses the same return link as Select, but the redirect carries only pid and no problemId.
        /// </summary>
        protected void btnNewClick(object sender, EventArgs e)
        {
            Session["ProblemBackLink"] = null;
            Session["ProblemBackLink"] = "/Pages/ProblemList.aspx?pid=" + currentProject.Id.ToString();
            Response.Redirect(getVirtualPath() + "/Pages/ProjectProblem.aspx?pid=" + currentProject.Id.ToString(), false);
            this.Context.ApplicationInstance.CompleteRequest();
        }

    }
}
