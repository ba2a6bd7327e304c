/*
 * Manages which users are assigned to one alteration: it lists the users of the alteration's
 * active AlterationUser links, adds users chosen in an autocomplete box, and removes them after a
 * confirmation round trip. Page_Load stores the project and alteration named by pid and
 * alterationId in session. It checks membership, privacy and that the alteration belongs to the
 * project, then ManagePermissions enables or hides the add button and the delete column. Each add
 * or remove runs in a TransactionScope, saves a Message with a MessageUser for the affected user
 * and emails that user through the active mail settings. Mail errors are caught and logged
 * separately, so they do not stop the assignment change from being committed.
 */
using GUI.Helpers;
using ProjectManagement.Model;
using ProjectManagement.Model.EntityDataModel;
using ProjectManagement.Reports;
using Repository;
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Utilities.IO;
using Utilities.Net;
using ProjectManagement.Model.Constants;


namespace GUI.Pages
{
    public partial class AlterationUsers : Shared.BasePage
    {
        /// <summary>
        /// Shared repositories; the same AlterationRepository instance both deletes a link and
        /// saves it.
        /// </summary>
        ProjectRepository repopr = new ProjectRepository();
        AlterationRepository repo = new AlterationRepository();
        UserRepository userRepo = new UserRepository();
        MailSettingsRepository repoMail = new MailSettingsRepository();
        /// <summary>
        /// Context used only by ManagePermissions for the UserProjects and Projects lookups.
        /// </summary>
        ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Row index sent to updateRowId on the confirmation pass.
        /// </summary>
        private string Zabrisanje = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // When the page is opened with the Notified flag, the back link points to
            // Notifications.aspx instead of the previous page.
            if(!String.IsNullOrEmpty(Request.QueryString["Notified"]))
            {
                Session["AlterationBackLink"] = null;
                Session["AlterationBackLink"] = "/Pages/Notifications.aspx";
            }

            // Runs on every request that carries both parameters, postbacks included, so the
            // session values are refreshed each time; long.Parse throws on a non-numeric value.
            if(!string.IsNullOrEmpty(Request.QueryString["pid"]) && !string.IsNullOrEmpty(Request.QueryString["alterationId"]))
            {
                Session["CurrentProject"] = repopr.GetById(long.Parse(Request.QueryString["pid"]));
                Session["CurrentAlteration"] = repo.GetById(long.Parse(Request.QueryString["alterationId"]));
                // The membership and privacy checks match those on the alteration list page.
                if (currentProject.Id > 0)
                {
                    bool userBelongsProject = repopr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                    if (!userBelongsProject && currentProject.IsPrivate == true)
                        RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                    else if (!userBelongsProject && LoggedUser.RoleId == (long)ERole.ExternalUser)
                        RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                    else if (currentAlteration == null || currentAlteration.ProjectId != currentProject.Id)
                        RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }

            // Reached with or without query parameters; when no project is available, the
            // condition is logged before the redirect.
            if (currentProject == null || currentProject.Id == 0)
            {
                Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
            }

            // Runs on every request, after the project checks, because it reads currentProject.Id.
            ManagePermissions();
        }

