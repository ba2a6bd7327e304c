/*
 * Code-behind for a page that creates and edits a problem record of a project, together with its
 * attached documents, notifications and optional emails. Page_Load checks the logged user against
 * the current project, loads the problem named in the query string into the form on first load,
 * binds the recipient list and the document grid, and applies role permissions last. BtnSaveClick
 * validates the dates, copies the form into a new or loaded Problem and works out whether it is
 * closed or reopened. Inside one TransactionScope it then saves the problem, any uploaded files, a
 * notification message for other project members and an email to the checked users. On success it
 * sets Session["ProblemSaved"] and redirects to the same page, where the next Page_Load shows the
 * success popup. Deleting a document takes two Delete commands, with a client confirm dialog
 * between them.
 */
#region Using Directives

using GUI.Helpers;
using ProjectManagement.Model;
using ProjectManagement.Model.EntityDataModel;
using Resources;
using Telerik.Web.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Repository;
using System.Transactions;
using System.Web.UI.WebControls;
using Utilities.Net;
using Utilities.IO;
using ProjectManagement.Model.Constants;


#endregion

namespace GUI.Pages
{
    public class ProjectProblem : GUI.Shared.BasePage
    {
        /// <summary>
        /// Lists active project users for the recipient checklist and for notifications, and looks
        /// up single users for the updater name and email addresses.
        /// </summary>
        UserRepository userRepo = new UserRepository();

        
        ProblemRepository repo = new ProblemRepository();
        MailSettingsRepository repoMail = new MailSettingsRepository();
        /// <summary>
        /// Entity context read only by ManagePermissions, for its UserProjects and Projects
        /// queries.
        /// </summary>
        ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Set on every Page_Load, postbacks included, from the site virtual path plus the
        /// ProblemDocumentsPath setting; BtnSaveClick maps it to the physical folder that receives
        /// uploads.
        /// </summary>
        String folderVirtualPath;

        /// <summary>
        /// Holds the grid row index, as text, that is sent to the client script updateRowId during
        /// a delete confirmation; it is emptied again after the document is deactivated.
        /// </summary>
        string Zabrisanje = "";

        /// <summary>
        /// The flags below start false on every request, because each request gets a new page
        /// instance. BtnSaveClick sets ClosedProblem, NewProblem and ReopenedPro and passes them to
        /// the MessageHelper body builders.
        /// </summary>
        bool ClosedProblem = false;
        bool NewProblem = false;
        bool ProblemUpdated = false;
        /// <summary>
        /// Filled at the start of Page_Load; BtnSaveClick compares each project member to it so
        /// that the saving user gets no MessageUser row.
        /// </summary>
        long? logovaniUser;
        /// <summary>
        /// Parsed from hdnFieldState in BtnSaveClick; ReopenedPro can become true only when this is
        /// true.
        /// </summary>
        bool IsFinishedPreviousState = false;
        bool ReopenedPro = false;

        protected GUI.Controls.ProblemNavigation ProblemNavigation;
        protected HiddenField hdnDeletePitanje;
        protected HiddenField hdnDeleteIndeks;
        protected RadAjaxPanel RadAjaxPanel1;
        protected Literal Literal4;
        protected System.Web.UI.HtmlControls.HtmlButton btnBack;
        protected Literal Literal2;
        /// <summary>
        /// Carries the problem id across postbacks; an empty, zero or negative value makes
        /// BtnSaveClick create a new problem.
        /// </summary>
        protected HiddenField txtProblemId;
        /// <summary>
        /// BtnSaveClick passes this value to Convert.ToBoolean, so it must hold "True" or "False"
        /// in any case; null reads as false and any other text throws before anything is saved.
        /// </summary>
        protected HiddenField hdnFieldState;
        protected Literal Literal1;
        protected TextBox txtName;
        protected RequiredFieldValidator txtNameRequired;
        protected Literal Literal5;
        protected Literal Literal3;
        protected TextBox txtInformee;
        protected Literal Literal14;
        protected CheckBox chkIsClosed;
        protected Literal Literal12;
        protected TextBox txtDescription;
        protected Literal Literal6;
        protected RadDatePicker dtpInformationDate;
        protected RequiredFieldValidator RequiredFieldValidatordtpInformationDate;
        protected Literal Literal13;
        protected Literal Literal7;
        protected RadDatePicker dtpResolveUntil;
        protected RequiredFieldValidator RequiredFieldValidatordtpResolveUntilt;
        protected Literal Literal17;
        protected CompareValidator CompareValidator1;
        protected Literal Literal11;
        protected RadDatePicker dtpDateSolved;
        protected CompareValidator dateCompareValidator;
        protected Literal Literal8;
        protected DropDownList ddlInfluence;
        protected Literal Literal9;
        protected DropDownList ddlPriority;
        protected RequiredFieldValidator ddlPriorityRequired;
        protected Literal Literal10;
        protected RadAsyncUpload radAsyncUpload;
        protected TextBox txtSolveDescription;
        protected Literal Literal28;
        protected RadTextBox txtUpdatedBy;
        protected Literal Literal30;
        protected RadTextBox txtDateUpdated;
        protected RadPanelBar RadPanelBar1;
        protected Literal Literal25;
        protected DataList chkUsers;
        protected Literal Literal26;
        protected TextBox txtComment;
        protected Button btnCancel;
        protected Button btnSave;
        protected Button btnNew;
        protected RadGrid grdDocuments;
        protected RadWindowManager RadWindowManager1;
        protected RadScriptBlock RadScriptBlock1;
        protected RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected Literal ltrPLeaseWait;

