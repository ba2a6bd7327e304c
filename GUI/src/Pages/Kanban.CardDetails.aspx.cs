/*
 * Exposes static page methods on the Kanban page that feed a card's detail view and make small
 * edits to it. Each method creates its own repositories, so no state is shared between calls. Most
 * results come back as an AjaxData whose Passed flag says whether the request was accepted. Its
 * Message then carries either a JSON-serialized DataSet or object, or a short error text. Two
 * methods build the same "data"/"links" table pair for one activity, with the same per-row
 * conversions, and one of them adds a project row before the task row. Other methods return typed
 * lists that the page method framework serializes, and the rest deactivate comments or documents
 * or rewrite card ordinal numbers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using GUI.Shared;
using Repository;
using Newtonsoft.Json;
using ProjectManagement.Model.EntityDataModel;
using GUI.Helpers;
using Telerik.Web.UI;
using System.IO;
using System.Web.Hosting;
using Utilities.Config;
using Utilities.IO;

namespace GUI.Pages
{
    public partial class Kanban : BasePage
    {
        /// <summary>
        /// Returns one activity as a DataSet with a "data" table holding a single task row and a
        /// "links" table holding its dependencies. Unlike GetActivitiesDataById, no project row is
        /// added. The id arrives as a string. Anything that does not parse to a positive number
        /// yields Passed = false with the literal message "Error".
        /// </summary>
        [WebMethod]
        public static AjaxData GetActivitiesForUpdateById(string taskId)
        {

            AjaxData ajaxData = new AjaxData();
            ActivityRepository repositoryTask = new ActivityRepository();
            ProjectRepository repositoryProject = new ProjectRepository();

            // Every column is added without a type, so each value is stored as a string. Values
            // such as duration and progress therefore reach the client as text.
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DataTable dtLinks = new DataTable();

            ds.Tables.Add(dt);
            ds.Tables.Add(dtLinks);

            dt.Columns.Add("id");
            dt.Columns.Add("text");
            dt.Columns.Add("start_date"); // Format yyyy-mm-dd hh:mm
            dt.Columns.Add("duration"); // int
            dt.Columns.Add("parent");
            dt.Columns.Add("progress");
            dt.Columns.Add("priority");
            dt.Columns.Add("assigned");
            dt.Columns.Add("isfinished");
            dt.Columns.Add("type");

            dtLinks.Columns.Add("id");
            dtLinks.Columns.Add("source");
            dtLinks.Columns.Add("target");
            dtLinks.Columns.Add("type");

            // The table names become the property names of the JSON object that JsonConvert
            // produces, so the client reads "data" and "links".
            ds.Tables[0].TableName = "data";
            ds.Tables[1].TableName = "links";

            // Convert.ToInt64 throws on non-numeric text and on overflow. The catch turns both
            // cases into 0, which the check below rejects.
            long taskLongId = 0;
            try
            {
                taskLongId = Convert.ToInt64(taskId);
            }
            catch
            {
                taskLongId = 0;
            }

            if (taskLongId > 0)
            {
                Activity task = repositoryTask.GetById(taskLongId);

                // The project is looked up only so that a parentless task can use the project's id
                // as its parent.
                Project project = repositoryProject.GetById(task.ProjectId);

                // Progress is stored as a percentage and turned into a fraction. For example, 75
                // becomes 0.75, and 0 short-circuits to 0 without dividing.
                decimal progressDec = System.Convert.ToDecimal(task.Progress, CultureInfo.InvariantCulture) != 0 ? System.Convert.ToDecimal(task.Progress, CultureInfo.InvariantCulture) / System.Convert.ToDecimal(100, CultureInfo.InvariantCulture) : 0;
                // decimal.ToString uses the current culture and can produce "0,75". Replacing the
                // comma keeps the value as "0.75" in the JSON.
                string progressDecTask = progressDec.ToString().Replace(",", ".");

                string taskStart = string.Empty;
                // Builds "yyyy-MM-dd HH:mm" by hand with zero padding. For example, month 3, hour
                // 9 and minute 5 give "-03-", "09" and "05".
                taskStart = task.StartDate.Year.ToString() + "-" + task.StartDate.Month.ToString().PadLeft(2, '0') + "-" + task.StartDate.Day.ToString().PadLeft(2, '0') + " " + task.StartDate.Hour.ToString().PadLeft(2, '0') + ":" + task.StartDate.Minute.ToString().PadLeft(2, '0');

                string taskDuration = string.Empty;
                // Duration is the count of whole days between start and end, with a minimum of 1.
                // A task from 09:00 one day to 08:00 three days later spans 2 days 23 hours, so
                // the duration is "2". A same-day or reversed range gives "1".
                if ((task.EndDate - task.StartDate).Days > 0)
                {
                    taskDuration = (task.EndDate - task.StartDate).Days.ToString();
                }
                else
                {
                    taskDuration = "1";
                }

                #region add task item

                DataRow row = dt.NewRow();

                row["id"] = task.Id;
                row["text"] = task.Name.ToString();
                row["start_date"] = taskStart;
                row["duration"] = taskDuration;
                // Top-level tasks hang under the project row's id, which ties them to the project
                // row in the tree.
                if (task.ParentId == null)
                {
                    row["parent"] = project.Id;
                }
                else
                {
                    row["parent"] = task.ParentId;
                }
                row["progress"] = progressDecTask;

                // Only priority ids 1, 2 and 3 are mapped, to the visokprioritet, nizakprioritet
                // and srednjiprioritet fields in that order. Any other id, or null, leaves the
                // priority cell empty.
                switch (task.PriorityId)
                {
                    case 1:
                        row["priority"] = visokprioritet;
                        break;
                    case 2:
                        row["priority"] = nizakprioritet;
                        break;
                    case 3:
                        row["priority"] = srednjiprioritet;
                        break;

                }


                // Assigned user names are joined with '#' and no separator after the last one. For
                // example, users A, B and C give "A#B#C". A null or empty list gives the
                // nerasporedjen value instead.
                List<ActivityUser> actusers = repositoryTask.GetAllUsersByActivityId(task.Id);
                string actUserNames = string.Empty;
                int localcount = 0;
                if (actusers != null)
                {
                    if (actusers.Count == 0)
                    {
                        actUserNames = nerasporedjen;
                    }
                    else
                    {
                        foreach (ActivityUser k in actusers)
                        {
                            localcount++;
                            if (localcount == actusers.Count)
                            {
                                actUserNames += k.User.Name;
                            }
                            else
                            {
                                actUserNames = actUserNames + k.User.Name + "#";
                            }
                        }
                    }
                }
                else
                {
                    actUserNames = nerasporedjen;
                }
                row["assigned"] = actUserNames;

                // The task counts as finished only when the fraction is exactly 1, that is when
                // Progress is 100.
                if (progressDec == 1)
                {
                    row["isfinished"] = "Yes";
                }
                else
                {
                    row["isfinished"] = "No";
                }

                if (task.IsMilestone)
                {
                    row["type"] = "milestone";
                }
                else
                {
                    row["type"] = "task";
                }
              
       
                dt.Rows.Add(row);
                #endregion new task added to datatable

                // Each preprocess record becomes one link row. ActivityId is the source,
                // ReferingActivityId is the target, and PreprocessType is copied as the link type.
                List<ActivityPreprocess> actPreprocs = repositoryTask.GetPreprocessesByActivityId(task.Id);

                for (int i = 0; i < actPreprocs.Count; i++)
                {
                    DataRow linkRow = dtLinks.NewRow();
                    linkRow["id"] = actPreprocs[i].Id;
                    linkRow["source"] = actPreprocs[i].ActivityId;
                    linkRow["target"] = actPreprocs[i].ReferingActivityId;
                    linkRow["type"] = actPreprocs[i].PreprocessType;
                    dtLinks.Rows.Add(linkRow);
                }

                ajaxData.Passed = true;
                ajaxData.Message = JsonConvert.SerializeObject(ds);
            }
            else
            {
                ajaxData.Passed = false;
                ajaxData.Message = "Error";
            }



            return ajaxData;
        }

        /// <summary>
        /// Returns the active resources of an activity, with names in the requested language. A
        /// task id of zero or below returns an empty list without touching the repository.
        /// </summary>
        [WebMethod]
        public static List<ActivityProjectResourceNamedGrid> GetGridResourceData(long task, string language)
        {
            ActivityResourceRepository repositoryActivityResource = new ActivityResourceRepository();

            List<ActivityProjectResourceNamedGrid> all = new List<ActivityProjectResourceNamedGrid>(); ;
            if (task > 0)
            {
                all = repositoryActivityResource.GetAllActiveResourcesForActivityById(task, language);
            }
            return all;
        }

        /// <summary>
        /// Same query and same zero-or-negative guard as GetGridResourceData. It is exposed under a
        /// second name for the select variant of the grid.
        /// </summary>
        [WebMethod]
        public static List<ActivityProjectResourceNamedGrid> GetGridResourceDataSelect(long task, string language)
        {
            ActivityResourceRepository repositoryActivityResource = new ActivityResourceRepository();

            List<ActivityProjectResourceNamedGrid> all = new List<ActivityProjectResourceNamedGrid>();
            if (task > 0)
            {
                all = repositoryActivityResource.GetAllActiveResourcesForActivityById(task, language);
            }
            return all;
        }

        /// <summary>
        /// Returns the users assigned to an activity as new User objects carrying only Id, Name,
        /// Email and AvatarFileName. Other fields of the loaded users are left out of the response.
        /// A task id of zero or below returns an empty list.
        /// </summary>
        [WebMethod]
        public static List<User> GetGridUsersData(long task)
        {
            ActivityRepository repositoryTask = new ActivityRepository();

            List<User> all = new List<User>();
            if (task > 0)
            {
                
                List<ActivityUser> actUsers = repositoryTask.GetAllUsersByActivityId(task);
                foreach (var item in actUsers)
                {
                    User u = new User();
                    u.Id = item.User.Id;
                    u.Name = item.User.Name;
                    u.Email = item.User.Email;

                    // The stored avatar name is used only when it is non-empty and the file exists
                    // under ~/Files/Avatars. In every other case the user gets "no-avatar.png".
                    string avatarFileName = string.IsNullOrEmpty(item.User.AvatarFileName) ? "no-avatar.png" : item.User.AvatarFileName;

                    if (System.IO.File.Exists(HostingEnvironment.MapPath("~/Files/Avatars/" + avatarFileName))
                        && !string.IsNullOrEmpty(item.User.AvatarFileName))
                    {
                        u.AvatarFileName = item.User.AvatarFileName;
                    }
                    else
                    {
                        u.AvatarFileName = "no-avatar.png";
                    }
                    all.Add(u);
                }
            }
            return all;
        }


        /// <summary>
        /// Returns a single activity as JSON in Message, using the same string-id parsing and
        /// "Error" fallback as GetActivitiesForUpdateById.
        /// </summary>
        [WebMethod]
        public static AjaxData GetParentActivitiesById(string taskId)
        {
            AjaxData ajaxData = new AjaxData();
            ActivityRepository repositoryTask = new ActivityRepository();

            long taskLongId = 0;
            try
            {
                taskLongId = Convert.ToInt64(taskId);
            }
            catch
            {
                taskLongId = 0;
            }

            // The lookup runs before the id check, so it also runs with id 0 when parsing failed.
            // Its result is read only inside the positive-id branch.
            Activity activity = repositoryTask.GetById(taskLongId);
            // A fresh Activity receives only the scalar fields listed below, so the loaded
            // entity's related objects are not carried into the serialized JSON.
            Activity dataStructure = new Activity();

            if (taskLongId > 0)
            {

                #region fill data structure
                dataStructure.Id = activity.Id;
                dataStructure.Name = activity.Name;
                dataStructure.Description = activity.Description;
                dataStructure.StartDate = activity.StartDate;
                dataStructure.EndDate = activity.EndDate;
                dataStructure.Duration = activity.Duration;
                dataStructure.WorkingFund = activity.WorkingFund;
                dataStructure.Price = activity.Price;
                dataStructure.ParentId = activity.ParentId;
                dataStructure.PriorityId = activity.PriorityId;
                dataStructure.Progress = activity.Progress;
                dataStructure.EstimatedTimeHours = activity.EstimatedTimeHours;
                dataStructure.EstimatedTimeMinutes = activity.EstimatedTimeMinutes;
                dataStructure.Activated = activity.Activated;
                dataStructure.DateCreated = activity.DateCreated;
                dataStructure.CreatedBy = activity.CreatedBy;
                dataStructure.ProjectId = activity.ProjectId;
                dataStructure.DeactivationDate = activity.DeactivationDate;
                // Formatting to "yyyy-MM-dd HH:mm:ss" and parsing back drops the fractions of a
                // second from DateUpdated.
                dataStructure.DateUpdated = Convert.ToDateTime(activity.DateUpdated.ToString("yyyy-MM-dd HH:mm:ss"));
                dataStructure.UpdatedBy = activity.UpdatedBy;
                dataStructure.CurrencyId = activity.CurrencyId;
                dataStructure.OrdinalNumber = activity.OrdinalNumber;
                dataStructure.IsClosed = activity.IsClosed;
                dataStructure.IsMilestone = activity.IsMilestone;
                dataStructure.SolveDate = activity.SolveDate;
                #endregion

                ajaxData.Passed = true;
                ajaxData.Message = JsonConvert.SerializeObject(dataStructure);

            }
            else
            {
                ajaxData.Passed = false;
                ajaxData.Message = "Error";
            }


            return ajaxData;
        }

        /// <summary>
        /// Returns the documents attached to an activity, each with the creator's user name and a
        /// ready-made HTML link. A task id of zero or below returns an empty list.
        /// </summary>
        [WebMethod]
        public static List<AktivnostDokument> GetGridDocumentData(long task)
        {
            ActivityRepository repositoryTask = new ActivityRepository();
            UserRepository userRepo = new UserRepository();

            List < AktivnostDokument > all = new List<AktivnostDokument>(); ;
            if (task > 0)
            {
                List<ActivityDocument> actDoc = repositoryTask.GetDocumentsById(task);
                foreach (var item in actDoc)
                {
                    AktivnostDokument d = new AktivnostDokument();
                    d.Id = item.Id;
                    d.DocumentName = item.DocumentName;
                    d.ActivityId = item.ActivityId;
                    d.OriginId = item.OriginId;
                    d.UploadType = item.UploadType;
                    d.DateCreated = item.DateCreated;
                    d.CreatedBy = item.CreatedBy;
                    d.DeactivationDate = item.DeactivationDate;
                    d.Description = item.Description;
                    d.FileName = item.FileName;
                    d.FilePath = item.FilePath;
                    // Makes one user lookup per document to fill in the creator's user name.
                    d.userNameCreated = userRepo.GetById(item.CreatedBy).UserName;

                    // The URL points into /Files/Documents/Activity under the path from
                    // Gantt.getVirtualPathGantt(). Both the URL and the displayed name are
                    // HTML-encoded before being put into the anchor, which opens in a new tab.
                    string documentUrl = Gantt.getVirtualPathGantt() + "/Files/Documents/Activity/" + item.FileName;
                    string linkDocument = "<a class='grid - document - link' href='" + System.Net.WebUtility.HtmlEncode(documentUrl) + "' target='_blank'>" + System.Net.WebUtility.HtmlEncode(item.DocumentName) + "</a>";
                    d.WebLink = linkDocument;

                    all.Add(d);
                }
            }
            return all;
        }

        /// <summary>
        /// Returns the updates (comments) for an id plus the documents attached to each one. The
        /// result is two tables: "actComments" and "actCommentsDoc".
        /// </summary>
        [WebMethod]
        public static AjaxData  GetCommentsData(string parametar)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DataTable dt2 = new DataTable();

            // Only the first ';'-separated segment is read, as the id. A non-numeric value becomes
            // 0 and is answered with Passed = false.
            string[] parametri = parametar.Split(';');
            long activityUpdateId = 0;
            try
            {
                activityUpdateId = Convert.ToInt64(parametri[0]);
            }
            catch
            {
                activityUpdateId = 0;
            }

            ds.Tables.Add(dt);
            ds.Tables.Add(dt2);

            dt.Columns.Add("Id");
            dt.Columns.Add("ActivityUpdate");
            dt.Columns.Add("ActivityId");
            dt.Columns.Add("DateCreated");
            dt.Columns.Add("CreatedBy");
            dt.Columns.Add("DeactivationDate");
            dt.Columns.Add("userNameCreated");
            dt.Columns.Add("Avatar");

            dt2.Columns.Add("Id");
            dt2.Columns.Add("DocumentName");
            dt2.Columns.Add("ActivityId");
            dt2.Columns.Add("Description");
            dt2.Columns.Add("FileName");
            dt2.Columns.Add("FilePath");

            ds.Tables[0].TableName = "actComments";
            ds.Tables[1].TableName = "actCommentsDoc";

            AjaxData ajaxData = new AjaxData();
            ActivityRepository repAct = new ActivityRepository();

            String avatarPath = "";


            if (activityUpdateId > 0)
            {
                List<ActivityUpdate> actUpdates = repAct.GetUpdatesById(activityUpdateId);
                foreach (var item in actUpdates)
                {
                    DataRow rowC = dt.NewRow();
                    rowC["Id"] = item.Id;
                    rowC["ActivityUpdate"] = item.ActivityUpdate1;
                    rowC["ActivityId"] = item.ActivityId;
                    rowC["DateCreated"] = item.DateCreated;
                    rowC["CreatedBy"] = item.CreatedBy;
                    rowC["DeactivationDate"] = item.DeactivationDate;

                    // Both avatar paths are built from configuration values, with ".." placed in
                    // front so they resolve relative to the page. A missing user or an empty file
                    // name falls back to the configured placeholder image.
                    if (item.User != null && !string.IsNullOrEmpty(item.User.AvatarFileName))
                    {
                        avatarPath = ".." + ConfigurationReader.Get("AvatarPath") + item.User.AvatarFileName;
                    }
                    else
                    {
                        avatarPath = ".." + ConfigurationReader.Get("NoAvatarImagePath");
                    }
                    rowC["Avatar"] = avatarPath;

                    // When the comment has no loaded user, the name column gets the literal
                    // "Nepoznato".
                    rowC["userNameCreated"] = item.User != null ? item.User.Name : "Nepoznato";
                    dt.Rows.Add(rowC);


                    // Documents from every comment go into the one "actCommentsDoc" table. Each
                    // row keeps the document's ActivityId, and its FilePath points into
                    // ../Files/Documents/Task.
                    List<ActivityDocumentNote> actDocNote = repAct.GetActivityDocNoteById(item.Id);
                    foreach (var doc in actDocNote)
                    {
                        string filePath = "../Files/Documents/Task/" + doc.FileName;

                        DataRow row2 = dt2.NewRow();
                        row2["Id"] = doc.Id;
                        row2["DocumentName"] = doc.DocumentName;
                        row2["ActivityId"] = doc.ActivityId;
                        row2["Description"] = doc.Description;
                        row2["FileName"] = doc.FileName;
                        row2["FilePath"] = filePath;
                        dt2.Rows.Add(row2);
                    }
                }

                ajaxData.Passed = true;
                ajaxData.Message = JsonConvert.SerializeObject(ds);
            }
            else
            {
                ajaxData.Passed = false;
                ajaxData.Message = "Error";
            }

            return ajaxData;
        }

        /// <summary>
        /// Deactivates a comment (an activity update) and the document notes attached to it. The id
        /// is the first ';'-separated segment of the parameter.
        /// </summary>
        [WebMethod]
        public static AjaxData DeleteCommentsFromActivity(string parameter)
        {
            AjaxData ajaxData = new AjaxData();
            ActivityRepository repAct = new ActivityRepository();

            long id = 0;
            string[] result = parameter.Split(';');
            if (result[0] != null || result[0] != "")
            {
                try
                {
                    id = Convert.ToInt64(result[0]);
                }
                catch
                {
                    id = 0;
                }
            }

            long commentId = id;

            // An id that is missing or does not parse ends as 0. That returns a fixed message and
            // touches nothing.
            if (commentId == 0)
            {
                ajaxData.Passed = false;
                ajaxData.Message = "Jedinstveni identifikator nije prosledjen.";
            }
            else
            {
                // The same id is used to fetch both the update and its document notes, because the
                // notes are keyed by the update's id.
                List<ActivityDocumentNote> actDocNoteList = repAct.GetActivityDocNoteById(commentId);
                ActivityUpdate actUpdate = repAct.GetActivityUpdatesById(commentId);

                try
                {
                    // If no update is found, the notes are still deactivated and the call still
                    // reports success.
                    if (actUpdate != null)
                    {
                        repAct.DeactivateUpdate(actUpdate.Id);
                    }
                    foreach (var item in actDocNoteList)
                    {
                        repAct.DeactivateDocNode(item.Id);
                    }

                    ajaxData.Passed = true;
                    ajaxData.Message = Resources.ProjectManagementUI.Common_SaveSuccess;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);

                    ajaxData.Passed = false;
                    ajaxData.Message = Resources.ProjectManagementUI.Common_SaveError;
                }

            }


                return ajaxData;
        }

        /// <summary>
        /// Deactivates one activity document, whose id is the first ';'-separated segment. A zero
        /// or unparsable id returns a fixed message without calling the repository.
        /// </summary>
        [WebMethod]
        public static AjaxData DeleteDocumentsFromActivity(string parameter)
        {
            AjaxData ajaxData = new AjaxData();
            ActivityRepository repAct = new ActivityRepository();

            long id = 0;
            string[] result = parameter.Split(';');
            if (result[0] != null || result[0] != "")
            {
                try
                {
                    id = Convert.ToInt64(result[0]);
                }
                catch
                {
                    id = 0;
                }
            }

            long documentId = id;

            if (documentId == 0)
            {
                ajaxData.Passed = false;
                ajaxData.Message = "Jedinstveni identifikator nije prosledjen.";
            }
            else
            {

                try
                {
                    repAct.DeactivateDocument(documentId);

                    ajaxData.Passed = true;
                    ajaxData.Message = Resources.ProjectManagementUI.Common_SaveSuccess;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);

                    ajaxData.Passed = false;
                    ajaxData.Message = Resources.ProjectManagementUI.Common_SaveError;
                }

            }


            return ajaxData;
        }

        /// <summary>
        /// Builds the same "data"/"links" DataSet as GetActivitiesForUpdateById, but first adds a
        /// row for the whole project. The task row therefore sits under a parent row. A
        /// non-positive id returns Passed = false with Common_Error.
        /// </summary>
        [WebMethod]
        public static AjaxData GetActivitiesDataById(long taskId)
        {
            AjaxData ajaxData = new AjaxData();
            ActivityRepository repositoryTask = new ActivityRepository();
            ProjectRepository repositoryProject = new ProjectRepository();

            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DataTable dtLinks = new DataTable();

            ds.Tables.Add(dt);
            ds.Tables.Add(dtLinks);

            dt.Columns.Add("id");
            dt.Columns.Add("text");
            dt.Columns.Add("start_date"); // Format yyyy-mm-dd hh:mm
            dt.Columns.Add("duration"); // int
            dt.Columns.Add("parent");
            dt.Columns.Add("progress");
            dt.Columns.Add("priority");
            dt.Columns.Add("assigned");
            dt.Columns.Add("isfinished");
            dt.Columns.Add("type");

            dtLinks.Columns.Add("id");
            dtLinks.Columns.Add("source");
            dtLinks.Columns.Add("target");
            dtLinks.Columns.Add("type");

            ds.Tables[0].TableName = "data";
            ds.Tables[1].TableName = "links";

            long taskLongId = 0;
            try
            {
                taskLongId = Convert.ToInt64(taskId);
            }
            catch
            {
                taskLongId = 0;
            }

            if (taskLongId > 0)
            {
                Activity task = repositoryTask.GetById(taskLongId);

                Project project = repositoryProject.GetById(task.ProjectId);

                string projectStart = string.Empty;

                // The project row gets a date-only "yyyy-MM-dd" start. A project without a start
                // date leaves that cell empty.
                if (project.StartDate != null)
                {
                    projectStart = project.StartDate.Value.Year.ToString() + "-" + project.StartDate.Value.Month.ToString().PadLeft(2, '0') + "-" + project.StartDate.Value.Day.ToString().PadLeft(2, '0');
                }

                // The project's progress comes from BusinessLogicHelper as a percentage and is
                // scaled to a fraction here.
                decimal progress = BusinessLogicHelper.GetProjectProgress(project.Id, repositoryTask);

                // progressDecNum is the text written to the row. progressDec is the number used
                // for the finished test, so 100 gives "1" and "Yes".
                string progressDecNum = (progress / 100).ToString().Replace(",", ".");
                decimal progressDec = System.Convert.ToDecimal(progress, CultureInfo.InvariantCulture) != 0 ? System.Convert.ToDecimal(progress, CultureInfo.InvariantCulture) / System.Convert.ToDecimal(100, CultureInfo.InvariantCulture) : 0;

                #region add project item

                // The project row gets type "project" and no duration or parent. Its priority and
                // assigned cells are empty strings.
                DataRow rowProj = dt.NewRow();

                rowProj["id"] = project.Id;
                rowProj["text"] = project.Name.ToString();
                rowProj["start_date"] = projectStart;
                rowProj["progress"] = progressDecNum;
                rowProj["priority"] = "";
                rowProj["assigned"] = "";

                if (progressDec == 1)
                {
                    rowProj["isfinished"] = "Yes";
                }
                else
                {
                    rowProj["isfinished"] = "No";
                }

                rowProj["type"] = "project";

                dt.Rows.Add(rowProj);

                #endregion new project item added to datatale
                // The task row below is built exactly as in GetActivitiesForUpdateById: it has the
                // same date format, the same minimum one-day duration, the same priority mapping
                // and the same '#'-joined user names.
                if (task != null)
                {
                    decimal taskProgress = System.Convert.ToDecimal(task.Progress, CultureInfo.InvariantCulture) != 0 ? System.Convert.ToDecimal(task.Progress, CultureInfo.InvariantCulture) / System.Convert.ToDecimal(100, CultureInfo.InvariantCulture) : 0;
                    string progressDecTask = taskProgress.ToString().Replace(",", ".");

                    string taskStart = string.Empty;

                    taskStart = task.StartDate.Year.ToString() + "-" + task.StartDate.Month.ToString().PadLeft(2, '0') + "-" + task.StartDate.Day.ToString().PadLeft(2, '0') + " " + task.StartDate.Hour.ToString().PadLeft(2, '0') + ":" + task.StartDate.Minute.ToString().PadLeft(2, '0');

                    string taskDuration = string.Empty;
                    if ((task.EndDate - task.StartDate).Days > 0)
                    {
                        taskDuration = (task.EndDate - task.StartDate).Days.ToString();
                    }
                    else
                    {
                        taskDuration = "1";
                    }

                    #region add task item

                    DataRow row = dt.NewRow();

                    row["id"] = task.Id;
                    row["text"] = task.Name.ToString();
                    row["start_date"] = taskStart;
                    row["duration"] = taskDuration;
                    if (task.ParentId == null)
                    {
                        row["parent"] = project.Id;
                    }
                    else
                    {
                        row["parent"] = task.ParentId;
                    }
                    row["progress"] = progressDecTask;
                    

                    switch (task.PriorityId)
                    {
                        case 1:
                            row["priority"] = visokprioritet;
                            break;
                        case 2:
                            row["priority"] = nizakprioritet;
                            break;
                        case 3:
                            row["priority"] = srednjiprioritet;
                            break;

                    }

                    List<ActivityUser> actusers = repositoryTask.GetAllUsersByActivityId(task.Id);
                    string actUserNames = string.Empty;
                    int localcount = 0;
                    if (actusers != null)
                    {
                        if (actusers.Count == 0)
                        {
                            actUserNames = nerasporedjen;
                        }
                        else
                        {
                            foreach (ActivityUser k in actusers)
                            {
                                localcount++;
                                if (localcount == actusers.Count)
                                {
                                    actUserNames += k.User.Name;
                                }
                                else
                                {
                                    actUserNames = actUserNames + k.User.Name + "#";
                                }
                            }
                        }
                    }
                    else
                    {
                        actUserNames = nerasporedjen;
                    }
                    row["assigned"] = actUserNames;
                    if (taskProgress == 1)
                    {
                        row["isfinished"] = "Yes";
                    }
                    else
                    {
                        row["isfinished"] = "No";
                    }
                    if (task.IsMilestone)
                    {
                        row["type"] = "milestone";
                    }
                    else
                    {
                        row["type"] = "task";
                    }
                    
                    dt.Rows.Add(row);
                    #endregion new task added to datatable

                    // Dependency links are read only for this task, so the links table holds only
                    // edges whose source is this activity.
                    List<ActivityPreprocess> actPreprocs = repositoryTask.GetPreprocessesByActivityId(task.Id);

                    for (int i= 0; i < actPreprocs.Count; i++)
                    {
                        DataRow linkRow = dtLinks.NewRow();
                        linkRow["id"] = actPreprocs[i].Id;
                        linkRow["source"] = actPreprocs[i].ActivityId;
                        linkRow["target"] = actPreprocs[i].ReferingActivityId;
                        linkRow["type"] = actPreprocs[i].PreprocessType;
                        dtLinks.Rows.Add(linkRow);
                    }
                }
                ajaxData.Passed = true;
                ajaxData.Message = JsonConvert.SerializeObject(ds);
            }
            else
            {
                ajaxData.Passed = false;
                ajaxData.Message = Resources.ProjectManagementUI.Common_Error;
            }

            return ajaxData;
        }

        /// <summary>
        /// Returns the direct child activities of a task as a "childAct" table with Id,
        /// OrdinalNumber, Name and Parent.
        /// </summary>
        [WebMethod]
        public static AjaxData GetSubActivitiesData(long taskId)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();

            ds.Tables.Add(dt);

            ds.Tables[0].TableName = "childAct";

            dt.Columns.Add("Id");
            dt.Columns.Add("OrdinalNumber");
            dt.Columns.Add("Name");
            dt.Columns.Add("Parent");

            AjaxData ajaxData = new AjaxData();
            ActivityRepository repositoryTask = new ActivityRepository();
            List<Activity> actList = repositoryTask.GetChildActivities(taskId);

            // A null or empty child list returns Passed = false with "Error". A task without
            // children is therefore reported like a failure.
            if (actList != null && actList.Count > 0)
            {
                foreach (var item in actList)
                {
                    DataRow row = dt.NewRow();
                    row["Id"] = item.Id;
                    row["OrdinalNumber"] = item.OrdinalNumber;
                    row["Name"] = item.Name;
                    row["Parent"] = item.ParentActivity;

                    dt.Rows.Add(row);
                }
                ajaxData.Passed = true;
                ajaxData.Message = JsonConvert.SerializeObject(ds);
            }
            else
            {
                ajaxData.Passed = false;
                ajaxData.Message = "Error";
            }

            return ajaxData;
        }

        /// <summary>
        /// Rewrites the ordinal numbers of several activities in one call. It needs the session to
        /// find the user who saves the changes.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxData SaveReorderingModal(string parametar, string user)
        {

            AjaxData ajaxData = new AjaxData();
            ActivityRepository repositoryActivity = new ActivityRepository();
            UserRepository userRepo = new UserRepository();

            bool saveSuccess = true;

            // The session user is reloaded from the repository and passed to every
            // GenericRepository below as the user making the change.
            User loggedUser = (User)userRepo.GetById(GetSessionUser().Id);

            string[] ordinal = parametar.Split(';');

            // The parameter holds "id-index" pairs separated by ';'. The loop stops before the
            // last segment, so the input is expected to end with ';'. For example, "12-0;15-1;"
            // splits into three parts and only "12-0" and "15-1" are processed.
            for (int i=0; i < ordinal.Length - 1;i++)
            {
                string[] comb = ordinal[i].Split('-');
                Activity act = repositoryActivity.GetById(long.Parse(comb[0]));

                if (act != null)
                {
                    // The zero-based index from the client becomes a one-based ordinal: "15-1"
                    // gives activity 15 ordinal 2. Ids that are not found are skipped.
                    act.OrdinalNumber = int.Parse(comb[1]) + 1;

                    GenericRepository<Activity> repositoryGenericActivity = new GenericRepository<Activity>(loggedUser);

                    bool success = repositoryGenericActivity.Save(act);
                    if (!success)
                    {
                        saveSuccess = false;
                    }
                }
            }
            // One failed save marks the whole call as failed. Saves that already succeeded are not
            // undone.
            if (saveSuccess)
            {
                ajaxData.Passed = true;
                ajaxData.Message = Resources.ProjectManagementUI.Common_SaveSuccess;

            }
            else
            {
                ajaxData.Passed = false;
                ajaxData.Message = Resources.ProjectManagementUI.Common_Error;

            }

            return ajaxData;
        }
    }
}