        protected void grdAlterationUsers_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                // First pass: only the row index is recorded and the confirmation opened, nothing
                // is removed.
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    GridDataItem dataItem = e.Item as GridDataItem;
                    Zabrisanje = e.Item.ItemIndex.ToString();

                    ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                    RadWindowManager1.RadConfirm(Resources.ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, Resources.ProjectManagementUI.Common_Deleting);
                }
                else if (hdnDeletePitanje.Value == "Pitao")
                {
                    GridDataItem dataItem = e.Item as GridDataItem;
                    if (dataItem != null)
                    {
                        // Grid rows are User entities (see SetDataSource), so this "Id" key is the
                        // user's id, not the link's id.
                        long userId = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                        using (TransactionScope transaction = new TransactionScope())
                        {
                            try
                            {
                                // Captured before the removal. If no active link matches, this is
                                // null, reading its UserId below throws into the outer catch, and
                                // the transaction is not completed.
                                var alteration_user = currentAlteration.AlterationUsers.FirstOrDefault(tu => tu.UserId == userId && tu.DeactivationDate == null);

                                // The alteration id is read again from the query string rather
                                // than from currentAlteration.
                                repo.DeleteAlterationUser(userId, long.Parse(Request.QueryString["alterationId"]));
                                repo.Save();

                                Zabrisanje = string.Empty;
                                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript1", "updatePitanjeId('Nece');", true);

                                // Rebinds from currentAlteration's collection, filtered to links
                                // with no DeactivationDate.
                                SetDataSource(currentAlteration.AlterationUsers);
                                grdAlterationUsers.DataBind();

                                Message notification = new Message();
                                notification.ProjectId = currentProject.Id;
                                // The notification links to the project page rather than the
                                // alteration.
                                notification.Url = getVirtualPath() + "/Pages/Project.aspx?pid=" + currentProject.Id.ToString();
                                notification.Type = 1;
                                notification.Title = currentAlteration.Name;
                                notification.MessagePriority = 2;
                                // The body and title built here are reused below as the email body
                                // and subject.
                                notification.Body = Helpers.MessageHelper.GetNotificationBody(this.LoggedUser.Name, Resources.ProjectManagementUI.Alteration_RemovedYouFrom, notification.Url, currentAlteration.Name, "");

                                var body = notification.Body;
                                var subject = notification.Title;
                                List<string> emailsTo = new List<string>();
                                // Comma-joined recipient list for the web-service path; one
                                // address becomes "address," and is trimmed to "address" below.
                                string lista = "";
                                var genericRepoMessages = new GenericRepository<ProjectManagement.Model.EntityDataModel.Message>(LoggedUser);
                                // Saved first so notification.Id can be used for the MessageUser
                                // row.
                                genericRepoMessages.Save(notification);

                                var genericRepoMessageUsers = new GenericRepository<ProjectManagement.Model.EntityDataModel.MessageUser>(this.LoggedUser);
                                var messageUser = new ProjectManagement.Model.EntityDataModel.MessageUser
                                {
                                    IsRead = false,
                                    MessageId = notification.Id,
                                    UserId = alteration_user.UserId
                                };

                                genericRepoMessageUsers.Save(messageUser);
                                // If the user is not found, both recipient lists stay empty.
                                var user = userRepo.GetById(alteration_user.UserId);
                                if (user != null)
                                {
                                    emailsTo.Add(user.Email);
                                    lista += user.Email + ",";
                                }

                                // Mail errors, including a non-numeric port in Convert.ToInt32,
                                // are logged here and do not reach the outer catch, so the removal
                                // still commits.
                                try
                                {
                                    var mailSettings = repoMail.GetActive();
                                    var settings = new MailSettingsclass
                                    {
                                        Host = mailSettings.mailServer,
                                        Port = Convert.ToInt32(mailSettings.mailPort),
                                        DisplayName = mailSettings.DisplayName,
                                        Mail = mailSettings.mailFrom,
                                        Username = mailSettings.mailUsername,
                                        Password = mailSettings.mailPassword,
                                        SSL = mailSettings.protocol
                                    };

                                    var mailRequest = new MailRequest
                                    {
                                        ToEmail = lista.TrimEnd(','),
                                        Subject = subject,
                                        Body = body
                                    };

                                    // No mail is sent unless IsMailValidated is true; MailService
                                    // gets the comma-joined string, while EMail.Send gets the
                                    // list.
                                    if (mailSettings.IsMailValidated == true)
                                        if (mailSettings.useWebService == true)
                                            MailService.SendEmail(mailRequest, settings);
                                        else
                                            EMail.Send(emailsTo, subject, body, settings);
                                }
                                catch (Exception ex)
                                {
                                    Logger.LogException(ex);
                                }

                                // Reached only if every step above succeeded. Otherwise, the scope
                                // ends without Complete, and work enlisted in it is rolled back.
                                transaction.Complete();
                            }
                            catch (Exception ex)
                            {
                                transaction.Dispose();
                                // The failure is logged and not shown; the page returns without an
                                // error message.
                                Logger.LogException(ex);
                            }
                        }
                    }
                }
            }
        }

        protected void grdAlterationUsers_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Rebinding always reads currentAlteration as set in session by this request.
            SetDataSource(currentAlteration.AlterationUsers);
        }

        private void SetDataSource(EntityCollection<AlterationUser> alterationUsers)
        {
            if (alterationUsers != null)
            {
                // Projects each active link to its User, so grid rows and data keys refer to
                // users.
                grdAlterationUsers.DataSource = alterationUsers
                    .Where(tu => tu.DeactivationDate == null)
                    .Select(tu => tu.User)
                    .ToList();
            }
        }

        protected void btnAddUser_onserverclick(object source, EventArgs e)
        {
            // Becomes true once at least one entry is added, which triggers a reload and rebind
            // after the loop.
            bool newUser = false;
            // An empty autocomplete box leaves everything unchanged.
            if (radAddUserAutocomplete.Entries == null || radAddUserAutocomplete.Entries.Count == 0)
                return;

            using (TransactionScope transaction = new TransactionScope())
            {
                try
                {
                    foreach (AutoCompleteBoxEntry entry in radAddUserAutocomplete.Entries)
                    {
                        // Each entry's Value is a user id as a string, compared to
                        // UserId.ToString(); a user who already has an active link is skipped,
                        // with no notification or mail.
                        if (!currentAlteration.AlterationUsers.Any(tu => tu.UserId.ToString() == entry.Value && tu.DeactivationDate == null))
                        {
                            var alteration_user = new AlterationUser();
                            alteration_user.UserId = long.Parse(entry.Value);
                            alteration_user.AlterationId = currentAlteration.Id;

                            // The new link is saved with no DeactivationDate, so SetDataSource
                            // counts it as active.
                            new GenericRepository<AlterationUser>(LoggedUser).Save(alteration_user);

                            //Slanje notifikacije za usera
                            Message notification = new Message();
                            notification.ProjectId = currentProject.Id;

                            // The stored notification URL carries Notified=true, so opening it
                            // from a notification links back to Notifications.aspx.
                            notification.Url = URL.GetVirtualPathFull() + "/Pages/ProjectAlteration.aspx?alterationId=" + currentAlteration.Id.ToString() + "&pId=" + currentProject.Id.ToString() + "&Notified=true";
                            notification.Type = 1;
                            notification.Title = currentProject.Name + " - " + currentAlteration.Name;
                            notification.MessagePriority = 2;
                            notification.Body = Helpers.MessageHelper.GetNotificationBody(this.LoggedUser.Name, Resources.ProjectManagementUI.Alteration_AddedYouFrom, notification.Url, currentAlteration.Name, "");

                            var Userkonekcija = new GenericRepository<ProjectManagement.Model.EntityDataModel.Message>(LoggedUser);
                            // Saved before the MessageUser row because that row takes
                            // notification.Id.
                            Userkonekcija.Save(notification);

                            var Userkonekcija1 = new GenericRepository<ProjectManagement.Model.EntityDataModel.MessageUser>(this.LoggedUser);
                            var messageUser = new ProjectManagement.Model.EntityDataModel.MessageUser
                            {
                                IsRead = false,
                                MessageId = notification.Id,
                                UserId = long.Parse(entry.Value)
                            };

                            Userkonekcija1.Save(messageUser);

                            //Slanje mejla iz notifikacije za usera
                            Message notification1 = new Message();
                            // This second message is not saved; it only supplies the mail subject
                            // and body, built with GetMessageBody and the first notification's
                            // Url.
                            notification1.ProjectId = currentProject.Id;
                            notification1.Url = URL.GetVirtualPathFull() + "/Pages/ProjectAlteration.aspx?alterationId=" + currentAlteration.Id.ToString() + "&pId=" + currentProject.Id.ToString();
                            notification1.Type = 1;
                            notification1.Title = currentProject.Name + " - " + currentAlteration.Name;
                            notification1.MessagePriority = 2;
                            notification1.Body = Helpers.MessageHelper.GetMessageBody(this.LoggedUser.Name, Resources.ProjectManagementUI.Alteration_AddedYouFrom, notification.Url, currentAlteration.Name, "");

                            var body = notification1.Body;
                            var subject = notification1.Title;
                            List<string> emailsTo = new List<string>();
                            string lista = "";
                            // If the user is not found, both recipient lists stay empty.
                            var user = userRepo.GetById(long.Parse(entry.Value));
                            if (user != null)
                            {
                                emailsTo.Add(user.Email);
                                lista += user.Email + ",";
                            }

                            // Mail errors are logged here, so one failed mail does not abort the
                            // loop or the transaction.
                            try
                            {
                                var mailSettings = repoMail.GetActive();
                                var settings = new MailSettingsclass
                                {
                                    Host = mailSettings.mailServer,
                                    Port = Convert.ToInt32(mailSettings.mailPort),
                                    DisplayName = mailSettings.DisplayName,
                                    Mail = mailSettings.mailFrom,
                                    Username = mailSettings.mailUsername,
                                    Password = mailSettings.mailPassword,
                                    SSL = mailSettings.protocol
                                };

                                var mailRequest = new MailRequest
                                {
                                    ToEmail = lista.TrimEnd(','),
                                    Subject = subject,
                                    Body = body
                                };

                                // Same delivery choice as on removal: nothing unless
                                // IsMailValidated is true, then MailService or EMail.Send
                                // depending on useWebService.
                                if (mailSettings.IsMailValidated == true)
                                    if (mailSettings.useWebService == true)
                                        MailService.SendEmail(mailRequest, settings);
                                    else
                                        EMail.Send(emailsTo, subject, body, settings);
                            }
                            catch (Exception ex)
                            {
                                Logger.LogException(ex);
                            }

                            newUser = true;
                        }
                    }

                    if (newUser)
                    {
                        // The alteration is reloaded so the grid shows the links just saved.
                        currentAlteration = repo.GetById(currentAlteration.Id);
                        SetDataSource(currentAlteration.AlterationUsers);
                        grdAlterationUsers.DataBind();
                    }
                    // Commits only after every entry has been processed; an exception in any entry
                    // rolls back the whole batch.
                    transaction.Complete();
                }
                catch (Exception ex)
                {
                    transaction.Dispose();
                    // The failure is logged and not shown; no entries from this click are kept.
                    Logger.LogException(ex);
                }
            }
        }

        private void ManagePermissions()
        {
            // Roles resolve as on the alteration list page: the project role first, then a global
            // Admin, otherwise User.
            long roleId = 0;

            var userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            var permissions = new List<Permission>();

            if (userProject != null)
            {
                roleId = userProject.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin) { roleId = LoggedUser.RoleId; }
            else { roleId = (long)ERole.User; }

            RolePermissionRepository rolepermissionrepository = new RolePermissionRepository();
            permissions = rolepermissionrepository.GetRolePermissions(roleId);

            // Adding users requires ProjectAlterationNew.
            btnAddUser.Disabled = !GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectAlterationNew);

            GridButtonColumn DeleteColumn = grdAlterationUsers.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn;
            // The delete column is shown only with ProjectAlterationDelete; ProjectEditAll is not
            // accepted here.
            DeleteColumn.Visible = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectAlterationDelete);

            // The page itself needs ProjectAlterationView or ProjectViewAll.
            CheckPagePermission(permissions, PermissionConstants.ProjectAlterationView + "," + PermissionConstants.ProjectViewAll);

        }
    }
}
