/*
 * Shows, edits and saves one milestone of a project, and on save notifies the project users the
 * editor ticks. Page_Load checks that the user may see the project. On first load it reads the
 * project from the pId query value and, when mId is given, finds that milestone among the
 * project's milestones and fills the form through SetFormData; it also binds the project's active
 * users as checkboxes. BtnSaveClick validates the start date, loads or creates the milestone, and
 * in one transaction saves it together with a notification message and one recipient row per
 * ticked user, then tries to send an email. A successful save sets a session flag and redirects
 * back here, where the next first load shows the success popup. ManagePermissions runs on every
 * request to enable the buttons and check view rights for the user's role in the project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using GUI.Shared;
using Utilities.Net;
using System.Web.UI;
using Utilities.IO;
using System.Web.UI.WebControls.WebParts;
using System.Transactions;
using GUI.Helpers;
using System.Data;
using System.Web.Security;
using ProjectManagement.Reports;
using System.Web;
using ProjectManagement.Model.Constants;


namespace GUI.Pages
{
    public partial class MilestonePage : BasePage
    {
        /// <summary>
        /// Per-page repositories: repo reloads an existing milestone on save, userRepo fills the
        /// user list and resolves recipients' emails, and repoMail supplies the active mail
        /// settings.
        /// </summary>
        MilestoneRepository repo = new MilestoneRepository();
        UserRepository userRepo = new UserRepository();
        MailSettingsRepository repoMail = new MailSettingsRepository();

        /// <summary>
        /// Entity context used only by ManagePermissions to find the user's membership row for the
        /// project.
        /// </summary>
        ProjectManagementEntities entities = new ProjectManagementEntities();

        #region PAGE EVENTS

        /// <summary>
        /// Page on load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, using currentProject as it stands when
            // Page_Load starts. A non-member is sent to the error page if the project is private,
            // or if their global role is external user.
            if (currentProject.Id > 0)
            {
                bool projecttop = new ProjectRepository().GetUserBelongsProjectById(this.LoggedUser.Id, currentProject.Id);

                if (projecttop == false && currentProject.IsPrivate) //This project is not visible
                {
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (projecttop == false && this.LoggedUser.RoleId == (long)ERole.ExternalUser)
                { this.RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission); }
            }
            // Form data and the user list are bound only on first load; on postbacks the controls
            // keep their posted values.
            if (!Page.IsPostBack)
            {
                //Get the project if there is one set
                if (!string.IsNullOrEmpty(Request.QueryString["pId"]))
                {
                    // long.Parse throws on a non-numeric pId. hdnProjectId keeps the id in the
                    // rendered page.
                    currentProject = new ProjectRepository().GetById(long.Parse(Request.QueryString["pId"]));
                    this.hdnProjectId.Value = currentProject.Id.ToString();

                    if (!string.IsNullOrEmpty(Request.QueryString["mId"]))
                    {
                        //Get the item from the current items
                        var milestones = currentProject.Milestones.ToList();
                        // The lookup is limited to this project's Milestones, so an mId from
                        // another project leaves currentMilestone null and SetFormData fills
                        // nothing.
                        currentMilestone = milestones.FirstOrDefault(t => t.Id == GuiHelpers.ParseToLong(Request.QueryString["mId"]));
                        this.SetFormData();
                    }
                    else
                    {
                        //Clear from data
                        currentMilestone = null;
                    }
                
                }
                else
                {
                    currentProject = null;
                    this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                }


                // BtnSaveClick reads the checkBoxUser and hdnuserid controls inside each bound
                // item to pick the recipients.
                chkUsers.DataSource = userRepo.GetAllActiveByProject(currentProject.Id);
                chkUsers.DataBind();

                // BtnSaveClick sets this flag just before its redirect. The popup is shown once
                // and the flag is cleared, so reloading the page does not repeat it.
                if (Session["MilestoneSaved"] != null)
                {
                    this.ShowPopupAc(Resources.ProjectManagementUI.Common_SaveSuccess, false);
                    Session["MilestoneSaved"] = null;
                }
            }
            // RadPanelBar1 is visible only for a milestone that already has an id, so it stays
            // hidden while a new milestone is being entered.
            if (currentMilestone != null && currentMilestone.Id > 0)
            {
                this.RadPanelBar1.Visible = true;
            }
            else
            {
                this.RadPanelBar1.Visible = false;
            }
            // Runs last, so the permission checks use the project resolved above.
            ManagePermissions();
        }
        
        /// <summary>
        /// Event for saving 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            // hdnId holds the id written by SetFormData. When it yields no positive id, a new
            // milestone is created further down.
            long? id = GuiHelpers.ParseToLong(this.hdnId.Value);
            ProjectManagement.Model.EntityDataModel.Milestone item;
                
            if (currentProject != null && currentProject.Id > 0)
            {
                // Nullable comparison: if no start date is picked, SelectedDate is null, the
                // comparison is false and this check passes. Example: a project starting 1 March
                // and a milestone starting 15 February shows the error with the project's start
                // date appended.
                if ((currentProject.StartDate != null) && (currentProject.StartDate > txtStartDate.SelectedDate))//Milestone cannot start before project does
                {
                    if (currentProject.StartDate != null)
                    {
                        ShowPopup(Resources.ProjectManagementUI.Error_MilestoneStartDateLesserThanProjects + currentProject.StartDate.Value.ToShortDateString(), true);
                        return;
                    }
                    else
                    {
                        ShowPopup(Resources.ProjectManagementUI.Error_ProjectStartDateMissing, true);
                        return;
                    }

                }
            }
            else
            {
                this.RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
            }

            //Check if we are updating existing item or creating a new one
            if (id > 0 && id.HasValue)
            {
                item = repo.GetById(id.Value);

                if (item == null || item.ProjectId != currentProject.Id)
                {
                    ShowPopup(Resources.ProjectManagementUI.Error_NotAuthorizedForThisChange, true);
                    return;
                }

                if (!BusinessLogicHelper.IsUserOnMilestoneOrHaveAPermission(item, LoggedUser))
                {
                    ShowPopup(Resources.ProjectManagementUI.Error_NotAuthorizedForThisChange, true);
                    return;
                }
            }
            else
            {
                item = new ProjectManagement.Model.EntityDataModel.Milestone();
            }

            //Update the data
            item.ProjectId = currentProject.Id;
            item.Description = txtDescription.Text;
            item.Name = txtName.Text;
            // SelectedDate.Value throws when no start date is picked, while EndDate may stay null.
            item.StartDate = txtStartDate.SelectedDate.Value;
            item.EndDate = this.txtEndDate.SelectedDate;
            item.IsClosed = this.chkIsClosed.Checked;

            // Only the first autocomplete entry is used. With no entry, ActivityId is left as
            // loaded, or as its default for a new milestone.
            if (this.radActivityAutocomplete.Entries.Count > 0)
            {
                item.ActivityId = GuiHelpers.ParseToLong(this.radActivityAutocomplete.Entries[0].Value);
            }
            bool isSuccess = false;
            // The milestone, the message and the recipient rows share one TransactionScope. If
            // scope.Complete() is not reached, they are rolled back when the scope is disposed.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    isSuccess = new GenericRepository<ProjectManagement.Model.EntityDataModel.Milestone>(LoggedUser).Save(item);
                    // A message is created whenever the list has any users, even if none is
                    // ticked. item.Id is read after Save to build the link back to this milestone.
                    if ((this.chkUsers.Items != null) && (this.chkUsers.Items.Count > 0))
                    {
                        var message = new Message();

                        message.ProjectId = item.ProjectId;
                        message.Url = getVirtualPath() + "/Pages/Milestone.aspx?pid=" + item.ProjectId.ToString() + "&mId=" + item.Id.ToString();
                        message.Type = (int)EnumHelper.MessageGlobalType.Notification;
                        message.Title = currentProject.Name + " - " + item.Name;
                        message.Comment = txtComment.Text;
                        message.MessagePriority = ((int)EnumHelper.MessagePriority.Normal);
                        message.Body = MessageHelper.GetMilestoneDetailedBody(item, txtComment.Text);

                        new GenericRepository<Message>(LoggedUser).Save(message);
                        string mailBody = message.Body;
                        string mailSubject = message.Title;
                        List<string> to = new List<string>();
                        string ToMail = "";


                        // Each ticked user gets an unread MessageUser row tied to message.Id. If
                        // the user is found, the email goes both into the list used by EMail.Send
                        // and into the comma-joined string used by the web service.
                        foreach (DataListItem dataItem in this.chkUsers.Items)
                        {
                            CheckBox checkBoxUser = dataItem.FindControl("checkBoxUser") as CheckBox;
                            if (checkBoxUser != null && checkBoxUser.Checked)
                            {
                                var userId = int.Parse((dataItem.FindControl("hdnuserid") as HiddenField).Value);

                                var messageUser = new MessageUser();
                                messageUser.IsRead = false;
                                messageUser.MessageId = message.Id;
                                messageUser.UserId = userId;

                                new GenericRepository<MessageUser>(LoggedUser).Save(messageUser);

                                var user = userRepo.GetById(userId);

                                if (user != null)
                                {
                                    to.Add(user.Email);
                                    // With two users this builds "first,second,"; the TrimEnd
                                    // below removes the trailing comma.
                                    ToMail += user.Email + ",";
                                }

                            }
                        }

                        // Send mail if validated

                        try
                        {


                            // Mail errors, such as missing settings or a bad port in
                            // Convert.ToInt32, are caught and logged by the inner catch. That way
                            // they do not prevent scope.Complete() and roll back the saved data.
                            Mailsetting mailsetting = repoMail.GetActive();

                            MailSettingsclass mail = new MailSettingsclass()
                            {
                                Host = mailsetting.mailServer,
                                Port = Convert.ToInt32(mailsetting.mailPort),
                                DisplayName = mailsetting.DisplayName,
                                Mail = mailsetting.mailFrom,
                                Username = mailsetting.mailUsername,
                                Password = mailsetting.mailPassword,
                                SSL = mailsetting.protocol

                            };


                            MailRequest mmail;
                            mmail = new MailRequest()
                            {
                                ToEmail = ToMail.TrimEnd(','),
                                Subject = mailSubject,
                                Body = mailBody

                            };


                            // Mail goes out only when the active settings are marked validated.
                            // useWebService chooses between direct sending with EMail.Send and the
                            // MailService call.
                            if (mailsetting.IsMailValidated == true)
                            {
                                if (mailsetting.useWebService == false)
                                {
                                    EMail.Send(to, mailSubject, mailBody, mail);
                                }
                                else
                                {
                                    MailService.SendEmail(mmail, mail);
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                            Logger.LogException(ex);

                        }
                    }
                    // Reached only if every save above succeeded. An exception skips it and the
                    // transaction is not committed.
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    // Clearing isSuccess stops the redirect, so the error popup stays on the
                    // current page.
                    isSuccess = false;
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                    scope.Dispose();
                    Logger.LogException(ex);
                }
            }
            // isSuccess holds the result of the milestone Save. Redirecting with the saved item's
            // mId reloads the form from the database. Passing false with CompleteRequest ends the
            // request without aborting the thread.
            if (isSuccess)
            {
                Session["MilestoneSaved"] = true;

                this.Response.Redirect(string.Format(getVirtualPath() + "/Pages/Milestone.aspx?pId={0}&mId={1}", currentProject.Id, item.Id), false);
                Context.ApplicationInstance.CompleteRequest();
            }
        }

        /// <summary>
        /// Event for creating new item
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void BtnNewClick(object source, EventArgs e)
        {            
            // The redirect carries no mId, so Page_Load clears currentMilestone and renders an
            // empty form.
            currentMilestone = null;

            this.Response.Redirect(string.Format(getVirtualPath() + "/Pages/Milestone.aspx?pId={0}", currentProject.Id), false);
            Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Clear the data from the form
        /// </summary>
        private void ClearFormData()
        {
            // Resets text, id and dates only; the closed flag, the activity entry and the comment
            // are left as they are.
            this.txtDescription.Text = string.Empty;            
            this.txtName.Text = string.Empty;            
            this.hdnId.Value = string.Empty;
            this.txtStartDate.SelectedDate = null;
            this.txtEndDate.SelectedDate = null;            
        }

        /// <summary>
        /// Set the data to the form
        /// </summary>
        private void SetFormData()
        {
            // hdnId carries the milestone id into BtnSaveClick on the postback. The activity entry
            // is added only when the milestone has an activity with a positive id.
            if (currentMilestone != null)
            {
                this.hdnId.Value = currentMilestone.Id.ToString();                
                this.txtName.Text = currentMilestone.Name;                
                this.txtDescription.Text = currentMilestone.Description;
                this.txtStartDate.SelectedDate = currentMilestone.StartDate;
                this.txtEndDate.SelectedDate = currentMilestone.EndDate;
                this.chkIsClosed.Checked = currentMilestone.IsClosed;

                if (currentMilestone.Activity != null && currentMilestone.Activity.Id > 0)
                {
                    this.radActivityAutocomplete.Entries.Add(new AutoCompleteBoxEntry(currentMilestone.Activity.Name, currentMilestone.Activity.Id.ToString()));
                }
            }
        }
        /// <summary>
        /// The role is chosen in this order: the user's role in this project, else the global admin
        /// role, else the plain user role. Its permissions then decide the state of btnNew and
        /// btnSave, and CheckPagePermission guards viewing. Each check gets a comma-joined pair of
        /// permission constants.
        /// </summary>
        private void ManagePermissions()
        {

            long RoleId = 0;
            // SingleOrDefault returns null when there is no membership row and throws if more than
            // one row matches.
            UserProject userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            Project project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> permissions = new List<Permission>();
            if (userProject != null)
            {
                RoleId = userProject.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                RoleId = LoggedUser.RoleId;
            }
            else
            {
                RoleId = (long)ERole.User;
            }
            permissions = new RolePermissionRepository().GetRolePermissions(RoleId);

            GuiHelpers.SetControlState(btnNew, permissions, PermissionConstants.MilestoneNew + "," + PermissionConstants.ProjectEditAll);
            GuiHelpers.SetControlState(btnSave, permissions, PermissionConstants.MilestoneEdit + "," + PermissionConstants.ProjectEditAll);
            
            CheckPagePermission(permissions, PermissionConstants.MilestoneView + "," + PermissionConstants.ProjectViewAll);

        }
        #endregion

    }
}
