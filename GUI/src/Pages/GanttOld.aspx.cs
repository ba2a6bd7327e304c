/*
 * Serves a Gantt chart page for the current project. On load it checks that the user may see the
 * project, fills hidden fields and localized labels for the page's client code, registers the
 * matching chart locale script and fills the user filter combo. The chart then calls the static
 * page methods. GetActivities returns the project, its activities and their dependency links as
 * JSON. The insert, update and delete methods take semicolon-separated strings or plain ids, check
 * project or activity access, and save through repositories, mostly inside a TransactionScope.
 * Each returns an AjaxData whose Passed and Message carry the outcome, and some echo a client
 * value in Message so the caller can match the reply.
 */
using GUI.Shared;
using System;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Data;
using Newtonsoft.Json;
using System.Transactions;
using Utilities.IO;
using GUI.Helpers;
using System.Resources;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class GanttOld : BasePage
    {
        /// <summary>
        /// Property bag with task-like fields (id, name, start, duration, parent, progress,
        /// assignee, description); the page methods in this class build their chart rows as
        /// DataTable rows, not from it.
        /// </summary>
        public class Aktivnost
        {
            public long id { get; set; }
            public string name { get; set; }
            public DateTime startDate { get; set; }
            public int Duration { get; set; }
            public long Parent { get; set; }
            public string Progres { get; set; }
            public long Assigned { get; set; }
            public string Description { get; set; }
           
        }

        /// <summary>
        /// Static, so it is shared by every request in the application domain and holds whichever
        /// session user was loaded last; the page methods declare their own local of the same name
        /// from GetSessionUser instead.
        /// </summary>
        public static ProjectManagement.Model.EntityDataModel.User LogKorisnik;
        ProjectRepository repo = new ProjectRepository();
        UserRepository repoUser = new UserRepository();
        /// <summary>
        /// Instance context created with the page; no member shown here reads it.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Checks access to the current project, then fills the hidden fields, labels, locale
        /// script and user combo the chart needs; every redirect branch runs before any control is
        /// touched.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // With a selected project, a non-member is sent away when the project is private or
            // when they are an external user, and anyone is sent away when the project has a
            // deactivation date.
            if (currentProject != null && currentProject.Id > 0)
            {
                bool isMember = repo.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!isMember && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!isMember && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
                else if (currentProject.DeactivationDate != null)
                {
                    // The "&deac=1" suffix is appended to the message text passed to the error
                    // page, so the deactivation case can be told apart there.
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                }
            }
            else
            {
                // Reached when there is no project or its Id is not positive; the log entry and
                // redirect are followed by return so the lines below never read a null project.
                if (currentProject == null || currentProject.Id == 0)
                {
                    Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                    return;
                }
                if (currentProject.DeactivationDate != null)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                }
            }

            // Hidden fields hand the project id, the user and the session language to the page's
            // client code, which sends the project id back to GetActivities.
            hdnProjectId.Value = currentProject.Id.ToString();
            hdnUser.Value = Session["CurrentUser"].ToString();
            LogKorisnik = Session["CurrentUser"] as ProjectManagement.Model.EntityDataModel.User;
            hdnLanguage.Value = Session["lang"].ToString();

            // Must run after the access checks, since it reads currentProject and LoggedUser to
            // set the role hidden field.
            ManagePermissions();

            
            // Picks one dhtmlx locale file by the exact session culture name; every branch uses
            // the same script key "tmplanghr", so only one locale script is registered per page,
            // and any unlisted culture falls back to the default locale.js.
            if (Session["lang"].ToString() == "de-DE")
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "tmplanghr", "<script  src = \"../repository/dhtmlx/locale/locale_de.js\" type = \"text/javascript\" charset = \"utf - 8\"></script >", false);

            else if (Session["lang"].ToString() == "sr-Latn-RS")
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "tmplanghr", "<script  src = \"../repository/dhtmlx/locale/locale_rs.js\" type = \"text/javascript\" charset = \"utf - 8\"></script >", false);

            else if (Session["lang"].ToString() == "hr-HR")
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "tmplanghr", "<script  src = \"../repository/dhtmlx/locale/locale_hr.js\" type = \"text/javascript\" charset = \"utf - 8\"></script >", false);

            else if (Session["lang"].ToString() == "es-ES")
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "tmplanghr", "<script  src = \"../repository/dhtmlx/locale/locale_es.js\" type = \"text/javascript\" charset = \"utf - 8\"></script >", false);
            else if (Session["lang"].ToString() == "sl-SI")
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "tmplanghr", "<script  src = \"../repository/dhtmlx/locale/locale_si.js\" type = \"text/javascript\" charset = \"utf - 8\"></script >", false);
            else if (Session["lang"].ToString() == "it-IT")
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "tmplanghr", "<script  src = \"../repository/dhtmlx/locale/locale_it.js\" type = \"text/javascript\" charset = \"utf - 8\"></script >", false);
            else
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "tmplanghr", "<script  src = \"../repository/dhtmlx/locale/locale.js\" type = \"text/javascript\" charset = \"utf - 8\"></script >", false);

            //Filtering div   
            filteringId.InnerHtml = Resources.ProjectManagementUI.Gantt_filteringId;

            // Filter labels come from the resource file in the current UI culture; the high, low
            // and medium hidden values hold the same priority words that GetActivities writes into
            // each row, so the client filter can compare them as text.
            altasks.InnerHtml = Resources.ProjectManagementUI.UI_AllActivities;
            high.InnerHtml = Resources.ProjectManagementUI.Gantt_high;
            highvalue.Value = Resources.ProjectManagementUI.Common_High1;
            lowvalue.Value = Resources.ProjectManagementUI.Common_Low;
            mediumvalue.Value = Resources.ProjectManagementUI.Common_Medium;
            low.InnerHtml = Resources.ProjectManagementUI.Gantt_low;
            medium.InnerHtml = Resources.ProjectManagementUI.Gantt_medium;
            assigned.InnerHtml = Resources.ProjectManagementUI.Gantt_Assigned;

            finishedh.InnerHtml = Resources.ProjectManagementUI.Common_Finished;
            alltasks1.InnerHtml = Resources.ProjectManagementUI.UI_AllActivities;
            notfinished.InnerHtml = Resources.ProjectManagementUI.Gantt_notfinished;
            finished.InnerHtml = Resources.ProjectManagementUI.Gantt_finished;

            //Zooming div
            zooming.InnerHtml = Resources.ProjectManagementUI.Gantt_zooming;
            hours.InnerHtml = Resources.ProjectManagementUI.Gantt_zoomhours;
            days.InnerHtml = Resources.ProjectManagementUI.Gantt_zoomday;
            months.InnerHtml = Resources.ProjectManagementUI.Gantt_zoommonth;
            year.InnerHtml = Resources.ProjectManagementUI.Gantt_year;

            //Display div
            display.InnerHtml = Resources.ProjectManagementUI.Gantt_display;
            fullweek.InnerHtml = Resources.ProjectManagementUI.Gantt_fullweek;
            workdays.InnerHtml = Resources.ProjectManagementUI.Gantt_workdays;

            //Display1 div
            display1.InnerHtml = Resources.ProjectManagementUI.Gantt_display;
            fullday.InnerHtml = Resources.ProjectManagementUI.Gantt_fullday;
            officehours.InnerHtml = Resources.ProjectManagementUI.Gantt_officehours;


            // These assignments write static fields shared by all requests; GetActivities does not
            // read them, because it declares locals with the same names filled from GetLabel in
            // the caller's session language.
            visokprioritet = Resources.ProjectManagementUI.Common_High1;
            nizakprioritet = Resources.ProjectManagementUI.Common_Low;
            srednjiprioritet = Resources.ProjectManagementUI.Common_Medium;
            nerasporedjen = Resources.ProjectManagementUI.Common_Unassigned;

            // Fills the user filter last, once the project is known to be valid.
            LoadUserFilterCombo(currentProject.Id);
        }
        public static string visokprioritet = String.Empty;
        public static string nizakprioritet = String.Empty;
        public static string srednjiprioritet = String.Empty;
        public static string nerasporedjen = String.Empty;

        /// <summary>
        /// Looks a resource string up in the culture named by Session["lang"], falling back to
        /// CurrentUICulture when the session has no language. Static page methods have no page
        /// instance, so they reach the session through HttpContext.Current, which needs
        /// EnableSession on the web method.
        /// </summary>
        private static string GetLabel(string name)
        {
            object lang = HttpContext.Current.Session["lang"];
            // An unknown culture name in the session makes the CultureInfo constructor throw.
            CultureInfo culture = lang != null ? new CultureInfo(lang.ToString()) : CultureInfo.CurrentUICulture;
            return Resources.ProjectManagementUI.ResourceManager.GetString(name, culture);
        }


        /// <summary>
        /// Binds the project's active users to the filter combo by name, then puts an "all" item
        /// and an unassigned item in front and checks the "all" item.
        /// </summary>
        void LoadUserFilterCombo(Int64 prId)
        {

            var listaUser = repoUser.GetAllActiveByProjectId(prId);
            rcbUserFilter.DataSource = listaUser;
            // The user's name is both the value and the text, so the filter matches users by name,
            // the same way GetActivities writes names into the "assigned" column.
            rcbUserFilter.DataValueField = "Name";
            rcbUserFilter.DataTextField = "Name";
            rcbUserFilter.DataBind();

            // Inserted at index 0 first; the "all" item below is also inserted at index 0, so the
            // final order is all, unassigned, then the bound users.
            rcbUserFilter.Items.Insert(0, new RadComboBoxItem(Resources.ProjectManagementUI.Common_Unassigned, Resources.ProjectManagementUI.Common_Unassigned));

            // The "all" item's text depends on the session language and its value is "0" in every
            // branch; an unlisted language gets "All".
            if (Session["lang"].ToString() == "de-DE")
                rcbUserFilter.Items.Insert(0, new RadComboBoxItem("Alles", "0"));

            else if (Session["lang"].ToString() == "sr-Latn-RS")
                rcbUserFilter.Items.Insert(0, new RadComboBoxItem("Svi", "0"));

            else if (Session["lang"].ToString() == "es-ES")
                rcbUserFilter.Items.Insert(0, new RadComboBoxItem("Todos", "0"));
            else if (Session["lang"].ToString() == "hr-HR")
                rcbUserFilter.Items.Insert(0, new RadComboBoxItem("Svi", "0"));
            else if (Session["lang"].ToString() == "sl-SI")
                rcbUserFilter.Items.Insert(0, new RadComboBoxItem("Vsi", "0"));
            else if (Session["lang"].ToString() == "it-IT")
                rcbUserFilter.Items.Insert(0, new RadComboBoxItem("Tutti", "0"));
            else
                rcbUserFilter.Items.Insert(0, new RadComboBoxItem("All", "0"));

            // Selects the "all" item, which is at index 0 after both inserts.
            rcbUserFilter.SelectedIndex = 0;


            // Finds the "all" item by the text inserted above, so each language's text here must
            // match the text used in the insert branch for that language, or FindItemByText
            // returns null.
            if (Session["lang"].ToString() == "de-DE")
                rcbUserFilter.FindItemByText("Alles").Checked = true;

            else if (Session["lang"].ToString() == "sr-Latn-RS")
                rcbUserFilter.FindItemByText("Svi").Checked = true;

            else if (Session["lang"].ToString() == "es-ES")
                rcbUserFilter.FindItemByText("Todos").Checked = true;
            else if (Session["lang"].ToString() == "hr-HR")
                rcbUserFilter.FindItemByText("Svi").Checked = true;
            else if (Session["lang"].ToString() == "it-IT")
                rcbUserFilter.FindItemByText("Tutti").Checked = true;
            else if (Session["lang"].ToString() == "sl-SI")
                rcbUserFilter.FindItemByText("Vsi").Checked = true;
            else
                rcbUserFilter.FindItemByText("All").Checked = true;
        }

        /// <summary>
        /// Builds the chart data for one project: a "data" table with a project row plus one row
        /// per active activity, and a "links" table with each activity's dependencies, serialized
        /// together as JSON into Message. An invalid or inaccessible project gives Passed false and
        /// Message "Error".
        /// </summary>
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static AjaxData GetActivities(string project)
        {
            AjaxData result = new AjaxData();
            // Locals read in the caller's session language; they shadow the static fields of the
            // same names.
            string visokprioritet = GetLabel("Common_High1");
            string nizakprioritet = GetLabel("Common_Low");
            string srednjiprioritet = GetLabel("Common_Medium");
            string nerasporedjen = GetLabel("Common_Unassigned");
            ActivityRepository repo = new ActivityRepository();
            ProjectRepository repoProject = new ProjectRepository();

            // Create tables for json data
            DataSet docData = new DataSet();
            // Column names here become the JSON property names the chart reads, so renaming one
            // changes what the client sees.
            DataTable aktivnosti = new DataTable();
            DataTable links = new DataTable();
            docData.Tables.Add(aktivnosti);
            docData.Tables.Add(links);


            //creating columns
            //Aktivnosti 
            aktivnosti.Columns.Add("id");
            aktivnosti.Columns.Add("text");
            aktivnosti.Columns.Add("start_date");
            aktivnosti.Columns.Add("duration");
            aktivnosti.Columns.Add("parent");
            aktivnosti.Columns.Add("progress");
            aktivnosti.Columns.Add("priority");
            aktivnosti.Columns.Add("assigned");
            aktivnosti.Columns.Add("isfinished");
            aktivnosti.Columns.Add("type");



            //Links
            links.Columns.Add("id");
            links.Columns.Add("source");
            links.Columns.Add("target");
            links.Columns.Add("type");

            // rename tables
            docData.Tables[0].TableName = "data";
            // Newtonsoft serializes a DataSet as an object keyed by table name, so these names
            // produce the "data" and "links" keys of the JSON.
            docData.Tables[1].TableName = "links";



            // A missing or non-numeric project string makes Convert throw; the catch turns that
            // into 0, which fails the check below and yields the "Error" reply.
            long project_number = 0;

            try
            {
                project_number = Convert.ToInt64(project);
            }
            catch
            {
                project_number = 0;
            }

            // Access is checked before any project data is read.
            if (project_number > 0 && CanAccessProject(project_number))
            {

                // Only these activities become rows; their links are read one activity at a time
                // inside the loop below.
                List<Activity> all_activities = repo.GetAllActiveByProjectId(project_number, false);
                StringBuilder bld = new StringBuilder();
                Project project_row = repoProject.GetById(project_number);

                string datumPocetka = String.Empty;
                string evaluation = String.Empty;
                string datumKraja = String.Empty;

                //create head of the chart
                if (project_row.StartDate != null)
                {
                    // Builds "yyyy-MM-dd" by hand with zero padding, so the result does not depend
                    // on the server culture; for example 5 March 2024 becomes "2024-03-05".
                    datumPocetka = project_row.StartDate.Value.Year + "-" + project_row.StartDate.Value.Month.ToString().PadLeft(2, '0') + "-" + project_row.StartDate.Value.Day.ToString().PadLeft(2, '0');
                    if (project_row.EndDate != null)
                    {
                        TimeSpan vreme = project_row.EndDate.Value - project_row.StartDate.Value;
                        evaluation = vreme.Days.ToString();
                    }
                }

                if (project_row.EndDate != null)
                {
                    datumKraja = project_row.EndDate.Value.Year + "-" + project_row.EndDate.Value.Month.ToString().PadLeft(2, '0') + "-" + project_row.EndDate.Value.Day.ToString().PadLeft(2, '0');
                }

                // Project progress from the helper, as a percentage.
                decimal temp = GUI.Helpers.BusinessLogicHelper.GetProjectProgress(project_row.Id, repo);

                // Scales the percentage to a fraction for the chart and swaps a decimal comma for
                // a dot, so the text is the same in any culture; 37.5 becomes "0.375".
                string percentage = ((decimal)temp / 100).ToString().Replace(",", ".");
                // Fraction used only for the finished flag; it is 1 only when the progress is
                // exactly 100.
                decimal procenatZavrsetka = Convert.ToDecimal(temp, CultureInfo.InvariantCulture) != 0 ? Convert.ToDecimal(temp, CultureInfo.InvariantCulture) / Convert.ToDecimal(100, CultureInfo.InvariantCulture) : 0;

                // The project is the first row and the root of the tree; activities with no parent
                // point at it.
                DataRow row1 = aktivnosti.NewRow();
                // the project row gets an id no activity has (a project and an activity may share a number)
                row1["id"] = "project";
                row1["text"] = project_row.Name.ToString();
                row1["start_date"] = datumPocetka;
                row1["progress"] = percentage;
                // Empty priority and assignee on the project row keep it out of the client's
                // priority and user filters.
                row1["priority"] = "";
                row1["assigned"] = "";
                if (procenatZavrsetka == 1)
                    row1["isfinished"] = "Yes";
                else
                    row1["isfinished"] = "No";
                row1["type"] = "project";

                aktivnosti.Rows.Add(row1);

                // One row per activity, followed by the links whose ActivityId is that activity.
                for (int i = 0; i < all_activities.Count; i++)
                {

                    // Stored progress is a whole percentage turned into a fraction; 45 becomes
                    // 0.45, and a zero progress stays 0.
                    decimal procenatZavrsetkaAktivnosti = Convert.ToDecimal(all_activities[i].Progress, CultureInfo.InvariantCulture) != 0 ? Convert.ToDecimal(all_activities[i].Progress, CultureInfo.InvariantCulture) / Convert.ToDecimal(100, CultureInfo.InvariantCulture) : 0;

                    // Same comma-to-dot swap as for the project percentage, so the client always
                    // receives a dot decimal.
                    string percentage1 = procenatZavrsetkaAktivnosti.ToString().Replace(",", ".");

                    string start_date_of_activity = string.Empty;

                    // Activity start is "yyyy-MM-dd HH:mm" with zero padding, for example
                    // "2024-03-05 09:30".
                    start_date_of_activity = all_activities[i].StartDate.Year + "-" + all_activities[i].StartDate.Month.ToString().PadLeft(2, '0') + "-" + all_activities[i].StartDate.Day.ToString().PadLeft(2, '0')+ " " + all_activities[i].StartDate.Hour.ToString().PadLeft(2, '0') + ":" +
                        all_activities[i].StartDate.Minute.ToString().PadLeft(2, '0');

                    String evaluationActivity = String.Empty;

                    // Duration is the number of whole days between start and end, with a floor of
                    // 1. An activity from 09:00 to 18:00 on the same day has 0 whole days and gets
                    // "1"; an end before the start also gets "1".
                    if((all_activities[i].EndDate - all_activities[i].StartDate).Days > 0 )
                        evaluationActivity = (all_activities[i].EndDate - all_activities[i].StartDate).Days.ToString();
                    else  evaluationActivity = "1";

                    

                    DataRow row = aktivnosti.NewRow();
                    row["id"] = all_activities[i].Id;
                    row["text"] = all_activities[i].Name.ToString();
                    row["start_date"] = start_date_of_activity;
                    row["duration"] = evaluationActivity;

                    // A parent id links to another activity row, otherwise the row hangs under the
                    // "project" row.
                    if (all_activities[i].ParentId != null)
                        row["parent"] = all_activities[i].ParentId;
                    else
                        row["parent"] = "project";

                    row["progress"] = percentage1;



                    // Priority ids 1, 2 and 3 map to the high, low and medium labels; any other
                    // id, or none, leaves the column empty.
                    if (all_activities[i].PriorityId != null)
                    {
                        switch (all_activities[i].PriorityId)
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
                    }

                    // Assigned user names are joined with "#" and no trailing separator; users A
                    // and B give "A#B". No users gives the localized unassigned label, which is
                    // also an item of the user filter combo.
                    List<ActivityUser> users = repo.GetAllUsersByActivityId(all_activities[i].Id);
                    String assignedUsers = String.Empty;
                    int pom = 0;

                    if (users == null || users.Count == 0)
                    {
                        assignedUsers = nerasporedjen;
                    }
                    else
                    {
                        foreach (var user in users)
                        {
                            pom++;
                            // The counter marks the last user, whose name gets no separator.
                            if (pom == users.Count)
                                assignedUsers = assignedUsers + user.User.Name;
                            else
                                assignedUsers = assignedUsers + user.User.Name + "#";
                        }
                    }
                    row["assigned"] = assignedUsers;

                    // An activity counts as finished only at exactly 100 percent progress.
                    if (procenatZavrsetkaAktivnosti == 1)
                        row["isfinished"] = "Yes";
                    else
                        row["isfinished"] = "No";

                    // Milestones and tasks are told apart by the IsMilestone flag alone.
                    if (all_activities[i].IsMilestone == true)
                        row["type"] = "milestone";
                    else
                        row["type"] = "task";

                    aktivnosti.Rows.Add(row);

                    // Each dependency of this activity becomes one link from ActivityId (source)
                    // to ReferingActivityId (target), with PreprocessType as the link type.
                    List<ActivityPreprocess> preprocesss = repo.GetPreprocessesByActivityId(all_activities[i].Id);

                    for (int j = 0; j < preprocesss.Count; j++)
                    {
                        DataRow linkRow = links.NewRow();
                        linkRow["id"] = preprocesss[j].Id;
                        linkRow["source"] = preprocesss[j].ActivityId;
                        linkRow["target"] = preprocesss[j].ReferingActivityId;
                        linkRow["type"] = preprocesss[j].PreprocessType;

                        links.Rows.Add(linkRow);
                    }

                }


                result.Passed = true;

                // The whole DataSet is serialized only after all rows and links are added.
                result.Message = JsonConvert.SerializeObject(docData);


            }
            else
            {
                result.Passed = false;
                result.Message = "Error";
            }



            return result;
        }

        /// <summary>
        /// Updates one activity from a semicolon-separated string. Only odd positions are read: 1
        /// id, 3 name, 5 start, 7 duration in days, 9 parent, 11 progress, 15 a value echoed back,
        /// 19 project id. On success Message is "id;value15"; a save failure gives Passed false and
        /// "Error".
        /// </summary>
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static AjaxData UpdateActivities(string task)
        {
            AjaxData result = new AjaxData();
            ProjectManagement.Model.EntityDataModel.User LogKorisnik = GetSessionUser();
            ActivityRepository repo = new ActivityRepository();
            ProjectRepository repoProject = new ProjectRepository();
            UserRepository repoUser = new UserRepository();

            //parsing information about task to update
            string[] parsedTask = task.Split(';');

            // long.Parse throws on a non-numeric or missing field, so the string must have at
            // least 20 parts with numbers at positions 1 and 19.
            long ID = long.Parse(parsedTask[1]);
            Activity activity = repo.GetById(ID);

            
            long projectid = long.Parse(parsedTask[19]);
            Project project = repoProject.GetById(projectid);

            // Access is checked for both the activity's current project and the project named in
            // the request, since ProjectId is overwritten below.
            if (activity != null && CanAccessProject(activity.ProjectId) && CanAccessProject(projectid))
            {

                //updating fields of activity
                activity.Name = parsedTask[3];
                activity.ProjectId = long.Parse(parsedTask[19]);

                //converting datetime
                if (!string.IsNullOrEmpty(parsedTask[5]))
                {
                    // Parsed with Convert.ToDateTime, so the date text is read in the server's
                    // current culture; an empty field sets the start to now.
                    DateTime DatumPocetka = Convert.ToDateTime(parsedTask[5]);
                    activity.StartDate = DatumPocetka;
                }
                else
                {
                    activity.StartDate = DateTime.Now;
                }

                if (!string.IsNullOrEmpty(parsedTask[7]))
                {
                    // End date is start plus the duration in days, and EstimatedTimeHours stores
                    // the same number. With an empty duration the end date is kept and the
                    // estimate is cleared.
                    activity.EndDate = activity.StartDate.AddDays(Convert.ToDouble(parsedTask[7]));
                    activity.EstimatedTimeHours = Convert.ToInt32(parsedTask[7]);
                }
                else activity.EstimatedTimeHours = null;

                activity.WorkingFund = 0;

                
                // Progress accepts a fraction or a whole percentage. A comma becomes a dot and the
                // text is parsed in en-US; values up to 1 are multiplied by 100, so "0,45" and
                // "45" both give 45, and "1" gives 100.
                if (!string.IsNullOrEmpty(parsedTask[11]))
                {
                    
                    parsedTask[11] = parsedTask[11].Replace(",", ".");
                    decimal procenatZavrsetka = Convert.ToDecimal(parsedTask[11], new CultureInfo("en-US"));
                    if (procenatZavrsetka <= 1)
                        activity.Progress = Convert.ToInt32(procenatZavrsetka * 100);
                    else
                        activity.Progress = Convert.ToInt32(procenatZavrsetka);

                }
                else activity.Progress = null;

                // A parent of 0 or an empty field makes the activity top-level, which
                // GetActivities shows under the project row.
                if (!string.IsNullOrEmpty(parsedTask[9]))
                {
                    if (long.Parse(parsedTask[9]) != 0)
                        activity.ParentId = long.Parse(parsedTask[9]);
                    else activity.ParentId = null;
                }
                else activity.ParentId = null;

                //saving results to db
                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        GenericRepository<Activity> repo1 = new GenericRepository<Activity>(LogKorisnik);

                        repo1.Save(activity);
                       
                        scope.Complete();
                    }
                    catch (Exception err)
                    {
                        scope.Dispose();
                        Logger.LogException(err);
                        result.Passed = false;
                        result.Message = "Error";
                        return result;
                    }
                }

                result.Passed = true;
                // Message returns the saved id and the position-15 value unchanged.
                result.Message = activity.Id.ToString() + ";" + parsedTask[15] ;

            }

            return result;
        }

        /// <summary>
        /// Deletes one activity unless it has child activities. A missing activity or no access
        /// gives "Error"; a parent gives a refusal message and nothing is deleted.
        /// </summary>
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static AjaxData DeleteActivities(int taskId)
        {
            AjaxData result = new AjaxData();
            ActivityRepository repo = new ActivityRepository();
            ProjectRepository repoProject = new ProjectRepository();

           
            Activity activity = repo.GetById(taskId);
            if (activity == null || !CanAccessProject(activity.ProjectId))
            {
                result.Passed = false;
                result.Message = "Error";
                return result;
            }
            List<Activity> list1 = repo.GetChildActivities(activity.Id);
            int brojac = list1.Count;

            // Any child blocks the delete, so a subtree has to be removed from the leaves upward.
            if (brojac > 0)
            {
                result.Passed = false;
                result.Message = "Parent activity could not be deleted!";
            }
            else
            {
                bool deleted = repo.DeleteActivity(taskId, 0, true);

                // Passed is whatever the repository reports, while Message is "Deleted!" in both
                // outcomes.
                result.Passed = deleted;
                result.Message = "Deleted!";
            }




            return result;
        }

        /// <summary>
        /// Creates an activity from the same semicolon format as UpdateActivities, with position 13
        /// as priority id, 15 as an optional user id to assign and 21 as a value echoed back. It
        /// works only when no activity exists with the id at position 1 and the project at position
        /// 19 is accessible.
        /// </summary>
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static AjaxData InsertActivities(string task)
        {
            AjaxData result = new AjaxData();
            ProjectManagement.Model.EntityDataModel.User LogKorisnik = GetSessionUser();
            ActivityRepository repo = new ActivityRepository();
            ProjectRepository repoProject = new ProjectRepository();
            UserRepository repoUser = new UserRepository();

            //parsing information about task to update
            string[] parsedTask = task.Split(';');

            long ID = long.Parse(parsedTask[1]);
            Activity activity = repo.GetById(ID);
           
            // The project is loaded to copy its currency, so CurrencyId must have a value.
            Project project = repoProject.GetById(long.Parse(parsedTask[19]));
           
            if (activity == null && CanAccessProject(long.Parse(parsedTask[19])))
            {
                activity = new Activity();
                activity.Name = parsedTask[3];
                activity.ProjectId = long.Parse(parsedTask[19]);
                //converting datetime
                if (!string.IsNullOrEmpty(parsedTask[5]))
                {
                    DateTime DatumPocetka = Convert.ToDateTime(parsedTask[5]);
                    activity.StartDate = DatumPocetka;
                }
                else
                {
                    activity.StartDate = DateTime.Now;
                }

                if (!string.IsNullOrEmpty(parsedTask[7]))
                {
                    // With an empty duration no end date is set here.
                    activity.EndDate = activity.StartDate.AddDays(Convert.ToDouble(parsedTask[7]));
                }

                activity.CurrencyId = project.CurrencyId.Value;
                activity.WorkingFund = 0;

                // A duration of 0 makes the new activity a milestone. This Convert runs even when
                // the field is empty, so the duration field is expected to hold a number.
                if (Convert.ToInt32(parsedTask[7]) == 0)
                {
                    activity.IsMilestone = true;
                }
                else
                {
                    activity.IsMilestone = false;
                }

                // Unlike UpdateActivities, the value is always taken as a fraction and multiplied
                // by 100; "0.3" gives 30.
                if (!string.IsNullOrEmpty(parsedTask[11]))
                {
                    
                    parsedTask[11] = parsedTask[11].Replace(",", ".");

                    activity.Progress = Convert.ToInt32(Convert.ToDecimal(parsedTask[11], new CultureInfo("en-US")) * 100);
                    
                }
                else activity.Progress = null;

                activity.SolveDate = null;

                if (!string.IsNullOrEmpty(parsedTask[9]))
                {
                    activity.ParentId = long.Parse(parsedTask[9]);
                }
                else activity.ParentId = null;

                if (!string.IsNullOrEmpty(parsedTask[13]))
                {
                    activity.PriorityId = long.Parse(parsedTask[13]);
                }
                else activity.PriorityId = null;

                activity.EstimatedTimeHours = null;


                // A child activity gets one more than the repository's count of same-level
                // activities in the project; a top-level one takes the next ordinal number for
                // parent 0, since ParentId is null in that branch.
                if (activity.ParentId != null)
                {
                    long nn = repo.GetNumberOfActivitiesOfTheSameLevel(activity.ProjectId, true);
                    activity.OrdinalNumber = Convert.ToInt32(nn + 1);
                }
                else
                    activity.OrdinalNumber = repo.GetNextOrdinalNumber(activity.ParentId ?? 0);


                //saving results to db
                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        GenericRepository<Activity> repo1 = new GenericRepository<Activity>(LogKorisnik);

                        repo1.Save(activity);

                        scope.Complete();
                    }
                    catch (Exception err)
                    {
                        scope.Dispose();
                        Logger.LogException(err);

                    }
                }



                // A new Activity keeps Id 0 unless the save assigned one, so 0 here means nothing
                // was stored.
                if (activity.Id == 0)
                {
                    result.Passed = false;
                    result.Message = "Error";
                    return result;
                }

                //add assigned activity for user
                Activity activity1 = repo.GetById(activity.Id);
                string allUsers = String.Empty;

                // Assigning a user is a separate save outside the transaction above; the user's
                // name is looked up so the reply can carry it.
                if (!string.IsNullOrEmpty(parsedTask[15]))
                {

                    
                    ActivityUser activUser = new ActivityUser();
                    activUser.UserId = long.Parse(parsedTask[15]);
                    activUser.ActivityId = activity.Id;

                    repo.AddActivityUser(activUser);
                    repo.Save();

                    allUsers = repoUser.GetById(long.Parse(parsedTask[15])).Name;
                }

                result.Passed = true;
                // Message is "id;value21;userName", with an empty name when no user was given.
                result.Message = activity.Id.ToString() + ";" + parsedTask[21] + ";" + allUsers;

            }

            return result;
        }

        /// <summary>
        /// Creates a dependency from a semicolon string: position 1 link id, 3 source activity, 5
        /// target activity, 7 type, 9 a value echoed back. It runs only when no link has that id
        /// and both activities are accessible; otherwise no fields of the result are set.
        /// </summary>
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static AjaxData InsertLink(string link)
        {
            AjaxData result = new AjaxData();
            ProjectManagement.Model.EntityDataModel.User LogKorisnik = GetSessionUser();
            ActivityRepository repo = new ActivityRepository();
            ProjectRepository repoProject = new ProjectRepository();
            UserRepository repoUser = new UserRepository();

            //parsing information about task to update
            string[] parsedLink = link.Split(';');

            long ID = long.Parse(parsedLink[1]);
            ActivityPreprocess process = repo.GetPreprocessById(ID);

            if (process == null && CanAccessActivity(long.Parse(parsedLink[3])) && CanAccessActivity(long.Parse(parsedLink[5])))
            {
                process = new ActivityPreprocess();
                process.PreprocessType = Int32.Parse(parsedLink[7]);
                
                process.ActivityId = long.Parse(parsedLink[3]);
                process.ReferingActivityId = long.Parse(parsedLink[5]);
                process.DateCreated = DateTime.Now;
                // The creator is the session user taken from GetSessionUser at the start of the
                // call.
                process.CreatedBy = LogKorisnik.Id;

                //saving results to db
                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        GenericRepository<ActivityPreprocess> repo1 = new GenericRepository<ActivityPreprocess>(LogKorisnik);

                        repo1.Save(process);

                        scope.Complete();
                    }
                    catch (Exception err)
                    {
                        scope.Dispose();
                        Logger.LogException(err);

                    }
                }

                result.Passed = true;
                // Message is "id;value9", pairing the stored id with the value the caller sent.
                result.Message = process.Id.ToString() + ";" + parsedLink[9];



            }

            return result;
        }

        /// <summary>
        /// Rewrites an existing dependency from the same string format as InsertLink, after
        /// checking access to the link's current source and to the new source and target.
        /// </summary>
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static AjaxData UpdateLink(string link)
        {
            AjaxData result = new AjaxData();
            ProjectManagement.Model.EntityDataModel.User LogKorisnik = GetSessionUser();
            ActivityRepository repo = new ActivityRepository();
            ProjectRepository repoProject = new ProjectRepository();
            UserRepository repoUser = new UserRepository();

            //parsing information about task to update
            string[] parsedLink = link.Split(';');

            long ID = long.Parse(parsedLink[1]);
            ActivityPreprocess process = repo.GetPreprocessById(ID);

            if (process != null && CanAccessActivity(process.ActivityId) && CanAccessActivity(long.Parse(parsedLink[3])) && CanAccessActivity(long.Parse(parsedLink[5])))
            {
                process.PreprocessType = Int32.Parse(parsedLink[7]);

                process.ActivityId = long.Parse(parsedLink[3]);
                process.ReferingActivityId = long.Parse(parsedLink[5]);
                // Creation date and creator are overwritten with now and the current user on every
                // update.
                process.DateCreated = DateTime.Now;
                process.CreatedBy = LogKorisnik.Id;

                //saving results to db
                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        GenericRepository<ActivityPreprocess> repo1 = new GenericRepository<ActivityPreprocess>(LogKorisnik);

                        repo1.Save(process);

                        scope.Complete();
                    }
                    catch (Exception err)
                    {
                        scope.Dispose();
                        Logger.LogException(err);

                    }
                }

                result.Passed = true;
                result.Message = process.Id.ToString() + ";" + parsedLink[9];



            }

            return result;
        }

        /// <summary>
        /// Deactivates a dependency through the repository; when the link is missing or its source
        /// activity is not accessible, no fields of the result are set.
        /// </summary>
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static AjaxData DeleteLink(int linkId)
        {
            AjaxData result = new AjaxData();
            ActivityRepository repo = new ActivityRepository();
            ProjectRepository repoProject = new ProjectRepository();

            ActivityPreprocess pre = new ActivityPreprocess();
            pre = repo.GetPreprocessById(linkId);
            if(pre != null && CanAccessActivity(pre.ActivityId))
            {
                repo.DeactivatePreprocesss(linkId);

                result.Passed = true;
                result.Message = "Deleted!";
            }
            

            return result;
        }



        /// <summary>
        /// Application virtual path without its trailing slash, so callers can append "/Pages/...";
        /// a root application "/" gives an empty string.
        /// </summary>
        public static String getVirtualPathGantt()
        {
            return HttpRuntime.AppDomainAppVirtualPath.ToString().TrimEnd('/');
        }

        protected void btnKanban_Click(object sender, EventArgs e)
        {


            // Redirect with endResponse false followed by CompleteRequest ends the request without
            // the thread abort that Redirect(url) raises.
            Response.Redirect(getVirtualPath() + "/Pages/Kanban.aspx", false);
            Context.ApplicationInstance.CompleteRequest();
           
        }

        protected void btnActivity_Click(object sender, EventArgs e)
        {


            Response.Redirect(getVirtualPath() + "/Pages/ActivityList.aspx", false);
            Context.ApplicationInstance.CompleteRequest();
        }

        #region Permissions
        /// <summary>
        /// Writes the user's role id in the current project to hdnRoles for the client. A user with
        /// no project role gets "1" if their Id is 1 and "0" otherwise.
        /// </summary>
        private void ManagePermissions()
        {
            
            UserProject project_user = repo.GetUserRoleInProjectByUserId(this.LoggedUser.Id, currentProject.Id);
            if (project_user != null)
            {
                hdnRoles.Value = project_user.RoleId.ToString();
            }
            else
            {
                if(LoggedUser.Id == 1)
                {
                    hdnRoles.Value = "1";
                }
                else
                {
                    hdnRoles.Value = "0";
                }
                
            }

        }
        #endregion

    }
}
