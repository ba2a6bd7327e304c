/*
 * Web page code-behind that shows the notes ("updates") posted on one alteration of a project and
 * lets a permitted user add a note with attached files, notify project members in the application
 * and optionally email chosen users. Page_Load checks the query string, project membership and
 * deactivation, and redirects to the error page when a check fails. On first load it clears the
 * form, makes sure the upload folder exists and binds the user checklist, and it runs
 * ManagePermissions on every request. BtnSaveClick writes the note, its files and a message inside
 * one TransactionScope and deletes the written files if anything throws. rptUpdates_ItemDataBound
 * renders each note with its attachments, and the static DeleteUpdate web method removes a note
 * only for its creator.
 */
using GUI.Shared;
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.IO;
using ProjectManagement.Model.EntityDataModel;
using Utilities.IO;
using Utilities.Net;
using Utilities.Text;
using Utilities.Config;
using System.Text;
using GUI.Helpers;
using Telerik.Web.UI;
using System.Web.Services;
using System.IO.Compression;
using System.Transactions;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ProjectManagement.Model.Constants;


namespace GUI.Pages
{
    public partial class AlterationUpdates : BasePage
    {

        /// <summary>
        /// Repositories and a data context are created per page instance, so each request gets its
        /// own; entities is the context read by rptUpdates_ItemDataBound and ManagePermissions.
        /// </summary>
        private ProjectRepository repopr = new ProjectRepository();
        private AlterationRepository repo = new AlterationRepository();
        private UserRepository userRepo = new UserRepository();
        private MailSettingsRepository repoMail = new MailSettingsRepository();
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        /// <summary>
        /// alteration is loaded in BtnSaveClick, folderVirtualPath is set in Page_Load before any
        /// event handler runs, and logovaniUser holds the logged user's id so the note's author can
        /// be skipped when notification rows are created.
        /// </summary>
        Alteration alteration;
        string folderVirtualPath;
        private long? logovaniUser;


        /// <summary>
        /// The page_ load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            logovaniUser = LoggedUser.Id;

            // Links built by BtnSaveClick for in-app notifications carry Notified, so opening one
            // points the stored back link at the notifications page.
            if (!string.IsNullOrEmpty(Request.QueryString["Notified"]))
            {
                Session["AlterationBackLink"] = null;
                Session["AlterationBackLink"] = @"/Pages/Notifications.aspx";
            }

            // Built on every request, postbacks included, because both the folder creation below
            // and the file saving in BtnSaveClick map it to a physical path.
            folderVirtualPath = getVirtualPath() + ConfigurationReader.Get("AlterationDocumentsPath");

            // These access checks run only when pid and alterationId are both present and a
            // current project is resolved. A non-member is rejected for a private project, or when
            // their global role is external user. The alteration must also belong to the current
            // project, so an id from another project is refused.
            if (!string.IsNullOrEmpty(Request.QueryString["pid"]) && !string.IsNullOrEmpty(Request.QueryString["alterationId"]) && currentProject != null)
            {
                bool b = repopr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!b && currentProject.IsPrivate == true)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!b && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
                // long.Parse throws on a non-numeric alterationId, so a malformed id fails here
                // rather than being redirected.
                Alteration requestedAlteration = repo.GetById(long.Parse(Request.QueryString["alterationId"]));
                if (requestedAlteration == null || requestedAlteration.ProjectId != currentProject.Id)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }

