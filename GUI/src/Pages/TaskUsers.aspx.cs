/*
 * Lists the users actively assigned to the current task in a Telerik grid and lets permitted users
 * add or remove those assignments. Page_Load checks that a project is in session and that the
 * logged user may see it, then ManagePermissions shows or hides the add button and delete column
 * by role permission. The add and delete handlers each work inside a TransactionScope: they save
 * or delete TaskUser rows, store a Message and MessageUser notification, try to email the affected
 * user, then reload currentTask and rebind the grid. An assignment counts as active only while its
 * DeactivationDate is empty, and all handlers share currentTask, currentProject and LoggedUser.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using System.Collections.Generic;
using Repository;
using Telerik.Web.UI;
using ProjectManagement.Model.EntityDataModel;
using GUI.Helpers;
using System.Transactions;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class TaskUsers : Shared.BasePage
    {
        TaskRepository repo = new TaskRepository();
        ActivityRepository repoA = new ActivityRepository();
        UserRepository userRepo = new UserRepository();
        MailSettingsRepository repoMail = new MailSettingsRepository();

        /// <summary>
        /// Entity context queried only by ManagePermissions, for the user's project membership and
        /// the project row.
        /// </summary>
        ProjectManagementEntities entities = new ProjectManagementEntities();

        /// <summary>
        /// With no project in session the page logs the condition and redirects to the error page.
        /// Otherwise a non-member is refused when the project is private, and also when the project
        /// is public and the user has the external-user role.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["CurrentProject"] != null)
            {
                currentProject = Session["CurrentProject"] as Project;
                // Projects with an Id of zero or less skip the membership checks entirely.
                if (currentProject.Id > 0)
                {
                    var uP = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);

                    if (!uP && currentProject.IsPrivate)
                    {
                        RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                    }
                    else
                    {
                        // Reached only for public projects, because private projects with
                        // non-members were already sent to the error page.
                        if (!uP && LoggedUser.RoleId == (long)ERole.ExternalUser)
                        {
                            RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                        }
                    }
                }
            }
            else
            {
                Utilities.IO.Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
            }
            // Runs on every request, postbacks included, so button and column visibility are
            // recomputed each time from the current role permissions.
            ManagePermissions();
        }

        /// <summary>
        /// Handles commands raised from grid rows; only data rows are processed, so header or
        /// footer commands fall through.
        /// </summary>
        protected void grdTaskUsers_OnItemCommand(object source, GridCommandEventArgs e)
        {
            var item = e.Item as GridDataItem;

            if (item != null)
            {
                // The grid is bound to User entities (see SetDataSource), so the "Id" data key is
                // the user's Id, not the TaskUser Id.
                var userId = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                switch (e.CommandName)
                {
                    case "Delete":
                        using (var scope = new TransactionScope())
                        {
                            try
                            {
                                // Matches only the active assignment for that user; deactivated
                                // rows for the same user are left untouched.
                                var taskUser = currentTask.TaskUsers.FirstOrDefault(tu => tu.UserId == userId && !tu.DeactivationDate.HasValue);
                                var taskUserRepo = new GenericRepository<TaskUser>(LoggedUser);
                                taskUserRepo.Delete(taskUser.Id);
                                // Reloads the task so its TaskUsers collection no longer contains
                                // the deleted row before the grid is rebound.
                                currentTask = repo.GetById(currentTask.Id);

                                SetDataSource(currentTask.TaskUsers);
                                grdTaskUsers.DataBind();

                                //se notifica al usuario no asignado a la tarea

                                #region Mensajes

                                Message Message = new Message();
                                Message.ProjectId = currentProject.Id;
                                // The link carries both pid and taskId, whereas the link built
                                // when adding a user carries only taskId.
                                Message.Url = getVirtualPath() + "/Pages/ProjectTask.aspx?pid=" + currentTask.ProjectId + "&taskId=" + currentTask.Id + "";
                                Message.Type = 1;
                                Message.Title = currentTask.Name;

                                Message.MessagePriority = 2;
                                // User and task names are HTML-encoded because the body is markup
                                // that ends with a closing bold tag and is also used as the email
                                // body.
                                Message.Body = HttpUtility.HtmlEncode(LoggedUser.Name) + " " + Resources.ProjectManagementUI.Common_RemovedYouFromTask + HttpUtility.HtmlEncode(currentTask.Name) + "</b>";

                                string Cstm_MessagePreview = Message.Body;
                                string Cstm_MessageSubject = Message.Title;
                                List<string> ToAddress_ = new List<string>();
                                String ToAddress_ss = "";

                                GenericRepository<Message> messageRepo = new GenericRepository<Message>(LoggedUser);
                                // The Message must be saved first so that its generated Id can be
                                // copied into the MessageUser row below.
                                messageRepo.Save(Message);

                                #region Guardar Mensaje

                                GenericRepository<MessageUser> messageUserRepo = new GenericRepository<MessageUser>(LoggedUser);

                                var msgUserBd = new MessageUser();

                                msgUserBd.IsRead = false;
                                msgUserBd.MessageId = Message.Id;
                                // The notification goes to the removed user, read from the
                                // assignment fetched before deletion.
                                msgUserBd.UserId = taskUser.UserId;

                                messageUserRepo.Save(msgUserBd);

                                #endregion

                                #region ProjectUsers


                                // The address is gathered twice: as a list for direct sending and
                                // as a comma-joined string for the web-service request, whose
                                // trailing comma is trimmed when the request is built.
                                User _User = userRepo.GetById(taskUser.UserId);
                                if (_User != null)
                                {
                                    ToAddress_.Add(_User.Email);
                                    ToAddress_ss += _User.Email + ",";
                                }

                                #endregion

                                // Mail errors are logged and swallowed here, so a failed send does
                                // not stop the deletion and notification from being committed.
                                try
                                {
                                    var Cstm_MailSettings = repoMail.GetActive();

                                    var Cstm_Mailsettingclass = new Utilities.Net.MailSettingsclass
                                    {
                                        Host = Cstm_MailSettings.mailServer,
                                        Port = Convert.ToInt32(Cstm_MailSettings.mailPort),
                                        DisplayName = Cstm_MailSettings.DisplayName,
                                        Mail = Cstm_MailSettings.mailFrom,
                                        Username = Cstm_MailSettings.mailUsername,
                                        Password = Cstm_MailSettings.mailPassword,
                                        SSL = Cstm_MailSettings.protocol
                                    };
                                    var mailRequest = new Utilities.Net.MailRequest
                                    {
                                        ToEmail = ToAddress_ss.TrimEnd(','),
                                        Subject = Cstm_MessageSubject,
                                        Body = Cstm_MessagePreview
                                    };

                                    // Mail goes out only when the active settings are marked
                                    // validated; useWebService picks the web-service path with a
                                    // MailRequest, otherwise EMail.Send is used with the address
                                    // list.
                                    if (Cstm_MailSettings.IsMailValidated)
                                    {
                                        if (Cstm_MailSettings.useWebService)
                                        {
                                            Utilities.Net.MailService.SendEmail(mailRequest, Cstm_Mailsettingclass);
                                        }
                                        else
                                        {
                                            Utilities.Net.EMail.Send(ToAddress_, Cstm_MessageSubject, Cstm_MessagePreview, Cstm_Mailsettingclass);
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    Utilities.IO.Logger.LogException(ex);
                                }


                                #endregion

                                // Commits the deletion, Message and MessageUser together; an
                                // exception anywhere above skips this call, so the work enlisted
                                // in the scope is rolled back.
                                scope.Complete();
                            }
                            catch (Exception ex)
                            {
                                // The exception is logged and not rethrown, so the user gets no
                                // error message for a failed removal.
                                scope.Dispose();
                                Utilities.IO.Logger.LogException(ex);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Called by the grid whenever it needs data, for example on paging or sorting, and reuses
        /// the TaskUsers collection already loaded on currentTask.
        /// </summary>
        protected void grdTaskUsers_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            SetDataSource(currentTask.TaskUsers);
        }

        /// <summary>
        /// Filters to active assignments and projects each one to its User. For three TaskUsers,
        /// one with a DeactivationDate, the grid receives two users. A null collection leaves the
        /// previous DataSource in place.
        /// </summary>
        private void SetDataSource(System.Data.Objects.DataClasses.EntityCollection<TaskUser> taskUsers)
        {
            if (taskUsers != null)
            {
                grdTaskUsers.DataSource = taskUsers.Where(tu => !tu.DeactivationDate.HasValue).Select(tu => tu.User).ToList();
            }
        }

        protected void btnAddUser_onserverclick(object source, EventArgs e)
        {
            bool isChanged = false;

            // With no entries selected the handler returns before opening a transaction.
            if (radAddUserAutocomplete.Entries == null || radAddUserAutocomplete.Entries.Count == 0)
            {
                return;
            }
            using (var scope = new TransactionScope())
            {
                try
                {
                    foreach (AutoCompleteBoxEntry entry in radAddUserAutocomplete.Entries)
                    {
                        // Entry values are strings, so the user Id is compared in text form:
                        // UserId 42 matches entry value "42". A user who is already actively
                        // assigned is skipped, so adding them again changes nothing.
                        bool doesExists = currentTask.TaskUsers.Any(tu => tu.UserId.ToString() == entry.Value && !tu.DeactivationDate.HasValue);

                        if (!doesExists)
                        {
                            TaskUser ptTu = new TaskUser();
                            // Int64.Parse throws on a non-numeric entry value; the outer catch
                            // then logs it and the scope is not completed, so the whole batch
                            // rolls back.
                            ptTu.UserId = Int64.Parse(entry.Value);
                            ptTu.TaskId = currentTask.Id;

                            #region Mensajes

                            Message Message = new Message();
                            Message.ProjectId = currentProject.Id;
                            // The link carries only taskId, without the pid parameter used in the
                            // removal message.
                            Message.Url = getVirtualPath() + "/Pages/ProjectTask.aspx?taskId=" + currentTask.Id + "";
                            Message.Type = 1;
                            Message.Title = currentTask.Name;

                            Message.MessagePriority = 2;
                            Message.Body = HttpUtility.HtmlEncode(LoggedUser.Name) + " " + Resources.ProjectManagementUI.Common_AddedYouOnTask + HttpUtility.HtmlEncode(currentTask.Name) + "</b>";

                            string Cstm_MessagePreview = Message.Body;
                            string Cstm_MessageSubject = Message.Title;
                            List<string> ToAddress_ = new List<string>();
                            string ToAddress_ss = "";

                            #region Guardar Mensaje

                            GenericRepository<Message> repom = new GenericRepository<Message>(LoggedUser);
                            repom.Save(Message);

                            GenericRepository<MessageUser> repouser = new GenericRepository<MessageUser>(LoggedUser);
                            var msgUserBd = new MessageUser();

                            msgUserBd.IsRead = false;
                            msgUserBd.MessageId = Message.Id;
                            // The notification goes to the newly added user named by the
                            // autocomplete entry.
                            msgUserBd.UserId = long.Parse(entry.Value);

                            repouser.Save(msgUserBd);

                            #endregion

                            #region ProjectUsers


                            User _User = userRepo.GetById(Int64.Parse(entry.Value));
                            if (_User != null)
                            {
                                ToAddress_.Add(_User.Email);
                                ToAddress_ss += _User.Email + ",";
                            }

                            #endregion

                            // A mail failure for one user is logged and the loop continues with
                            // saving that user's assignment.
                            try
                            {
                                #region Get Email Configulation

                                var Cstm_MailSettings = repoMail.GetActive();

                                var Cstm_Mailsettingclass = new Utilities.Net.MailSettingsclass
                                {
                                    Host = Cstm_MailSettings.mailServer,
                                    Port = Convert.ToInt32(Cstm_MailSettings.mailPort),
                                    DisplayName = Cstm_MailSettings.DisplayName,
                                    Mail = Cstm_MailSettings.mailFrom,
                                    Username = Cstm_MailSettings.mailUsername,
                                    Password = Cstm_MailSettings.mailPassword,
                                    SSL = Cstm_MailSettings.protocol
                                };
                                var mailRequest = new Utilities.Net.MailRequest
                                {
                                    ToEmail = ToAddress_ss.TrimEnd(','),
                                    Subject = Cstm_MessageSubject,
                                    Body = Cstm_MessagePreview
                                };

                                if (Cstm_MailSettings.IsMailValidated)
                                {
                                    if (Cstm_MailSettings.useWebService)
                                    {
                                        Utilities.Net.MailService.SendEmail(mailRequest, Cstm_Mailsettingclass);
                                    }
                                    else
                                    {
                                        Utilities.Net.EMail.Send(ToAddress_, Cstm_MessageSubject, Cstm_MessagePreview, Cstm_Mailsettingclass);
                                    }

                                }

                                #endregion

                                #endregion
                            }
                            catch (Exception ex)
                            {
                                Utilities.IO.Logger.LogException(ex);
                            }

                            #region Guardar Asignación

                            // Each assignment is saved after its notification, and all of them
                            // belong to the same scope, so they commit or roll back together.
                            GenericRepository<TaskUser> taskUserRepo = new GenericRepository<TaskUser>(LoggedUser);
                            taskUserRepo.Save(ptTu);

                            #endregion

                            // Set only when at least one new assignment was saved; if every entry
                            // was already assigned, the task is not reloaded and the grid is not
                            // rebound.
                            isChanged = true;

                        }
                    }
                    if (isChanged)
                    {
                        currentTask = repo.GetById(currentTask.Id);

                        SetDataSource(currentTask.TaskUsers);
                        grdTaskUsers.DataBind();
                    }
                    // Commits every assignment and notification saved in the loop as one unit.
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    // Logged without rethrowing; the autocomplete entries and grid are left as
                    // they were.
                    scope.Dispose();
                    Utilities.IO.Logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Resolves one role for the user on this project, loads that role's permissions and
        /// applies them to the page. The project role is used for members; for non-members, an
        /// admin keeps the global admin role and everyone else falls back to ERole.User.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;
            // SingleOrDefault throws if more than one UserProjects row exists for the same user
            // and project.
            var projectUser = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();

            var pro = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

            List<Permission> permisos = new List<Permission>();

            if (projectUser != null)
            {
                roleId = projectUser.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin)
                {
                    roleId = LoggedUser.RoleId;
                }
                else
                {
                    roleId = (long)ERole.User;//Colaborador (No está en el proyecto)
                }
            }

            RolePermissionRepository rpRepo = new RolePermissionRepository();
            // The permission list is shared by the button, the grid column and the page-level
            // check below.
            permisos = rpRepo.GetRolePermissions(roleId);

            // The add button is shown according to the TaskEdit and ProjectEditAll permissions,
            // passed to the helper as one comma-joined string.
            btnAddUser.Visible = GuiHelpers.UserHasPermissions(permisos, PermissionConstants.TaskEdit + "," + PermissionConstants.ProjectEditAll);

            #region GridCommand

            // The delete column is gated by the same edit permissions as the add button, so the
            // two controls appear together.
            GuiHelpers.SetGridColumnState(grdTaskUsers.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, permisos, PermissionConstants.TaskEdit + "," + PermissionConstants.ProjectEditAll);

            // Viewing the page itself is gated by TaskView and ProjectViewAll, which is separate
            // from the edit permissions above.
            CheckPagePermission(permisos, PermissionConstants.TaskView + "," + PermissionConstants.ProjectViewAll);
            #endregion
        }
    }
}
