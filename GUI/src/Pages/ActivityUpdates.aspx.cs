/*
 * Serves the page where users read and add notes on one activity of a project. Page_Load puts the
 * project and activity named by the pid and aid query values into session and refuses users who
 * may not see them. On first load it also makes sure the notes folder exists and binds the note
 * list and the checklist of project users, then sets button states from the user's role on every
 * request. Saving writes the note, its uploaded files, an in-app message for the other project
 * members and an optional email to checked users, all inside one transaction scope. Each note row
 * shows its author, avatar, sanitized text and file links, and DeleteUpdate lets the session user
 * remove only their own notes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GUI.Shared;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using System.Transactions;
using Utilities;
using GUI.Helpers;
using Telerik.Web.UI;
using System.Web.Services;
using Utilities.IO;
using System.Text;
using Utilities.Config;
using System.Net.Mail;
using Utilities.Net;
using Utilities.Text;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    /// <summary>
    /// Class for displaying of ActivityUpdates.aspx page
    /// </summary>
    public partial class ActivityUpdates : BasePage
    {
        //enity object
        private Activity activity;

        //Folder path for saving document notes
        private string folderVirtualPath;

        //Logged user id, excluded from project notifications
        private long? logovaniUser;

        //repositories
        private ProjectRepository repopr = new ProjectRepository();
        /// <summary>
        /// Reads activities and their update lists; BtnSaveClick declares a local generic
        /// repository with the same name, which hides this field inside that method.
        /// </summary>
        private ActivityRepository repo = new ActivityRepository();
        private UserRepository userRepo = new UserRepository();
        private MailSettingsRepository repoMail = new MailSettingsRepository();
        /// <summary>
        /// Context kept for the life of the page instance; rptUpdates_ItemDataBound and
        /// ManagePermissions both query through it.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();


        #region Events
        /// <summary>
        /// Page load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Get logged user id from session
            logovaniUser = LoggedUser.Id;
            // A request opened from a notification carries Notified, so the back link kept in
            // session is pointed at the notifications page.
            if (!string.IsNullOrEmpty(Request.QueryString["Notified"]))
            {
                Session["ActivityBackLink"] = null;
                Session["ActivityBackLink"] = "/Pages/Notifications.aspx";
            }

            // Project and activity in session are replaced only when both pid and aid are present;
            // otherwise the checks below run against whatever currentProject already holds.
            if (!string.IsNullOrEmpty(Request.QueryString["pid"]) && !string.IsNullOrEmpty(Request.QueryString["aid"]))
            {
                Session["CurrentProject"] = repopr.GetById(long.Parse(Request.QueryString["pid"]));
                Session["CurrentActivity"] = repo.GetById(long.Parse(Request.QueryString["aid"]));

                if (currentProject.Id > 0)
                {
                    // A non-member is refused when the project is private or when they have the
                    // external user role, and an activity whose ProjectId differs from pid is
                    // refused, so an aid cannot be paired with another project's pid.
                    bool isUserBelongsToProject = repopr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                    if (!isUserBelongsToProject && currentProject.IsPrivate) RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                    else if (!isUserBelongsToProject && LoggedUser.RoleId == (long)ERole.ExternalUser) RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                    Activity requestedActivity = Session["CurrentActivity"] as Activity;
                    if (requestedActivity != null && requestedActivity.ProjectId != currentProject.Id) RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }

            //Get folder path for saving document notes
            folderVirtualPath = getVirtualPath() + ConfigurationReader.Get("ActivityDocumentsNotePath");

            // A missing or non-positive project is logged and sent to the "must be selected"
            // error; a deactivated project goes to its own error with deac=1 appended to the
            // message argument.
            if (currentProject == null || currentProject.Id <= 0 || currentProject.DeactivationDate != null)
            {
                if (currentProject == null || currentProject.Id <= 0)
                {
                    //if current project is not selected then error
                    Utilities.IO.Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                }

                if (currentProject.DeactivationDate != null)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                }
            }

            // First request only; postbacks keep the bound controls from view state.
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["aid"]))
                {
                    // ResetForm clears the editor and binds the note list for the activity in aid.
                    ResetForm();

                    // The notes folder is created when absent so the SaveAs calls in BtnSaveClick
                    // have a target directory.
                    var mappedPath = Server.MapPath(folderVirtualPath);
                    //Refresh data and check if files folders exist
                    if (!Directory.Exists(mappedPath))
                    {
                        Directory.CreateDirectory(mappedPath);
                    }
                }
                else
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                }

                // Active project members fill the checklist used to choose email recipients on
                // save.
                chkUsers.DataSource = userRepo.GetAllActiveByProject(currentProject.Id);
                chkUsers.DataBind();
                Activity ActivityObj = repo.GetById(long.Parse(Request.QueryString["aid"].ToString()));
                // A deactivated activity sends the user to the process-deactivated error with
                // deacproc=1 appended.
                if (ActivityObj.DeactivationDate != null)
                {
                    if (ActivityObj != null)
                    {
                        RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProccesDeactivated + "&deacproc=1");
                    }
                }
            }

            // Runs on postbacks as well, so button states and the page permission check follow the
            // user's current role on each request.
            ManagePermissions();
        }

        /// <summary>
        /// Click event for save button
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            long activityId = long.Parse(Request.QueryString["aid"]);
            // Reloaded from aid to supply the project id and the name used in the notification
            // title and links.
            activity = repo.GetById(long.Parse(Request.QueryString["aid"]));

            ActivityUpdate updateFromPage = new ActivityUpdate();
            updateFromPage.ActivityId = activityId;
            // Rich editor content is stored as it was posted; rptUpdates_ItemDataBound passes it
            // through NoteSanitizer when rendering.
            updateFromPage.ActivityUpdate1 = txtUpdateRich.Content;
            updateFromPage.CreatedBy = LoggedUser.Id;

            // Database saves made in this scope commit only if ts.Complete is reached; any
            // exception before it lands in the catch and the scope ends without committing. Files
            // written to disk by SaveAs are not part of the transaction.
            using (TransactionScope ts = new TransactionScope())
            {
                try
                {
                    //save new update
                    GenericRepository<ActivityUpdate> repo = new GenericRepository<ActivityUpdate>(LoggedUser);
                    // Saved before the documents because each document below reads
                    // updateFromPage.Id.
                    repo.Save(updateFromPage);

                    //save update documents notes
                    if (radAsyncUpload.UploadedFiles != null)
                    {
                        ProjectManagementEntities dataContext = new ProjectManagementEntities();
                        // Counts files in upload order and is appended to the posted field name to
                        // read the description box for the same index, so the third file reads the
                        // field ending in TextBox2.
                        int postToControl = 0;
                        foreach (UploadedFile file in radAsyncUpload.UploadedFiles)
                        {
                            ActivityDocumentNote document = new ActivityDocumentNote();
                            // The stored name is the String.Random(null, 10) value followed by the
                            // uploaded name with spaces turned to underscores, so "my file.pdf"
                            // ends in "my_file.pdf"; the uploaded name is kept unchanged in
                            // DocumentName for display.
                            string newFileName = Utilities.Text.String.Random(null, 10) + file.FileName.Replace(" ", "_");
                            string path = Server.MapPath(folderVirtualPath) + "/" + newFileName;

                            file.SaveAs(path);
                            document.CreatedBy = LoggedUser.Id;
                            // ActivityId receives the update's id, not the activity's;
                            // rptUpdates_ItemDataBound finds a row's files by matching ActivityId
                            // to that same update id.
                            document.ActivityId = updateFromPage.Id;
                            document.FileName = newFileName;
                            document.DocumentName = file.FileName;
                            document.DateCreated = DateTime.Now;
                            document.DeactivationDate = null;
                            document.Description = Request.Form["ctl00_ctl00_ctl00_MainContentPlaceHolder_Content_FormPlaceHolder_radAsyncUploadTextBox" + postToControl];
                            dataContext.ActivityDocumentNotes.AddObject(document);
                            postToControl++;
                        }

                        // One SaveChanges on this separate context writes every document row
                        // collected in the loop.
                        dataContext.SaveChanges();
                    }

                    // Active members of the activity's project; each except the author gets an
                    // unread in-app message.
                    List<User> users = userRepo.GetAllActiveByProjectId(activity.ProjectId);

                    // The link carries Notified=true, so a member opening it from the notification
                    // gets the notifications page as the back link in Page_Load.
                    Message message1 = new Message
                    {
                        ProjectId = activity.ProjectId,
                        Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/ActivityUpdates.aspx?aid=" + activity.Id + "&pId=" + activity.ProjectId + "&Notified=true",
                        Type = (int)MessageTypes.Project,
                        Title = currentProject.Name + " - " + activity.Name,
                        Comment = txtComment.Text,
                        MessagePriority = (int)MessagePriorityTypes.High,
                        Body = MessageHelper.GetNotificationBody(LoggedUser.Name,
                                                                    Resources.ProjectManagementUI.Activity_AddedNoteTo,
                                                                    Utilities.Net.URL.GetVirtualPathFull() + "/Pages/ActivityUpdates.aspx?aid=" + activity.Id + "&pId=" + activity.ProjectId + "&Notified=true",
                                                                    activity.Name,
                                                                    txtComment.Text)
                    };
                    GenericRepository<Message> repoMessage = new GenericRepository<Message>(LoggedUser);
                    // Saved before the MessageUser rows so message1.Id is read after this save.
                    repoMessage.Save(message1);

                    //for each project user add message
                    foreach (User user in users)
                    {
                        // The author is skipped; every other active member gets one MessageUser
                        // row marked unread.
                        if (user.Id != logovaniUser)
                        {
                            MessageUser mu = new MessageUser();
                            mu.IsRead = false;
                            mu.MessageId = message1.Id;
                            mu.UserId = user.Id;
                            GenericRepository<MessageUser> messageRepo = new GenericRepository<MessageUser>(LoggedUser);
                            messageRepo.Save(mu);
                        }
                    }

                    //if something is in check mark chech box list commit email to persons
                    if (chkUsers.Items != null && chkUsers.Items.Count > 0)
                    {
                        // Used only for its Title and Body, never saved; the body comes from
                        // GetMessageBody and links to message1.Url, which includes Notified=true.
                        // An email goes out only when at least one box is checked and the mail
                        // settings allow it.
                        Message message = new Message()
                        {
                            ProjectId = activity.ProjectId,
                            Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/ActivityUpdates.aspx?aid=" + activity.Id + "&pId=" + activity.ProjectId,
                            Type = (int)MessageTypes.Project,
                            Title = currentProject.Name + " - " + activity.Name,
                            Comment = Resources.ProjectManagementUI.Activity_MessageFromNotes,
                            MessagePriority = (int)MessagePriorityTypes.High,
                            Body = MessageHelper.GetMessageBody(LoggedUser.Name,
                            Resources.ProjectManagementUI.Activity_AddedNoteTo,
                            message1.Url,
                                                                activity.Name,
                                                                txtComment.Text)
                        };

                        string messageBody = message.Body;
                        string messageTitle = message.Title;

                        // Comma-joined recipient string; users a and b give "a,b," and TrimEnd
                        // removes the trailing comma when the request is built.
                        string toMailAddress = "";

                        // The same addresses as a list, used by the EMail.Send path instead of the
                        // joined string.
                        List<string> sendMailToUsers = new List<string>();
                        //create email list
                        foreach (DataListItem item in chkUsers.Items)
                        {
                            //get check box in list
                            CheckBox chkBox = item.FindControl("checkBoxUser") as CheckBox;
                            //if check box is checked
                            if (chkBox.Checked && chkBox != null)
                            {
                                //get id
                                int id = Int32.Parse((item.FindControl("hdnuserid") as HiddenField).Value);
                                //get user with that id
                                User user = userRepo.GetById(id);

                                // An id with no matching user is skipped and adds no address.
                                if (user != null)
                                {
                                    //add user name to list
                                    sendMailToUsers.Add(user.Email);
                                    toMailAddress += user.Email + ",";
                                }
                            }
                        }
                        // Mail errors are caught and logged here, so they never reach the outer
                        // catch and the note and messages still commit.
                        try
                        {
                            Mailsetting settingDb = repoMail.GetActive();
                            // Connection values are mapped from the active mail settings row; the
                            // port is converted with Convert.ToInt32.
                            MailSettingsclass settings = new MailSettingsclass()
                            {
                                Host = settingDb.mailServer,
                                Port = Convert.ToInt32(settingDb.mailPort),
                                DisplayName = settingDb.DisplayName,
                                Mail = settingDb.mailFrom,
                                Username = settingDb.mailUsername,
                                Password = settingDb.mailPassword,
                                SSL = settingDb.protocol,
                            };
                            MailRequest req = new MailRequest
                            {
                                ToEmail = toMailAddress.TrimEnd(','),
                                Subject = messageTitle,
                                Body = messageBody
                            };
                            // Nothing is sent unless the settings are marked validated;
                            // useWebService then chooses MailService with the joined string or
                            // EMail.Send with the address list.
                            if (settingDb.IsMailValidated)
                            {

                                if (settingDb.useWebService)
                                {
                                    MailService.SendEmail(req, settings);
                                }
                                else
                                {
                                    EMail.Send(sendMailToUsers, messageTitle, messageBody, settings);
                                }
                            }
                        }
                        catch (Exception eEMail)
                        {
                            //in case sending message to all failed, log the errors into error log
                            Utilities.IO.Logger.LogException(eEMail);
                        }
                    }

                    // The editor is cleared, the note list rebound and the checkboxes unchecked
                    // before committing, so the new note shows in the response.
                    ResetForm();
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveSuccess, false);
                    // Marks the scope to commit when the using block disposes it; without this
                    // call every save above rolls back.
                    ts.Complete();
                }
                catch (Exception ex)
                {
                    //rollback transaction
                    ts.Dispose();
                    //log exception to physical file
                    Utilities.IO.Logger.LogException(ex);
                }
            }
        }
        #endregion Events

        #region Methods

        /// <summary>
        /// Get List<ActivityUpdate> from database and display it by binding to repeater
        /// </summary>
        private void RefreshData()
        {

            // A null or empty list leaves the repeater untouched, so rows bound on an earlier
            // request stay shown.
            List<ActivityUpdate> updates = repo.GetUpdatesById(long.Parse(Request.QueryString["aid"]));
            if (updates != null && updates.Count > 0)
            {
                rptUpdates.DataSource = updates;
                rptUpdates.DataBind();
            }
        }

        /// <summary>
        /// Reset form to it's default state (empty for new items)
        /// </summary>
        private void ResetForm()
        {
            //Clear textboxes
            txtUpdateRich.Content = "";

            //Refresh data
            RefreshData();

            // Page_Load calls ResetForm before binding chkUsers, so on the first request this loop
            // finds no items; after a save or New it unchecks every user.
            foreach (DataListItem item in chkUsers.Items)
            {
                (item.FindControl("checkBoxUser") as CheckBox).Checked = false;
            }
        }

        #endregion Methods

        #region Event handlers

        /// <summary>
        /// New button event handler
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void BtnNewClick(object source, EventArgs e)
        {
            // Clears the editor, rebinds the notes and unchecks every recipient without saving
            // anything.
            ResetForm();
        }

        protected void rptUpdates_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows are filled; header, footer and separator items are passed over.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                ActivityUpdate activityUpdate = e.Item.DataItem as ActivityUpdate;

                //Assigned user
                Literal userName = (Literal)e.Item.FindControl("ltrUser");
                System.Web.UI.HtmlControls.HtmlImage imgAvatar = (System.Web.UI.HtmlControls.HtmlImage)e.Item.FindControl("imgAvatar");

                Literal dateCreated = (Literal)e.Item.FindControl("ltrDate");
                Literal update = (Literal)e.Item.FindControl("ltrUpdate");
                Literal updateFiles = (Literal)e.Item.FindControl("ltrFiles");

                //Delete anchor used to mark record as deleted
                HtmlAnchor lnkDelete = (HtmlAnchor)e.Item.FindControl("lnkDelete");

                //prepare notes files list
                StringBuilder sb = new StringBuilder();
                long activityId = long.Parse(Request.QueryString["aid"]);
                // One query per row through the shared context, taking the files whose ActivityId
                // equals this update's id as written on save.
                List<ActivityDocumentNote> documentsNotes = entities.ActivityDocumentNotes.Where(o => o.ActivityId == activityUpdate.Id).ToList();
                foreach (ActivityDocumentNote adn in documentsNotes)
                {
                    // Each file links to the downloader handler under the task documents path;
                    // file name, display name and description are HTML-encoded before being joined
                    // into markup.
                    sb.Append("<a class='grid-document-link' href='/WebService/FileDownloader.ashx?file=/Files/Documents/Task/" + System.Web.HttpUtility.HtmlEncode(adn.FileName) + "'>" + System.Web.HttpUtility.HtmlEncode(adn.DocumentName) + "</a>");
                    sb.Append(" | " + System.Web.HttpUtility.HtmlEncode(adn.Description) + "<br />");
                }

                //cast data source to ActivityUpdate
                ActivityUpdate activityUpdateRow = e.Item.DataItem as ActivityUpdate;
                // The avatar comes from the configured avatar path when the author has a file
                // name, otherwise the configured default image.
                if (activityUpdateRow.User != null && !string.IsNullOrEmpty(activityUpdateRow.User.AvatarFileName))
                {
                    imgAvatar.Src = getVirtualPath() + ConfigurationReader.Get("AvatarPath") + activityUpdateRow.User.AvatarFileName;
                }
                else
                {
                    imgAvatar.Src = getVirtualPath() + ConfigurationReader.Get("NoAvatarImagePath");
                }
                // A row with no author shows a fixed fallback label instead of a name.
                userName.Text = activityUpdateRow.User != null ? activityUpdateRow.User.Name : "Nepoznato";
                // Date and time use the short formats of the current culture.
                dateCreated.Text = activityUpdateRow.DateCreated.ToShortDateString() + " " + activityUpdateRow.DateCreated.ToShortTimeString();

                // Note text goes through NoteSanitizer before it reaches the literal.
                update.Text = NoteSanitizer.Sanitize(activityUpdateRow.ActivityUpdate1);
                //Pass update id as attribute of the delete anchor
                lnkDelete.Attributes.Add("updateId", activityUpdateRow.Id.ToString());
                updateFiles.Text = sb.ToString();

                //if assigned user is not current user then hide delete button
                if (activityUpdateRow.User != null && activityUpdateRow.User.Id != LoggedUser.Id)
                {
                    // The delete link is hidden on rows written by other users; rows with no
                    // author keep it, and DeleteUpdate still checks authorship itself.
                    lnkDelete.Visible = false;
                }
            }
        }

        #endregion Event handlers

        #region WebMethods

        /// <summary>
        /// Static page method called from client script with session enabled; it takes the update
        /// id as a string and reports the outcome in Passed and Message.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxInfo DeleteUpdate(string updateId)
        {
            AjaxInfo ret = new AjaxInfo();
            // An id that does not parse to a number returns a failure at once, without touching
            // the database.
            long? id = GuiHelpers.ParseToLong(updateId);
            if (!id.HasValue)
            {
                return new AjaxInfo() { Passed = false, Message = "Jedinstveni identifikator nije prosledjen." };
            }
            try
            {
                // The repository is built with a null user, since a static method has no page to
                // read LoggedUser from.
                GenericRepository<ActivityUpdate> repo = new GenericRepository<ActivityUpdate>((User)null);
                ActivityUpdate update = repo.GetById(id.Value);
                // A missing update, or one that IsSessionUserAuthor rejects for its CreatedBy,
                // returns the same "Not Saved" reply as a failure and nothing is deleted.
                if (update == null || !IsSessionUserAuthor(update.CreatedBy))
                    return new AjaxInfo() { Passed = false, Message = "Not Saved" };
                repo.Delete(id.Value);
                ret.Passed = true;
                ret.Message = "Saved";
            }
            catch (Exception ex)
            {
                // Any error is logged and reported to the caller as "Not Saved".
                Utilities.IO.Logger.LogException(ex);
                ret.Passed = false;
                ret.Message = "Not Saved";
            }
            return ret;
        }

        #endregion WebMethods

        #region Region Permissions

        /// <summary>
        /// Chooses one role: the user's role in this project if they are a member, else Admin if
        /// that is their global role, else the default User role; that role's permissions then set
        /// the buttons and the page check.
        /// </summary>
        private void ManagePermissions()
        {
            //get user role from users_projects table
            //if null then user is not in project and he is not user from project list
            long roleValue = 0;
            // SingleOrDefault gives null for a non-member and throws if the same user and project
            // appear in more than one row.
            UserProject userDetails = (from p in entities.UserProjects where p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id select p).SingleOrDefault();
            Project project = (from pr in entities.Projects where pr.Id == currentProject.Id select pr).SingleOrDefault();
            List<Permission> permissions = new List<Permission>();
            //if user details is not null then user has permission depending on role in project
            if (userDetails != null)
            {
                //get role
                roleValue = userDetails.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                //if user is not in project but is admin then he has permissions as admin
                roleValue = LoggedUser.RoleId;
            }
            else
            {
                //if user is not in project then he gets the default role
                roleValue = (long)ERole.User;
            }
            // Permission list for the chosen role, read by every check below.
            permissions = new RolePermissionRepository().GetRolePermissions(roleValue);

            //user can add new activity then Save button is enabled
            btnSave.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityNew);


            // QueryString keys ignore case, so "aId" matches the aid parameter; when present, this
            // result replaces the ActivityNew check, enabling Save on edit permission or, failing
            // that, on view permission. A role with only ActivityView ends with Save enabled.
            if (!string.IsNullOrEmpty(Request.QueryString["aId"]))
            {
                btnSave.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityEdit);
                if (!btnSave.Enabled)
                {
                    btnSave.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityView);
                }
            }

            // Same rules as Save: New permission first, then edit or view when an activity id is
            // in the query.
            btnNew.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityNew);

            if (!string.IsNullOrEmpty(Request.QueryString["aId"]))
            {
                btnNew.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityEdit);
                if (!btnNew.Enabled)
                {
                    btnNew.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityView);
                }
            }

            // Either permission, joined by a comma, is passed to CheckPagePermission for access to
            // the page itself.
            CheckPagePermission(permissions, PermissionConstants.ActivityUpdateView + "," + PermissionConstants.ProjectViewAll);
        }

        #endregion Region Permissions

        /// <summary>
        /// The body is empty; a postback routed here does nothing beyond what Page_Load already
        /// does.
        /// </summary>
        protected void buttonSubmit_Click(object sender, EventArgs e)
        {

        }
    }
}
