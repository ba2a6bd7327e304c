/*
 * Shows the notes attached to one problem and lets a user add a note with file attachments or
 * delete their own notes. Page_Load resolves the problem and project from the query string, stores
 * them in Session, and checks membership, privacy and deactivation. On first load it clears the
 * form, binds the existing notes and binds the list of project users. BtnSaveClick saves the note,
 * its files and a project-wide notification inside one transaction, then emails the users ticked
 * in the list. Note rows are rendered by rptUpdates_ItemDataBound, deletion goes through the
 * static DeleteUpdate web method, and ManagePermissions runs on every request to gate the buttons
 * and the page itself.
 */
using Repository;
using ProjectManagement.Model.EntityDataModel;
using Resources;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Transactions;
using GUI.Shared;
using System.Text;
using System.Web;
using System.Web.Services;
using Utilities.Config;
using Utilities.IO;
using Utilities.Text;
using Telerik.Web.UI;
using System.Web.UI.HtmlControls;
using GUI.Controls;
using Utilities.Net;
using System.Web.UI.WebControls;
using GUI.Helpers;
using ProjectManagement.Model.Constants;


namespace GUI.Pages
{
    public partial class ProblemUpdates : BasePage
    {

        /// <summary>
        /// Repositories and the entity context are created per page instance. The entities field is
        /// shared by rptUpdates_ItemDataBound and ManagePermissions, while BtnSaveClick opens its
        /// own local context for attachments.
        /// </summary>
        private Repository.ProjectRepository repopr = new Repository.ProjectRepository();
        private ProblemRepository repo = new ProblemRepository();
        private UserRepository userRepo = new UserRepository();
        private MailSettingsRepository repoMail = new MailSettingsRepository();
        /// <summary>
        /// Set only in BtnSaveClick, which reloads the problem by id before building the
        /// notification titles and links.
        /// </summary>
        private Problem problem;
        /// <summary>
        /// Virtual folder for uploaded attachments, rebuilt on every Page_Load from the site's
        /// virtual path plus the ProblemDocumentsPath setting; BtnSaveClick relies on it being set
        /// before the click handler runs.
        /// </summary>
        private string folderVirtualPath;
        /// <summary>
        /// Id of the logged-in user, copied on each load so the notification loop can skip the
        /// note's author.
        /// </summary>
        private long? logovaniUser;
        private ProjectManagementEntities entities = new ProjectManagementEntities();
      
        protected void Page_Load(object sender, EventArgs e)
        {
            logovaniUser = LoggedUser.Id;

            // Arriving from a notification link (Notified=true in the URL built by BtnSaveClick)
            // makes the back link point to the notifications page.
            if (!string.IsNullOrEmpty(Request.QueryString["Notified"]))
            {
                Session["ProblemBackLink"] = null;
                Session["ProblemBackLink"] = "/Pages/Notifications.aspx";
            }

            folderVirtualPath = getVirtualPath() + ConfigurationReader.Get("ProblemDocumentsPath");
            
            // A problemId in the query string selects the problem; long.Parse throws on a
            // non-numeric value.
            if (!string.IsNullOrEmpty(Request.QueryString["problemId"]))
            
            {
                long pidTask = long.Parse(Request.QueryString["problemId"]);
                Problem requestedProblem = repo.GetById(pidTask);
                // The problem is stored in Session even when the lookup returns null, and the
                // project then falls back to the pid parameter. Request.QueryString matches keys
                // case-insensitively, so the pId written into notification URLs is found as well.
                Session["CurrentProblem"] = requestedProblem;
                if (requestedProblem != null)
                {
                    Session["CurrentProject"] = repopr.GetById(requestedProblem.ProjectId);
                }
                else if (!string.IsNullOrEmpty(Request.QueryString["pid"]))
                {
                    Session["CurrentProject"] = repopr.GetById(long.Parse(Request.QueryString["pid"]));
                }
                
                // Non-members are sent to an error page for private projects, and external users
                // for any project they don't belong to; members pass both checks.
                if (currentProject != null && currentProject.Id > 0)
                {
                    bool pripada = repopr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                    if (pripada == false && currentProject.IsPrivate == true)
                    {
                        RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                    }
                    else if(pripada == false && LoggedUser.RoleId == (long)ERole.ExternalUser)
                    {
                        RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                    }
                    
                }

            }

            // A missing project, an id of zero or less, or a deactivated project leads to an error
            // page; the deactivated case appends deac=1 to the message argument.
            if (currentProject == null ||
                currentProject.Id <= 0 ||
                currentProject.DeactivationDate.HasValue)
            {
                if (currentProject == null || currentProject.Id <= 0)
                {
                    Logger.LogException(new Exception(ProjectManagementUI.error_project_pages_unavailable));
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
                }
                if (currentProject.DeactivationDate.HasValue)
                {
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                }
            }

            // A deactivated problem is rejected the same way, with deacproc=1 appended.
            if (currentProblem != null && currentProblem.DeactivationDate.HasValue)
            {
                RedirectToErrorPage(ProjectManagementUI.Error_ProccesDeactivated + "&deacproc=1");
            }

            // Form reset, folder creation and user binding run only on first load, so ticked
            // checkboxes and editor content survive the postback that reaches BtnSaveClick.
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["problemId"]))
                {
                    // ResetForm also binds the existing notes through RefreshData.
                    ResetForm();

                    // The attachment folder is created on demand so file.SaveAs in BtnSaveClick
                    // has a target directory.
                    if (!Directory.Exists(Server.MapPath(folderVirtualPath)))
                    {
                        Directory.CreateDirectory(Server.MapPath(folderVirtualPath));
                    }
                }
                else
                {
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
                }

