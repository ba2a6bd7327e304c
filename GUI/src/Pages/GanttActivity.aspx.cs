/*
 * Backs a popup page that creates, edits and deletes one project activity and notifies project
 * members about it. Page_Load resolves the project and, on first load, the activity named by the
 * ordnumb query value. It checks that the user may see a private project, fills the combos, the
 * member list and the form, and on every request sets button rights through ManagePermissions. The
 * hidden field hdnId carries the activity id between postbacks, with "0" meaning a new activity.
 * BtnSaveClick copies the form into the entity, works out closed, reopened and milestone flags,
 * and saves the activity and its messages in one transaction, possibly emailing checked users;
 * tabs 1 to 5 open child pages keyed by the same id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using GUI.Helpers;
using Resources;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using GUI.Shared;
using System.Transactions;
using Utilities.IO;
using System.Net.Mail;
using MySql.Data.MySqlClient;
using System.Configuration;
using System.Data;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class GanttActivity : BasePage
    {
        #region members

        private ProjectRepository repopr = new ProjectRepository();
        private ActivityRepository repo = new ActivityRepository();
        private UserRepository userRepo = new UserRepository();
        private MailSettingsRepository repoMail = new MailSettingsRepository();
        /// <summary>
        /// Filled on first load only when ordnumb is non-zero, so that its Id can be written into
        /// hdnId.
        /// </summary>
        Activity aktivnost = new Activity();
        private Activity activity;
        /// <summary>
        /// Entity context used only by ManagePermissions to read the user's project role.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// ASP.NET builds a new page object for each request, so these flags and ids start at their
        /// defaults every time and only hold values set earlier in the same request; the activity
        /// id survives postbacks in hdnId instead.
        /// </summary>
        private long Idtask;
        private bool ClosedAct ;
        private bool ReopenedAct;
        private bool NewActivity;
        private bool MilestoneAct;
        private bool IsFinishedPreviousState;
        private DateTime? SolvedPreviousState;
        private long? logovaniUser;

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Kept so that message recipients in BtnSaveClick can skip the user who made the
            // change.
            logovaniUser = LoggedUser.Id;
            // Both of these checks only register the closing script; the rest of Page_Load still
            // runs.
            if (!String.IsNullOrEmpty(Request.QueryString["error"]))
            {
                CloseRadWindow();
            }
            if (Session["CurrentUser"] == null)
            {
                CloseRadWindow();
            }
            if (!this.IsPostBack)
            {
                // BtnSaveClick reads this value back, and "0" there skips the whole save.
                hdnProjectId.Value = this.currentProject.Id.ToString();
                RefreshCombos();
                if (this.currentProject.Id > 0)
                {
                    // Reading visibility flag for the Current Project 
                    bool isMember = new ProjectRepository().GetUserBelongsProjectById(this.LoggedUser.Id, this.currentProject.Id);

                    // A private project requires membership; a public project still turns away
                    // external users who are not members; every other case passes.
                    if (!isMember && this.currentProject.IsPrivate)
                    {
                        // The project Current Project is not public and the user is not a member of that Current Project
                        RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                    }
                    else if (!isMember && this.LoggedUser.RoleId == (long)ERole.ExternalUser)
                    {
                        // The user is a non admin one and the user is not member of the Current Project 
                        RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                    }
                }

                if (!string.IsNullOrEmpty(Request.QueryString["ordnumb"]))
                {
                    // Convert.ToInt64 throws on a non-numeric ordnumb; a value of 0 is handled
                    // like a missing one and means a new activity.
                    Idtask = Convert.ToInt64(Request.QueryString["ordnumb"]);
                    if (Idtask != 0)
                    {
                        aktivnost = repo.GetById(Idtask);
                        hdnId.Value = aktivnost.Id.ToString();
                    }//new activity
                    else
                    {
                        hdnId.Value = "0";
                    }
                }//new activity
                else
                {
                    hdnId.Value = "0";
                }
                // SingleOrDefault throws if more than one active currency is marked default, and
                // none leaves the combo unchanged. For an existing activity, SetFormData later
                // overwrites this choice with the stored currency.
                var curr = new GenericRepository<Currency>(LoggedUser).GetAllActive().SingleOrDefault(c => c.IsDefault);
                if (curr != null) { ddlCurrency.SelectedValue = curr.Id.ToString(); }

                // Each row is an active project user; BtnSaveClick reads the row checkboxes to
                // choose email recipients.
                chkUsers.DataSource = userRepo.GetAllActiveByProject(currentProject.Id);
                chkUsers.DataBind();

                SetFormData();
            }
            else
            {
                // On postback the activity is reloaded from the id held in hdnId. When it has a
                // project, currentProject is replaced by that project, unless the current project
                // has a deactivation date, which redirects to the error page.
                activity = repo.GetById(long.Parse(hdnId.Value));
                if (currentProject != null && activity != null && activity.Project != null)
                {
                    if (currentProject.DeactivationDate != null)
                    {
                        RedirectToErrorPage(ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                    }
                    else
                    {
                        currentProject = activity.Project;
                    }
                }
                // Same visibility rules as on first load, checked again on each postback against
                // the project that may just have been replaced.
                if (currentProject.Id > 0)
                {
                    // Reading visibility flag for the Current Project 
                    bool isMember = new ProjectRepository().GetUserBelongsProjectById(this.LoggedUser.Id, this.currentProject.Id);

                    if (!isMember && this.currentProject.IsPrivate)
                    {
                        // The project Current Project is not public and the user is not a member of that Current Project
                        RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                    }
                    else if (!isMember && this.LoggedUser.RoleId == (long)ERole.ExternalUser)
                    {
                        // The user is a non admin one and the user is not member of the Current Project 
                        RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                    }
                }

            }
            // Runs on first load and on every postback, so button states follow the current value
            // of hdnId.
            ManagePermissions();
        }

        private void RefreshCombos()
        {
            // Fills the currency items before Page_Load picks the default currency from them.
            var currencies = (new GenericRepository<Currency>(this.LoggedUser)).GetAll(false);
            GuiHelpers.SetTelerikComboData(ddlCurrency, currencies, true, "Id", "Name", false);
            GuiHelpers.SetPriorityComboBox(ddlPriority);
        }

        private void CloseRadWindow()
        {
            // Waits for the client application load event, calls closeWin, then detaches itself so
            // later partial loads do not run it again.
            string script = "function f(){closeWin(); Sys.Application.remove_load(f);}Sys.Application.add_load(f);";
            // Registered under one fixed type and key, so a second call in the same request adds
            // nothing new.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "key", script, true);
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            //Save action here

            var idTask = long.Parse(hdnId.Value);
            // Null for id 0 or an unknown id; the check further down treats that as a new
            // activity.
            var activityOriginal = repo.GetById(idTask);
            if (currentProject != null && currentProject.Id > 0)
            {
                // Rejects a start date earlier than the project's start, names the project start
                // in the popup and stops. If either date is empty, the lifted < comparison is
                // false and the check passes.
                if (((RadDatePicker)txtStartDate).SelectedDate < currentProject.StartDate)
                {
                    if (currentProject.StartDate != null)
                    {
                        ShowPopup(ProjectManagementUI.Error_ActivityStartDateLesserThanProjects + currentProject.StartDate.Value.ToShortDateString(), true);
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
                // Without a project the activity cannot be placed, so the request is sent to the
                // error page.
                currentProject = null;
                // Activity is pointless without project
                RedirectToErrorPageGantt(ProjectManagementUI.Error_ProjectMustBeSelected);
            }

            // Ends true only when Save returns true and the transaction body finishes; it decides
            // whether the form is refreshed after the save.
            bool f = false;
            
            if (hdnProjectId.Value != "0") //Project selected
            {
                if (currentProject.Id > 0)
                {
                    // No stored activity means a new entity. An existing one must pass the
                    // permission check first, and its previous closed flag and solve date are kept
                    // for reopen detection.
                    if (activityOriginal == null)
                    {
                        activityOriginal = new Activity();
                        NewActivity = true;
                        ReopenedAct =  false;
                    }
                    else
                    {
                        //Checking the permission of this activity for the user ...                
                        if (!(BusinessLogicHelper.IsUserOnActivityOrHaveAPermission(activityOriginal, LoggedUser)))
                        {
                            ShowPopup(ProjectManagementUI.Error_PermissionForActivityEdit, true);
                            return;
                        }
                        NewActivity = false;
                        IsFinishedPreviousState = activityOriginal.IsClosed;
                        SolvedPreviousState = activityOriginal.SolveDate;
                    }

                    activityOriginal.UpdatedBy = LoggedUser.Id;
                    activityOriginal.DateUpdated = DateTime.Now;
                    activityOriginal.Name = txtName.Text;
                    activityOriginal.ProjectId = currentProject.Id;
                    activityOriginal.Description = txtDescription.Text;
                    if (dtpDateSolved.SelectedDate != null)
                    {
                        activityOriginal.SolveDate = dtpDateSolved.SelectedDate.Value;
                    }

                    
                    // Empty numeric fields are stored as zero. An empty start date becomes now,
                    // and an empty end date becomes now plus 30 days; for example, saving on the
                    // 10th with no end date gives the 40th day counted from the 1st, rolled into
                    // the next month.
                    activityOriginal.Price = txtValue.Value == null ? decimal.Zero : (decimal)txtValue.Value;
                    activityOriginal.CurrencyId = long.Parse(ddlCurrency.SelectedValue);
                    activityOriginal.WorkingFund = txtWorkingHours.Value == null ? decimal.Zero : (decimal)txtWorkingHours.Value;
                    activityOriginal.StartDate = txtStartDate.SelectedDate == null ? DateTime.Now : (DateTime)txtStartDate.SelectedDate;
                    activityOriginal.EndDate = txtEndDate.SelectedDate == null ? DateTime.Now.AddDays(30) : (DateTime)txtEndDate.SelectedDate;
                    

                    activityOriginal.IsMilestone = chkMilestone.Checked;
                    MilestoneAct = chkMilestone.Checked;
                    // A milestone has no length: its start is set to its end date and pushed back
                    // into the picker, which chkMilestone_CheckedChanged keeps disabled.
                    if (chkMilestone.Checked)
                    {
                        txtStartDate.SelectedDate = activityOriginal.EndDate;
                        activityOriginal.StartDate = (DateTime)txtStartDate.SelectedDate;

                    }
                    if (txtProgres.Value != null)
                    {
                        // Convert.ToInt32 rounds a double to the nearest integer, with halves
                        // going to the even number, so 42.5 becomes 42.
                        activityOriginal.Progress = Convert.ToInt32(txtProgres.Value);
                    }
                    else
                    {
                        activityOriginal.Progress = null;
                    }

                    // Closing rules: when the box is ticked, SolveDate is the picked date or now.
                    // When the box is clear but a date is picked, the activity is still closed
                    // with that date. When both are empty, SolveDate is cleared. For example, box
                    // clear and a date picked gives IsClosed true and, below, Progress 100.
                    activityOriginal.IsClosed = chkIsClosed.Checked;
                    if (chkIsClosed.Checked)
                    {
                        if (dtpDateSolved.SelectedDate == null)
                        {
                            activityOriginal.SolveDate = DateTime.Now;
                        }
                        else
                        {
                            activityOriginal.SolveDate = dtpDateSolved.SelectedDate;
                        }
                    }
                    else
                    {
                        if (dtpDateSolved.SelectedDate != null)
                        {
                            activityOriginal.SolveDate = dtpDateSolved.SelectedDate;
                            activityOriginal.IsClosed = true;
                        }
                        else
                        {
                            activityOriginal.SolveDate = null;
                        }
                    }
                    // ClosedAct feeds the message body and is true only when a solve date and the
                    // closed flag are both set.
                    if (  activityOriginal.SolveDate != null && activityOriginal.IsClosed == true )  
                    {
                        ClosedAct = true ; // closed istanca
                    }
                    else
                    {
                        ClosedAct = false;
                    }

                    
                    // Reopening is detected only for an activity that was closed with a solve date
                    // and now has neither the box nor a date. A new activity keeps the
                    // previous-state flag false, so ReopenedAct stays false.
                    if ( IsFinishedPreviousState && SolvedPreviousState != null )  
                    { 

                        if ( chkIsClosed.Checked == false && dtpDateSolved.SelectedDate == null)
                        {
                        ReopenedAct = true ; 
                        }
                        else
                        {
                        ReopenedAct = false;
                        }
                    }
                    
                    // The parentActivity has been Set up
                    if (radActivityAutocomplete.Entries != null && radActivityAutocomplete.Entries.Count > 0)
                    {
                        activityOriginal.ParentId = long.Parse(radActivityAutocomplete.Entries[0].Value);
                    }

                    if (!string.IsNullOrEmpty(ddlPriority.SelectedValue))
                    {
                        activityOriginal.PriorityId = long.Parse(ddlPriority.SelectedValue);
                    }
                    else
                    {
                        activityOriginal.PriorityId = null;
                    }
                    // A closed activity always shows 100% progress, whatever was typed.
                    if (activityOriginal.IsClosed)
                    {
                        activityOriginal.Progress = 100;
                    }
                    if (txtEstHours.Value != null)
                    {
                        // Rounded like Progress, so 3.5 hours becomes 4 and 2.5 becomes 2.
                        activityOriginal.EstimatedTimeHours = Convert.ToInt32(txtEstHours.Value.Value);
                    }
                    else
                    {
                        activityOriginal.EstimatedTimeHours = null;
                    }
                    //positioning the p_ordinal_number (in case the OrdinalNumber is not already set 
                    if (activityOriginal.OrdinalNumber == null)
                    {
                        if (activityOriginal.ParentId == null)
                        {
                            long number = repo.GetNumberOfActivitiesOfTheSameLevel(activityOriginal.ProjectId, true);
                            activityOriginal.OrdinalNumber = Convert.ToInt32(number + 1);
                        }
                        else
                        {
                            activityOriginal.OrdinalNumber = repo.GetNextOrdinalNumber(activityOriginal.ParentId.GetValueOrDefault(0));

                        }
                    }

                    // The activity, its project message and the per-user message rows commit
                    // together; if Complete is not reached, disposing the scope rolls all of them
                    // back.
                    using (var scope = new TransactionScope())
                    {
                        try
                        {
                            GenericRepository<Activity> genericRepo = new GenericRepository<Activity>(LoggedUser);
                            f = genericRepo.Save(activityOriginal);
                            // An existing activity also gets the email step below; a new one
                            // (idTask 0) only gets the in-app message.
                            if (idTask > 0)
                            {
                                List<User> users = userRepo.GetAllActiveByProjectId(activityOriginal.ProjectId);

                                var mess = new Message
                                {
                                    ProjectId = activityOriginal.ProjectId,
                                    Type = (int)MessageType.ActivityMessage,
                                    Title = currentProject.Name + " - " + activityOriginal.Name,
                                    Comment = txtComment.Text,
                                    MessagePriority = (int)MessagePriority.Normal
                                };
                                // The body text is built from the flags worked out above (closed,
                                // new, milestone, reopened) and the comment entered by the user.
                                mess.Body = MessageHelper.GetActivityDetailedBody(LoggedUser.Name, mess.Url, activityOriginal.Name, txtComment.Text, ClosedAct, NewActivity, MilestoneAct, ReopenedAct);

                                var genericMessageRepo = new GenericRepository<Message>(LoggedUser);
                                genericMessageRepo.Save(mess);
                                // One unread MessageUser row for each active project member except
                                // the logged-in user.
                                foreach (var user in users)
                                {
                                    //Not for actual user
                                    if (user.Id != logovaniUser)
                                    {
                                        var messuser = new MessageUser
                                        {
                                            IsRead = false,
                                            MessageId = mess.Id,
                                            UserId = user.Id
                                        };
                                        var genericMessageUserRepo = new GenericRepository<MessageUser>(LoggedUser);
                                        genericMessageUserRepo.Save(messuser);
                                    }
                                }
                                // This second Message is never saved; it only supplies the email
                                // subject and a body built by GetActivityDetailedBodyMessage.
                                if (chkUsers.Items != null && chkUsers.Items.Count > 0)
                                {
                                    var message = new Message
                                    {
                                        ProjectId = activityOriginal.ProjectId,
                                        Type = (int)MessageType.ActivityMessage,
                                        Title = currentProject.Name + " - " + activityOriginal.Name,
                                        Comment = txtComment.Text,
                                        MessagePriority = (int)MessagePriority.Normal,
                                        Body = MessageHelper.GetActivityDetailedBodyMessage(LoggedUser.Name, mess.Url, activityOriginal.Name, txtComment.Text, ClosedAct, NewActivity, MilestoneAct, ReopenedAct)
                                    };
                                    List<string> usersEmails = new List<string>();
                                    string newUsers = "";
                                    // Collects the addresses of checked users both as a list and
                                    // as a comma-joined string. Two checked users give two list
                                    // entries and a string with a trailing comma, which TrimEnd
                                    // removes when the request is built.
                                    foreach (var control in chkUsers.Items)
                                    {
                                        var chcBox = ((DataListItem)control).FindControl("checkBoxUser") as CheckBox;
                                        if (chcBox.Checked && chcBox != null)
                                        {
                                            int userId = int.Parse((chcBox.FindControl("hdnuserid") as HiddenField).Value);
                                            User user = userRepo.GetById(userId);
                                            if (user != null)
                                            {
                                                usersEmails.Add(user.Email);
                                                newUsers += user.Email + ",";
                                            }
                                        }
                                    }

                                    // Mail errors are logged and swallowed, so a failed email does
                                    // not roll back the saved activity and messages.
                                    try
                                    {
                                        var mailSetting = repoMail.GetActive();
                                        Utilities.Net.MailSettingsclass ms = new Utilities.Net.MailSettingsclass();
                                        ms.Host = mailSetting.mailServer;
                                        ms.Port = Convert.ToInt32(mailSetting.mailPort);
                                        ms.DisplayName = mailSetting.DisplayName;
                                        ms.Mail = mailSetting.mailFrom;
                                        ms.Username = mailSetting.mailUsername;
                                        ms.Password = mailSetting.mailPassword;
                                        ms.SSL = mailSetting.protocol;

                                        Utilities.Net.MailRequest model = new Utilities.Net.MailRequest
                                        {
                                            ToEmail = newUsers.TrimEnd(','),
                                            Subject = message.Title,
                                            Body = message.Body
                                        };
                                        // Mail goes out only when the active settings are marked
                                        // validated; useWebService picks between the service call,
                                        // which takes the joined string, and a direct send, which
                                        // takes the list.
                                        if (mailSetting.IsMailValidated)
                                        {

                                            if (mailSetting.useWebService)
                                            {
                                                Utilities.Net.MailService.SendEmail(model, ms);
                                            }
                                            else
                                            {
                                                Utilities.Net.EMail.Send(usersEmails, message.Title, message.Body, ms);
                                            }

                                        }
                                    }
                                    catch (Exception ex1)
                                    {
                                        Utilities.IO.Logger.LogException(ex1);
                                    }
                                }
                            }
                            else
                            {
                                List<User> users = userRepo.GetAllActiveByProjectId(activityOriginal.ProjectId);
                                
                                var mess = new Message
                                {
                                    ProjectId = activityOriginal.ProjectId,
                                    Type = (int)MessageType.ActivityMessage,
                                    Title = currentProject.Name + " - " + activityOriginal.Name,
                                    Comment = txtComment.Text,
                                    MessagePriority = (int)MessagePriority.Normal
                                };
                                mess.Body = MessageHelper.GetActivityDetailedBody(LoggedUser.Name, mess.Url, activityOriginal.Name, txtComment.Text, ClosedAct, NewActivity, MilestoneAct, ReopenedAct);

                                var genericMessageRepo = new GenericRepository<Message>(LoggedUser);
                                genericMessageRepo.Save(mess);
                                foreach (var user in users)
                                {
                                    //Not for actual user
                                    if (user.Id != logovaniUser)
                                    {
                                        var messuser = new MessageUser
                                        {
                                            IsRead = false,
                                            MessageId = mess.Id,
                                            UserId = user.Id
                                        };
                                        var genericMessageUserRepo = new GenericRepository<MessageUser>(LoggedUser);
                                        genericMessageUserRepo.Save(messuser);
                                    }
                                }
                            }
                            // Reached only after every save above succeeded.
                            scope.Complete();
                        }
                        catch (Exception ex)
                        {
                            // Any failure inside the scope is logged, clears f so the form is not
                            // refreshed, and shows the generic save error.
                            scope.Dispose();
                            Logger.LogException(ex);
                            f = false;
                            ShowPopup(ProjectManagementUI.Common_SaveError, true);
                        }
                    }

                }
            }


            // After a successful save hdnId takes the new id, so the next click edits this
            // activity instead of creating another. The tabs keyed on that id are shown and the
            // form is reloaded from the database.
            if (f)
            {
                this.Session["ActivitySaved"] = true;
                hdnId.Value = activityOriginal.Id.ToString();
                
                this.RadTabStrip1.Tabs[1].Visible = true;
                this.RadTabStrip1.Tabs[2].Visible = true;
                this.RadTabStrip1.Tabs[3].Visible = true;
                this.RadTabStrip1.Tabs[4].Visible = true;
                this.RadTabStrip1.Tabs[5].Visible = true;


                SetFormData();
            }
        }

        protected void BtnDeleteClick(object source, EventArgs e)
        {
            // The permission check applies only when the activity exists.
            Activity aktivity = repo.GetById(Convert.ToInt64(hdnId.Value));
            //Checking the permission of this activity for the user ...
            if (aktivity != null && !(BusinessLogicHelper.IsUserOnActivityOrHaveAPermission(aktivity, LoggedUser)))
            {
                ShowPopup(ProjectManagementUI.Error_PermissionForActivityEdit, true);
                return;
            }
            //if there's child activities
            if (repo.GetChildActivities(Convert.ToInt64(hdnId.Value)).Count > 0)
            {
                ShowPopup(ProjectManagementUI.Common_SaveError, true);
            }
            else
            {
                // The Kanban entry for the activity is removed as well when one exists. A false
                // result from DeleteActivity redirects to the error page.
                var res = repo.DeleteActivity(Convert.ToInt64(hdnId.Value), 0, true);
                var repoKanban = new KanbanRepository();
                if (repoKanban.GetKanbanActivityForColumn(Convert.ToInt64(hdnId.Value)) != null)
                {
                    repoKanban.DeleteActivity(Convert.ToInt64(hdnId.Value));
                }

                if (!res)
                {
                    RedirectToErrorPageGantt(ProjectManagementUI.Common_SaveError);
                }
            }


            // Reached after the child-activity refusal too, so the closing script is registered in
            // that case as well.
            CloseRadWindow();
        }
        #region Gant metoda
        /// <summary>
        /// Calls the stored procedure with the project, language, user and ordinal values as input
        /// parameters. It returns the second column of the first result row as a long, so a first
        /// row whose second value is "17" gives 17. An empty result throws on Rows[0], and a
        /// non-numeric value throws in Convert.ToInt64.
        /// </summary>
        public long GetGanttActivities(long pId, string language, string userId, string ordnumber)
        {
            MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["connectionStringMySql"].ConnectionString);
            using (MySqlCommand cmdActivities = new MySqlCommand())
            {
                cmdActivities.CommandText = "sp_GetProjectActivitiesGantt_update";
                cmdActivities.CommandType = CommandType.StoredProcedure;
                cmdActivities.Connection = conn;
                cmdActivities.Parameters.AddWithValue("ProjectId", pId);
                cmdActivities.Parameters["ProjectId"].Direction = ParameterDirection.Input;
                cmdActivities.Parameters.AddWithValue("language", language);
                cmdActivities.Parameters["language"].Direction = ParameterDirection.Input;
                cmdActivities.Parameters.AddWithValue("userId", userId);
                cmdActivities.Parameters["userId"].Direction = ParameterDirection.Input;
                cmdActivities.Parameters.AddWithValue("ordinalnumber", ordnumber);
                cmdActivities.Parameters["ordinalnumber"].Direction = ParameterDirection.Input;

                // Fill opens the closed connection itself and closes it again once the rows are
                // read.
                MySqlDataAdapter myAdapter = new MySqlDataAdapter(cmdActivities);
                DataTable activities = new DataTable();
                myAdapter.Fill(activities);

                return Convert.ToInt64((activities.Rows[0][1].ToString()));
            }
        }
        #endregion
        #endregion

        #region Private methods
        protected void SetFormData()
        {
            // Only a saved activity is loaded into the form; for "0" the controls keep their
            // defaults.
            if (hdnId.Value != "0")
            {
                this.RadTabStrip1.Tabs[1].Visible = true;
                this.RadTabStrip1.Tabs[2].Visible = true;
                this.RadTabStrip1.Tabs[3].Visible = true;
                this.RadTabStrip1.Tabs[4].Visible = true;
                this.RadTabStrip1.Tabs[5].Visible = true;

                var activ = repo.GetById(Convert.ToInt64(hdnId.Value));
                
                txtName.Text = activ.Name;
                txtDescription.Text = activ.Description;
                txtStartDate.SelectedDate = activ.StartDate;
                txtEndDate.SelectedDate = activ.EndDate;
                if (activ.SolveDate != null)
                {
                    dtpDateSolved.SelectedDate = activ.SolveDate.Value;
                    this.SolvedPreviousState = activ.SolveDate.Value;
                }
                // Nullable decimals are shown as doubles in the numeric inputs. An empty progress
                // is shown as "0" and empty estimated hours as blank text.
                txtValue.Value = (double?)activ.Price;
                txtWorkingHours.Value = activ.WorkingFund == null ? (double?)null : (double)activ.WorkingFund;
                ddlCurrency.SelectedValue = activ.CurrencyId.ToString();
                ddlPriority.SelectedValue = activ.PriorityId == null ? "" : activ.PriorityId.Value.ToString();
                txtProgres.Text = activ.Progress == null ? "0" : activ.Progress.Value.ToString();
                txtEstHours.Text = activ.EstimatedTimeHours == null ? "" : activ.EstimatedTimeHours.Value.ToString();
                if (activ.ParentActivity != null && activ.ParentActivity.Id > 0)
                {
                    // Putting the parent back as an autocomplete entry lets the save path, which
                    // reads Entries[0], keep the same parent.
                    radActivityAutocomplete.Entries.Add(new AutoCompleteBoxEntry(activ.ParentActivity.Name, activ.ParentActivity.Id.ToString()));
                }
                chkIsClosed.Checked = activ.IsClosed;

                this.IsFinishedPreviousState = activ.IsClosed;

                chkMilestone.Checked = activ.IsMilestone;
                txtDateUpdated.Text = activ.DateUpdated.ToString();
                // Shows the name of the user who last updated the activity, or blank if that user
                // is not found.
                User user = userRepo.GetById(activ.UpdatedBy);
                if (user != null)
                {
                    txtUpdatedBy.Text = user.Name;
                }
                else
                {
                    txtUpdatedBy.Text = string.Empty;
                }
            }
        }

        private void ManagePermissions()
        {
            long roleId = 0;

            // A role the user holds on this project takes priority; otherwise a global Admin keeps
            // the Admin role and everyone else is treated as a plain User.
            var userProj = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            var proj = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

            var permissions = new List<Permission>();

            if (userProj != null)
            {
                roleId = userProj.RoleId;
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

            permissions = new RolePermissionRepository().GetRolePermissions(roleId);

            //New Permissions
            btnSave.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityNew);
            //Edit Permissions
            if (hdnId.Value != "0")
            {
                btnSave.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityEdit);
            }
            //Delete Permissions
            if (hdnId.Value != "0")
            {
                // Delete is possible only for a saved activity and only with ActivityDelete.
                btnDelete.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityDelete);
            }
            else
            {
                btnDelete.Enabled = false;
            }

            // Passes the four permission names as one comma-joined string.
            CheckPagePermission(permissions, PermissionConstants.ActivityView + "," + PermissionConstants.ProjectViewAll + "," +
                PermissionConstants.ActivityEdit + "," + PermissionConstants.ActivityDelete);
        }
        #endregion

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            CloseRadWindow();
        }

        protected void RadTabStrip1_TabClick(object sender, RadTabStripEventArgs e)
        {
            // Tabs 1 to 5 load the users, resources, updates, documents and sub-activities pages
            // into PageView2 to PageView6, each given the current activity id as aid. Tab 0 is the
            // form itself and changes nothing.
            switch (RadTabStrip1.SelectedIndex)
            {
                case 1:
                    PageView2.ContentUrl = getVirtualPath() + "/Pages/GanttActivityUsers.aspx?aid=" + hdnId.Value;
                    break;
                case 2:
                    PageView3.ContentUrl = getVirtualPath() + "/Pages/GanttActivityResources.aspx?aid=" + hdnId.Value;
                    break;
                case 3:
                    PageView4.ContentUrl = getVirtualPath() + "/Pages/GanttActivityUpdates.aspx?aid=" + hdnId.Value;
                    break;
                case 4:
                    PageView5.ContentUrl = getVirtualPath() + "/Pages/GanttActivityDocuments.aspx?aid=" + hdnId.Value;
                    break;
                case 5:
                    PageView6.ContentUrl = getVirtualPath() + "/Pages/GanttSubActivities.aspx?aid=" + hdnId.Value;
                    break;
                default:
                    break;
            }

        }
        protected void chkMilestone_CheckedChanged(object sender, EventArgs e)
        {
            // A milestone's start always equals its end on save, so the start picker is locked
            // while the box is ticked.
            if(chkMilestone.Checked == true)
            {
                txtStartDate.Enabled = false;
            }
            else
            {
                txtStartDate.Enabled = true;
            }
        }
    }
}
