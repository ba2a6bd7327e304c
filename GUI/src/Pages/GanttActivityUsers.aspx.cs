/*
 * Code-behind for a page shown inside a RadWindow that lists the users assigned to one activity
 * (the "aid" query value) and lets permitted users add or remove them. Page_Load checks the
 * session and project access, loads the activity on first load, then calls ManagePermissions,
 * which shows or hides the add button and the delete column. Removal takes two postbacks: the
 * first Delete command only asks for confirmation, and a later Delete command with
 * hdnDeletePitanje set to "Pitao" performs it. Each add or removal runs in a TransactionScope that
 * stores the change, saves in-app Message and MessageUser rows, and emails the affected user. Both
 * paths then rebind the grid.
 */
using Repository;
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Web.UI;
using Utilities.IO;
using GUI.Helpers;
using Utilities.Net;
using GUI.Shared;
using System.Transactions;
using System.Web.UI;
using Resources;

namespace GUI.Pages
{
    public partial class GanttActivityUsers : BasePage
    {
        private ProjectRepository repopr = new ProjectRepository();
        private ActivityRepository repo = new ActivityRepository();
        private MailSettingsRepository repoMail = new MailSettingsRepository();
        private Project project = new Project();
        /// <summary>
        /// Set on first load in Page_Load and again on every grid data request; the add handler
        /// declares its own local variable with the same name.
        /// </summary>
        private Activity activity = new Activity();
        private UserRepository userRepo = new UserRepository();
        /// <summary>
        /// Context that ManagePermissions queries directly for project membership.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Holds the grid row index as a string for the client function updateRowId. As an instance
        /// field it is empty again on every request.
        /// </summary>
        private string Zabrisanje = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // A non-empty "error" query value only queues the close script. The request is not
            // ended, so the checks below still run.
            if (!String.IsNullOrEmpty(Request.QueryString["error"]))
            {
                CloseRadWindow();
            }

            // With no user in session the window is also asked to close. Processing still
            // continues into the code below.
            if (Session["CurrentUser"] == null)
            {
                CloseRadWindow();
            }
            // Access checks apply only when a current project is set. A project member passes both
            // checks, and a non-member is sent to an error page if the project is private or if
            // their role is Private.
            if (currentProject.Id > 0)
            {
                var projectbelongsuser = repopr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!projectbelongsuser && currentProject.IsPrivate)
                {
                    this.RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!projectbelongsuser && LoggedUser.RoleId == (long)UserRoles.Private)
                {
                    this.RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                }

            }