                try
                {
                    // The checklist holds the active users of the current project; a failure here
                    // is logged and the page still renders, with no recipients to pick.
                    chkUsers.DataSource = userRepo.GetAllActiveByProject(currentProject.Id);
                    // Bind data to DataList/ItemList
                    chkUsers.DataBind();
                }
                catch (Exception exc)
                {
                    Logger.LogException(exc);
                }
                string problemId = Request.QueryString["problemId"].ToString();
                Problem problem = repo.GetById(long.Parse(problemId));

            }

            // Runs on every request, postbacks included, so button states and the page permission
            // check are applied each time.
            ManagePermissions();
        }

        /// <summary>
        /// Adds one note. The rich editor text is saved as a ProblemUpdate, each uploaded file is
        /// written to disk and recorded against the new note, and a Message plus one unread
        /// MessageUser per other active project member is saved. Ticked users are then emailed.
        /// </summary>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            long problemId = long.Parse(Request.QueryString["problemId"]);
            problem = repo.GetById(problemId);
            ProblemUpdate update = new ProblemUpdate();
            update.ProblemId = problemId;
            update.ProblemUpdate1 = txtUpdateRich.Content;
            update.CreatedBy = LoggedUser.Id;

            // All database writes share this scope and only ts1.Complete() at the end commits
            // them, so an exception before that point leaves the note, documents and notifications
            // uncommitted; the exception is only logged.
            using (TransactionScope ts1 = new TransactionScope())
            {
                try
                {
                    // This local repo shadows the ProblemRepository field for the rest of the try
                    // block.
                    GenericRepository<ProblemUpdate> repo = new GenericRepository<ProblemUpdate>(LoggedUser);
                    // Saving first gives update.Id a value, which the attachment rows below use as
                    // their ProblemId.
                    repo.Save(update);

                    if (radAsyncUpload.UploadedFiles != null)
                    {
                        ProjectManagementEntities entities = new ProjectManagementEntities();
                        int i = 0;
                        foreach (UploadedFile file in radAsyncUpload.UploadedFiles)
                        {
                            ProblemDocumentNote document = new ProblemDocumentNote();

                            // A random prefix is put before the uploaded name and spaces become
                            // underscores. For "site plan.pdf" the stored name is that prefix plus
                            // "site_plan.pdf", while DocumentName keeps the name as uploaded.
                            string filename = Utilities.Text.String.Random(null, 10) + file.FileName.Replace(" ", "_");
                            string newFile = Server.MapPath(folderVirtualPath) + "/" + filename;

                            file.SaveAs(newFile);
                            document.CreatedBy = LoggedUser.Id;
                            // Attachment rows point at the note id, not the problem id, and
                            // rptUpdates_ItemDataBound looks them up by the same rule.
                            document.ProblemId = update.Id;
                            document.FileName = filename;
                            document.DocumentName = file.FileName;
                            document.DateCreated = DateTime.Now;
                            document.DeactivationDate = null;
                            // The description is read from the raw posted form field whose name
                            // ends in the upload index i, so the order of UploadedFiles has to
                            // match the order of the description boxes on the client.
                            document.Description = Request.Form["ctl00_ctl00_ctl00_MainContentPlaceHolder_Content_FormPlaceHolder_radAsyncUploadTextBox" + i.ToString()]; //radAsyncUploadTextBox

                            entities.ProblemDocumentNotes.AddObject(document);
                            i++;
                        }
                        // One SaveChanges writes all attachment rows together.
                        entities.SaveChanges();
                    }

                    // The in-app notification links back to this page with Notified=true, so
                    // opening it sets the back link to the notifications page.
                    List<User> lstUsers = userRepo.GetAllActiveByProjectId(problem.ProjectId);
                    var msg = new Message();
                    var message = new Message();
                    msg.ProjectId = problem.ProjectId;
                    msg.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/ProblemUpdates.aspx?problemId=" + problem.Id.ToString() + "&pId=" + problem.ProjectId.ToString() + "&Notified=true";
                    msg.Type = 1;
                    msg.Title = currentProject.Name + " - " + problem.Name;
                    msg.Comment = ProjectManagementUI.Activity_MessageFromNotes;
                    msg.MessagePriority = 2;
                    msg.Body = Helpers.MessageHelper.GetNotificationBody(LoggedUser.Name, ProjectManagementUI.Activity_AddedNoteTo, msg.Url, problem.Name, txtUpdateRich.Content);

                    GenericRepository<Message> userMsg = new GenericRepository<Message>(LoggedUser);
                    userMsg.Save(msg);
                 
                    //sacuvaj kao notifikaciju svima
                    foreach (var user in lstUsers)
                    {
                        
                        // The author gets no MessageUser row. Every other active project member
                        // gets one marked unread, and all of them point at the single saved
                        // Message.
                        if (user.Id != logovaniUser )
                        {
                            GenericRepository<MessageUser> msgUser = new GenericRepository<MessageUser>(LoggedUser);
                            msgUser.Save( new MessageUser 
                            {
                                IsRead = false,
                                MessageId = msg.Id,
                                UserId = user.Id
                            });
                        }
                    }

                    // The email message is built separately, with its body from GetMessageBody.
                    // The link inside that body is taken from msg.Url, so it also carries
                    // Notified=true.
                    message.ProjectId = problem.ProjectId;
                    message.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/ProblemUpdates.aspx?problemId=" + problem.Id.ToString() + "&pId=" + problem.ProjectId.ToString() ;
                    message.Type = 1;
                    message.Title = currentProject.Name + " - " + problem.Name;
                    message.Comment = ProjectManagementUI.Activity_MessageFromNotes;
                    message.MessagePriority = 2;
                    

                    message.Body = Helpers.MessageHelper.GetMessageBody(LoggedUser.Name, ProjectManagementUI.Activity_AddedNoteTo, msg.Url, problem.Name, txtUpdateRich.Content);

                    // Email recipients are only the ticked users, chosen independently of the
                    // notification list above.
                    if (chkUsers.Items != null && chkUsers.Items.Count > 0)
                    {
                        string body = message.Body;
                        string heading = message.Title;

                        List<string> eMail = new List<string>();
                        string to = "";

                        foreach (DataListItem item in chkUsers.Items)
                        {
                            CheckBox checkBoxUser = item.FindControl("checkBoxUser") as CheckBox;
                            if (checkBoxUser.Checked && checkBoxUser != null)
                            {
                                
                                // The hidden field holds the user id. Each user found adds an
                                // address both to the eMail list and to the comma-joined to
                                // string, so two users give "first,second," until TrimEnd drops
                                // the last comma.
                                int id = int.Parse((item.FindControl("hdnuserid") as HiddenField).Value);
                                User user = userRepo.GetById(id);

                                if (user != null)
                                {
                                    eMail.Add(user.Email);
                                    to += user.Email + ","; 
                                }

                            }
                        }

                        //slanje maila grupi



                        try
                        {
                            
                            // Mail errors are caught by the inner handler and logged, so a failed
                            // send still lets the note and notifications commit.
                            var serverData = repoMail.GetActive();
                            // Server settings come from the active mail configuration;
                            // Convert.ToInt32 on the port throws on a non-numeric value, which the
                            // inner catch also absorbs.
                            MailSettingsclass mailSettings = new MailSettingsclass
                            {
                                Host = serverData.mailServer,
                                Port = Convert.ToInt32(serverData.mailPort),
                                DisplayName = serverData.DisplayName,
                                Mail = serverData.mailFrom,
                                Username = serverData.mailUsername,
                                Password = serverData.mailPassword,
                                SSL = serverData.protocol

                            };

                            MailRequest request;


                                request = new MailRequest
                                {
                                        ToEmail = to.TrimEnd(','),
                                        Subject = heading,
                                        Body = body
                                 };

                            // Nothing is sent unless the configuration is marked validated. The
                            // web-service route takes the comma-joined address string, while the
                            // direct route takes the list.
                            if (serverData.IsMailValidated)
                            {

                                if (serverData.useWebService)
                                {
                                    MailService.SendEmail(request, mailSettings);
                                }
                                else
                                {
                                    EMail.Send(eMail, heading, body, mailSettings);

                                }

                            }
                         
                        }
                        catch (Exception exc){

                            Logger.LogException(exc);

                        }
                       

                    }
                   
                    // On success the editor and checkboxes are cleared and the note list is
                    // rebound before the transaction completes.
                    ResetForm();
                    ShowPopup(ProjectManagementUI.Common_SaveSuccess, false);
                    ts1.Complete();
                }
                catch (Exception ex)
                {
                    // On failure the scope ends without Complete, so no database write made inside
                    // it is committed, and no popup is shown.
                    ts1.Dispose();
                    Logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Binds the notes of the problem named in the query string; with a null or empty result
        /// the repeater is not bound at all.
        /// </summary>
        private void RefreshData()
        {
            List<ProblemUpdate> updates = repo.GetUpdatesById(long.Parse(Request.QueryString["problemId"]));
            if (updates != null && updates.Count > 0)
            {
                rptUpdates.DataSource = updates;
                rptUpdates.DataBind();
            }
        }

        /// <summary>
        /// Clears the editor, rebinds the notes and unticks every user. Each DataList item must
        /// contain a checkBoxUser control.
        /// </summary>
        private void ResetForm()
        {
            txtUpdateRich.Content = "";
            RefreshData();
            foreach (DataListItem item in chkUsers.Items)
            {
                CheckBox checkBoxUser = item.FindControl("checkBoxUser") as CheckBox;
                checkBoxUser.Checked = false;
            }
        }

        protected void BtnNewClick(object source, EventArgs e)
        {
            ResetForm();
        }

        /// <summary>
        /// Fills one note row; the item-type check skips header, footer and separator rows.
        /// </summary>
        protected void rptUpdates_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var activityUpdate = e.Item.DataItem as ProblemUpdate;
                Literal ltrUser = (Literal)e.Item.FindControl("ltrUser");
                HtmlImage imgAvatar = (HtmlImage)e.Item.FindControl("imgAvatar");
                Literal ltrDate = (Literal)e.Item.FindControl("ltrDate");
                Literal ltrUpdate = (Literal)e.Item.FindControl("ltrUpdate");
                Literal ltrFiles = (Literal)e.Item.FindControl("ltrFiles");
                HtmlAnchor lnkDelete = (HtmlAnchor)e.Item.FindControl("lnkDelete");
                StringBuilder strFiles = new StringBuilder();
                long problemId = long.Parse(Request.QueryString["problemId"]);
                // Attachments are queried per row from the shared entities context, matching
                // ProblemDocumentNote.ProblemId against the note id as written in BtnSaveClick.
                var lstDocumentProblem = entities.ProblemDocumentNotes.Where(o => o.ProblemId == activityUpdate.Id).ToList();

                foreach (var document in lstDocumentProblem)
                {
                    // File names, display names and descriptions are HTML-encoded before they go
                    // into the markup. The link uses the fixed Files/Documents/Problem folder
                    // under the site path.
                    strFiles.Append("<a class='grid-document-link' href='" + HttpUtility.HtmlAttributeEncode(getVirtualPath() + "/Files/Documents/Problem/" + document.FileName) + "' target=_blank>" + HttpUtility.HtmlEncode(document.DocumentName) + "</a>");
                    strFiles.Append(" | " + HttpUtility.HtmlEncode(document.Description) + "<br />");
                }
                

                var query = (e.Item.DataItem as ProblemUpdate);
                // da li postoji slika prikazi je u suprotnom default slika
                if (query.User != null && !string.IsNullOrEmpty(query.User.AvatarFileName))
                {
                    imgAvatar.Src = getVirtualPath() + ConfigurationReader.Get("AvatarPath") + query.User.AvatarFileName;
                }
                else
                {
                    imgAvatar.Src = getVirtualPath() + ConfigurationReader.Get("NoAvatarImagePath");
                }
                // A note with no user shows a fixed fallback name.
                ltrUser.Text = (query.User != null ? query.User.Name : "Nepoznato");
                ltrDate.Text = query.DateCreated.ToShortDateString() + " " + query.DateCreated.ToShortTimeString();
                // Note text is rich HTML from the editor, so it passes through NoteSanitizer
                // before the Literal writes it out as markup.
                ltrUpdate.Text = NoteSanitizer.Sanitize(query.ProblemUpdate1);
                // The client passes this updateId attribute to DeleteUpdate.
                lnkDelete.Attributes.Add("updateId", query.Id.ToString());
                ltrFiles.Text = strFiles.ToString();
                // The delete link is hidden only when the note has a known author other than the
                // current user; DeleteUpdate makes its own author check on the server.
                if (query.User != null && query.User.Id != LoggedUser.Id)
                {

                    lnkDelete.Visible = false;

                }

                
        

            }
        }

        /// <summary>
        /// Static page method called from the client, with session state enabled. It returns
        /// Passed=false with a message when the id doesn't parse, the note doesn't exist, or
        /// IsSessionUserAuthor rejects its CreatedBy.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxInfo DeleteUpdate(string updateId)
        {
            AjaxInfo info = new AjaxInfo();
            long? nUpdateId = GuiHelpers.ParseToLong(updateId);
            if (!nUpdateId.HasValue)
            {
                return new AjaxInfo { Passed = false, Message = "Jedinstveni identifikator nije prosledjen." };
            }

            try
            {
                GenericRepository<ProblemUpdate> repo = new GenericRepository<ProblemUpdate>(null);
                ProblemUpdate update = repo.GetById(nUpdateId.Value);
                if (update == null || !IsSessionUserAuthor(update.CreatedBy))
                    return new AjaxInfo { Passed = false, Message = "Not Saved" };
                // The note is removed through the generic repository and then through
                // ProblemRepository.DeleteProblemUpdate with the same id. Any exception is logged
                // and reported as "Not Saved".
                repo.Delete(nUpdateId.Value);
                ProblemRepository.DeleteProblemUpdate(nUpdateId.Value);
                info.Passed = true;
                info.Message = "Saved";
            }
            catch (Exception exc)
            {
                Logger.LogException(exc);

                info.Passed = false;
                info.Message = "Not Saved";
            }
            return info;
        }

        /// <summary>
        /// Picks the role for this project: the user's UserProjects role if a row exists, otherwise
        /// the global Admin role for admins, otherwise the plain User role. SingleOrDefault throws
        /// if more than one row matches the user and project.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;
            UserProject selektovani = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            Project currProj = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

            List<Permission> permissions = new List<Permission>();
            if (selektovani != null)
            {
                roleId = selektovani.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                roleId = LoggedUser.RoleId;
            }
            else {
                roleId = (long)ERole.User;
            }

            permissions = new RolePermissionRepository().GetRolePermissions(roleId);

            // Saving and starting a new note both require ProblemUpdateNew. CheckPagePermission
            // then receives the problem-update view and project view-all permissions joined by a
            // comma.
            btnSave.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProblemUpdateNew);
            btnNew.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProblemUpdateNew);
            //redirekcija
            CheckPagePermission(permissions, PermissionConstants.ProblemUpdateView + "," + PermissionConstants.ProjectViewAll);
        }

        protected void buttonSubmit_Click(object sender, EventArgs e)
        {
        }
 
    }
}
