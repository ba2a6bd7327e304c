/*
 * Handles the create-and-edit form for one project activity. Page_Load works out the current
 * project from the session or from the activity named in the aid query value. It checks
 * membership, privacy and deactivation, fills the form on the first request, and then sets button
 * availability. BtnSaveClick reads the form back into an Activity entity and derives closed,
 * reopened, milestone and new flags. It then saves the entity, a project notice with per-user
 * unread rows and, when editing, an optional e-mail to chosen users, all in one TransactionScope.
 * Hidden fields carry the activity id and its earlier finished state from the rendered form into
 * the save postback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Repository;
using System.Transactions;
using Utilities.IO;
using Utilities.Net;
using Telerik.Web.UI;
using GUI.Controls;
using GUI.Helpers;
using Resources;
using ProjectManagement.Model.EntityDataModel;
using System.Net.Mail;
using GUI.Shared;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    /// <summary>
    /// Activity edit page.
    /// </summary>
    public partial class ActivityPage : BasePage
    {
        /// <summary>
        /// Repositories are created per page instance, so every request gets its own set.
        /// </summary>
        private ProjectRepository repopr = new ProjectRepository();
        private ActivityRepository repo = new ActivityRepository();
        private UserRepository userRepo = new UserRepository();
        private MailSettingsRepository repoMail = new MailSettingsRepository();
        /// <summary>
        /// Entity context queried directly only by ManagePermissions, apart from the repositories.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        /// <summary>
        /// Page_Load fills this field, while BtnSaveClick works on its own local variable of the
        /// same name.
        /// </summary>
        ProjectManagement.Model.EntityDataModel.Activity activity;
        /// <summary>
        /// ClosedAct, ReopenedAct, NewActivity and MilestoneAct are set during BtnSaveClick and
        /// passed to MessageHelper to shape the notice and e-mail text.
        /// </summary>
        private bool ClosedAct = false;
        private bool ReopenedAct = false;
        private bool NewActivity = false;
        private bool MilestoneAct = false;
        /// <summary>
        /// Read from hdnFieldState at the start of a save; it tells whether the activity counted as
        /// finished when the form was rendered.
        /// </summary>
        private bool IsFinishedPreviousState = false;
        private DateTime? SolvedPreviousState;
        /// <summary>
        /// Id of the signed-in user, used in the notice loops so the person saving gets no unread
        /// row.
        /// </summary>
        private long? logovaniUser = null;

        /// <summary>
        /// The project checks run before any form binding, and ManagePermissions runs last on every
        /// request, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            logovaniUser = LoggedUser.Id;
            Project SelectedProject = (Project)Session["CurrentProject"];
            if (SelectedProject != null)
            {
                addSubTask.Visible = true;
                // Links to a new sub-activity whose parent is the activity in the aId query value.
                // QueryString lookups ignore case, so aId and aid name the same value. Without it
                // the link ends with an empty parentTaskId.
                addSubTask.HRef = "/Pages/Activity.aspx?parentTaskId=" + Request.QueryString["aId"];
            }
            // Notified is added to the link stored in project notices, so arriving from a notice
            // points the back link at the notifications page.
            if (!String.IsNullOrEmpty(Request.QueryString["Notified"]))
            {

                Session["ActivityBackLink"] = null;
                Session["ActivityBackLink"] = "/Pages/Notifications.aspx";
            }
            if (SelectedProject != null)
            {
                // A non-member is turned away when the project is private, or when they are an
                // external user. A non-member internal user may still view a public project.
                bool proj = repopr.GetUserBelongsProjectById(LoggedUser.Id, SelectedProject.Id);
                if (!proj)
                {
                    if (currentProject.IsPrivate)
                    {
                        RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                    }
                    else if (LoggedUser.RoleId == (long)ERole.ExternalUser)
                    {
                        RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                    }
                }
            }
            // Unless the request came from the dashboard, having neither a project nor an aid
            // value is logged and sent to the error page.
            if (String.IsNullOrEmpty(Request.QueryString["fromDashboard"]))
            {
                if (currentProject == null  || currentProject.Id == 0)
                {
                    if (Request.QueryString["aid"] == null)
                    {

                        Logger.LogException(new Exception(ProjectManagementUI.error_project_pages_unavailable));
                        RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                    }
                }
            }

            // With no project selected, the project is taken from the requested activity.
            // Int64.Parse throws if aid is not a whole number.
            if ((currentProject == null || currentProject.Id == 0) && !String.IsNullOrEmpty(Request.QueryString["aid"]))
            {
                ProjectManagement.Model.EntityDataModel.Activity aidActivity = repo.GetById(Int64.Parse(Request.QueryString["aid"]));
                if (aidActivity != null && aidActivity.Project != null)
                {
                    currentProject = aidActivity.Project;
                }
            }
            // Final guard: the return stops the code below from using a null or unsaved project.
            if (currentProject == null || currentProject.Id == 0)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                return;
            }

            hdnProjectId.Value = currentProject.Id.ToString();

            // Form controls are bound only on the first request; postbacks keep what the user
            // typed through view state.
            if (!Page.IsPostBack)
            {
                RefreshCombos();
                // Creating a sub-activity: every active activity of the project is offered as a
                // parent, and the one from parentTaskId is preselected.
                if (!String.IsNullOrEmpty(Request.QueryString["parentTaskId"]))
                {
                    List<ProjectManagement.Model.EntityDataModel.Activity> activities = null;
                    activities= repo.GetAllActiveByProjectId(currentProject.Id);
                    rcbTasks.DataSource = activities;
                    rcbTasks.DataBind();
                }

                if (!String.IsNullOrEmpty(Request.QueryString["parentTaskId"]))
                {
                    RadComboBoxItem item = rcbTasks.FindItemByValue(Request.QueryString["parentTaskId"]);
                    if (item != null)
                    {
                        item.Selected = true;
                        rcbTasks.Text = item.Text;
                    }
                }

                if (!String.IsNullOrEmpty(Request.QueryString["aid"]))
                {
                    List<ProjectManagement.Model.EntityDataModel.Activity> activities = null;
                    // Editing: the parent list is bound with the overload that also takes the
                    // edited activity's id.
                    activities = repo.GetAllActiveByProjectId(currentProject.Id, Int64.Parse(Request.QueryString["aid"]));
                    rcbTasks.DataSource = activities;
                    rcbTasks.DataBind();

                    activity = repo.GetById(Int64.Parse(Request.QueryString["aid"]));
                    if (currentProject != null && activity != null&&activity.Project!=null)
                    {
                        // Same membership rule as above, applied to the activity's own project
                        // rather than the session project.
                        if (!repopr.GetUserBelongsProjectById(LoggedUser.Id, activity.Project.Id))
                        {
                            if (activity.Project.IsPrivate)
                            {
                                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                            }
                            else if (LoggedUser.RoleId == (long)ERole.ExternalUser)
                            {
                                RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                            }
                        }
                        // A deactivated project redirects with deac=1, and a deactivated activity
                        // redirects with deacproc=1. Only when neither is deactivated does the
                        // page switch to the activity's own project.
                        if (currentProject.DeactivationDate != null || activity.DeactivationDate != null || activity.Project.DeactivationDate != null)
                        {
                            if (currentProject.DeactivationDate != null || activity.Project.DeactivationDate != null)
                            {
                                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                            }
                            if (activity.DeactivationDate.HasValue)
                            {
                                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProccesDeactivated + "&deacproc=1");
                            }
                        }
                        else
                        {
                            // From here on the page works on the activity's project, even if the
                            // session held a different one.
                            currentProject = activity.Project;
                        }
                        if (activity.ParentId != null)
                        {
                            //get actual task 
                            RadComboBoxItem item = rcbTasks.FindItemByValue(activity.ParentId.Value.ToString());
                            if (item != null)
                            {
                                item.Selected = true;
                                rcbTasks.Text = item.Text;
                            }
                        }
                    }
                    // SetFormData does nothing for a null activity, so an unknown aid leaves the
                    // form as the designer markup set it.
                    SetFormData(activity);
                    // saved=true is added by the redirect at the end of a successful save.
                    if (!String.IsNullOrEmpty(Request.QueryString["saved"]) && Convert.ToBoolean(Request.QueryString["saved"]))
                    {
                        ShowPopup(ProjectManagementUI.Common_SaveSuccess, false);
                    }
                }
                else
                {
                    // New activity: blank defaults plus the default currency. SingleOrDefault
                    // throws if more than one active currency is marked as default.
                    ClearFormData();
                    //set default currency
                    Currency cur = new GenericRepository<Currency>(LoggedUser).GetAllActive().SingleOrDefault(c => c.IsDefault == true);

                    if (cur != null)
                    {
                        ddlCurrency.SelectedValue = cur.Id.ToString();
                    }
                }

                // Project members offered as e-mail recipients on save.
                chkUsers.DataSource = userRepo.GetAllActiveByProject(currentProject.Id);
                chkUsers.DataBind();

                // Session flag set by a successful save. It is cleared after the popup so a later
                // plain reload shows nothing.
                if (Session["ActivitySaved"] != null)
                {
                    ShowPopup(ProjectManagementUI.Common_SaveSuccess, false);
                    Session["ActivitySaved"] = null;
                }
            }

            // The panel bar is shown only when an existing activity is open.
            if (!string.IsNullOrEmpty(Request.QueryString["aid"]))
            {
                RadPanelBar1.Visible = true;
            }
            else
            {
                RadPanelBar1.Visible = false;
            }

            ManagePermissions();
        }

        /// <summary>
        /// Passing false and calling CompleteRequest ends the request without the thread abort that
        /// Response.Redirect(url) raises.
        /// </summary>
        protected void BtnNewClick(object source, EventArgs e)
        {
            Response.Redirect(getVirtualPath() + "/Pages/Activity.aspx?pid=" + currentProject.Id.ToString(), false);
            Context.ApplicationInstance.CompleteRequest();
        }

        private void RefreshCombos()
        {
            // Loads all currencies through GetAll, not only the active ones used when picking the
            // default.
            GenericRepository<Currency> currRepo = new GenericRepository<Currency>(LoggedUser);
            List<Currency> currency = currRepo.GetAll();
            GuiHelpers.SetTelerikComboData(ddlCurrency, currency, true, "Id", "Name", false, "");

            //use helper function to set the datasource
            GuiHelpers.SetPriorityComboBox(ddlPriority);
        }

        /// <summary>
        /// Resets the fields for a new activity. Date pickers, estimated hours, priority and parent
        /// are left as they are.
        /// </summary>
        private void ClearFormData()
        {
            txtName.Text = string.Empty;
            txtValue.Text = "0";
            txtProgres.Text = "0";
            txtWorkingHours.Text = 0 + "";
            txtDescription.Text = string.Empty;
            chkIsClosed.Checked = false;
            chkMilestone.Checked = false;
            txtDateUpdated.Text = string.Empty;
            txtUpdatedBy.Text = string.Empty;
        }

        /// <summary>
        /// Turns form values into an Activity, saves it with its notices in one transaction, and
        /// then redirects back to the page in edit mode.
        /// </summary>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            // parse the values from form data
            long id = long.Parse(hdnId.Value);
            // hdnId holds the id set by SetFormData; long.Parse throws if it is empty. When the
            // lookup returns null, a new entity is built below.
            ProjectManagement.Model.EntityDataModel.Activity activity = repo.GetById(id);
            // Convert.ToBoolean accepts "True" or "False" in any case and turns null into false.
            // Any other text throws.
            IsFinishedPreviousState =Convert.ToBoolean(hdnFieldState.Value);
            if (currentProject!=null&&currentProject.Id > 0)
            {
                // Validacija da start date aktivnosti ne može biti pre početka projekta  
                if (currentProject.StartDate > txtStartDate.SelectedDate)
                {
                    if (currentProject.StartDate != null)
                     {
                        ShowPopup(ProjectManagementUI.Error_ActivityStartDateLesserThanProjects + currentProject.StartDate.Value.ToShortDateString(), true);
                        return;
                    }
                    else
                    {
                        ShowPopup(ProjectManagementUI.Error_ProjectStartDateMissing, true);
                        return;
                    }
                }
            }
            else
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);      
            }

            // New entity: NewActivity drives the notice wording, and ReopenedAct is cleared
            // because a new activity cannot be reopened.
            if (activity == null)
            {
                activity = new ProjectManagement.Model.EntityDataModel.Activity();
                activity.DateUpdated = DateTime.Now;
                activity.UpdatedBy = LoggedUser.Id;
                NewActivity = true;
                ReopenedAct = false;
            }
            else
            {
                // Editing an existing activity requires the user to be on it or to hold the
                // matching permission.
                if (!BusinessLogicHelper.IsUserOnActivityOrHaveAPermission(activity, LoggedUser))
                {
                    ShowPopup(ProjectManagementUI.Error_PermissionForActivityEdit, true);
                    return;
                }
                NewActivity = false;
            }
        
            // set the updated info
            activity.DateUpdated = DateTime.Now;
            activity.UpdatedBy = LoggedUser.Id;
            activity.Name = txtName.Text;
            activity.ProjectId = currentProject.Id;
            activity.Description = txtDescription.Text;
            // Empty dates get defaults. For example, a save on day D with both pickers blank
            // stores start D and end D plus 30 days, both with the current time of day.
            activity.StartDate = txtStartDate.SelectedDate ?? DateTime.Now;
            activity.EndDate = txtEndDate.SelectedDate ?? DateTime.Now.AddDays(30);
            if (dtpDateSolved.SelectedDate != null)
            {
                activity.SolveDate = dtpDateSolved.SelectedDate.Value;
            }
            activity.Price = txtValue.Value.HasValue ? (decimal)txtValue.Value.Value : 0;
            activity.CurrencyId = long.Parse(ddlCurrency.SelectedValue);
            activity.WorkingFund = txtWorkingHours.Value.HasValue ? (decimal)txtWorkingHours.Value.Value : 0;
            activity.IsMilestone = chkMilestone.Checked;
            MilestoneAct = chkMilestone.Checked;
            // A milestone has no span, so its start is forced to its end date and written back to
            // the picker.
            if (chkMilestone.Checked)
            {
                txtStartDate.SelectedDate = activity.EndDate;
                activity.StartDate = txtStartDate.SelectedDate.Value;
            }

            if (txtProgres.Value.HasValue)
            {
                activity.Progress = System.Convert.ToInt32(txtProgres.Value.Value);
            }
            else
            {
                activity.Progress = null;
            }
            // Closing rules: a ticked box uses the chosen solve date or now. An unticked box with
            // a solve date still closes the activity. Neither one clears the solve date. For
            // example, box unticked and a date picked gives IsClosed true, so ClosedAct becomes
            // true.
            activity.IsClosed = chkIsClosed.Checked;
            if (chkIsClosed.Checked)
            {
                if (dtpDateSolved.SelectedDate == null)
                {
                    activity.SolveDate = DateTime.Now;
                }
                else
                {
                    activity.SolveDate = dtpDateSolved.SelectedDate;
                }
            }
            else
            {
                if (dtpDateSolved.SelectedDate != null)
                {
                    activity.SolveDate = dtpDateSolved.SelectedDate;
                    activity.IsClosed = true;
                }
                else
                {
                    activity.SolveDate = null;
                }
            }
            if(activity.SolveDate!=null && activity.IsClosed==true)
            {
                ClosedAct = true;
            }
            else
            {
                ClosedAct = false;
            }
            // Reopened means the activity was finished when the form was rendered and now has
            // neither the box ticked nor a solve date. Otherwise ReopenedAct keeps its false
            // default.
            if (IsFinishedPreviousState)
            {
                if (chkIsClosed.Checked == false && dtpDateSolved.SelectedDate == null)
                {
                    ReopenedAct = true;
                }
                else
                {
                    ReopenedAct = false;
                }
            }
            // Only a non-empty selection sets ParentId, so an empty combo leaves the stored parent
            // as it was.
            if (!string.IsNullOrEmpty(rcbTasks.SelectedValue))
            {
                activity.ParentId = Convert.ToInt64(rcbTasks.SelectedValue);
            }
            if (!String.IsNullOrEmpty(ddlPriority.SelectedValue))
            {
                activity.PriorityId = Convert.ToInt64(ddlPriority.SelectedValue);
            }
            else
            {
                activity.PriorityId = null;
            }
            // A closed activity always stores 100 progress, whatever was typed.
            if (activity.IsClosed == true)
            {
                activity.Progress = 100;
            }
            if (txtEstHours.Value.HasValue)
            {
                // Convert.ToInt32 rounds to the nearest whole hour, with halves going to the even
                // number: 2.5 becomes 2 and 3.5 becomes 4.
                activity.EstimatedTimeHours = System.Convert.ToInt32(txtEstHours.Value.Value);
            }
            else
            {
                activity.EstimatedTimeHours = null;
            }
            // if the activity has no ordinal number yet, then store it with the next availiable one.
            if (activity.OrdinalNumber == null)
            {
                if (activity.ParentId == null)
                {
                    long sameLevelActivities = repo.GetNumberOfActivitiesOfTheSameLevel(activity.ProjectId, true);
                    activity.OrdinalNumber = Convert.ToInt32(sameLevelActivities + 1);
                }
                else
                {
                    activity.OrdinalNumber = repo.GetNextOrdinalNumber((long)activity.ParentId);
                }
            }


            // save the entity through a transaction
            bool saved = false;
            // The activity, the project notice, its per-user read rows and the e-mail step all run
            // inside one scope. If anything throws before Complete, the scope is never completed
            // and the database writes roll back. In that case saved is reset to false, so the
            // redirect below does not run.
            using (TransactionScope transaction = new TransactionScope())
            {
                // The catch below logs the error, shows the save-error popup, and leaves saved
                // false so no redirect happens.
                try
                {
                    saved = new GenericRepository<ProjectManagement.Model.EntityDataModel.Activity>(LoggedUser).Save(activity);                  
                    // id above zero means an existing activity was edited. Only this branch gives
                    // the notice a URL and may send e-mail.
                    if (id > 0)
                    {
                        //Add Message to all users except session user
                        List<ProjectManagement.Model.EntityDataModel.User> users = userRepo.GetAllActiveByProjectId(activity.ProjectId);
                        Message message = new Message();
                        message.ProjectId = activity.ProjectId;
                        message.Type = 1;
                        message.Title = currentProject.Name + " - " + activity.Name;
                        // The link carries Notified=true so Page_Load can point the back link at
                        // the notifications page.
                        message.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/Activity.aspx?aid=" + activity.Id + "&Notified=true";
                        message.Comment = txtComment.Text;
                        message.MessagePriority = 2;
                        message.Body = MessageHelper.GetActivityDetailedBody(LoggedUser.Name, message.Url, activity.Name, txtComment.Text, ClosedAct, NewActivity,MilestoneAct,ReopenedAct);

                        // The notice is saved before the loop because each MessageUser row refers
                        // to message.Id.
                        new GenericRepository<Message>(LoggedUser).Save(message);

                        foreach (ProjectManagement.Model.EntityDataModel.User user in users)
                        {
                            // Every other active project user gets one unread row; the user who
                            // saved gets none.
                            if (user.Id != logovaniUser)
                            {
                                new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser() { IsRead = false, MessageId = message.Id, UserId = user.Id });
                            }
                        }
                        // The test is on listed users, not checked ones, so the e-mail list may be
                        // empty.
                        if (chkUsers.Items != null && chkUsers.Items.Count > 0)
                        {
                            Message message2 = new Message();
                            message2.ProjectId = activity.ProjectId;
                            message2.Type = 1;
                            message2.Title = currentProject.Name + " - " + activity.Name;
                            message2.Comment = txtComment.Text;
                            message2.MessagePriority = 2;
                            // The e-mail body reuses the first notice's URL; message2 itself is
                            // only used to build text and is never saved.
                            message2.Body = MessageHelper.GetActivityDetailedBodyMessage(LoggedUser.Name, message.Url, activity.Name, txtComment.Text, ClosedAct, NewActivity,MilestoneAct,ReopenedAct);
                            string body = message2.Body;
                            string subject = message2.Title;
                            List<string> emails = new List<string>();
                            foreach (DataListItem item in chkUsers.Items)
                            {
                                CheckBox chk = item.FindControl("checkBoxUser") as CheckBox;
                                if (chk.Checked && chk != null)
                                {
                                    // Each row's hidden field holds the user id; int.Parse throws
                                    // on a non-numeric value, and that throw is caught by the
                                    // outer catch.
                                    int userid = int.Parse((chk.FindControl("hdnuserid") as HiddenField).Value);


                                    ProjectManagement.Model.EntityDataModel.User rs = userRepo.GetById(userid);
                                    if (rs != null)
                                    {
                                        emails.Add(rs.Email);
                                    }
                                }
                            }
                            // Mail errors, including a missing active mail setting, are only
                            // logged here. They do not reach the outer catch, so the save still
                            // commits.
                            try
                            {
                                Mailsetting MailSettings = repoMail.GetActive();
                                MailSettingsclass mailobj = new MailSettingsclass();
                                mailobj.Host = MailSettings.mailServer;
                                mailobj.Port = Convert.ToInt32(MailSettings.mailPort);
                                mailobj.DisplayName = MailSettings.DisplayName;
                                mailobj.Mail = MailSettings.mailFrom;
                                mailobj.Username = MailSettings.mailUsername;
                                mailobj.Password = MailSettings.mailPassword;
                                MailRequest mailobjrequest = new MailRequest();
                                // The web-service path takes one comma-separated recipient string,
                                // while the SMTP path takes the list.
                                mailobjrequest.ToEmail = string.Join(",", emails);
                                mailobjrequest.Subject = subject;
                                mailobjrequest.Body = body;
                                // Mail is sent only when the active settings are marked validated;
                                // useWebService picks which sender is used.
                                if (MailSettings.IsMailValidated == true)
                                {
                                    if (MailSettings.useWebService == true)
                                    {
                                        MailService.SendEmail(mailobjrequest, mailobj);
                                    }
                                    else
                                    {
                                        EMail.Send(emails, subject, body, mailobj);
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                Logger.LogException(ex);
                                
                            }
                        }
                    }
                    else
                    {
                        //Add Message to all users except session user
                        List<ProjectManagement.Model.EntityDataModel.User> users = userRepo.GetAllActiveByProjectId(activity.ProjectId);
                        // New activity: the same notice and unread rows are written, but no URL is
                        // set and no e-mail is sent.
                        Message message = new Message();
                        message.ProjectId = activity.ProjectId;
                        message.Type = 1;
                        message.Title = currentProject.Name + " - " + activity.Name;
                        message.Comment = txtComment.Text;
                        message.MessagePriority = 2;
                        message.Body = MessageHelper.GetActivityDetailedBody(LoggedUser.Name, message.Url, activity.Name, txtComment.Text, ClosedAct, NewActivity,MilestoneAct,ReopenedAct);

                        new GenericRepository<Message>(LoggedUser).Save(message);

                        foreach (ProjectManagement.Model.EntityDataModel.User user in users)
                        {
                            if (user.Id != logovaniUser)
                            {
                                new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser() { IsRead = false, MessageId = message.Id, UserId = user.Id });
                            }
                        }
                    }
                    
                    // Complete must be the last step in the try; without it, disposing the scope
                    // rolls back every write above.
                    transaction.Complete();
                }
                catch(Exception ex)
                {
                    transaction.Dispose();
                    saved = false;
                    Logger.LogException(ex);
                    ShowPopup(ProjectManagementUI.Common_SaveError, true);
                }
            }
            // Finalize
            if (saved)
            {
                // Redirecting after the save means a browser refresh reloads the page instead of
                // posting the form again. The same popup is also triggered by the saved query
                // value.
                Session["ActivitySaved"] = true;
                Response.Redirect(Request.Url.LocalPath + "?aid=" + activity.Id + "&saved=true", false);
                Context.ApplicationInstance.CompleteRequest();
            }
        }

        /// <summary>
        /// Copies a loaded activity into the controls, and sets hdnId so the next save updates this
        /// record.
        /// </summary>
        private void SetFormData(ProjectManagement.Model.EntityDataModel.Activity entity)
        {
            if (entity != null)
            {
                txtDescription.Text = entity.Description;
                txtName.Text = entity.Name;
                hdnId.Value = entity.Id.ToString();
                txtStartDate.SelectedDate = entity.StartDate;
                txtEndDate.SelectedDate = entity.EndDate;
                if (entity.SolveDate != null)
                {
                    // With no stored solve date the picker is not cleared and keeps whatever value
                    // it already had.
                    dtpDateSolved.SelectedDate = entity.SolveDate.Value;
                }
                txtValue.Value = (double?)(entity.Price);
                txtWorkingHours.Value = entity.WorkingFund.HasValue ? (double?)entity.WorkingFund.Value : null;
                ddlCurrency.SelectedValue = entity.CurrencyId.ToString();
                // An empty value leaves the priority combo with no selection.
                ddlPriority.SelectedValue = entity.PriorityId.HasValue ? entity.PriorityId.Value.ToString() : "";
                txtProgres.Text = entity.Progress.HasValue ? entity.Progress.Value.ToString() : "0";
                txtEstHours.Text = entity.EstimatedTimeHours.HasValue ? entity.EstimatedTimeHours.Value.ToString() : "";
                if (entity.ParentActivity != null)
                {
                    long parent = entity.ParentActivity.Id;
                }
                chkIsClosed.Checked = entity.IsClosed;
                chkMilestone.Checked = entity.IsMilestone;
                txtDateUpdated.Text = entity.DateUpdated.ToString();
                // The name shown comes from the user id in UpdatedBy; an unknown id shows blank.
                ProjectManagement.Model.EntityDataModel.User updatedBy = userRepo.GetById(entity.UpdatedBy);

                if (updatedBy != null)
                {
                    txtUpdatedBy.Text = updatedBy.Name;
                }
                else
                {
                    txtUpdatedBy.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Works out the user's role for the current project, then enables buttons and checks page
        /// access from that role's permissions.
        /// </summary>
        private void ManagePermissions()
        {
            long roleForProject = 0;

            //Get users role for the project they are working on and then the role should have right permissions
            UserProject userProj = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            Project proj = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

            List<ProjectManagement.Model.EntityDataModel.Permission> permissions = new List<ProjectManagement.Model.EntityDataModel.Permission>();

            // Role order: the project membership role first, then the global Admin role, and
            // otherwise the plain User role.
            if (userProj != null)
            {
                roleForProject = userProj.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin) //System admin
            {
                roleForProject = LoggedUser.RoleId;
            }
            else //something terrible is going on!
            {
                roleForProject = (long)ERole.User; //not allow user to any type of edit on project or activity
            }
            permissions = new RolePermissionRepository().GetRolePermissions(roleForProject);

            // With no aId both buttons need ActivityNew. With aId the later assignments replace
            // this, and both need ActivityEdit.
            btnSave.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityNew);
            if (!string.IsNullOrEmpty(Request.QueryString["aId"]))
            {
                btnSave.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityEdit);
            }
            btnNew.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityNew);
            if (!string.IsNullOrEmpty(Request.QueryString["aId"]))
            {
                btnNew.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityEdit);
            }

            // The four permission names are passed as one comma-separated string.
            CheckPagePermission(permissions, PermissionConstants.ActivityView + "," + PermissionConstants.ProjectViewAll + "," + PermissionConstants.ActivityEdit + "," + PermissionConstants.ActivityDelete);
        }

        /// <summary>
        /// The start picker ends up disabled whenever a start date is set, and enabled when it is
        /// empty. For example, start set and end empty disables it, and start empty with end set
        /// enables it. The checkbox state gives the same result either way.
        /// </summary>
        protected void chkMilestone_CheckedChanged(object sender, EventArgs e)
        {

            if (chkMilestone.Checked)
            {                
                if ((txtStartDate.SelectedDate != null && txtEndDate.SelectedDate != null)|| (txtStartDate.SelectedDate != null && txtEndDate.SelectedDate == null))
                {
                    txtStartDate.Enabled = false;
                }
                else if ((txtStartDate.SelectedDate == null && txtEndDate.SelectedDate != null)|| (txtStartDate.SelectedDate != null && txtEndDate.SelectedDate == null) || (txtStartDate.SelectedDate == null && txtEndDate.SelectedDate == null))
                {
                    txtStartDate.Enabled = true;
                }
            }
            else if ((txtStartDate.SelectedDate != null && txtEndDate.SelectedDate != null)|| (txtStartDate.SelectedDate != null && txtEndDate.SelectedDate == null))
            {
                txtStartDate.Enabled = false;
            }
            else if ((txtStartDate.SelectedDate == null && txtEndDate.SelectedDate != null)|| (txtStartDate.SelectedDate != null && txtEndDate.SelectedDate == null) || (txtStartDate.SelectedDate == null && txtEndDate.SelectedDate == null))
            {
                txtStartDate.Enabled = true;
            }
        }

        /// <summary>
        /// A relative URL is used, and the single-argument Redirect ends the response at once,
        /// unlike the other redirects on this page.
        /// </summary>
        protected void BtnCancelClick(System.Object sender, EventArgs e)
        {
            Response.Redirect("ActivityList.aspx");
        }
    }
}