            // A missing project (null or id zero or below) is logged and redirected with its own
            // message, while a deactivated project adds deac=1 to the message passed to the error
            // page.
            if (currentProject == null || currentProject.Id <= 0 || currentProject.DeactivationDate != null)
            {
                if (currentProject == null || currentProject.Id <= 0)
                {
                    Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                }

                if (currentProject.DeactivationDate != null)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                }
            }

            // A deactivated alteration is sent to the error page with deacproc=1 appended to the
            // message.
            if (currentAlteration != null && currentAlteration.DeactivationDate != null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProccesDeactivated + "&deacproc=1");
            }

            // On first load only: ResetForm clears the editor and binds the updates, and the
            // document folder is created if absent so that later SaveAs calls have a target
            // directory. Without alterationId the user is redirected instead.
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["alterationId"]))
                {
                    ResetForm();
                    if (!Directory.Exists(Server.MapPath(folderVirtualPath)))
                        Directory.CreateDirectory(Server.MapPath(folderVirtualPath));
                }
                else
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                }

                // chkUsers lists the active users of the current project; because ResetForm above
                // runs before this binding, its unchecking loop only covers items present before
                // the bind.
                chkUsers.DataSource = userRepo.GetAllActiveByProject(currentProject.Id);
                chkUsers.DataBind();
                currentAlteration = repo.GetById(long.Parse(Request.QueryString["alterationId"].ToString()));
            }
            // Runs on every request, so the save and new buttons are enabled or disabled again on
            // each postback.
            ManagePermissions();
        }

        
        /// <summary>
        /// Saves a new note for the alteration named in the query string, then its attachments,
        /// then an in-app message, then an optional email. All database writes share one
        /// TransactionScope, and ResetForm and the success popup run before scope.Complete.
        /// </summary>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            // A context separate from the entities field collects the attachment rows so they are
            // stored by a single SaveChanges call.
            ProjectManagementEntities dataEntities = new ProjectManagementEntities();
            long id = long.Parse(Request.QueryString["alterationId"]);
            alteration = repo.GetById(id);

            AlternationUpdate activityUpdate = new AlternationUpdate();
            activityUpdate.AlternationId = id;
            activityUpdate.AlternationUpdate1 = txtUpdateRich.Content;
            activityUpdate.DateCreated = DateTime.Now;
            activityUpdate.DeactivationDate = null;
            activityUpdate.CreatedBy = LoggedUser.Id;
            // Physical paths of the files written so far; the catch block deletes them, because
            // disk writes are not undone when the transaction rolls back.
            List<string> savedFiles = new List<string>();

            using (var scope = new TransactionScope())
            {
                try
                {
                    // The note is saved first because its generated Id becomes the
                    // AlternationUpdateId of every attachment row.
                    new GenericRepository<AlternationUpdate>(LoggedUser).Save(activityUpdate);
                    if (radAsyncUpload.UploadedFiles != null)
                    {
                        int i = 0;
                        foreach (Telerik.Web.UI.UploadedFile file in radAsyncUpload.UploadedFiles)
                        {
                            AlternationDocumentNote document = new AlternationDocumentNote();
                            // A random 10-character prefix plus the original name with spaces
                            // turned into underscores gives the stored name, so "my file.pdf"
                            // becomes ten random characters followed by "my_file.pdf".
                            // DocumentName keeps the original name for display.
                            string newName = Utilities.Text.String.Random(null, 10) + (file.FileName.Replace(" ", "_"));
                            string path = Server.MapPath(folderVirtualPath) + "/" + newName;
                            file.SaveAs(path);
                            savedFiles.Add(path);

                            document.CreatedBy = LoggedUser.Id;
                            document.AlternationUpdateId = activityUpdate.Id;
                            document.FileName = newName;
                            document.DocumentName = file.FileName;
                            document.DateCreated = DateTime.Now;
                            document.DeactivationDate = null;
                            // The description of the i-th file is read from a posted field whose
                            // name is a fixed client id with the file's index appended, so i must
                            // advance in the same order as the uploaded files.
                            document.Description = Request.Form["ctl00_ctl00_ctl00_MainContentPlaceHolder_Content_FormPlaceHolder_radAsyncUploadTextBox" + i.ToString()];
                            dataEntities.AlternationDocumentNotes.AddObject(document);
                            i++;
                        }
                        dataEntities.SaveChanges();
                    }

                    // The in-app notification goes to all active users of the alteration's
                    // project.
                    var users = userRepo.GetAllActiveByProjectId(alteration.ProjectId);

                    // Its link carries Notified=true, so that Page_Load sets the back link to the
                    // notifications page when the link is opened.
                    var messageForFollowers = new Message();
                    messageForFollowers.ProjectId = alteration.ProjectId;
                    messageForFollowers.Url = URL.GetVirtualPathFull() + "/Pages/AlterationUpdates.aspx?alterationId=" + alteration.Id.ToString() + "&pId=" + alteration.ProjectId.ToString() + "&Notified=true";
                    messageForFollowers.Type = 1;
                    messageForFollowers.Title = currentProject.Name + " - " + alteration.Name;
                    messageForFollowers.Comment = Resources.ProjectManagementUI.Activity_MessageFromNotes;
                    messageForFollowers.MessagePriority = 2;
                    messageForFollowers.Body = MessageHelper.GetNotificationBody(LoggedUser.Name, Resources.ProjectManagementUI.Activity_AddedNoteTo, messageForFollowers.Url, alteration.Name, txtUpdateRich.Content);
                    new GenericRepository<Message>(LoggedUser).Save(messageForFollowers);

                    foreach (var user in users)
                    {
                        // The author gets no MessageUser row; every other active project user gets
                        // one, marked unread.
                        if (user.Id != logovaniUser)
                        {
                            new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser() { IsRead = false, MessageId = messageForFollowers.Id, UserId = user.Id });
                        }
                    }


                    // This second message is not saved. It only supplies the email title and body,
                    // with a link that has no Notified flag and a body built by GetMessageBody
                    // instead of GetNotificationBody.
                    var messageForMail = new Message();
                    messageForMail.ProjectId = alteration.ProjectId;
                    messageForMail.Url = URL.GetVirtualPathFull() + "/Pages/AlterationUpdates.aspx?alterationId=" + alteration.Id.ToString() + "&pId=" + alteration.ProjectId.ToString();
                    messageForMail.Type = 1;
                    messageForMail.Title = currentProject.Name + " - " + alteration.Name;
                    messageForMail.Comment = Resources.ProjectManagementUI.Activity_MessageFromNotes;
                    messageForMail.MessagePriority = 2;
                    messageForMail.Body = MessageHelper.GetMessageBody(LoggedUser.Name, Resources.ProjectManagementUI.Activity_AddedNoteTo, messageForMail.Url, alteration.Name, txtUpdateRich.Content);
                    string notificationBody = messageForMail.Body;
                    string mailTitle = messageForMail.Title;

                    // Email goes only to users checked in chkUsers. Each checked row's hidden
                    // field holds a user id that is looked up for its address, and the addresses
                    // are kept both as a list and as a comma-joined string whose trailing comma is
                    // trimmed later.
                    if (chkUsers.Items != null && chkUsers.Items.Count > 0)
                    {
                        string toEmail = "";

                        List<string> receiversEmails = new List<string>();
                        foreach (var i in chkUsers.Items)
                        {
                            CheckBox check = ((DataListItem)i).FindControl("checkBoxUser") as CheckBox;
                            if (check.Checked && check != null)
                            {
                                int IdUser = int.Parse((check.FindControl("hdnuserid") as HiddenField).Value);
                                var userTemp = userRepo.GetById(IdUser);
                                if (userTemp != null)
                                {
                                    receiversEmails.Add(userTemp.Email);
                                    toEmail += userTemp.Email + ",";
                                }
                            }
                        }
                        // Mail failures are logged and swallowed here, so they do not roll back
                        // the note, its files or the in-app message.
                        try
                        {
                            var mailSettings = repoMail.GetActive();

                            // The stored settings are mapped into the shape the mail senders take;
                            // Convert.ToInt32 throws on a non-numeric mailPort, and that exception
                            // is caught by this inner block.
                            var mailSettingsV2 = new MailSettingsclass
                            {
                                Host = mailSettings.mailServer,
                                Port = Convert.ToInt32(mailSettings.mailPort),
                                DisplayName = mailSettings.DisplayName,
                                Mail = mailSettings.mailFrom,
                                Username = mailSettings.mailUsername,
                                Password = mailSettings.mailPassword,
                                SSL = mailSettings.protocol
                            };

                            var mailRequest = new MailRequest()
                            {
                                ToEmail = toEmail.TrimEnd(','),
                                Subject = mailTitle,
                                Body = notificationBody
                            };

                            // Mail is sent only when the settings are validated. useWebService
                            // chooses the mail service, which takes the comma-joined string, or
                            // the direct sender, which takes the address list.
                            if (mailSettings.IsMailValidated)
                            {
                                if (mailSettings.useWebService)
                                    MailService.SendEmail(mailRequest, mailSettingsV2);
                                else
                                    EMail.Send(receiversEmails, mailTitle, notificationBody, mailSettingsV2);
                            }

                        }
                        catch (Exception ex)
                        {
                            Logger.LogException(ex);
                        }
                    }
                    ResetForm();
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveSuccess, false);
                    // Complete is the last step; any exception before it leaves the transaction
                    // uncommitted.
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    // On failure the transaction is discarded and each file already written is
                    // deleted; a failed delete is logged and the loop moves on to the next file.
                    scope.Dispose();
                    Logger.LogException(ex);
                    foreach (var savedFile in savedFiles)
                    {
                        try
                        {
                            System.IO.File.Delete(savedFile);
                        }
                        catch (Exception deleteEx)
                        {
                            Logger.LogException(deleteEx);
                        }
                    }
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                }
            }
        }
        

        /// <summary>
        /// The refresh data.
        /// </summary>
        private void RefreshData()
        {
            // The repeater is bound only when at least one update exists; with none, it keeps
            // whatever it was last bound to.
            var updates = repo.GetUpdatesById(long.Parse(Request.QueryString["alterationId"]));
            if (updates != null && updates.Count > 0)
            {
                rptUpdates.DataSource = updates;
                rptUpdates.DataBind();
            }
        }

        /// <summary>
        /// The reset form.
        /// </summary>
        private void ResetForm()
        {
            // Clears the editor, rebinds the updates list and unchecks every user in chkUsers; it
            // is called on first load, after a successful save and by the new button.
            txtUpdateRich.Content = "";
            RefreshData();
            foreach (var i in chkUsers.Items)
            {
                CheckBox check = ((DataListItem)i).FindControl("checkBoxUser") as CheckBox;
                check.Checked = false;
            }
        }

        /// <summary>
        /// The btn new click.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        protected void BtnNewClick(object source, EventArgs e)
        {
            ResetForm();
        }

        /// <summary>
        /// The rpt updates_ item data bound.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        protected void rptUpdates_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items are skipped, so only data rows are filled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                AlternationUpdate activityUpdate = e.Item.DataItem as AlternationUpdate;
                Literal ltrUser = (Literal)e.Item.FindControl("ltrUser");
                HtmlImage avatar = (HtmlImage)e.Item.FindControl("imgAvatar");
                Literal ltrDate = (Literal)e.Item.FindControl("ltrDate");
                Literal ltrUpdate = (Literal)e.Item.FindControl("ltrUpdate");
                Literal ltrDocuments = (Literal)e.Item.FindControl("ltrFiles");
                HtmlAnchor lnkDelete = (HtmlAnchor)e.Item.FindControl("lnkDelete");
                StringBuilder sb = new StringBuilder();
                long alterationId = long.Parse(Request.QueryString["alterationId"]);

                // Attachments are queried per row through the page's entities context, so each
                // note costs one query. Links point at Files/Documents/Alteration under the
                // virtual root, and the stored name, display name and description are all
                // HTML-encoded.
                foreach (var alterationDocument in entities.AlternationDocumentNotes.Where(o => o.AlternationUpdateId == activityUpdate.Id).ToList())
                {
                    sb.Append("<a class='grid-document-link' href='" + getVirtualPath() + "/Files/Documents/Alteration/" + HttpUtility.HtmlEncode(alterationDocument.FileName) + "' target=_blank>" + HttpUtility.HtmlEncode(alterationDocument.DocumentName) + "</a>");
                    sb.Append(" | " + HttpUtility.HtmlEncode(alterationDocument.Description) + "<br />");
                }
                var item = e.Item.DataItem as AlternationUpdate;
                // A note with no user, or a user with no avatar file name, gets the configured
                // no-avatar image.
                if (item.User != null && !string.IsNullOrEmpty(item.User.AvatarFileName))
                {
                    avatar.Src = getVirtualPath() + ConfigurationReader.Get("AvatarPath") + item.User.AvatarFileName;
                }
                else
                {
                    avatar.Src = getVirtualPath() + ConfigurationReader.Get("NoAvatarImagePath");
                }
                // Without a user, a fixed literal is shown as the author name.
                ltrUser.Text = item.User != null ? item.User.Name : "Nepoznato";
                ltrDate.Text = item.DateCreated.ToShortDateString() + " " + item.DateCreated.ToShortTimeString();
                // The body is HTML from the rich editor, so it goes through NoteSanitizer instead
                // of HtmlEncode, which would escape the formatting.
                ltrUpdate.Text = NoteSanitizer.Sanitize(item.AlternationUpdate1);
                // The updateId attribute gives client script the id to pass to DeleteUpdate. The
                // link is hidden when another user wrote the note, but stays visible when the note
                // has no user.
                lnkDelete.Attributes.Add("updateId", item.Id.ToString());
                ltrDocuments.Text = sb.ToString();

                if (item.User != null && item.User.Id != LoggedUser.Id)
                {
                    lnkDelete.Visible = false;
                }
            }
        }




        /// <summary>
        /// The delete changeRequest update.
        /// </summary>
        /// <param name="updateId">
        /// The update id.
        /// </param>
        /// <returns>
        /// The <see cref="AjaxInfo"/>.
        /// </returns>
        [WebMethod(EnableSession = true)]
        public static AjaxInfo DeleteUpdate(string updateId)
        {
            // Called from client script with session enabled so that the author check can read the
            // session user. It returns Passed false with a message when the id cannot be parsed,
            // the update does not exist or the session user did not create it. Otherwise it
            // deletes the update and reports Saved, or logs the exception and reports Not Saved.
            AjaxInfo jax = new AjaxInfo();

            long? id = updateId.ParseToLong();

            if (id == null)
            {
                return new AjaxInfo()
                {
                    Passed = false,
                    Message = "Jedinstveni identifikator nije prosledjen."
                };
            }
            AlternationUpdate update = new GenericRepository<AlternationUpdate>().GetById(id.Value);
            if (update == null || !IsSessionUserAuthor(update.CreatedBy))
            {
                return new AjaxInfo() { Passed = false, Message = "Not Saved" };
            }
            try
            {
                AlterationRepository.DeleteAlterationUpdate(id.Value);
                jax.Passed = true;
                jax.Message = "Saved";
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                jax.Passed = false;
                jax.Message = "Not Saved";
            }

            return jax;
        }

        /// <summary>
        /// Picks the role whose permissions apply: the user's role in this project when a
        /// membership row exists, else the global role for admins, else role id 4. The new-update
        /// permission enables both the save and the new buttons, and the page itself requires one
        /// of the two comma-joined view permissions.
        /// </summary>
        private void ManagePermissions()
        {
            var PermissionHasRoleId = 0L;

            var currentuserproject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();

            var project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> RolePermissions = new List<Permission>();
            if (currentuserproject != null)
            {
                PermissionHasRoleId = currentuserproject.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                PermissionHasRoleId = LoggedUser.RoleId;
            }
            else
            {
                PermissionHasRoleId = 4;
            }
            RolePermissions = new RolePermissionRepository().GetRolePermissions(PermissionHasRoleId);

            btnSave.Enabled = RolePermissions.UserHasPermissions(PermissionConstants.AlterationUpdateNew);
            btnNew.Enabled = RolePermissions.UserHasPermissions(PermissionConstants.AlterationUpdateNew);
            CheckPagePermission(RolePermissions, PermissionConstants.AlterationUpdateView + "," + PermissionConstants.ProjectViewAll);
        }

        protected void buttonSubmit_Click(object sender, EventArgs e)
        {

        }
    }
}
