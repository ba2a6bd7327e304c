/*
 * Serves a project's Gantt page: Page_Load prepares the page, and the static [WebMethod] members
 * are page methods that the client-side dhtmlx Gantt chart and its modal dialogs call over AJAX.
 * Page_Load first checks that a project is selected, that it is still active, and that the
 * logged-in user may see it. It then fills hidden fields, localised labels, date formats, the
 * chart locale script, user lists and combo boxes. Each web method builds its own repositories,
 * parses a semicolon-separated string or a DTO, reads or writes activities, links (preprocesses),
 * users, resources, documents or comments, and answers with an AjaxData whose Message often holds
 * a JSON-serialised DataSet. Writes mostly run inside a TransactionScope and are followed by
 * in-app messages to project members and optional e-mail. The static priority and "unassigned"
 * labels that Page_Load fills are shared with every web method, so each method reads whatever the
 * most recent page load wrote into them.
 */
using Newtonsoft.Json;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Transactions;
using System.Web;
using System.Web.Hosting;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Utilities.Config;
using Utilities.IO;
using Utilities.Net;
using Resources;
using GUI.Helpers;
using ProjectManagement.Model;
using ProjectManagement.Model.Constants;
using EntityDataModel = ProjectManagement.Model.EntityDataModel;

namespace GUI.Pages
{
    public partial class Gantt : GUI.Shared.BasePage
    {
        //Repositories

        ProjectRepository repo = new ProjectRepository();
        /// <summary>
        /// Per-request repositories and context used only by the instance members (Page_Load and
        /// its helpers). The static web methods cannot reach instance fields, so each of them
        /// creates its own repositories.
        /// </summary>
        ActivityRepository actrepo = new ActivityRepository();
        UserRepository repoUser = new UserRepository();
        MailSettingsRepository repoMail = new MailSettingsRepository();
        ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Static, so a single value is shared by every request and every user in the application
        /// domain. Each Page_Load overwrites it with the session user of the request being served.
        /// </summary>
        public static User LogKorisnik;

        /// <summary>
        /// Localised label for priority id 1. Page_Load copies it from the resource file in the
        /// culture of the current request. The data web methods write it into each row's priority
        /// field. It stays empty until a page load has run.
        /// </summary>
        public static string visokprioritet = string.Empty;
        /// <summary>
        /// Localised label for priority id 2. It is filled and shared in the same way as the
        /// high-priority label above.
        /// </summary>
        public static string nizakprioritet = string.Empty;
        /// <summary>
        /// Localised label for priority id 3. It is filled and shared in the same way as the
        /// high-priority label above.
        /// </summary>
        public static string srednjiprioritet = string.Empty;
        /// <summary>
        /// Localised text that the data methods write as "assigned" for activities with no users.
        /// LoadUserFilterCombo also uses it as both the text and the value of a filter item, so the
        /// client can match rows that have no users.
        /// </summary>
        public static string nerasporedjen = string.Empty;

        //Method for loading page, run on start;
        //This method contain calls for another methods
        protected void Page_Load(object sender, System.EventArgs e)
        {
            #region Security
            {
                #region Error handling
                {
                    // Only a selected project with a positive Id goes through the membership
                    // checks. The checks run in a fixed order: private project first, then
                    // external user, then deactivated project. So a non-member of a private
                    // project always gets the private-project message, even if that project is
                    // also deactivated.
                    if (currentProject != null && currentProject.Id > 0)
                    {
                        // True when the logged-in user is a member of the current project. The two
                        // branches below use it to decide whether a non-member may still open a
                        // public project.
                        bool userConnected = repo.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                        // A non-member is turned away from a private project. On a public project
                        // a non-member gets through unless their global role is ExternalUser.
                        if (!userConnected && currentProject.IsPrivate == true)
                        {
                            RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                        }
                        else if (!userConnected && LoggedUser.RoleId == (long)ERole.ExternalUser)
                        {
                            // External users must be members to see even a public project. Every
                            // other role may view public projects without membership.
                            RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                        }
                        else if (currentProject.DeactivationDate != null)
                        {
                            // A deactivated project is blocked for members too. The "&deac=1"
                            // suffix is appended to the resource text handed to
                            // RedirectToErrorPage.
                            RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                        }
                    }
                    else
                    {
                        // Page throws error and redirect is made because path doesn't contain project ID in the URL
                        if (currentProject == null || currentProject.Id == 0)
                        {
                            // The exception is created only so that Logger has something to
                            // record. It is never thrown, so the request goes on to the redirect.
                            var ex = new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable);

                            // The missing project is logged before the user is redirected.
                            Logger.LogException(ex);

                            // The user is shown the "project must be selected" message, while the
                            // log gets the different "pages unavailable" text created above.
                            RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                            // Returning here keeps the rest of Page_Load from running. That code
                            // reads currentProject.Id and other members, which would fail when no
                            // project is set.
                            return;
                        }
                        // Error is shown and redirect is made because project was deactivated
                        if (currentProject.DeactivationDate != null)
                        {
                            // Reached only when the project is not null, its Id is not zero and
                            // the first condition failed, so only for a negative Id. A negative-Id
                            // project that is deactivated gets the same deactivation message as
                            // the branch above.
                            RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");

                        }
                    }
                }
                #endregion
            }
            #endregion


            // Culture name such as "de-DE" or "hr-HR". Most of the localisation below is chosen by
            // comparing this string exactly, so a culture not listed falls back to the defaults.
            string Jezik = string.Empty;
            Language lang;//current language parameter

            //getting the language parameter
            if (Session["lang"] != null)
            {
                // A culture stored in the session wins. Otherwise the configured DefaultCulture is
                // used, so the value is set even for a new session.
                Jezik = Session["lang"].ToString();
            }
            else
            {
                Jezik = ConfigurationReader.Get("DefaultCulture");
            }

            // Looks up the Language record for the culture name. Its Id is sent to the client
            // through hdnLanguageId, next to the culture name in hdnLanguage.
            lang = repo.GetLanguageCode(Jezik);


            //setting hidden fields for later inquiry and page loading
            hdnProjectId.Value = currentProject.Id.ToString();
            // Hidden fields carry the project, user, language and default currency to client
            // script, which sends them back as arguments to the page methods below. hdnUser
            // receives the ToString() text of the session object.
            hdnUser.Value = Session["CurrentUser"].ToString();
            // Refreshes the shared static user on every load. It must run after the security
            // checks, which already used LoggedUser.
            LogKorisnik = Session["CurrentUser"] as EntityDataModel.User;
            // The "as" cast yields null if the session value is not a User, and reading .Id then
            // throws NullReferenceException. With a valid session this is the numeric user id.
            hdnUserId.Value = ( Session["CurrentUser"] as EntityDataModel.User ).Id.ToString();
            hdnLanguage.Value = Jezik;
            // The numeric language Id. It is stored next to the culture name because some page
            // methods, such as SaveActivityResourceModal, branch on numeric language values.
            hdnLanguageId.Value = lang.Id.ToString();
            // The project's currency becomes the default choice in the activity dialog. The value
            // is written as text and stays empty when CurrencyId has no value.
            hdnDefaultCurr.Value = currentProject.CurrencyId.ToString();

            //grants permissions
            ManagePermissions();


            // The same active-user query runs once for each of the four checkbox lists (activity,
            // resources, documents, comments), so each list is bound to its own result.
            chkUsersAct.DataSource = repoUser.GetAllActiveByProject(currentProject.Id);
            chkUsersAct.DataBind();
            // Second copy of the project member list, bound to the resources dialog.
            chkUsersRes.DataSource = repoUser.GetAllActiveByProject(currentProject.Id);
            chkUsersRes.DataBind();
            // Third copy, bound to the documents dialog.
            chkUsersDoc.DataSource = repoUser.GetAllActiveByProject(currentProject.Id);
            chkUsersDoc.DataBind();
            // Fourth copy, bound to the comments dialog.
            chkUsersCom.DataSource = repoUser.GetAllActiveByProject(currentProject.Id);
            chkUsersCom.DataBind();

            //setting the language of the gantt according to the logged user language
            if (Jezik == "de-DE")
            {
                // Every branch registers under the same key "tmplanghr" and page type, so exactly
                // one locale script is emitted per page. The last argument is false because the
                // string already contains its own <script> tag.
                ScriptManager.RegisterStartupScript(Page, GetType(), "tmplanghr", "<script  src = \"../repository/dhtmlx/locale/locale_de.js\" type = \"text/javascript\" charset = \"utf - 8\"></script >", false);
            }
            else if (Jezik == "sr-Latn-RS")
            {
                // Serbian Latin culture loads the chart's locale_rs.js file.
                ScriptManager.RegisterStartupScript(Page, GetType(), "tmplanghr", "<script  src = \"../repository/dhtmlx/locale/locale_rs.js\" type = \"text/javascript\" charset = \"utf - 8\"></script >", false);
            }
            else if (Jezik == "hr-HR")
            {
                // Croatian culture loads locale_hr.js.
                ScriptManager.RegisterStartupScript(Page, GetType(), "tmplanghr", "<script  src = \"../repository/dhtmlx/locale/locale_hr.js\" type = \"text/javascript\" charset = \"utf - 8\"></script >", false);
            }
            else if (Jezik == "es-ES")
            {
                // Spanish culture loads locale_es.js.
                ScriptManager.RegisterStartupScript(Page, GetType(), "tmplanghr", "<script  src = \"../repository/dhtmlx/locale/locale_es.js\" type = \"text/javascript\" charset = \"utf - 8\"></script >", false);
            }
            else
            {
                // Every other culture, including en-US, en-AU and it-IT, gets the default
                // locale.js.
                ScriptManager.RegisterStartupScript(Page, GetType(), "tmplanghr", "<script  src = \"../repository/dhtmlx/locale/locale.js\" type = \"text/javascript\" charset = \"utf - 8\"></script >", false);
            }

            // Filter, zoom and display labels of the Gantt toolbar are taken from the resource
            // file in the current culture.
            filteringId.InnerHtml = ProjectManagementUI.Gantt_filteringId;
            altasks.InnerHtml = ProjectManagementUI.UI_AllActivities;
            high.InnerHtml = ProjectManagementUI.Gantt_high;
            // These hidden values hold the same resource strings that the data methods write into
            // each row's priority field. The client can therefore compare a chosen filter against
            // row values directly.
            highvalue.Value = ProjectManagementUI.Common_High1;
            lowvalue.Value = ProjectManagementUI.Common_Low;
            mediumvalue.Value = ProjectManagementUI.Common_Medium;
            low.InnerHtml = ProjectManagementUI.Gantt_low;
            medium.InnerHtml = ProjectManagementUI.Gantt_medium;
            assigned.InnerHtml = ProjectManagementUI.Gantt_Assigned;
            finishedh.InnerHtml = ProjectManagementUI.Common_Finished;
            alltasks1.InnerHtml = ProjectManagementUI.UI_AllActivities;
            notfinished.InnerHtml = ProjectManagementUI.Gantt_notfinished;
            finished.InnerHtml = ProjectManagementUI.Gantt_finished;
            // Zoom labels for the hour, day, month and year scales of the chart.
            zooming.InnerHtml = ProjectManagementUI.Gantt_zooming;
            hours.InnerHtml = ProjectManagementUI.Gantt_zoomhours;
            days.InnerHtml = ProjectManagementUI.Gantt_zoomday;
            months.InnerHtml = ProjectManagementUI.Gantt_zoommonth;
            year.InnerHtml = ProjectManagementUI.Gantt_year;
            display.InnerHtml = ProjectManagementUI.Gantt_display;
            // Labels for switching between a full week and working days, and between a full day
            // and office hours.
            fullweek.InnerHtml = ProjectManagementUI.Gantt_fullweek;
            workdays.InnerHtml = ProjectManagementUI.Gantt_workdays;
            display1.InnerHtml = ProjectManagementUI.Gantt_display;
            fullday.InnerHtml = ProjectManagementUI.Gantt_fullday;
            officehours.InnerHtml = ProjectManagementUI.Gantt_officehours;

            // The static labels are refreshed on each page load in the current culture. From then
            // on, page methods in any culture read these values until the next page load changes
            // them.
            visokprioritet = ProjectManagementUI.Common_High1;
            nizakprioritet = ProjectManagementUI.Common_Low;
            srednjiprioritet = ProjectManagementUI.Common_Medium;
            // Must be set before LoadUserFilterCombo, which inserts this text as a filter item.
            nerasporedjen = ProjectManagementUI.Common_Unassigned;



            // The combos are filled after the labels, because LoadUserFilterCombo depends on
            // nerasporedjen.
            RefreshCombos();
            // Fills the user filter with the members of the current project.
            LoadUserFilterCombo(currentProject.Id);
            // Turns on AJAX skin rendering for the date pickers and grids that live inside the
            // dialogs.
            this.txtStartDate.EnableAjaxSkinRendering = true;
            this.txtEndDate.EnableAjaxSkinRendering = true;
            dtpDateSolved.EnableAjaxSkinRendering = true;
            this.grdProjectUsers.EnableAjaxSkinRendering = true;
            this.grdDocuments.EnableAjaxSkinRendering = true;
            this.grdResources.EnableAjaxSkinRendering = true;
            // NeedDataSource handlers are attached on every request, because event subscriptions
            // belong to the page instance that ASP.NET creates for each request. Each handler
            // supplies an empty list.
            grdProjectUsers.NeedDataSource += new GridNeedDataSourceEventHandler(grdProjectUsers_OnNeedDataSource);
            grdDocuments.NeedDataSource += new GridNeedDataSourceEventHandler(grdDocuments_OnNeedDataSource);
            grdResources.NeedDataSource += new GridNeedDataSourceEventHandler(grdResources_OnNeedDataSource);
            // The display format of the three date pickers follows the culture. Any culture
            // without a branch here, such as sr-Latn-RS before its own branch or any other
            // culture, keeps the control's default format.
            if (Jezik == "en-US")
            {
                // Month-first format for US English.
                this.txtStartDate.DateInput.DisplayDateFormat = "MM/dd/yyyy";
                this.txtEndDate.DateInput.DisplayDateFormat = "MM/dd/yyyy";
                dtpDateSolved.DateInput.DisplayDateFormat = "MM/dd/yyyy";
            }
            else if (Jezik == "es-ES")
            {
                // Day-first with dots for Spanish. The German, Serbian, Croatian and Italian
                // branches below use the same format.
                this.txtStartDate.DateInput.DisplayDateFormat = "dd.MM.yyyy";
                this.txtEndDate.DateInput.DisplayDateFormat = "dd.MM.yyyy";
                dtpDateSolved.DateInput.DisplayDateFormat = "dd.MM.yyyy";
            }
            else if (Jezik == "de-DE")
            {
                this.txtStartDate.DateInput.DisplayDateFormat = "dd.MM.yyyy";
                this.txtEndDate.DateInput.DisplayDateFormat = "dd.MM.yyyy";
                dtpDateSolved.DateInput.DisplayDateFormat = "dd.MM.yyyy";
            }
            else if (Jezik == "en-AU")
            {
                // Day-first with slashes for Australian English.
                this.txtStartDate.DateInput.DisplayDateFormat = "dd/MM/yyyy";
                this.txtEndDate.DateInput.DisplayDateFormat = "dd/MM/yyyy";
                dtpDateSolved.DateInput.DisplayDateFormat = "dd/MM/yyyy";
            }
            else if (Jezik == "sr-Latn-RS" || Jezik == "hr-HR")
            {
                this.txtStartDate.DateInput.DisplayDateFormat = "dd.MM.yyyy";
                this.txtEndDate.DateInput.DisplayDateFormat = "dd.MM.yyyy";
                dtpDateSolved.DateInput.DisplayDateFormat = "dd.MM.yyyy";
            }
            else if (Jezik == "it-IT")
            {
                this.txtStartDate.DateInput.DisplayDateFormat = "dd.MM.yyyy";
                this.txtEndDate.DateInput.DisplayDateFormat = "dd.MM.yyyy";
                dtpDateSolved.DateInput.DisplayDateFormat = "dd.MM.yyyy";
            }



        } // --- End of Page Load

        // Class for activity
        public class activity
        {
            /// <summary>
            /// Flat activity shape whose dates are strings and whose ids are int. This is unlike
            /// the entity model, where dates are DateTime and ids are long.
            /// </summary>
            public int id { get; set; }
            public string name { get; set; }
            public string startdate { get; set; }
            public string enddate { get; set; }
            public string solveddate { get; set; }
            public int duration { get; set; }
            public int parent { get; set; }
            public decimal progress { get; set; }
            public int priority { get; set; }
            public bool chkmilestone { get; set; }
            public string description { get; set; }
            public long projectId { get; set; }
            public string currency { get; set; }
            public bool closed { get; set; }
            public int workingfund { get; set; }
            public decimal price { get; set; }
            public int user { get; set; }
        }

        /// <summary>
        /// Lighter activity shape that uses a real DateTime start, long ids, and Progres kept as
        /// text.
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