        /// <summary>
        /// Runs on every request. The access checks, the document grid binding and the permissions
        /// run each time, while form filling and checklist binding happen only on the first load.
        /// </summary>
        protected void Page_Load (object sender, EventArgs e)
        {
            // get logged user
            logovaniUser = LoggedUser.Id;
            // Notification links built in BtnSaveClick carry Notified=true, so opening a problem
            // from a notification makes the back link point at the Notifications page.
            if (!String.IsNullOrEmpty(Request.QueryString["Notified"]))
            {
                Session["ProblemBackLink"] = null;
                Session["ProblemBackLink"] = "/Pages/Notifications.aspx";
            }
            // The project comes from session and is dereferenced on the next line, so a project
            // object must already be stored under CurrentProject.
            currentProject = (Project)Session["CurrentProject"];
            if (currentProject.Id > 0)
            {
                // A user who is not a member of the project is sent to an error page if the
                // project is private, or if that user has the ExternalUser role.
                bool IsClientMemberProject = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!IsClientMemberProject && currentProject.IsPrivate)
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                else if (!IsClientMemberProject && LoggedUser.RoleId == (long)ERole.ExternalUser)
                    RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
            }
            // Recomputed on postbacks too, because BtnSaveClick runs after Page_Load and needs the
            // upload folder.
            folderVirtualPath = getVirtualPath() + Utilities.Config.ConfigurationReader.Get("ProblemDocumentsPath");
            if (!Page.IsPostBack)
            {
                RefreshCombos();
                // The form is filled only when a project is selected or the request comes from the
                // dashboard; otherwise the user is redirected with a must-select-project error.
                if (currentProject.Id > 0 || !string.IsNullOrEmpty(Request.QueryString["fromDashboard"]))
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["fromDashboard"]))
                    {
                        // With fromDashboard, problemId must also be present and numeric, because
                        // .Value is read from the parsed id. The session project is replaced by
                        // the problem's own project and visibility is checked again.
                        var problem = repo.GetById(GuiHelpers.ParseToLong(Request.QueryString["problemId"]).Value);
                        currentProject = new Project();
                        currentProject = new ProjectRepository().GetById(problem.ProjectId);
                        if (!BusinessLogicHelper.CanSeeProject(currentProject, LoggedUser))
                            RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                    }
                    if (!string.IsNullOrEmpty(Request.QueryString["problemId"])) 
                        {
                            // The problem is looked up only among currentProject.Problems, so an
                            // id that belongs to another project leaves currentProblem null and
                            // the form empty.
                            currentProblem = currentProject.Problems.ToList().FirstOrDefault(t => t.Id == GuiHelpers.ParseToLong(Request.QueryString["problemId"]));
                            SetFormData();
                        }
                        else { currentProblem = null; }
                    if (currentProject.Id > 0)
                    {
                        // A deactivated project, and below it a deactivated problem, each redirect
                        // to an error page with an extra flag appended to the message.
                        if (currentProject.DeactivationDate != null)
                        {
                            RedirectToErrorPage(ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                        }
                    }
                    if (currentProblem != null && currentProblem.DeactivationDate != null)
                    {
                        
                            RedirectToErrorPage(ProjectManagementUI.Error_ProccesDeactivated + "&deacproc=1");
                        
                    }
                }
                else
                {
                    currentProject = null;
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
                }
                // Binds the active project users as a checklist; users checked here receive the
                // email in BtnSaveClick.
                chkUsers.DataSource = userRepo.GetAllActiveByProject(currentProject.Id);
                chkUsers.DataBind();
                // BtnSaveClick sets this flag just before its redirect, so the success popup
                // appears once on the reloaded page and the flag is then cleared.
                if (Session["ProblemSaved"] != null)
                {
                    ShowPopup(ProjectManagementUI.Common_SaveSuccess, false); Session["ProblemSaved"] = null;
                }
            }
            // The panel is shown only while currentProblem holds a saved problem, with an Id
            // greater than zero.
            if (currentProblem != null && currentProblem.Id > 0)
            {
                RadPanelBar1.Visible = true;
            }
            else
            {
                RadPanelBar1.Visible = false;
            }
            // The document grid is rebound on every request. Documents load only when the problem
            // exists and its project passes CanSeeProject, otherwise the grid gets an empty list.
            // long.Parse here throws for a non-numeric problemId.
            List<ProblemDocument> q = new List<ProblemDocument>();
            if(!string.IsNullOrEmpty(Request.QueryString["problemId"]))
            {
                var docProblem = repo.GetById(long.Parse(Request.QueryString["problemId"]));
                if (docProblem != null && BusinessLogicHelper.CanSeeProject(new ProjectRepository().GetById(docProblem.ProjectId), LoggedUser))
                    q = repo.GetAllProblemDocumentsByProblemId(long.Parse(Request.QueryString["problemId"]));
            }
            if (q != null)
            {
                grdDocuments.DataSource = q;
                grdDocuments.DataBind();
            }
            // Runs last, so it sees currentProject after any replacement made by the dashboard
            // branch.
            ManagePermissions();  
        }

        /// <summary>
        /// Saves the form. The order is: check the dates and the project, pick a new or existing
        /// problem, copy the fields, derive the closed and reopened flags, then persist and notify
        /// inside one transaction and redirect on success.
        /// </summary>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            var problemId = GuiHelpers.ParseToLong(txtProblemId.Value);
            // Must run before the reopen check below, which depends on this previous state.
            IsFinishedPreviousState=Convert.ToBoolean(hdnFieldState.Value);
            Problem problem;
            if (currentProject != null && currentProject.Id > 0)
            {
                // The information date may not fall before the project start. For example, if the
                // project starts on day 10 and the information date is day 8, a popup shows the
                // start date and nothing is saved.
                if (currentProject.StartDate != null && dtpInformationDate.SelectedDate != null)
                {
                    if (currentProject.StartDate > dtpInformationDate.SelectedDate)
                    {
                        if (currentProject.StartDate != null)

                            ShowPopup(ProjectManagementUI.Error_NotificationDateLesserThanProjectStartDate + " " + currentProject.StartDate.Value.ToShortDateString(), true);
                        else
                            ShowPopup(ProjectManagementUI.Error_ProjectStartDateMissing, true);

                        return;
                    }
                }
            }
            else
            {
                // Without a selected project the user is redirected; the later steps read
                // currentProject.Id.
                RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
            }

            // A null, zero or negative id counts as a new problem.
            if (problemId.GetValueOrDefault(0) > 0)
            {
                problem = repo.GetById(problemId.Value);
                // An existing problem may be changed only if it belongs to the current project and
                // the user is on the problem or holds the needed permission; otherwise a popup
                // appears and nothing is saved.
                if(problem.ProjectId != currentProject.Id || !BusinessLogicHelper.IsUserOnProblemOrHaveAPermission(problem,LoggedUser))
                {
                    ShowPopup(ProjectManagementUI.Error_NotAuthorizedForThisChange, true);
                    return;
                }
                NewProblem = false;
                ProblemUpdated = true;
            }
            else
            {
                problem = new Problem();
                NewProblem = true;
                ProblemUpdated = false;
            }

            problem.UpdatedBy = LoggedUser.Id;
            problem.DateUpdated = DateTime.Now;
            problem.ProjectId = currentProject.Id;
            problem.Description = txtDescription.Text;
            problem.Influence = GuiHelpers.ParseToInt(ddlInfluence.SelectedValue);
            problem.Priority = GuiHelpers.ParseToInt(ddlPriority.SelectedValue);
            problem.InformationDate = dtpInformationDate.SelectedDate;
            problem.Informee = txtInformee.Text;
            problem.Name = txtName.Text;
            problem.ProjectId = currentProject.Id;
            problem.ResolveUntil = dtpResolveUntil.SelectedDate;
            problem.SolveDescription = txtSolveDescription.Text;
            problem.IsClosed = chkIsClosed.Checked;
            // Works out the closed state. Checked with no solved date gives a SolveDate of now.
            // Checked with a date keeps that date. Unchecked with a date still closes the problem
            // using that date. Unchecked with no date leaves it open and clears SolveDate.
            if (chkIsClosed.Checked)
            {
                if (dtpDateSolved.SelectedDate == null)
                {
                    problem.SolveDate = DateTime.Now;
                }
                else
                {
                    problem.SolveDate = dtpDateSolved.SelectedDate;
                }
            }
            else
            {
                if (dtpDateSolved.SelectedDate != null)
                {
                    problem.SolveDate = dtpDateSolved.SelectedDate;
                    problem.IsClosed = true;
                }
                else
                {
                    problem.SolveDate = null;
                }
            }
            // Given the branches above, SolveDate is set exactly when IsClosed is true, so
            // ClosedProblem ends up equal to problem.IsClosed.
            if (problem.SolveDate != null && problem.IsClosed)
            {
                ClosedProblem = true;
            }
            else
            {
                ClosedProblem = false;
            }

            //Propi se da kada je rijec o ponovnom otvaranju Problema!
            if (IsFinishedPreviousState)
            {
                // A reopen is recognised only when the problem was finished before and the user
                // now both unchecks the box and leaves the solved date empty; in every other case
                // ReopenedPro stays false.
                if (chkIsClosed.Checked == false && dtpDateSolved.SelectedDate == null)
                {
                    ReopenedPro = true;
                }
                else
                {
                    ReopenedPro = false;
                }
            }

            var saved = false;
            // The problem, document rows, message and MessageUser rows are committed together only
            // if Complete is reached; any exception rolls them back. Files written by SaveAs stay
            // on disk whatever happens to the scope.
            using (var saveTransaction = new TransactionScope())
            {
                try
                {
                    // problem.Id is read after this save, for the document rows and the message
                    // URLs.
                    saved = new GenericRepository<Problem>(LoggedUser).Save(problem);
                    if (radAsyncUpload.UploadedFiles != null)
                    {
                        // Uploaded documents go through a separate context and are written with a
                        // single SaveChanges after the loop.
                        ProjectManagementEntities PMentities = new ProjectManagementEntities();
                        int i = 0;
                        foreach (UploadedFile file in radAsyncUpload.UploadedFiles)
                        {
                            ProblemDocument pd = new ProblemDocument();

                            // A random 10-character prefix is added and spaces in the file name
                            // become underscores, so two uploads with the same name get different
                            // stored names. DocumentName keeps the name as uploaded.
                            string filenameRandomised = Utilities.Text.String.Random(null, 10) + System.IO.Path.GetFileName(file.FileName).Replace(" ", "_");
                            string targetFolder = Server.MapPath(folderVirtualPath);
                            string path = targetFolder + "/" + filenameRandomised;
                            file.SaveAs(path);

                            pd.CreatedBy = LoggedUser.Id;
                            pd.ProblemId = problem.Id;
                            pd.FileName = filenameRandomised;
                            pd.DocumentName = file.FileName;
                            pd.DateCreated = DateTime.Now;
                            pd.DeactivationDate = null;
                            // Each file's description is read from a posted form field whose name
                            // ends in the loop index i, so descriptions pair with files by their
                            // position in UploadedFiles.
                            pd.Description = Request.Form["ctl00_ctl00_ctl00_MainContentPlaceHolder_Content_FormPlaceHolder_radAsyncUploadTextBox" + i.ToString()];

                            PMentities.ProblemDocuments.AddObject(pd);
                            i++;
                        }
                        PMentities.SaveChanges();
                    }
                    List<User> allProjectUsers = userRepo.GetAllActiveByProjectId(problem.ProjectId);
                    //poruka Notifikacija
                    Message obaveznaNotifikacija = new Message();
                    obaveznaNotifikacija.ProjectId = problem.ProjectId;
                    // This URL includes Notified=true, which Page_Load uses to set the back link
                    // to the Notifications page.
                    obaveznaNotifikacija.Url = URL.GetVirtualPathFull() + "/Pages/ProjectProblem.aspx?pid=" + problem.ProjectId + "&problemId=" + problem.Id + "&Notified=true";
                    obaveznaNotifikacija.Type = 1;
                    obaveznaNotifikacija.Title = problem.Name;
                    obaveznaNotifikacija.Comment = txtComment.Text;
                    obaveznaNotifikacija.MessagePriority = 2;
                    //*************Nova notifikacija*****************
                    string txtBodyNotif = MessageHelper.GetProblemDetailedBody
                        (LoggedUser.Name,
                        obaveznaNotifikacija.Url,
                        problem.Name,
                        txtComment.Text,
                        ClosedProblem,
                        NewProblem,
                        ReopenedPro);

                    obaveznaNotifikacija.Body = txtBodyNotif;
                    var obNotfMessage = new GenericRepository<Message>(LoggedUser);
                    // The message is saved before the loop because each MessageUser row stores its
                    // Id.
                    obNotfMessage.Save(obaveznaNotifikacija);

                    foreach (User pu in allProjectUsers)
                    {
                        // Every active project member except the saving user gets an unread
                        // MessageUser row for this message.
                        if (pu.Id != logovaniUser)
                        {
                            MessageUser mu = new MessageUser();
                            mu.IsRead = false;
                            mu.MessageId = obaveznaNotifikacija.Id;
                            mu.UserId = pu.Id;

                            var GenericRepo = new GenericRepository<MessageUser>(LoggedUser);
                            GenericRepo.Save(mu);
                        }
                    }
                    // Runs whenever the checklist has any rows; only rows whose checkbox is
                    // checked add a recipient, so the address list can end up empty.
                    if (chkUsers.Items != null && chkUsers.Items.Count > 0)
                    {
                        #region custom users notification
                        Message message = new Message();
                        message.ProjectId = problem.ProjectId;
                        // This message is never saved; only its Body and Title are used, as the
                        // mail body and subject.
                        message.Url = URL.GetVirtualPathFull() + "/Pages/ProjectProblem.aspx?pid=" + problem.ProjectId + "&problemId=" + problem.Id;

                        message.Type = 1;
                        message.Title = problem.Name;
                        message.Comment = txtComment.Text;
                        message.MessagePriority = 2;
                        message.Body = MessageHelper.GetProblemDetailedBodyMessage
                        (LoggedUser.Name,
                        obaveznaNotifikacija.Url,
                        problem.Name,
                        txtComment.Text,
                        ClosedProblem,
                        NewProblem,
                        ReopenedPro);

                        var mail_Body = message.Body;
                        var mail_Subject = message.Title;

                        List<string> toEmail = new List<string>();
                        string toEmailString = "";
                        foreach (DataListItem item in chkUsers.Items)
                        {
                            var checkBox = item.FindControl("checkBoxUser") as CheckBox;
                            if (checkBox.Checked && checkBox != null)
                            {
                                // The user id is read from the hidden field hdnuserid found
                                // through the checkbox and parsed with int.Parse.
                                int userId = int.Parse(((HiddenField)checkBox.FindControl("hdnuserid")).Value);
                                User user = userRepo.GetById(userId);
                                if (user != null)
                                {
                                    toEmail.Add(user.Email);
                                    // Addresses are joined with commas for the web-service path,
                                    // and the trailing comma is trimmed when the request is built.
                                    // The list form is used for EMail.Send.
                                    toEmailString += user.Email + ",";
                                }
                            }
                        }
                        // Mail errors are logged and swallowed here, so a failed email does not
                        // roll back the saved problem.
                        try
                        {
                            #region MailSettingsRepository

                            Mailsetting mailSettingsRepository = repoMail.GetActive();
                            var settings = new MailSettingsclass()
                            {
                                Host = mailSettingsRepository.mailServer,
                                Port = Convert.ToInt32(mailSettingsRepository.mailPort),
                                DisplayName = mailSettingsRepository.DisplayName,
                                Mail = mailSettingsRepository.mailFrom,
                                Username = mailSettingsRepository.mailUsername,
                                Password = mailSettingsRepository.mailPassword,
                                SSL = mailSettingsRepository.protocol,
                            };
                            MailRequest request = new MailRequest()
                            {
                                ToEmail = toEmailString.TrimEnd(','),
                                Subject = mail_Subject,
                                Body = mail_Body,
                            };
                            // No mail is sent unless the active mail settings are marked as
                            // validated; useWebService then chooses between MailService with the
                            // comma-joined string and EMail.Send with the address list.
                            if (mailSettingsRepository.IsMailValidated)
                            {
                                if (mailSettingsRepository.useWebService)
                                {
                                    MailService.SendEmail(request, settings);
                                }
                                else
                                {
                                    EMail.Send(toEmail, mail_Subject, mail_Body, settings);//for emails
                                }
                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            Logger.LogException(ex);
                        }
                        #endregion
                    }

                    // Reached only if every step above succeeded; only then do the database
                    // changes commit.
                    saveTransaction.Complete();
                }
                catch (Exception ex)
                {
                    // On failure the user sees an error popup and saved stays false, so the page
                    // does not redirect.
                    saved = false;
                    ShowPopup(ProjectManagementUI.Common_SaveError, true);
                    Logger.LogException(ex);
                    saveTransaction.Dispose();
                }
            }
            // Redirects with endResponse false and then completes the request, so a refresh
            // reloads the saved problem instead of posting again, and the ProblemSaved flag shows
            // the success popup.
            if (saved)
            {
                Session["ProblemSaved"] = true;
                Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectProblem.aspx?pId={0}&problemId={1}", currentProject.Id, problem.Id), false);
                Context.ApplicationInstance.CompleteRequest();
            }
        }

        /// <summary>
        /// Redirects without a problemId, so Page_Load leaves currentProblem null and shows an
        /// empty form.
        /// </summary>
        protected void BtnNewClick(object source, EventArgs e)
        {
            Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectProblem.aspx?pId={0}", currentProject.Id), false);
            Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Returns to the problem list of the current project.
        /// </summary>
        protected void BtnCancelClick(object source, EventArgs e)
        {
            Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProblemList.aspx?pId={0}", currentProject.Id), false);
        }
        /// <summary>
        /// Clears the name, description, informee, id, updater fields and the solved date, and puts
        /// both combos on their first entry. The solve description, closed checkbox, information
        /// date and resolve-until date are left as they are.
        /// </summary>
        private void ClearFormData()
        {
            txtDescription.Text = string.Empty;
            txtInformee.Text = string.Empty;
            txtName.Text = string.Empty;
            txtProblemId.Value = string.Empty;
            ddlInfluence.SelectedIndex = 0;
            ddlPriority.SelectedIndex = 0;
            dtpDateSolved.SelectedDate = null;
            txtDateUpdated.Text = string.Empty;
            txtUpdatedBy.Text = string.Empty;
        }

        #region Combo refreshing

        /// <summary>
        /// Refreshes the combo boxes on the page.
        /// </summary>
        private void RefreshCombos()
        {
            // Both combos get the same high, medium and low data, so Influence and Priority share
            // one set of values.
            GuiHelpers.SetComboData(ddlInfluence, GuiHelpers.GetHighMediumLowDropDownData(), true, "Id", "Name", "");
            GuiHelpers.SetComboData(ddlPriority, GuiHelpers.GetHighMediumLowDropDownData(), true, "Id", "Name", "");
        }

        #endregion

        #region SetFormData

        /// <summary>
        /// Sets the form data to controls.
        /// </summary>
        private void SetFormData()
        {
            // Does nothing when currentProblem is null. Page_Load calls RefreshCombos first, so
            // the Influence and Priority values can be selected in the filled lists.
            if (currentProblem != null)
            {
                txtProblemId.Value = currentProblem.Id.ToString();

                txtName.Text = currentProblem.Name;
                txtSolveDescription.Text = currentProblem.SolveDescription;
                txtDescription.Text = currentProblem.Description;
                dtpDateSolved.SelectedDate = currentProblem.SolveDate;
                dtpResolveUntil.SelectedDate = currentProblem.ResolveUntil;
                ddlInfluence.SelectedValue = currentProblem.Influence.ToString();
                ddlPriority.SelectedValue = currentProblem.Priority.ToString();
                chkIsClosed.Checked = currentProblem.IsClosed;
                txtInformee.Text = currentProblem.Informee;
                dtpInformationDate.SelectedDate = currentProblem.InformationDate;

                txtInformee.Text = currentProblem.Informee;
                dtpInformationDate.SelectedDate = currentProblem.InformationDate;

                // Shows the name of the last updater, or leaves the box empty when that user is
                // not found.
                User user = userRepo.GetById(currentProblem.UpdatedBy);
                if (user != null)
                {
                    txtUpdatedBy.Text = user.Name;
                }
                else
                {
                    txtUpdatedBy.Text = string.Empty;
                }
                txtDateUpdated.Text = currentProblem.DateUpdated.ToString();
            }
        }

        #endregion

        /// <summary>
        /// Deleting takes two Delete commands for the same row, told apart by the value of
        /// hdnDeletePitanje.
        /// </summary>
        protected void grdDocuments_ItemCommand(object source, GridCommandEventArgs e)
        {

            if (e.CommandName == "Delete")
            {
                // On the first pass the row index goes to the client through updateRowId, and a
                // RadConfirm dialog opens with confirmCallBackFn as its callback; nothing is
                // deleted yet.
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    Zabrisanje = e.Item.ItemIndex.ToString();
                    ScriptManager.RegisterClientScriptBlock(Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                    RadWindowManager1.RadConfirm(ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, ProjectManagementUI.Common_Deleting);
                }
                else if (hdnDeletePitanje.Value == "Pitao")
                {
                    GridDataItem dataItem = e.Item as GridDataItem;
                    if (dataItem != null)
                    {
                        // Reads the document Id from the grid's data keys by the row index, so the
                        // grid's DataKeyNames must include Id.
                        var id = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                        repo.DeactivateDocument(id);
                        Zabrisanje = string.Empty;
                        // Clears the stored row id and sets the client state to Nece through
                        // updatePitanjeId, so the next Delete asks for confirmation again.
                        ScriptManager.RegisterClientScriptBlock(Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                        ScriptManager.RegisterClientScriptBlock(Page, this.GetType(), "Myscript1", "updatePitanjeId('Nece');", true);
                        // Reloads the page for the same problem; problemId must be in the query
                        // string and numeric here.
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectProblem.aspx?pId={0}&problemId={1}", currentProject.Id, long.Parse(Request.QueryString["problemId"])), false);
                        Context.ApplicationInstance.CompleteRequest();
                    }
                }
            }
        }

        /// <summary>
        /// Supplies the grid with the documents of the problemId in the query string, or with an
        /// empty list when there is none.
        /// </summary>
        protected void grdDocuments_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            List<ProblemDocument> q = new List<ProblemDocument>();
            if (!string.IsNullOrEmpty(Request.QueryString["problemId"]))
            {
                q = repo.GetAllProblemDocumentsByProblemId(long.Parse(Request.QueryString["problemId"]));
            }

            grdDocuments.DataSource = q;
        }

        /// <summary>
        /// Works out one role id and turns its permissions into button states, the delete column's
        /// visibility and the page-level view check.
        /// </summary>
        private void ManagePermissions()
        {
            long? projRoleId = 0;

            // SingleOrDefault throws if the user has more than one UserProjects row for the same
            // project.
            var projLog = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            var actProj = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

            List<Permission> permissions = new List<Permission>();
            // The role used is the user's role on this project if there is one; otherwise the
            // global role for admins; otherwise the fixed role id 4.
            if (projLog != null)
            {
                projRoleId = projLog.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                projRoleId = LoggedUser.RoleId;
            }
            else
            {
                projRoleId = 4;
            }
            permissions = new RolePermissionRepository().GetRolePermissions(projRoleId);

            // Save needs the New permission on a blank form and the Edit permission when problemId
            // is present. For example, a role with New but not Edit can create problems but cannot
            // save changes to an existing one.
            btnSave.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectProblemsNew);

            if (!string.IsNullOrEmpty(Request.QueryString["problemId"]))
                btnSave.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectProblemsEdit);

            btnNew.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectProblemsNew);

            // When the query string has aId, btnNew depends on the Edit permission instead of New.
            if (!string.IsNullOrEmpty(Request.QueryString["aId"]))
                btnNew.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectProblemsEdit);

            ((GridButtonColumn)(grdDocuments.MasterTableView.GetColumn("DeleteColumn"))).Visible = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectProblemsDelete);

            // Passes the View and ViewAll permissions as one comma-joined string to the page-level
            // permission check.
            CheckPagePermission(permissions, PermissionConstants.ProjectProblemsView + "," + PermissionConstants.ProjectViewAll);
        }
    }
}