            // The activity is loaded only on first load; on postbacks the grid and button handlers
            // read "aid" again themselves. Int64.Parse throws on a non-numeric "aid".
            if (!IsPostBack)
            {
                
                    if (! String.IsNullOrEmpty(Request.QueryString["aid"]))
                    {
                        activity = repo.GetById(Int64.Parse(Request.QueryString["aid"]));
                    }
                    else
                    {
                        // Without "aid" the page cannot work, so the condition is logged and the
                        // user is redirected to the Gantt error page.
                        Logger.LogException(new Exception(ProjectManagementUI.error_project_pages_unavailable));
                        this.RedirectToErrorPageGantt(ProjectManagementUI.Error_ProjectMustBeSelected);
                    }
                
            }
            // Runs on every request, postbacks included, so button and column visibility is
            // recomputed each time.
            ManagePermissions();
        }

        private void CloseRadWindow()
        {
            // Defers the call to closeWin until the client application has loaded, then unhooks
            // itself so it runs once.
            string script = "function f(){closeWin(); Sys.Application.remove_load(f);}Sys.Application.add_load(f);";
            // The fixed key "key" means a second registration in the same request, for example
            // both an error query and a missing session, does not add the script twice.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "key", script, true);
        }

        protected void grdProjectUsers_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                // First pass of a removal: nothing is deleted. The row index goes to the client
                // through updateRowId, and a 300x200 RadConfirm is shown with confirmCallBackFn as
                // its callback.
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    Zabrisanje = e.Item.ItemIndex.ToString();
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                    RadWindowManager1.RadConfirm(ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, ProjectManagementUI.Common_Deleting);
                }
                else if (hdnDeletePitanje.Value == "Pitao")
                {
                    GridDataItem item = e.Item as GridDataItem;
                    if (item != null)
                    {
                        // The grid is bound to User objects, so the "Id" data key of the clicked
                        // row is the user id to remove.
                        long id = Convert.ToInt64(item.OwnerTableView.DataKeyValues[(e.Item.ItemIndex)]["Id"].ToString());
                        Activity requestedActivity = repo.GetById(Int64.Parse(Request.QueryString["aid"]));
                        // Guards against an "aid" that belongs to another project. The method
                        // returns without deleting or rebinding.
                        if (requestedActivity == null || requestedActivity.ProjectId != currentProject.Id)
                        {
                            return;
                        }
                        // The deletion and the message rows are committed only if ts.Complete is
                        // reached. Any exception escaping to the outer catch leaves the scope
                        // uncompleted, so those changes roll back.
                        using (TransactionScope ts = new TransactionScope())
                        {
                            try
                            {

                                repo.DeleteActivityUser(id, Int64.Parse(Request.QueryString["aid"]));
                                repo.Save();

                                // Resets the client-side state with an empty row id and passes
                                // "Nece" to updatePitanjeId.
                                Zabrisanje = string.Empty;
                                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript1", "updatePitanjeId('Nece');", true);
                                #region Messages
                                Message newMessage = new Message();
                                newMessage.ProjectId = currentProject.Id;
                                // Links the notification to Project.aspx with both the activity id
                                // and the project id.
                                newMessage.Url = URL.GetVirtualPathFull() + "/Pages/Project.aspx?aid=" + requestedActivity.Id.ToString() + "&pId=" + requestedActivity.ProjectId.ToString();
                                newMessage.Type = (int)Enums.MessageType.Reminder;
                                newMessage.Title = currentProject.Name;
                                newMessage.MessagePriority = (int)Enums.MessagePriority.High;
                                // The names are HTML-encoded because the body mixes them with the
                                // <b> markup and is reused as the email body.
                                newMessage.Body = System.Web.HttpUtility.HtmlEncode(LoggedUser.Name) + " " + ProjectManagementUI.Activity_RemovedYouFromActivity + ": <b>" + System.Web.HttpUtility.HtmlEncode(currentProject.Name) + "</b>";

                                var messageBody = newMessage.Body;
                                var messageTitle = newMessage.Title;

                                List<String> ToEmail = new List<string>();
                                string Toadresses = "";

                                // The Message is saved before the MessageUser so that
                                // newMessage.Id is read after that save. The recipient is the
                                // removed user.
                                new GenericRepository<Message>(LoggedUser).Save(newMessage);
                                new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser
                                {
                                    IsRead = false,
                                    MessageId = newMessage.Id,
                                    UserId = id
                                });

                                // If the user is not found, ToEmail stays empty and Toadresses
                                // stays "", so no recipient reaches the mail call.
                                User addedUser = userRepo.GetById(id);
                                if (addedUser != null)
                                {
                                    ToEmail.Add(addedUser.Email);
                                    Toadresses = addedUser.Email + ",";
                                }


                                #endregion

                                //Sending mail
                                try
                                {
                                    // A missing active setting or a non-numeric mailPort throws
                                    // here. The inner catch logs it, so mail failures never undo
                                    // the removal.
                                    Mailsetting mailSet = repoMail.GetActive();
                                    MailSettingsclass mailsettings = new MailSettingsclass
                                    {
                                        Host = mailSet.mailServer,
                                        Port = Convert.ToInt32(mailSet.mailPort),
                                        DisplayName = mailSet.DisplayName,
                                        Mail = mailSet.mailFrom,
                                        Username = mailSet.mailUsername,
                                        Password = mailSet.mailPassword,
                                        SSL = mailSet.protocol
                                    };

                                    MailRequest req = new MailRequest
                                    {
                                        ToEmail = Toadresses.TrimEnd(','),
                                        Subject = messageTitle,
                                        Body = messageBody
                                    };

                                    // Mail goes out only when the settings are validated.
                                    // useWebService chooses between MailService with the joined
                                    // address string and EMail.Send with the address list.
                                    if (mailSet.IsMailValidated)
                                    {
                                        if (mailSet.useWebService)
                                            MailService.SendEmail(req, mailsettings);
                                        else
                                            EMail.Send(ToEmail, messageTitle, messageBody, mailsettings);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.LogException(ex);
                                }

                                ts.Complete();
                            }
                            catch (Exception ex)
                            {
                                // The scope is left without Complete, so the removal and the
                                // message rows are rolled back before the error is logged.
                                ts.Dispose();
                                Logger.LogException(ex);
                            }
                        }
                        // Rebinds after both success and failure so the grid shows what the
                        // database now holds.
                        grdProjectUsers.Rebind();
                    }
                }
            }
        }

        protected void grdProjectUsers_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Reloads the activity on every data request. If the activity is missing, belongs to
            // another project or has no ActivityUsers collection, the grid is bound to an empty
            // list.
            activity = repo.GetById(Int64.Parse(Request.QueryString["aid"]));

            List<User> result = new List<User>();

            if (activity != null && activity.ProjectId == currentProject.Id && activity.ActivityUsers != null)
            {
                // Each ActivityUser row contributes its linked User, so one user appears per
                // assignment.
                foreach (var item in activity.ActivityUsers.ToList())
                {
                    result.Add(item.User);
                }
            }

            if (result != null)
            {
                grdProjectUsers.DataSource = result;
            }

        }

        protected void btnAddUser_onserverclick(object source, EventArgs e)
        {
            // An empty autocomplete box means there is nothing to add.
            if (radAddUserAutocomplete.Entries == null || radAddUserAutocomplete.Entries.Count == 0)
            {
                return;
            }

            Activity activity = repo.GetById(Int64.Parse(Request.QueryString["aid"]));
            // Same project guard as the removal path: an activity outside the current project is
            // ignored without a rebind.
            if (activity == null || activity.ProjectId != currentProject.Id)
            {
                return;
            }

            // One transaction covers every selected entry. A failure on any entry rolls back all
            // users added by this click.
            using (TransactionScope ts = new TransactionScope())
            {
                try
                {

                    foreach (AutoCompleteBoxEntry entry in radAddUserAutocomplete.Entries)
                    {
                        bool found = false;

                        // Skips entries already assigned by comparing the entry value as a string
                        // with each UserId, for example "42" matches UserId 42.
                        foreach (ActivityUser activityUser in activity.ActivityUsers.ToList())
                        {
                            if (entry.Value == activityUser.UserId.ToString())
                                found = true;
                        }

                        if (!found)
                        {
                            ActivityUser activityUser = new ActivityUser();

                            // A non-numeric entry value throws FormatException, which reaches the
                            // outer catch and cancels the whole batch.
                            activityUser.UserId = Int64.Parse(entry.Value);
                            activityUser.ActivityId = activity.Id;

                            repo.AddActivityUser(activityUser);
                            // Saved per entry so the assignment is stored before the messages that
                            // refer to it.
                            repo.Save();

                            User addedUser = userRepo.GetById(activityUser.UserId);



                            #region NOTIFIKACIJA SAMO KOJA SE PRIKAZUJE

                            // First message: a notification built by GetNotificationBody. Its
                            // MessageUser link is skipped when the added user is the logged-in
                            // user, according to the comparison below.
                            Message newMessageN = new Message();

                            newMessageN.ProjectId = activity.ProjectId;
                            newMessageN.Url = URL.GetVirtualPathFull() + "/Pages/Activity.aspx?aid=" + activity.Id.ToString();
                            newMessageN.Type = (int)Enums.MessageType.Reminder;
                            newMessageN.Title = activity.Name;
                            newMessageN.MessagePriority = (int)Enums.MessagePriority.High;
                            newMessageN.Body = GUI.Helpers.MessageHelper.GetNotificationBody(LoggedUser.Name, ProjectManagementUI.Activity_AddedNoteTo, newMessageN.Url, activity.Name, string.Empty);
                            new GenericRepository<Message>(LoggedUser).Save(newMessageN);

                            if (addedUser != LoggedUser)
                            {
                                new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser
                                {
                                    IsRead = false,
                                    MessageId = newMessageN.Id,
                                    UserId = activityUser.UserId
                                });
                            }

                            #endregion

                            // Second message: titled "project - activity" and built by
                            // GetMessageBody. It is always linked to the added user, and its title
                            // and body are also what the email uses.
                            Message newMessage = new Message();

                            newMessage.ProjectId = activity.ProjectId;
                            newMessage.Url = URL.GetVirtualPathFull() + "/Pages/Activity.aspx?aid=" + activity.Id.ToString();
                            newMessage.Type = (int)Enums.MessageType.Reminder;
                            newMessage.Title = currentProject.Name + " - " + activity.Name;
                            newMessage.MessagePriority = (int)Enums.MessagePriority.High;
                            newMessage.Body = GUI.Helpers.MessageHelper.GetMessageBody(LoggedUser.Name, ProjectManagementUI.Activity_AddedYouOnActivity, newMessage.Url, activity.Name, activity.Name);

                            var messageBody = newMessage.Body;
                            var messageTitle = newMessage.Title;

                            List<String> ToEmail = new List<string>();
                            string Toadresses = "";

                            new GenericRepository<Message>(LoggedUser).Save(newMessage);
                            new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser
                            {
                                IsRead = false,
                                MessageId = newMessage.Id,
                                UserId = activityUser.UserId
                            });

                            // A user who cannot be loaded leaves the recipient lists empty.
                            if (addedUser != null)
                            {
                                ToEmail.Add(addedUser.Email);
                                Toadresses = addedUser.Email + ",";
                            }

                            //Sending mail
                            try
                            {
                                // As in removal, mail errors are caught and logged here, so they
                                // do not stop the loop or the transaction.
                                Mailsetting mailSet = repoMail.GetActive();
                                MailSettingsclass mailsettings = new MailSettingsclass
                                {
                                    Host = mailSet.mailServer,
                                    Port = Convert.ToInt32(mailSet.mailPort),
                                    DisplayName = mailSet.DisplayName,
                                    Mail = mailSet.mailFrom,
                                    Username = mailSet.mailUsername,
                                    Password = mailSet.mailPassword,
                                    SSL = mailSet.protocol
                                };

                                MailRequest req = new MailRequest
                                {
                                    ToEmail = Toadresses.TrimEnd(','),
                                    Subject = messageTitle,
                                    Body = messageBody
                                };

                                if (mailSet.IsMailValidated)
                                {
                                    if (mailSet.useWebService)
                                        MailService.SendEmail(req, mailsettings);
                                    else
                                        EMail.Send(ToEmail, messageTitle, messageBody, mailsettings);
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.LogException(ex);
                            }

                        }

                    }

                    // Reached only when every entry was processed without an exception escaping
                    // the loop.
                    ts.Complete();
                }
                catch (Exception exe)
                {
                    ts.Dispose();
                    Logger.LogException(exe);
                }
            }
            // Rebinds so newly added users appear, or the unchanged list after a rollback.
            grdProjectUsers.Rebind();
        }

        private void ManagePermissions()
        {
            long roleId = 0;
            // The role comes from the user's membership in the current project. A non-member gets
            // their own role only if it is Administrator and Guest otherwise, so a global role
            // other than Administrator never applies here.
            UserProject projectUser = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> userPermissions = new List<Permission>();
            if (projectUser != null)
            {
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

            // All visibility and page checks below use the permissions of that single resolved
            // role.
            userPermissions = new RolePermissionRepository().GetRolePermissions(roleId);
            btnAddUser.Visible = GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityUserNew);
            (grdProjectUsers.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn).Visible = GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityUserDelete);
            // Passes both view permissions to CheckPagePermission joined by a comma.
            CheckPagePermission(userPermissions, PermissionConstants.ActivityUserView + "," + PermissionConstants.ProjectViewAll);
        }
    }
}
