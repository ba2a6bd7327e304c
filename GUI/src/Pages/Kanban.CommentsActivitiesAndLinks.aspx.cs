/*
 * Static AJAX page methods serve a Kanban page: they save activity notes and documents, build a
 * project's activity tree and links as JSON, and insert, update or delete activities and links.
 * Most inputs arrive as one delimited string, either ';' or '|' separated, and each method reads
 * values from it by fixed position. Uploaded files are first found in a temporary folder by name
 * match, then copied under a random prefix to a configured folder and recorded as database rows.
 * Database writes run inside a TransactionScope through GenericRepository or an entity context.
 * Each method reports its outcome in an AjaxData, using Passed plus either a text message or a
 * ';'-joined reply.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using ProjectManagement.Model.EntityDataModel;
using Utilities.Config;
using Utilities.IO;
using Utilities.Net;
using Utilities.Text;
using GUI.Helpers;
using Repository;
using Newtonsoft.Json;
using ProjectManagement.Model;
using System.Data;
using System.Linq;
using System.Web.Services;
using System.Transactions;
using System.Globalization;

namespace GUI.Pages
{
    public partial class Kanban : Shared.BasePage
    {
        /// <summary>
        /// Saves a note on an activity as an ActivityUpdate, then stores any attached files as
        /// ActivityDocumentNote rows tied to that update. Next it stores one in-app message for the
        /// project's other active users. Last, it emails the users listed in notificationDto. The
        /// notification and mail steps run after the transaction block whatever its outcome, so
        /// they also run when the save failed. The returned AjaxData reflects only the save.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxData SaveActivityComments(CommentsDto comments)
        {
            AjaxData aj = new AjaxData();
            ActivityRepository actRepo = new ActivityRepository();
            ActivityResourceRepository resourceRepo = new ActivityResourceRepository();
            UserRepository userRepo = new UserRepository();
            ProjectRepository ProjectRepo = new ProjectRepository();
            MailSettingsRepository mailRepo = new MailSettingsRepository();
            aj.Message = "";
            long actId = 0;
            long userId = 0;
            string comment = "";
            string path = "";
            string virthPath = "";
            // Groups the file list by name so that duplicate names collapse to one entry, keeping
            // the first description; the null-conditional yields null when no file list was sent.
            var filenamesDescDto = comments.filenamesDto?.GroupBy(f => f.fileName).ToDictionary(g => g.Key, g => g.First().fileDesc);
            // An activity id that fails to convert leaves actId at 0, and that 0 is then passed to
            // GetById below.
            if (comments.actId.ToString() != "")
            {
                try
                {
                    actId = Convert.ToInt64(comments.actId);
                }
                catch
                {
                    actId = 0;
                }
            }
            if (comments.virthPath != null || comments.virthPath != "")
            {
                try
                {
                    // Notes use the ActivityDocumentsNotePath setting, while uploads are read from
                    // the fixed temporary folder; if reading the setting throws, both fall back to
                    // empty strings.
                    path = ConfigurationReader.Get("ActivityDocumentsNotePath");
                    virthPath ="/App_Data/RadUploadTemp/";
                }
                catch
                {
                    path = "";
                    virthPath = "";
                }
            }

            // This parsed value is overwritten below by the session user's id, so it does not
            // decide who is recorded as author.
            if (comments.user.ToString() != "")
            {
                try
                {
                    userId = Convert.ToInt64(comments.user);
                }
                catch
                {
                    userId = 0;
                }
            }

            if (comments.komentar != null || comments.komentar != "")
            {
                try
                {
                    comment = comments.komentar;
                }
                catch
                {
                    comment = "";
                }
            }

            // The logged-in user always becomes the author of the update, the note files and the
            // notifications, whatever id the request carried.
            userId = GetSessionUser().Id;

            Activity activity = actRepo.GetById(actId);
            User user = userRepo.GetById(userId);
            // The project is only needed for the notification title, which is built as "project
            // name - activity name".
            Project project= ProjectRepo.GetById(activity.ProjectId);

            string fullFilePath = HttpContext.Current.Server.MapPath(path);
            string tempPath = HttpContext.Current.Server.MapPath(virthPath);
            // The destination folder must exist before File.Copy; CreateDirectory does nothing
            // when it is already there.
            Directory.CreateDirectory(fullFilePath);


            ActivityUpdate au = new ActivityUpdate();
            au.ActivityId = actId;
            au.ActivityUpdate1 = comment;
            au.CreatedBy = user.Id;

            // The update and every note row share this ambient transaction; they are rolled back
            // unless Complete is reached.
            using (TransactionScope scope = new TransactionScope())
            {

                try
                {
                    // The update is saved before the files because the note rows use au.Id as
                    // their ActivityId.
                    new GenericRepository<ActivityUpdate>(user).Save(au);
                    // A failure on one file is caught inside this loop and only recorded in aj. It
                    // does not stop later files or prevent Complete, so the update and the other
                    // files still commit.
                    if (comments.filenamesDto != null && comments.filenamesDto.Count > 0)
                    {
                        foreach (var fileDto in comments.filenamesDto)
                        {
                            // Each file gets its own entity context, and its SaveChanges enlists
                            // in the surrounding transaction scope.
                            ProjectManagementEntities db = new ProjectManagementEntities();
                            if (!string.IsNullOrWhiteSpace(fileDto.fileName))
                            {
                                // Matches by substring on the temporary file name and takes only
                                // the first hit: a sent name "report.pdf" matches a temporary file
                                // "x1y2report.pdf", and it would also match "oldreport.pdf".
                                var fileNameFromTemp = Directory.GetFiles(tempPath).FirstOrDefault(f => Path.GetFileName(f).Contains(fileDto.fileName));
                                if (fileNameFromTemp != null)
                                {
                                    // The stored name gets a random 10-character prefix and has
                                    // spaces turned into underscores; for example "my file.pdf"
                                    // becomes ten random characters followed by "my_file.pdf".
                                    // DocumentName keeps the name as sent.
                                    string fileName = Utilities.Text.String.Random(null, 10) + fileDto.fileName.Replace(" ", "_");
                                    string destFile = Path.Combine(fullFilePath, fileName);
                                    try
                                    {
                                        File.Copy(fileNameFromTemp, destFile, true);
                                        ActivityDocumentNote actDoc = new ActivityDocumentNote
                                        {
                                            CreatedBy = user.Id,
                                            ActivityId = au.Id,
                                            FileName = fileName,
                                            DocumentName = fileDto.fileName,
                                            Description = fileDto.fileDesc,
                                            DateCreated = DateTime.Now,
                                            DeactivationDate = null
                                        };
                                        db.ActivityDocumentNotes.AddObject(actDoc);
                                        db.SaveChanges();
                                        // The temporary file is removed only after both the copy
                                        // and the row save succeed; if either throws, it stays in
                                        // the temporary folder.
                                        File.Delete(fileNameFromTemp);
                                    }
                                    catch (Exception e)
                                    {
                                        aj.Passed = false;
                                        aj.Message = e.Message;
                                    }
                                }
                            }
                        }
                    }

                    // An empty message means no file failed. Otherwise aj keeps Passed false and
                    // the message of the last failing file, yet the scope is still completed.
                    if (aj.Message == "")
                    {
                        aj.Passed = true;
                        aj.Message = Resources.ProjectManagementUI.Common_SaveSuccess;
                    }
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    // Reaching here skips Complete, so disposing the scope rolls back the update
                    // and any note rows saved so far.
                    Logger.LogException(ex);
                    aj.Passed = false;
                    aj.Message = Resources.ProjectManagementUI.Common_SaveError;
                }
            }

            
            // The in-app notification goes to all active users of the activity's project except
            // the author, one MessageUser row each.
            var users = userRepo.GetAllActiveByProjectId(activity.ProjectId);
            Message m = new Message();
            m.ProjectId = activity.ProjectId;
            // The link opens the activity's update page; for activity 42 in project 7 it ends with
            // "/Pages/ActivityUpdates.aspx?aid=42&pId=7&Notified=true".
            m.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/ActivityUpdates.aspx?aid=" + activity.Id.ToString() + "&pId=" + activity.ProjectId.ToString() + "&Notified=true";
            m.Type = 1;
            m.Title = $"{project.Name} - {activity.Name}";
            m.Comment = comments.notificationDto.message.ToString();
            m.MessagePriority = 2;
            m.Body = GUI.Helpers.MessageHelper.GetNotificationBody(user.Name, Resources.ProjectManagementUI.Activity_AddedNoteTo, m.Url, activity.Name, comments.notificationDto.message.ToString());
            // The message is saved first so that its Id is available for the MessageUser rows that
            // follow.
            new GenericRepository<Message>(user).Save(m);

            foreach (var item in users)
            {
                // The author is skipped so that they are not notified of their own note.
                if (item.Id != user.Id)
                {
                    MessageUser mu = new MessageUser();
                    mu.IsRead = false;
                    mu.MessageId = m.Id;
                    mu.UserId = item.Id;
                    new GenericRepository<MessageUser>(user).Save(mu);
                }
            }

            // The users chosen explicitly in the dialog get an email. m1 is not saved; it only
            // builds the subject, title and body, and it reuses m.Url as the link.
            var usrIds = comments.notificationDto.usersDto.Select(u => u.ToString()).ToArray();
            if(usrIds != null && usrIds.Length > 0)
            {
                Message m1 = new Message();
                m1.ProjectId = activity.ProjectId;
                m1.Type = 1;
                m1.Title = $"{project.Name} - {activity.Name}";
                m1.Comment = comments.notificationDto.message.ToString();
                m1.MessagePriority = 2;
                m1.Body = MessageHelper.GetMessageBody(user.Name, Resources.ProjectManagementUI.Activity_AddedNoteTo, m.Url, activity.Name, comments.notificationDto.message.ToString());
                string mailBody = m1.Body;
                string mailSubject = m1.Title;
                List<string> tos = new List<string>();
                string allcc = "";
                for(int i = 0; i < usrIds.Length; i++)
                {
                    // Empty ids are skipped, and ids with no matching user add no recipient.
                    if (!string.IsNullOrEmpty(usrIds[i]))
                    {
                        int userIdd = int.Parse(usrIds[i]);
                        var usrrr = userRepo.GetById(userIdd);
                        if (usrrr != null)
                        {
                            // The addresses are kept twice: as a list for EMail.Send, and as a
                            // comma-joined string for the web-service path. Addresses A and B give
                            // "A,B,", which is trimmed to "A,B" below.
                            tos.Add(usrrr.Email);
                            allcc += usrrr.Email + ",";
                        }
                    }
                }

                // Mail failures are only logged, so the reply still reports the result of the
                // save.
                try
                {
                    var mailSet = mailRepo.GetActive();

                    MailSettingsclass mscd = new MailSettingsclass
                    {
                        Host = mailSet.mailServer,
                        Port = Convert.ToInt32(mailSet.mailPort),
                        DisplayName = mailSet.DisplayName,
                        Mail = mailSet.mailFrom,
                        Username = mailSet.mailUsername,
                        Password = mailSet.mailPassword,
                        SSL = mailSet.protocol
                    };

                    MailRequest mail = new MailRequest
                    {
                        ToEmail = allcc.TrimEnd(','),
                        Subject = mailSubject,
                        Body = mailBody
                    };

                    // Nothing is sent unless the active settings are marked validated.
                    // useWebService then chooses between MailService with the comma-joined list
                    // and EMail.Send with the address list.
                    if (mailSet.IsMailValidated)
                    {
                        if (mailSet.useWebService)
                        {
                            MailService.SendEmail(mail, mscd);
                        }
                        else
                        {
                            EMail.Send(tos, mailSubject, mailBody, mscd);
                        }
                    }
                }
                catch(Exception e)
                {
                    Logger.LogException(e);
                }
            

                
            }
            


            return aj;

        }

        /// <summary>
        /// Saves uploaded files as ActivityDocument rows for an activity, reading every value from
        /// one ';'-separated string. Index 0 is the activity id, 1 the user id, 7 the '|'-separated
        /// file names, 8 the matching '|'-separated descriptions, and 9 a folder flag. For example,
        /// "15;3;note;;;;;a.pdf|b.doc;first|second;x" stores a.pdf as "first" and b.doc as
        /// "second".
        /// </summary>
        [WebMethod]
        public static AjaxData SaveActivityDocument(string data)
        {
            AjaxData aj = new AjaxData();
            ActivityRepository actRepo = new ActivityRepository();
            ActivityResourceRepository resourceRepo = new ActivityResourceRepository();
            UserRepository userRepo = new UserRepository();
            ProjectRepository ProjectRepo = new ProjectRepository();
            aj.Message = "";
            long actId = 0;
            long userId = 0;
            string path = "";
            string virthPath = "";
            // Indexes up to 9 are read below, so a string with fewer than ten fields throws
            // IndexOutOfRangeException outside any try.
            string[] actDocs = data.Split(';');

            string[] allDocuments = actDocs[7].Split('|');
            // Descriptions pair with names by position; a name without a description at the same
            // index throws inside the copy step and so rolls the whole batch back.
            string[] allDocumentsDescriptions = actDocs[8].Split('|');

            if (actDocs[0] != null || actDocs[0] != "")
            {
                try
                {
                    actId = Convert.ToInt64(actDocs[0]);
                }
                catch
                {
                    actId = 0;
                }
            }
            if (actDocs[9] != null || actDocs[9] != "")
            {
                try
                {
                    // Documents go to the ActivityDocumentsPath setting, a different folder from
                    // the one used for notes.
                    path = ConfigurationReader.Get("ActivityDocumentsPath");
                    virthPath = "/App_Data/RadUploadTemp/";
                }
                catch
                {
                    path = "";
                    virthPath = "";
                }
            }

            if (actDocs[1] != null || actDocs[1] != "")
            {
                try
                {
                    userId = Convert.ToInt64(actDocs[1]);
                }
                catch
                {
                    userId = 0;
                }
            }

            if (actDocs[2] != null || actDocs[2] != "")
            {
                try
                {
                    string komentar = actDocs[2];
                }
                catch
                {
                }
            }

           Activity activity = actRepo.GetById(actId);
            // The author here is the user id posted in the string, not the session user.
            User user = userRepo.GetById(userId);

            string fullFilePath = HttpContext.Current.Server.MapPath(path);
            string tempPath = HttpContext.Current.Server.MapPath(virthPath);
            Directory.CreateDirectory(fullFilePath);

            // All document rows share one transaction: one failing file rolls back every row,
            // although files already copied stay on disk.
            using (TransactionScope scope = new TransactionScope())
            {

                try
                {
                    if (allDocuments != null && allDocuments.Length> 0)
                    {
                        for (var j = 0; j < allDocuments.Length; j++)
                        {
                            ProjectManagementEntities db = new ProjectManagementEntities();
                            if (!string.IsNullOrEmpty(allDocuments[j]))
                            {
                                ActivityDocument actDoc = new ActivityDocument();
                                actDoc.ActivityId = actId;
                                actDoc.CreatedBy = user.Id;
                                // The stored name gets a random 10-character prefix plus the sent
                                // name with spaces turned into underscores.
                                string fileName = Utilities.Text.String.Random(null, 10) + allDocuments[j].Replace(" ", "_");
                                // The folder and the name are joined without a separator, so the
                                // mapped folder path must end in one for the file to land inside
                                // it.
                                string destFile = fullFilePath + fileName;
                                // Every temporary file whose full path contains the name is
                                // processed, not just the first. Matching files are copied onto
                                // the same destFile, and the temporary files are left in place.
                                foreach (var f in Directory.GetFiles(tempPath))
                                {
                                    if (f.Contains(allDocuments[j]))
                                    {
                                        try
                                        {
                                            File.Copy(f, destFile, true);

                                            actDoc.CreatedBy = user.Id;
                                            actDoc.ActivityId = actId;
                                            actDoc.Description = allDocumentsDescriptions[j];
                                            actDoc.FileName = fileName;
                                            actDoc.DocumentName = allDocuments[j];
                                            actDoc.DateCreated = DateTime.Now;
                                            actDoc.DeactivationDate = null;
                                            db.ActivityDocuments.AddObject(actDoc);
                                            db.SaveChanges();

                                            aj.Passed = true;
                                            aj.Message = Resources.ProjectManagementUI.Common_SaveSuccess;
                                        }
                                        catch(Exception e)
                                        {
                                            aj.Passed = false;
                                            aj.Message = e + ";" + destFile + ";" + tempPath;
                                            // The rethrow hands the error to the outer catch,
                                            // which replaces this detailed message with
                                            // Common_SaveError and skips Complete.
                                            throw;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Success is reported even when no temporary file matched any sent name, in
                    // which case no row is written.
                    aj.Passed = true;
                    aj.Message = Resources.ProjectManagementUI.Common_SaveSuccess;
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                    aj.Passed = false;
                    aj.Message = Resources.ProjectManagementUI.Common_SaveError;
                }
            }

            return aj;

        }

        /// <summary>
        /// Builds a two-table DataSet for one project: "data" holds the project row followed by one
        /// row per active activity, and "links" holds the activity dependencies. Json.NET
        /// serializes the DataSet into an object with "data" and "links" arrays of row objects, and
        /// that JSON is returned in Message.
        /// </summary>
        [WebMethod]
        public static AjaxData GetActivities(string project)
        {
            AjaxData aj = new AjaxData();
            ActivityRepository actRepo = new ActivityRepository();
            ProjectRepository projectRepo = new ProjectRepository();

            DataSet ds = new DataSet();           //Creating An Empty instance of DataSet
            DataTable dtActivity = new DataTable();   //Creating First Datatable Instance
            DataTable dtLink = new DataTable(); //Creating Second Datatable Instance
            ds.Tables.Add(dtActivity);                //Adding First DataTable In the DataSet
            ds.Tables.Add(dtLink);     //Adding Second DataTable
                                                  //Adding Columns To the First DataTable
            dtActivity.Columns.Add("id");
            dtActivity.Columns.Add("text");
            dtActivity.Columns.Add("start_date");
            dtActivity.Columns.Add("duration");
            dtActivity.Columns.Add("parent");
            dtActivity.Columns.Add("progress");
            dtActivity.Columns.Add("priority");
            dtActivity.Columns.Add("assigned");
            dtActivity.Columns.Add("isfinished");
            dtActivity.Columns.Add("type");

            //Adding Columns To the DataTable 
            dtLink.Columns.Add("id");
            dtLink.Columns.Add("source");
            dtLink.Columns.Add("target");
            dtLink.Columns.Add("type");
            ds.Tables[0].TableName = "data";
            ds.Tables[1].TableName = "links";

            // A non-numeric project id becomes 0, which falls through to the "Error" reply.
            long iproject = 0;
            try
            {
                iproject = Convert.ToInt64(project);
            }
            catch
            {
                iproject = 0;
            }

            if (iproject > 0)
            {
                List<Activity> activityList = actRepo.GetAllActiveByProjectId(iproject, false);

               StringBuilder userIdList = new StringBuilder();
               Project proj = projectRepo.GetById(iproject);

                string start_date = string.Empty;
                string duration = string.Empty;
                string progress = string.Empty;


                // The project start date is written as year-month-day with zero padding, so month
                // 3 and day 5 become "03" and "05". It carries no time, unlike the activity rows.
                if (proj.StartDate != null)
                {
                    start_date = proj.StartDate.Value.Year + "-" +
                                 proj.StartDate.Value.Month.ToString().PadLeft(2, '0') + "-" +
                                 proj.StartDate.Value.Day.ToString().PadLeft(2, '0');
                    if (proj.EndDate != null)
                    {
                        // The duration is in whole days, with the fraction dropped, so a 10.5-day
                        // span gives "10". It stays empty unless both dates are set.
                        duration = (proj.EndDate - proj.StartDate).Value.Days.ToString();
                        
                    }
                }

                if (proj.EndDate != null)
                {
                    var d = proj.EndDate.Value.Year + "-" +
                                 proj.EndDate.Value.Month.ToString().PadLeft(2, '0') + "-" +
                                 proj.EndDate.Value.Day.ToString().PadLeft(2, '0');
                }

                var projectProgress = BusinessLogicHelper.GetProjectProgress(proj.Id, actRepo);
                // Progress is scaled to a 0..1 fraction, and commas become dots so that the string
                // is the same in any culture; 45 gives "0.45".
                var calculatedProjectProgress = ((decimal)projectProgress / (decimal)100).ToString().Replace(",", ".");
                // projProg is exactly 1 only for 100 percent progress, which is what marks the
                // project as finished below.
                decimal projProg = (Convert.ToDecimal(projectProgress, CultureInfo.InvariantCulture) != 0) ? (Convert.ToDecimal(projectProgress, CultureInfo.InvariantCulture) / Convert.ToDecimal(100, CultureInfo.InvariantCulture)) : 0;

                // The project row comes first, and its id doubles as the parent of top-level
                // activities. Project and activity ids therefore share the one id column.
                DataRow drProject = dtActivity.NewRow();
                drProject["id"] = proj.Id;
                drProject["text"] = proj.Name.ToString();
                drProject["start_date"] = start_date;
                drProject["duration"] = duration;
                drProject["progress"] = calculatedProjectProgress;
                drProject["priority"] = "";
                drProject["assigned"] = "";
                if (projProg == 1)
                {
                    drProject["isfinished"] = "Yes";
                }
                else
                {
                    drProject["isfinished"] = "No";
                }
                drProject["type"] = "project";
                dtActivity.Rows.Add(drProject);

                for (int i = 0; i < activityList.Count; i++)
                {
                    // A null Progress converts to 0, so unset progress reads as 0 and "No" for
                    // isfinished.
                    decimal finish = (Convert.ToDecimal(activityList[i].Progress, CultureInfo.InvariantCulture) != 0) ? (Convert.ToDecimal(activityList[i].Progress, CultureInfo.InvariantCulture) / Convert.ToDecimal(100, CultureInfo.InvariantCulture)) : 0;
                    string progres = finish.ToString().Replace(",", ".");
                    string startdate = string.Empty;
                    // Activity starts include the hour and minute, for example "2:07 pm" becomes
                    // "14:07" after the zero-padded date.
                    startdate = activityList[i].StartDate.Year + "-" + activityList[i].StartDate.Month.ToString().PadLeft(2, '0') + "-" + activityList[i].StartDate.Day.ToString().PadLeft(2, '0') + " " + activityList[i].StartDate.Hour.ToString().PadLeft(2, '0') + ":" + activityList[i].StartDate.Minute.ToString().PadLeft(2, '0');
                    string durat = string.Empty;
                    // Durations count whole days with a minimum of 1. An activity that starts and
                    // ends on the same day therefore shows "1", and a span of 3.5 days shows "3".
                    if ((activityList[i].EndDate - activityList[i].StartDate).Days > 0)
                    {
                        durat = (activityList[i].EndDate - activityList[i].StartDate).Days.ToString();
                    }
                    else
                    {
                        durat = "1";
                    }

                    DataRow drActivity = dtActivity.NewRow();
                    drActivity["id"] = activityList[i].Id;
                    drActivity["text"] = activityList[i].Name.ToString();
                    drActivity["start_date"] = startdate;
                    drActivity["duration"] = durat;
                    

                    // Activities without a parent hang under the project row through proj.Id.
                    if (activityList[i].ParentId != null)
                    {
                        drActivity["parent"] = activityList[i].ParentId.ToString();
                    }
                    else
                    {
                        drActivity["parent"] = proj.Id;
                    }
                    drActivity["progress"] = progres;

                    var priority = activityList[i].PriorityId;
                    if (priority != null)
                    {
                        // Priority ids 1, 2 and 3 map to visokprioritet, nizakprioritet and
                        // srednjiprioritet. Any other value leaves the cell empty.
                        switch (priority)
                        {
                            case 1:
                                drActivity["priority"] = visokprioritet;
                                break;
                            case 2:
                                drActivity["priority"] = nizakprioritet;
                                break;
                            case 3:
                                drActivity["priority"] = srednjiprioritet;
                                break;
                            default:
                                break;
                        }
                    }

                    // Assignee names are joined with '#', with none after the last, so three users
                    // A, B and C give "A#B#C". With no users the cell holds nerasporedjen.
                    var users = actRepo.GetAllUsersByActivityId(activityList[i].Id);
                    var Usersname = string.Empty;
                    var counter = 0;
                    if(users == null || users.Count == 0)
                    {
                        Usersname = nerasporedjen;
                    }
                    else
                    {
                        foreach (ActivityUser user in users)
                        {
                            counter++;
                            if (counter == users.Count)
                            {
                                Usersname += user.User.Name;
                            }
                            else
                            {
                                Usersname = Usersname + user.User.Name + "#";
                            }
                        }
                    }
                    drActivity["assigned"] = Usersname;

                    if (finish == 1)
                    {
                        drActivity["isfinished"] = "Yes";
                    }
                    else
                    {
                        drActivity["isfinished"] = "No";
                    }

                    if (activityList[i].IsMilestone)
                    {
                        drActivity["type"] = "milestone";
                    }
                    else
                    {
                        drActivity["type"] = "task";
                    }

                    dtActivity.Rows.Add(drActivity);

                    //get links
                    List<ActivityPreprocess> linksList = actRepo.GetPreprocessesByActivityId(activityList[i].Id);
                    // Each preprocess of the activity becomes a link row: ActivityId is the
                    // source, ReferingActivityId the target, and PreprocessType the link type.
                    for (int j = 0; j < linksList.Count; j++)
                    {
                        DataRow drLink = dtLink.NewRow();
                        drLink["id"] = linksList[j].Id;
                        drLink["source"] = linksList[j].ActivityId;
                        drLink["target"] = linksList[j].ReferingActivityId;
                        drLink["type"] = linksList[j].PreprocessType;
                        dtLink.Rows.Add(drLink);
                    }
                }

                aj.Passed = true;
                aj.Message = JsonConvert.SerializeObject(ds);
            }
            else
            {
                aj.Passed = false;
                aj.Message = "Error";
            }

            return aj;
        }

        /// <summary>
        /// Updates an existing activity from a ';'-separated string. Index 1 is the activity id, 3
        /// the name, 5 the start, 7 the duration in days, 9 the parent, 11 the progress and 19 the
        /// project id; index 15 is echoed back. If no activity has that id, nothing is saved and an
        /// untouched AjaxData is returned.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxData UpdateActivities(string task)
        {
            AjaxData aj = new AjaxData();
            ActivityRepository actRepo = new ActivityRepository();
            ProjectRepository projRepo = new ProjectRepository();
            UserRepository userRepo = new UserRepository();

            string[] taskparse = task.Split(';');

            // long.Parse sits outside any try, so a non-numeric id or project id throws out of the
            // method.
            long activityId = long.Parse(taskparse[1]);
            Activity act = actRepo.GetById(activityId);
            Project proj = projRepo.GetById(long.Parse(taskparse[19]));
            if (act != null)
            {
                act.Name = taskparse[3];
                act.ProjectId = long.Parse(taskparse[19]);
                if (!string.IsNullOrEmpty(taskparse[5]))
                {
                    // Convert.ToDateTime parses with the server's current culture, and an empty
                    // start falls back to the current time.
                    DateTime date = Convert.ToDateTime(taskparse[5]);
                    act.StartDate = date;
                }
                else
                {
                    act.StartDate = DateTime.Now;
                }

                if (!string.IsNullOrEmpty(taskparse[7]))
                {
                    
                        // The duration value is used twice: EndDate moves that many days past the
                        // start, and EstimatedTimeHours takes the same number, so "3" gives both
                        // an end 3 days later and 3.
                        act.EndDate = act.StartDate.AddDays(Convert.ToDouble(taskparse[7]));
                        act.EstimatedTimeHours = Convert.ToInt32(taskparse[7]);
                    
                    
                }
                else
                {
                    act.EstimatedTimeHours = null;
                }

                var calcualtedProjectProgress = string.Empty;

                // WorkingFund is reset to 0 on every update.
                act.WorkingFund = 0;
                if (!string.IsNullOrEmpty(taskparse[11]))
                {
                    var progress = taskparse[11].Replace(",", ".");
                    // Values up to 1 are read as fractions and values above 1 as percentages. Both
                    // "0.45" and "45" store 45, and "1" stores 100. Convert.ToInt32 rounds half to
                    // even, so "0.125" stores 12.
                    decimal finish = Convert.ToDecimal(taskparse[11], new System.Globalization.CultureInfo("en-US"));
                    if(finish <= 1)
                    {
                        act.Progress = Convert.ToInt32(finish * 100);
                        
                    }
                    else
                    {
                        act.Progress = Convert.ToInt32(finish);
                    }
                        
                }
                else
                {
                    act.Progress = null;
                }
                    

                // A parent of 0 or an empty parent makes the activity top-level.
                if (!string.IsNullOrEmpty(taskparse[9]))
                {
                    if (long.Parse(taskparse[9]) != 0)
                    {
                        act.ParentId = long.Parse(taskparse[9]);
                    }
                    else
                    {
                        act.ParentId = null;
                    }
                }
                else
                {
                    act.ParentId = null;
                }

                // On a failed save the method returns Common_SaveError at once and skips the
                // success reply below.
                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        new GenericRepository<Activity>(GetSessionUser()).Save(act);
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        scope.Dispose();
                        Logger.LogException(ex);
                        aj.Passed = false;
                        aj.Message = Resources.ProjectManagementUI.Common_SaveError;
                        return aj;
                    }
                }
                aj.Passed = true;
                    // The reply is the activity id and field 15 joined by ';', for example "42;"
                    // followed by that field.
                    aj.Message = act.Id.ToString() + ";" + taskparse[15];
            }

            return aj;
        }

        /// <summary>
        /// Deletes an activity that has no child activities. If the activity is missing or the
        /// session user lacks ActivityDelete on its project, the untouched AjaxData is returned
        /// with no message.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxData DeleteActivities(int taskId)
        {
            AjaxData aj = new AjaxData();
            ActivityRepository actRepo = new ActivityRepository();
            ProjectRepository projectRepo = new ProjectRepository();

            var act = actRepo.GetById((long)taskId);
            if (act == null || !SessionUserHasPermission(act.ProjectId, PermissionConstants.ActivityDelete))
                return aj;

            List<Activity> activityList = new List<Activity>();

            var childActivities = actRepo.GetChildActivities(act.Id);

            // Parents are refused so that no children are left pointing at a deleted activity.
            if(childActivities.Count > 0)
            {
                aj.Passed = false;
                aj.Message = "Parent activity could not be deleted!";
                return aj;
            }
            else
            {
                bool passed = actRepo.DeleteActivity((long)taskId, 0, true);
                // Passed mirrors the repository's result, while the message is "Deleted!" either
                // way.
                aj.Passed = passed;
                aj.Message = "Deleted!";
            }

            
            return aj;
        }

        /// <summary>
        /// Creates an activity from the same positional string as UpdateActivities, plus index 13
        /// for priority, 15 for an assignee user id and 21 echoed back. It runs only when no
        /// activity exists with the id at index 1; otherwise the untouched AjaxData is returned.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxData InsertActivities(string task)
        {
            AjaxData aj = new AjaxData();
            ActivityRepository actRepo = new ActivityRepository();
            ProjectRepository projRepo = new ProjectRepository();
            UserRepository userRepo = new UserRepository();

            string[] taskparse = task.Split(';');
           
            long activityId = long.Parse(taskparse[1]);
            Activity act = actRepo.GetById(activityId);
            Project proj = projRepo.GetById(long.Parse(taskparse[19]));
            if (act == null)
            {
                act = new Activity();
                act.Name = taskparse[3];
                act.ProjectId = long.Parse(taskparse[19]);
                if (!string.IsNullOrEmpty(taskparse[5]))
                {
                    DateTime date = Convert.ToDateTime(taskparse[5]);
                    act.StartDate = date;
                }
                else
                {
                    act.StartDate = DateTime.Now;
                }

                if (!string.IsNullOrEmpty(taskparse[7]))
                {
                    
                        // Without a duration, EndDate is not set here.
                        act.EndDate = act.StartDate.AddDays(Convert.ToDouble(taskparse[7]));
                }

                var calcualtedProjectProgress = string.Empty;
                act.CurrencyId = !string.IsNullOrEmpty(calcualtedProjectProgress) ? 1L : (long)proj.CurrencyId;

                act.WorkingFund = 0;
                // An empty or zero duration makes the new activity a milestone; any other value
                // makes it a task.
                if (string.IsNullOrEmpty(taskparse[7]) || Convert.ToDouble(taskparse[7]) == 0)
                    act.IsMilestone = true;
                else
                    act.IsMilestone = false;

                if (!string.IsNullOrEmpty(taskparse[11]))
                {
                    var progress = taskparse[11].Replace(",", ".");
                    // Unlike the update method, progress is always treated as a fraction: "0.45"
                    // or "0,45" becomes 45.
                    act.Progress = Convert.ToInt32(Convert.ToDecimal(progress, CultureInfo.InvariantCulture) * 100);
                }
                else
                {
                    act.Progress = null;
                }

                act.SolveDate = null;
                if (!string.IsNullOrEmpty(taskparse[9]))
                {
                    act.ParentId = long.Parse(taskparse[9]);
                }
                else
                {
                    act.ParentId = null;
                }

                if (!string.IsNullOrEmpty(taskparse[13]))
                {
                    act.PriorityId = long.Parse(taskparse[13]);
                }
                else
                {
                    act.PriorityId = null;
                }

                act.EstimatedTimeHours = null;

                // A child activity's OrdinalNumber is one more than the same-level count that the
                // repository returns. A top-level activity takes GetNextOrdinalNumber(0), because
                // ParentId is null on that branch.
                if (act.ParentId != null)
                {
                    var childActivityCount = actRepo.GetNumberOfActivitiesOfTheSameLevel(act.ProjectId, act.ParentId != null);
                    act.OrdinalNumber = Convert.ToInt32(childActivityCount + 1);
                }
                else
                {
                    act.OrdinalNumber = actRepo.GetNextOrdinalNumber(act.ParentId ?? 0);
                }

                //insert


                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        new GenericRepository<Activity>(GetSessionUser()).Save(act);
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        scope.Dispose();
                        Logger.LogException(ex);
                        aj.Passed = false;
                        aj.Message = Resources.ProjectManagementUI.Common_SaveError;
                        return aj;
                    }
                }


                var savedAct = actRepo.GetById(act.Id);
                var insertedUser = string.Empty;
                // The assignee is added and saved after the transaction has completed, so a
                // failure here does not undo the saved activity.
                if (!string.IsNullOrEmpty(taskparse[15]))
                {
                        ActivityUser actUser = new ActivityUser();
                        actUser.UserId = long.Parse(taskparse[15]);
                        actUser.ActivityId = act.Id;
                        actRepo.AddActivityUser(actUser);
                        actRepo.Save();
                        // The assignee's name is looked up so it can be returned to the caller.
                        insertedUser = userRepo.GetById(long.Parse(taskparse[15])).Name;
                    
                }
                aj.Passed = true;
                    // The reply is the new activity id, field 21 and the assignee name (empty if
                    // none), joined by ';'.
                    aj.Message = act.Id.ToString() + ";" + taskparse[21] + ";" + insertedUser;
            }

            return aj;
        }

        /// <summary>
        /// Creates a dependency between two activities from a ';'-separated string. Index 1 is a
        /// link id that is only used for the lookup, 3 the source activity, 5 the target activity
        /// and 7 the type; index 9 is echoed back. Nothing is created when a link with that id
        /// already exists.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxData InsertLink(string link)
        {
            AjaxData aj = new AjaxData();
            ActivityRepository actRepo = new ActivityRepository();
            ProjectRepository projRepo = new ProjectRepository();
            UserRepository userRepo = new UserRepository();
            string[] linkparse = link.Split(';');


            long linkId = long.Parse(linkparse[1]);
            ActivityPreprocess actprep = actRepo.GetPreprocessById(linkId);
            
            if (actprep == null)
            {
                actprep = new ActivityPreprocess();
                actprep.PreprocessType = int.Parse(linkparse[7]);
                actprep.ActivityId = long.Parse(linkparse[3]);
                actprep.ReferingActivityId = long.Parse(linkparse[5]);
                actprep.DateCreated = DateTime.Now;
                // The creator is always the session user; the client supplies no user for links.
                actprep.CreatedBy = GetSessionUser().Id;

                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        new GenericRepository<ActivityPreprocess>(GetSessionUser()).Save(actprep);
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        scope.Dispose();
                        Logger.LogException(ex);
                    }
                }

                aj.Passed = true;
                // The reply is the stored link's Id and field 9 joined by ';'.
                aj.Message = actprep.Id.ToString() + ";" + linkparse[9];
            }

            return aj;
        }

         
    }
}
