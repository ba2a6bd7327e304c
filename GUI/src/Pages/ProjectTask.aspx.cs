/*
 * Drives the task edit page: it checks the user's access to the project and loads the project and
 * an optional task named in the query string, fills the form and the list of project users, and
 * enables buttons according to role permissions. Saving writes the task, a to-do message and one
 * message-user link per checked user inside one transaction, then emails those users. After a
 * successful save the handler sets a session flag and redirects back to the same page. The next
 * initial load reads that flag, shows a success popup and clears it. Page_Load runs on every
 * request and must leave currentProject set, because the save handler and ManagePermissions read
 * it.
 */
using GUI.Helpers;
using GUI.Resources;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Utilities.IO;
using Utilities.Net;

namespace GUI.Pages
{
    public partial class ProjectTask : BasePage
    {
        /// <summary>
        /// Repositories are created per page instance, so each request gets fresh ones.
        /// </summary>
        private UserRepository userRepo = new UserRepository();
        private TaskRepository repo = new TaskRepository();
        private ActivityRepository activityRepo = new ActivityRepository();
        private MailSettingsRepository repoMail = new MailSettingsRepository();

        /// <summary>
        /// Entity context queried directly only by ManagePermissions.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        /// <summary>
        /// On the first load, the project comes from pId, or from the task's ProjectId when
        /// fromDashboard is present. It is then rechecked, because it replaces whatever project the
        /// access check above saw.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //security check
            if (this.currentProject.Id > 0)
            {
                // This check uses the project held before the query string is read, so it only
                // runs when that project already has a positive Id.
                bool userIsOnProject = new ProjectRepository().GetUserBelongsProjectById(this.LoggedUser.Id, this.currentProject.Id);
                if (
                    !userIsOnProject &&
                    currentProject.IsPrivate
                    )
                {
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!userIsOnProject && LoggedUser.RoleId == (long)ProjectManagement.Model.Enums.Enums.UserRoles.Client)
                {
                    RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                }
            }

            if (!this.Page.IsPostBack)
            {
                GuiHelpers.SetPriorityComboBox(this.ddlPriority);
                // first time on page. Checking for the parent id
                if (!String.IsNullOrEmpty(Request.QueryString["pId"]) || !String.IsNullOrEmpty(Request.QueryString["fromDashboard"]))
                {

                    //fromDashboard
                    if (!String.IsNullOrEmpty(Request.QueryString["fromDashboard"]))
                    {
                        // On the dashboard route the project is taken from the task's ProjectId,
                        // so the taskId parameter must be present and parse to a number.
                        var currentTaskDash = repo.GetById(GuiHelpers.ParseToLong(Request.QueryString["taskId"]).Value);
                        this.currentProject = new ProjectRepository().GetById(currentTaskDash.ProjectId);
                    }
                    else
                    {
                        this.currentProject = new ProjectRepository().GetById(long.Parse(Request.QueryString["pId"]));

                    }

                    // Stops before binding anything once HasProjectAccess has redirected to the
                    // error page.
                    if (!HasProjectAccess())
                        return;

                    //checking if there is any task id on the url query
                    if (!String.IsNullOrEmpty(Request.QueryString["taskId"]))
                    {
                        // The task is searched only among the loaded project's tasks. A taskId
                        // from another project leaves currentTask null, and SetFormData then fills
                        // nothing.
                        this.currentTask =
                            this.currentProject.Tasks.ToList().FirstOrDefault(t => t.Id == GuiHelpers.ParseToLong(Request.QueryString["taskId"]));
                        SetFormData();
                    }
                    else
                    {
                        this.currentTask = null;
                    }
                }
                else
                {

                    // Without pId or fromDashboard the page cannot work, so it sends the user to
                    // the project list. Redirect with false plus CompleteRequest ends the request
                    // without aborting the thread, and the return stops the rest of Page_Load.
                    this.currentProject = null;
                    Response.Redirect("/Pages/Project.aspx", false);
                    Context.ApplicationInstance.CompleteRequest();
                    return;
                }

                // fill users right away. each task has a set of users

                this.chkUsers.DataSource = userRepo.GetAllActiveByProject(currentProject.Id);
                // Users are bound only on the first load. BtnSaveClick later reads each item's
                // checkBoxUser and hdnuserid controls from this list.
                this.chkUsers.DataBind();


                //when redirecting back, a pop up message about new save is shown
                if (Session["TaskSaved"] != null)
                {
                    //Show a green message
                    this.ShowPopupAc(ProjectManagementUI.Common_SaveSuccess, false);
                    // remove the session already seen
                    Session["TaskSaved"] = null;


                }
            }

