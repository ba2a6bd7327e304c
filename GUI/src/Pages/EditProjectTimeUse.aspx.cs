/*
 * Shows and saves one time-use record of the current project. Page_Load turns away non-members of
 * a private project and external users outside the project. On the first request it fills the user
 * combo and, when the timeUseId query value matches one of the project's time uses, loads that
 * record through SetFormData. BtnSaveClick checks the picked date against the project start date,
 * creates or updates the record from the form, then saves a notification message and one unread
 * MessageUser row per active project manager before redirecting to the list. ManagePermissions
 * sets the buttons from the caller's project role at the end of Page_Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using GUI.Helpers;
using GUI.Shared;
using Utilities.Net;
using Telerik.Web.UI;
using System.Web.UI.HtmlControls;
using ProjectManagement.Reports;
using Telerik.Reporting;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Resources;
using Utilities.IO;
using GUI.Controls;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class ProjectTimeUse : BasePage
    {
        /// <summary>
        /// Context used only by the membership and project queries in ManagePermissions.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Shared by SetFormData, for the updated-by name, and BtnSaveClick, for the
        /// project-manager list.
        /// </summary>
        private UserRepository userRepo = new UserRepository();

        private TimeUseRepository timeuseRepo = new TimeUseRepository();

        // Current TimeUse
        private TimeUse currentTimeUse;

        /// <summary>
        /// Set on each save in BtnSaveClick, always to opposite values; NewTimeUse true picks the
        /// TimeUse_Aded text for the notification body.
        /// </summary>
        private Boolean NewTimeUse;
        private Boolean UpdatedTimeUse;

        protected void Page_Load(object sender, EventArgs e)
        {
            // On the first request the session copy decides which project is reloaded;
            // currentProject itself comes from the base page.
            Project sessionProject = (Project)Session["CurrentProject"];
            // These access checks run on every request, postbacks included, before any form work.
            if (currentProject.Id > 0)
            {
                bool userBelongs = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                // A member passes both checks; a non-member is stopped if the project is private,
                // or otherwise if they are an external user.
                if (!userBelongs && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!userBelongs && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                }
            }
            if (!Page.IsPostBack)
            {
                // Refresh Combos
                RefreshCombos();
                // An Id of 0 or less sends the user back to the project page and ends Page_Load.
                if (sessionProject.Id > 0)
                {
                    // Reloading replaces the base-page project so that its TimeUses reflect what
                    // is stored.
                    currentProject = new ProjectRepository().GetById(sessionProject.Id);
                    if (!string.IsNullOrEmpty(Request.QueryString["timeUseId"]))
                    {
                        // With no matching Id, currentTimeUse stays null and SetFormData only
                        // refills the combo, leaving an empty form.
                        currentTimeUse = (currentProject.TimeUses.ToList().Where(t => t.Id == GuiHelpers.ParseToLong(Request.QueryString["timeUseId"])).FirstOrDefault());
                        SetFormData();
                    }
                }
                else
                {
                    currentProject = null;
                    // Redirect without ending the thread, then CompleteRequest; the return is
                    // needed because currentProject is now null and the hidden field and
                    // permission steps below would dereference it.
                    Response.Redirect("/Pages/Project.aspx", false);
                    Context.ApplicationInstance.CompleteRequest();
                    return;
                }
            }
            // Runs on postbacks too, so the client always has the project Id.
            hdnProjectId.Value = currentProject.Id.ToString();
            ManagePermissions();
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            // Update or New TimeUse
            long? timeUseId = GuiHelpers.ParseToLong(txtTimeUseId.Value);
            // The hidden txtTimeUseId, filled by SetFormData, decides update versus insert; a null
            // parse result compares false against 0, so an empty field means a new record.
            TimeUse timeUse;

            if (currentProject != null && currentProject.Id > 0)
            {
                // A start date later than the picked date blocks the save: a start date one day
                // after the chosen date shows the popup with that start date and returns before
                // anything is written.
                if ((currentProject.StartDate != null && currentProject.StartDate > dtpTimeUseDate.SelectedDate))
                {
                    if (currentProject.StartDate != null) ShowPopup(ProjectManagementUI.Error_TimeUSeDateProjectDateViolation + " " + currentProject.StartDate.Value.ToShortDateString(), true);
                    else ShowPopup(ProjectManagementUI.Error_ProjectStartDateMissing, true);
                    return;
                }
            }
            else
                {
                    // Reached when there is no project or its Id is 0 or less.
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
                }
            if (timeUseId > 0)
            {
                // The record is reloaded by the query-string Id and must belong to the current
                // project, otherwise the user goes to the error page.
                timeUse = timeuseRepo.GetById(Convert.ToInt64(GuiHelpers.ParseToLong(Request.QueryString["timeUseId"])));
                if (timeUse == null || timeUse.ProjectId != currentProject.Id)
                {
                    RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                    return;
                }

                NewTimeUse = false;
                UpdatedTimeUse = true;

            }
            else
            {
                timeUse = new TimeUse();

                NewTimeUse = true;
                UpdatedTimeUse = false;
            }

            timeUse.ProjectId = currentProject.Id;
            // Only the first autocomplete entry sets the activity, and UpdatedBy and DateUpdated
            // are stamped only when an activity was picked.
            if (radActivityAutocomplete.Entries != null && radActivityAutocomplete.Entries.Count > 0)
            {
                timeUse.ActivityId = GuiHelpers.ParseToLong(radActivityAutocomplete.Entries[0].Value).Value;
                timeUse.UpdatedBy = LoggedUser.Id;
                timeUse.DateUpdated = DateTime.Now;
            }
            else
                timeUse.ActivityId = null;
            
            // RadNumericTextBox.Value is a nullable double, so these explicit casts need a value,
            // and each box has a required-field validator; the int casts drop fractions, so 1.7
            // hours stores 1.
            timeUse.Amount = (decimal)txtAmount.Value;
            timeUse.Hours = (int) txtHours.Value;
            timeUse.Minutes = (int) txtMinutes.Value;
            timeUse.Payable = chkPayable.Checked;
            // No date picked gives DateTime.MinValue.
            timeUse.TimeUseDate = dtpTimeUseDate.SelectedDate.GetValueOrDefault();
            // An unparseable selection stores user Id 0.
            timeUse.UserId = GuiHelpers.ParseToLong(ddlUser.SelectedValue).GetValueOrDefault();
            timeUse.Description = txtDescription.Text;

            // Save
            new GenericRepository<TimeUse>(LoggedUser).Save(timeUse);

            //cuvanje poruke za notifikacije
            currentProject = new ProjectRepository().GetById(currentProject.Id);
            // Recipients are the project's active project managers, read after the project is
            // reloaded.
            List<User> pmProject = userRepo.GetAllActivePMByProjectId(currentProject.Id);
            var message = new Message();
            message.ProjectId = currentProject.Id;
            // The link uses timeUse.Id as it stands after the save.
            message.Url = URL.GetVirtualPathFull() +
              "/Pages/ProjectTimeUse.aspx?pId=" + currentProject.Id + "&timeUseId="+ timeUse.Id;
            message.Type = 1;
            message.Title = currentProject.Name;
            message.MessagePriority = 2;
            if (NewTimeUse)
            {
                // User and project names are HTML-encoded for the body, while the resource text is
                // inserted as it is.
                message.Body = System.Web.HttpUtility.HtmlEncode(LoggedUser.Name) + " " + ProjectManagementUI.TimeUse_Aded + " " + System.Web.HttpUtility.HtmlEncode(currentProject.Name) + "</b>";
            }
            else
            {
                message.Body = System.Web.HttpUtility.HtmlEncode(LoggedUser.Name) + " " + ProjectManagementUI.TimeUse_Updated + " " + System.Web.HttpUtility.HtmlEncode(currentProject.Name) + "</b>";
            }
            
            // The message is saved before its recipients because each MessageUser row takes
            // message.Id.
            new GenericRepository<Message>(LoggedUser).Save(message);
            foreach (User user in pmProject)
            {
                // One unread row per manager; with no managers the message is stored with no
                // recipients.
                new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser() { IsRead = false, MessageId = message.Id, UserId = user.Id });
            }

            // Passing false plus CompleteRequest ends the request without aborting the thread.
            Response.Redirect(getVirtualPath() + "/Pages/TimeUseList.aspx?pid=" + currentProject.Id, false);
            Context.ApplicationInstance.CompleteRequest();
        }



        protected void BtnNewClick(object source, EventArgs e)
        {
            // Only pid is passed, so the page opens without timeUseId and shows an empty form.
            Response.Redirect(getVirtualPath() + "/Pages/ProjectTimeUse.aspx?pid=" + currentProject.Id, false);
            Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Empties every input and puts the user combo back on its first item.
        /// </summary>
        private void ClearFormData()
        {
            txtTimeUseId.Value = string.Empty;
            dtpTimeUseDate.SelectedDate = null;
            chkPayable.Checked = false;
            txtHours.Text = string.Empty;
            txtMinutes.Text = string.Empty;
            this.ddlUser.SelectedIndex = 0;
            radActivityAutocomplete.Entries.Clear();
            txtDescription.Text = string.Empty;
            txtUpdatedBy.Text = string.Empty;
            txtDateUpdated.Text = string.Empty;
        }

        /// <summary>
        /// Combos are refilled first so the stored user's Id is among the items when SelectedValue
        /// is set.
        /// </summary>
        private void SetFormData()
        {
            // Refresh Combos
            RefreshCombos();
            if (currentTimeUse != null)
            {
                txtTimeUseId.Value = currentTimeUse.Id.ToString();
                dtpTimeUseDate.SelectedDate = currentTimeUse.TimeUseDate;
                chkPayable.Checked = currentTimeUse.Payable.GetValueOrDefault(false);
                txtHours.Value = (double?)currentTimeUse.Hours;
                txtMinutes.Value = (double?)currentTimeUse.Minutes;
                ddlUser.SelectedValue = currentTimeUse.UserId.ToString();
                txtDescription.Text = currentTimeUse.Description;
                txtDateUpdated.Text = currentTimeUse.DateUpdated.ToString();

                // When no user is found for UpdatedBy, the updated-by box is left empty.
                var updatedUser = userRepo.GetById(currentTimeUse.UpdatedBy);

                if (updatedUser != null)
                {
                    txtUpdatedBy.Text = updatedUser.Name;
                }
                else
                {
                    txtUpdatedBy.Text = string.Empty;
                }

                if (currentTimeUse.Activity != null)
                {
                    // The entry carries the activity Id as its value, which BtnSaveClick reads
                    // back from Entries[0].
                    radActivityAutocomplete.Entries.Add(new AutoCompleteBoxEntry(currentTimeUse.Activity.Name, currentTimeUse.Activity.Id.ToString()));
                }
                txtAmount.Value = (double?) currentTimeUse.Amount;
            }
        }

        /// <summary>
        /// Fills ddlUser with the active users of currentProject, using Id as value and Name as
        /// text.
        /// </summary>
        private void RefreshCombos()
        {
            List<User> timeUseUsers = new UserRepository().GetAllActiveByProjectId(currentProject.Id);

            GuiHelpers.SetComboData(ddlUser, timeUseUsers, true, "Id", "Name", "");

        }

        /// <summary>
        /// The role comes from the caller's membership row in the project; without one, Admins keep
        /// their own role and everyone else is treated as ERole.User. SingleOrDefault throws if the
        /// caller has more than one membership row for the project.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;
            var userLogged = (from p in entities.UserProjects
                              where p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id
                              select p).SingleOrDefault();
            var pro = (from pr in entities.Projects
                       where pr.Id == currentProject.Id
                       select pr).SingleOrDefault();
            List<Permission> RolePermissions = new List<Permission>();
            if (userLogged != null)
            {
                roleId = userLogged.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin)
                    roleId = LoggedUser.RoleId;
                else
                    roleId = (long)ERole.User;
            }

            RolePermissions = new RolePermissionRepository().GetRolePermissions(roleId);


            // Editing an existing record needs the edit permission for Save, while a new record
            // needs the new permission for both buttons.
            if (!string.IsNullOrEmpty(Request.QueryString["timeUseId"]))
            {
                btnSave.Enabled = GuiHelpers.UserHasPermissions(RolePermissions, PermissionConstants.TimeUseEdit);
                btnNew.Enabled = GuiHelpers.UserHasPermissions(RolePermissions, PermissionConstants.TimeUseNew);
            }
            else
            {
                btnSave.Enabled = GuiHelpers.UserHasPermissions(RolePermissions, PermissionConstants.TimeUseNew);
                btnNew.Enabled = GuiHelpers.UserHasPermissions(RolePermissions, PermissionConstants.TimeUseNew);
            }

            // Both view permissions are passed as one comma-separated string.
            CheckPagePermission(RolePermissions, $"{PermissionConstants.TimeUseView},{PermissionConstants.ProjectViewAll}");
        }
        }
}
