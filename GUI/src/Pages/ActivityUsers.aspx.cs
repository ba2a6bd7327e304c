/*
 * Manages the list of users assigned to one activity of a project, shown in a Telerik grid with an
 * autocomplete box for adding users and a delete column for removing them. Page_Load reads the
 * project and activity from the pid and aid query values, puts them in session, and sends users
 * who lack access, or whose activity belongs to another project, to the error page. It then sets
 * control visibility from the role's permissions. Adding or removing a user saves the change,
 * saves an in-app Message and tries to email that user with the active mail settings. The add and
 * delete handlers parse aid again, so it must stay in the query string on postbacks.
 */
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Resources;
using Repository;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ProjectManagement.Model.Constants;
using Logger = Utilities.IO.Logger;
using URL = Utilities.Net.URL;

namespace GUI.Pages
{
    public partial class ActivityUsers : BasePage
    {
        /// <summary>
        /// These repositories and the entity context are created with the page instance, so each
        /// request gets its own set.
        /// </summary>
        private readonly ProjectRepository _projectRepository = new ProjectRepository();
        private readonly ActivityRepository _activityRepository = new ActivityRepository();
        private readonly MailSettingsRepository _repoMail = new MailSettingsRepository();
        private Project _project = new Project();
        private Activity _activity = new Activity();
        private readonly UserRepository _userRepo = new UserRepository();
        private readonly ProjectManagementEntities _entities = new ProjectManagementEntities();
        /// <summary>
        /// Holds the grid row index as a string while a delete is being confirmed, so it can be
        /// passed to the client script; it is reset to empty once the delete has run.
        /// </summary>
        private string _rowToDelete = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // When the page is reached from a notification, the session back link is pointed at
            // the notifications page.
            if (!string.IsNullOrEmpty(Request.QueryString["Notified"]))
            {
                base.Session["ActivityBackLink"] = null;
                base.Session["ActivityBackLink"] = "/Pages/Notifications.aspx";
            }
            if (!string.IsNullOrEmpty(Request.QueryString["pid"]) && !string.IsNullOrEmpty(Request.QueryString["aid"]))
            {
                // long.Parse throws on a non-numeric pid or aid, so a malformed link fails here
                // instead of reaching the access checks.
                this.Session["CurrentProject"] = this._projectRepository.GetById(long.Parse(Request.QueryString["pid"]));
                base.Session["CurrentActivity"] = this._activityRepository.GetById(long.Parse(Request.QueryString["aid"]));
                if (this.currentProject != null)
                {
                    // Without a logged-in user the request is sent to login, and the current URL
                    // is URL-encoded as ReturnUrl so the user returns to this exact activity.
                    if (this.LoggedUser == null || this.Session["CurrentProject"] == null)
                    {
                        base.Response.Redirect("~/Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(HttpContext.Current.Request.Url.PathAndQuery), true);
                        return;
                    }
                    // Membership alone does not decide access. A non-member is refused only when
                    // the project is private or their global role is ExternalUser; otherwise a
                    // non-member may continue to the permission check.
                    bool belongsToProject = this._projectRepository.GetUserBelongsProjectById(this.LoggedUser.Id, this.currentProject.Id);
                    if (!belongsToProject && this.currentProject.IsPrivate)
                    {
                        this.RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                    }
                    else if (!belongsToProject && this.LoggedUser.RoleId == (long)ERole.ExternalUser)
                    {
                        this.RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                    }
                    Activity requestedActivity = base.Session["CurrentActivity"] as Activity;
                    // Guards against an aid from one project paired with a pid from another, which
                    // would otherwise show the activity under the wrong project.
                    if (requestedActivity != null && requestedActivity.ProjectId != this.currentProject.Id) this.RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                }
            }
            if (this.currentProject == null)
            {
                Logger.LogException(new Exception(ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
            }
            if (!string.IsNullOrEmpty(Request.QueryString["aid"]))
            {
                // _activity is loaded on every request, including postbacks, because the grid data
                // source and the delete message both read it.
                this._activity = this._activityRepository.GetById(long.Parse(Request.QueryString["aid"]));
                if (this._activity != null && this.currentProject != null && this._activity.ProjectId != this.currentProject.Id)
                {
                    Logger.LogException(new Exception(ProjectManagementUI.error_project_pages_unavailable));
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
                    return;
                }
            }
            else
            {
                // A request without aid cannot show anything, so it is logged and redirected the
                // same way as a missing project.
                Logger.LogException(new Exception(ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
            }
            // Runs last, after currentProject and LoggedUser have passed the checks above, because
            // it queries by both of their Ids.
            this.ManagePermissions();
        }
        protected void grdProjectUsers_ItemCommand(object source, Telerik.Web.UI.GridCommandEventArgs e)
        {
            // Deletion takes two postbacks controlled by hdnDeletePitanje. While it does not hold
            // "Pitao", the row index is sent to the client and a RadConfirm is shown with
            // confirmCallBackFn as its callback. Only a postback with "Pitao" in the field
            // performs the delete.
            if (e.CommandName == "Delete")
            {
                if (this.hdnDeletePitanje.Value != "Pitao")
                {
                    _ = e.Item;
                    this._rowToDelete = e.Item.ItemIndex.ToString();
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + this._rowToDelete + "');", addScriptTags: true);
                    this.RadWindowManager1.RadConfirm(ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, ProjectManagementUI.Common_Deleting);
                }
                else if (this.hdnDeletePitanje.Value == "Pitao")
                {
                    if (e.Item is Telerik.Web.UI.GridDataItem gridDataItem)
                    {
                        // The user Id is read from the grid's DataKeyValues at the clicked item's
                        // index, not from the row cells, so the grid must declare Id as a data
                        // key.
                        long num = Convert.ToInt64(((Hashtable)gridDataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"].ToString());
                        try
                        {
                            // The user is removed by user Id and the activity Id from the query
                            // string, and Save commits it before any notification is built.
                            this._activityRepository.DeleteActivityUser(num, long.Parse(Request.QueryString["aid"]));
                            this._activityRepository.Save();
                            this._rowToDelete = string.Empty;
                            // Clearing the stored row index and sending "Nece" to updatePitanjeId
                            // resets the client state, so the next Delete click asks for
                            // confirmation again.
                            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + this._rowToDelete + "');", addScriptTags: true);
                            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript1", "updatePitanjeId('Nece');", addScriptTags: true);

                            var message = new Message
                            {
                                ProjectId = this.currentProject.Id,
                                Url = URL.GetVirtualPathFull() + "/Pages/Project.aspx?aid=" + this._activity.Id + "&pId=" + this._activity.ProjectId,
                                Type = 1,
                                Title = this.currentProject.Name,
                                Body = HttpUtility.HtmlEncode(this.LoggedUser.Name) + " " + ProjectManagementUI.Activity_RemovedYouFromActivity + ": <b>" + HttpUtility.HtmlEncode(this.currentProject.Name) + "</b>",
                                MessagePriority = 2
                            };
                            var text = message.Body;
                            var subject = message.Title;
                            List<string> emailTo = new List<string>();
                            string sendToMail = "";

                            // The grid is rebound from _activity as loaded in Page_Load, before
                            // the notification is saved.
                            SetDataSource(_activity.ActivityUsers);
                            grdProjectUsers.DataBind();

                            // The Message must be saved first so that message.Id is set when the
                            // MessageUser row that links it to the removed user is saved.
                            new GenericRepository<Message>(base.LoggedUser).Save(message);
                            new GenericRepository<MessageUser>(base.LoggedUser).Save(new MessageUser
                            {
                                IsRead = false,
                                MessageId = message.Id,
                                UserId = num
                            });
                            var user = this._userRepo.GetById(num);
                            if (user is ProjectManagement.Model.EntityDataModel.User user2)
                            {
                                emailTo.Add(user.Email);
                                sendToMail = user.Email + ",";
                            }
                            // Mail errors are caught and logged here, so a mail failure does not
                            // undo the delete or skip the grid rebind.
                            try
                            {
                                var ems = this._repoMail.GetActive();
                                var ms = new Utilities.Net.MailSettingsclass
                                {
                                    Host = ems.mailServer,
                                    Port = Convert.ToInt32(ems.mailPort),
                                    DisplayName = ems.DisplayName,
                                    Mail = ems.mailFrom,
                                    Username = ems.mailUsername,
                                    Password = ems.mailPassword,
                                    SSL = ems.protocol
                                };
                                Utilities.Net.MailRequest mailRequest = new Utilities.Net.MailRequest
                                {
                                    ToEmail = sendToMail.TrimEnd(','),
                                    Subject = subject,
                                    Body = text
                                };
                                // Mail is sent only when the active settings are marked validated.
                                // useWebService chooses between the mail service, which takes the
                                // comma-joined string, and direct sending, which takes the list.
                                if (ems.IsMailValidated)
                                {
                                    if (ems.useWebService)
                                    {
                                        Utilities.Net.MailService.SendEmail(mailRequest, ms);
                                    }
                                    else
                                    {
                                        Utilities.Net.EMail.Send(emailTo, subject, text, ms);
                                    }
                                }
                            }
                            catch (Exception ex2)
                            {
                                Logger.LogException(ex2);
                            }
                        }
                        catch (Exception ex3)
                        {
                            // Any failure in the delete or message steps is only logged. Rebind
                            // still runs afterwards, so the grid shows the stored state.
                            Logger.LogException(ex3);
                        }
                        grdProjectUsers.Rebind();
                    }
                }
            }
        }
        protected void grdProjectUsers_OnNeedDataSource(object source, Telerik.Web.UI.GridNeedDataSourceEventArgs e)
        {
            // Telerik raises this whenever the grid needs data, for example on paging, sorting or
            // Rebind. It reuses the _activity loaded in Page_Load.
            this.SetDataSource(this._activity.ActivityUsers);
        }
        protected void btnAddUser_onserverclick(object source, EventArgs e)
        {
            bool flag = false;
            // An empty autocomplete box ends the handler, with no database work and no rebind.
            if (this.radAddUserAutocomplete.Entries == null || this.radAddUserAutocomplete.Entries.Count == 0)
            {
                return;
            }
            // The activity is loaded again by aid here, so the duplicate check compares against
            // the users stored now, not those cached in _activity.
            Activity activityModel = this._activityRepository.GetById(long.Parse(Request.QueryString["aid"]));
            try
            {
                foreach (Telerik.Web.UI.AutoCompleteBoxEntry entry in this.radAddUserAutocomplete.Entries)
                {
                    bool flag2 = false;
                    foreach (ActivityUser item in activityModel.ActivityUsers.ToList())
                    {
                        // Compares as strings: an entry value "17" matches a UserId of 17, but a
                        // value such as "017" would not match and would be added.
                        if (entry.Value == item.UserId.ToString())
                        {
                            flag2 = true;
                        }
                    }
                    if (flag2)
                    {
                        continue;
                    }
                    // Each new entry is saved straight away through its own repository call, so
                    // users added earlier in the loop stay saved even if a later entry throws.
                    var activityUser = new ActivityUser
                    {
                        UserId = long.Parse(entry.Value),
                        ActivityId = activityModel.Id
                    };
                    string sendToMail = "";

                    new GenericRepository<ActivityUser>(base.LoggedUser).Save(activityUser);
                    var user2 = this._userRepo.GetById(activityUser.UserId);
                    var message = new Message
                    {
                        ProjectId = activityModel.ProjectId,
                        Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/Activity.aspx?aid=" + activityModel.Id + "&Notified=true",
                        Type = 1,
                        Title = activityModel.Name,
                        MessagePriority = 2
                    };
                    // The notification URL carries Notified=true, so opening it through Page_Load
                    // sets the back link to the notifications page.
                    message.Body = MessageHelper.GetNotificationBody(LoggedUser.Name, ProjectManagementUI.Activity_AddedYouOnActivity, message.Url, this._activity.Name, "");
                    new GenericRepository<Message>(base.LoggedUser).Save(message);
                    // The MessageUser link is saved only when user2 differs from LoggedUser. The
                    // Message itself is saved in either case.
                    if (user2 != LoggedUser)
                    {
                        new GenericRepository<MessageUser>(base.LoggedUser).Save(new MessageUser
                        {
                            IsRead = false,
                            MessageId = message.Id,
                            UserId = activityUser.UserId
                        });
                    }
                    // message2 is never saved. It only supplies the email subject and body, built
                    // by GetMessageBody with a URL that has no Notified flag.
                    var message2 = new Message
                    {
                        ProjectId = activityModel.ProjectId,
                        Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/Activity.aspx?aid=" + activityModel.Id,
                        Type = 1,
                        Title = activityModel.Name,
                        MessagePriority = 2
                    };
                    message2.Body = MessageHelper.GetMessageBody(LoggedUser.Name, ProjectManagementUI.Activity_AddedYouOnActivity, message2.Url, this._activity.Name, activityModel.Name);
                    var text = message2.Body;
                    var subject = message2.Title;
                    List<string> emailTo = new List<string>();
                    if (user2 is ProjectManagement.Model.EntityDataModel.User user)
                    {
                        emailTo.Add(user.Email);
                        sendToMail = user.Email + ",";
                    }
                    try
                    {
                        var ems = this._repoMail.GetActive();
                        var ms = new Utilities.Net.MailSettingsclass
                        {
                            Host = ems.mailServer,
                            Port = Convert.ToInt32(ems.mailPort),
                            DisplayName = ems.DisplayName,
                            Mail = ems.mailFrom,
                            Username = ems.mailUsername,
                            Password = ems.mailPassword,
                            SSL = ems.protocol
                        };
                        Utilities.Net.MailRequest mailRequest = new Utilities.Net.MailRequest
                        {
                            ToEmail = sendToMail.TrimEnd(','),
                            Subject = subject,
                            Body = text
                        };
                        if (ems.IsMailValidated)
                        {
                            if (ems.useWebService)
                            {
                                Utilities.Net.MailService.SendEmail(mailRequest, ms);
                            }
                            else
                            {
                                Utilities.Net.EMail.Send(emailTo, subject, text, ms);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A mail failure is logged for this entry only, and the loop goes on to
                        // the next user.
                        Logger.LogException(ex);
                    }
                    // flag records that at least one user was added, so the reload and rebind
                    // below run only when something changed.
                    flag = true;
                }
                if (flag)
                {
                    // _activity is refreshed by Id so that ActivityUsers includes the rows just
                    // saved before the grid is rebound.
                    this._activity = this._activityRepository.GetById(this._activity.Id);
                    SetDataSource(this._activity.ActivityUsers);
                    this.grdProjectUsers.DataBind();
                }
            }
            catch (Exception ex2)
            {
                // This outer catch also stops the loop, for example when an entry value is not a
                // number. Users saved before the failure remain saved.
                Logger.LogException(ex2);
            }
        }
        /// <summary>
        /// Turns the ActivityUser link rows into their User entities for the grid. A null
        /// collection gives an empty list, so the grid shows no rows.
        /// </summary>
        private void SetDataSource(System.Data.Objects.DataClasses.EntityCollection<ActivityUser> activityUsers)
        {
            List<ProjectManagement.Model.EntityDataModel.User> list = new List<ProjectManagement.Model.EntityDataModel.User>();
            if (activityUsers != null)
            {
                foreach (ActivityUser item in activityUsers.ToList())
                {
                    list.Add(item.User);
                }
            }
            if (list != null)
            {
                this.grdProjectUsers.DataSource = list;
            }
        }
        private void ManagePermissions()
        {
            long roleId = 0L;
            // SingleOrDefault returns null when the user is not a member of the project and throws
            // if more than one UserProjects row matches.
            var userProject = this._entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            this._entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> source = new List<Permission>();
            // A project membership role takes priority. Otherwise an Admin keeps their own role
            // id, and anyone else falls back to role id 4. For example, a non-member whose role is
            // not Admin gets 4.
            roleId = userProject != null ? userProject.RoleId : ((LoggedUser.RoleId == (long)ERole.Admin) ? LoggedUser.RoleId : 4L);
            source = new RolePermissionRepository().GetRolePermissions(roleId);
            // The add button and the grid's DeleteColumn are shown or hidden separately, depending
            // on whether the role has the new or the delete permission.
            this.btnAddUser.Visible = GuiHelpers.UserHasPermissions(source, PermissionConstants.ActivityUserNew);
            this.grdProjectUsers.MasterTableView.GetColumn("DeleteColumn").Visible = GuiHelpers.UserHasPermissions(source, PermissionConstants.ActivityUserDelete);
            // The two permission constants are joined with a comma into one string, and
            // CheckPagePermission decides from them whether the page may be viewed.
            this.CheckPagePermission(source, PermissionConstants.ActivityUserView + "," + PermissionConstants.ProjectViewAll);
        }
        protected void btnDelete_Command(object sender, CommandEventArgs e)
        {
        }
    }
}