            // Runs on postbacks too, so currentProject must be non-null here on every request.
            this.hdnProjectId.Value = this.currentProject.Id.ToString();

            // if there is actual task id. else, hide this control,
            //task control shows many other options than the normal list control
            if (this.currentTask != null && this.currentTask.Id > 0)
                this.RadPanelBar1.Visible = true;
            else
                this.RadPanelBar1.Visible = false;

            
            // Recomputed on every request, so button states follow the current role even after a
            // postback.
            ManagePermissions();
        }

        /// <summary>
        /// The hidden txtTaskId decides between update and insert: an empty value or 0 creates a
        /// new task, while a positive value reloads it from the database.
        /// </summary>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            long? taskId = GuiHelpers.ParseToLong(this.txtTaskId.Value);

            Task task;

            // A task date earlier than the project start is rejected. For example, a project
            // starting 10 March and a task date of 1 March shows the error with the start date
            // appended, and nothing is saved. An empty task date compares as false and passes.
            if (this.currentProject != null && this.currentProject.Id > 0)
            {
                if (this.currentProject.StartDate!=null && this.currentProject.StartDate > this.dtpTaskDate.SelectedDate)
                {
                    if (this.currentProject.StartDate != null)
                    {
                        string msg = ProjectManagementUI.Error_TaskDateProjectDateViolation + " " + this.currentProject.StartDate.Value.ToShortDateString();
                        this.ShowPopup(msg, true);
                    }
                    else
                    this.ShowPopup(ProjectManagementUI.Error_ProjectStartDateMissing, true);
                       return ;
                }
            }
            else
            {
                RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
            }
            // For an existing task, both checks below must pass before any field is copied.
            if (taskId.GetValueOrDefault(0) > 0)
            {
                task = this.repo.GetById(taskId.Value);

                // Rejects an Id posted for a task that belongs to a different project than the
                // page's current one.
                if (task != null && task.ProjectId != this.currentProject.Id)
                {
                    this.ShowPopup(ProjectManagementUI.Error_NotAuthorizedForThisChange, true);
                    return;
                }

                // The user must be on the task or hold a permission; otherwise nothing changes.
                if (!BusinessLogicHelper.IsUserOnTaskOrHaveAPermission(task, this.LoggedUser))
                {
                    this.ShowPopup(ProjectManagementUI.Error_NotAuthorizedForThisChange, true);
                    return;
                }
            }
            else
            {
                task = new ProjectManagement.Model.EntityDataModel.Task();

            }

            task.ProjectId = this.currentProject.Id;
            task.Description = this.txtDescription.Text;
            task.Name = this.txtName.Text;
            task.TaskDate = this.dtpTaskDate.SelectedDate;
            task.ResolveUntil = dtpResolveUntil.SelectedDate;
            task.SolveDescription = this.txtSolveDescription.Text;
            task.IsClosed = this.chkIsClosed.Checked;
            // Closing and the solve date are coupled. Closed with no date stamps the current time.
            // Not closed but with a date still marks the task closed. Not closed and no date
            // clears SolveDate.
            if (this.chkIsClosed.Checked)
            {
                if (!this.dtpDateSolved.SelectedDate.HasValue)
                    task.SolveDate = DateTime.Now;
                else
                    task.SolveDate = this.dtpDateSolved.SelectedDate;
            }
            else
            {
                if (this.dtpDateSolved.SelectedDate.HasValue)
                {
                    task.SolveDate = this.dtpDateSolved.SelectedDate;
                    task.IsClosed = true;
                }
                else
                {
                    task.SolveDate = null;
                }

            }

            // control problems
            if (!String.IsNullOrEmpty(this.ddlPriority.SelectedValue))
                task.PriorityId = long.Parse(this.ddlPriority.SelectedValue);
            else
                task.PriorityId = null;

            // Only the first autocomplete entry is used as the activity; with no entries the
            // activity is cleared.
            if (
                    this.radActivityAutocomplete.Entries != null &&
                    this.radActivityAutocomplete.Entries.Count > 0
                )
                task.ActivityId = long.Parse(this.radActivityAutocomplete.Entries[0].Value);
            else
                task.ActivityId = null;

            

            var saveSuccess = false;

