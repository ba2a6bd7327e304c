/*
 * Code-behind for a Telerik grid page that lists the users assigned to the project held in session
 * and lets permitted users add, edit or remove those assignments. Page_Load checks access to the
 * session project, rejects archived or deactivated projects, fills the role combo on first load
 * and applies role permissions to the add button and grid columns. Deleting takes two Delete
 * postbacks: the first shows a client confirm, and the second, when hdnDeletePitanje holds
 * "Pitao", runs CanDeleteUser, removes the assignment and its kanban settings, and notifies the
 * removed user in the app and by email. Adding uses the autocomplete entries and the role combo,
 * enforces a configured project manager limit, and either updates the assignment whose id the
 * Select command put in hdnId or creates new ones, notifying each user. SetDataSource rebinds the
 * grid from the project's assignments.
 */
using GUI.Helpers;
using Repository;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GUI.Shared;
using MySql.Data.MySqlClient;
using ProjectManagement.Model.EntityDataModel;
using Telerik.Web.UI;
using Utilities.Config;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    using Resources = global::Resources.ProjectManagementUI;
    public partial class ProjectUsers : BasePage
    {
        /// <summary>
        /// The repositories are created with each page instance, and ASP.NET builds a new page
        /// instance for every request, so nothing held here carries over between postbacks.
        /// </summary>
        private ProjectRepository repo = new ProjectRepository();
        private RolePermissionRepository roleRepo = new RolePermissionRepository();
        private UserRepository userRepo = new UserRepository();
        private KanbanRepository kanbanRepo = new KanbanRepository();
        private MailSettingsRepository repoMail = new MailSettingsRepository();
        
        /// <summary>
        /// Replaced by the session project only when Page_Load finds it active. The grid and button
        /// handlers read it, which works because Web Forms runs Load before postback events.
        /// </summary>
        private Project project = new Project();
        /// <summary>
        /// Separate entity context used only by ManagePermissions for direct queries on
        /// UserProjects and Projects.
        /// </summary>
        ProjectManagementEntities entities= new ProjectManagementEntities();

        /// <summary>
        /// Grid row index passed to the client-side updateRowId function during delete
        /// confirmation. An empty string clears it.
        /// </summary>
        private string Zabrisanje = "";
 
        protected void Page_Load(object sender, EventArgs e)
        {
            // currentProject is set only when the session holds a project. Without one, the check
            // at the next condition stops on the Session test before currentProject is read.
            Project project = (Project)Session["CurrentProject"];

            if (project != null)
            {
                //Validate Private Project 
                currentProject = project;
                // A user who is not assigned is sent to the error page when the project is
                // private, or when their global role is ExternalUser. Any other unassigned user
                // may view a public project.
                bool userIsAssigned = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!userIsAssigned && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(Resources.Error_ProjectIsPrivate);
                }
                else if (!userIsAssigned && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(Resources.error_invalid_permission);
                }
            }
            // The page needs a session project that is not archived and has no deactivation date.
            // Otherwise the condition is logged as an exception and the user is redirected.
            if (Session["CurrentProject"] != null && !currentProject.IsArchived && currentProject.DeactivationDate == null)


            {
                this.project = Session["CurrentProject"] as Project;
            }
            else
            {
                Utilities.IO.Logger.LogException(new Exception(Resources.error_project_pages_unavailable));
                RedirectToErrorPage(Resources.Error_ProjectMustBeSelected);
            }
            // The role list is filled only on the first GET, so the selected role survives
            // postbacks. Roles flagged IsSuperAdmin are left out.
            if (!IsPostBack)
            {
                var list = new GenericRepository<Role>(LoggedUser).GetAll().Where(p => p.IsSuperAdmin == false );              
                GuiHelpers.SetTelerikComboData(ddlRole, list, true, "Id", "Name");
            }
            // Runs on every request, so button visibility and grid column state are set before any
            // click handler executes.
            ManagePermissions();
        }

        protected void grdProjectUsers_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                // First pass: when hdnDeletePitanje does not hold "Pitao", nothing is deleted. The
                // row index goes to updateRowId and a RadConfirm with callback confirmCallBackFn
                // is shown. The field is not set in this code, so only a later Delete postback
                // that carries "Pitao" takes the else branch.
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    Zabrisanje = e.Item.ItemIndex.ToString();
                    ScriptManager.RegisterClientScriptBlock(Page, GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                    RadWindowManager1.RadConfirm(Resources.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, Resources.Common_Deleting);
                }
                else
                {

                    if (hdnDeletePitanje.Value == "Pitao")
                    {
                        GridDataItem item = e.Item as GridDataItem;
                        if (item != null)
                        {
                            // The grid's data source is a list of User objects, so the "Id" key of
                            // the row is a user id. The cast requires that key to be a long.
                            Hashtable keyValues = item.OwnerTableView.DataKeyValues[e.Item.ItemIndex];
                            long IDuser = (long)keyValues["Id"];

                            if (e.CommandName == "Delete")
                            {
                                //proveri da li user ima aktivnu aktivnost ili rizik u projektu i onda brisi
                                try
                                {
                                    // When CanDeleteUser refuses, a popup is shown and the method
                                    // returns before the rebind below.
                                    if(CanDeleteUser(IDuser, project.Id))
                                    {
                                        // The assignment removal is saved before the user's kanban
                                        // column settings for this project are deleted.
                                        repo.DeleteUserProject(IDuser, project.Id);                                        
                                        repo.Save();
                                        kanbanRepo.DeleteColumnUserProjectSettingsUser(project.Id, IDuser);

                                        #region Reset Delete Hidden Value
                                        // Clears the row index on the client once the delete
                                        // succeeded.
                                        Zabrisanje = String.Empty;
                                        ScriptManager.RegisterClientScriptBlock(Page, GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                                        #endregion Reset Delete Hidden Value

                                        // Rebinds at once so the removed user disappears from the
                                        // grid in this response.
                                        SetDataSource(project.Id);
                                        grdProjectUsers.DataBind();

                                        Message message = new Message();
                                        message.ProjectId = project.Id;
                                        message.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/Project.aspx?pid=" + project.Id;
                                        message.Type = (int)MessageType.Comment;
                                        message.Title = project.Name;
                                        message.MessagePriority = 2;
                                        // User and project names are HTML-encoded because the body
                                        // is sent as markup and ends with a closing bold tag.
                                        message.Body = HttpUtility.HtmlEncode(LoggedUser.Name) + " " + Resources.Message_RemovedYou + HttpUtility.HtmlEncode(project.Name) + "</b>";

                                        string emailBody = message.Body;
                                        string emailSubject = message.Title;
                                        List<string> EmailList = new List<string>();

                                        string sendToEmails = "";

                                        // The message is saved first, and the MessageUser row
                                        // built from message.Id is saved after it to link the
                                        // message to the removed user.
                                        new GenericRepository<Message>(LoggedUser).Save(message);
                                        new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser{IsRead = false, MessageId = message.Id, UserId = IDuser});
                                        User user = userRepo.GetById(IDuser);
                                        // When the user lookup returns null, both recipient lists
                                        // stay empty and ToEmail becomes an empty string.
                                        if (user != null)
                                        {
                                            EmailList.Add(user.Email);
                                            sendToEmails += user.Email + ",";
                                        }

                                        // Mail errors are caught and logged here, so a failed send
                                        // does not affect the removal that was already saved.
                                        try
                                        {
                                            Mailsetting mailSettings = repoMail.GetActive();
                                            var m = new Utilities.Net.MailSettingsclass
                                            {
                                                Host = mailSettings.mailServer,
                                                Port = Convert.ToInt32(mailSettings.mailPort),
                                                DisplayName = mailSettings.DisplayName,
                                                Mail = mailSettings.mailFrom,
                                                Username = mailSettings.mailUsername,
                                                Password = mailSettings.mailPassword,
                                                SSL = mailSettings.protocol
                ,
                                            };
                                            Utilities.Net.MailRequest obj = new Utilities.Net.MailRequest
                                            {
                                                ToEmail = sendToEmails.TrimEnd(new char[] { ',' }),
                                                Subject = emailSubject,
                                                Body = emailBody
                                            };

                                            // Mail goes out only when the active settings are
                                            // validated. useWebService picks MailService with the
                                            // MailRequest, otherwise EMail.Send with the address
                                            // list.
                                            if (mailSettings.IsMailValidated)
                                            {
                                                if (mailSettings.useWebService)
                                                {
                                                    Utilities.Net.MailService.SendEmail(obj, m);

                                                }
                                                else
                                                {
                                                    Utilities.Net.EMail.Send(EmailList, emailSubject, emailBody, m);
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Utilities.IO.Logger.LogException(ex);
                                        }
                                    }
                                    else
                                    {
                                        ShowPopup(Resources.Error_YouCanNotDeleteUser, true);
                                        return;
                                    }

                                }
                                catch (Exception ex)
                                {
                                    Utilities.IO.Logger.LogException(ex);
                                }
                                grdProjectUsers.Rebind();
                            }
                        }
                    }
                }
            }

            // Select loads a row into the form: the autocomplete holds only that user, hdnId gets
            // the UserProject id and the combo gets its role. This puts btnAddUser into update
            // mode.
            if (e.CommandName == "Select")
            {
                GridDataItem item = e.Item as GridDataItem;
                if (item != null)
                {
                    Hashtable keyValues = item.OwnerTableView.DataKeyValues[e.Item.ItemIndex];
                    long id = (long)keyValues["Id"];

                    radAddUserAutocomplete.Entries.Clear();
                    // id is the user id from the grid key, looked up together with the current
                    // project.
                    UserProject up = repo.GetUserProjectById(id, currentProject.Id);
                    if (up.User != null && up.User.Id > 0)
                    {
                        radAddUserAutocomplete.Entries.Add(new AutoCompleteBoxEntry(up.User.Name, up.User.Id.ToString()));
                    }
                    hdnId.Value = up.Id.ToString();

                    ddlRole.SelectedValue = up.RoleId.ToString();

                }
            }
        }

        /// <summary>
        /// Returns true only when the user has nothing assigned in the project and is not the lone
        /// project manager. Examples: all five counts 0 and role id 3 gives true; role id 2 with
        /// one active PM gives false; role id 2 with two active PMs gives true if the counts are 0.
        /// </summary>
        protected bool CanDeleteUser(long IDuser, long IDproject)
        {
            bool canDeleteUser=false;
            bool proveriteRadAktivnostUProjektu = false;
            bool NePostojiPM = false;
            long IDproveriteRadAktivnostUProjektu = 0;
            long IDproveriteRadNeaktivnostUProjektu = 0;
            long IDproveriteRadRizikUProjektu = 0;
            long IDproveriteRadPromenaUProjektu = 0;
            long IDproveriteRadIssuUProjektu = 0;

            RolePermissionRepository roleRepo = new RolePermissionRepository();
            ActivityRepository actRepo = new ActivityRepository();
            MilestoneRepository mileRepo = new MilestoneRepository();
            RiskRepository riskRepo = new RiskRepository();
            ProblemRepository probRepo = new ProblemRepository();
            AlterationRepository alterRepo = new AlterationRepository();

            // Number of active project managers in the project, used for the role id 2 check
            // below.
            int sumaProjectManagera = userRepo.GetAllActivePMByProjectId(IDproject).Count;

            var roleTrenutnog = roleRepo.GetUserRoleByUserIdProjectId(IDuser, IDproject);

            // The activity repository is called with false and with true for its third argument,
            // and both counts go into the sum below.
            IDproveriteRadAktivnostUProjektu = actRepo.GetAllActivitysByUserIdAndProjectId(IDuser, IDproject, false).Count;
            IDproveriteRadNeaktivnostUProjektu = actRepo.GetAllActivitysByUserIdAndProjectId(IDuser, IDproject, true).Count;
            IDproveriteRadRizikUProjektu = riskRepo.GetAllActiveAssignedByUserAndProjectId(IDuser, IDproject).Count;
            IDproveriteRadIssuUProjektu = probRepo.GetAllActiveAssignedByUserIdAndProjectId(IDuser, IDproject).Count;
            IDproveriteRadPromenaUProjektu = alterRepo.GetAllActiveAssignedByUserAndProjectId(IDuser, IDproject).Count;


            // All five counts must add up to zero. Any single activity, risk, issue or alteration
            // blocks deletion.
            if (IDproveriteRadAktivnostUProjektu + IDproveriteRadPromenaUProjektu + IDproveriteRadRizikUProjektu + IDproveriteRadIssuUProjektu 
                + IDproveriteRadNeaktivnostUProjektu == 0) //nema taskova
            {
                proveriteRadAktivnostUProjektu = true;
            }
            else
            {
                proveriteRadAktivnostUProjektu = false;
            }
            // NePostojiPM is false only when the user's project role id is 2 and the active PM
            // count is exactly 1.
            if (roleTrenutnog.RoleId == 2 && sumaProjectManagera ==1)
            {
                NePostojiPM = false;
            }
            else
            {
                NePostojiPM = true;
            }

            if (proveriteRadAktivnostUProjektu && NePostojiPM)
            {
                canDeleteUser = true;
            }
            else
            {
                canDeleteUser = false;
            }
            return canDeleteUser;
        }

        /// <summary>
        /// Telerik calls this when the grid needs data, for example on paging or Rebind. It uses
        /// the project set in Page_Load.
        /// </summary>
        protected void grdProjectUsers_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            SetDataSource(project.Id);
        }



        /// <summary>
        /// Adds or updates project assignments from the autocomplete entries and the selected role,
        /// then notifies each affected user.
        /// </summary>
        protected void btnAddUser_onserverclick(object source, EventArgs e)
        {
            bool isSaved = false;
            Role r = roleRepo.GetById(long.Parse(ddlRole.SelectedValue));
            //proveri da li je izabran user
            if (radAddUserAutocomplete.Entries == null || radAddUserAutocomplete.Entries.Count == 0)
            {
               
                ShowPopup(Resources.Error_YouMustChooseUSer, true);
                return;
            }

            // First limit check: only the number of chosen entries is compared with the
            // "ProjectManagerRole" config value. If that value is missing or not an integer, the
            // parse error is logged, PMwrite stays null and the check is skipped.
            if (radAddUserAutocomplete.Entries != null && radAddUserAutocomplete.Entries.Count > 0 && r.IsProjectManager)
            {
                int? PMwrite = null;
                try { PMwrite = Int32.Parse(Utilities.Config.ConfigurationReader.Get("ProjectManagerRole")); } catch (Exception ex) { Utilities.IO.Logger.LogException(ex); }

                if (PMwrite != null)
                {
                    if (radAddUserAutocomplete.Entries.Count > PMwrite)
                    {

                        ShowPopup(Resources.Error_PMNumber + " " + PMwrite + " " + Resources.Error_PMNumber1, true);
                        return;
                    }
                }
            }


            // Second limit check includes the project's current active PMs. Example: limit 2, one
            // existing PM and two entries gives 3 > 2, so a popup is shown and nothing is saved.
            int sumaProjectManagera1 = userRepo.GetAllActivePMByProjectId(project.Id).Count;
            int? PMwrite1 = null;
            try { PMwrite1 = Int32.Parse(Utilities.Config.ConfigurationReader.Get("ProjectManagerRole")); } catch (Exception ex) { Utilities.IO.Logger.LogException(ex); }


            if (r.IsProjectManager)
            {
                // When PMwrite1 is null the lifted comparison in C# yields false, so nothing is
                // blocked.
                if (radAddUserAutocomplete.Entries.Count + sumaProjectManagera1 > PMwrite1)
                {
                    ShowPopup(Resources.Error_PMNumber + " " + PMwrite1 + " " + Resources.Error_PMNumber1, true);
                    return;
                }
            }


            // Reloads the project so UserProjects reflects the database before the existence
            // checks.
            Project proj = repo.GetById(project.Id);
            long id = GuiHelpers.ParseToLong(hdnId.Value) ?? 0;
            bool userExist = false;

            foreach (AutoCompleteBoxEntry up in radAddUserAutocomplete.Entries)
            {
                foreach (UserProject us in proj.UserProjects.ToList())
                {
                    if (up.Value == us.UserId.ToString())
                    {
                        userExist = true;
                    }
                }
            }           
            try
            {
                foreach (AutoCompleteBoxEntry up in radAddUserAutocomplete.Entries)
                {
                    UserProject up2 = null;
                    // Recomputed for each entry, so only that entry's user decides whether a new
                    // assignment may be created.
                    userExist = proj.UserProjects.Any(us => up.Value == us.UserId.ToString());
                    // A positive hdnId means update mode: the stored assignment gets this entry's
                    // user and role, and the whole loop stops if it is missing or belongs to
                    // another project. With several entries, each pass overwrites the same record,
                    // so the last entry's user remains. Without a positive id, a new assignment is
                    // created only for a user not yet on the project.
                    if (GuiHelpers.ParseToLong(hdnId.Value).HasValue)
                    {
                        if (GuiHelpers.ParseToLong(hdnId.Value).Value > 0)
                        {
                            up2 = repo.GetUserProjectByUPId(GuiHelpers.ParseToLong(hdnId.Value).Value);
                            if (up2 == null || up2.ProjectId != proj.Id)
                            {
                                break;
                            }
                            up2.UserId = long.Parse(up.Value);
                            up2.RoleId = long.Parse(ddlRole.SelectedValue);

                            up2.ProjectId = proj.Id;
                        }
                        else if (userExist == false)
                        {
                            up2 = new UserProject();
                            up2.UserId = long.Parse(up.Value);
                            up2.RoleId = long.Parse(ddlRole.SelectedValue);
                            up2.ProjectId = proj.Id;

                            repo.AddUserProject(up2);
                            repo.Save();
                        }
                    }
                    else if (userExist == false)
                    {
                        up2 = new UserProject();
                        up2.UserId = long.Parse(up.Value);
                        up2.RoleId = long.Parse(ddlRole.SelectedValue);
                        up2.ProjectId = proj.Id;

                        repo.AddUserProject(up2);
                        repo.Save();
                    }
                    // Entries whose user is already assigned, outside update mode, leave up2 null
                    // and are skipped with no save or notification.
                    if (up2 == null)
                    {
                        continue;
                    }
                    // For a project manager role, ManagerId takes this entry's user, so with
                    // several entries the last one wins.
                    if (r.IsProjectManager)
                    {
                        proj.ManagerId = long.Parse(up.Value);
                    }
                   
                    UserRepository userrepo = new UserRepository();
                    // Makes sure the newly placed user has the default per-project settings.
                    repo.SaveDefaultProjectSettingIfMissing(currentProject.Id, up2.UserId);

                    Message message = new Message();
                    User uuser = userRepo.GetById(up2.UserId);
                    message.ProjectId = proj.Id;
                    message.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/Project.aspx?pid=" + proj.Id+"&Notified=true";
                    message.Type = (int)MessageType.Comment;
                    message.Title = proj.Name;
                    // The in-app notification uses GetNotificationBody and a URL ending in
                    // "&Notified=true". The email below uses GetMessageBody with the plain project
                    // URL.
                    message.Body = MessageHelper.GetNotificationBody(LoggedUser.Name, Resources.Message_AddedYouOnProject, message.Url, currentProject.Name, "");
                    message.MessagePriority = 2;

                    new GenericRepository<Message>(LoggedUser).Save(message);

                    // No in-app notice is linked when the logged user assigned themselves, though
                    // the email is still sent.
                    if (uuser.Id != LoggedUser.Id)
                    {
                        new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser { IsRead = false, MessageId = message.Id, UserId = up2.UserId });
                    }

                    // slanje mejlova
                    Message message1 = new Message();

                    message1.ProjectId = proj.Id;
                    message1.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/Project.aspx?pid=" + proj.Id ;
                    message1.Type = (int)MessageType.Comment;
                    message1.Title = currentProject.Name;
                    message1.Body = MessageHelper.GetMessageBody(LoggedUser.Name, Resources.Message_AddedYouOnProject, message1.Url, currentProject.Name, "");
                    message1.MessagePriority = 2;

                    string emailBody = message1.Body;
                    string emailSubject = message1.Title;
                    List<string> EmailList = new List<string>();

                    string sendToEmails = "";
               
                    User user = uuser;
                    if (user != null)
                    {
                        EmailList.Add(user.Email);
                        sendToEmails += user.Email + ",";
                    }

                    // As in the delete flow, mail failures are only logged, so the assignment
                    // already saved stays.
                    try
                    {

                        Mailsetting mailSettings = repoMail.GetActive(); 
                        var m = new Utilities.Net.MailSettingsclass
                            {
                                Host = mailSettings.mailServer, 
                                Port = Convert.ToInt32(mailSettings.mailPort),
                                DisplayName = mailSettings.DisplayName,
                                Mail = mailSettings.mailFrom,
                                Username = mailSettings.mailUsername,
                                Password = mailSettings.mailPassword,
                                SSL = mailSettings.protocol,
                            };

                        Utilities.Net.MailRequest obj = new Utilities.Net.MailRequest
                        {
                            ToEmail = sendToEmails.TrimEnd(new char[] { ',' }),
                            Subject = emailSubject,
                            Body = emailBody
                        };
                        if (mailSettings.IsMailValidated)
                        {
                            if (mailSettings.useWebService)
                            {
                                Utilities.Net.MailService.SendEmail(obj, m);

                            }
                            else
                            {
                                Utilities.Net.EMail.Send(EmailList, emailSubject, emailBody, m);
                            }

                        }
                    }
                    catch (Exception ex)
                    {                       
                        Utilities.IO.Logger.LogException(ex);                            
                    }
                    // Set when at least one entry got through the loop body. Only then is the
                    // project reloaded and the grid rebound.
                    isSaved = true;
                }
                if (isSaved)
                {
                    project = repo.GetById(project.Id);
                    SetDataSource(project.Id);
                    grdProjectUsers.DataBind();
                }
            }
            catch (Exception ex)
            {
                Utilities.IO.Logger.LogException(ex);
            }
          
            // Reached after the save attempt, whether it succeeded or not, including after the
            // break. The form and hdnId are reset, so each update-mode click applies once. Early
            // returns from the popups keep the form as entered.
            ClearFormData();
            hdnId.Value = String.Empty;
        }

        private void ClearFormData()
        {
            try
            {
                // Iterates over a copied list so entries can be removed from the live collection
                // without changing what is being enumerated.
                foreach (AutoCompleteBoxEntry up in radAddUserAutocomplete.Entries.Cast<AutoCompleteBoxEntry>().ToList())
                {
                    radAddUserAutocomplete.Entries.Remove(up);
                }
            }
            catch(Exception ex)
            {
                Utilities.IO.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Binds one User per assignment of the project. Each user's ProjectRole is set to that
        /// assignment's localized role name, and the grid's "Id" key is therefore the user id used
        /// by the command handler.
        /// </summary>
        private void SetDataSource(long IDproject)
        {
            Project pro = repo.GetById(IDproject);
            List<User> users = new List<User>();
            List<UserProject> upList = new List<UserProject>();

            foreach (UserProject up in pro.UserProjects.ToList())
            {
                up.User.ProjectRole = up.Role.NameLocalized;
                users.Add(up.User);
            }
            if (users != null)
            {
                grdProjectUsers.DataSource = users;
            }
        }

        /// <summary>
        /// Chooses a role id for the logged user: the project assignment's role if there is one,
        /// otherwise the user's own role for a global Admin, role id 2 for the project's creator,
        /// or ERole.User. That role's permissions then set the add button, the Delete and Select
        /// columns and page access.
        /// </summary>
        private void ManagePermissions()
        {
            long RoleID = 0;
            // SingleOrDefault throws if more than one assignment exists for the same user and
            // project, so at most one is expected.
            UserProject up = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            Project pro = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

            List<Permission> perm = new List<Permission>();

            if (up != null)
            {
                RoleID = up.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin) // global admin
                {
                    RoleID = LoggedUser.RoleId;
                }
                else if (LoggedUser.Id == pro.CreatedBy)
                {
                    RoleID = 2; //Project manager
                }
                else
                {
                    RoleID = (long)ERole.User; // Member
                }
            }
            perm = new RolePermissionRepository().GetRolePermissions(RoleID);

            btnAddUser.Visible = GuiHelpers.UserHasPermissions(perm, GUI.Helpers.PermissionConstants.ProjectUsersNew);

            // Each column's state is decided from the permission list and a comma-joined pair of
            // permission constants.
            GuiHelpers.SetGridColumnState(grdProjectUsers.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn,
               perm, GUI.Helpers.PermissionConstants.ProjectUsersDelete + "," + GUI.Helpers.PermissionConstants.ProjectEditAll);
            GuiHelpers.SetGridColumnState(grdProjectUsers.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn,
               perm, GUI.Helpers.PermissionConstants.ProjectUsersNew + "," + GUI.Helpers.PermissionConstants.ProjectEditAll);

            // Page access is checked against the comma-joined project users view and project
            // view-all constants.
            CheckPagePermission(perm, GUI.Helpers.PermissionConstants.ProjectUsersView + "," + GUI.Helpers.PermissionConstants.ProjectViewAll);

        }
    }
}
