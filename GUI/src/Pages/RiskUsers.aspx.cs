/*
 * Code-behind for a page that lists the active users assigned to one risk of a project, and lets
 * permitted users add or remove them. Page_Load checks query-string context and project access,
 * then ManagePermissions turns the user's project role into button and column visibility. The grid
 * is filled through SetDataSource from currentRisk.RiskUsers, both on NeedDataSource and after
 * each change. Adding and removing save a notification Message and MessageUser for the affected
 * user, then try to email them through the active mail settings; mail failures are logged without
 * undoing the saved changes.
 */
using GUI.Helpers;
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ProjectManagement.Model.EntityDataModel;
using Resources;
using Telerik.Web.UI;
using Repository;
using Utilities.IO;
using ProjectManagement.Model.Constants;
namespace GUI.Pages
{
    public partial class RiskUsers : Shared.BasePage
    {
        /// <summary>
        /// Repository instances are created per page request; the add and remove handlers also save
        /// through separate GenericRepository instances, which is why currentRisk is reloaded after
        /// adding.
        /// </summary>
        private ProjectRepository repopr = new ProjectRepository();
        RiskRepository repo = new RiskRepository();
        UserRepository userRepo = new UserRepository();
        MailSettingsRepository repoMail = new MailSettingsRepository();
        /// <summary>
        /// Separate entity context used only by ManagePermissions to read the membership row and
        /// project.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        /// <summary>
        /// The checks after the query-string block read currentProject and currentRisk, which this
        /// method does not assign itself.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //redirektovanje na notifications u cilju funkcionalnosti nazad na pocetnu
            if (!string.IsNullOrEmpty(Request.QueryString["Notified"]))
            {
                // A link carrying Notified=true (such as the add notification's URL) sets the back
                // link to the notifications page.
                Session["RiskBackLink"] = null;
                Session["RiskBackLink"] = "/Pages/Notifications.aspx";
            }
            //ako postoji project id u query stringu
            if (!string.IsNullOrEmpty(Request.QueryString["pid"]))
            {

                if (!string.IsNullOrEmpty(Request.QueryString["riskId"]))
                {
                    // Both pid and riskId must be numeric, since long.Parse throws on anything
                    // else and nothing here catches it.
                    Session["CurrentProject"] = repopr.GetById(long.Parse(Request.QueryString["pid"]));
                    Session["CurrentRisk"] = repo.GetById(long.Parse(Request.QueryString["riskId"]));
                    // A risk that belongs to a different project than pid is refused, so a risk
                    // cannot be opened under an unrelated project.
                    if (currentRisk != null && currentRisk.ProjectId != currentProject.Id)
                    {
                        RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                    }

                    if (currentProject.Id > 0)
                    {
                        // Non-members are refused on private projects, and non-member external
                        // users are refused on any project; other non-members of public projects
                        // pass.
                        bool LoggedUserBelongToProject = repopr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                        //Administratoru nije potrebno da provrijeri da li je  na projektu
                        if (!LoggedUserBelongToProject && currentProject.IsPrivate)
                        {
                            RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                        }
                        else if (!LoggedUserBelongToProject && LoggedUser.RoleId == (long)ERole.ExternalUser)
                        {
                            RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                        }
                    }
                }
            }
            // Pages are unavailable without a selected project, or when it is archived or
            // deactivated; the reason is logged before redirecting.
            if (currentProject == null || currentProject.Id == 0 || currentProject.IsArchived == true || currentProject.DeactivationDate != null)
            {
                Logger.LogException(new Exception(ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
            }


            // Runs on every request, including postbacks, so the permission checks in the grid and
            // button handlers below always see current visibility.
            ManagePermissions();
        }
        /// <summary>
        /// Deletion takes two postbacks, told apart by the hidden field hdnDeletePitanje.
        /// </summary>
        protected void grdRiskUsers_OnItemCommand(object source, GridCommandEventArgs e)
        {
           
            if (e.CommandName == "Delete")
            {
                GridButtonColumn deleteColumn = grdRiskUsers.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn;
                // Repeats the permission outcome from ManagePermissions, so a Delete command
                // posted while the column is hidden does nothing.
                if (deleteColumn == null || !deleteColumn.Visible)
                {
                    return;
                }
                // First pass: the row index is sent to the client with updateRowId and a confirm
                // dialog is opened whose callback is confirmCallBackFn; nothing is deleted yet.
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    GridDataItem item = e.Item as GridDataItem;
                    Zabrisanje = e.Item.ItemIndex.ToString();
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);

                    RadWindowManager2.RadConfirm(ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, ProjectManagementUI.Common_Deleting);
                }
                else if (hdnDeletePitanje.Value == "Pitao")
                {
                    GridDataItem item = e.Item as GridDataItem;
                    if (item != null)
                    {
                        // The grid rows are User entities (see SetDataSource), so this key is a
                        // user Id, not a RiskUser Id; DeleteRiskUser takes it together with the
                        // risk Id.
                        long Id = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                        try
                        {
                            // Looked up before the delete so the removed user's active assignment
                            // can still be found and its UserId used for the notification.
                            RiskUser riskUser = currentRisk.RiskUsers.FirstOrDefault(tu => tu.UserId == Id && tu.DeactivationDate == null);
                            repo.DeleteRiskUser(Id, currentRisk.Id);
                            repo.Save();

                            Zabrisanje = string.Empty;
                            // Clears the stored row index and resets the client question state;
                            // the two scripts use different keys because RegisterClientScriptBlock
                            // ignores a second block with the same type and key.
                            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript1", "updatePitanjeId('Nece');", true);


                            SetDataSource(currentRisk.RiskUsers);
                            grdRiskUsers.DataBind();

                            //add notification and email
                            Message message = new Message();

                            message.ProjectId = currentProject.Id;
                            // The removal notice links to the project page instead of the risk
                            // page.
                            message.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/Project.aspx?pid=" + currentProject.Id;
                            message.Type = 1; //info - 1, warning - 2, task - 3
                            message.Title = currentProject.Name+" - "+ currentRisk.Name;
                            message.MessagePriority = 2; //low - 0, mid - 1, high - 2

                            // Names are HTML-encoded because they are inserted into an HTML body.
                            message.Body = HttpUtility.HtmlEncode(LoggedUser.Name) + " " + ProjectManagementUI.Message_RemovedYouFromRisk + HttpUtility.HtmlEncode(currentRisk.Name)+"</b>";
                       var Body = message.Body;
                            var Title = message.Title;
                            
                            MessageUser messageUser = new MessageUser();
                            List<string> receipients = new List<string>();
                            string receipientsMail = "";

                            GenericRepository<Message> repoSavingMessage = new GenericRepository<Message>(LoggedUser);
                            // The message is saved first so its generated Id can be copied into
                            // MessageUser.MessageId.
                            repoSavingMessage.Save(message);
                            GenericRepository<MessageUser> repoSavingMessageUser= new GenericRepository<MessageUser>(LoggedUser);
                            messageUser.IsRead = false; 
                            messageUser.MessageId = message.Id;
                            messageUser.UserId = riskUser.UserId; 
                            repoSavingMessageUser.Save(messageUser);
                            var riskUserAccount = userRepo.GetById(riskUser.UserId);
                            if (riskUserAccount != null)
                            {
                                receipients.Add(riskUserAccount.Email);

                                // Recipient string is built with a trailing comma that TrimEnd
                                // removes: "a@x" becomes "a@x," then "a@x". If the account is not
                                // found, ToEmail is empty and the recipient list has no entries.
                                receipientsMail = riskUserAccount.Email + ",";
                            }
                            // Mail errors are caught here so they are logged without reaching the
                            // outer catch; the delete and notification are already saved.
                            try
                            {
                                var mailSetting = repoMail.GetActive();
                                Utilities.Net.MailSettingsclass newMail = new Utilities.Net.MailSettingsclass()
                                {
                                    Host = mailSetting.mailServer,
                                    Port = System.Convert.ToInt32(mailSetting.mailPort),
                                    DisplayName = mailSetting.DisplayName,
                                    Mail = mailSetting.mailFrom,
                                    Username = mailSetting.mailUsername,
                                    Password = mailSetting.mailPassword,
                                    SSL = mailSetting.protocol
                                };
                                Utilities.Net.MailRequest mailREq;
                                mailREq = new Utilities.Net.MailRequest();
                                mailREq.ToEmail = receipientsMail.TrimEnd(',');
                                mailREq.Subject = Title;
                                mailREq.Body = Body;
                                // Mail goes out only when the active settings are validated;
                                // useWebService chooses between the MailService request and a
                                // direct EMail.Send with the recipient list.
                                if (mailSetting.IsMailValidated == true)
                                {
                                    if (mailSetting.useWebService == true)
                                    {
                                        Utilities.Net.MailService.SendEmail(mailREq, newMail);
                                    }
                                    else
                                    {
                                        Utilities.Net.EMail.Send(receipients, Title, Body, newMail);
                                    }
                                }
                            }
                            catch (Exception exc)
                            {
                                Logger.LogException(exc);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.LogException(ex);
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Telerik raises this when the grid needs data, for example on paging or rebinding.
        /// </summary>
        protected void grdRiskUsers_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {          
                SetDataSource(currentRisk.RiskUsers);
        }
        /// <summary>
        /// A null collection leaves the grid's DataSource unchanged. Only assignments without a
        /// DeactivationDate are shown, projected to their User entities, so removed users disappear
        /// while their rows remain.
        /// </summary>
        private void SetDataSource(EntityCollection<RiskUser> riskUsers)
        {
            if (riskUsers != null)
            {
                grdRiskUsers.DataSource = riskUsers.Where(tu => tu.DeactivationDate == null).Select(tu => tu.User).ToList();
            }
        }
        /// <summary>
        /// Each selected autocomplete entry becomes one RiskUser, with an in-app notification and
        /// an email; the grid is refreshed once after the loop.
        /// </summary>
        protected void btnAddUser_onserverclick(Object source, EventArgs e)
        {
            bool addUserSuccess = false;
            // Mirrors ManagePermissions: without ProjectRiskNew the button is disabled and a
            // posted click returns here.
            if (btnAddUser.Disabled)
            {
                return;
            }
            if (radAddUserAutocomplete.Entries == null || radAddUserAutocomplete.Entries.Count == 0)
            {
                return;
            }
            try
            {
                foreach (var entry in radAddUserAutocomplete.Entries)
                {
                    
                    // Entry values are compared as strings against UserId.ToString(); users
                    // already actively assigned are skipped without any message.
                    if (!currentRisk.RiskUsers.Any(tu => tu.UserId.ToString() == entry.Value && tu.DeactivationDate == null))
                    {
                        var riskUser = new RiskUser();
                        riskUser.UserId = long.Parse(entry.Value);
                        riskUser.RiskId = currentRisk.Id;

                        var tu = new GenericRepository<RiskUser>(LoggedUser);
                        tu.Save(riskUser);
                        addUserSuccess = true;
                        Message message = new Message();
                        var receipient = userRepo.GetById(riskUser.UserId);
                        message.ProjectId = currentProject.Id;
                        // The notification URL carries Notified=true so that opening it routes the
                        // back link to the notifications page in Page_Load.
                        message.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/ProjectRisk.aspx?riskId=" + currentRisk.Id + "&pid=" + currentProject.Id + "&Notified=true";
                        message.Type = 1; //info - 1, warning - 2, task - 3
                        message.Title =  currentRisk.Name;
                        message.MessagePriority = 2; //low - 0, mid - 1, high - 2

                        // Two bodies are built: this one via GetNotificationBody for the saved
                        // in-app message, and message2's via GetMessageBody for the email only.
                        message.Body = MessageHelper.GetNotificationBody(LoggedUser.Name, ProjectManagementUI.Message_AddedYouOnRisk, message.Url, currentRisk.Name, "");
                        GenericRepository<Message> repoSaving = new GenericRepository<Message>(LoggedUser);
                        repoSaving.Save(message);

                        //sada messageuser
                        MessageUser messageUser = new MessageUser();
                        GenericRepository<MessageUser> repoMesageUserSaving = new GenericRepository<MessageUser>(LoggedUser);
                        messageUser.IsRead = false;
                        messageUser.MessageId = message.Id;
                        messageUser.UserId = riskUser.UserId;
                        repoMesageUserSaving.Save(messageUser);


                        //sad mail nakon messagu2
                        Message message2 = new Message();
                        message2.ProjectId = currentProject.Id;
                        message2.Url = Utilities.Net.URL.GetVirtualPathFull()  + "/Pages/ProjectRisk.aspx?riskId=" + currentRisk.Id + "&pid=" + currentProject.Id;
                        message2.Type = 1; //info - 1, warning - 2, task - 3
                        message2.Title =currentRisk.Name;
                        message2.MessagePriority = 2; //low - 0, mid - 1, high - 2

                        message2.Body = MessageHelper.GetMessageBody(LoggedUser.Name, ProjectManagementUI.Message_AddedYouOnRisk, message2.Url, currentRisk.Name, "");
                        var Body = message2.Body;
                        var Title = message2.Title;

                        List<string> receipients = new List<string>();
                        string receipientsMail = "";
                        if (receipient != null)
                        {
                            receipients.Add(receipient.Email);

                            receipientsMail = receipient.Email + ",";
                        }
                    
                        // A mail failure for one user is logged and the loop continues with the
                        // next entry, keeping the assignment and notification already saved.
                        try
                        {
                            Mailsetting mailSetting = repoMail.GetActive();
                            Utilities.Net.MailSettingsclass newMail = new Utilities.Net.MailSettingsclass()
                            {
                                Host = mailSetting.mailServer,
                                Port = System.Convert.ToInt32(mailSetting.mailPort),
                                DisplayName = mailSetting.DisplayName,
                                Mail = mailSetting.mailFrom,
                                Username = mailSetting.mailUsername,
                                Password = mailSetting.mailPassword,
                                SSL = mailSetting.protocol
                            };
                            Utilities.Net.MailRequest mailREq;
                            mailREq = new Utilities.Net.MailRequest();
                            mailREq.ToEmail = receipientsMail.TrimEnd(',');
                            mailREq.Subject = Title;
                            mailREq.Body = Body;
                            if (mailSetting.IsMailValidated == true)
                            {
                                if (mailSetting.useWebService == true)
                                {
                                    //nove metode konekcije za slanje maila ukoliko je true
                                    Utilities.Net.MailService.SendEmail(mailREq, newMail);
                                }
                                else
                                {
                                    Utilities.Net.EMail.Send(receipients, Title, Body, newMail);
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            Logger.LogException(exc);
                        }
                    }
                }

                // Reloaded from the repository because the new RiskUser rows were saved through
                // another repository instance and are not in the old currentRisk.RiskUsers
                // collection.
                if (addUserSuccess)
                {
                    currentRisk = repo.GetById(currentRisk.Id);
                    SetDataSource(currentRisk.RiskUsers);
                    grdRiskUsers.DataBind();
                }
            }
            catch (Exception ex)
            {
                // An exception from a save or lookup stops the remaining entries; entries saved
                // before it stay saved and the grid is not rebound.
                Logger.LogException(ex);
            }
        }
        /// <summary>
        /// Role resolution: a project membership role wins; without membership, a global Admin
        /// keeps the Admin role and everyone else is treated as ERole.User.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;
            // Expects at most one membership row per user and project; SingleOrDefault throws if
            // there are more.
            var usp = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

            List<Permission> permissions = new List<Permission>();
            if (usp != null)
                roleId = usp.RoleId;
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin)
                {
                    roleId = LoggedUser.RoleId;
                }
                else
                {
                    roleId = (long)ERole.User; //Member ukoliko je role id co member
                }
            }
            RolePermissionRepository rpr = new RolePermissionRepository();

            //uzimanje permisija po roli
            permissions = rpr.GetRolePermissions(roleId);

            // ProjectRiskNew controls adding and ProjectRiskDelete controls the delete column;
            // both results are read again by the event handlers.
            btnAddUser.Disabled = !GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectRiskNew);

            GridButtonColumn deleteColumn = grdRiskUsers.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn;

            deleteColumn.Visible = GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectRiskDelete);

            // The two view permissions are passed as one comma-separated string.
            CheckPagePermission(permissions, PermissionConstants.ProjectRiskView + ","+ PermissionConstants.ProjectViewAll);
        }
        /// <summary>
        /// Grid row index of the pending delete, kept as text for the client script; it lives only
        /// for the current request, since each postback creates a new page instance.
        /// </summary>
        string Zabrisanje = "";
    }
}
