/*
 * Backs a page that shows, creates and updates one alteration of a project, then notifies the
 * project's members and optionally e-mails chosen users. Page_Load finds the project from the
 * session or, when the query carries fromDashboard, from the alteration's own project. It checks
 * membership against private projects and external-user roles, fills the form on the first
 * request, and finally sets button state through ManagePermissions. BtnSaveClick reads the form
 * back into an Alteration and derives closed, new and reopened flags. Inside one TransactionScope
 * it saves the alteration, a notification Message with one MessageUser row per other active
 * member, and sends mail. The currentProject and currentAlteration members carry state between
 * these steps.
 */
using ProjectManagement.Model.EntityDataModel;
using GUI.Helpers;
using GUI.Shared;
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web.UI.WebControls;
using Utilities.IO;
using Utilities.Net;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class ProjectAlteration : BasePage
    {
        /// <summary>
        /// Used for the active-member lists of a project and for user lookups by id in the form,
        /// save and mail steps.
        /// </summary>
        UserRepository userRepo = new UserRepository();

        /// <summary>
        /// Loads alterations by id, both for the dashboard entry path and for the existing record
        /// being updated on save.
        /// </summary>
        AlterationRepository repo = new AlterationRepository();
        private bool ClosedAlteration;
        private bool NewAlteration;
        private bool IsFinishedPreviousState;
        /// <summary>
        /// Only assigned when IsFinishedPreviousState is true; otherwise it keeps its default
        /// false. Like the flags above it, it is set during a save and passed to the message body
        /// builders.
        /// </summary>
        private bool ReopenedAlt;
        private bool AlterationUpdated;
        /// <summary>
        /// Context queried directly by ManagePermissions for membership and project rows.
        /// </summary>
        ProjectManagementEntities entities = new ProjectManagementEntities();
        MailSettingsRepository repoMail = new MailSettingsRepository();
        /// <summary>
        /// Captured on every load; the save loop compares member ids to it so the author gets no
        /// MessageUser row for their own change.
        /// </summary>
        long? logovaniUser = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            
            logovaniUser = LoggedUser.Id;
            // The session project only decides whether the access checks below run; the entity
            // itself is reloaded from the repository before use.
            var project = (Project)Session["CurrentProject"] ?? new Project(); // none after the dashboard (?fromDashboard)
            // Notification URLs built in BtnSaveClick carry Notified=true, so arriving from a
            // notification makes the back link point to the notifications page.
            if (!string.IsNullOrEmpty(Request.QueryString["Notified"]))
            {
                Session["AlterationBackLink"] = null;
                Session["AlterationBackLink"] = "/Pages/Notifications.aspx";
            }

            // Runs on postbacks too. A non-member is refused on a private project, and on a public
            // one only if their global role is external user; members and other roles on public
            // projects pass.
            if (project.Id > 0)
                {
                    var projectRepo = new ProjectRepository();
                    currentProject= projectRepo.GetById(project.Id);
                    var hasaccess = projectRepo.GetUserBelongsProjectById(LoggedUser.Id,currentProject.Id);
                    if (!hasaccess&&currentProject.IsPrivate)
                    {
                        RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                    }
                    else if(!hasaccess&& LoggedUser.RoleId == (long)ERole.ExternalUser)
                    {
                        RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                    }
                }
           
            // Form, combos and workgroup list are filled only on the first request; postbacks keep
            // the values the user entered.
            if (!Page.IsPostBack)
            {
                RefreshCombos();
                if (project.Id > 0||!string.IsNullOrEmpty(Request.QueryString["fromDashboard"]))
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["fromDashboard"]))
                    {
                        // The dashboard path requires alterationId in the query, since .Value is
                        // taken from the parsed id without a check.
                        var alteration = repo.GetById(GuiHelpers.ParseToLong(Request.QueryString["alterationId"]).Value);
                        var alterationProjectRepo = new ProjectRepository();
                         // The project comes from the alteration, not the session, so dashboard
                         // links work when no project is selected; the same two access rules are
                         // then applied to that project.
                         currentProject = alterationProjectRepo.GetById(alteration.ProjectId);
                        var hasAlterationProjectAccess = alterationProjectRepo.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                        if (!hasAlterationProjectAccess && currentProject.IsPrivate)
                        {
                            // currentProject is cleared before redirecting, and return skips the
                            // rest of the initial load.
                            currentProject = null;
                            RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                            return;
                        }
                        else if (!hasAlterationProjectAccess && LoggedUser.RoleId == (long)ERole.ExternalUser)
                        {
                            currentProject = null;
                            RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                            return;
                        }
                    }
                    else
                    {
                         currentProject = new ProjectRepository().GetById(project.Id);

                    }
                    if (!string.IsNullOrEmpty(Request.QueryString["alterationId"]))
                    {
                        
                         // The alteration is searched only among the current project's
                         // alterations, so an id belonging to another project gives null and
                         // leaves the form empty.
                         currentAlteration = currentProject.Alterations.ToList().Where(t => t.Id == GuiHelpers.ParseToLong(Request.QueryString["alterationId"])).FirstOrDefault();
                        SetFormData();
                    }
                    else
                    {
                         currentAlteration = null;
                    }
                    // A deactivated project is checked first; the alteration's own deactivation is
                    // checked only when the project is active. Each error text gets a query suffix
                    // appended.
                    if (currentProject != null && currentProject.DeactivationDate != null)
                    {
                        RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                    }
                    else if (currentAlteration != null)
                    {
                        if (currentAlteration.DeactivationDate != null)
                        {
                            RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProccesDeactivated + "&deacproc=1");
                        }
                    }
                }
                else
                {
                     currentProject = null;
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                }    
                // With no project (after the error-page branch) currentProject.Id throws here; the
                // exception is only logged and the load continues.
                try
                {
                    chkUsers.DataSource = userRepo.GetAllActiveByProject(currentProject.Id);
                    chkUsers.DataBind();
                }
                catch(Exception ex)
                {
                    Logger.LogException(ex);
                    
                }

                // BtnSaveClick sets this flag just before redirecting back to this page, so the
                // success popup appears once after the redirect and is then cleared.
                if (Session["AlterationSaved"] != null)
                {
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveSuccess, false);
                    Session["AlterationSaved"] = null;
                }
            }

            // The panel is shown only for an alteration that already has a database id.
            if (currentAlteration != null&&currentAlteration.Id>0)
            {
                RadPanelBar1.Visible = true;
            }
            else
            {
                RadPanelBar1.Visible = false;
            }
            // Runs on every request, after currentProject has been set above, because it reads
            // currentProject.Id.
            ManagePermissions();
        }

        #region Events

        protected void BtnSaveClick(object source, EventArgs e)
        {
            // The hidden field is filled by SetFormData for an existing alteration and is empty
            // for a new one, which makes id null.
            var id = GuiHelpers.ParseToLong(txtAlterationId.Value);
            // The hidden field must hold text that Convert.ToBoolean accepts ("True" or "False");
            // it tells whether the alteration was finished before this edit.
            IsFinishedPreviousState = Convert.ToBoolean(hdnFieldState.Value);
            if (currentProject != null && currentProject.Id > 0) {
                // Rejects an information date before the project start, e.g. start on the 10th and
                // information on the 5th shows the popup with the start date and stops the save.
                if (currentProject.StartDate != null
                    && dtpInformationDate.SelectedDate != null 
                    && currentProject.StartDate.Value > dtpInformationDate.SelectedDate)
                {
                    if (currentProject.StartDate != null)
                        ShowPopup(
                            Resources.ProjectManagementUI.Error_NotificationDateLesserThanProjectStartDate + " " +
                            currentProject.StartDate.Value.ToShortDateString(), true);
                    else
                        ShowPopup(Resources.ProjectManagementUI.Error_ProjectStartDateMissing,
                            true);
                   return;
                }
            }
            else
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
            }


            Alteration alteration;

            // A positive id means update: the stored record must belong to the current project and
            // the user must be on it or hold the permission, otherwise the save stops.
            if (id.GetValueOrDefault(0) > 0)
            {
                 alteration = repo.GetById(id.Value);

                if (alteration.ProjectId != currentProject.Id ||
                    !
                        BusinessLogicHelper.IsUserOnAlterationOrHaveAPermission(alteration, LoggedUser))
                {
                    ShowPopup(Resources.ProjectManagementUI.Error_NotAuthorizedForThisChange, true);
                    return;
                }
                AlterationUpdated = true;
                NewAlteration = false;
            }
            else
            {
                alteration = new Alteration();
                AlterationUpdated = false;
                NewAlteration = true;
            }
            // Both the new and the update path overwrite every form-backed field, so nothing from
            // the stored record survives except what the form shows.
            alteration.UpdatedBy = LoggedUser.Id;
            alteration.DateUpdated = DateTime.Now;
            alteration.ProjectId = currentProject.Id;
            alteration.Description = txtDescription.Text;
            alteration.Influence = GuiHelpers.ParseToInt(ddlInfluence.SelectedValue);
            alteration.Priority = GuiHelpers.ParseToInt(ddlPriority.SelectedValue);
            alteration.InformationDate = dtpInformationDate.SelectedDate;
            alteration.Informee = txtInformee.Text;
            alteration.Name = txtName.Text;
            alteration.ProjectId = currentProject.Id;
            alteration.ResolveUntil = dtpResolveUntil.SelectedDate;
            alteration.SolveDescription = txtSolveDescription.Text;
            alteration.IsClosed = chkIsClosed.Checked;

            // A solve date always implies closed: a ticked box with no date takes the current
            // time, and an unticked box with a date is forced closed. Only an unticked box without
            // a date clears SolveDate.
            if (chkIsClosed.Checked)
            {
                if (dtpDateSolved.SelectedDate == null)
                {
                    alteration.SolveDate = DateTime.Now;
                }
                else
                {
                    alteration.SolveDate = dtpDateSolved.SelectedDate;
                }
            }
            else
            {
                if (dtpDateSolved.SelectedDate != null)
                {
                    alteration.SolveDate = dtpDateSolved.SelectedDate;
                    alteration.IsClosed = true;
                }
                else
                {
                    alteration.SolveDate = null;
                }
            }

            // Given the rules above, this ends up equal to alteration.IsClosed.
            if (alteration.SolveDate != null && alteration.IsClosed)
            {
                ClosedAlteration = true;
            }
            else
            {
                ClosedAlteration = false;
            }

            // Reopened means it was finished before, and now both the box is unticked and no
            // solved date is given.
            if (IsFinishedPreviousState)
            {
                if (!chkIsClosed.Checked && dtpDateSolved.SelectedDate == null)
                {
                    ReopenedAlt = true;
                }
                else
                {
                    ReopenedAlt = false;
                }
            }

            var success = false;
           
              // Saving, the notification and its recipients share one scope; Complete is reached
              // only at the end, so an exception anywhere in the outer try rolls back the
              // alteration save as well.
              using (TransactionScope scope = new TransactionScope()) {
        try
        {
            // Saved before the messages are built because their URLs embed alteration.Id.
            success = new GenericRepository<Alteration>(LoggedUser).Save(alteration);

           var usersList = userRepo.GetAllActiveByProjectId(alteration.ProjectId);

            var message = new Message();
            message.ProjectId = alteration.ProjectId;
            message.Url = URL.GetVirtualPathFull() +
                          "/Pages/ProjectAlteration.aspx?pid=" + alteration.ProjectId.ToString() + "&alterationId=" +
                          alteration.Id.ToString() + "&Notified=true";
            message.Type = (int)MessageType.Notification;
            message.Title = alteration.Name;
            message.Comment = txtComment.Text;
            message.MessagePriority = (int?)MessagePriority.Normal;
            message.Body = MessageHelper.GetAlterationDetailedBody(LoggedUser.Name, message.Url,
                alteration.Name, txtComment.Text, ClosedAlteration, NewAlteration, ReopenedAlt);

            new GenericRepository<Message>(LoggedUser).Save(message);

            // One unread MessageUser per active project member, excluding the author.
            foreach (var item in usersList)
            {
                if (item.Id != logovaniUser)
                {
                    new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser { IsRead = false, MessageId = message.Id, UserId = item.Id });

                }
            }

            #region Workgroup

            // This second Message is never saved; it only supplies the mail subject and body,
            // which link to message.Url (the Notified variant).
            if (chkUsers.Items != null && chkUsers.Items.Count > 0)
            {
                var notification = new Message();
                notification.ProjectId = alteration.ProjectId;
                notification.Url = URL.GetVirtualPathFull() +
                             "/Pages/ProjectAlteration.aspx?pid=" +
                             alteration.ProjectId.ToString() + "&alterationId=" + alteration.Id.ToString();
                notification.Type = (int)MessageType.Notification;
                notification.Title = currentProject.Name + " - " + alteration.Name;
                notification.Comment = txtComment.Text;
                notification.MessagePriority = (int?)MessagePriority.Normal;
                notification.Body = MessageHelper.GetAlterationDetailedBodyMessage(LoggedUser.Name,
                    message.Url,
                    alteration.Name, txtComment.Text, ClosedAlteration, NewAlteration, ReopenedAlt);
                var body = notification.Body;
                var subject = notification.Title;


                // Recipients are kept in two forms: a list for EMail.Send and a comma-joined
                // string for MailService, e.g. "a@x,b@x," trimmed to "a@x,b@x".
                List<string> emails = new List<string>();
                string emails2 = "";
                foreach (DataListItem tmUser in chkUsers.Items)
                {
                    var chkBox = tmUser.FindControl("checkBoxUser") as CheckBox;
                    if (chkBox.Checked)
                    {                      
                        if (chkBox != null)
                        {
                            // The user id comes from a hidden field in the item; a non-numeric
                            // value throws outside the inner try, reaches the outer catch and
                            // rolls back the whole save.
                            var userId = Int32.Parse((chkBox.FindControl("hdnuserid") as HiddenField).Value);
                            var user = userRepo.GetById(userId);
                            if (user != null)
                            {
                                emails.Add(user.Email);
                                emails2 += user.Email + ",";
                            }
                        }
                    }
                }

                // Mail failures are only logged, so the transaction still completes without the
                // e-mails.
                try
                {
                    var settings = repoMail.GetActive();
                    MailSettingsclass mailSetting = new MailSettingsclass
                    {
                        Host = settings.mailServer,
                        Port = Convert.ToInt32(settings.mailPort),
                        DisplayName = settings.DisplayName,
                        Mail = settings.mailFrom,
                        Username = settings.mailUsername,
                        Password = settings.mailPassword,
                        SSL = settings.protocol

                    };

                    MailRequest request = new MailRequest
                    {
                        ToEmail = emails2.TrimEnd(','),
                        Subject = subject,
                        Body = body

                    };
                    // Mail goes out only when the active settings are marked validated, either
                    // through the web service or directly over SMTP.
                    if (settings.IsMailValidated)
                    {
                        if (settings.useWebService)
                        {
                            MailService.SendEmail(request, mailSetting);
                        }
                        else
                            EMail.Send(emails, subject, body, mailSetting);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }

            #endregion
                scope.Complete();

            
        }
        catch (Exception ex)
        {
            // success stays false, so no redirect happens and the user remains on the form with
            // its entered values.
            success = false;
            ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
            Logger.LogException(ex);
                    scope.Dispose();
        }
              }
              
            if (success)
            {

                // Redirecting to the page with the saved id reloads the record into the form, and
                // the session flag triggers the success popup there.
                Session["AlterationSaved"] = true;
                Response.Redirect(String.Format(getVirtualPath() + "/Pages/ProjectAlteration.aspx?pId={0}&alterationId={1}", currentProject.Id, alteration.Id), false);
                    this.Context.ApplicationInstance
         .CompleteRequest();
               
             }
        }

        /// <summary>
        /// Without alterationId the reloaded page starts an empty form, and ManagePermissions
        /// checks the New permission instead of Edit.
        /// </summary>
        protected void BtnNewClick(object source, EventArgs e)
        {
            Response.Redirect(String.Format(getVirtualPath() + "/Pages/ProjectAlteration.aspx?pId={0}", currentProject.Id), false);
                this.Context.ApplicationInstance
         .CompleteRequest();
            
        }

        protected void BtnCancelClick(object source, EventArgs e)
        {
            Response.Redirect(String.Format(getVirtualPath() + "/Pages/AlterationList.aspx?pId={0}", currentProject.Id), false);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Resets the main fields to empty and both dropdowns to their first item.
        /// </summary>
        private void ClearFormData()
        {
            txtDescription.Text = string.Empty;
            txtInformee.Text = string.Empty;
            txtName.Text = string.Empty;
            txtAlterationId.Value = string.Empty;
            ddlInfluence.SelectedIndex = 0;
            ddlPriority.SelectedIndex = 0;
            dtpDateSolved.SelectedDate = null;
            txtDateUpdated.Text = string.Empty;
            txtUpdatedBy.Text = string.Empty;
        }

        /// <summary>
        /// Must run before SetFormData so the dropdowns hold items whose Id values the stored
        /// Influence and Priority can select.
        /// </summary>
        private void RefreshCombos()
        {
            GuiHelpers.SetComboData(ddlInfluence, GuiHelpers.GetHighMediumLowDropDownData(), true, "Id", "Name");
            GuiHelpers.SetComboData(ddlPriority, GuiHelpers.GetHighMediumLowDropDownData(), true, "Id", "Name");
        }

        private void SetFormData()
        {
            
                if (currentAlteration != null)
                {
                    txtAlterationId.Value = currentAlteration.Id.ToString();
                    txtName.Text = currentAlteration.Name;
                    txtSolveDescription.Text = currentAlteration.SolveDescription;
                    txtDescription.Text = currentAlteration.Description;
                    dtpDateSolved.SelectedDate = currentAlteration.SolveDate;
                    dtpResolveUntil.SelectedDate = currentAlteration.ResolveUntil;
                    // The stored number's string form has to match one of the dropdown Id values
                    // filled by RefreshCombos.
                    ddlInfluence.SelectedValue = currentAlteration.Influence.ToString();
                    ddlPriority.SelectedValue = currentAlteration.Priority.ToString();
                    chkIsClosed.Checked = currentAlteration.IsClosed;
                    txtInformee.Text = currentAlteration.Informee;
                    dtpInformationDate.SelectedDate = currentAlteration.InformationDate;

                    // Shows the name of the last editor, or blank when that user is not found.
                    var user = userRepo.GetById(currentAlteration.UpdatedBy);

                    if (user != null)
                    {
                        txtUpdatedBy.Text = user.Name;
                    }

                    else
                    {
                        txtUpdatedBy.Text = string.Empty;
                    }

                    txtDateUpdated.Text = currentAlteration.DateUpdated.ToString();
                }
          
            
        }




        #endregion
        /// <summary>
        /// The role is the user's role in this project; without membership an admin keeps their own
        /// role and anyone else is given role id 4. Edit or New permission enables the buttons
        /// depending on whether alterationId is present, and the page check receives both view
        /// permissions as one comma-joined string.
        /// </summary>
        private void ManagePermissions()
        {
            long id = 0;
            // SingleOrDefault throws if more than one membership row exists for this user and
            // project.
            var userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id&&p.ProjectId==currentProject.Id).SingleOrDefault();
            var loadedProject = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> rolePermissions = new List<Permission>();
            if (userProject != null)
            {
                id = userProject.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin)
                {
                    id = LoggedUser.RoleId;
                }
                else
                {
                    id = 4;
                }
            }
            rolePermissions = new RolePermissionRepository().GetRolePermissions(id);
            if (!string.IsNullOrEmpty(Request.QueryString["alterationId"]))
            {
                btnNew.Enabled = GuiHelpers.UserHasPermissions(rolePermissions, PermissionConstants.ProjectAlterationEdit);
                btnSave.Enabled = GuiHelpers.UserHasPermissions(rolePermissions, PermissionConstants.ProjectAlterationEdit);
            }
            else
            {
                btnNew.Enabled = GuiHelpers.UserHasPermissions(rolePermissions, PermissionConstants.ProjectAlterationNew);
                btnSave.Enabled = GuiHelpers.UserHasPermissions(rolePermissions, PermissionConstants.ProjectAlterationNew);

            }
            
            CheckPagePermission(rolePermissions, PermissionConstants.ProjectAlterationView + "," + PermissionConstants.ProjectViewAll);
        }    
    }
}
