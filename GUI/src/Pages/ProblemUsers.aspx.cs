/*
 * Manages which users are linked to one problem in a project. Page_Load loads the project and
 * problem from the query string into session, checks access, and then sets the add and delete
 * controls from the user's role permissions. The Telerik grid lists only active links (no
 * DeactivationDate) from currentProblem.ProblemUsers and is rebound after each change. Adding
 * saves a ProblemUser per autocomplete entry, and removing needs two postbacks coordinated by a
 * hidden field and client scripts. Both paths store an in-app message for the affected user and
 * try to e-mail them, logging mail failures without undoing the saved change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using System.Data.Objects.DataClasses;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using GUI.Shared;
using Resources;
using GUI.Helpers;
using Utilities.Net;

namespace GUI.Pages
{
    public partial class ProblemUsers : BasePage
    {
        #region Constants ...
        /// <summary>
        /// Context used only by ManagePermissions to read the user's role within the current
        /// project.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        private ProjectRepository repopr = new ProjectRepository();
        private ProblemRepository repo = new ProblemRepository();
        private UserRepository userRepo = new UserRepository();
        private MailSettingsRepository repoMail = new MailSettingsRepository();
        /// <summary>
        /// Row index of the item awaiting delete confirmation, passed to the client updateRowId
        /// script. It is an instance field, so it only carries a value within a single request.
        /// </summary>
        string Zabrisanje = "";
        #endregion
        #region Events ...
        /// <summary>
        /// Runs before the event handlers, in a fixed order: back link, loading session objects
        /// from the query string, the project check, then ManagePermissions, which needs a current
        /// project.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {


            //Handle back navigation in browser
            if (!string.IsNullOrEmpty(Request.QueryString["Notified"]))
            {
                // When the request carries Notified, the back link points to the Notifications
                // page so backing out returns the user there.
                Session["ProblemBackLink"] = null;
                Session["ProblemBackLink"] = "/Pages/Notifications.aspx";
            }

            //Handle User to update current Session objects (Project and Problem) according to Query String parameters
            if (!string.IsNullOrEmpty(Request.QueryString["pid"]) && !string.IsNullOrEmpty(Request.QueryString["problemId"]))
            {
                // Both ids must be present for the session objects to be replaced; a non-numeric
                // value makes long.Parse throw, which is not caught here.
                Session["CurrentProject"] = repopr.GetById(long.Parse(Request.QueryString["pid"]));
                Session["CurrentProblem"] = repo.GetById(long.Parse(Request.QueryString["problemId"]));
                // The checks apply in order: a missing problem or one from another project is
                // rejected first, then private projects for non-members, then Viewer-role users
                // who are not members.
                if (currentProject.Id > 0)
                {
                    //Handle out of scope permission for project user doesn't belong (exc. SuperAdmins)
                    bool relationExists = repopr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                    if (currentProblem == null || currentProblem.ProjectId != currentProject.Id)
                    {
                        // Covers a problemId that does not resolve or that points to a problem
                        // outside the given project.
                        RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                    }
                    else if (!relationExists && currentProject.IsPrivate == true)
                    {
                        RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);  //If the project is not public of which the user doesn't belong to - redirect to platform
                    }
                    else if (!relationExists && LoggedUser.RoleId == (long)ProjectManagement.Model.EntityDataModel.User.UserRoles.Viewer)
                    {
                        RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);  //If the project is not public of which the user doesn't belong to - redirect to platform
                    }
                }
            }
            //Handle user if no project has been selected
            if (currentProject == null || currentProject.Id == 0)
            {
                // Reached both when no project came from the query string or session and when the
                // project has id 0; the condition is logged as an exception before the redirect.
                Utilities.IO.Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
            }
            // Runs on every request, including postbacks, so control visibility and the page
            // permission check are always applied.
            ManagePermissions();
        }
        /// <summary>
        /// Delete takes two postbacks. On the first, the hidden field is not 'Pitao', so the row
        /// index is sent to the client and a RadConfirm with confirmCallBackFn is shown. The delete
        /// only runs on a later postback where the field reads 'Pitao'.
        /// </summary>
        protected void grdProblemUsers_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    GridItem item = e.Item;
                    Zabrisanje = e.Item.ItemIndex.ToString();
                    ScriptManager.RegisterClientScriptBlock(Page, GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                    RadWindowManager1.RadConfirm(Resources.ProjectManagementUI.Common_DeletingConfirm,
                        "confirmCallBackFn", 300, 200, null, Resources.ProjectManagementUI.Common_Deleting);
                    return;
                }
                else if (hdnDeletePitanje.Value == "Pitao")
                {
                    GridDataItem item = e.Item as GridDataItem;
                    if (item != null)
                    {
                        // The grid is bound to User entities (see SetDataSource), so the Id data
                        // key is the user's id, not the ProblemUser id.
                        long userId = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                        try
                        {
                            // Captured before the delete so the removed user's id is still
                            // available for the notification. If no active link exists, this is
                            // null, and the later UserId access throws after the delete has been
                            // saved; the outer catch logs it.
                            var oldProblemUser = currentProblem.ProblemUsers.FirstOrDefault(tu => tu.UserId == userId && tu.DeactivationDate == null);

                            // Uses problemId from the query string rather than currentProblem.Id;
                            // if the parameter is absent, long.Parse throws and the outer catch
                            // logs it.
                            repo.DeleteProblemUser(userId, long.Parse(Request.QueryString["problemId"]));
                            repo.Save();
                            Zabrisanje = string.Empty;

                            // Clears the stored row index on the client and sets the hidden field
                            // to 'Nece', so the next Delete asks for confirmation again.
                            ScriptManager.RegisterClientScriptBlock(Page, GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                            ScriptManager.RegisterClientScriptBlock(Page, GetType(), "Myscript1", "updatePitanjeId('Nece');", true);


                            // Rebinds within this postback instead of waiting for NeedDataSource.
                            SetDataSource(currentProblem.ProblemUsers);
                            grdProblemUsers.DataBind();

                            #region NOTIFIKACIJE

                            // The in-app message links to the project page, not the problem page,
                            // because the user no longer belongs to the problem.
                            var m = new Message();
                            m.ProjectId = currentProject.Id;
                            m.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/Project.aspx?pid=" + currentProject.Id.ToString();

                            m.Type = 1;
                            m.Title = currentProject.Name + " - " + currentProblem.Name;

                            // The user and problem names are HTML-encoded because the body is
                            // stored as HTML; the resource text is inserted as is.
                            m.Body = System.Web.HttpUtility.HtmlEncode(LoggedUser.Name) + " " + Resources.ProjectManagementUI.Problem_RemovedYouFromProblem + System.Web.HttpUtility.HtmlEncode(currentProblem.Name) + "</b>";


                            m.MessagePriority = 2;
                            string message = m.Body;
                            string subjekt = m.Title;
                            List<string> emailovi = new List<string>();
                            string emailTo = "";

                            //save message
                            new GenericRepository<Message>(LoggedUser).Save(m);


                            //save current user
                            new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser
                            {
                                IsRead = false,
                                MessageId = m.Id,
                                UserId = oldProblemUser.UserId
                            });
                          
                            //EMAIL 
                           

                            User user = userRepo.GetById(oldProblemUser.UserId);

                            // If the user record is missing, the recipient list stays empty and
                            // emailTo stays "", but a send is still attempted below.
                            if (user != null)
                            {
                                emailovi.Add(user.Email);
                                emailTo = user.Email + ",";
                            }


                            //insert eproblemnstance mail settings and determine if the mail validation has been done
                            try
                            {

                                // A null active setting or a non-numeric port throws here; the
                                // inner catch logs it, so the delete and in-app message still
                                // stand.
                                Mailsetting mailSettings = repoMail.GetActive();

                                MailSettingsclass postavkemaila = new MailSettingsclass();
                                postavkemaila.Host = mailSettings.mailServer;
                                postavkemaila.Port = Convert.ToInt32(mailSettings.mailPort);
                                postavkemaila.DisplayName = mailSettings.DisplayName;
                                postavkemaila.Mail = mailSettings.mailFrom;
                                postavkemaila.Username = mailSettings.mailUsername;
                                postavkemaila.Password = mailSettings.mailPassword;
                                postavkemaila.SSL = mailSettings.protocol;

                              

                                // The trailing comma added per recipient is trimmed so the
                                // web-service path gets a plain comma-separated address string.
                                MailRequest zahtev = new MailRequest
                                {

                                    ToEmail = emailTo.TrimEnd(new char[] { ',' }),
                                    Subject = subjekt,
                                    Body = message
                                };


                                // Mail goes out only once the settings are validated. The web
                                // service takes the MailRequest, while direct sending takes the
                                // address list, subject and body separately.
                                if (mailSettings.IsMailValidated)
                                {

                                    if (mailSettings.useWebService)
                                    {

                                        MailService.SendEmail(zahtev, postavkemaila);

                                    }
                                    else
                                    {
                                        Utilities.Net.EMail.Send(emailovi, subjekt, message, postavkemaila);

                                    }
                                }


                            }
                            catch (Exception ex)
                            {
                                // Mail errors are only logged; nothing saved before this point is
                                // rolled back.
                                Utilities.IO.Logger.LogException(ex);


                            }

                            #endregion NOTIFIKACIJE
                        }
                        catch (Exception ex)
                        {
                            // Any failure before the rebind leaves the grid showing its previous
                            // data for this response.
                            Utilities.IO.Logger.LogException(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Telerik raises this whenever the grid needs data, for example on first load, paging or
        /// sorting, so it always reads the current problem's collection.
        /// </summary>
        protected void grdProblemUsers_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            SetDataSource(currentProblem.ProblemUsers);
        }

        /// <summary>
        /// A null collection leaves the grid's DataSource unchanged.
        /// </summary>
        private void SetDataSource(EntityCollection<ProblemUser> problemUsers)
        {
            if (problemUsers != null)
            {
                // Only links without a DeactivationDate are shown, projected to their User
                // entities, which makes the grid's Id key the user id used by the delete handler.
                grdProblemUsers.DataSource = problemUsers.Where(tu => tu.DeactivationDate == null).Select(tu => tu.User).ToList();
            }
        }
        /// <summary>
        /// Adds each autocomplete entry as a problem user. Entries that already have an active link
        /// are skipped, and every user actually added gets an in-app notification and an e-mail.
        /// </summary>
        protected void btnAddUser_onserverclick(object source, EventArgs e)
        {
            // Set once at least one link has been created, so the problem is reloaded and the grid
            // rebound only when something changed.
            bool passedOne = false;
            if (radAddUserAutocomplete.Entries != null && radAddUserAutocomplete.Entries.Count > 0)
            {
                try
                {
                    //Loop throw all AutoCompleteBox entries to add problem user (currently implemented with no multiple selection)
                    foreach (AutoCompleteBoxEntry entry in radAddUserAutocomplete.Entries)
                    {
                        //Handle user duplication when entity does not exist
                        if (!currentProblem.ProblemUsers.Any(tu => tu.UserId.ToString() == entry.Value && tu.DeactivationDate == null))
                        {
                            //Create DB entry for problem user
                            ProblemUser pu = new ProblemUser();
                            // entry.Value holds the user id as a string; the duplicate check above
                            // compares it against UserId.ToString().
                            pu.UserId = long.Parse(entry.Value);
                            pu.ProblemId = currentProblem.Id;
                            new GenericRepository<ProblemUser>(LoggedUser).Save(pu);

                            User user = userRepo.GetById(long.Parse(entry.Value));


                            #region INSERT NOTIFICATION AUTHORIZED PERSON

                            // In-app notification for the added user. Its URL opens the problem
                            // page with Notified=true.
                            var m = new Message();
                            m.ProjectId = currentProject.Id;
                            m.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/ProjectProblem.aspx?problemId=" + currentProblem.Id.ToString() + "&pid=" + currentProject.Id.ToString() + "&Notified=true";

                            m.Type = 1;
                            m.Title = currentProblem.Name;

                            m.MessagePriority = 2;
                            // GetNotificationBody builds the in-app text, while the e-mail below
                            // uses GetMessageBody with the same arguments.
                            m.Body = MessageHelper.GetNotificationBody(LoggedUser.Name, Resources.ProjectManagementUI.Problem_AddedYouOnProblem, m.Url, currentProblem.Name, "");
                            //save message
                            new GenericRepository<Message>(LoggedUser).Save(m);

                            //current user
                            new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser
                            {
                                IsRead = false,
                                MessageId = m.Id,
                                UserId = long.Parse(entry.Value)
                            });
                            #endregion INSERT NOTIFICATION AUTHORIZED PERSON

                            #region INSERT ADDED MESSAGE


                            // messageModel is never saved; it only supplies the subject and body
                            // for the e-mail.
                            Message messageModel = new Message();
                            messageModel.ProjectId = currentProject.Id;
                            messageModel.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/ProjectProblem.aspx?problemId=" + currentProblem.Id.ToString() + "&pid=" + currentProject.Id.ToString();


                            messageModel.Type = 1;
                            messageModel.Title = currentProblem.Name;

                            messageModel.MessagePriority = 2;
                            // The e-mail body links to m.Url, which includes Notified=true, not to
                            // messageModel.Url.
                            messageModel.Body = MessageHelper.GetMessageBody(LoggedUser.Name, Resources.ProjectManagementUI.Problem_AddedYouOnProblem, m.Url, currentProblem.Name, "");
                            string message = messageModel.Body;
                            string subjekt = messageModel.Title;
                            List<string> emailovi = new List<string>();
                            string emailTo = "";


                            // A missing user leaves emailovi empty and emailTo "", and the send
                            // below is still attempted.
                            if (user != null)
                            {
                                emailovi.Add(user.Email);
                                emailTo = user.Email + ",";
                            }


                            //insert eproblemnstance mail settings and determine if the mail validation has been done
                            try
                            {

                                // As in the delete handler, bad or missing mail settings throw
                                // here and are logged without affecting the saved link or message.
                                Mailsetting mailSettings = repoMail.GetActive();

                                MailSettingsclass postavkemaila = new MailSettingsclass();
                                postavkemaila.Host = mailSettings.mailServer;
                                postavkemaila.Port = Convert.ToInt32(mailSettings.mailPort);
                                postavkemaila.DisplayName = mailSettings.DisplayName;
                                postavkemaila.Mail = mailSettings.mailFrom;
                                postavkemaila.Username = mailSettings.mailUsername;
                                postavkemaila.Password = mailSettings.mailPassword;
                                postavkemaila.SSL = mailSettings.protocol;


                                MailRequest zahtev = new MailRequest
                                {

                                    ToEmail = emailTo.TrimEnd(new char[] { ',' }),
                                    Subject = subjekt,
                                    Body = message
                                };


                                if (mailSettings.IsMailValidated)
                                {

                                    if (mailSettings.useWebService)
                                    {

                                        MailService.SendEmail(zahtev, postavkemaila);

                                    }
                                    else
                                    {
                                        Utilities.Net.EMail.Send(emailovi, subjekt, message, postavkemaila);

                                    }
                                }


                            }
                            catch (Exception ex)
                            {
                                Utilities.IO.Logger.LogException(ex);


                            }


                            #endregion INSERT ADDED MESSAGE


                            // Reached only for an entry that was not already an active member.
                            passedOne = true;
                        }
                    }
                    //Handle data overwriting when changes have been made
                    if (passedOne)
                    {
                        // Reloads the problem from the repository so the newly saved links are
                        // included when the grid is rebound.
                        currentProblem = repo.GetById(currentProblem.Id);
                        SetDataSource(currentProblem.ProblemUsers);
                        grdProblemUsers.DataBind();
                    }

                }
                
                catch (Exception ex)
                {
                    // A failure partway through the loop keeps the users already saved, and the
                    // grid is not rebound in this response.
                    Utilities.IO.Logger.LogException(ex);
                }
            }
        }
        #endregion
        #region Private methods ...
        /// <summary>
        /// Picks one role and applies its permissions. The user's role in this project takes
        /// precedence; otherwise a global SuperAdministrator keeps that role, and anyone else is
        /// treated as Manager.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;
            // SingleOrDefault throws if more than one UserProjects row matches the user and
            // project; Page_Load does not catch it.
            var pr = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();

            List<Permission> permissions = new List<Permission>();

            if (pr != null)
            {
                roleId = pr.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ProjectManagement.Model.EntityDataModel.User.UserRoles.SuperAdministrator)
            {
                roleId = LoggedUser.RoleId;
            }
            else
            {
                // For example, a global Viewer with no UserProjects row for this project is
                // evaluated with Manager permissions here.
                roleId = (long)ProjectManagement.Model.EntityDataModel.User.UserRoles.Manager;
            }

            permissions = new RolePermissionRepository().GetRolePermissions(roleId);

            // The permission names are passed as one comma-joined string, and the same pattern is
            // used for the delete column and the page check below.
            btnAddUser.Visible = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectUsersNew + "," + PermissionConstants.ProjectEditAll + "," + PermissionConstants.ProjectProblemsEdit);
            ((GridButtonColumn)grdProblemUsers.MasterTableView.GetColumn("DeleteColumn")).Visible = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectUsersDelete + "," + PermissionConstants.ProjectEditAll + "," + PermissionConstants.ProjectProblemsEdit);
            // Decides whether the page may be viewed at all, using the view permissions plus
            // ProjectProblemsEdit.
            CheckPagePermission(permissions, PermissionConstants.ProjectUsersView + "," + PermissionConstants.ProjectViewAll + "," + PermissionConstants.ProjectProblemsEdit);
        }
        #endregion

    }
}
