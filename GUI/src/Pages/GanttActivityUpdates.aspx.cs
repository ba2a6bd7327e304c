/*
 * Runs the pop-up page where project members post rich-text notes on an activity, attach files,
 * notify other project users and email selected users. Page_Load checks the session and project
 * access, sets the upload folder, and on first load binds the note list and the user checklist;
 * ManagePermissions then enables buttons and checks page access. BtnSaveClick saves the note, its
 * files, an in-app message with a MessageUser row per other project member, and an optional email,
 * all inside one TransactionScope. rptUpdates_ItemDataBound renders each note with its
 * attachments, and the static DeleteUpdate web method removes a note written by the session user.
 */
using System;
using Utilities.Config;
using System.Collections.Generic;
using ProjectManagement.Model.EntityDataModel;
using System.Transactions;
using Repository;
using Telerik.Web.UI;
using Utilities.Net;
using GUI.Shared;
using GUI.Helpers;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using Utilities.IO;
using System.Linq;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Web;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{

    public partial class GanttActivityUpdates : BasePage
    {
        ProjectRepository repopr = new ProjectRepository();
        ActivityRepository repo = new ActivityRepository();
        UserRepository userRepo = new UserRepository();
        MailSettingsRepository repoMail = new MailSettingsRepository();
        /// <summary>
        /// Loaded in BtnSaveClick and read by the message and email steps for the project id, name
        /// and link.
        /// </summary>
        Activity activity;
        /// <summary>
        /// Set on every request in Page_Load, so it is already filled when postback event handlers
        /// such as BtnSaveClick run.
        /// </summary>
        string folderVirtualPath;

        /// <summary>
        /// Context shared by ManagePermissions and rptUpdates_ItemDataBound; BtnSaveClick creates
        /// its own local context for attachments.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Copied from LoggedUser.Id on each load and used to leave the author out of the in-app
        /// notification recipients.
        /// </summary>
        private long? logovaniUser;

        /// <summary>
        /// Order matters: access checks come first, then the folder path, then first-load binding,
        /// and ManagePermissions runs on every request, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            logovaniUser = LoggedUser.Id;
            if (!string.IsNullOrEmpty(Request.QueryString["error"]))
            {
                // Only registers a client script that closes the window; the rest of Page_Load
                // still runs on the server.
                CloseRadWindow();
            }
            if (Session["CurrentUser"] == null)
            {
                CloseRadWindow();
            }

            if (currentProject.Id > 0)
            {
                // A non-member is sent away from a private project, and an external user is sent
                // away from any project they do not belong to; members pass both checks.
                bool ex = repopr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);

                if (ex == false && currentProject.IsPrivate == true)
                {
                    RedirectToErrorPage(GUI.Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (ex == false && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(GUI.Resources.ProjectManagementUI.error_invalid_permission);
                }
            }

            folderVirtualPath = getVirtualPath() + ConfigurationReader.Get("ActivityDocumentsNotePath");

            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["aid"]))
                {
                    // On first load this runs before chkUsers is bound, so its checkbox loop sees
                    // no items and it mainly fills the note list.
                    ResetForm();
                    // Creates the attachment folder up front so that file.SaveAs in BtnSaveClick
                    // has a target directory.
                    if (!System.IO.Directory.Exists(Server.MapPath(folderVirtualPath)))
                    {
                        System.IO.Directory.CreateDirectory(Server.MapPath(folderVirtualPath));
                    }
                }
                else
                {
                    this.RedirectToErrorPageGantt(GUI.Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                }

                // Lists the project's active users as checkboxes that pick email recipients in
                // BtnSaveClick.
                this.chkUsers.DataSource = userRepo.GetAllActiveByProject(currentProject.Id);
                this.chkUsers.DataBind();

                // provera da li je obrisan proc
                Activity proc = repo.GetById(long.Parse(Request.QueryString["aid"].ToString()));
                // A deactivated activity sends the user to the error page, with the deacproc=1
                // flag added to the message argument.
                if (proc != null && proc.DeactivationDate != null)
                {
                    RedirectToErrorPageGantt(GUI.Resources.ProjectManagementUI.Error_ProccesDeactivated + "&deacproc=1");
                }
            }

            ManagePermissions();

        }

        protected void CloseRadWindow()
        {
            // The handler removes itself after the first run, so closeWin is called once even if
            // later partial postbacks raise the load event again.
            String script = "function f(){closeWin(); Sys.Application.remove_load(f);}Sys.Application.add_load(f);";
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "key", script, true);
        }

        /// <summary>
        /// Saves a note and its attachments, posts an in-app message to the other project members
        /// and emails the checked users; database work is committed only when tr.Complete is
        /// reached.
        /// </summary>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            long aId = long.Parse(Request.QueryString["aid"]);
            this.activity = this.repo.GetById(long.Parse(Request.QueryString["aid"]));

            ActivityUpdate activityView = new ActivityUpdate();
            activityView.ActivityId = aId;
            activityView.ActivityUpdate1 = this.txtUpdateRich.Content;
            activityView.CreatedBy = this.LoggedUser.Id;

            using (TransactionScope tr = new TransactionScope())
            {
                try
                {
                    GenericRepository<ActivityUpdate> repo = new GenericRepository<ActivityUpdate>(this.LoggedUser);
                    repo.Save(activityView);

                    // Each uploaded file is stored under a new name and recorded as an
                    // ActivityDocumentNote that points to the note just saved.
                    if (radAsyncUpload.UploadedFiles != null)
                    {
                        ProjectManagementEntities entities = new ProjectManagementEntities();
                        int radAsyncUploadCounter = 0;
                        foreach (UploadedFile file in radAsyncUpload.UploadedFiles)
                        {
                            ActivityDocumentNote dn = new ActivityDocumentNote();
                            // Example: "my report.pdf" is stored as the value from
                            // String.Random(null, 10) followed by "my_report.pdf", while
                            // DocumentName keeps the name as the user uploaded it.
                            string name = Utilities.Text.String.Random(null, 10) + file.FileName.Replace(" ", "_");
                            string fileSavePath = Server.MapPath(folderVirtualPath) + "/" + name;
                            file.SaveAs(fileSavePath);
                            dn.CreatedBy = this.LoggedUser.Id;
                            // The ActivityId column holds the note's Id, not the activity's;
                            // rptUpdates_ItemDataBound matches attachments to notes by this value.
                            dn.ActivityId = activityView.Id;
                            dn.FileName = name;
                            dn.DocumentName = file.FileName;
                            dn.DateCreated = DateTime.Now;
                            dn.DeactivationDate = null;
                            // Each file's description is read from a posted form field whose name
                            // ends in the file's position in the upload list (0, 1, 2, ...).
                            dn.Description = this.Request.Form["ctl00_ctl00_ctl00_MainContentPlaceHolder_Content_FormPlaceHolder_radAsyncUploadTextBox" + radAsyncUploadCounter.ToString()];
                            entities.ActivityDocumentNotes.AddObject(dn);
                            radAsyncUploadCounter++;
                        }
                        // One SaveChanges call writes all attachment rows for this note together.
                        entities.SaveChanges();
                    }
                    List<User> users = userRepo.GetAllActiveByProjectId(activity.ProjectId);

                    Message message = new Message();
                    message.ProjectId = activity.ProjectId;
                    message.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/ActivityUpdates.aspx?aid=" + activity.Id.ToString()
                                      + "&pId=" + activity.ProjectId.ToString();
                    message.Type = (int)Utilities.Enums.MessageType.Normal;
                    message.Title = this.currentProject.Name + " - " + this.activity.Name;
                    message.Comment = txtComment.Text;
                    message.MessagePriority = (int)Utilities.Enums.MessagePriority.High;
                    message.Body = MessageHelper.GetNotificationBody(this.LoggedUser.Name, GUI.Resources.ProjectManagementUI.Activity_AddedNoteTo, message.Url, this.activity.Name, this.txtComment.Text);
                    new GenericRepository<Message>(this.LoggedUser).Save(message);

                    // The in-app message is saved once, and a MessageUser row linking it to each
                    // active project user other than the author marks it unread for them.
                    foreach (User user in users)
                    {
                        if (user.Id != logovaniUser)
                        {
                            MessageUser messageUser = new MessageUser();
                            messageUser.IsRead = false;
                            messageUser.MessageId = message.Id;
                            messageUser.UserId = user.Id;
                            new GenericRepository<MessageUser>(this.LoggedUser).Save(messageUser);
                        }
                    }

                    // messageM is never saved; only its Title and Body feed the email, whose body
                    // comes from GetMessageBody rather than GetNotificationBody.
                    if (chkUsers.Items != null && chkUsers.Items.Count > 0)
                    {
                        Message messageM = new Message();
                        messageM.ProjectId = activity.ProjectId;
                        messageM.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/ActivityUpdates.aspx?aid=" + activity.Id.ToString()
                                       + "&pId=" + activity.ProjectId.ToString();
                        messageM.Type = (int)Utilities.Enums.MessageType.Normal;
                        messageM.Title = this.currentProject.Name + " - " + this.activity.Name;
                        messageM.Comment = GUI.Resources.ProjectManagementUI.Activity_MessageFromNotes;
                        messageM.MessagePriority = (int)Utilities.Enums.MessagePriority.High;
                        messageM.Body = MessageHelper.GetMessageBody(this.LoggedUser.Name, GUI.Resources.ProjectManagementUI.Activity_AddedNoteTo,
                            message.Url, this.activity.Name, this.txtComment.Text);

                        string poruka = messageM.Body;
                        string title = messageM.Title;
                        List<string> emailsForSending = new List<string>();
                        string emailsRecipient = "";
                        // Every checked user that resolves to a User adds their address twice: to
                        // the list EMail.Send takes and to the comma-joined string the web service
                        // takes.
                        foreach (DataListItem row in chkUsers.Items)
                        {
                            CheckBox chk = row.FindControl("checkBoxUser") as CheckBox;

                            if (chk.Checked)
                            {
                                if (chk != null)
                                {
                                    int userId = int.Parse(((HiddenField)chk.FindControl("hdnuserid")).Value);
                                    User user = this.userRepo.GetById(userId);
                                    if (user != null)
                                    {
                                        emailsForSending.Add(user.Email);
                                        emailsRecipient += user.Email + ",";
                                    }

                                }
                            }
                        }

                        // Mail errors are logged here and do not reach the outer catch, so a
                        // failed send leaves the note and messages to be committed.
                        try
                        {
                            ProjectManagement.Model.EntityDataModel.Mailsetting mailSetting = repoMail.GetActive();

                            MailSettingsclass settings = new MailSettingsclass()
                            {
                                Host = mailSetting.mailServer,
                                Port = Convert.ToInt32(mailSetting.mailPort),
                                DisplayName = mailSetting.DisplayName,
                                Mail = mailSetting.mailFrom,
                                Username = mailSetting.mailUsername,
                                Password = mailSetting.mailPassword,
                                SSL = mailSetting.protocol
                            };

                            // Mail goes out only when the active settings are validated;
                            // useWebService picks MailService or direct sending through
                            // EMail.Send.
                            if (mailSetting.IsMailValidated)
                            {
                                MailRequest mreq = new MailRequest
                                {
                                    ToEmail = emailsRecipient.TrimEnd(','),
                                    Subject = title,
                                    Body = poruka
                                };
                                if (mailSetting.useWebService)
                                {
                                    MailService.SendEmail(mreq, settings);
                                }
                                else
                                {
                                    EMail.Send(emailsForSending, title, poruka, settings);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.LogException(ex);
                        }
                    }

                    // Clears the editor and checkboxes and reloads the list before reporting
                    // success; tr.Complete comes after these calls, so an exception in them skips
                    // the commit.
                    ResetForm();
                    ShowPopupAc(GUI.Resources.ProjectManagementUI.Common_SaveSuccess, false);
                    tr.Complete();
                }
                catch (Exception ex)
                {
                    tr.Dispose();
                    Logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// When the activity has no notes, the repeater is not rebound and keeps whatever items it
        /// already holds.
        /// </summary>
        private void RefreshData()
        {
            List<ActivityUpdate> updates = repo.GetUpdatesById(long.Parse(Request.QueryString["aid"]));

            if (updates != null && updates.Count > 0)
            {
                rptUpdates.DataSource = updates;
                rptUpdates.DataBind();
            }
        }

        /// <summary>
        /// Shared by the first page load, a successful save and the New button.
        /// </summary>
        private void ResetForm()
        {
            this.txtUpdateRich.Content = "";
            this.RefreshData();
            foreach (DataListItem row in chkUsers.Items)
            {
                CheckBox chk = row.FindControl("checkBoxUser") as CheckBox;
                chk.Checked = false;
            }
        }

        protected void BtnNewClick(object source, EventArgs e)
        {
            this.ResetForm();
        }

        /// <summary>
        /// Only data rows are handled; header, footer and separator items skip this block.
        /// </summary>
        protected void rptUpdates_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                ActivityUpdate activityUpdateItem = e.Item.DataItem as ActivityUpdate;

                Literal ltrUser = ((Literal)e.Item.FindControl("ltrUser"));
                Literal ltrDate = ((Literal)e.Item.FindControl("ltrDate"));
                Literal ltrUpdate = ((Literal)e.Item.FindControl("ltrUpdate"));
                Literal ltrFiles = ((Literal)e.Item.FindControl("ltrFiles"));

                HtmlAnchor deleteUpdate = ((HtmlAnchor)e.Item.FindControl("lnkDelete"));

                StringBuilder filesInfo = new StringBuilder();

                long aid = long.Parse(Request.QueryString["aid"]);
                // Matches attachments whose ActivityId equals the note's Id, the link written in
                // BtnSaveClick, and queries the database once per rendered note.
                ActivityDocumentNote[] documentNote = entities.ActivityDocumentNotes.Where(o => o.ActivityId == activityUpdateItem.Id).ToList().ToArray();
                foreach (ActivityDocumentNote document in documentNote)
                {
                    // File name, display name and description are HTML-encoded before being put
                    // into the anchor markup.
                    filesInfo.Append("<a class='grid-document-link' href='" + this.getVirtualPath()
                        + "/Files/Documents/Task/" + HttpUtility.HtmlAttributeEncode(document.FileName) + "' target=_blank>"
                        + HttpUtility.HtmlEncode(document.DocumentName) + "</a>");

                    filesInfo.Append(" | " + HttpUtility.HtmlEncode(document.Description) + "<br />");
                }

                ActivityUpdate update = e.Item.DataItem as ActivityUpdate;

                ltrUser.Text = update.User != null ? update.User.Name : "Nepoznato";
                ltrDate.Text = update.DateCreated.ToShortDateString() + " " + update.DateCreated.ToShortTimeString();
                // The rich-text note passes through NoteSanitizer before being written into the
                // Literal.
                ltrUpdate.Text = NoteSanitizer.Sanitize(update.ActivityUpdate1);
                // The client-side delete link reads this attribute and sends the id to
                // DeleteUpdate.
                deleteUpdate.Attributes.Add("updateId", update.Id.ToString());

                ltrFiles.Text = filesInfo.ToString();

                // The delete link is hidden only when the note's user is known and is not the
                // logged-in user; DeleteUpdate checks authorship again on the server.
                if (update.User != null && update.User.Id != this.LoggedUser.Id)
                {
                    deleteUpdate.Visible = false;
                }
            }
        }

        /// <summary>
        /// Static page method called from script; EnableSession makes session state available to
        /// IsSessionUserAuthor.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxInfo DeleteUpdate(string updateId)
        {
            AjaxInfo returnVal = new AjaxInfo();

            // A value that does not parse to a long returns at once, without touching the
            // database.
            long? updId = GuiHelpers.ParseToLong(updateId);

            if (!updId.HasValue)
            {
                return new AjaxInfo { Passed = false, Message = "Jedinstveni identifikator nije prosledjen." };
            }

            try
            {
                GenericRepository<ActivityUpdate> repo = new GenericRepository<ActivityUpdate>(null);
                ActivityUpdate update = repo.GetById(updId.Value);
                // A missing note and a note by another user both give the same "Not Saved" reply.
                if (update == null || !IsSessionUserAuthor(update.CreatedBy))
                    return new AjaxInfo { Passed = false, Message = "Not Saved" };
                repo.Delete(updId.Value);
                returnVal.Passed = true;
                returnVal.Message = "Saved";
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                returnVal.Passed = false;
                returnVal.Message = "Not Saved";
            }

            return returnVal;
        }

        /// <summary>
        /// Picks one role and uses its permissions for the buttons and the page check: the role
        /// from the user's UserProject row, or the global Admin role for an admin who is not a
        /// project member, or ERole.User for anyone else.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;
            UserProject user = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            Project project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> rolePermList = new List<Permission>();
            if (user != null)
            {
                roleId = user.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin)
                {
                    roleId = LoggedUser.RoleId;
                }
                else
                {
                    roleId = (long)ERole.User;
                }
            }

            rolePermList = new RolePermissionRepository().GetRolePermissions(roleId);
            // When an activity id is present, the ActivityNew result is replaced: Edit permission
            // enables the button, and View permission is the fallback.
            btnSave.Enabled = GuiHelpers.UserHasPermissions(rolePermList, PermissionConstants.ActivityNew);
            if (!string.IsNullOrEmpty(Request.QueryString["aId"]))
            {
                btnSave.Enabled = GuiHelpers.UserHasPermissions(rolePermList, PermissionConstants.ActivityEdit);
                if (!btnSave.Enabled) btnSave.Enabled = GuiHelpers.UserHasPermissions(rolePermList, PermissionConstants.ActivityView);
            }
            // Same rule as for btnSave: ActivityNew without an activity id, otherwise Edit or
            // View.
            btnNew.Enabled = GuiHelpers.UserHasPermissions(rolePermList, PermissionConstants.ActivityNew);
            if (!string.IsNullOrEmpty(Request.QueryString["aId"]))
            {
                btnNew.Enabled = GuiHelpers.UserHasPermissions(rolePermList, PermissionConstants.ActivityEdit);
                if (!btnNew.Enabled) btnNew.Enabled = GuiHelpers.UserHasPermissions(rolePermList, PermissionConstants.ActivityView);
            }

            // Sends a list of two permissions joined by a comma: ActivityUpdateView and
            // ProjectViewAll.
            CheckPagePermission(rolePermList, PermissionConstants.ActivityUpdateView + "," + PermissionConstants.ProjectViewAll);
        }

        protected void buttonSubmit_Click(object sender, EventArgs e)
        {

        }

    }
}
