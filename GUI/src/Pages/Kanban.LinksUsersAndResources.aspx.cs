/*
 * Serves AJAX calls from the Kanban page. The calls edit links between activities, remove a user
 * from an activity, and add or update project resources on an activity. Each static web method
 * reads the caller's session, creates its own repositories, parses its input from a delimited
 * string or a DTO, and reports back through an AjaxData whose Passed and Message fields the client
 * reads. The user and resource methods also save in-app Message and MessageUser notifications.
 * When the active mail settings are validated, they send e-mail through either MailService or
 * EMail.Send. Writes in UpdateLink and SaveActivityResourceModal run inside a TransactionScope
 * that is completed only after the whole try block succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using System.Transactions;
using System.Web.UI;
using System.Web;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using Telerik.Web.UI;
using GUI.Helpers;
using GUI.Shared;
using System.Web.Services;
using Utilities.Net;
using System.Globalization;

namespace GUI.Pages
{
    #region Page

    public partial class Kanban : BasePage
    {
        #region Web methods
        /// <summary>
        /// Rewrites an existing activity link (an ActivityPreprocess) from a semicolon-separated
        /// string. Only the odd positions are read: 1 is the link id, 3 the activity, 5 the
        /// referred activity, 7 the link type, and 9 a value echoed back to the client. For
        /// example, "a;12;b;40;c;41;d;0;e;tag" updates link 12 to activity 40 → 41 with type 0 and
        /// answers "12;tag". If no link has that id, the AjaxData is returned without being filled
        /// in.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxData UpdateLink(string link)
        {
            AjaxData ajaxData = new AjaxData();
            ActivityRepository repoAct = new ActivityRepository();
            ProjectRepository repoProj = new ProjectRepository();
            UserRepository repoUser = new UserRepository();
            // Even positions are ignored. A short string or a non-numeric value at a read position
            // throws out of the method before anything is saved.
            string[] words = link.Split(';');
            long id = long.Parse(words[1]);
            ActivityPreprocess preprocess = repoAct.GetPreprocessById(id);
            if (preprocess != null)
            {
                // The existing record is overwritten in place rather than replaced. Its creation
                // time and creator are restamped with the current moment and the session user.
                preprocess.PreprocessType = int.Parse(words[7]);
                preprocess.ActivityId = long.Parse(words[3]);
                preprocess.ReferingActivityId = long.Parse(words[5]);
                preprocess.DateCreated = DateTime.Now;
                preprocess.CreatedBy = GetSessionUser().Id;
                // The save is enlisted in a transaction scope, and the scope commits only when
                // Complete is reached after Save returns.
                using (var scope = new TransactionScope())
                {
                    try
                    {
                        GenericRepository<ActivityPreprocess> repo = new GenericRepository<ActivityPreprocess>(GetSessionUser());
                        repo.Save(preprocess);
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        // On any save failure the exception is logged and the method returns
                        // Passed = false at once, so the success fields below are never set.
                        scope.Dispose();
                        Utilities.IO.Logger.LogException(ex);
                        ajaxData.Passed = false;
                        return ajaxData;
                    }
                }
                ajaxData.Passed = true;
                // The saved id plus the caller's own tag lets the client match the answer to the
                // link it drew.
                ajaxData.Message = preprocess.Id.ToString() + ";" + words[9];
            }
            return ajaxData;
        }
        /// <summary>
        /// Deactivates a link, but only if the link exists and the session user holds ActivityEdit
        /// on the project of the link's owning activity. Otherwise the AjaxData is returned
        /// unchanged, with no error message.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxData DeleteLink(int linkId)
        {
            AjaxData ajaxData = new AjaxData();
            ActivityRepository repoAct = new ActivityRepository();
            ProjectRepository repoProj = new ProjectRepository();
            ActivityPreprocess preprocess = new ActivityPreprocess();
            preprocess = repoAct.GetPreprocessById(linkId);
            // The && short-circuits, so the owning activity is only looked up once the link has
            // been found.
            if (preprocess != null && SessionUserHasPermission(repoAct.GetById(preprocess.ActivityId).ProjectId, PermissionConstants.ActivityEdit))
            {
                repoAct.DeactivatePreprocesss(linkId);
                ajaxData.Passed = true;
                ajaxData.Message = "Deleted!";
            }
            return ajaxData;
        }
        /// <summary>
        /// Removes a user from an activity, then notifies that user in the app and, when mail is
        /// configured, by e-mail. The input is "userId;activityId;projectId;actioner", for example
        /// "7;40;3;1" removes user 7 from activity 40 in project 3. A missing part or a non-numeric
        /// part throws before any try block is entered.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxData DeleteUserFromActivity(string parametri)
        {
            String[] niz = parametri.Split(';');
            long userId = long.Parse(niz[0]);
            long activityId = long.Parse(niz[1]);
            long projectId = long.Parse(niz[2]);
            long actioner = long.Parse(niz[3]);
            AjaxData ajaxData = new AjaxData();
            ActivityRepository repoAct = new ActivityRepository();
            ProjectRepository repoProj = new ProjectRepository();
            MailSettingsRepository repomail = new MailSettingsRepository();
            long UserIdChange = userId;
            Activity a = repoAct.GetById(activityId);
            Project p = new Project();
            UserRepository repousers = new UserRepository();
            p = repoProj.GetById(projectId);
            // The acting user is reloaded from the repository by session id. This user names the
            // sender in the notification text and is handed to the generic repositories.
            User user = repousers.GetById(GetSessionUser().Id);
            try
            {
                // The removal is saved before any notification work. A later failure still reports
                // an error even though the user is already gone from the activity.
                repoAct.DeleteActivityUser(UserIdChange, a.Id);
                repoAct.Save();
                ajaxData.Passed = true;
                ajaxData.Message = Resources.ProjectManagementUI.Common_SaveSuccess;
                GenericRepository<Message> repoMessage = new GenericRepository<Message>(user);
                GenericRepository<MessageUser> repoMessageUser = new GenericRepository<MessageUser>(user);
                Message message = new Message();
                message.ProjectId = p.Id;
                // The link leads back to the project page focused on this activity, using the
                // activity's own project id.
                message.Url = URL.GetVirtualPathFull() + "/Pages/Project.aspx?aid=" + a.Id.ToString() + "&pId=" + a.ProjectId.ToString();
                message.Type = (int)MessageHelper.NotificationType.Project;
                message.Title = p.Name;
                // Both names are HTML-encoded because the body carries <b> markup that is shown as
                // HTML.
                message.Body = HttpUtility.HtmlEncode(user.Name) + " " + Resources.ProjectManagementUI.Activity_RemovedYouFromActivity + ": <b>" + HttpUtility.HtmlEncode(p.Name) + "</b>";
                message.MessagePriority = (int)MessageHelper.NotificationPriority.Normal;
                string tekst = message.Body;
                string naslov = message.Title;
                List<string> addresses = new List<string>();
                string emailadrese = "";
                // The message must be saved first so that message.Id holds a value for the
                // MessageUser row below.
                repoMessage.Save(message);
                // Only the removed user receives this notification.
                repoMessageUser.Save(new MessageUser
                {
                    IsRead = false,
                    MessageId = message.Id,
                    UserId = UserIdChange
                });
                // If the removed user no longer exists, both the address list and the joined
                // string stay empty.
                User users = repousers.GetById(UserIdChange);
                if (users != null)
                {
                    addresses.Add(users.Email);
                    emailadrese = users.Email + ",";
                }
                try
                {
                    // Builds SMTP-style settings from the active mail configuration.
                    // Convert.ToInt32 throws on a non-numeric port, and that lands in the catch
                    // below.
                    Mailsetting mail = repomail.GetActive();
                    MailSettingsclass email = new MailSettingsclass()
                    {
                        Host = mail.mailServer,
                        Port = Convert.ToInt32(mail.mailPort),
                        DisplayName = mail.DisplayName,
                        Mail = mail.mailFrom,
                        Username = mail.mailUsername,
                        Password = mail.mailPassword,
                        SSL = mail.protocol
                    };
                    MailRequest mailRequest = new MailRequest()
                    {
                        ToEmail = emailadrese.TrimEnd(','),
                        Subject = naslov,
                        Body = tekst
                    };
                    // Mail is sent only for validated settings. The web-service path takes a
                    // comma-joined address string, and the direct path takes the list.
                    if (mail.IsMailValidated)
                    {
                        if (mail.useWebService == true)
                        {
                            MailService.SendEmail(mailRequest, email);
                        }
                        else
                        {
                            EMail.Send(addresses, naslov, tekst, email);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Unlike the resource method further down, a mail failure here changes the
                    // reported result to an error, although the removal and the notification are
                    // already saved.
                    ajaxData.Passed = false;
                    ajaxData.Message = Resources.ProjectManagementUI.Common_Error;
                    Utilities.IO.Logger.LogException(e);
                }
            }
            catch (Exception e)
            {
                ajaxData.Passed = false;
                ajaxData.Message = Resources.ProjectManagementUI.Common_Error;
                Utilities.IO.Logger.LogException(e);
            }
            return ajaxData;
        }
        /// <summary>
        /// Attaches the selected project resources to an activity, or updates them, from a modal
        /// DTO. The method validates the DTO, parses ids and decimal amounts, and checks that the
        /// session user may edit the activity. It then handles each selected resource code on its
        /// own. For each new or updated row it saves in-app notifications for project users and
        /// e-mails the users chosen in the DTO. ajaxData is overwritten per code, so the final
        /// answer reflects the last code processed.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxData SaveActivityResourceModal(ResourceDto resource)
        {
            AjaxData ajaxData = new AjaxData();
            ajaxData.Message = "";
            ActivityRepository repoActivity = new ActivityRepository();
            ProjectRepository repoProj = new ProjectRepository();
            UserRepository repoUser = new UserRepository();
            ActivityResourceRepository repoActivityResource = new ActivityResourceRepository();
            MailSettingsRepository repomail = new MailSettingsRepository();
            Activity a = new Activity();
            ActivityResource activityResource = new ActivityResource();
            ProjectRepository repoProjRes = new ProjectRepository();
            String[] notifyUsers = new String[0];
            long UserIdChange = 0;
            long ActivityIdChange = 0;
            decimal AmoutDec = 0.00M;
            decimal CostDec = 0.00M;
            String DescriptionResource = "";
            String Language = "";
            String lang = "";
            string resourceIds = "";
            // The e-mail recipients are taken as strings from the notification DTO. A null
            // notificationDto or a null usersDto throws here, outside any try block.
            notifyUsers = resource.notificationDto.usersDto.Select(u => u.ToString()).ToArray();
            var project = new ProjectManagement.Model.EntityDataModel.Project();
            // Nothing is saved when no resource codes were selected, and the client gets a fixed
            // message.
            if (resource.resourceAuto == null || resource.resourceAuto.resourceId.Count == 0)
            {
                ajaxData.Passed = false;
                ajaxData.Message = "Nemate resursa za dodavanje za dodavanje!";
            }
            else
            {
                // Ids that fail to convert fall back to 0 instead of failing the call. An activity
                // id of 0 then normally finds no activity.
                if (resource.userId.ToString() != "")
                {
                    try
                    {
                        UserIdChange = Convert.ToInt64(resource.userId);
                    }
                    catch
                    {
                        UserIdChange = 0;
                    }
                }
                if (resource.activityId.ToString() != "")
                {
                    try
                    {
                        ActivityIdChange = Convert.ToInt64(resource.activityId);
                    }
                    catch
                    {
                        ActivityIdChange = 0;
                    }
                }
                // When language is 2, 3, 4 or 8, the amount is parsed with "." as the decimal
                // separator as given. Otherwise each comma is first turned into a dot, so "12,5"
                // becomes 12.5, while "1,234.5" becomes "1.234.5", fails, and falls back to 0.00.
                if (resource.amount != null && resource.amount != "")
                {
                    try
                    {
                        if (resource.language == "2" || resource.language == "3" || resource.language == "4" || resource.language == "8")
                        {
                            AmoutDec = decimal.Parse(resource.amount.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                        }
                        else
                        {
                            AmoutDec = decimal.Parse(resource.amount.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                        }
                    }
                    catch
                    {
                        AmoutDec = 0.00M;
                    }
                }
                // Costs follow the same parsing rule and fallback as the amount.
                if (resource.costs != null && resource.costs != "")
                {
                    try
                    {
                        if (resource.language == "2" || resource.language == "3" || resource.language == "4" || resource.language == "8")
                        {
                            CostDec = decimal.Parse(resource.costs.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                        }
                        else
                        {
                            CostDec = decimal.Parse(resource.costs.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                        }
                    }
                    catch
                    {
                        CostDec = 0.00M;
                    }
                }
                if (resource.ddlValueList != null && resource.ddlValueList != "")
                {
                    try
                    {
                        resourceIds = resource.ddlValueList;
                    }
                    catch { }
                }
                // Description, language and language code default to empty strings. The language
                // code selects which localized project resources are read below.
                if (resource.description != null && resource.description != "")
                {
                    try
                    {
                        DescriptionResource = resource.description;
                    }
                    catch
                    {
                        DescriptionResource = "";
                    }
                }
                if (resource.language != null && resource.language != "")
                {
                    try
                    {
                        Language = resource.language;
                    }
                    catch
                    {
                        Language = "";
                    }
                }
                if (resource.languageCode != null && resource.languageCode != "")
                {
                    try
                    {
                        lang = resource.languageCode;
                    }
                    catch
                    {
                        lang = "";
                    }
                }
                if (resource.activityResourceId.ToString() != "")
                {
                    try
                    {
                        Convert.ToInt64(resource.activityResourceId);
                    }
                    catch
                    {
                    }
                }
                // The permission check runs before the null test. The activity passed to it may
                // therefore be null when the activity id was 0 or unknown.
                User user = repoUser.GetById(GetSessionUser().Id);
                a = repoActivity.GetById(ActivityIdChange);
                if(!BusinessLogicHelper.IsUserOnActivityOrHaveAPermission(a, user))
                {
                    ajaxData.Passed = false;
                    ajaxData.Message = Resources.ProjectManagementUI.Error_PermissionForActivityEdit;
                    return ajaxData;
                }

                // Processing continues only when both the acting user and the activity were found.
                // Otherwise the message stays empty.
                if (user != null && a != null)
                {
                    project = repoProj.GetById(a.ProjectId);
                    var codes = resource.resourceAuto.resourceId.Select(u => u.ToString()).ToArray();
                    foreach (var code in codes)
                    {
                        if (!string.IsNullOrEmpty(code))
                        {
                            // Each code starts as its own id. If an active project resource row
                            // has a matching resourceid, id becomes that row's id, and the last
                            // match wins. For example, code "5" with the row {id 88, resourceid 5}
                            // gives 88. Without a match the code is used unchanged.
                            long id = long.Parse(code);

                            bool isAlreadyActOnActivity = false;
                            foreach (var projRes in repoProj.GetActiveResourceByProjectId(lang,a.ProjectId))
                            {
                                if (projRes.resourceid.ToString() == code)
                                {
                                    id = projRes.id;
                                }
                            }
                            // Marks the resource as already present when any activity resource on
                            // this activity points at the same project resource id.
                            foreach (var actRes in repoActivityResource.GetByActivityId(ActivityIdChange))
                            {
                                if (id == actRes.ProjectResourceId)
                                {
                                    isAlreadyActOnActivity = true;
                                }
                            }
                            // Looks up the exact activity resource row and the project resource
                            // row. Together with the flag above, these choose between add, update
                            // and reject.
                            activityResource = repoActivityResource.GetByActivityIdResource(a.Id, id);
                            ProjectResourceType projectResource = repoProj.GetActiveResourceById(lang,a.ProjectId, id);
                            // Neither a flag nor a row means a new attachment. Both mean an
                            // update. A mix of the two falls through to the already-added error.
                            if (!isAlreadyActOnActivity && activityResource == null)
                            {
                                // A new row copies name, id and value from the project resource.
                                // It starts with Allocation 0, and its unit price is taken from
                                // the project resource's cost.
                                activityResource = new ActivityResource();
                                activityResource.Name = projectResource.resourcename;
                                activityResource.ProjectResourceId = projectResource.id;
                                activityResource.ActivityId = a.Id;
                                activityResource.ValueResource = projectResource.value;
                                if (resource.language == "2" || resource.language == "3" || resource.language == "4" || resource.language == "8")
                                {
                                    activityResource.Cost = CostDec;
                                    activityResource.Amount = AmoutDec;
                                    // The cost is turned into a string and parsed again. In the
                                    // other languages a comma produced by the current culture is
                                    // changed to a dot first, so "12,5" reads as 12.5.
                                    activityResource.UnitPrice = decimal.Parse(projectResource.cost.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                }
                                else
                                {
                                    activityResource.Cost = CostDec;
                                    activityResource.Amount = AmoutDec;
                                    activityResource.UnitPrice = decimal.Parse(projectResource.cost.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                }
                                activityResource.ResourceDescription = DescriptionResource;
                                activityResource.Allocation = 0;
                                // Formatting to "yyyy-MM-dd HH:mm:ss" and parsing back drops the
                                // fractional seconds from the timestamp.
                                activityResource.DateUpdated = Convert.ToDateTime((DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss"));
                                activityResource.UpdatedBy = user.Id;
                                using (var scope = new TransactionScope())
                                {
                                    try
                                    {
                                        // The row is saved first. Any exception from here to
                                        // Complete, including a notification failure, leaves the
                                        // scope uncompleted and reports SaveError.
                                        repoActivityResource.Add(activityResource);
                                        repoActivityResource.Save();
                                        #region Notification - Legacy
                                        // The in-app notice goes to every active project user
                                        // except UserIdChange, the user id taken from the DTO. The
                                        // "&Notified=true" flag marks links opened from a
                                        // notification.
                                        List<User> projectUsers = repoUser.GetAllActiveByProjectId(a.ProjectId);
                                        Message message = new Message();
                                        message.ProjectId = a.ProjectId;
                                        message.Url = URL.GetVirtualPathFull() + "/Pages/ActivityResources.aspx?aid=" + a.Id.ToString() + "&pId=" + a.ProjectId.ToString() + "&Notified=true";
                                        message.Type = (int)MessageHelper.NotificationType.Project;
                                        message.Title = project.Name + " - " + a.Name;
                                        message.Comment = resource.notificationDto.message.ToString();
                                        message.MessagePriority = (int)MessageHelper.NotificationPriority.Normal;
                                        message.Body = MessageHelper.GetNotificationBody(user.Name, Resources.ProjectManagementUI.Activity_AddedResourceOn, message.Url, a.Name, resource.notificationDto.message.ToString());
                                        GenericRepository<Message> repoMessage = new GenericRepository<Message>(user);
                                        // Saving the message first gives the MessageUser rows a
                                        // MessageId to point to.
                                        repoMessage.Save(message);
                                        foreach (var projUsers in projectUsers)
                                        {
                                            if (projUsers.Id != UserIdChange)
                                            {
                                                GenericRepository<MessageUser> repoMessageUser = new GenericRepository<MessageUser>(user);
                                                repoMessageUser.Save(new MessageUser
                                                {
                                                    IsRead = false,
                                                    MessageId = message.Id,
                                                    UserId = projUsers.Id
                                                });
                                            }
                                        }
                                        #endregion
                                        #region Send email to users
                                        // E-mail goes only to the users chosen in the DTO. The
                                        // emailmessage object is never saved: only its Title and
                                        // Body feed the mail, and its body comes from
                                        // GetMessageBody instead of GetNotificationBody.
                                        if (notifyUsers != null)
                                        {
                                            if (notifyUsers.Length != 0)
                                            {
                                                Message emailmessage = new Message();
                                                emailmessage.ProjectId = a.ProjectId;
                                                emailmessage.Url = URL.GetVirtualPathFull() + "/Pages/ActivityResources.aspx?aid=" + a.Id.ToString() + "&pId=" + a.ProjectId.ToString();
                                                emailmessage.Type = (int)MessageHelper.NotificationType.Project;
                                                emailmessage.Title = project.Name + " - " + a.Name;
                                                emailmessage.Comment = resource.notificationDto.message.ToString();
                                                emailmessage.MessagePriority = (int)MessageHelper.NotificationPriority.Normal;
                                                emailmessage.Body = MessageHelper.GetMessageBody(user.Name, Resources.ProjectManagementUI.Activity_AddedResourceOn, message.Url, a.Name, resource.notificationDto.message.ToString());
                                                string tekst = emailmessage.Body;
                                                string naslov = emailmessage.Title;
                                                List<string> addresses = new List<string>();
                                                string emailadrese = "";
                                                // Blank entries are skipped, and ids with no
                                                // matching user are dropped. For example, ["7", "",
                                                // "9"] mails users 7 and 9 if both exist. A
                                                // non-numeric entry throws and fails the whole save.
                                                foreach (var note in notifyUsers)
                                                {
                                                    if (!string.IsNullOrEmpty(note))
                                                    {
                                                        int notifUserId = int.Parse(note);
                                                        User userForNotif = repoUser.GetById(notifUserId);
                                                        if (userForNotif != null)
                                                        {
                                                            addresses.Add(userForNotif.Email);
                                                            emailadrese += userForNotif.Email + ",";
                                                        }
                                                    }
                                                }
                                                // Mail errors are only logged here. They leave
                                                // Passed and the transaction untouched.
                                                try
                                                {
                                                    Mailsetting mail = repomail.GetActive();
                                                    MailSettingsclass email = new MailSettingsclass()
                                                    {
                                                        Host = mail.mailServer,
                                                        Port = Convert.ToInt32(mail.mailPort),
                                                        DisplayName = mail.DisplayName,
                                                        Mail = mail.mailFrom,
                                                        Username = mail.mailUsername,
                                                        Password = mail.mailPassword,
                                                        SSL = mail.protocol
                                                    };
                                                    MailRequest mailRequest = new MailRequest()
                                                    {
                                                        ToEmail = emailadrese.TrimEnd(','),
                                                        Subject = naslov,
                                                        Body = tekst
                                                    };
                                                    if (mail.IsMailValidated)
                                                    {
                                                        if (mail.useWebService == true)
                                                        {
                                                            MailService.SendEmail(mailRequest, email);
                                                        }
                                                        else
                                                        {
                                                            EMail.Send(addresses, naslov, tekst, email);
                                                        }
                                                    }
                                                }
                                                catch (Exception e)
                                                {
                                                    Utilities.IO.Logger.LogException(e);
                                                }
                                            }
                                        }
                                        #endregion
                                        // Success is recorded, and the scope is completed last,
                                        // once notifications have been saved.
                                        ajaxData.Passed = true;
                                        ajaxData.Message = Resources.ProjectManagementUI.Common_SaveSuccess;
                                        scope.Complete();
                                    }
                                    catch (Exception e)
                                    {
                                        // The scope is left without Complete, the save error is
                                        // reported, and the exception is logged.
                                        scope.Dispose();
                                        ajaxData.Passed = false;
                                        ajaxData.Message = Resources.ProjectManagementUI.Common_SaveError;
                                        Utilities.IO.Logger.LogException(e);
                                    }
                                }
                            }
                            else if (isAlreadyActOnActivity && activityResource != null)
                            {
                                // The update path changes the fetched entity in place and calls
                                // only Save, with no Add. It reuses the add path's fields,
                                // Allocation reset and timestamp rule.
                                activityResource.Name = projectResource.resourcename;
                                activityResource.ProjectResourceId = projectResource.id;
                                activityResource.ActivityId = a.Id;
                                activityResource.ValueResource = projectResource.value;
                                if (Language == "2" || Language == "3" || Language == "4" || Language == "8")
                                {
                                    // CostDec and AmoutDec are already decimals. They are turned
                                    // into strings and parsed again, with commas from the current
                                    // culture changed to dots in the other languages, so 12.5
                                    // printed as "12,5" reads back as 12.5.
                                    activityResource.Cost = decimal.Parse(CostDec.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                    activityResource.Amount = decimal.Parse(AmoutDec.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                    activityResource.UnitPrice = decimal.Parse(projectResource.cost.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                }
                                else
                                {
                                    activityResource.Cost = decimal.Parse(CostDec.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                    activityResource.Amount = decimal.Parse(AmoutDec.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                    activityResource.UnitPrice = decimal.Parse(projectResource.cost.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                }
                                activityResource.ResourceDescription = DescriptionResource;
                                activityResource.Allocation = 0;
                                activityResource.DateUpdated = Convert.ToDateTime((DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss"));
                                activityResource.UpdatedBy = user.Id;
                                using (var scope = new TransactionScope())
                                {
                                    try
                                    {
                                        // Only Save is called. The changes made above to the
                                        // tracked activity resource are what gets persisted.
                                        repoActivityResource.Save();
                                        #region Notification - Legacy
                                        // The notifications repeat the add path, with the same
                                        // recipients rule and the same "added resource" text.
                                        List<User> projectUsers = repoUser.GetAllActiveByProjectId(a.ProjectId);
                                        Message message = new Message();
                                        message.ProjectId = a.ProjectId;
                                        message.Url = URL.GetVirtualPathFull() + "/Pages/ActivityResources.aspx?aid=" + a.Id.ToString() + "&pId=" + a.ProjectId.ToString() + "&Notified=true";
                                        message.Type = (int)MessageHelper.NotificationType.Project;
                                        message.Title = project.Name + " - " + a.Name;
                                        message.Comment = resource.notificationDto.message.ToString();
                                        message.MessagePriority = (int)MessageHelper.NotificationPriority.Normal;
                                        message.Body = MessageHelper.GetNotificationBody(user.Name, Resources.ProjectManagementUI.Activity_AddedResourceOn, message.Url, a.Name, resource.notificationDto.message.ToString());
                                        GenericRepository<Message> repoMessage = new GenericRepository<Message>(user);
                                        repoMessage.Save(message);
                                        foreach (var projUsers in projectUsers)
                                        {
                                            if (projUsers.Id != UserIdChange)
                                            {
                                                GenericRepository<MessageUser> repoMessageUser = new GenericRepository<MessageUser>(user);
                                                repoMessageUser.Save(new MessageUser
                                                {
                                                    IsRead = false,
                                                    MessageId = message.Id,
                                                    UserId = projUsers.Id
                                                });
                                            }
                                        }
                                        #endregion
                                        #region Send Email to users
                                        // Same e-mail rules as the add path: only chosen users,
                                        // blanks skipped, unknown ids dropped.
                                        if (notifyUsers != null)
                                        {
                                            if (notifyUsers.Length != 0)
                                            {
                                                Message emailmessage = new Message();
                                                emailmessage.ProjectId = a.ProjectId;
                                                emailmessage.Url = URL.GetVirtualPathFull() + "/Pages/ActivityResources.aspx?aid=" + a.Id.ToString() + "&pId=" + a.ProjectId.ToString();
                                                emailmessage.Type = (int)MessageHelper.NotificationType.Project;
                                                emailmessage.Title = project.Name + " - " + a.Name;
                                                emailmessage.Comment = resource.notificationDto.message.ToString();
                                                emailmessage.MessagePriority = (int)MessageHelper.NotificationPriority.Normal;
                                                emailmessage.Body = MessageHelper.GetMessageBody(user.Name, Resources.ProjectManagementUI.Activity_AddedResourceOn, message.Url, a.Name, resource.notificationDto.message.ToString());
                                                string tekst = emailmessage.Body;
                                                string naslov = emailmessage.Title;
                                                List<string> addresses = new List<string>();
                                                string emailadrese = "";
                                                foreach (var note in notifyUsers)
                                                {
                                                    if (!string.IsNullOrEmpty(note))
                                                    {
                                                        int notifUserId = int.Parse(note);
                                                        User userForNotif = repoUser.GetById(notifUserId);
                                                        if (userForNotif != null)
                                                        {
                                                            addresses.Add(userForNotif.Email);
                                                            emailadrese += userForNotif.Email + ",";
                                                        }
                                                    }
                                                }
                                                // As in the add path, mail errors are only logged
                                                // and do not fail the save.
                                                try
                                                {
                                                    Mailsetting mail = repomail.GetActive();
                                                    MailSettingsclass email = new MailSettingsclass()
                                                    {
                                                        Host = mail.mailServer,
                                                        Port = Convert.ToInt32(mail.mailPort),
                                                        DisplayName = mail.DisplayName,
                                                        Mail = mail.mailFrom,
                                                        Username = mail.mailUsername,
                                                        Password = mail.mailPassword,
                                                        SSL = mail.protocol
                                                    };
                                                    MailRequest mailRequest = new MailRequest()
                                                    {
                                                        ToEmail = emailadrese.TrimEnd(','),
                                                        Subject = naslov,
                                                        Body = tekst
                                                    };
                                                    if (mail.IsMailValidated)
                                                    {
                                                        if (mail.useWebService == true)
                                                        {
                                                            MailService.SendEmail(mailRequest, email);
                                                        }
                                                        else
                                                        {
                                                            EMail.Send(addresses, naslov, tekst, email);
                                                        }
                                                    }
                                                }
                                                catch (Exception e)
                                                {
                                                    Utilities.IO.Logger.LogException(e);
                                                }
                                            }
                                        }
                                        #endregion
                                        ajaxData.Passed = true;
                                        ajaxData.Message = Resources.ProjectManagementUI.Common_SaveSuccess;
                                        scope.Complete();
                                    }
                                    catch (Exception e)
                                    {
                                        // Any failure in the update or its notifications reports
                                        // SaveError, and the scope is not completed.
                                        scope.Dispose();
                                        ajaxData.Passed = false;
                                        ajaxData.Message = Resources.ProjectManagementUI.Common_SaveError;
                                        Utilities.IO.Logger.LogException(e);
                                    }
                                }
                            }
                            else
                            {
                                // This code is rejected as already added, but the loop goes on. A
                                // later code can overwrite this result with success.
                                ajaxData.Passed = false;
                                ajaxData.Message = Resources.ProjectManagementUI.Error_ResourceAlreadyAddedActivity;
                            }
                        }
                    }
                }
            }
            // Returns either the result of the last code processed, the validation or permission
            // failure, or the initial empty message when the user or activity was missing.
            return ajaxData;
        }
        #endregion
    }
    #endregion
}
