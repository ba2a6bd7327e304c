/*
 * Code-behind of a page that shows, creates and edits one risk of a project, together with its
 * attached documents, and notifies project members after each save. Page_Load finds the project
 * and risk from the session and query string and checks that the logged user may see the project.
 * On first load it also fills the combos, the form and the user checklist, and it ends by setting
 * button and column access through ManagePermissions. BtnSaveClick reads the form into a Risk and
 * derives the closed, new and reopened flags that shape the notification text. Inside one
 * transaction it then saves the risk, its uploads, a message for each other active project member
 * and an optional mail to the users ticked in the checklist. A successful save stores a session
 * flag and redirects back here, and the grid events list the risk's documents and deactivate one
 * after a confirmation round trip kept in hidden fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using Resources;
using GUI.Helpers;
using Telerik.Web.UI;
using Utilities.IO;
using System.Transactions;
using Utilities.Text;
using Utilities;
using Utilities.Net;
using Utilities.Config;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class ProjectRisk : GUI.Shared.BasePage
    {
        /// <summary>
        /// Folder for uploaded risk documents, built in Page_Load from the application virtual path
        /// plus the RiskDocumentsPath setting, and mapped to disk when files are saved.
        /// </summary>
        private string folderVirtualPath;
        private UserRepository userRepo = new UserRepository();
        private RiskRepository repo = new RiskRepository();
        private MailSettingsRepository repoMail = new MailSettingsRepository();
        /// <summary>
        /// Entity context used by ManagePermissions to look up the logged user's membership in the
        /// current project.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Holds the grid item index of the document waiting for deletion, passed to the client
        /// script updateRowId and emptied again after the delete.
        /// </summary>
        private string Zabrisanje = "";
        /// <summary>
        /// Set in BtnSaveClick when the saved risk has a solve date and is marked closed, then
        /// passed to both message body builders with NewRisk and ReopenedRisk.
        /// </summary>
        private bool ClosedRisk;
        /// <summary>
        /// True when BtnSaveClick creates a risk rather than loading one by id.
        /// </summary>
        private bool NewRisk;
        /// <summary>
        /// Set in BtnSaveClick as the opposite of NewRisk.
        /// </summary>
        private bool RiskUpdated;
        /// <summary>
        /// Id of the logged user, taken in Page_Load so the global message skips the person who
        /// saved the risk.
        /// </summary>
        private Nullable<long> logovaniUser;
        /// <summary>
        /// Parsed from hdnFieldState on save, and ReopenedRisk can only be set when this is true.
        /// </summary>
        private bool IsFinishedPreviousState;
        /// <summary>
        /// Assigned only when IsFinishedPreviousState is true; otherwise it keeps its default of
        /// false for this request.
        /// </summary>
        private bool ReopenedRisk;

        /// <summary>
        /// Runs on every request. The access checks and ManagePermissions also run on postbacks,
        /// while combo, form and checklist binding happen only on the first load, because control
        /// state comes back with each postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            logovaniUser = LoggedUser.Id;
            // Falls back to a new Project so that previousProject.Id > 0 below fails when the
            // session holds no project.
            Project previousProject = (Project)Session["CurrentProject"] ?? new Project();
            // Links built in BtnSaveClick for the global message carry Notified=true, so opening
            // one points the back link to the notifications page.
            if (!string.IsNullOrEmpty(Request.QueryString["Notified"]))
            {
                Session["RiskBackLink"] = null;
                Session["RiskBackLink"] = "/Pages/Notifications.aspx";
            }
            folderVirtualPath = getVirtualPath() + ConfigurationReader.Get("RiskDocumentsPath");
            // Reloads the session project from the repository. A user who is not a member is
            // stopped when the project is private, or when the user is an external user.
            if (previousProject.Id > 0)
            {
                ProjectRepository projectrepo = new ProjectRepository();
                currentProject = projectrepo.GetById(previousProject.Id);
                var userIsOnProject = projectrepo.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!userIsOnProject && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!userIsOnProject && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                }
            }
            if (!Page.IsPostBack)
            {
                RefreshCombos();
                // A project is needed either from the session or, for dashboard links, through the
                // risk; with neither, the user is sent to the error page.
                if (previousProject.Id > 0 || !string.IsNullOrEmpty(Request.QueryString["fromDashboard"]))
                {
                    // From the dashboard the project is taken from the risk itself, and membership
                    // is checked again against that project because it may differ from the session
                    // project.
                    if (!string.IsNullOrEmpty(Request.QueryString["fromDashboard"]) && !string.IsNullOrEmpty(Request.QueryString["riskId"]))
                    {
                        var riskk = repo.GetById(GuiHelpers.ParseToLong(Request.QueryString["riskId"]).Value);
                        currentProject = new ProjectRepository().GetById(riskk.ProjectId);
                        var userIsOnRiskProject = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                        if (!userIsOnRiskProject && currentProject.IsPrivate)
                        {
                            RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                        }
                        else if (!userIsOnRiskProject && LoggedUser.RoleId == (long)ERole.ExternalUser)
                        {
                            RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                        }
                    }
                    else if (!string.IsNullOrEmpty(Request.QueryString["pId"]))
                    {
                        currentProject = new ProjectRepository().GetById(long.Parse(Request.QueryString["pId"]));
                        currentProject = new ProjectRepository().GetById(previousProject.Id);
                    }
                    if (!string.IsNullOrEmpty(Request.QueryString["riskId"]))
                    {
                        // The risk is searched only among the current project's risks, so a riskId
                        // that belongs to another project gives a null currentRisk and leaves the
                        // form unfilled.
                        currentRisk = currentProject.Risks.ToList().Where(t => t.Id == GuiHelpers.ParseToLong(Request.QueryString["riskId"])).FirstOrDefault();
                        SetFormData();
                    }
                    else
                    {
                        // No riskId means a new risk: the form stays empty and the panel bar is
                        // hidden further down.
                        currentRisk = null;
                    }

                    if (currentProject != null)
                    {
                        // A deactivated project or risk ends on the error page, and each of the
                        // two redirects appends its own query fragment to the message text.
                        if (currentProject.DeactivationDate.HasValue)
                        {

                            RedirectToErrorPage(ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                        }
                    }
                    if (currentRisk != null && currentRisk.DeactivationDate.HasValue)
                    {
                        RedirectToErrorPage(ProjectManagementUI.Error_ProccesDeactivated + "&deacproc=1");
                    }

                }
                else
                {
                    currentProject = null;
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
                }
                // The checklist of active project members feeds the optional mail in BtnSaveClick;
                // a failure while binding it is only logged, so the page still renders.
                try
                {
                    chkUsers.DataSource = userRepo.GetAllActiveByProject(currentProject.Id);
                    chkUsers.DataBind();
                }
                catch (Exception exp)
                {
                    Logger.LogException(exp);
                }
                // Set by a successful save just before its redirect, so the success popup appears
                // once on the reloaded page and the flag is then cleared.
                if (Session["RiskSaved"] != null)
                {
                    ShowPopup(ProjectManagementUI.Common_SaveSuccess, false);
                    Session["RiskSaved"] = null;

                }
            }
            // The panel bar is shown only for an existing risk, on first load and postbacks alike.
            if (currentRisk != null && currentRisk.Id > 0)
            {
                RadPanelBar1.Visible = true;
            }
            else
            {
                RadPanelBar1.Visible = false;
            }
            // Runs last because it reads currentProject, which the steps above resolve.
            ManagePermissions();
        }

        /// <summary>
        /// Validates the information date against the project start, builds the Risk from the form
        /// and saves everything in one transaction, then redirects to the saved risk.
        /// </summary>
        protected void BtnSaveClick(object source, EventArgs e)
        {

            // SetFormData fills txtRiskId for an existing risk and ClearFormData empties it, so an
            // empty or zero value here means an insert.
            Nullable<long> riskId = GuiHelpers.ParseToLong(txtRiskId.Value);
            // Convert.ToBoolean accepts true or false in any letter case.
            IsFinishedPreviousState = Convert.ToBoolean(hdnFieldState.Value);
            Risk risk;
            if (currentProject != null && currentProject.Id > 0)
            {
                // With nullable dates the comparison is false when either side is null, so the
                // save goes on when no start date or no information date is set. Example: a start
                // of 1 March and an information date of 20 February show the error and return.
                if (currentProject.StartDate > dtpInformationDate.SelectedDate)
                {
                    if (currentProject.StartDate != null)
                    {
                        ShowPopup(ProjectManagementUI.Error_NotificationDateLesserThanProjectStartDate + " " + currentProject.StartDate.Value.ToShortDateString(), true);
                    }
                    else
                    {
                        ShowPopup(ProjectManagementUI.Error_ProjectStartDateMissing, true);
                    }

                    return;
                }
            }
            else
            {
                RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
            }


            // An existing risk is reloaded from the store, and the user must be on the same
            // project and pass IsUserOnRiskOrHaveAPermission, so a posted id from another project
            // cannot be edited.
            if (riskId.GetValueOrDefault(0) > 0)
            {
                risk = repo.GetById(riskId.Value);
                if (risk.ProjectId != currentProject.Id || !BusinessLogicHelper.IsUserOnRiskOrHaveAPermission(risk, LoggedUser))
                {
                    ShowPopup(ProjectManagementUI.Error_NotAuthorizedForThisChange, true);
                    return;
                }
                NewRisk = false;
                RiskUpdated = true;
            }
            else
            {
                risk = new Risk();
                NewRisk = true;
                RiskUpdated = false;
            }
            // Audit fields are stamped on every save, whether the risk is new or existing.
            risk.DateUpdated = DateTime.Now;
            risk.UpdatedBy = LoggedUser.Id;
            risk.ProjectId = currentProject.Id;
            risk.Description = txtDescription.Text;
            risk.Influence = GuiHelpers.ParseToInt(ddlInfluence.SelectedValue);
            risk.Priority = GuiHelpers.ParseToInt(ddlPriority.SelectedValue);
            risk.InformationDate = dtpInformationDate.SelectedDate;
            risk.Informee = txtInformee.Text;
            risk.Name = txtName.Text;
            risk.ProjectId = currentProject.Id;
            risk.ResolveUntil = dtpResolveUntil.SelectedDate;
            risk.SolveDescription = txtSolveDescription.Text;
            risk.IsClosed = chkIsClosed.Checked;
            //checkbox cekiran
            if (chkIsClosed.Checked)
            {
                // Closing without a date stamps the current time as the solve date.
                if (dtpDateSolved.SelectedDate == null)
                {
                    //datum nije izabran
                    risk.SolveDate = DateTime.Now;
                }
                else
                {
                    //datum izabran
                    risk.SolveDate = dtpDateSolved.SelectedDate;
                }
            }
            //checkbox nije cekiran
            else
            {
                // A solve date alone is enough to close the risk. Example: unchecked with 5 May
                // selected saves IsClosed true and SolveDate 5 May.
                if (dtpDateSolved.SelectedDate != null)
                {
                    //datum izabran
                    risk.SolveDate = dtpDateSolved.SelectedDate;
                    //checkbox iskljucen a datum je izabran
                    risk.IsClosed = true;
                }
                else
                {
                    //datum nije izabran
                    risk.SolveDate = null;
                }
            }

            //iz finished u closed ili iz  finished u finished
            if (risk.SolveDate != null && risk.IsClosed == true)
            {
                // After the rules above, each closed risk has a solve date and each risk with a
                // solve date is closed, so ClosedRisk always equals risk.IsClosed.
                ClosedRisk = true;
            }
            else
            {
                ClosedRisk = false;
            }
            //iz closed u open
            if (IsFinishedPreviousState == true)
            {
                // Reopened means the risk was finished before and the user cleared both the
                // checkbox and the solve date. Example: previous state true, unchecked and no date
                // give ReopenedRisk true.
                if (chkIsClosed.Checked == false && dtpDateSolved.SelectedDate == null)
                {
                    ReopenedRisk = true;
                }
                else
                {
                    ReopenedRisk = false;
                }
            }


            // Stays false unless the generic save reports success and no exception follows.
            bool saveSuccessful = false;

            // The risk save, the document rows and the messages share one TransactionScope. They
            // are committed only if Complete is reached; otherwise the scope rolls back when it is
            // disposed.
            using (var scope = new TransactionScope())
            {
                try
                {
                    // Runs first because the document rows and message URLs below read risk.Id
                    // after this save.
                    saveSuccessful = new GenericRepository<Risk>(LoggedUser).Save(risk);
                    if (radAsyncUpload.UploadedFiles != null)
                    {
                        // Documents go through a separate context and are written together by one
                        // SaveChanges after the loop.
                        var entity = new ProjectManagementEntities();
                        // Counts the uploads so each file is paired with the description box
                        // posted for the same position.
                        var br = 0;
                        foreach (UploadedFile file in radAsyncUpload.UploadedFiles)
                        {
                            var rd = new RiskDocument();
                            // A random prefix from String.Random is added and spaces become
                            // underscores. For example, 'plan a.pdf' is stored as the prefix
                            // followed by 'plan_a.pdf', while DocumentName keeps the original name
                            // for display.
                            string nazivfajla = Utilities.Text.String.Random(null, 10) + file.GetName().Replace(" ", "_");
                            string putanjafajla = Server.MapPath(folderVirtualPath) + "/" + nazivfajla;

                            file.SaveAs(putanjafajla);
                            rd.RiskId = risk.Id;
                            rd.FileName = nazivfajla;
                            rd.DocumentName = file.FileName;
                            rd.DateCreated = DateTime.Now;
                            rd.DeactivationDate = null;
                            // The description is read straight from the posted form, using the
                            // rendered name of the upload's text box followed by the index br.
                            rd.Description = Request.Form["ctl00_ctl00_ctl00_MainContentPlaceHolder_Content_FormPlaceHolder_radAsyncUploadTextBox" + br];
                            rd.CreatedBy = LoggedUser.Id;

                            entity.RiskDocuments.AddObject(rd);
                            br++;


                        }
                        entity.SaveChanges();
                    }

                    //za sve aktivne korisnike
                    List<User> users = userRepo.GetAllActiveByProjectId(risk.ProjectId);


                    #region global messages
                    // The global message links back to this page with Notified=true, which
                    // Page_Load uses to set the back link to notifications.
                    Message message = new Message();
                    message.ProjectId = risk.ProjectId;
                    message.Url = URL.GetVirtualPathFull() + "/Pages/ProjectRisk.aspx?pid=" + risk.ProjectId + "&riskId=" + risk.Id + "&Notified=true";
                    message.Type = (int)MessageType.Task;
                    message.Title = risk.Name;
                    message.Comment = txtComment.Text;
                    message.MessagePriority = (int)MessagePriority.Medium;

                    // The body text depends on the ClosedRisk, NewRisk and ReopenedRisk flags set
                    // above.
                    message.Body = MessageHelper.GetRiskDetailedBody(LoggedUser.Name, message.Url, risk.Name, txtComment.Text, ClosedRisk, NewRisk, ReopenedRisk);
                    // Saved before its recipients so that message.Id can be written into each
                    // MessageUser row.
                    new GenericRepository<Message>(LoggedUser).Save(message);

                    //add all project users
                    foreach (var user in users)
                    {
                        //filter to exclude logged user
                        if (user.Id != logovaniUser)
                        {
                            // Each active project member except the one who saved gets an unread
                            // MessageUser row.
                            new GenericRepository<MessageUser>(LoggedUser).Save(
                                new MessageUser { IsRead = false, MessageId = message.Id, UserId = user.Id });
                        }

                    }
                    #endregion

                    #region custom messages
                    //Create message AKCIJA
                    if (chkUsers.Items != null && chkUsers.Items.Count > 0)
                    {
                        // Supplies the mail subject and body through GetRiskDetailedBodyMessage;
                        // its URL uses getVirtualPath and carries no Notified flag.
                        var rizikMsg = new Message();
                        rizikMsg.ProjectId = risk.ProjectId;
                        rizikMsg.Url = getVirtualPath() + "/Pages/ProjectRisk.aspx?pid=" + risk.ProjectId + "&riskId=" + risk.Id;
                        rizikMsg.Type = (int)MessageType.Task;
                        rizikMsg.Title = risk.Name;
                        rizikMsg.Comment = txtComment.Text;
                        rizikMsg.MessagePriority = (int)MessagePriority.Medium;
                        rizikMsg.Body = MessageHelper.GetRiskDetailedBodyMessage(LoggedUser.Name, rizikMsg.Url, risk.Name, txtComment.Text, ClosedRisk, NewRisk, ReopenedRisk);
                        string mailBody = rizikMsg.Body;
                        string mailSubject = rizikMsg.Title;
                        List<string> emailList = new List<string>();
                        string stringEmails = "";
                        // Addresses are gathered in two forms: a list for EMail.Send and a
                        // comma-joined string for MailService.SendEmail.
                        foreach (DataListItem checkBoxUserItem in chkUsers.Items)
                        {
                            var checkBox = (CheckBox)checkBoxUserItem.FindControl("checkBoxUser");
                            if (checkBox.Checked && checkBox != null)
                            {
                                // Each ticked row carries the user id in its hdnuserid hidden
                                // field, and ids with no matching user are skipped.
                                int id = int.Parse(((HiddenField)checkBox.FindControl("hdnuserid")).Value);
                                User userOnUserControl = userRepo.GetById(id);
                                if (userOnUserControl != null)
                                {
                                    emailList.Add(userOnUserControl.Email);
                                    // Two ticked users give two addresses, each followed by a
                                    // comma; the trailing comma is trimmed when the request is
                                    // built.
                                    stringEmails += userOnUserControl.Email + ",";
                                }
                            }
                        }
                        //Send mails  

                        try
                        {
                            // Mail errors are caught and logged here, so they never reach the
                            // outer catch and never undo the save.
                            Mailsetting mailSetting = repoMail.GetActive();
                            MailSettingsclass settings = new MailSettingsclass
                            {
                                Host = mailSetting.mailServer,
                                Port = Convert.ToInt32(mailSetting.mailPort),
                                DisplayName = mailSetting.DisplayName,
                                Mail = mailSetting.mailFrom,
                                Username = mailSetting.mailUsername,
                                Password = mailSetting.mailPassword,
                                SSL = mailSetting.protocol
                            };
                            MailRequest request = new MailRequest()
                            {
                                ToEmail = stringEmails.TrimEnd(','),
                                Subject = mailSubject,
                                Body = mailBody
                            };
                            // Mail goes out only when the active setting is validated, through the
                            // web service or directly depending on useWebService.
                            if (mailSetting.IsMailValidated)
                            {
                                if (mailSetting.useWebService == true)
                                {
                                    Utilities.Net.MailService.SendEmail(request, settings);
                                }
                                else
                                {
                                    Utilities.Net.EMail.Send(emailList, mailSubject, mailBody, settings);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.LogException(ex);
                        }

                    }
                    #endregion

                    // Commits the risk, the documents and the messages together.
                    scope.Complete();


                }

                catch (Exception ex)
                {
                    // Any failure before Complete shows the save error and leaves the page without
                    // a redirect; the transaction is not committed.
                    saveSuccessful = false;
                    ShowPopup(ProjectManagementUI.Common_SaveError, true);
                    Logger.LogException(ex);
                    scope.Dispose();


                }
            }

            // The session flag lets the reloaded page show the success popup. Redirect with false
            // plus CompleteRequest ends the request without a thread abort.
            if (saveSuccessful)
            {
                Session["RiskSaved"] = true;
                Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectRisk.aspx?pId={0}&riskId={1}", currentProject.Id, risk.Id), false);
                if (Context.ApplicationInstance != null)
                {
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        /// <summary>
        /// Opens the page with only the project id, so the next load has no riskId and shows an
        /// empty form.
        /// </summary>
        protected void BtnNewClick(object source, EventArgs e)
        {
            Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectRisk.aspx?pId={0}", currentProject.Id), false);
            if (Context.ApplicationInstance != null)
            {
                Context.ApplicationInstance.CompleteRequest();
            }
        }

        /// <summary>
        /// Goes back to the risk list of the current project.
        /// </summary>
        protected void BtnCancelClick(object source, EventArgs e)
        {
            Response.Redirect(string.Format(getVirtualPath() + "/Pages/RiskList.aspx?pId={0}", currentProject.Id), false);
        }

        /// <summary>
        /// Empties the editable fields and selects the first combo items; emptying txtRiskId makes
        /// the next save insert a new risk.
        /// </summary>
        private void ClearFormData()
        {
            txtDescription.Text = string.Empty;
            txtInformee.Text = string.Empty;
            txtName.Text = string.Empty;
            txtRiskId.Value = string.Empty;
            ddlInfluence.SelectedIndex = 0;
            ddlPriority.SelectedIndex = 0;
            dtpDateSolved.SelectedDate = null;
            txtDateUpdated.Text = string.Empty;
            txtUpdatedBy.Text = string.Empty;
        }

        /// <summary>
        /// Fills influence from EnumInfluence with localized names and priority from a fixed high,
        /// medium and low list. This runs before SetFormData so the stored values can be selected.
        /// </summary>
        private void RefreshCombos()
        {
            var influenceList = new GenericRepository<EnumInfluence>().GetAll(true);
            GuiHelpers.SetComboData(ddlInfluence, influenceList, true, "Id", "NameLocalized");
            GuiHelpers.SetComboData(ddlPriority, GuiHelpers.GetHighMediumLowDropDownDataInFemaleGender(), true, "Id", "Name");
        }

        /// <summary>
        /// Copies currentRisk into the controls and does nothing for a new risk; the txtRiskId
        /// written here is what BtnSaveClick reads to update instead of insert.
        /// </summary>
        private void SetFormData()
        {
            if (currentRisk != null)
            {
                txtRiskId.Value = currentRisk.Id.ToString();
                txtName.Text = currentRisk.Name;
                txtSolveDescription.Text = currentRisk.SolveDescription;
                txtDescription.Text = currentRisk.Description;
                dtpDateSolved.SelectedDate = currentRisk.SolveDate;
                dtpResolveUntil.SelectedDate = currentRisk.ResolveUntil;
                // Setting SelectedValue needs the combos already bound by RefreshCombos.
                ddlInfluence.SelectedValue = currentRisk.Influence.ToString();
                ddlPriority.SelectedValue = currentRisk.Priority.ToString();
                chkIsClosed.Checked = currentRisk.IsClosed;
                txtInformee.Text = currentRisk.Informee;
                dtpInformationDate.SelectedDate = currentRisk.InformationDate;
                // The updater's name is looked up by id, and an unknown user leaves the field
                // empty.
                var updatedBy = userRepo.GetById(currentRisk.UpdatedBy);
                if (updatedBy != null)
                {
                    txtUpdatedBy.Text = updatedBy.Name;
                }
                else
                {
                    txtUpdatedBy.Text = string.Empty;
                }
                txtDateUpdated.Text = currentRisk.DateUpdated.ToString();
            }
        }

        /// <summary>
        /// Deleting takes two postbacks. The first, while hdnDeletePitanje is not 'Pitao', stores
        /// the row index for the client script and opens a confirm dialog with the client callback
        /// confirmCallBackFn. The second, when the hidden field holds 'Pitao', deactivates the
        /// document.
        /// </summary>
        protected void grdDocuments_ItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    Zabrisanje = e.Item.ItemIndex.ToString();
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                    this.RadWindowManager1.RadConfirm(ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, ProjectManagementUI.Common_Deleting);
                }
                // The hidden field value does not change during this request, so only one of the
                // two branches runs per postback.
                if (hdnDeletePitanje.Value == "Pitao")
                {
                    GridDataItem gdi = e.Item as GridDataItem;
                    if (gdi != null)
                    {
                        // The document Id comes from the grid's DataKeyValues at the clicked row's
                        // index.
                        long Id = (Int64)gdi.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                        repo.DeactivateDocument(Id);
                        Zabrisanje = string.Empty;
                        // Resets the client-side row id and question state before the risk page is
                        // reloaded.
                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);

                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript1", "updatePitanjeId('Nece');", true);
                        // Reloads the same risk, which needs riskId in the query string.
                        Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectRisk.aspx?pId={0}&riskId={1}", currentProject.Id, long.Parse(Request.QueryString["riskId"])), false);
                        if (Context.ApplicationInstance != null)
                        {
                            Context.ApplicationInstance.CompleteRequest();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Binds the grid on demand. Documents are listed only when the risk in the query string
        /// exists and belongs to the current project; otherwise the grid gets an empty list.
        /// </summary>
        protected void grdDocuments_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            List<RiskDocument> list = new List<RiskDocument>();
            if (!string.IsNullOrEmpty(Request.QueryString["riskId"]))
            {
                var docRisk = repo.GetById(long.Parse(Request.QueryString["riskId"]));
                if (docRisk != null && docRisk.ProjectId == currentProject.Id)
                    list = repo.GetAllRiskDocumentsByRiskId(long.Parse(Request.QueryString["riskId"]));
            }
            grdDocuments.DataSource = list;
        }

        /// <summary>
        /// The user's role on the project takes priority; a non-member admin keeps the admin role,
        /// and anyone else is treated as a plain user. Example: an admin holding a user role on the
        /// project gets user permissions here.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;
            var userProject = entities.UserProjects
                .Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id)
                .SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> listOfPermissions = new List<Permission>();
            if (userProject != null)
            {
                roleId = userProject.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                roleId = LoggedUser.RoleId;
            }
            else
            {
                roleId = (long)ERole.User;
            }
            RolePermissionRepository rolep = new RolePermissionRepository();
            listOfPermissions = rolep.GetRolePermissions(roleId);
            // Without riskId the page is in create mode and needs ProjectRiskNew; with one it
            // needs ProjectRiskEdit, and both buttons follow the same permission.
            if (string.IsNullOrEmpty(Request.QueryString["riskId"]))
            {
                btnSave.Enabled = GuiHelpers.UserHasPermissions(listOfPermissions, PermissionConstants.ProjectRiskNew);
                btnNew.Enabled = GuiHelpers.UserHasPermissions(listOfPermissions, PermissionConstants.ProjectRiskNew);
            }
            else
            {
                btnSave.Enabled = GuiHelpers.UserHasPermissions(listOfPermissions, PermissionConstants.ProjectRiskEdit);
                btnNew.Enabled = GuiHelpers.UserHasPermissions(listOfPermissions, PermissionConstants.ProjectRiskEdit);
            }

            var deleteButton = (GridButtonColumn)this.grdDocuments.MasterTableView.GetColumn("DeleteColumn");
            // The document delete column is shown only with ProjectRiskDelete.
            deleteButton.Visible = GuiHelpers.UserHasPermissions(listOfPermissions, PermissionConstants.ProjectRiskDelete);
            // The two view permissions are passed to CheckPagePermission as one comma-joined
            // string.
            CheckPagePermission(listOfPermissions, PermissionConstants.ProjectRiskView + "," + PermissionConstants.ProjectViewAll);
        }

        /// <summary>
        /// Same redirect as BtnNewClick, with the pid key in lower case, which ASP.NET query string
        /// lookup reads the same way.
        /// </summary>
        protected void btnNewClick(object sender, EventArgs e)
        {
            Response.Redirect(getVirtualPath() + "/Pages/ProjectRisk.aspx?pid=" + currentProject.Id, false);
            if (Context.ApplicationInstance != null)
            {
                Context.ApplicationInstance.CompleteRequest();
            }
        }
    }
}