        #region Activity by id
        /// <summary>
        /// Returns full details of one activity as a JSON DataSet. The first table ("data") gets a
        /// single row, with dates as yyyy-MM-dd text, progress as a whole percent, and priority and
        /// user names resolved to text. The other five tables are created with their columns but
        /// get no rows here. An id that is not a positive number gives Passed=false with Message
        /// "Error".
        /// </summary>
        [WebMethod]
        public static GUI.Helpers.AjaxData GetActivitiesById(string taskId)
        {

            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _actrepo = new ActivityRepository();
            ProjectRepository _repo = new ProjectRepository();
            UserRepository _repoUser = new UserRepository();

            // Every table is added to the DataSet before any columns are defined. The tables are
            // renamed by index later, so the order of these Add calls decides which table gets
            // which name.
            DataSet dsResult = new DataSet();
            DataTable oTable = new DataTable();
            DataTable dtUsers = new DataTable();
            DataTable dtResources = new DataTable();
            DataTable dtSubActivities = new DataTable();
            DataTable dtDocuments = new DataTable();
            DataTable dtEmpty = new DataTable();


            dsResult.Tables.Add(oTable);
            dsResult.Tables.Add(dtUsers);
            dsResult.Tables.Add(dtResources);
            dsResult.Tables.Add(dtSubActivities);
            dsResult.Tables.Add(dtDocuments);
            dsResult.Tables.Add(dtEmpty);



            // Columns.Add(name) creates string columns. Every value stored in them, including
            // numbers, booleans and dates, is converted to text, and Json.NET writes it out as a
            // JSON string.
            oTable.Columns.Add("Id");
            oTable.Columns.Add("Name");
            oTable.Columns.Add("Description");
            oTable.Columns.Add("StartDate");
            oTable.Columns.Add("EndDate");
            oTable.Columns.Add("Duration");
            oTable.Columns.Add("WorkingFund");
            oTable.Columns.Add("Price");
            oTable.Columns.Add("ParentId");
            oTable.Columns.Add("PriorityId");
            oTable.Columns.Add("Progress");
            oTable.Columns.Add("EstimatedTimeHours");
            oTable.Columns.Add("EstimatedTimeMinutes");
            oTable.Columns.Add("Activated");
            oTable.Columns.Add("DateCreated");
            oTable.Columns.Add("CreatedBy");
            oTable.Columns.Add("DeactivationDate");
            oTable.Columns.Add("ProjectId");
            oTable.Columns.Add("CurrencyId");
            oTable.Columns.Add("OrdinalNumber");
            oTable.Columns.Add("IsClosed");
            oTable.Columns.Add("IsMilestone");
            oTable.Columns.Add("SolveDate");
            oTable.Columns.Add("DateUpdated");
            oTable.Columns.Add("UpdatedBy");
            oTable.Columns.Add("Prioritet");
            oTable.Columns.Add("CreatedByName");
            oTable.Columns.Add("CurrencyName");
            oTable.Columns.Add("UpdatedByName");



            // Columns for activity members.
            dtUsers.Columns.Add("Id");
            dtUsers.Columns.Add("ActivityId");
            dtUsers.Columns.Add("UserId");
            dtUsers.Columns.Add("IdRole");
            dtUsers.Columns.Add("Role");
            dtUsers.Columns.Add("Name");

            // Columns for activity resources, including allocation, amount, cost and unit price.
            dtResources.Columns.Add("Id");
            dtResources.Columns.Add("Name");
            dtResources.Columns.Add("ProjectResourceId");
            dtResources.Columns.Add("ResourceDescription");
            dtResources.Columns.Add("ActivityId");
            dtResources.Columns.Add("DateCreated");
            dtResources.Columns.Add("CreatedBy");
            dtResources.Columns.Add("DeactivationDate");
            dtResources.Columns.Add("Allocation");
            dtResources.Columns.Add("Amount");
            dtResources.Columns.Add("ValueResource");
            dtResources.Columns.Add("Cost");
            dtResources.Columns.Add("DateUpdated");
            dtResources.Columns.Add("UpdatedBy");
            dtResources.Columns.Add("UnitPrice");


            // Columns for sub-activities. They repeat the activity columns without the
            // display-name extras.
            dtSubActivities.Columns.Add("Id");
            dtSubActivities.Columns.Add("Name");
            dtSubActivities.Columns.Add("Description");
            dtSubActivities.Columns.Add("StartDate");
            dtSubActivities.Columns.Add("EndDate");
            dtSubActivities.Columns.Add("Duration");
            dtSubActivities.Columns.Add("WorkingFund");
            dtSubActivities.Columns.Add("Price");
            dtSubActivities.Columns.Add("ParentId");
            dtSubActivities.Columns.Add("PriorityId");
            dtSubActivities.Columns.Add("Progress");
            dtSubActivities.Columns.Add("EstimatedTimeHours");
            dtSubActivities.Columns.Add("EstimatedTimeMinutes");
            dtSubActivities.Columns.Add("Activated");
            dtSubActivities.Columns.Add("DateCreated");
            dtSubActivities.Columns.Add("CreatedBy");
            dtSubActivities.Columns.Add("DeactivationDate");
            dtSubActivities.Columns.Add("ProjectId");
            dtSubActivities.Columns.Add("CurrencyId");
            dtSubActivities.Columns.Add("OrdinalNumber");
            dtSubActivities.Columns.Add("IsClosed");
            dtSubActivities.Columns.Add("IsMilestone");
            dtSubActivities.Columns.Add("SolveDate");
            dtSubActivities.Columns.Add("DateUpdated");
            dtSubActivities.Columns.Add("UpdatedBy");

            // Columns for the documents attached to the activity.
            dtDocuments.Columns.Add("Id");
            dtDocuments.Columns.Add("DocumentName");
            dtDocuments.Columns.Add("ActivityId");
            dtDocuments.Columns.Add("OriginId");
            dtDocuments.Columns.Add("UploadType");
            dtDocuments.Columns.Add("DateCreated");
            dtDocuments.Columns.Add("CreatedBy");
            dtDocuments.Columns.Add("DeactivationDate");
            dtDocuments.Columns.Add("Description");
            dtDocuments.Columns.Add("FileName");
            dtDocuments.Columns.Add("FilePath");

            // Json.NET writes a DataSet as one JSON property per table name, each holding an array
            // of row objects. The client therefore reaches the filled row under "data".
            dsResult.Tables[0].TableName = "data";
            dsResult.Tables[1].TableName = "actUsers";
            dsResult.Tables[2].TableName = "actResorces";
            dsResult.Tables[3].TableName = "actdocuments";
            dsResult.Tables[4].TableName = "actSubact";
            dsResult.Tables[5].TableName = "projUsers";


            // Any text that is not a number, such as "" or "abc", makes Convert throw. The catch
            // turns that into 0, which leads to the error reply below.
            long tId = 0;
            try
            {
                tId = Convert.ToInt64(taskId);
            }
            catch (Exception)
            {
                tId = 0;
            }

            if (tId > 0)
            {
                // Loads the activity entity. Its project, currency and the users who created and
                // last updated it are read from it below.
                var activity = _actrepo.GetById(tId);


                StringBuilder sb = new StringBuilder();
                var project = _repo.GetById(activity.ProjectId);
                String StartDate = "";
                String EndDate = "";
                String duration = "";
                String solvedDate = "";
                // Dates are built by hand as year-month-day with the month and day padded to two
                // digits, for example month 3 and day 7 become "03" and "07". The result is the
                // same whatever the server culture.
                if ((activity.StartDate) != null)
                {
                    StartDate = activity.StartDate.Year.ToString() + "-" + activity.StartDate.Month.ToString().PadLeft(2, '0') + "-" + activity.StartDate.Day.ToString().PadLeft(2, '0');
                }
                if ((activity.EndDate) != null)
                {

                    // Duration is the number of whole days between the end and the start. A gap
                    // shorter than a day, or an end before the start, is shown as "1". For
                    // example, a start at 09:00 and an end the next day at 08:00 is 23 hours, so
                    // Days is 0 and the duration is "1".
                    if ((activity.EndDate - activity.StartDate).Days > 0)
                    {
                        duration = (activity.EndDate - activity.StartDate).Days.ToString();
                    }
                    else
                    {
                        duration = "1";
                    }
                }
                if ((activity.EndDate) != null)
                {
                    EndDate = activity.EndDate.Year.ToString() + "-" + activity.EndDate.Month.ToString().PadLeft(2, '0') + "-" + activity.EndDate.Day.ToString().PadLeft(2, '0');
                }

                if (activity.SolveDate != null)
                {
                    // The solve date is optional. When it is null the field stays "".
                    solvedDate = activity.SolveDate.Value.Year.ToString() + "-" + activity.SolveDate.Value.Month.ToString().PadLeft(2, '0') + "-" + activity.SolveDate.Value.Day.ToString().PadLeft(2, '0');
                }
                // Progress is stored as a whole percent. It is divided by 100 and multiplied by
                // 100 again, so 45 gives 0.45 and then 45. A null Progress converts to 0, and
                // Convert.ToInt32 rounds any fraction to the nearest whole number.
                int progressPercent = Convert.ToInt32(((Convert.ToDecimal(activity.Progress, CultureInfo.InvariantCulture) != 0) ? (Convert.ToDecimal(activity.Progress, CultureInfo.InvariantCulture) / Convert.ToDecimal(100, CultureInfo.InvariantCulture)) : 0) * 100);
                var progressFinal = progressPercent.ToString().Replace(",", ".");


                DataRow dr = oTable.NewRow();

                // The row's column is named "Id", and DataRow lookups by name ignore case, so "id"
                // reaches the same column.
                dr["id"] = activity.Id;

                dr["Name"] = activity.Name.ToString();

                dr["Description"] = activity.Description;

                dr["StartDate"] = StartDate;

                dr["EndDate"] = EndDate;


                dr["Duration"] = duration;

                dr["WorkingFund"] = activity.WorkingFund;


                dr["Price"] = activity.Price;


                dr["ParentId"] = activity.ParentId;


                dr["PriorityId"] = activity.PriorityId;


                dr["Progress"] = progressFinal;


                dr["EstimatedTimeHours"] = activity.EstimatedTimeHours;


                dr["EstimatedTimeMinutes"] = activity.EstimatedTimeMinutes;


                dr["Activated"] = activity.Activated;


                dr["DateCreated"] = activity.DateCreated;


                dr["CreatedBy"] = activity.CreatedBy;

                dr["ProjectId"] = activity.ProjectId;


                dr["CurrencyId"] = activity.CurrencyId;


                dr["OrdinalNumber"] = activity.OrdinalNumber;


                dr["IsClosed"] = activity.IsClosed;


                dr["IsMilestone"] = activity.IsMilestone;

                dr["SolveDate"] = solvedDate;


                // Formatting to seconds and parsing back drops the fractional seconds of
                // DateUpdated.
                dr["DateUpdated"] = Convert.ToDateTime(activity.DateUpdated.ToString("yyyy-MM-dd HH:mm:ss"));


                dr["UpdatedBy"] = activity.UpdatedBy;

                // Priority id 1 is high, 2 is low and 3 is medium, using the static localised
                // labels. Any other id, or a null one, leaves the column empty, which Json.NET
                // writes as null.
                if (activity.PriorityId != null)
                {
                    switch (activity.PriorityId)
                    {
                        case 1:
                            dr["Prioritet"] = visokprioritet;
                            break;
                        case 2:
                            dr["Prioritet"] = nizakprioritet;
                            break;
                        case 3:
                            dr["Prioritet"] = srednjiprioritet;
                            break;
                    }
                }

                // The last editor's name is looked up by user id. A missing user gives an empty
                // name instead of failing.
                var disPlayname = _repoUser.GetById(activity.UpdatedBy);

                if (disPlayname != null)
                {
                    dr["UpdatedByName"] = disPlayname.Name;
                }
                else
                {
                    dr["UpdatedByName"] = string.Empty;
                }

                // The creator's name is resolved the same way.
                var disPlayname2 = _repoUser.GetById(activity.CreatedBy);

                if (disPlayname2 != null)
                {
                    dr["CreatedByName"] = disPlayname2.Name;
                }
                else
                {
                    dr["CreatedByName"] = string.Empty;
                }

                // The currency code is read through the activity's Currency navigation property.
                dr["CurrencyName"] = activity.Currency.Code;

                oTable.Rows.Add(dr);

                info.Passed = true;
                // The whole DataSet, including the empty tables, is sent as one JSON string inside
                // Message. The client has to parse Message a second time.
                info.Message = JsonConvert.SerializeObject(dsResult);

            }
            else
            {
                info.Passed = false;
                info.Message = "Error";
            }
            return info;
        }
        #endregion


        #region Getting activities for updating fields in Gantt as minimized JSON
        /// <summary>
        /// Returns one activity in the dhtmlx Gantt task shape (id, text, start_date, duration,
        /// parent, progress) plus its dependency links. The column set matches GetActivities, so
        /// the client can refresh a single task with the same fields it received at first load. An
        /// id that is not a positive number gives Passed=false with Message "Error".
        /// </summary>
        [WebMethod]
        public static GUI.Helpers.AjaxData GetActivitiesForUpdateById(string taskId)
        {

            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _actrepo = new ActivityRepository();
            ProjectRepository _repo = new ProjectRepository();

            DataSet dsResult = new DataSet();
            DataTable oTable = new DataTable();
            DataTable oTableLinks = new DataTable();

            dsResult.Tables.Add(oTable);
            dsResult.Tables.Add(oTableLinks);

            // The extra fields priority, assigned, isfinished and type carry the values the page
            // uses for filtering and styling.
            oTable.Columns.Add("id");
            oTable.Columns.Add("text");
            oTable.Columns.Add("start_date");
            oTable.Columns.Add("duration");
            oTable.Columns.Add("parent");
            oTable.Columns.Add("progress");
            oTable.Columns.Add("priority");
            oTable.Columns.Add("assigned");
            oTable.Columns.Add("isfinished");
            oTable.Columns.Add("type");


            // Link columns follow the dhtmlx link fields: source and target activity ids, and a
            // numeric type.
            oTableLinks.Columns.Add("id");
            oTableLinks.Columns.Add("source");
            oTableLinks.Columns.Add("target");
            oTableLinks.Columns.Add("type");


            dsResult.Tables[0].TableName = "data";
            dsResult.Tables[1].TableName = "links";


            // A non-numeric taskId becomes 0 and gets the error reply.
            long tId = 0;
            try
            {
                tId = Convert.ToInt64(taskId);
            }
            catch (Exception)
            {
                tId = 0;
            }

            if (tId > 0)
            {
                var activity = _actrepo.GetById(tId);


                StringBuilder sb = new StringBuilder();

                var project = _repo.GetById(activity.ProjectId);

                //activities//
                if (activity != null)
                {
                    // Progress becomes a 0 to 1 fraction, which is what the Gantt chart expects,
                    // for example 45 gives 0.45. ToString() uses the server culture, which can
                    // write "0,45", so any comma is replaced with a dot to keep the JSON number
                    // text the same in every culture.
                    var fraction = (Convert.ToDecimal(activity.Progress, CultureInfo.InvariantCulture) != 0 ? (Convert.ToDecimal(activity.Progress, CultureInfo.InvariantCulture) / Convert.ToDecimal(100, CultureInfo.InvariantCulture)) : 0);
                    var progressAct = fraction.ToString().Replace(",", ".");
                    string newstartdate = string.Empty;
                    string duration = string.Empty;
                    // The start is sent as "yyyy-MM-dd HH:mm" built from padded parts, so hours
                    // and minutes are kept along with the date.
                    newstartdate = activity.StartDate.Year.ToString() + "-" + activity.StartDate.Month.ToString().PadLeft(2, '0') + "-" + activity.StartDate.Day.ToString().PadLeft(2, '0') + " " + activity.StartDate.Hour.ToString().PadLeft(2, '0') + ":" + activity.StartDate.Minute.ToString().PadLeft(2, '0');

                    // Same whole-day rule as in GetActivitiesById: anything under one day, or
                    // negative, becomes "1".
                    if ((activity.EndDate - activity.StartDate).Days > 0)
                    {
                        duration = (activity.EndDate - activity.StartDate).Days.ToString();
                    }
                    else
                    {
                        duration = "1";
                    }

                    DataRow drAct = oTable.NewRow();

                    drAct["id"] = activity.Id;
                    drAct["text"] = activity.Name.ToString();

                    drAct["start_date"] = newstartdate;
                    drAct["duration"] = duration;


                    // A top-level activity points at the project's numeric Id as its parent.
                    // GetActivities gives its project row the literal id "project" instead.
                    if (activity.ParentId != null)
                    {
                        drAct["parent"] = activity.ParentId;
                    }
                    else
                    {
                        drAct["parent"] = project.Id;
                    }


                    drAct["progress"] = progressAct;

                    // Priority ids 1, 2 and 3 map to the high, low and medium labels. Other values
                    // leave the cell empty.
                    if (activity.PriorityId != null)
                    {
                        switch (activity.PriorityId)
                        {
                            case 1:
                                drAct["priority"] = visokprioritet;
                                break;
                            case 2:
                                drAct["priority"] = nizakprioritet;
                                break;
                            case 3:
                                drAct["priority"] = srednjiprioritet;
                                break;
                        }

                    }
                    // Assigned users are joined with "#" and no trailing separator. For two users
                    // named A and B the value is "A#B". With no users the localised unassigned
                    // label is used.
                    List<ActivityUser> users = _actrepo.GetAllUsersByActivityId(activity.Id);

                    string add = string.Empty;
                    int count = 0;
                    if (users == null || users.Count == 0)
                    {
                        add = nerasporedjen;
                    }
                    else
                    {
                        foreach (ActivityUser activityUser in users)
                        {
                            count++;
                            if (count == users.Count)
                            {
                                add += activityUser.User.Name;
                            }
                            else
                            {
                                add += activityUser.User.Name + "#";
                            }
                        }
                    }

                    drAct["assigned"] = add;

                    // isfinished is "Yes" only when the fraction is exactly 1, which means
                    // Progress was 100.
                    if (fraction == 1)
                    {
                        drAct["isfinished"] = "Yes";
                    }
                    else
                    {
                        drAct["isfinished"] = "No";
                    }

                    // Milestones are sent with type "milestone" so the chart draws them as
                    // milestones. Every other activity is a "task".
                    if (activity.IsMilestone)
                    {
                        drAct["type"] = "milestone";
                    }
                    else
                    {
                        drAct["type"] = "task";
                    }


                    oTable.Rows.Add(drAct);

                    //Adding preprocesses to datatable
                    List<ActivityPreprocess> preprocess = _actrepo.GetPreprocessesByActivityId(activity.Id);

                    // Each preprocess of this activity becomes one link row. ActivityId is the
                    // source, ReferingActivityId is the target, and PreprocessType is the link
                    // type.
                    for (int i = 0; i < preprocess.Count; i++)
                    {
                        DataRow drPreprocesss = oTableLinks.NewRow();

                        drPreprocesss["id"] = preprocess[i].Id;
                        drPreprocesss["source"] = preprocess[i].ActivityId;
                        drPreprocesss["target"] = preprocess[i].ReferingActivityId;
                        drPreprocesss["type"] = preprocess[i].PreprocessType;

                        oTableLinks.Rows.Add(drPreprocesss);
                    }


                }



                info.Passed = true;
                info.Message = JsonConvert.SerializeObject(dsResult);

            }
            else
            {
                info.Passed = false;
                info.Message = "Error";
            }
            return info;
        }
        #endregion