            // The task, message and message-user saves commit together only if ts.Complete is
            // reached. Any exception leaves the scope incomplete, so those writes roll back and
            // saveSuccess is false.
            using (var ts = new TransactionScope())
            {
                try
                {

                    // save first ..
                    saveSuccess = new GenericRepository<ProjectManagement.Model.EntityDataModel.Task>(this.LoggedUser).Save(task);
                    //save the comment/message
                    if (this.chkUsers.Items != null && this.chkUsers.Items.Count > 0)
                    {
                        // A message is created whenever the user list has items, even if no box is
                        // checked.
                        var message = new ProjectManagement.Model.EntityDataModel.Message();
                        message.ProjectId = task.ProjectId;
                        // The link back to this task uses the Id the task carries after Save.
                        message.Url = this.getVirtualPath() + "/Pages/ProjectTask.aspx?pid=" + task.ProjectId + "&taskId=" + task.Id;
                        message.Type = (int)ProjectManagement.Model.Enums.Enums.MessageTypes.ToDo;
                        message.Title = task.Name;
                        message.Comment = this.txtComment.Text;
                        message.MessagePriority = (int)ProjectManagement.Model.Enums.Enums.MessagePriorities.Normal;
                        message.Body = MessageHelper.GetTaskDetailedBody(task, this.txtComment.Text);
                        new GenericRepository<ProjectManagement.Model.EntityDataModel.Message>(this.LoggedUser).Save(message);
                        string body = message.Body;
                        string tilte = message.Title;
                        List<string> emailToList = new List<string>();
                        // Collects a comma-joined recipient string. For example, users a@x and b@y
                        // give "a@x,b@y,", and the trailing comma is trimmed when the MailRequest
                        // is built.
                        string emailString = "";
                        foreach (DataListItem userItem in chkUsers.Items)
                        {
                            var checkBoxUser = userItem.FindControl("checkBoxUser") as CheckBox;

                            if (checkBoxUser.Checked && checkBoxUser != null)
                            {
                                // The user Id comes from each row's hidden field, not from the
                                // checkbox.
                                int userId = int.Parse((userItem.FindControl("hdnuserid") as HiddenField).Value);
                                new GenericRepository<ProjectManagement.Model.EntityDataModel.MessageUser>(this.LoggedUser).Save(new MessageUser()
                                {
                                    IsRead = false,
                                    MessageId = message.Id,
                                    UserId = userId
                                });

                                var userTemp = userRepo.GetById(userId);
                                if (userTemp != null)
                                {
                                    emailToList.Add(userTemp.Email);
                                    emailString += userTemp.Email + ",";
                                }
                            }
                        }

                        //sending a mail for each one added on the list

                        try
                        {
                            //we need to instantiate a mail clas
                            Mailsetting mailSetting = repoMail.GetActive();

                            // Built from the active mail settings row; mailPort must convert to an
                            // int.
                            MailSettingsclass mSettings = new MailSettingsclass()
                            {
                                Host = mailSetting.mailServer,
                                Port = Convert.ToInt32(mailSetting.mailPort),
                                DisplayName = mailSetting.DisplayName,
                                Mail = mailSetting.mailFrom,
                                Username = mailSetting.mailUsername,
                                Password = mailSetting.mailPassword,
                                SSL = mailSetting.protocol
                            };

                            MailRequest mailRequest = new MailRequest()
                            {
                                ToEmail = emailString.TrimEnd(','),
                                Subject = tilte,
                                Body = body
                            };


                            // Mail goes out only when the settings are validated. The web-service
                            // path takes the joined string, while the client path takes the list,
                            // with the same subject and body.
                            if (mailSetting.IsMailValidated)
                            {
                                //check also if the service settings.. 
                                if (mailSetting.useWebService)
                                {
                                    //we are going to use the services
                                    MailService.SendEmail(mailRequest, mSettings);
                                }
                                else
                                {
                                    //we are going to use the normal mail client
                                    EMail.Send(emailToList, tilte, body, mSettings);
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            // Mail failures are logged and swallowed here, so they do not stop the
                            // transaction from completing.
                            Logger.LogException(ex);
                        }
                    }
                    // Reached only if every save above succeeded without throwing.
                    ts.Complete();
                }
                catch (Exception ex)
                {

                    saveSuccess = false;
                    Logger.LogException(ex);
                    ts.Dispose();
                }

            }


            // The redirect target's pid is read by Page_Load's pId lookup, because query string
            // keys match without regard to case. The session flag makes that load show the success
            // popup.
            if (saveSuccess)
            {
                Session["TaskSaved"] = true;
                Response.Redirect(this.Request.Url.LocalPath + "?pid=" + this.currentProject.Id + "&taskId=" + task.Id, false);
                Context.ApplicationInstance.CompleteRequest();
            }
        }

        /// <summary>
        /// Redirects with only pId, so the next load has no taskId and opens an empty form for a
        /// new task.
        /// </summary>
        protected void BtnNewClick(object source, EventArgs e)
        {
            currentTask = null;
            Response.Redirect(String.Format(this.getVirtualPath() + "/Pages/ProjectTask.aspx?pId={0}", this.currentProject.Id), false);
            Context.ApplicationInstance.CompleteRequest();


        }
        /// <summary>
        /// Resets the text fields, the hidden task Id and two date pickers; priority, activity,
        /// solve description and the closed flag are left as they are.
        /// </summary>
        private void ClearFormData()
        {
            this.txtDescription.Text = String.Empty;
            this.txtName.Text = String.Empty;
            this.txtTaskId.Value = String.Empty;

            this.dtpDateSolved.SelectedDate = null;
            this.dtpTaskDate.SelectedDate = null;
            this.txtComment.Text = "";
        }

        /// <summary>
        /// Fills the form from currentTask. A missing priority selects the empty value. The
        /// activity becomes the single autocomplete entry that BtnSaveClick reads back as
        /// Entries[0].
        /// </summary>
        private void SetFormData()
        {
            if (this.currentTask != null)
            {
                this.txtTaskId.Value = this.currentTask.Id.ToString();
                this.txtName.Text = this.currentTask.Name;
                this.txtSolveDescription.Text = this.currentTask.SolveDescription;
                this.txtDescription.Text = this.currentTask.Description;
                this.dtpDateSolved.SelectedDate = this.currentTask.SolveDate;
                this.dtpTaskDate.SelectedDate = this.currentTask.TaskDate;
                this.dtpResolveUntil.SelectedDate = this.currentTask.ResolveUntil;
                this.ddlPriority.SelectedValue = this.currentTask.PriorityId.HasValue ? this.currentTask.PriorityId.Value.ToString():"";

                if (currentTask.Activity != null)
                    this.radActivityAutocomplete.Entries.Add(new AutoCompleteBoxEntry(this.currentTask.Activity.Name, this.currentTask.Activity.Id.ToString()));


                this.chkIsClosed.Checked = this.currentTask.IsClosed;
            }
        }

        /// <summary>
        /// Applies the same two rules as the top of Page_Load to the freshly loaded project: a
        /// private project requires membership, and a Client role requires membership. It returns
        /// false after redirecting so the caller can stop.
        /// </summary>
        private bool HasProjectAccess()
        {
            bool userIsOnProject = new ProjectRepository().GetUserBelongsProjectById(this.LoggedUser.Id, this.currentProject.Id);
            if (!userIsOnProject && currentProject.IsPrivate)
            {
                RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                return false;
            }
            if (!userIsOnProject && LoggedUser.RoleId == (long)ProjectManagement.Model.Enums.Enums.UserRoles.Client)
            {
                RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The role comes from the user's membership row for this project. Without one, an Admin
        /// keeps the global role and anyone else gets role 4. SingleOrDefault expects at most one
        /// membership row per user and project.
        /// </summary>
        private void ManagePermissions()
        {
            long userProjectRoleId = 0;


            var userProject = this.entities.UserProjects.Where(p => p.UserId == this.LoggedUser.Id && p.ProjectId == this.currentProject.Id).SingleOrDefault();

            var project = this.entities.Projects.Where(pr => pr.Id == this.currentProject.Id).SingleOrDefault();

            var permissions = new List<Permission>();
            if (userProject != null)
                userProjectRoleId = (long)userProject.RoleId;
            else
            {
                if (LoggedUser.RoleId == (long)ProjectManagement.Model.Enums.Enums.UserRoles.Admin)
                    userProjectRoleId = LoggedUser.RoleId;
                else
                    userProjectRoleId = 4; // guest !

                
            }

            // set the maximum rights

            permissions = new RolePermissionRepository().GetRolePermissions(userProjectRoleId);
            // Save and New are enabled by the same comma-joined set of permissions.
            this.btnSave.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.TaskEdit 
                + "," + PermissionConstants.TaskNew + "," + PermissionConstants.ProjectEditAll
                );

            this.btnNew.Enabled = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.TaskEdit
                + "," + PermissionConstants.TaskNew + "," + PermissionConstants.ProjectEditAll
                );

                // The page itself requires TaskView or ProjectViewAll, passed as one comma-joined
                // list.
                this.CheckPagePermission(permissions, PermissionConstants.TaskView+ "," + PermissionConstants.ProjectViewAll);
        }
    }
}