        #region User permissions
        /// <summary>
        /// Works out the UI permission flags of a user on a project. The argument is
        /// "userId;projectId". The user's project role is used if they are a member. A non-member
        /// keeps the Admin role if that is their global role, and otherwise gets the plain User
        /// role. Each flag is then set from that role's permissions, and the result is one row in a
        /// table named "userPermissions".
        /// </summary>
        [WebMethod]
        public static GUI.Helpers.AjaxData GetUserPermissions(string parametaR)
        {

            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _actrepo = new ActivityRepository();
            ProjectRepository _repo = new ProjectRepository();
            UserRepository _repoUser = new UserRepository();




            // A missing part, such as no ";projectId", makes the indexing throw. That happens
            // inside the try blocks below, so the missing id becomes 0.
            var parametri = parametaR.Split(';');
            #region userId
            long korisnikId = 0;
            long projId = 0;
            try
            {
                korisnikId = Convert.ToInt64(parametri[0]);
            }
            catch (Exception)
            {
                korisnikId = 0;
            }
            #endregion

            #region projectId
            try
            {
                projId = Convert.ToInt64(parametri[1]);
            }
            catch (Exception)
            {
                projId = 0;
            }
            #endregion

            // Membership row, project and user are loaded by the parsed ids. An id of 0 is passed
            // through as it is.
            var userProj = _repo.GetUserProjectById(korisnikId, projId);
            var project = _repo.GetById(projId);
            var korisnik = _repoUser.GetById(korisnikId);


            DataSet dsResult = new DataSet();
            DataTable oTable = new DataTable();


            dsResult.Tables.Add(oTable);
            oTable.Columns.Add("ViewTask");
            oTable.Columns.Add("ViewTaskDocuments");
            oTable.Columns.Add("ViewTaskTeamMembers");
            oTable.Columns.Add("ViewTaskResources");
            oTable.Columns.Add("ViewTaskComments");


            oTable.Columns.Add("ViewReordering");

            oTable.Columns.Add("TaskEdit");
            oTable.Columns.Add("TaskNew");
            oTable.Columns.Add("TaskDelete");

            oTable.Columns.Add("DocumentsNew");
            oTable.Columns.Add("DocumentsDelete");

            oTable.Columns.Add("TeamMembersNew");
            oTable.Columns.Add("TeamMembersDelete");

            oTable.Columns.Add("ResourcesNew");
            oTable.Columns.Add("ResourcesEdit");
            oTable.Columns.Add("ResourcesDelete");

            oTable.Columns.Add("CommentsDelete");
            oTable.Columns.Add("CommentsEdit");



            // The client reads the flags from the "userPermissions" table in the returned JSON.
            dsResult.Tables[0].TableName = "userPermissions";

            long role = 0;

            List<Permission> listPermissions = new List<Permission>();

            // The project role takes precedence over the global role whenever the user is a
            // member.
            if (userProj != null)
            {
                role = userProj.RoleId;

            }
            else
            {
                // A non-member keeps the Admin role only if Admin is their global role. Every
                // other non-member is treated as a plain User.
                if (korisnik.RoleId == (long)ERole.Admin)
                    role = korisnik.RoleId;

                else
                    role = (long)ERole.User;
            }
            RolePermissionRepository _repoPermissions = new RolePermissionRepository();



            // A role with no permissions gives Passed=false and "Error" instead of a row of false
            // flags.
            listPermissions = _repoPermissions.GetRolePermissions(role);

            if (listPermissions.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                DataRow dr = oTable.NewRow();

                // Viewing a task is allowed by view, view-all, edit or delete permission. Holding
                // any one of the four is enough.
                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityView)
                    || GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ProjectViewAll)
                    || GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityEdit)
                    || GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityDelete)
                    )
                {
                    dr["ViewTask"] = true;
                }
                else
                {
                    dr["ViewTask"] = false;
                }

                // Viewing task documents is allowed by project document view, view-all or document
                // edit permission.
                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ProjectDocumentsView)
                    || GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ProjectViewAll)
                    || GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ProjectDocumentsEdit)
                    || GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ProjectDocumentsView)
                    )
                {
                    dr["ViewTaskDocuments"] = true;
                }
                else
                {
                    dr["ViewTaskDocuments"] = false;
                }

                // Viewing team members is allowed by team-member view or edit, view-all, or
                // activity-user view permission.
                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.TeamMembersView)
                    || GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ProjectViewAll)
                    || GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.TeamMembersEdit)
                    || GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityUserView)
                    )
                {
                    dr["ViewTaskTeamMembers"] = true;
                }
                else
                {
                    dr["ViewTaskTeamMembers"] = false;
                }

                // Viewing resources needs activity resource view permission or view-all.
                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityResourcesView)
                    || GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ProjectViewAll)
                    )
                {
                    dr["ViewTaskResources"] = true;
                }
                else
                {
                    dr["ViewTaskResources"] = false;
                }

                // Viewing comments is allowed by activity-update view permission or view-all.
                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityUpdateView)
                    || GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ProjectViewAll)
                    )
                {
                    dr["ViewTaskComments"] = true;
                }
                else
                {
                    dr["ViewTaskComments"] = false;
                }

                // Drag-and-drop reordering is offered to anyone who may view or edit activities.
                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityView)
                    || GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ProjectViewAll)
                    || GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityEdit)
                    )
                {
                    dr["ViewReordering"] = true;
                }
                else
                {
                    dr["ViewReordering"] = false;
                }



                //Taks permissions
                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityEdit))
                {
                    dr["TaskEdit"] = true;
                }
                else
                {
                    dr["TaskEdit"] = false;
                }

                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityNew))
                {
                    dr["TaskNew"] = true;
                }
                else
                {
                    dr["TaskNew"] = false;
                }

                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityDelete))
                {
                    dr["TaskDelete"] = true;
                }
                else
                {
                    dr["TaskDelete"] = false;
                }



                //documents
                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityDocumentNew))
                {
                    dr["DocumentsNew"] = true;
                }
                else
                {
                    dr["DocumentsNew"] = false;
                }

                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityDocumentDelete))
                {
                    dr["DocumentsDelete"] = true;
                }
                else
                {
                    dr["DocumentsDelete"] = false;
                }


                //Team members

                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityUserNew))
                {
                    dr["TeamMembersNew"] = true;
                }
                else
                {
                    dr["TeamMembersNew"] = false;
                }

                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityUserDelete))
                {
                    dr["TeamMembersDelete"] = true;
                }
                else
                {
                    dr["TeamMembersDelete"] = false;
                }

                //ResourcesNew
                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityResourcesNew))
                {
                    dr["ResourcesNew"] = true;
                }
                else
                {
                    dr["ResourcesNew"] = false;
                }

                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityResourcesEdit))
                { 
                    dr["ResourcesEdit"] = true;
                }
                else
                {
                    dr["ResourcesEdit"] = false;
                }

                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityResourcesDelete))
                {
                    dr["ResourcesDelete"] = true;
                }
                else
                {
                    dr["ResourcesDelete"] = false;
                }

                //Comments

                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityUpdateNew) ||
                    GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityNew) ||
                    GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityEdit)
                    )
                { 
                    dr["CommentsEdit"] = true;
                }
                else
                {
                    dr["CommentsEdit"] = false;
                }

                if (GuiHelpers.UserHasPermissions(listPermissions, PermissionConstants.ActivityEdit))
                { 
                    dr["CommentsDelete"] = true;
                }
                else
                {
                    dr["CommentsDelete"] = false;
                }



                // Exactly one row is added, so the client reads index 0 of the table.
                oTable.Rows.Add(dr);



                info.Passed = true;
                info.Message = JsonConvert.SerializeObject(dsResult);

            }
            else
            {
                info.Passed = false;
                info.Message = "Error";
            }
            return info;
        }
        #endregion

        #region Grid data for resource
        //Grid resources

        [WebMethod]
        public static List<ActivityProjectResourceNamedGrid> GetGridResourceData(long task, string language)
        {
            // Returns the active resources of an activity, with the language passed on to the
            // repository. A task id of 0 or below gives an empty list instead of an error. As a
            // page method, the list is serialised to JSON by ASP.NET.
            ActivityResourceRepository _repo = new ActivityResourceRepository();
            List<ActivityProjectResourceNamedGrid> resources = new List<ActivityProjectResourceNamedGrid>();

            //get Items

            if (task > 0)
            {
                resources = _repo.GetAllActiveResourcesForActivityById(task, language);
            }

            return resources;
        }

        [WebMethod]
        public static List<ActivityProjectResourceNamedGrid> GetGridResourceDataSelect(long task, string language)
        {
            // Same query and result as GetGridResourceData, exposed under a second name.
            ActivityResourceRepository _repo = new ActivityResourceRepository();
            List<ActivityProjectResourceNamedGrid> resources = new List<ActivityProjectResourceNamedGrid>();
            //get Items

            if (task > 0)
            {
                resources = _repo.GetAllActiveResourcesForActivityById(task, language);
            }

            return resources;
        }
        #endregion

        #region Grid activity users
        [WebMethod]
        public static List<User> GetGridUsersData(long task)
        {
            // Returns the members of an activity for the users grid. Each is copied into a new
            // User with only Id, Name, Email and AvatarFileName set, so the serialised reply
            // carries just those fields. Task ids of 0 or below give an empty list.
            ActivityRepository _repo = new ActivityRepository();
            ProjectRepository _project = new ProjectRepository();
            List<User> selitems = new List<User>();
            //get Items

            if (task > 0)
            {
                var usersAct = _repo.GetAllUsersByActivityId(task);
                foreach (var item in usersAct)
                {
                    User usr = new User();

                    usr.Id = item.User.Id;
                    usr.Name = item.User.Name;
                    usr.Email = item.User.Email;
                    // An avatar is used only if its name is set and the file exists under
                    // ~/Files/Avatars. In every other case the placeholder "no-avatar.png" is
                    // returned.
                    string avatarLong = string.IsNullOrEmpty(item.User.AvatarFileName) ? "no-avatar.png" : item.User.AvatarFileName;
                    if (File.Exists(System.Web.Hosting.HostingEnvironment.MapPath("~/Files/Avatars/" + avatarLong)) && !string.IsNullOrEmpty(item.User.AvatarFileName))
                    {
                        usr.AvatarFileName = item.User.AvatarFileName;
                    }
                    else
                    {
                        usr.AvatarFileName = "no-avatar.png";
                    }
                    selitems.Add(usr);

                }
            }



            return selitems;
        }
        #endregion

        #region Parent activity
        [WebMethod]
        public static GUI.Helpers.AjaxData GetParentActivitiesById(string taskId)
        {

            // Returns an activity as JSON in Message. The argument is the id of the activity to
            // fetch, for example a parent selected on the client. A non-numeric or non-positive id
            // gives Passed=false with Message "Error".
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _actrepo = new ActivityRepository();
            UserRepository _repoUser = new UserRepository();
            #region taskId
            long tId = 0;
            try
            {
                // Text that does not parse becomes 0, which takes the error branch below.
                tId = Convert.ToInt64(taskId);
            }
            catch (Exception)
            {
                tId = 0;
            }
            #endregion



            List<Activity> listPar = new List<Activity>();
            var parActivity = _actrepo.GetById(tId);
            // Only the listed scalar fields are copied onto a new Activity. Related objects of the
            // loaded entity are not set on the copy before it is serialised.
            Activity par = new Activity();
            if (tId > 0)
            {
                par.Id = parActivity.Id;
                par.Name = parActivity.Name;
                par.Description = parActivity.Description;
                par.StartDate = parActivity.StartDate;
                par.EndDate = parActivity.EndDate;
                par.Duration = parActivity.Duration;
                par.WorkingFund = parActivity.WorkingFund;
                par.Price = parActivity.Price;
                par.ParentId = parActivity.ParentId;
                par.PriorityId = parActivity.PriorityId;
                par.Progress = parActivity.Progress;
                par.EstimatedTimeHours = parActivity.EstimatedTimeHours;
                par.EstimatedTimeMinutes = parActivity.EstimatedTimeMinutes;
                par.Activated = parActivity.Activated;
                par.DateCreated = parActivity.DateCreated;
                par.CreatedBy = parActivity.CreatedBy;
                par.ProjectId = parActivity.ProjectId;
                par.DeactivationDate = parActivity.DeactivationDate;
                // DateUpdated is cut to whole seconds by formatting and parsing it back.
                par.DateUpdated = Convert.ToDateTime(parActivity.DateUpdated.ToString("yyyy-MM-dd HH:mm:ss"));
                par.UpdatedBy = parActivity.UpdatedBy;
                par.CurrencyId = parActivity.CurrencyId;
                par.OrdinalNumber = parActivity.OrdinalNumber;
                par.IsClosed = parActivity.IsClosed;
                par.IsMilestone = parActivity.IsMilestone;
                par.SolveDate = parActivity.SolveDate;

                info.Passed = true;
                info.Message = JsonConvert.SerializeObject(par);
            }
            else
            {
                info.Passed = false;
                info.Message = "Error";
            }
            return info;
        }
        #endregion


        #region Grid data for documents
        //Grid Documents

        [WebMethod]
        public static List<AktivnostDokument> GetGridDocumentData(long task)
        {
            // Builds document rows for an activity's grid, including the creator's user name and a
            // ready-made HTML link. Task ids of 0 or below give an empty list.
            ActivityRepository _repo = new ActivityRepository();
            UserRepository _repoU = new UserRepository();
            List<AktivnostDokument> taskDocuments = new List<AktivnostDokument>();


            //get Items


            if (task > 0)
            {

                // One grid row is built for each document record the repository returns for the
                // task.
                foreach (ActivityDocument doc in _repo.GetDocumentsById(task))
                {
                    AktivnostDokument docItem = new AktivnostDokument();

                    docItem.Id = doc.Id;

                    docItem.DocumentName = doc.DocumentName;
                    docItem.ActivityId = doc.ActivityId;

                    docItem.OriginId = doc.OriginId;

                    docItem.UploadType = doc.UploadType;

                    docItem.DateCreated = doc.DateCreated;
                    docItem.CreatedBy = doc.CreatedBy;

                    docItem.DeactivationDate = doc.DeactivationDate;

                    docItem.Description = doc.Description;

                    docItem.FileName = doc.FileName;

                    docItem.FilePath = doc.FilePath;

                    // The creator's login name is looked up per document, so each row costs one
                    // more user query.
                    docItem.userNameCreated = _repoU.GetById(doc.CreatedBy).UserName;

                    docItem.WebLink = "<a class='grid - document - link' href='" + getVirtualPathGantt() + "/Files/Documents/Activity/" + HttpUtility.HtmlAttributeEncode(doc.FileName) + "' target='_blank'>" + HttpUtility.HtmlEncode(doc.DocumentName) + "</a>";

                    taskDocuments.Add(docItem);
                }
            }

            return taskDocuments;
        }

        #endregion

        /// <summary>
        /// Row shape for the documents grid. It mirrors the document entity and adds
        /// userNameCreated and a pre-built HTML WebLink.
        /// </summary>
        public class AktivnostDokument
        {
            public long Id { get; set; }
            public string DocumentName { get; set; }
            public long ActivityId { get; set; }
            public long? OriginId { get; set; }
            public int? UploadType { get; set; }
            public DateTime DateCreated { get; set; }
            public long CreatedBy { get; set; }
            public DateTime? DeactivationDate { get; set; }
            public string Description { get; set; }
            public string FileName { get; set; }
            public string FilePath { get; set; }
            public string userNameCreated { get; set; }

            public string WebLink { get; set; }


        }





        ///  <summary>
        ///  GetCommentsData - funkcija za učitavanje komentara za izabranu aktivnost u Gantt-u
        ///  parametar1: activityId - ID izabrane aktivnosti
        ///  </summary>
        [WebMethod]
        public static GUI.Helpers.AjaxData GetCommentsData(string parametar)
        {
            // Builds two tables: "actComments", with the activity's updates (comments) including a
            // sanitised text, the author name and an avatar path, and "actCommentsDoc", with the
            // documents attached to those comments. An id that is not positive gives Passed=false
            // with Message "Error".
            DataSet dsResult = new DataSet();
            DataTable oTable = new DataTable();
            DataTable oTableDoc = new DataTable();

            // The first ';'-separated part is the activity id. The second part is read as the
            // language code.
            var parameterlist = parametar.Split(';');

            #region taskId
            long actId = 0;
            try
            {
                // Text that does not parse as a number becomes 0 and gets the error reply.
                actId = Convert.ToInt64(parameterlist[0]);
            }
            catch (Exception)
            { actId = 0; }
            #endregion

            #region languageCode
            try
            {
                var languageCode = parameterlist[1];
            }
            catch (Exception)
            {
            }
            #endregion


            dsResult.Tables.Add(oTable);
            dsResult.Tables.Add(oTableDoc);



            oTable.Columns.Add("Id");
            oTable.Columns.Add("ActivityUpdate");
            oTable.Columns.Add("ActivityId");

            oTable.Columns.Add("DateCreated");
            oTable.Columns.Add("CreatedBy");
            oTable.Columns.Add("DeactivationDate");
            oTable.Columns.Add("userNameCreated");
            oTable.Columns.Add("Avatar");


            oTableDoc.Columns.Add("Id");
            oTableDoc.Columns.Add("DocumentName");
            oTableDoc.Columns.Add("ActivityId");
            oTableDoc.Columns.Add("Description");
            oTableDoc.Columns.Add("FileName");
            oTableDoc.Columns.Add("FilePath");

            // The client reads the two tables by these names from the serialised DataSet.
            dsResult.Tables[0].TableName = "actComments";
            dsResult.Tables[1].TableName = "actCommentsDoc";


            AjaxData info = new AjaxData();
            ActivityRepository _repoA = new ActivityRepository();
            UserRepository _repoU = new UserRepository();

            StringBuilder sb = new StringBuilder();
            string avatar = "";
            if (actId > 0)
            {
                // One row is written per update the repository returns, followed by that update's
                // document notes.
                List<ActivityUpdate> upds = _repoA.GetUpdatesById(actId);
                foreach (ActivityUpdate upd in upds)
                {
                    #region updatu
                    DataRow dr = oTable.NewRow();
                    dr["Id"] = upd.Id;
                    // Comment text goes through NoteSanitizer before it is sent, because the
                    // client shows it as part of the page.
                    dr["ActivityUpdate"] = NoteSanitizer.Sanitize(upd.ActivityUpdate1);
                    dr["ActivityId"] = upd.ActivityId;
                    dr["DateCreated"] = upd.DateCreated;
                    dr["CreatedBy"] = upd.CreatedBy;

                    dr["DeactivationDate"] = upd.DeactivationDate;


                    // The avatar path is ".." followed by the configured AvatarPath and the file
                    // name, which makes it relative to the page's folder. Users without an avatar
                    // get the configured NoAvatarImagePath.
                    if (upd.User != null && !String.IsNullOrEmpty(upd.User.AvatarFileName))
                    {
                        avatar = ".." + ConfigurationReader.Get("AvatarPath") + upd.User.AvatarFileName;
                    }
                    else
                    {
                        avatar = ".." + ConfigurationReader.Get("NoAvatarImagePath");
                    }

                    dr["Avatar"] = avatar;
                    // A comment whose author record is missing gets a fixed fallback text as its
                    // author name.
                    dr["userNameCreated"] = upd.User != null ? upd.User.Name : "Nepoznato";
                    oTable.Rows.Add(dr);

                    // Document notes are looked up by the update's Id. SaveActivityComments stores
                    // the update Id in each note's ActivityId, so that column ties a document row
                    // to its comment row.
                    var updNodes = _repoA.GetActivityDocNoteById(upd.Id);

                    foreach (ActivityDocumentNote item in updNodes)
                    {
                        // Note files are linked under ../Files/Documents/Task/. All notes of all
                        // comments go into one flat table.
                        string path = "../Files/Documents/Task/" + item.FileName;
                        DataRow drDoc = oTableDoc.NewRow();
                        drDoc["Id"] = item.Id;
                        drDoc["DocumentName"] = item.DocumentName;
                        drDoc["ActivityId"] = item.ActivityId;
                        drDoc["Description"] = item.Description;
                        drDoc["FileName"] = item.FileName;
                        drDoc["FilePath"] = path;
                        oTableDoc.Rows.Add(drDoc);

                    }
                    #endregion
                }

                info.Passed = true;
                info.Message = JsonConvert.SerializeObject(dsResult);

            }
            else
            {
                info.Passed = false;
                info.Message = "Error";
            }
            return info;
        }



        [WebMethod]
        public static GUI.Helpers.AjaxData DeleteCommentsFromActivity(string parameter)
        {
            // Deletes one comment. Despite its name, actId holds the id of an activity update,
            // which is taken from the first ';'-separated part. The update and its attached
            // document notes are deactivated, not removed.
            AjaxData info = new AjaxData();
            ActivityRepository _repoA = new ActivityRepository();
            long actId = 0;

            string[] parameters = parameter.Split(new char[] { ';' });
            #region taskId

            if (parameters[0] != null || parameters[0] != "")
            {
                try
                {
                    // A non-numeric id becomes 0, which returns the fixed "identifier not passed"
                    // text.
                    actId = Convert.ToInt64(parameters[0]);
                }
                catch (Exception)
                {
                    actId = 0;
                }
            }
            #endregion


            long docId = actId;

            if (docId == 0)
            {
                info.Passed = false;
                info.Message = "Jedinstveni identifikator nije prosledjen.";
            }
            else
            {
                // The notes and the update are looked up before the try block, so a failing lookup
                // is not caught here.
                var docNodeLists = _repoA.GetActivityDocNoteById(docId);
                var docupdate = _repoA.GetActivityUpdatesById(docId);
                try
                {
                    // The update is deactivated first, then each of its notes. No transaction
                    // surrounds these steps, so any deactivation done before an exception stays
                    // done.
                    if (docupdate != null)
                    {
                        _repoA.DeactivateUpdate(docupdate.Id);
                    }
                    foreach (var docNode in docNodeLists)
                    {
                        _repoA.DeactivateDocNode(docNode.Id);
                    }
                    info.Passed = true;
                    // Success and failure replies use the shared save-result resource texts.
                    info.Message = ProjectManagementUI.Common_SaveSuccess;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                    info.Passed = false;
                    info.Message = ProjectManagementUI.Common_SaveError;
                }
            }

            return info;
        }



        [WebMethod]
        public static GUI.Helpers.AjaxData DeleteDocumentsFromActivity(string parameter)
        {
            // Deactivates one activity document. Its id is the first ';'-separated part of the
            // parameter.
            AjaxData info = new AjaxData();
            ActivityRepository _repoA = new ActivityRepository();
            long actId = 0;

            string[] parameters = parameter.Split(new char[] { ';' });
            #region taskId

            if (parameters[0] != null || parameters[0] != "")
            {
                try
                {
                    // A non-numeric id becomes 0 and gets the "identifier not passed" reply.
                    actId = Convert.ToInt64(parameters[0]);
                }
                catch (Exception)
                {
                    actId = 0;
                }
            }
            #endregion


            long docId = actId;

            if (docId == 0)
            {
                info.Passed = false;
                info.Message = "Jedinstveni identifikator nije prosledjen.";
            }
            else
            {
                try
                {
                    // Any exception from the repository is logged and reported as a save error.
                    _repoA.DeactivateDocument(docId);

                    info.Passed = true;
                    info.Message = ProjectManagementUI.Common_SaveSuccess;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                    info.Passed = false;
                    info.Message = ProjectManagementUI.Common_SaveError;
                }
            }

            return info;
        }

        [WebMethod]
        public static GUI.Helpers.AjaxData GetActivitiesDataById(long taskId)
        {

            // Like GetActivitiesForUpdateById, but adds a project row before the activity row. The
            // project row has the project's numeric Id, its start date, average progress and type
            // "project". A non-positive id gives Passed=false with the localised Common_Error text
            // instead of "Error".
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _actrepo = new ActivityRepository();
            ProjectRepository _repo = new ProjectRepository();

            DataSet dsResult = new DataSet();
            DataTable oTable = new DataTable();
            DataTable oTableLinks = new DataTable();

            dsResult.Tables.Add(oTable);
            dsResult.Tables.Add(oTableLinks);

            oTable.Columns.Add("id");
            oTable.Columns.Add("text");
            oTable.Columns.Add("start_date");
            oTable.Columns.Add("duration");
            oTable.Columns.Add("parent");
            oTable.Columns.Add("progress");
            oTable.Columns.Add("priority");
            oTable.Columns.Add("assigned");
            oTable.Columns.Add("isfinished");
            oTable.Columns.Add("type");


            oTableLinks.Columns.Add("id");
            oTableLinks.Columns.Add("source");
            oTableLinks.Columns.Add("target");
            oTableLinks.Columns.Add("type");


            dsResult.Tables[0].TableName = "data";
            dsResult.Tables[1].TableName = "links";


            long tId = 0;
            try
            {
                // The argument is already a long, so the conversion cannot fail. A value of 0 or
                // below still selects the error reply.
                tId = Convert.ToInt64(taskId);
            }
            catch (Exception)
            {
                tId = 0;
            }

            if (tId > 0)
            {
                // The activity is loaded first, because its ProjectId decides which project row is
                // built.
                var activity = _actrepo.GetById(tId);


                StringBuilder sb = new StringBuilder();
                //activities related to the project

                var project = _repo.GetById(activity.ProjectId);
                String StartDate = "";
                // Project dates are nullable. A project without a start sends an empty start_date,
                // and this row gets no duration value.
                if ((project.StartDate) != null)
                {
                    StartDate = project.StartDate.Value.Year.ToString() + "-" + project.StartDate.Value.Month.ToString().PadLeft(2, '0') + "-" + project.StartDate.Value.Day.ToString().PadLeft(2, '0');
                }
                // GetProjectProgress returns the project's progress on a 0 to 100 scale. It is
                // divided by 100 for the chart, and any comma in the text is replaced with a dot.
                var progress = BusinessLogicHelper.GetProjectProgress(project.Id, _actrepo);//racunanje prosecnog progresa
                var progressFinal = (progress / 100).ToString().Replace(",", ".");
                // Decimal fraction of the project progress. It equals 1 only at 100 percent, which
                // is the only case where isfinished is "Yes".
                var progressPercent = (Convert.ToDecimal(progress, CultureInfo.InvariantCulture) != 0 ? (Convert.ToDecimal(progress, CultureInfo.InvariantCulture) / Convert.ToDecimal(100, CultureInfo.InvariantCulture)) : 0);


                DataRow dr = oTable.NewRow();

                dr["id"] = project.Id;
                dr["text"] = project.Name.ToString();

                dr["start_date"] = StartDate;

                dr["progress"] = progressFinal;
                dr["priority"] = "";
                dr["assigned"] = "";
                if (progressPercent == 1)
                {
                    dr["isfinished"] = "Yes";
                }
                else
                {
                    dr["isfinished"] = "No";
                }
                dr["type"] = "project";

                oTable.Rows.Add(dr);


                //activities//
                if (activity != null)
                {
                    // The activity row is built exactly as in GetActivitiesForUpdateById: a 0 to 1
                    // fraction with a dot, a "yyyy-MM-dd HH:mm" start, a whole-day duration of at
                    // least 1, and the project Id as parent for top-level activities.
                    var fraction = (Convert.ToDecimal(activity.Progress, CultureInfo.InvariantCulture) != 0 ? (Convert.ToDecimal(activity.Progress, CultureInfo.InvariantCulture) / Convert.ToDecimal(100, CultureInfo.InvariantCulture)) : 0);
                    var progressAct = fraction.ToString().Replace(",", ".");
                    string newstartdate = string.Empty;
                    newstartdate = activity.StartDate.Year.ToString() + "-" + activity.StartDate.Month.ToString().PadLeft(2, '0') + "-" + activity.StartDate.Day.ToString().PadLeft(2, '0') + " " + activity.StartDate.Hour.ToString().PadLeft(2, '0') + ":" + activity.StartDate.Minute.ToString().PadLeft(2, '0');

                    string duration = string.Empty;
                    if ((activity.EndDate - activity.StartDate).Days > 0)
                    {
                        duration = (activity.EndDate - activity.StartDate).Days.ToString();
                    }
                    else
                    {
                        duration = "1";
                    }

                    DataRow drAct = oTable.NewRow();

                    drAct["id"] = activity.Id;
                    drAct["text"] = activity.Name.ToString();

                    drAct["start_date"] = newstartdate;
                    drAct["duration"] = duration;


                    if (activity.ParentId != null)
                    {
                        drAct["parent"] = activity.ParentId;
                    }
                    else
                    {
                        drAct["parent"] = project.Id;
                    }


                    drAct["progress"] = progressAct;

                    if (activity.PriorityId != null)
                    {
                        switch (activity.PriorityId)
                        {
                            case 1:
                                drAct["priority"] = visokprioritet;
                                break;
                            case 2:
                                drAct["priority"] = nizakprioritet;
                                break;
                            case 3:
                                drAct["priority"] = srednjiprioritet;
                                break;
                        }

                    }
                    // Assigned names are joined with "#", or the unassigned label is used when
                    // there are none.
                    List<ActivityUser> users = _actrepo.GetAllUsersByActivityId(activity.Id);

                    string add = string.Empty;
                    int count = 0;
                    if (users == null || users.Count == 0)
                    {
                        add = nerasporedjen;
                    }
                    else
                    {
                        foreach (ActivityUser activityUser in users)
                        {
                            count++;
                            if (count == users.Count)
                            {
                                add += activityUser.User.Name;
                            }
                            else
                            {
                                add += activityUser.User.Name + "#";
                            }
                        }
                    }

                    drAct["assigned"] = add;

                    if (fraction == 1)
                    {
                        drAct["isfinished"] = "Yes";
                    }
                    else
                    {
                        drAct["isfinished"] = "No";
                    }

                    if (activity.IsMilestone)
                    {
                        drAct["type"] = "milestone";
                    }
                    else
                    {
                        drAct["type"] = "task";
                    }


                    oTable.Rows.Add(drAct);

                    //Adding preprocesses to datatable
                    List<ActivityPreprocess> preprocess = _actrepo.GetPreprocessesByActivityId(activity.Id);

                    // Links are the preprocesses of this one activity, with source, target and
                    // type columns.
                    for (int i = 0; i < preprocess.Count; i++)
                    {
                        DataRow drPreprocesss = oTableLinks.NewRow();

                        drPreprocesss["id"] = preprocess[i].Id;
                        drPreprocesss["source"] = preprocess[i].ActivityId;
                        drPreprocesss["target"] = preprocess[i].ReferingActivityId;
                        drPreprocesss["type"] = preprocess[i].PreprocessType;

                        oTableLinks.Rows.Add(drPreprocesss);
                    }


                }



                info.Passed = true;
                info.Message = JsonConvert.SerializeObject(dsResult);

            }
            else
            {
                info.Passed = false;
                info.Message = ProjectManagementUI.Common_Error;
            }
            return info;
        }


        [WebMethod]
        public static GUI.Helpers.AjaxData GetSubActivitiesData(long taskId)
        {
            
            // Returns the direct child activities of an activity as rows in a "childAct" table
            // with id, ordinal number, name and parent. An activity with no children gets
            // Passed=false and "Error", the same reply as a failed lookup.
            DataSet dsResult = new DataSet();
            DataTable oTable = new DataTable();

            dsResult.Tables.Add(oTable);
            dsResult.Tables[0].TableName = "childAct";

            oTable.Columns.Add("Id");
            oTable.Columns.Add("OrdinalNumber");
            oTable.Columns.Add("Name");
            oTable.Columns.Add("Parent");
            AjaxData info = new AjaxData();
            ActivityRepository _repoNew = new ActivityRepository();
            // GetChildActivities returns the activities whose parent is taskId. The client uses
            // the list to show and order sub-activities.
            var childAct = _repoNew.GetChildActivities(taskId);
            
            // A null list and an empty list are treated the same.
            if (childAct != null && childAct.Count> 0)
            {
                foreach (var item in childAct)
                {
                    DataRow dr = oTable.NewRow();
                    dr["Id"] = item.Id;
                    dr["OrdinalNumber"] = item.OrdinalNumber;
                    dr["Name"] = item.Name;
                    dr["Parent"] = item.ParentActivity;
                    oTable.Rows.Add(dr);
                }

                info.Passed = true;
                info.Message = JsonConvert.SerializeObject(dsResult);

            }
            else
            {
                info.Passed = false;
                info.Message = "Error";
            }
            return info;
        }

        #region SaveReorderingModal

        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData SaveReorderingModal(string parametar, string user)
        {
            // Sets new ordinal numbers for a list of activities. parametar is a series of
            // "activityId-index" pairs, each followed by ';'. The index is zero-based and is
            // stored plus one.
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repo = new ActivityRepository();
            UserRepository _repoUser = new UserRepository();
            bool countBool = true;
            // The acting user comes from the session. The user argument is not consulted.
            var korisnik = _repoUser.GetById(GetSessionUser().Id);
            var parametri = parametar.Split(';');

            // The loop stops one short of the last piece, which is the empty text after the final
            // ';'. For "12-0;15-1;", activity 12 gets ordinal 1 and activity 15 gets ordinal 2.
            for (int i = 0; i < parametri.Length - 1; i++)
            {

                var korak = parametri[i].Split('-');
                Activity act = new Activity();
                // Int64.Parse and Int32.Parse throw on malformed pairs. No try block surrounds
                // them, so the exception reaches the caller.
                act = _repo.GetById(Int64.Parse(korak[0]));
                if (act != null)
                {
                    act.OrdinalNumber = Int32.Parse(korak[1]) + 1;
                    var repoKorisnik = new GenericRepository<Activity>(korisnik);

                    // countBool becomes false if any single save returns false. Activities saved
                    // before and after that one keep their new numbers.
                    if (!repoKorisnik.Save((Activity)act))
                    {
                        countBool = false;
                    }

                }
            }


            // The reply text tells the client whether every save went through.
            if (countBool)
            {
                info.Passed = true;
                info.Message = ProjectManagementUI.Common_SaveSuccess;
            }
            else
            {
                info.Passed = true;
                info.Message = ProjectManagementUI.Common_Error;
            }




            return info;
        }
        #endregion


        #region SaveActivityModal
        /// <summary>
        /// Creates a new activity or edits an existing one from the activity dialog. The DTO's
        /// actId decides which: an id that does not load an activity creates a new one. Dates,
        /// milestone, progress, closing, parent, priority, estimated hours and ordinal number are
        /// normalised, and the record is saved in a transaction together with in-app messages. Mail
        /// to chosen users is sent inside the same scope. The reply is "SaveSuccess|&lt;activity
        /// id&gt;" or Common_Error.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData SaveActivityModal(ActivityDto activity)
        {
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repo = new ActivityRepository();
            UserRepository _repoUser = new UserRepository();
            ProjectRepository _project = new ProjectRepository();
            MailSettingsRepository _mail = new MailSettingsRepository();
            // korUpdate, isClosedMessageCheck, justClosed, milestoneBool and informationChanged
            // are only passed to MessageHelper, which uses them to pick the wording of the
            // notification body.
            bool korUpdate = false;
            bool isClosedMessageCheck = false;
            bool justClosed = false;
            bool informationChanged = false;
            bool milestoneBool = false;
            info.Message = "";


            Activity activ = new Activity();
            Project proj = new Project();
            long proId = 0;
            long tId = 0;
            long userId = 0;
            if (activity.projectId.ToString() != "")
            {
                try
                {
                    // A project id that cannot be converted becomes 0. GetById(0) is then expected
                    // to find no project, which adds the "project must be selected" text to
                    // Message.
                    proId = Convert.ToInt64(activity.projectId);
                }
                catch { proId = 0; }
            }
            proj = _project.GetById(proId);

            if (activity.actId.ToString() != "")
            {
                try
                {
                    // An activity id that cannot be converted becomes 0. The GetById lookup below
                    // then decides whether a new activity is created.
                    tId = Convert.ToInt64(activity.actId);
                }
                catch { tId = 0; }
            }
            if (activity.hdField != null || activity.hdField != "")
            {
                try
                {
                    // hdField carries a boolean telling whether this is an edit from the dialog.
                    // Text that cannot be converted counts as false.
                    korUpdate = Convert.ToBoolean(activity.hdField);
                }
                catch { korUpdate = false; }


                if (activity.user.ToString() != "")
                {
                    try
                    {
                        userId = Convert.ToInt64(activity.user);
                    }
                    catch { userId = 0; }
                }
            }
            // The acting user always comes from the session, whatever user value the DTO carried.
            // Message recipients exclude this user.
            userId = GetSessionUser().Id;
            var user = _repoUser.GetById(userId);

            DateTime? startDate;
            DateTime? endDate;
            DateTime? solveDate;
            // Dates must be exactly "yyyy-MM-dd" and are parsed with the invariant culture. Any
            // other text, or an empty value, gives null, and defaults are applied further down.
            if (activity.startDate != null && activity.startDate.ToString() != "")
            {
                try
                {
                    startDate = System.DateTime.ParseExact(activity.startDate.ToString(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch { startDate = null; }
            }
            else { startDate = null; }
            if (activity.endDate != null && activity.endDate.ToString() != "")
            {
                try
                {
                    endDate = System.DateTime.ParseExact(activity.endDate.ToString(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch { endDate = null; }
            }
            else { endDate = null; }

            // cString carries the solve date in the same yyyy-MM-dd form. It is null when missing
            // or malformed.
            if ((activity.cString != null && activity.cString != ""))
            {
                try
                {
                    solveDate = System.DateTime.ParseExact(activity.cString, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch { solveDate = null; }
            }
            else { solveDate = null; }

            // A null result means a new activity is created below. Otherwise the loaded entity is
            // edited in place.
            activ = _repo.GetById(tId);

            if ((proj != null) && (proj.Id > 0))
            {
                // An activity that starts before its project adds a warning to Message. The
                // warning does not stop the save. When the save succeeds, the reply is replaced by
                // the success text anyway.
                if (proj.StartDate > startDate)
                {
                    if (proj.StartDate != null)
                    {
                        info.Message += ";" + ProjectManagementUI.Error_ActivityStartDateLesserThanProjects + proj.StartDate.Value.ToShortDateString();
                    }
                    else
                    {
                        info.Message += ";" + ProjectManagementUI.Error_ProjectStartDateMissing;
                    }
                }

            }
            else
            {
                info.Message += ";" + ProjectManagementUI.Error_ProjectMustBeSelected;
            }

            // For a new activity, isClosedMessageCheck is set so the message body uses the
            // "created" wording.
            if (activ == null)
            {
                activ = new Activity();
                activ.DateUpdated = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                activ.UpdatedBy = user.Id;
                isClosedMessageCheck = true;
                informationChanged = false;
            }
            else
            {
                // Editing an existing activity needs the user to be on that activity or to hold
                // the edit permission. Otherwise the method returns before any field is changed.
                if (!BusinessLogicHelper.IsUserOnActivityOrHaveAPermission(activ, user))
                {
                    info.Message += ";" + ProjectManagementUI.Error_PermissionForActivityEdit;
                    info.Passed = false;
                    return info;
                }
                isClosedMessageCheck = false;
            }
            activ.DateUpdated = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            activ.UpdatedBy = user.Id;
            activ.Name = activity.name;
            activ.ProjectId = proj.Id;
            activ.Description = activity.description;
            // A missing start date defaults to now, and a missing end date defaults to 30 days
            // from now.
            activ.StartDate = startDate ?? System.DateTime.Now;
            activ.EndDate = endDate ?? System.DateTime.Now.AddDays(30);
            activ.SolveDate = solveDate;
            // Price and working fund go through Convert.ToDecimal, which follows the server
            // culture when the DTO values are text.
            activ.Price = Convert.ToDecimal(activity.price);


            // The currency must be numeric text. long.Parse throws on anything else, and that is
            // not caught inside this method.
            activ.CurrencyId = long.Parse(activity.currency);
            activ.WorkingFund = Convert.ToDecimal(activity.workingHours);


            #region Milestone
            if (Convert.ToBoolean(activity.isMilestone))
            {
                activ.IsMilestone = true;
                milestoneBool = true;
            }
            else
            {
                activ.IsMilestone = false;
                milestoneBool = false;
            }
            #endregion

            #region Milestone
            // A milestone gets its start moved onto its end date, which makes it a zero-length
            // item. For example, an end on day 10 gives a start on day 10, whatever start was
            // entered.
            if (milestoneBool)
            {
                startDate = activ.EndDate;
                activ.StartDate = startDate ?? activ.EndDate;
            }
            #endregion

            #region Progress
            if (activity.progress.ToString() != "")
            {
                if (activity.progress.ToString().Contains("."))
                {
                    activity.progress.ToString().Replace(".", ",");
                }
                else
                {
                    activity.progress.ToString().Replace(",", ".");
                }
                // Progress is stored as a whole-number percent. An empty progress value stores
                // null instead.
                activ.Progress = Convert.ToInt32(activity.progress);
            }
            else
            {
                activ.Progress = null;
            }
            #endregion



            #region closed
            if (Convert.ToBoolean(activity.closed))
            {
                activ.IsClosed = true;
            }
            else
            {
                activ.IsClosed = false;
            }
            #endregion

            #region SolveDateCheck
            // Closing and solving are kept in step. A closed activity gets the given solve date,
            // or now if none was given. An open activity that has a solve date is switched to
            // closed. An open activity without a solve date has its solve date cleared.
            if (activ.IsClosed == true)
            {
                activ.SolveDate = solveDate ?? System.DateTime.Now;
            }
            else
            {
                if (solveDate != null)
                {
                    activ.SolveDate = solveDate ?? System.DateTime.Now;
                    activ.IsClosed = true;
                }
                else
                {
                    activ.SolveDate = null;
                }

            }
            #endregion

            #region resolvedIfClosed
            // After the previous block, "solved" and "closed" always agree, so justClosed is true
            // exactly when the activity ends up closed.
            if (activ.SolveDate != null && activ.IsClosed == true)
            {
                justClosed = true;
            }
            else
            {
                justClosed = false;
            }
            #endregion

            #region MethodForJustClosed
            // For dialog edits, informationChanged is true when the activity stays open with no
            // solve date. The message then uses the "information changed" wording instead of the
            // "closed" wording.
            if (korUpdate)
            {
                if (Convert.ToBoolean(activity.closed) == false && (solveDate == null))
                {
                    informationChanged = true;
                }
                else
                {
                    informationChanged = false;
                }
            }
            #endregion

            #region Parent Activity and Priority
            // The parent id comes from autoValue. Null, "", "0" and anything equal to 0 make the
            // activity top-level. Non-numeric text throws in Convert.ToInt32.
            if (((activity.autoValue != null && activity.autoValue != "") && (activity.autoValue != "0")) && (Convert.ToInt32(activity.autoValue) != 0))
            {
                activ.ParentId = long.Parse(activity.autoValue);
            }
            else
            {
                activ.ParentId = null;
            }

            // An empty priority stores null. Any other text must be a number, or long.Parse
            // throws.
            if (!string.IsNullOrEmpty(activity.priority.ToString()))
            {
                activ.PriorityId = long.Parse(activity.priority.ToString());
            }
            else
            {
                activ.PriorityId = null;
            }
            #endregion


            #region Closing

            // A closed activity always ends at 100 percent progress, whatever progress was sent.
            if (activ.IsClosed == true)
            {
                activ.Progress = 100;
            }

            #endregion

            #region Hours For Estimated Time
            // Estimated hours are optional. An empty value stores null.
            if (activity.estimatedHours.ToString() != "")
            {
                activ.EstimatedTimeHours = Convert.ToInt32(activity.estimatedHours);
            }
            else
            {
                activ.EstimatedTimeHours = null;
            }
            #endregion
            #region OrdinalNumber
            long num;
            // Only new activities get an ordinal number. A top-level one goes after the others at
            // its level: with 4 top-level activities it gets 5. A new child takes
            // GetNextOrdinalNumber of its parent. Existing activities keep the number they have.
            if (activ.Id == 0 && activ.ParentId == null)
            {
                num = _repo.GetNumberOfActivitiesOfTheSameLevel(activ.ProjectId, true);
                activ.OrdinalNumber = Convert.ToInt32(num + 1);
            }
            else if (activ.Id == 0)
            {
                activ.OrdinalNumber = _repo.GetNextOrdinalNumber(activ.ParentId ?? 0);
            }
            #endregion
            bool success = false;


            // Saving the activity and writing the notification records share one transaction, so a
            // failure in any of them rolls back all of them.
            using (TransactionScope scope = new TransactionScope())
            {

                try
                {
                    #region editingProject
                    // A new activity is inserted through GenericRepository with the acting user.
                    // An edited activity was loaded through _repo, so _repo.Save() writes the
                    // changed fields.
                    if (tId == 0)
                    {
                        success = new GenericRepository<Activity>(user).Save(activ);
                    }
                    else
                    {
                        _repo.Save();
                        success = true;

                    }
                    #endregion

                    #region Sending Messages to other users
                    // Edits get a message that links to the activity page with "&Notified=true".
                    // New activities get a message without a URL, in the else branch.
                    if (tId > 0)
                    {
                        var projectUsers = _repoUser.GetAllActiveByProjectId(activ.ProjectId);
                        var mess = new Message()
                        {
                            ProjectId = activ.ProjectId,
                            Url = URL.GetVirtualPathFull() + "/Pages/Activity.aspx?aid=" + activ.Id.ToString() + "&Notified=true",
                            Type = (int)MessageTypes.Normal,
                            Title = proj.Name + " - " + activ.Name,
                            Comment = activity.notificationDto.message.ToString(),
                            MessagePriority = (int)MessagePriority.Normal
                        };
                        // The body is chosen by MessageHelper from the acting user's name, the
                        // link, the activity name, the user's note and the five wording flags.
                        mess.Body = MessageHelper.GetActivityDetailedBody(user.Name, mess.Url, activ.Name, activity.notificationDto.message.ToString(), justClosed, isClosedMessageCheck, milestoneBool, informationChanged);

                        var messRepoGeneric = new GenericRepository<Message>(user);
                        // The message is saved first so that mess.Id exists when the recipient
                        // rows below refer to it.
                        messRepoGeneric.Save((Message)mess);


                        // Every active project member except the acting user gets an unread
                        // MessageUser row pointing to the message.
                        foreach (User usr in projectUsers)
                        {
                            if (usr.Id != userId)
                            {
                                var messUsrRepoGeneric = new GenericRepository<MessageUser>(user);
                                var msUr = new MessageUser()
                                {
                                    IsRead = false,
                                    MessageId = mess.Id,
                                    UserId = usr.Id
                                };
                                messUsrRepoGeneric.Save(msUr);
                            }
                        }

                        // usersDto lists the ids of the users the editor chose to e-mail. Empty
                        // entries are skipped, and the rest must parse as int.
                        string[] arr = activity.notificationDto.usersDto.Select(u => u.ToString()).ToArray();

                        if (arr != null && arr.Length > 0)
                        {
                            // mess1 is never saved. It only builds the mail subject and body,
                            // using the mail wording from GetActivityDetailedBodyMessage.
                            var mess1 = new Message()
                            {
                                ProjectId = activ.ProjectId,
                                Type = (int)MessageTypes.Normal,
                                Title = proj.Name + " - " + activ.Name,
                                Comment = activity.notificationDto.message.ToString(),
                                MessagePriority = (int)MessagePriority.Normal,
                                Body = MessageHelper.GetActivityDetailedBodyMessage(user.Name, mess.Url, activ.Name, activity.notificationDto.message.ToString(), justClosed, isClosedMessageCheck, milestoneBool, informationChanged),

                            };

                            string mailBody = mess1.Body;
                            string mailSubject = mess1.Title;

                            List<string> recepients = new List<string>();
                            string mails = "";

                            for (int z = 0; z < arr.Length; z++)
                            {
                                if (!string.IsNullOrEmpty(arr[z]))
                                {
                                    int numberConvert = int.Parse(arr[z]);

                                    var usr = _repoUser.GetById(numberConvert);


                                    if (usr != null)
                                    {
                                        recepients.Add(usr.Email);
                                        // Addresses are collected twice: as a list for SMTP, and
                                        // as one comma-joined string with the trailing comma
                                        // trimmed for the mail web service. Two recipients give
                                        // "first,second".
                                        mails += usr.Email + ",";
                                    }
                                }
                            }
                            //Sending mail
                            try
                            {
                                // Mail errors are logged and swallowed, so a mail failure does not
                                // undo the saved activity or messages.
                                if (recepients.Count > 0)
                                {
                                    var mailsettings = _mail.GetActive();
                                    MailSettingsclass us = new MailSettingsclass()
                                    {
                                        Host = mailsettings.mailServer,
                                        Port = Convert.ToInt32(mailsettings.mailPort),
                                        DisplayName = mailsettings.DisplayName,
                                        Mail = mailsettings.mailFrom,
                                        Username = mailsettings.mailUsername,
                                        Password = mailsettings.mailPassword,
                                        SSL = mailsettings.protocol
                                    };
                                    MailRequest mailRequest = new MailRequest()
                                    {
                                        ToEmail = mails.TrimEnd(','),
                                        Subject = mailSubject,
                                        Body = mailBody,
                                    };
                                    // Mail is sent only when the active settings are marked
                                    // validated. useWebService chooses between MailService and
                                    // EMail.Send with the SMTP settings.
                                    if (mailsettings.IsMailValidated)
                                    {
                                        if (mailsettings.useWebService)
                                        {
                                            MailService.SendEmail(mailRequest, us);
                                        }
                                        else
                                        {
                                            EMail.Send(recepients, mailSubject, mailBody, us);
                                        }
                                    }

                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.LogException(ex);
                            }
                        }
                    }
                    else
                    {
                        // For a new activity, project members get the in-app message only. No
                        // e-mail is sent in this branch.
                        var projectUsers = _repoUser.GetAllActiveByProjectId(activ.ProjectId);

                        var mess = new Message()
                        {
                            ProjectId = activ.ProjectId,
                            Type = (int)MessageTypes.Normal,
                            Title = proj.Name + " - " + activ.Name,
                            Comment = activity.notificationDto.message.ToString(),
                            MessagePriority = (int)MessagePriority.Normal
                        };

                        // mess.Url was never set on this message, so the body is built without a
                        // link.
                        mess.Body = MessageHelper.GetActivityDetailedBody(user.Name, mess.Url, activ.Name, activity.notificationDto.message.ToString(), justClosed, isClosedMessageCheck, milestoneBool, informationChanged);

                        var messRepoGeneric = new GenericRepository<Message>(user);
                        messRepoGeneric.Save((Message)mess);

                        foreach (User usr in projectUsers)
                        {
                            if (usr.Id != userId)
                            {
                                var messUsrRepoGeneric = new GenericRepository<MessageUser>(user);

                                var msUr = new MessageUser()
                                {
                                    IsRead = false,
                                    MessageId = mess.Id,
                                    UserId = usr.Id
                                };
                                messUsrRepoGeneric.Save(msUr);
                            }
                        }
                    }
                    #endregion
                    // Commits the activity and all message rows together.
                    scope.Complete();

                }
                catch (Exception exc)
                {
                    // Disposing the scope without Complete rolls the transaction back. Message
                    // then carries the exception text.
                    scope.Dispose();

                    Logger.LogException(exc);

                    info.Message = exc.ToString();
                }
            }
            // Whenever the save reported success, the reply is "SaveSuccess|<id>", whether or not
            // warnings were collected. The client can split on "|" to get the new or edited id.
            // For example, "…|57" for activity 57.
            if (info.Message == "" && success)
            {
                info.Passed = true;

                info.Message = ProjectManagementUI.Common_SaveSuccess + "|" + activ.Id;
            }
            else if (info.Message != "" && success)
            {
                info.Passed = true;

                info.Message = ProjectManagementUI.Common_SaveSuccess + "|" + activ.Id;
            }
            else
            {
                // Any case where success stayed false gives the generic error text.
                info.Passed = false;
                info.Message = ProjectManagementUI.Common_Error;
            }


            return info;
        }
        #endregion

        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData AddUserActivityModal(string useri)
        {
            // Adds users to an activity. useri is "<dash-separated user ids>;<user>;<activity
            // id>". Users already on the activity are skipped. Each newly added user gets an
            // in-app message and an e-mail. Passed becomes true only if at least one user was
            // actually added.
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repo = new ActivityRepository();
            UserRepository _repoUser = new UserRepository();
            MailSettingsRepository _mail = new MailSettingsRepository();
            Activity activ = new Activity();
            ProjectRepository _project = new ProjectRepository();
            long korisnik = 0;

            info.Message = "";

            string[] parameters = useri.Split(new char[] { ';' });

            // Splitting "5-8-" on '-' gives "5", "8" and "". Empty pieces are skipped in the loop
            // below.
            string[] userParam = parameters[0].Split(new char[] { '-' });
            if ((parameters[0] != null) || (userParam.Length == 0))
            {
                info.Message = "Nemate usera za dodavanje!";
            }

            if (parameters[1] != null && parameters[1] != "")
            {
                try
                {
                    korisnik = Convert.ToInt64(parameters[1]);
                }
                catch (Exception)
                {
                    korisnik = 0;
                }
            }

            // The acting user is taken from the session. The second part of the argument is
            // replaced by it.
            korisnik = GetSessionUser().Id;
            var user = _repoUser.GetById(korisnik);

            // Both variables load the same activity. Its name goes into the messages, and its
            // ActivityUsers are used for the duplicate check.
            activ = _repo.GetById(Int64.Parse(parameters[2]));
            var taskk = _repo.GetById(Int64.Parse(parameters[2]));
            var saveSuccess = false;
            try
            {
                foreach (var par in userParam)
                {
                    bool saveBool = false;
                    if (!string.IsNullOrEmpty(par))
                    {

                        // A user counts as already assigned when their id text equals an existing
                        // ActivityUser's UserId.
                        foreach (var item in taskk.ActivityUsers)
                        {
                            if (par == item.UserId.ToString())
                            {
                                saveBool = true;
                            }
                        }

                        if (!saveBool)
                        {
                            ActivityUser usrAct = new ActivityUser();
                            usrAct.UserId = Int64.Parse(par);
                            usrAct.ActivityId = taskk.Id;

                            var repoKorisnik = new GenericRepository<ActivityUser>(user);
                            // Each new assignment is saved on its own, without a surrounding
                            // transaction. Assignments saved before an exception stay in place.
                            repoKorisnik.Save(usrAct);
                            var korisnikAdded = _repoUser.GetById(usrAct.UserId);

                            //Sending notification


                            var mess = new Message()
                            {
                                ProjectId = taskk.ProjectId,
                                Url = URL.GetVirtualPathFull() + "/Pages/Activity.aspx?aid=" + taskk.Id.ToString() + "&Notified=true",
                                Type = (int)MessageTypes.Normal,
                                Title = taskk.Name,
                                MessagePriority = (int)MessagePriority.Normal,
                            };
                            // The in-app message uses the notification wording and links to the
                            // activity page with "&Notified=true".
                            mess.Body = MessageHelper.GetNotificationBody(user.Name, ProjectManagementUI.Activity_AddedYouOnActivity, mess.Url, activ.Name, "");


                            var messRepoGeneric = new GenericRepository<Message>(user);
                            messRepoGeneric.Save(mess);

                            if (korisnikAdded != user)
                            {
                                var messUsrRepoGeneric = new GenericRepository<MessageUser>(user);
                                var msUr = new MessageUser()
                                {
                                    IsRead = false,
                                    MessageId = mess.Id,
                                    UserId = usrAct.UserId
                                };
                                messUsrRepoGeneric.Save(msUr);
                            }

                            //Mail
                            var messMail = new Message()
                            {
                                ProjectId = taskk.ProjectId,
                                Url = URL.GetVirtualPathFull() + "/Pages/Activity.aspx?aid=" + taskk.Id.ToString(),
                                Type = (int)MessageTypes.Normal,
                                Title = taskk.Name,
                                MessagePriority = (int)MessagePriority.Normal,
                            };
                            // The mail uses the separate message wording and a link without the
                            // Notified flag.
                            messMail.Body = MessageHelper.GetMessageBody(user.Name, ProjectManagementUI.Activity_AddedYouOnActivity, messMail.Url, activ.Name, taskk.Name);

                            string mailBody = messMail.Body;
                            string mailSubject = messMail.Title;

                            List<string> recepients = new List<string>();
                            string mails = "";


                            // Only the newly added user is mailed. If their record cannot be
                            // loaded, the recipient lists stay empty.
                            if (korisnikAdded != null)
                            {
                                recepients.Add(korisnikAdded.Email);
                                mails = korisnikAdded.Email + ",";
                            }
                            //Sending mail
                            try
                            {
                                // A mail failure is logged per user and does not stop the loop
                                // from adding the remaining users.
                                var mailsettings = _mail.GetActive();
                                Utilities.Net.MailSettingsclass us = new MailSettingsclass()
                                {
                                    Host = mailsettings.mailServer,
                                    Port = Convert.ToInt32(mailsettings.mailPort),
                                    DisplayName = mailsettings.DisplayName,
                                    Mail = mailsettings.mailFrom,
                                    Username = mailsettings.mailUsername,
                                    Password = mailsettings.mailPassword,
                                    SSL = mailsettings.protocol
                                };
                                Utilities.Net.MailRequest mailRequest = new MailRequest()
                                {
                                    ToEmail = mails.TrimEnd(','),
                                    Subject = mailSubject,
                                    Body = mailBody,
                                };
                                if (mailsettings.IsMailValidated)
                                {
                                    if (mailsettings.useWebService)
                                    {
                                        Utilities.Net.MailService.SendEmail(mailRequest, us);
                                    }
                                    else
                                    {
                                        Utilities.Net.EMail.Send(recepients, mailSubject, mailBody, us);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.LogException(ex);
                            }
                            saveSuccess = true;
                        }

                    }

                }
                // Passed stays false when every id was empty or already on the activity.
                if (saveSuccess)
                {
                    activ = _repo.GetById(activ.Id);
                    info.Passed = true;
                    info.Message = ProjectManagementUI.Common_Info + ";" + ProjectManagementUI.Common_SaveSuccess;
                }
            }
            catch (Exception ex)
            {

                Logger.LogException(ex);
            }

            return info;

        }

        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData DeleteAktivityModal(string data)
        {
            // Deletes an activity from the dialog, but only if it has no child activities. data is
            // ';'-separated: the activity id is at index 0 and the project id at index 11. A user
            // id read from index 16 is replaced by the session user. A strings with fewer parts
            // makes the indexing throw.
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repo = new ActivityRepository();
            UserRepository _repoUser = new UserRepository();
            ProjectRepository _project = new ProjectRepository();
            info.Message = "";

            Activity acti = new Activity();
            Project projectNew = new Project();
            long tId = 0;
            long proId = 0;
            long korId = 0;

            var parametri = data.Split(';');
            if (parametri[11] != null || parametri[11] != "")
            {
                try
                {
                    // The project is loaded only for its name in the notification title.
                    proId = Convert.ToInt64(parametri[11]);
                }
                catch (Exception)
                {
                    proId = 0;
                }
            }

            projectNew = _project.GetById(proId);

            if (parametri[0] != null || parametri[0] != "")
            {
                try
                {
                    tId = Convert.ToInt64(parametri[0]);
                }
                catch (Exception)
                {
                    tId = 0;
                }
            }



            if (parametri[16] != null || parametri[16] != "")
            {
                try
                {
                    korId = Convert.ToInt64(parametri[16]);
                }
                catch (Exception)
                {
                    korId = 0;
                }
            }
            // Notifications are sent in the name of the session user.
            korId = GetSessionUser().Id;
            var korisnik = _repoUser.GetById(korId);
            var process = _repo.GetById(tId);
            List<Activity> child = new List<Activity>();

            // An activity with children is left alone. In that case Message stays "" and nothing
            // else is set.
            var childActivities = _repo.GetChildActivities(tId);
            if (childActivities.Count <= 0)
            {
                // The repository performs the deletion. Its result only decides the reply text at
                // the end.
                bool success = _repo.DeleteActivity(tId, 0, true);

                // Project members are notified before success is checked, so they get the message
                // even if the deletion reported failure.
                var projectUsers = _repoUser.GetAllActiveByProjectId(process.ProjectId);

                Message mess = new Message();
                mess.ProjectId = process.ProjectId;

                mess.Type = (int)MessageTypes.Normal;
                mess.Title = projectNew.Name + " - " + process.Name;
                // A deleted activity has no page to link to, so the URL is empty.
                mess.Url = "";
                mess.MessagePriority = (int)MessagePriority.Normal;

                mess.Body = MessageHelper.GetNotificationBody(korisnik.Name, ProjectManagementUI.Activity_Deleted, mess.Url, process.Name, "");

                var messRepoGeneric = new GenericRepository<Message>(korisnik);
                messRepoGeneric.Save(mess);

                // Every active member except the acting user gets an unread message row.
                foreach (User usr in projectUsers)
                {
                    if (usr.Id != korId)
                    {
                        var messUsrRepoGeneric = new GenericRepository<MessageUser>(korisnik);
                        MessageUser msUr = new MessageUser();
                        msUr.IsRead = false;
                        msUr.MessageId = mess.Id;
                        msUr.UserId = usr.Id;
                        messUsrRepoGeneric.Save(msUr);
                    }
                }

                // If the activity also has a Kanban entry, that entry is removed as well.
                KanbanRepository _repoKanban = new KanbanRepository();
                var kanbanRepo = _repoKanban.GetKanbanActivityForColumn(tId);
                if (kanbanRepo != null)
                {
                    _repoKanban.DeleteActivity(tId);
                }

                if (!success)
                {
                    info.Message = ProjectManagementUI.Common_SaveError;
                }
                else
                {
                    info.Message = ProjectManagementUI.Common_SaveSuccess;

                }
            }



            return info;
        }

        [WebMethod]
        public static GUI.Helpers.AjaxData DeleteResourceFromActivity(string data)
        {

            // Deactivates one activity-resource row. Its id is the first ';'-separated part of
            // data. Text that does not convert becomes 0 and is passed to Deactivate.
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repo = new ActivityRepository();
            ActivityResourceRepository _repoRes = new ActivityResourceRepository();
            UserRepository _repoUser = new UserRepository();
            ProjectRepository _project = new ProjectRepository();
            info.Message = "";

            Activity acti = new Activity();
            Project projectNew = new Project();
            long taskResId = 0;

            var parametri = data.Split(';');

            if (parametri[0] != null || parametri[0] != "")
            {
                try
                {
                    taskResId = Convert.ToInt64(parametri[0]);
                }
                catch (Exception)
                {
                    taskResId = 0;
                }
            }


            //deactivate activity resource
            try
            {
                // A failure gives the save-error text instead of the success text.
                _repoRes.Deactivate(taskResId);
                info.Passed = true;
                info.Message = ProjectManagementUI.Common_SaveSuccess;

            }
            catch
            {
                info.Passed = true;
                info.Message = ProjectManagementUI.Common_SaveError;
            }

            return info;
           
        }
        #region saveActivityComments

        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData SaveActivityComments(CommentsDto comments)
        {
            // Saves a comment (an ActivityUpdate) and the files attached to it. Each uploaded file
            // is moved from the upload temp folder to the configured notes folder under a unique
            // name, and recorded as an ActivityDocumentNote linked to the update. After the
            // transaction, project members are notified and the chosen users are e-mailed.
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repo = new ActivityRepository();
            ActivityResourceRepository _repoRes = new ActivityResourceRepository();

            UserRepository _repoUser = new UserRepository();
            ProjectRepository _repoproject = new ProjectRepository();
            MailSettingsRepository _mail = new MailSettingsRepository();

            info.Message = "";

            long tId = 0;
            long korId = 0;
            string comment = "";
            string path = "";
            string canonicalPath = "";
            // ToDictionary throws if two files share a name, or if filenamesDto is null. This
            // happens before anything is saved.
            Dictionary<string, string> fileNameDescription = comments.filenamesDto.ToDictionary(f => f.fileName, f => f.fileDesc);

            if (comments.actId.ToString() != "")
            {
                try
                {
                    tId = Convert.ToInt64(comments.actId);
                }
                catch
                {
                    tId = 0;
                }
            }
            if (comments.virthPath != null || comments.virthPath != "")
            {
                try
                {
                    // Notes go to the folder configured as ActivityDocumentsNotePath. Uploads are
                    // read from /App_Data/RadUploadTemp/.
                    path = ConfigurationReader.Get("ActivityDocumentsNotePath");
                    canonicalPath = "/App_Data/RadUploadTemp/";
                }
                catch
                {
                    path = "";
                    canonicalPath = "";
                }
            }

            if (comments.user.ToString() != "")
            {
                try
                {
                    korId = Convert.ToInt64(comments.user);
                }
                catch
                {
                    korId = 0;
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

            // The activity is loaded to get its project and name for the notification.
            var process = _repo.GetById(tId);
            korId = GetSessionUser().Id;
            var korisnik = _repoUser.GetById(korId);
            var projectNew = _repoproject.GetById(process.ProjectId);





            // Both application-relative paths are mapped to physical folders. The destination is
            // the configured notes folder, and the source is the upload temp folder.
            string tempDirectory = HttpContext.Current.Server.MapPath(path);

            string processingPath = HttpContext.Current.Server.MapPath(canonicalPath);
            ActivityUpdate update = new ActivityUpdate();
            update.ActivityId = tId;
            update.ActivityUpdate1 = comment;
            update.CreatedBy = korisnik.Id;

            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    // The update is saved first, because each note stores update.Id as its
                    // ActivityId. GetCommentsData later uses that id to join notes to comments.
                    new GenericRepository<ActivityUpdate>(korisnik).Save(update);



                    if (comments.filenamesDto != null)
                    {
                        if (comments.filenamesDto.Count > 0)
                        {
                            foreach (var fileDto in comments.filenamesDto)
                            {
                                // Each file gets its own context, which is disposed after use. The
                                // context's SaveChanges joins the surrounding TransactionScope.
                                using (var databaseContext = new ProjectManagementEntities())
                                {
                                    // Blank file names are skipped.
                                    if (!string.IsNullOrWhiteSpace(fileDto.fileName))
                                    {
                                        // The temp file is matched by containment, so the first
                                        // file in the folder whose name contains the uploaded name
                                        // is taken. If none matches, the file is skipped without
                                        // an error.
                                        var zipFilePath = Directory.GetFiles(processingPath).FirstOrDefault(f => Path.GetFileName(f).Contains(fileDto.fileName));
                                        if (zipFilePath != null)
                                        {
                                            // jednistveni naziv šalje se koji ne može da se ponovi
                                            string fileName = Utilities.Text.String.Random(null, 10) + fileDto.fileName.Replace(" ", "_");
                                            // The stored name is 10 random characters followed by
                                            // the original name with spaces turned into
                                            // underscores, so "my file.pdf" becomes
                                            // "<random>my_file.pdf". DocumentName keeps the
                                            // original text for display.
                                            var newFilePath = Path.Combine(tempDirectory, fileName);

                                            try
                                            {
                                                File.Copy(zipFilePath, newFilePath, true);

                                                ActivityDocumentNote doc = new ActivityDocumentNote
                                                {
                                                    CreatedBy = korisnik.Id,
                                                    ActivityId = update.Id,
                                                    FileName = fileName,
                                                    DocumentName = fileDto.fileName,
                                                    Description = fileDto.fileDesc,
                                                    DateCreated = DateTime.Now,
                                                    DeactivationDate = null

                                                };
                                                databaseContext.ActivityDocumentNotes.AddObject(doc);
                                                databaseContext.SaveChanges();
                                                // The temp file is deleted only after its note row
                                                // has been saved.
                                                File.Delete(zipFilePath);

                                            }
                                            catch (Exception ex)//ukoliko ne može da se kopira nastavlja se dalje dok se ne iterira kroz sve fajlove
                                            {
                                                info.Passed = false;
                                                info.Message = ex.Message;
                                            }
                                        }

                                    }
                                }
                            }
                        }

                    }
                    // The reply is set to success after the loop, whatever happened to individual
                    // files inside it.
                    info.Passed = true;
                    info.Message = ProjectManagementUI.Common_SaveSuccess;

                    scope.Complete();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                    info.Passed = false;
                    info.Message = ProjectManagementUI.Common_SaveError;
                    scope.Complete();
                }
            }

            // Notifications are sent after the transaction and outside it, whether the save
            // succeeded or not.
            var ProjectUsers = _repoUser.GetAllActiveByProjectId(process.ProjectId);

            Message mess = new Message();
            mess.ProjectId = process.ProjectId;

            // The link opens the activity's updates page for this activity and project, with the
            // Notified flag.
            mess.Url = URL.GetVirtualPathFull() + "/Pages/ActivityUpdates.aspx?aid=" + process.Id.ToString() + "&pId=" + process.ProjectId.ToString() + "&Notified=true";
            mess.Type = (int)MessageTypes.Normal;
            mess.Title = projectNew.Name + " - " + process.Name;
            mess.Comment = comments.notificationDto.message.ToString();
            mess.MessagePriority = (int)MessagePriority.Normal;

            mess.Body = MessageHelper.GetNotificationBody(korisnik.Name, ProjectManagementUI.Activity_AddedNoteTo, mess.Url, process.Name, comments.notificationDto.message.ToString());

            var messRepoGeneric = new GenericRepository<Message>(korisnik);
            messRepoGeneric.Save(mess);

            // Every active member except the author gets an unread message row.
            foreach (User usr in ProjectUsers)
            {
                if (usr.Id != korId)
                {
                    var messUsrRepoGeneric = new GenericRepository<MessageUser>(korisnik);
                    MessageUser msUr = new MessageUser();
                    msUr.IsRead = false;
                    msUr.MessageId = mess.Id;
                    msUr.UserId = usr.Id;
                    messUsrRepoGeneric.Save(msUr);
                }
            }

            //Sending mail
            string[] arr = comments.notificationDto.usersDto.Select(u => u.ToString()).ToArray();

            if (arr != null && arr.Length > 0)
            {
                var messMail = new Message()
                {
                    ProjectId = process.ProjectId,
                    Type = (int)MessageTypes.Normal,
                    Title = projectNew.Name + " - " + process.Name,
                    Comment = comments.notificationDto.message.ToString(),
                    MessagePriority = (int)MessagePriority.Normal,
                    Body = MessageHelper.GetMessageBody(korisnik.Name, ProjectManagementUI.Activity_AddedNoteTo, mess.Url, process.Name, comments.notificationDto.message.ToString()),
                };

                string bodyMessage = messMail.Body;
                string subjectMessage = messMail.Title;

                List<string> recepientsMail = new List<string>();
                string mailsUsers = "";

                for (int i = 0; i < arr.Length; i++)
                {
                    if (!string.IsNullOrEmpty(arr[i]))
                    {
                        int numberConvert = int.Parse(arr[i]);

                        var usr = _repoUser.GetById(numberConvert);


                        if (usr != null)
                        {
                            recepientsMail.Add(usr.Email);
                            mailsUsers += usr.Email + ",";
                        }
                    }
                }
                //Sending mail
                try
                {
                    // Mail is sent only when the active settings are marked validated. Errors are
                    // logged and do not change the reply.
                    var mailsettings = _mail.GetActive();
                    MailSettingsclass us = new MailSettingsclass()
                    {
                        Host = mailsettings.mailServer,
                        Port = Convert.ToInt32(mailsettings.mailPort),
                        DisplayName = mailsettings.DisplayName,
                        Mail = mailsettings.mailFrom,
                        Username = mailsettings.mailUsername,
                        Password = mailsettings.mailPassword,
                        SSL = mailsettings.protocol
                    };

                    MailRequest mailRequest = new MailRequest()
                    {
                        ToEmail = mailsUsers.TrimEnd(','),
                        Subject = subjectMessage,
                        Body = bodyMessage,
                    };

                    if (mailsettings.IsMailValidated)
                    {
                        if (mailsettings.useWebService)
                        {
                            MailService.SendEmail(mailRequest, us);
                        }
                        else
                        {
                            EMail.Send(recepientsMail, subjectMessage, bodyMessage, us);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }

            return info;
        }



        #endregion



        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData SaveActivityDocument(string data)
        {
            // Attaches uploaded documents to an activity. data is ';'-separated: the activity id
            // at index 0, a user at index 1, a comment at index 2, '|'-separated file names at
            // index 7 and matching '|'-separated descriptions at index 8. Each file is copied from
            // the upload temp folder to the configured activity documents folder under a unique
            // name and recorded as an ActivityDocument.
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repo = new ActivityRepository();
            ActivityResourceRepository _repoRes = new ActivityResourceRepository();

            UserRepository _repoUser = new UserRepository();
            ProjectRepository _project = new ProjectRepository();


            info.Message = "";

            long tId = 0;
            long korId = 0;
            string path = "";
            string canonicalPath = "";



            #region parametri
            var parametri = data.Split(';');

            // Names and descriptions are matched by position. The file at position i takes the
            // description at position i.
            string[] filesNames = parametri[7].Split('|');
            string[] filesDesc = parametri[8].Split('|');

            #endregion
            #region taskId

            if (parametri[0] != null || parametri[0] != "")
            {
                try
                {
                    tId = Convert.ToInt64(parametri[0]);
                }
                catch (Exception)
                {
                    tId = 0;
                }
            }

            if (parametri[9] != null || parametri[9] != "")
            {
                try
                {
                    // Documents are written to the folder configured as ActivityDocumentsPath.
                    path = ConfigurationReader.Get("ActivityDocumentsPath");
                    canonicalPath = "/App_Data/RadUploadTemp/";
                }
                catch (Exception)
                {
                    path = "";
                    canonicalPath = "";
                }
            }

            #endregion
            #region korisnikId
            if (parametri[1] != null || parametri[1] != "")
            {
                try
                {
                    korId = Convert.ToInt64(parametri[1]);
                }
                catch (Exception)
                {
                    korId = 0;
                }
            }
            #endregion
            #region komentar
            if (parametri[2] != null || parametri[2] != "")
            {
                try
                {
                    var comment = parametri[2];
                }
                catch (Exception)
                {
                }
            }
            #endregion

            var process = _repo.GetById(tId);
            // The acting user comes from the session and is recorded as the document's creator.
            korId = GetSessionUser().Id;
            var korisnik = _repoUser.GetById(korId);






            string tempDirectory = HttpContext.Current.Server.MapPath(path);

            string processingPath = HttpContext.Current.Server.MapPath(canonicalPath);

            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    string copyError = null;
                    if (filesNames != null && filesNames.Length > 0)
                    {

                        // One context is created per file name. Its SaveChanges joins the
                        // surrounding transaction.
                        for (int i = 0; i < filesNames.Length; i++)
                        {
                            var databaseContext = new ProjectManagementEntities();


                            if (!string.IsNullOrEmpty(filesNames[i]))
                            {


                                ActivityDocument doc = new ActivityDocument();
                                doc.ActivityId = tId;
                                doc.CreatedBy = korisnik.Id;

                                // jednistveni naziv šalje se koji ne može da se ponovi
                                string FileName = Utilities.Text.String.Random(null, 10) + filesNames[i].Replace(" ", "_");
                                // The destination is joined by plain concatenation, so the mapped
                                // folder path must end with a separator for the file to land
                                // inside it.
                                var newFilePath = tempDirectory + FileName;



                                // Every temp file whose path contains the name is copied, each to
                                // the same destination, and overwriting is allowed.
                                foreach (var file in Directory.GetFiles(processingPath))
                                {
                                    if (file.Contains(filesNames[i]))
                                    {
                                        try
                                        {
                                            File.Copy(file, newFilePath, true);
                                            doc.CreatedBy = korisnik.Id;
                                            doc.ActivityId = tId;
                                            // If there are fewer descriptions than names, this
                                            // index throws. The inner catch records that as a copy
                                            // error.
                                            doc.Description = filesDesc[i];
                                            doc.FileName = FileName;
                                            doc.DocumentName = filesNames[i];
                                            doc.DateCreated = DateTime.Now;
                                            doc.DeactivationDate = null;

                                            databaseContext.ActivityDocuments.AddObject(doc);
                                            databaseContext.SaveChanges();

                                            info.Passed = true;
                                            info.Message = ProjectManagementUI.Common_SaveSuccess;
                                        }
                                        catch (Exception ex)//ukoliko ne može da se kopira nastavlja se dalje
                                        {
                                            info.Passed = false;
                                            // A copy or save error keeps the exception text and
                                            // both paths, and the loop goes on to the next files.
                                            info.Message = ex.ToString() + ";" + newFilePath + ";" + processingPath;
                                            copyError = info.Message;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The reply is success only if no copy error occurred. Otherwise it carries
                    // the text of the most recent error.
                    info.Passed = copyError == null;
                    info.Message = copyError ?? ProjectManagementUI.Common_SaveSuccess;



                    scope.Complete();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                    info.Passed = false;
                    info.Message = ProjectManagementUI.Common_SaveError;

                    scope.Complete();
                }

            }

            return info;
        }


        [WebMethod]
        public static GUI.Helpers.AjaxData GetActivities(string project)
        {

            // Loads the whole chart for a project. The first row is a project row with the id
            // "project". Every active activity follows in the dhtmlx task shape, and the links
            // table holds the preprocesses of each activity. A non-numeric or non-positive project
            // id gives Passed=false with "Error".
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repo = new ActivityRepository();
            ProjectRepository _repoPro = new ProjectRepository();


            DataSet dsResult = new DataSet();
            DataTable oTable = new DataTable();
            DataTable oTableLinks = new DataTable();

            dsResult.Tables.Add(oTable);
            dsResult.Tables.Add(oTableLinks);

            oTable.Columns.Add("id");
            oTable.Columns.Add("text");
            oTable.Columns.Add("start_date");
            oTable.Columns.Add("duration");
            oTable.Columns.Add("parent");
            oTable.Columns.Add("progress");
            oTable.Columns.Add("priority");
            oTable.Columns.Add("assigned");
            oTable.Columns.Add("isfinished");
            oTable.Columns.Add("type");


            oTableLinks.Columns.Add("id");
            oTableLinks.Columns.Add("source");
            oTableLinks.Columns.Add("target");
            oTableLinks.Columns.Add("type");


            dsResult.Tables[0].TableName = "data";
            dsResult.Tables[1].TableName = "links";

            long projectId = 0;
            try
            {
                // Text that does not convert becomes 0 and takes the error branch.
                projectId = Convert.ToInt64(project);
            }
            catch (Exception)
            {
                projectId = 0;
            }

            if (projectId > 0)
            {
                // The project's active activities are loaded once. Members and links are then
                // queried once per activity inside the loop.
                List<Activity> children = _repo.GetAllActiveByProjectId(projectId, false);

                StringBuilder sb = new StringBuilder();
                //activities related to the project

                var projectData = _repoPro.GetById(projectId);
                String StartDateProject = "";
                string progresVred = string.Empty;
                string durationProject = string.Empty;
                // The project row gets a start and a duration only if the project has a start
                // date. The duration is the whole days between start and end, and stays empty when
                // the end is missing.
                if ((projectData.StartDate) != null)
                {
                    StartDateProject = projectData.StartDate.Value.Year.ToString() + "-" + projectData.StartDate.Value.Month.ToString().PadLeft(2, '0') + "-" + projectData.StartDate.Value.Day.ToString().PadLeft(2, '0');
                    if ((projectData.EndDate) != null)
                    {
                        durationProject = (projectData.EndDate - projectData.StartDate).Value.Days.ToString();
                    }
                }




                // The average progress on a 0 to 100 scale is divided by 100 for the chart, with
                // commas turned into dots.
                var progress = BusinessLogicHelper.GetProjectProgress(projectData.Id, _repo);//racunanje prosecnog progresa
                var progressFinal = (progress / 100).ToString().Replace(",", ".");

                // Decimal fraction of the project progress. Exactly 1 marks the project as
                // finished.
                var progressPercent = (Convert.ToDecimal(progress, CultureInfo.InvariantCulture) != 0 ? (Convert.ToDecimal(progress, CultureInfo.InvariantCulture) / Convert.ToDecimal(100, CultureInfo.InvariantCulture)) : 0);


                DataRow dr = oTable.NewRow();

                // the project row gets an id no activity has (a project and an activity may share a number)
                dr["id"] = "project";
                dr["text"] = projectData.Name.ToString();

                dr["start_date"] = StartDateProject;


                dr["duration"] = durationProject;

                dr["progress"] = progressFinal;
                dr["priority"] = "";
                dr["assigned"] = "";
                if (progressPercent == 1)
                {
                    dr["isfinished"] = "Yes";
                }
                else
                {
                    dr["isfinished"] = "No";
                }

                dr["type"] = "project";



                oTable.Rows.Add(dr);

                for (int i = 0; i < children.Count; i++)
                {
                    // Each activity's progress becomes a 0 to 1 fraction, for example 30 gives
                    // 0.3. Any comma produced by the server culture is replaced with a dot.
                    decimal progressVred = Convert.ToDecimal(children[i].Progress, CultureInfo.InvariantCulture) != 0 ? Convert.ToDecimal(children[i].Progress, CultureInfo.InvariantCulture) / Convert.ToDecimal(100, CultureInfo.InvariantCulture) : 0;

                    String progressActivity = progressVred.ToString().Replace(",", ".");

                    string newstartdate = string.Empty;

                    // The start keeps hours and minutes, as "yyyy-MM-dd HH:mm".
                    newstartdate = children[i].StartDate.Year.ToString() + "-" + children[i].StartDate.Month.ToString().PadLeft(2, '0') + "-" + children[i].StartDate.Day.ToString().PadLeft(2, '0') + " " + children[i].StartDate.Hour.ToString().PadLeft(2, '0') + ":" + children[i].StartDate.Minute.ToString().PadLeft(2, '0');

                    string duration = string.Empty;

                    // Whole days between end and start, with anything under a day or negative
                    // shown as 1.
                    if ((children[i].EndDate - children[i].StartDate).Days > 0)
                    {
                        duration = (children[i].EndDate - children[i].StartDate).Days.ToString();
                    }
                    else
                    {
                        duration = "1";
                    }


                    DataRow drAct = oTable.NewRow();

                    drAct["id"] = children[i].Id;
                    drAct["text"] = children[i].Name.ToString();

                    drAct["start_date"] = newstartdate;

                    drAct["duration"] = duration;

                    if (children[i].ParentId != null)
                    {
                        drAct["parent"] = children[i].ParentId;
                    }
                    else
                    {
                        // Top-level activities hang under the project row by its "project" id.
                        drAct["parent"] = "project";
                    }


                    drAct["progress"] = progressActivity;

                    // Priority ids 1, 2 and 3 map to the high, low and medium labels. Other values
                    // leave the cell empty.
                    if (children[i].PriorityId != null)
                    {
                        switch (children[i].PriorityId)
                        {
                            case 1:
                                drAct["priority"] = visokprioritet;
                                break;
                            case 2:
                                drAct["priority"] = nizakprioritet;
                                break;
                            case 3:
                                drAct["priority"] = srednjiprioritet;
                                break;
                        }

                    }
                    // Members of each activity are joined with "#", or the unassigned label is
                    // used.
                    List<ActivityUser> users = _repo.GetAllUsersByActivityId(children[i].Id);


                    string add = string.Empty;
                    int count = 0;
                    if (users == null || users.Count == 0)
                    {
                        add = nerasporedjen;
                    }
                    else
                    {
                        foreach (ActivityUser activityUser in users)
                        {
                            count++;
                            if (count == users.Count)
                            {
                                add += activityUser.User.Name;
                            }
                            else
                            {
                                add += activityUser.User.Name + "#";
                            }
                        }
                    }

                    drAct["assigned"] = add;



                    // Only progress of exactly 100 percent is "Yes".
                    if (progressVred == 1)
                    {
                        drAct["isfinished"] = "Yes";
                    }
                    else
                    {
                        drAct["isfinished"] = "No";
                    }

                    if (children[i].IsMilestone)
                    {
                        drAct["type"] = "milestone";
                    }
                    else
                    {
                        drAct["type"] = "task";
                    }
                    oTable.Rows.Add(drAct);

                    //Adding preprocesses to datatable
                    List<ActivityPreprocess> preprocess = _repo.GetPreprocessesByActivityId(children[i].Id);

                    // Each activity contributes the links for which it is the source.
                    for (int j = 0; j < preprocess.Count; j++)
                    {
                        DataRow drPreprocesss = oTableLinks.NewRow();

                        drPreprocesss["id"] = preprocess[j].Id;
                        drPreprocesss["source"] = preprocess[j].ActivityId;
                        drPreprocesss["target"] = preprocess[j].ReferingActivityId;
                        drPreprocesss["type"] = preprocess[j].PreprocessType;

                        oTableLinks.Rows.Add(drPreprocesss);
                    }

                }

                info.Passed = true;
                info.Message = JsonConvert.SerializeObject(dsResult);
            }
            else
            {
                info.Passed = false;
                info.Message = "Error";
            }

            return info;
        }

        /// <summary>
        /// Updating activities changed on the Gantt chart
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData UpdateActivities(string task)
        {
            // create an instance of the data transfer object
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            // create an instance of ActivityRepository
            ActivityRepository _repo = new ActivityRepository();
            // create an instance of UserRepository
            UserRepository _repoUser = new UserRepository();
            // create an instance of ProjectRepository
            ProjectRepository _repoPro = new ProjectRepository();

            // get activity values
            // separate them in an array
            string[] arr = task.Split(';');
            // Only the odd positions of the ';'-separated input are read: 1 is the id, 3 the name,
            // 5 the start, 7 the duration, 9 the parent, 11 the progress, 15 a value echoed back,
            // and 19 the project id. A malformed id or project id throws before anything is saved.
            long id = Int64.Parse(arr[1]);
            // receive activity with the specific ID
            Activity current_activity = _repo.GetById(id);
            // receive the project of the activity
            Project projectNew = _repoPro.GetById(Int64.Parse(arr[19]));

            #region Save

            // if the activity pre-exists
            if (current_activity != null)
            {
                // update activity name

                current_activity.Name = arr[3];
                // assign activity to project

                current_activity.ProjectId = Int64.Parse(arr[19]);

                // start date update

                if (!string.IsNullOrEmpty(arr[5]))
                {
                    // Convert.ToDateTime reads the start with the server's current culture.
                    DateTime sdate = Convert.ToDateTime(arr[5]);
                    current_activity.StartDate = sdate;
                }
                else
                {
                    current_activity.StartDate = DateTime.Now;
                }

                // end date update
                if (!string.IsNullOrEmpty(arr[7]))
                {
                    // The end is recomputed as start plus duration in days. The same number is
                    // stored in EstimatedTimeHours: a duration of 3 moves the end to 3 days after
                    // the start and sets EstimatedTimeHours to 3. An empty duration keeps the old
                    // end date.
                    current_activity.EndDate = current_activity.StartDate.AddDays(Convert.ToDouble(arr[7]));
                    current_activity.EstimatedTimeHours = Convert.ToInt32(arr[7]);
                }
                else
                {
                    current_activity.EstimatedTimeHours = null;
                }

                // - currency

                string currency = string.Empty;

                // update total of working fund for the activity
                current_activity.WorkingFund = 0;

                // in case that progress entry is present
                if (!string.IsNullOrEmpty(arr[11]))
                {
                    // replace comma with the dot in the progress
                    arr[11].Replace(",", ".");

                    // Progress is read with en-US number rules, so a dot is the decimal separator.
                    decimal pr = Convert.ToDecimal(arr[11], (new CultureInfo("en-US")));

                    // update activity progress
                    if (pr <= 1)
                    {
                        // Values up to 1 are taken as a fraction and scaled, so 0.45 gives 45.
                        // Larger values are taken as a percent already, so 45 stays 45. An input
                        // of exactly 1 therefore means 100 percent.
                        current_activity.Progress = Convert.ToInt32(pr * 100);
                    }
                    else
                    {
                        current_activity.Progress = Convert.ToInt32(pr);
                    }
                }
                else
                {
                    current_activity.Progress = null;
                }

                // assign parent id - related activities 

                if (!string.IsNullOrEmpty(arr[9]))
                {

                    // if parent is defined assign that value
                    if (Int64.Parse(arr[9]) != 0)
                    {
                        // A parent of 0 makes the activity top-level, the same as an empty parent.
                        current_activity.ParentId = Int64.Parse(arr[9]);
                    }
                    else
                    {
                        //sets it to null
                        current_activity.ParentId = null;
                    }
                }
                else
                {
                    current_activity.ParentId = null;
                }

                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        // The save is recorded in the name of the session user. A failure is
                        // rolled back, logged and reported as a save error.
                        new GenericRepository<Activity>(GetSessionUser()).Save(current_activity);
                        scope.Complete();
                    }
                    catch (Exception exc)
                    {
                        scope.Dispose();
                        Logger.LogException(exc);
                        info.Passed = false;
                        info.Message = ProjectManagementUI.Common_SaveError;
                        return info;
                    }
                }


                info.Passed = true;
                // The reply pairs the saved activity id with the value echoed from position 15.
                info.Message = current_activity.Id.ToString() + ";" + arr[15];
            }
            #endregion

            return info;
        }


        /// <summary>
        /// Deletes project activity, but requires that child activities are deleted first, communicate with repository module and return the result
        /// </summary>
        /// <param name="taskId">ID of the activity in int type</param>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData DeleteActivities(int taskId)
        {
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            // initialize activity repository instance
            ActivityRepository _repo = new ActivityRepository();
            // initialize projec repository instance
            ProjectRepository _repoPro = new ProjectRepository();


            // import activity entity 
            Activity process = _repo.GetById(taskId);
            // Nothing happens unless the activity exists and the session user holds the delete
            // permission on its project. In that case the reply is returned with nothing set.
            if (process == null || !SessionUserHasPermission(process.ProjectId, PermissionConstants.ActivityDelete))
                return info;
            
            // Import child activities
            List<Activity> child = _repo.GetChildActivities(process.Id);
            
            // condition for deleting the parent activity, if it has no children
            if(child.Count > 0)
            {
                info.Passed = false;
                info.Message = "Parent activity could not be deleted!";
            }
            else
            {
                // direct the task to the repository module, initiate deletion and return success or failure
                bool res = _repo.DeleteActivity(taskId, 0, true);
                // The reply's Passed flag is the repository's own result, while the Message is
                // always "Deleted!".
                info.Passed = res;
                info.Message = "Deleted!";
            }
            return info;
        }

        /// <summary>
        /// Inserting al data for activities as they are inputted on the Gantt gui by user.
        /// Insertion is transactional and occurs with repository module
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData InsertActivities(string task)
        {
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repo = new ActivityRepository();
            ProjectRepository _repoPro = new ProjectRepository();
            UserRepository _repoUser = new UserRepository();

            //Inserting information
            string[] arr = task.Split(';');
            // Uses the same odd-position layout as UpdateActivities. It adds position 13 for the
            // priority, 15 for a user to assign, and 21 for a value echoed back. Nothing is
            // inserted when an activity with the given id already exists.
            long id = Int64.Parse(arr[1]);
            Activity current_activity = _repo.GetById(id);
            Project projectNew = _repoPro.GetById(Int64.Parse(arr[19]));

            if (current_activity == null)
            {
                current_activity = new Activity();
                current_activity.Name = arr[3];
                current_activity.ProjectId = Int64.Parse(arr[19]);


                if (!string.IsNullOrEmpty(arr[5]))
                {
                    // The start is parsed with the server culture. An empty start defaults to now.
                    DateTime sdate = Convert.ToDateTime(arr[5]);
                    current_activity.StartDate = sdate;
                }
                else
                {
                    current_activity.StartDate = DateTime.Now;
                }

                if (!string.IsNullOrEmpty(arr[7]))
                {
                    // End is start plus the duration in days. An empty duration leaves the end
                    // unset here.
                    current_activity.EndDate = current_activity.StartDate.AddDays(Convert.ToDouble(arr[7]));
                }



                // The currency text is empty at this point, so the project's currency is used.
                // CurrencyId.Value throws if the project has no currency.
                string currency = string.Empty;

                #region Currencies
                // Currencies (If exist)
                long currencyId;
                if (!string.IsNullOrEmpty(currency))
                {
                    currencyId = 1;
                }
                else
                {
                    currencyId = projectNew.CurrencyId.Value;
                }
                current_activity.CurrencyId = currencyId;


                current_activity.WorkingFund = 0;

                // A duration of 0 makes the new activity a milestone. Convert.ToInt32 throws on an
                // empty duration, and that is not caught.
                if (Convert.ToInt32(arr[7]) == 0)
                {
                    current_activity.IsMilestone = true;
                }
                else
                {
                    current_activity.IsMilestone = false;
                }
                #endregion

                if (!string.IsNullOrEmpty(arr[11]))
                {
                    arr[11].Replace(",", ".");
                    // The progress fraction is parsed with the server's current culture and scaled
                    // to a whole percent, so "0.5" read as one half gives 50.
                    current_activity.Progress = Convert.ToInt32(Convert.ToDecimal(arr[11]) * 100);
                }
                else
                {
                    current_activity.Progress = null;
                }


                current_activity.SolveDate = null;

                #region Parent, priority and ordinal number
                if (!string.IsNullOrEmpty(arr[9]))
                {
                    // The parent is taken as given. An empty value makes the activity top-level.
                    current_activity.ParentId = Int64.Parse(arr[9]);
                }
                else
                {
                    current_activity.ParentId = null;
                }
                if (!string.IsNullOrEmpty(arr[13]))
                {
                    current_activity.PriorityId = Int64.Parse(arr[13]);
                }
                else
                {
                    current_activity.PriorityId = null;
                }

                current_activity.EstimatedTimeHours = null;

                // A top-level activity is numbered after the others at its level, and a child gets
                // the next number under its parent.
                if (current_activity.ParentId == null)
                {
                    long num = _repo.GetNumberOfActivitiesOfTheSameLevel(current_activity.ProjectId, true);
                    current_activity.OrdinalNumber = Convert.ToInt32(num + 1);
                }
                else
                {
                    current_activity.OrdinalNumber = _repo.GetNextOrdinalNumber(current_activity.ParentId ?? 0);
                }
                #endregion
                using (TransactionScope scope = new TransactionScope())//saving the activity
                {
                    try
                    {
                        // Inserts the activity in the name of the session user. On failure the
                        // scope is disposed, the error is logged, and a save error is returned.
                        new GenericRepository<Activity>(GetSessionUser()).Save(current_activity);
                        scope.Complete();
                    }
                    catch (Exception exc)
                    {
                        scope.Dispose();
                        Logger.LogException(exc);
                        info.Passed = false;
                        info.Message = ProjectManagementUI.Common_SaveError;
                        return info;
                    }
                }

                _repo.GetById(current_activity.Id);

                string usersAssigned = string.Empty;
                // At most one user is assigned on insert, taken from position 15. Their name is
                // returned so the chart can show it.
                if (!string.IsNullOrEmpty(arr[15]))
                {
                    ActivityUser usrAct = new ActivityUser();
                    usrAct.UserId = Int64.Parse(arr[15]);
                    usrAct.ActivityId = current_activity.Id;
                    _repo.AddActivityUser(usrAct);
                    _repo.Save();
                    usersAssigned = _repoUser.GetById(Int64.Parse(arr[15])).Name;
                }

                info.Passed = true;
                // The reply is "<new id>;<echoed value>;<assigned name>". The name part is empty
                // when no user was given.
                info.Message = current_activity.Id.ToString() + ";" + arr[21] + ";" + usersAssigned;
            }

            return info;
        }
        #region links
        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData InsertLink(string link)
        {
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repo = new ActivityRepository();
            ProjectRepository _repoPro = new ProjectRepository();
            UserRepository _repoUser = new UserRepository();

            string[] arr = link.Split(';');
            // The ';'-separated input holds the link id at position 1, the source activity at 3,
            // the target activity at 5, the link type at 7, and a value echoed back at 9. A link
            // is created only when no preprocess with that id exists yet.
            long linkId = Int64.Parse(arr[1]);
            ActivityPreprocess preproc = _repo.GetPreprocessById(linkId);

            if (preproc == null)
            {
                preproc = new ActivityPreprocess();
                preproc.PreprocessType = int.Parse(arr[7]);
                preproc.ActivityId = Int64.Parse(arr[3]);
                preproc.ReferingActivityId = Int64.Parse(arr[5]);
                preproc.DateCreated = DateTime.Now;
                preproc.CreatedBy = GetSessionUser().Id;
                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        // Saved in the name of the session user. A failure is rolled back and
                        // reported as a save error.
                        new GenericRepository<ActivityPreprocess>(GetSessionUser()).Save(preproc);
                        scope.Complete();
                    }
                    catch (Exception exc)
                    {
                        scope.Dispose();
                        Logger.LogException(exc);
                        info.Passed = false;
                        info.Message = ProjectManagementUI.Common_SaveError;
                        return info;
                    }
                }

                info.Passed = true;
                // The reply pairs the database id of the new link with the echoed value.
                info.Message = preproc.Id.ToString() + ";" + arr[9];
            }

            return info;
        }
        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData UpdateLink(string link)
        {
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repo = new ActivityRepository();
            ProjectRepository _repoPro = new ProjectRepository();
            UserRepository _repoUser = new UserRepository();

            string[] arr = link.Split(';');
            // Same layout as InsertLink. The existing link's type, endpoints, creation time and
            // creator are all overwritten, so DateCreated ends up holding the time of the last
            // change.
            long linkId = Int64.Parse(arr[1]);
            ActivityPreprocess preproc = _repo.GetPreprocessById(linkId);
            if (preproc != null)
            {
                preproc.PreprocessType = int.Parse(arr[7]);
                preproc.ActivityId = Int64.Parse(arr[3]);
                preproc.ReferingActivityId = Int64.Parse(arr[5]);
                preproc.DateCreated = DateTime.Now;
                preproc.CreatedBy = GetSessionUser().Id;
                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        new GenericRepository<ActivityPreprocess>(GetSessionUser()).Save(preproc);
                        scope.Complete();
                    }
                    catch (Exception exc)
                    {
                        scope.Dispose();
                        Logger.LogException(exc);
                        info.Passed = false;
                        info.Message = ProjectManagementUI.Common_SaveError;
                        return info;
                    }
                }

                info.Passed = true;
                info.Message = preproc.Id.ToString() + ";" + arr[9];
            }

            return info;
        }

        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData DeleteLink(int linkId)
        {
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repo = new ActivityRepository();
            ProjectRepository _repoPro = new ProjectRepository();

            ActivityPreprocess preprocess = _repo.GetPreprocessById(linkId);

            // The link is deactivated only if it exists and the session user may edit activities
            // in the project of the link's source activity. Otherwise the reply is returned with
            // nothing set.
            if (preprocess != null && SessionUserHasPermission(_repo.GetById(preprocess.ActivityId).ProjectId, PermissionConstants.ActivityEdit))
            {
                _repo.DeactivatePreprocesss(linkId);
                info.Passed = true;
                info.Message = "Deleted!";
            }

            return info;
        }
        #endregion
        #region Delete Users from activity

        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData DeleteUserFromActivity(string parametri)
        {

            string[] parametriNovi = parametri.Split(new char[] { ';' });
            // Four ';'-separated numbers: the user to remove, the activity, and the project.
            // long.Parse throws on any malformed part before the try block.
            long parametarPrvi = long.Parse(parametriNovi[0]);
            long parametarDrugi = long.Parse(parametriNovi[1]);
            long parametarTreci = long.Parse(parametriNovi[2]);
            long parametarCetvrti = long.Parse(parametriNovi[3]);

            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repoA = new ActivityRepository();
            ProjectRepository _repoProj = new ProjectRepository();
            MailSettingsRepository _mail = new MailSettingsRepository();

            long userId = parametarPrvi;
            Activity _activ = _repoA.GetById(parametarDrugi);
            Project projectNew = new Project();
            UserRepository _repoUser = new UserRepository();
            projectNew = _repoProj.GetById(parametarTreci);
            // The acting user is reloaded through the repository and used to record the message
            // and as the sender name.
            User actingUser = _repoUser.GetById(GetSessionUser().Id);



            try
            {
                // The membership row is removed and saved before any notification is written.
                _repoA.DeleteActivityUser(userId, _activ.Id);
                _repoA.Save();
                info.Passed = true;
                info.Message = ProjectManagementUI.Common_SaveSuccess;

                Message mess = new Message();

                mess.ProjectId = projectNew.Id;

                mess.Url = URL.GetVirtualPathFull() + "/Pages/Project.aspx?aid=" + _activ.Id.ToString() + "&pId=" + _activ.ProjectId.ToString();
                mess.Type = (int)MessageTypes.Normal;
                mess.Title = projectNew.Name;

                // The body is built by hand as HTML, with the user and project names encoded so
                // their text cannot inject markup.
                mess.Body = HttpUtility.HtmlEncode(actingUser.Name) + " " + ProjectManagementUI.Activity_RemovedYouFromActivity + ": <b>" + HttpUtility.HtmlEncode(projectNew.Name) + "</b>";

                mess.MessagePriority = (int)MessagePriority.Normal;

                string mailBody = mess.Body;
                string mailSubject = mess.Title;

                List<string> recepients = new List<string>();
                string mails = "";

                var messRepoGeneric = new GenericRepository<Message>(actingUser);
                messRepoGeneric.Save(mess);

                var messUsrRepoGeneric = new GenericRepository<MessageUser>(actingUser);

                // Only the removed user gets an unread message row.
                MessageUser msUr = new MessageUser();
                msUr.IsRead = false;
                msUr.MessageId = mess.Id;
                msUr.UserId = userId;
                messUsrRepoGeneric.Save(msUr);


                var korisnikAdded = _repoUser.GetById(userId);
                if (korisnikAdded != null)
                {
                    recepients.Add(korisnikAdded.Email);
                    mails = korisnikAdded.Email + ",";
                }

                // A mail failure sets the reply to Common_Error, although the removal and the
                // message were already saved.
                try
                {
                    var mailsettings = _mail.GetActive();
                    Utilities.Net.MailSettingsclass us = new MailSettingsclass()
                    {
                        Host = mailsettings.mailServer,
                        Port = Convert.ToInt32(mailsettings.mailPort),
                        DisplayName = mailsettings.DisplayName,
                        Mail = mailsettings.mailFrom,
                        Username = mailsettings.mailUsername,
                        Password = mailsettings.mailPassword,
                        SSL = mailsettings.protocol
                    };

                    Utilities.Net.MailRequest mailRequest = new MailRequest()
                    {
                        ToEmail = mails.TrimEnd(','),
                        Subject = mailSubject,
                        Body = mailBody,
                    };

                    if (mailsettings.IsMailValidated)
                    {
                        if (mailsettings.useWebService)
                        {
                            Utilities.Net.MailService.SendEmail(mailRequest, us);
                        }
                        else
                        {
                            Utilities.Net.EMail.Send(recepients, mailSubject, mailBody, us);
                        }
                    }
                }
                catch (Exception ex)
                {
                    info.Passed = false;
                    info.Message = ProjectManagementUI.Common_Error;
                    Logger.LogException(ex);
                }
            }
            catch (Exception ex)
            {
                info.Passed = false;
                info.Message = ProjectManagementUI.Common_Error;
                Logger.LogException(ex);
            }

            return info;
        }
        #endregion
        #region Saving activity resources

        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxData SaveActivityResourceModal(ResourceDto resource)
        {
            // Adds or updates resources on an activity. Each selected resource id is first mapped
            // to the project resource that wraps it. An activity that does not yet have that
            // resource gets a new ActivityResource. An activity that already has it gets that row
            // updated. Each change is saved in its own transaction together with notifications.
            // The reply reflects the last resource handled.
            GUI.Helpers.AjaxData info = new GUI.Helpers.AjaxData();
            ActivityRepository _repo = new ActivityRepository();
            ProjectRepository _repoProj = new ProjectRepository();
            UserRepository _repoUser = new UserRepository();
            ActivityResourceRepository _repoRes = new ActivityResourceRepository();
            MailSettingsRepository _mail = new MailSettingsRepository();

            Activity _activ = new Activity();
            ActivityResource _actRes = new ActivityResource();

            ProjectRepository _repoPro = new ProjectRepository();

            long korisnik = 0;
            long taskid = 0;
            decimal _amount = 0;
            decimal _costs = 0;

            string description = "";
            string jezik = "";
            string jezikString = "";
            long taskResId = 0;

            info.Message = "";

            // The user ids to e-mail are read up front. A missing notificationDto or user list
            // throws here, before any check.
            var userss = resource.notificationDto.usersDto.Select(u => u.ToString()).ToArray();

            Project projectNew = new Project();
            // Nothing is saved without at least one selected resource.
            if ((resource.resourceAuto == null) || (resource.resourceAuto.resourceId.Count == 0))
            {
                info.Passed = false;
                info.Message = "Nemate resursa za dodavanje za dodavanje!";
            }
            else
            {

                if (resource.userId.ToString() != "")
                {
                    try
                    {
                        korisnik = Convert.ToInt64(resource.userId);
                    }
                    catch (Exception)
                    {
                        korisnik = 0;
                    }
                }


                if (resource.activityId.ToString() != "")
                {
                    try
                    {
                        taskid = Convert.ToInt64(resource.activityId);
                    }
                    catch (Exception)
                    {
                        taskid = 0;
                    }
                }

                //amount
                if ((resource.amount != null) && (resource.amount != ""))
                {
                    try
                    {

                        // For language values "2", "3", "4" and "8" the amount is parsed as it is,
                        // with '.' as the decimal separator. For other languages commas are first
                        // turned into dots, so "12,5" becomes 12.5. Text that fails to parse
                        // becomes 0.
                        if (resource.language == "2" || resource.language == "3" || resource.language == "4" || resource.language == "8")
                        {
                            _amount = Decimal.Parse(resource.amount.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                        }
                        else
                        {
                            _amount = Decimal.Parse(resource.amount.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                        }
                    }
                    catch (Exception)
                    {
                        _amount = 0;
                    }
                }

                //cost
                if ((resource.costs != null) && (resource.costs != ""))
                {
                    try
                    {
                        // Costs are parsed with the same language-dependent rule as the amount.
                        if (resource.language == "2" || resource.language == "3" || resource.language == "4" || resource.language == "8")
                        {
                            _costs = Decimal.Parse(resource.costs.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                        }
                        else
                        {
                            _costs = Decimal.Parse(resource.costs.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });

                        }
                    }
                    catch (Exception)
                    {
                        _costs = 0;
                    }
                }

                if ((resource.ddlValueList != null) && (resource.ddlValueList != ""))
                {
                    try
                    {
                        var valueList = resource.ddlValueList;
                    }
                    catch (Exception)
                    {

                    }
                }

                if ((resource.description != null) && (resource.description != ""))
                {
                    try
                    {
                        description = resource.description;
                    }

                    catch (Exception)
                    {
                        description = "";
                    }

                }

                if ((resource.language != null) && (resource.language != ""))
                {
                    try
                    {
                        jezik = resource.language;
                    }

                    catch (Exception)
                    {
                        jezik = "";
                    }

                }
                if ((resource.languageCode != null) && (resource.languageCode != ""))
                {
                    try
                    {
                        jezikString = resource.languageCode;
                    }

                    catch (Exception)
                    {
                        jezikString = "";
                    }

                }
                // A resource id other than 0 or empty selects an existing activity-resource row. A
                // conversion failure leaves it at 0.
                if ((resource.activityResourceId.ToString() != "0") && (resource.activityResourceId.ToString() != "") && (resource.activityResourceId.ToString() != null))
                {
                    try
                    {
                        taskResId = Convert.ToInt64(resource.activityResourceId);
                    }
                    catch (Exception)
                    { }
                }

                // The acting user is taken from the session, not from the DTO.
                korisnik = GetSessionUser().Id;
                var korisniklogovan = _repoUser.GetById(korisnik);
                _activ = _repo.GetById(taskid);

                if (!BusinessLogicHelper.IsUserOnActivityOrHaveAPermission(_activ, korisniklogovan))
                {
                    info.Passed = false;
                    info.Message = ProjectManagementUI.Error_PermissionForActivityEdit;
                }

                if ((korisniklogovan != null) && (_activ != null))
                {
                    // The project is loaded for its name in the notification title.
                    projectNew = _repoProj.GetById(_activ.ProjectId);
                    var resourceAut = resource.resourceAuto.resourceId.Select(u => u.ToString()).ToArray();
                    //selected resources
                    foreach (var par in resourceAut)
                    {
                        if (!string.IsNullOrEmpty(par))
                        {
                            // The selected value is a resource id. The project's active resources
                            // are searched for one whose resourceid matches, and that project
                            // resource's own id is used instead. If no match is found the value is
                            // used as it is.
                            long aktivnostResursaID = long.Parse(par);

                            bool saveBool = false;
                            var projectResourcesAct = _repoProj.GetActiveResourceByProjectId(jezikString, _activ.ProjectId);

                            foreach (var itemPr in projectResourcesAct)
                            {
                                long idRes = itemPr.resourceid;
                                if (idRes.ToString() == par)
                                {
                                    aktivnostResursaID = itemPr.id;
                                }

                            }

                            // saveBool records whether the activity already has a row for this
                            // project resource.
                            var actResources = _repoRes.GetByActivityId(taskid);
                            foreach (var item in actResources)
                            {
                                if (aktivnostResursaID == item.ProjectResourceId)
                                {
                                    saveBool = true;
                                }
                            }
                            // The row is also looked up directly. Together with saveBool this
                            // decides the branch: both empty means add, both present means update,
                            // and a mixed result gives the "already added" error.
                            _actRes = _repoRes.GetByActivityIdResource(_activ.Id, aktivnostResursaID);
                            var resourceAdded = _repoProj.GetActiveResourceById(jezikString, _activ.ProjectId, aktivnostResursaID);

                            if (!saveBool && (_actRes == null))
                            {


                                _actRes = new ActivityResource();

                                _actRes.Name = resourceAdded.resourcename;
                                _actRes.ProjectResourceId = resourceAdded.id;
                                _actRes.ActivityId = _activ.Id;
                                _actRes.ValueResource = resourceAdded.value;
                                if ((jezik == "2") || (jezik == "3") || (jezik == "4") || (jezik == "8"))
                                {
                                    // New rows parse cost and amount again from the raw DTO text
                                    // with the same language rule. The unit price is copied from
                                    // the project resource's cost.
                                    _actRes.Cost = Decimal.Parse(resource.costs.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                    _actRes.Amount = Decimal.Parse(resource.amount.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                    _actRes.UnitPrice = Decimal.Parse(resourceAdded.cost.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                }
                                else
                                {
                                    _actRes.Cost = Decimal.Parse(resource.costs.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                    _actRes.Amount = Decimal.Parse(resource.amount.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                    _actRes.UnitPrice = Decimal.Parse(resourceAdded.cost.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                }


                                _actRes.ResourceDescription = description;
                                // Allocation always starts at 0, for new rows and for updated
                                // ones.
                                _actRes.Allocation = 0;
                                _actRes.DateUpdated = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                                _actRes.UpdatedBy = korisniklogovan.Id;
                                // Each resource has its own transaction, so resources saved
                                // earlier in the loop stay saved when a later one fails.
                                using (TransactionScope scope = new TransactionScope())
                                {
                                    try
                                    {

                                        _repoRes.Add(_actRes);
                                        // The row is added and saved through the resource
                                        // repository before any notification is written.
                                        _repoRes.Save();


                                        //message
                                        var ProjectUsers = _repoUser.GetAllActiveByProjectId(_activ.ProjectId);

                                        Message mess = new Message();
                                        mess.ProjectId = _activ.ProjectId;


                                        // In-app messages link to the activity's resources page
                                        // with the Notified flag.
                                        mess.Url = URL.GetVirtualPathFull() + "/Pages/ActivityResources.aspx?aid=" + _activ.Id + "&pId=" + _activ.ProjectId + "&Notified=true";
                                        mess.Type = (int)MessageTypes.Normal;
                                        mess.Title = projectNew.Name + " - " + _activ.Name;
                                        mess.Comment = resource.notificationDto.message.ToString();
                                        mess.MessagePriority = (int)MessagePriority.Normal;

                                        mess.Body = MessageHelper.GetNotificationBody(korisniklogovan.Name, ProjectManagementUI.Activity_AddedResourceOn, mess.Url, _activ.Name, resource.notificationDto.message.ToString());

                                        var messRepoGeneric = new GenericRepository<Message>(korisniklogovan);
                                        messRepoGeneric.Save(mess);

                                        // Every active member except the acting user gets an
                                        // unread message row.
                                        foreach (User usr in ProjectUsers)
                                        {
                                            if (usr.Id != korisnik)
                                            {
                                                var messUsrRepoGeneric = new GenericRepository<MessageUser>(korisniklogovan);
                                                MessageUser msUr = new MessageUser();
                                                msUr.IsRead = false;
                                                msUr.MessageId = mess.Id;
                                                msUr.UserId = usr.Id;
                                                messUsrRepoGeneric.Save(msUr);
                                            }
                                        }


                                        // E-mail goes only to the users chosen in the dialog.
                                        // Entries that are empty or do not load a user are
                                        // skipped.
                                        if (userss != null)
                                        {
                                            if (userss.Length > 0)
                                            {
                                                var mess1 = new Message()
                                                {
                                                    ProjectId = _activ.ProjectId,
                                                    Url = URL.GetVirtualPathFull() + "/Pages/ActivityResources.aspx?aid=" + _activ.Id + "&pId=" + _activ.ProjectId,
                                                    Type = (int)MessageTypes.Normal,
                                                    Title = projectNew.Name + " - " + _activ.Name,
                                                    Comment = resource.notificationDto.message.ToString(),
                                                    MessagePriority = (int)MessagePriority.Normal,
                                                    Body = MessageHelper.GetMessageBody(korisniklogovan.Name, ProjectManagementUI.Activity_AddedResourceOn, mess.Url, _activ.Name, resource.notificationDto.message.ToString()),

                                                };

                                                string mailBody = mess1.Body;
                                                string mailSubject = mess1.Title;

                                                List<string> recepients = new List<string>();
                                                string mails = "";

                                                foreach (string fData in userss)
                                                {
                                                    if (!string.IsNullOrEmpty(fData))
                                                    {
                                                        int numberConvert = int.Parse(fData);

                                                        var usr = _repoUser.GetById(numberConvert);


                                                        if (usr != null)
                                                        {
                                                            recepients.Add(usr.Email);
                                                            mails += usr.Email + ",";
                                                        }
                                                    }
                                                }
                                                //Sending mail
                                                try
                                                {
                                                    var mailsettings = _mail.GetActive();
                                                    MailSettingsclass us = new MailSettingsclass()
                                                    {
                                                        Host = mailsettings.mailServer,
                                                        Port = Convert.ToInt32(mailsettings.mailPort),
                                                        DisplayName = mailsettings.DisplayName,
                                                        Mail = mailsettings.mailFrom,
                                                        Username = mailsettings.mailUsername,
                                                        Password = mailsettings.mailPassword,
                                                        SSL = mailsettings.protocol
                                                    };

                                                    MailRequest mailRequest = new MailRequest()
                                                    {
                                                        ToEmail = mails.TrimEnd(','),
                                                        Subject = mailSubject,
                                                        Body = mailBody,
                                                    };

                                                    // Mail is sent only when the active settings are
                                                    // validated. Mail errors are logged and do not roll
                                                    // back the resource.
                                                    if (mailsettings.IsMailValidated)
                                                    {
                                                        if (mailsettings.useWebService)
                                                        {
                                                            MailService.SendEmail(mailRequest, us);
                                                        }
                                                        else
                                                        {
                                                            EMail.Send(recepients, mailSubject, mailBody, us);
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    Logger.LogException(ex);
                                                }
                                            }
                                        }

                                        info.Passed = true;
                                        info.Message = ProjectManagementUI.Common_SaveSuccess;

                                        scope.Complete();
                                    }
                                    catch (Exception exc)
                                    {
                                        scope.Dispose();

                                        info.Passed = false;
                                        info.Message = ProjectManagementUI.Common_SaveError;

                                        Logger.LogException(exc);

                                    }
                                }
                            }
                            else if (saveBool && (_actRes != null))
                            {
                                // The existing row is refreshed with the project resource's name,
                                // value and unit price, plus the amount and cost parsed earlier.
                                _actRes.Name = resourceAdded.resourcename;
                                _actRes.ProjectResourceId = resourceAdded.id;
                                _actRes.ActivityId = _activ.Id;
                                _actRes.ValueResource = resourceAdded.value;
                                if ((jezik == "2") || (jezik == "3") || (jezik == "4") || (jezik == "8"))
                                {
                                    _actRes.Cost = Decimal.Parse(_costs.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                    _actRes.Amount = Decimal.Parse(_amount.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                    _actRes.UnitPrice = Decimal.Parse(resourceAdded.cost.ToString(), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                }
                                else
                                {
                                    _actRes.Cost = Decimal.Parse(_costs.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                    _actRes.Amount = Decimal.Parse(_amount.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                    _actRes.UnitPrice = Decimal.Parse(resourceAdded.cost.ToString().Replace(',', '.'), new NumberFormatInfo() { NumberDecimalSeparator = "." });
                                }

                                _actRes.ResourceDescription = description;
                                _actRes.Allocation = 0;
                                _actRes.DateUpdated = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                                _actRes.UpdatedBy = korisniklogovan.Id;
                                using (TransactionScope scope = new TransactionScope())
                                {
                                    try
                                    {
                                        // The changes to the existing row are saved through the
                                        // resource repository. The same notifications as for a new
                                        // row follow.
                                        _repoRes.Save();

                                        var ProjectUsers = _repoUser.GetAllActiveByProjectId(_activ.ProjectId);


                                        Message mess = new Message();
                                        mess.ProjectId = _activ.ProjectId;


                                        mess.Url = URL.GetVirtualPathFull() + "/Pages/ActivityResources.aspx?aid=" + _activ.Id + "&pId=" + _activ.ProjectId + "&Notified=true";
                                        mess.Type = (int)MessageTypes.Normal;
                                        mess.Title = projectNew.Name + " - " + _activ.Name;
                                        mess.Comment = resource.notificationDto.message.ToString();
                                        mess.MessagePriority = (int)MessagePriority.Normal;

                                        mess.Body = MessageHelper.GetNotificationBody(korisniklogovan.Name, ProjectManagementUI.Activity_AddedResourceOn, mess.Url, _activ.Name, resource.notificationDto.message.ToString());

                                        var messRepoGeneric = new GenericRepository<Message>(korisniklogovan);
                                        messRepoGeneric.Save(mess);

                                        foreach (User usr in ProjectUsers)
                                        {
                                            if (usr.Id != korisnik)
                                            {
                                                var messUsrRepoGeneric = new GenericRepository<MessageUser>(korisniklogovan);
                                                MessageUser msUr = new MessageUser();
                                                msUr.IsRead = false;
                                                msUr.MessageId = mess.Id;
                                                msUr.UserId = usr.Id;
                                                messUsrRepoGeneric.Save(msUr);
                                            }
                                        }

                                        if (userss != null)
                                        {
                                            if (userss.Length > 0)
                                            {
                                                var mess1 = new Message()
                                                {
                                                    ProjectId = _activ.ProjectId,
                                                    Url = URL.GetVirtualPathFull() + "/Pages/ActivityResources.aspx?aid=" + _activ.Id + "&pId=" + _activ.ProjectId,
                                                    Type = (int)MessageTypes.Normal,
                                                    Title = projectNew.Name + " - " + _activ.Name,
                                                    Comment = resource.notificationDto.message.ToString(),
                                                    MessagePriority = (int)MessagePriority.Normal,
                                                    Body = MessageHelper.GetMessageBody(korisniklogovan.Name, ProjectManagementUI.Activity_AddedResourceOn, mess.Url, _activ.Name, resource.notificationDto.message.ToString()),

                                                };

                                                string mailBody = mess1.Body;
                                                string mailSubject = mess1.Title;

                                                List<string> recepients = new List<string>();
                                                string mails = "";

                                                foreach (string fData in userss)
                                                {
                                                    if (!string.IsNullOrEmpty(fData))
                                                    {
                                                        int numberConvert = int.Parse(fData);

                                                        var usr = _repoUser.GetById(numberConvert);


                                                        if (usr != null)
                                                        {
                                                            recepients.Add(usr.Email);
                                                            mails += usr.Email + ",";
                                                        }
                                                    }
                                                }
                                                //Sending mail
                                                try
                                                {
                                                    var mailsettings = _mail.GetActive();
                                                    MailSettingsclass us = new MailSettingsclass()
                                                    {
                                                        Host = mailsettings.mailServer,
                                                        Port = Convert.ToInt32(mailsettings.mailPort),
                                                        DisplayName = mailsettings.DisplayName,
                                                        Mail = mailsettings.mailFrom,
                                                        Username = mailsettings.mailUsername,
                                                        Password = mailsettings.mailPassword,
                                                        SSL = mailsettings.protocol
                                                    };

                                                    MailRequest mailRequest = new MailRequest()
                                                    {
                                                        ToEmail = mails.TrimEnd(','),
                                                        Subject = mailSubject,
                                                        Body = mailBody,
                                                    };

                                                    if (mailsettings.IsMailValidated)
                                                    {
                                                        if (mailsettings.useWebService)
                                                        {
                                                            MailService.SendEmail(mailRequest, us);
                                                        }
                                                        else
                                                        {
                                                            EMail.Send(recepients, mailSubject, mailBody, us);
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    Logger.LogException(ex);
                                                }
                                            }
                                        }

                                        info.Passed = true;
                                        info.Message = ProjectManagementUI.Common_SaveSuccess;

                                        scope.Complete();
                                    }
                                    catch (Exception exc)
                                    {
                                        scope.Dispose();
                                        info.Passed = false;
                                        info.Message = ProjectManagementUI.Common_SaveError;

                                        Logger.LogException(exc);

                                    }
                                }
                            }
                            else
                            {
                                // The lookups disagreed about whether the resource is already on
                                // the activity, so this resource is skipped and an error is
                                // reported.
                                info.Passed = false;
                                info.Message = ProjectManagementUI.Error_ResourceAlreadyAddedActivity;
                            }
                        }
                    }



                }

            }



            return info;
        }

        #endregion
        #region Reordering
        /// <summary>
        /// Reordering activities using drag&amp;drop functionality
        /// </summary>
        /// <param name="parametar"></param>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public static GUI.Helpers.AjaxInfo ReorderActivities(string parametar)
        {

            // data structure for storing paramters that are passed and status information
            GUI.Helpers.AjaxInfo info = new GUI.Helpers.AjaxInfo();
            // communication to repository module, activities
            ActivityRepository _repo = new ActivityRepository();


            // The input is "<moved id>;<id of the row it was dropped after>;<new parent
            // id>;<target marker>". A marker that contains "project" means the item was dropped at
            // top level.
            string[] linije = parametar.Split(';');
            long? id = GuiHelpers.ParseToLong(linije[0]);
            long activityId = Convert.ToInt64(linije[0]);
            EntityDataModel.Activity moved = _repo.GetById(activityId);
            // Nothing is changed unless the moved activity exists and the session user may edit
            // activities in its project.
            if (moved == null || !SessionUserHasPermission(moved.ProjectId, PermissionConstants.ActivityEdit))
                return new GUI.Helpers.AjaxInfo { Passed = false, Message = "Not Saved" };
            long lastIndex;
            string ordinalNumberBefore;
            EntityDataModel.Activity activ = new EntityDataModel.Activity();
            EntityDataModel.Activity last = new EntityDataModel.Activity();

            // At top level, the target is the number after the row it was dropped after, whichever
            // way it moved. With no such row the target is 1. The parent is copied from that row,
            // so the moved item joins the same level.
            if (linije[3].ToString().Contains("project"))
            {
                lastIndex = Convert.ToInt64(linije[1]);

                activ = _repo.GetById(activityId);
                last = _repo.GetById(lastIndex);
                if (last != null)
                {
                    if (activ.OrdinalNumber < last.OrdinalNumber)
                    {
                        // Moving down past a row numbered 5 gives a target of 6. It is reduced to
                        // 5 further down.
                        ordinalNumberBefore = last != null ? (last.OrdinalNumber + 1).ToString() : "1";
                    }
                    else ordinalNumberBefore = last != null ? (last.OrdinalNumber + 1).ToString() : "1";
                }
                else
                    ordinalNumberBefore = last != null ? (last.OrdinalNumber + 1).ToString() : "1";
                activ.ParentId = last != null ? last.ParentId : null;

            }
            else
            {
                // Inside a parent, the new parent comes from the third part. Moving down takes the
                // number of the row dropped after, and moving up takes the number after it. For
                // example, an item numbered 2 dropped after one numbered 5 gets 5, later reduced
                // to 4. An item numbered 7 dropped after one numbered 3 gets 4.
                long tempTask = Convert.ToInt64(linije[2]);
                lastIndex = Convert.ToInt64(linije[1]);

                activ = _repo.GetById(activityId);
                last = _repo.GetById(lastIndex);
                if (last != null)
                {
                    if (activ.OrdinalNumber < last.OrdinalNumber)
                    {
                        ordinalNumberBefore = last != null ? last.OrdinalNumber.ToString() : "1";
                    }
                    else ordinalNumberBefore = last != null ? (last.OrdinalNumber + 1).ToString() : "1";
                }

                else
                    ordinalNumberBefore = last != null ? (last.OrdinalNumber + 1).ToString() : "1";

                activ.ParentId = tempTask;
            }

            // The new ParentId is saved before the numbering is checked, so it stays changed even
            // if the checks below fail.
            _repo.Save();
            int? ordinalNumberBeforeInt = GuiHelpers.ParseToInt(ordinalNumberBefore);
            // Moving down frees the moved item's old slot, so the target is shifted up by one
            // before reordering.
            if (activ.OrdinalNumber < ordinalNumberBeforeInt)
            {
                ordinalNumberBeforeInt = ordinalNumberBeforeInt - 1;
            }
            // A moved id that does not parse, or a target that is not a number, gets a failure
            // reply.
            if (!id.HasValue || !ordinalNumberBeforeInt.HasValue)
            {
                return new GUI.Helpers.AjaxInfo()
                {
                    Passed = false,
                    Message = "Unknown activity id or ordinal number passed through the pipeline!"
                };
            }


            Activity acr = activ;
            // The repository renumbers the activity and its siblings around the target number. Its
            // boolean result decides the reply.
            if (_repo.ReorderActivities(acr.Id, ordinalNumberBeforeInt.Value, false))
            {
                info.Passed = true;
                info.Message = "Saved";
            }
            else
            {
                info.Passed = false;
                info.Message = "Not Saved";
            }


            return info;
        }
        #endregion

        private void RefreshCombos()
        {
            // Currencies are loaded through the generic repository before the currency combo is
            // filled.
            var _repoCurr = new GenericRepository<Currency>(LoggedUser);
            _repoCurr.GetAll(false);

            // The currency and priority combos are filled by shared GuiHelpers routines.
            GuiHelpers.SetCurrencyComboBox(ddlCurrency);

            GuiHelpers.SetPriorityComboBox(ddlPriority);
        }

        private void LoadUserFilterCombo(long prId)
        {
            // The user filter lists project members by name. Name is used as both value and text,
            // so filtering compares names.
            List<User> users = repoUser.GetAllActiveByProjectId(prId);
            rcbUserFilter.DataSource = users;
            rcbUserFilter.DataValueField = "Name";
            rcbUserFilter.DataTextField = "Name";
            rcbUserFilter.DataBind();

            // The unassigned item is inserted at the top, and the "All" item is inserted above it
            // afterwards. The final order is All, unassigned, then the members.
            rcbUserFilter.Items.Insert(0, new Telerik.Web.UI.RadComboBoxItem(nerasporedjen, nerasporedjen));

            // Session["lang"] is read directly here, without the DefaultCulture fallback that
            // Page_Load uses, so a missing value throws.
            if (Session["lang"].ToString() == "de-DE")
            {
                // The "All" item's text depends on the language. Its value is always "0".
                rcbUserFilter.Items.Insert(0, new Telerik.Web.UI.RadComboBoxItem("Alles", "0"));
            }
            else if (Session["lang"].ToString() == "sr-Latn-RS")
            {
                rcbUserFilter.Items.Insert(0, new Telerik.Web.UI.RadComboBoxItem("Svi", "0"));
            }
            else if (Session["lang"].ToString() == "es-ES")
            {
                rcbUserFilter.Items.Insert(0, new Telerik.Web.UI.RadComboBoxItem("Todos", "0"));
            }
            else if (Session["lang"].ToString() == "hr-HR")
            {
                rcbUserFilter.Items.Insert(0, new Telerik.Web.UI.RadComboBoxItem("Svi", "0"));
            }

            else
            {
                rcbUserFilter.Items.Insert(0, new Telerik.Web.UI.RadComboBoxItem("All", "0"));
            }

            // The "All" item is selected and checked by default.
            rcbUserFilter.SelectedIndex = 0;

            if (Session["lang"].ToString() == "de-DE")
            {
                // The "All" item is found again by the same language-specific text it was given
                // above, so the two chains must stay in step.
                rcbUserFilter.FindItemByText("Alles").Checked = true;
            }
            else if (Session["lang"].ToString() == "sr-Latn-RS")
            {
                rcbUserFilter.FindItemByText("Svi").Checked = true;
            }
            else if (Session["lang"].ToString() == "es-ES")
            {
                rcbUserFilter.FindItemByText("Todos").Checked = true;
            }
            else if (Session["lang"].ToString() == "hr-HR")
            {
                rcbUserFilter.FindItemByText("Svi").Checked = true;
            }
            else
            {
                rcbUserFilter.FindItemByText("All").Checked = true;
            }
        }

        public static String getVirtualPathGantt()
        {
            // The application's virtual path without a trailing slash, so that "/Files/..." can be
            // appended. An application at the site root gives "".
            return System.Web.HttpRuntime.AppDomainAppVirtualPath.ToString().TrimEnd('/');
        }

        protected void btnKanban_Click(object sender, EventArgs e)//button for going to Kanban module
        {
            // Passing false and then calling CompleteRequest ends the request without the
            // ThreadAbortException that Response.Redirect raises when it ends the response itself.
            Response.Redirect(getVirtualPath() + "/Pages/Kanban.aspx", false);
            Context.ApplicationInstance.CompleteRequest();

        }

        protected void btnActivity_Click(object sender, EventArgs e)//button for going to Activity list module
        {
            // Goes to the activity list page of the same application, ending the request the same
            // way.
            Response.Redirect(getVirtualPath() + "/Pages/ActivityList.aspx", false);
            Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Method for conferring permissions to user roles
        /// </summary>
        private void ManagePermissions()
        {
            // hdnRoles gets the user's project role id when the user is a member. The user whose
            // Id is 1 gets "1", and everyone else gets "0". Client script reads the value from the
            // hidden field.
            EntityDataModel.UserProject userProj = repo.GetUserRoleInProjectByUserId(LoggedUser.Id, currentProject.Id);

            if (userProj != null)
            {
                hdnRoles.Value = userProj.RoleId.ToString();
            }
            else if (LoggedUser.Id == 1)
            {
                hdnRoles.Value = "1";
            }
            else
            {
                hdnRoles.Value = "0";
            }
        }

        /// <summary>
        /// Grid for documents
        /// </summary>

        protected void grdDocuments_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // The grid is given an empty list with a virtual item count of 1, so it renders its
            // structure without rows. No document rows are loaded in this handler.
            grdDocuments.AllowCustomPaging = true;
            grdDocuments.VirtualItemCount = 1;
            grdDocuments.DataSource = new List<object>();
        }



        /// <summary>
        /// Grid for project users
        /// </summary>
        /// 
        protected void grdProjectUsers_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Same empty setup for the project users grid. GetGridUsersData returns member rows as
            // JSON.
            grdProjectUsers.AllowCustomPaging = true;
            grdProjectUsers.VirtualItemCount = 1;
            grdProjectUsers.DataSource = new List<object>();
        }



        /// <summary>
        /// Grid for resources
        /// </summary>
        protected void grdResources_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Same empty setup for the resources grid. GetGridResourceData returns resource rows
            // as JSON.
            grdResources.AllowCustomPaging = true;
            grdResources.VirtualItemCount = 1;
            grdResources.DataSource = new List<object>();
        }


        /// <summary>
        /// Event when milestone toggle
        /// </summary>
        protected void chkMilestone_CheckedChanged(object sender, EventArgs e)
        {
            // Whichever way the milestone box is set, the start picker is disabled when it already
            // has a date and enabled when it has none.
            if (chkMilestone.Checked)
            {
                if ((txtStartDate.SelectedDate != null && txtEndDate.SelectedDate != null) || (txtStartDate.SelectedDate != null && txtEndDate.SelectedDate == null))
                {
                    txtStartDate.Enabled = false;
                }
                else if ((txtStartDate.SelectedDate == null && txtEndDate.SelectedDate != null) || (txtStartDate.SelectedDate != null && txtEndDate.SelectedDate != null) || (txtStartDate.SelectedDate == null && txtEndDate.SelectedDate == null))
                {
                    txtStartDate.Enabled = true;
                }
            }
            else
            {
                if ((txtStartDate.SelectedDate != null && txtEndDate.SelectedDate != null) || (txtStartDate.SelectedDate != null && txtEndDate.SelectedDate == null))
                {
                    txtStartDate.Enabled = false;
                }
                else if ((txtStartDate.SelectedDate == null && txtEndDate.SelectedDate != null) || (txtStartDate.SelectedDate != null && txtEndDate.SelectedDate != null) || (txtStartDate.SelectedDate == null && txtEndDate.SelectedDate == null))
                {
                    txtStartDate.Enabled = true;
                }
            }
        }


        #region "Saving data transfer object for view"
        protected void btnSave_OnClick(object source, EventArgs e)
        {

        }

        protected void btnCancel_OnClick(object sender, EventArgs e)
        {

        }

        #endregion

        #region Modal Task Information

        /// <summary>
        /// Event when save button is clicked
        /// </summary>
        protected void BtnSaveClick(object source, EventArgs e)
        {

        }
        #endregion

        #region Modal Users

        /// <summary>
        /// Event when save button is clicked
        /// </summary>
        protected void BtnSaveClick1(object source, EventArgs e)
        {


        }
        /// <summary>
        /// Event when new button is clicked
        /// </summary>
        protected void BtnNewClick1(object source, EventArgs e)
        {

        }
        #endregion

        #region Modal Resources

        /// <summary>
        /// Event when save button is clicked
        /// </summary>
        protected void BtnSaveClick2(object source, EventArgs e)
        {

        }

        #endregion

        #region Modal Comments

        /// <summary>
        /// Event when save button is clicked
        /// </summary>
        protected void BtnSaveClick6(object source, EventArgs e)
        {

        }

        /// <summary>
        /// Event when new button is clicked
        /// </summary>
        protected void BtnNewClick2(object source, EventArgs e)
        {

        }
        #endregion

        #region Modal Delete Confirmation

        /// <summary>
        /// Event when save button is clicked
        /// </summary>
        protected void BtnDeleteClick(object source, EventArgs e)
        {

        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }


        #endregion

        protected void btnAddUser_onserverclick(object source, EventArgs e)
        {
            if (radAddUserAutocomplete.Entries != null)
            {
                int nothing = radAddUserAutocomplete.Entries.Count;
            }
        }

        /// <summary>
        /// Event when User is deleted from the activity
        /// </summary>
        protected void grdProjectUsers_OnItemCommand(object source, GridCommandEventArgs e)
        {

        }


        protected void grdResources_ItemCommand(object source, GridCommandEventArgs e)
        {

        }

        protected void grdResources_OnItemDataBound(object source, Telerik.Web.UI.GridItemEventArgs e)
        {

        }
        protected void grdDocuments_ItemCommand(object source, GridCommandEventArgs e)
        {

        }


        protected void grdProjectUsers_ItemCreated(object sender, Telerik.Web.UI.GridItemEventArgs e)
        {
            if (e.Item is Telerik.Web.UI.GridDataItem)
            {
                Telerik.Web.UI.GridDataItem dataItem = (Telerik.Web.UI.GridDataItem)e.Item;

                // The first control of the "UserDeleteColumn" cell is cast to a LinkButton. The
                // cast throws if that control is anything else.
                LinkButton removeUserBtn = (LinkButton)dataItem["UserDeleteColumn"].Controls[0];

                if (removeUserBtn != null)
                {
                    // The client-side deleteUserFromActivity function gets the row's "ID" data
                    // key. Returning its value from onclick lets a false result stop the
                    // LinkButton's postback.
                    removeUserBtn.Attributes.Add("onclick", "return deleteUserFromActivity('" + dataItem.GetDataKeyValue("ID")?.ToString() + "')");

                }
            }
        }

        protected void grdProjectUsers_ItemDataBound(object sender, GridItemEventArgs e)
        {
        }

        protected void btnKanbanOld_Click(object sender, EventArgs e)
        {
            // Opens the older Kanban page, ending the request without a thread abort.
            Response.Redirect(getVirtualPath() + "/Pages/KanbanOld.aspx", false);
            Context.ApplicationInstance.CompleteRequest();
        }

    }
}
