/*
 * Serves as the base class for the application's Web Forms pages. It picks the request culture
 * from the "ln" query value, then stores it in a cookie and in Session["lang"] so that
 * InitializeCulture can apply it on later requests. Its session-backed properties give pages the
 * logged user, the permissions and the current project, task, milestone and similar entities; the
 * static helpers give page web methods the same user and permission checks through
 * HttpContext.Current. It also holds the error and login redirects, toastr popups sent through a
 * master page's MessageBoxPanel, and RadGrid export setup, where ExportExcel and ExportWord leave
 * a title in exportTitle for OnGridExporting to insert.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System.Globalization;
using System.Threading;
using GUI.Helpers;
using Resources;
using System.Transactions;
using LicenceValidator;
using System.Drawing;
using System.Web.UI.WebControls;
using System.DirectoryServices.AccountManagement;
using Utilities.Config;
using System.Text;
using Newtonsoft.Json;
using System.Data.Entity;
using System.Web.Services;
using ProjectManagement.Model.Constants;




namespace GUI.Shared
{
    public class BasePage : System.Web.UI.Page
    {
        public const string ServerError = "error_server";
        public const string InvalidPermission = "error_invalid_permission";
        private ProjectManagement.Model.EntityDataModel.Project _currentProject;
        private ProjectManagement.Model.EntityDataModel.Task _currentTask;
        private ProjectManagement.Model.EntityDataModel.Milestone _currentMilestone;
        private ProjectManagement.Model.EntityDataModel.Problem _currentProblem;
        private ProjectManagement.Model.EntityDataModel.Risk _currentRisk;
        private ProjectManagement.Model.EntityDataModel.Alteration _currentAlteration;
        private ProjectManagement.Model.EntityDataModel.Expense _currentExpense;
        private ProjectManagement.Model.EntityDataModel.ProjectSetting _currentSettings;
        /// <summary>
        /// Title set by ExportExcel and ExportWord and read by OnGridExporting during the same
        /// export; it stays empty for PDF, which takes its title from the export settings instead.
        /// </summary>
        protected string exportTitle = String.Empty;

        public BasePage()
        {
            // Wires the language switch to PreInit, so it runs on every page derived from this
            // class without each page registering it.
            PreInit += new EventHandler(Page_PreInit);
        }

        private void Page_PreInit(object sender, EventArgs e)
        {
            // Runs only when the query carries a non-empty "ln" value; otherwise the culture comes
            // only from Session["lang"] in InitializeCulture.
            if (Request.QueryString["ln"] != null && !String.IsNullOrEmpty(Request.QueryString["ln"].ToString()))
            {
                // The cookie name carries the configured ApplicationId, so several installs on one
                // host keep separate language cookies.
                var cookieName = "PMSLanguage" + ConfigurationReader.Get("ApplicationId");
                var lang = "sr-Latn-RS";
                // Maps short codes to culture names, for example "ena" to "en-AU"; an unknown code
                // keeps the sr-Latn-RS default set above.
                switch (Request.QueryString["ln"])
                {
                    case "lt":
                        lang = "sr-Latn-RS";
                        break;
                    case "en":
                        lang = "en-US";
                        break;
                    case "ena":
                        lang = "en-AU";
                        break;
                    case "de":
                        lang = "de-DE";
                        break;
                    case "hr":
                        lang = "hr-HR";
                        break;
                    case "es":
                        lang = "es-ES";
                        break;
                    case "sl":
                        lang = "sl-SI";
                        break;
                    case "it":
                        lang = "it-IT";
                        break;
                }
                var cul = new CultureInfo(lang);
                // Setting the thread cultures here makes the new language take effect on this
                // request, not only on the next one.
                Thread.CurrentThread.CurrentCulture = cul;
                Thread.CurrentThread.CurrentUICulture = cul;
                // Only clears the incoming copy of the cookie; the browser's copy is replaced by
                // the cookie appended to the response below.
                Request.Cookies.Remove(cookieName);
                HttpCookie cookie = new HttpCookie(cookieName);
                cookie.Values.Add("lang", lang);
                // DateTime.MaxValue makes the cookie persistent, so the choice survives browser
                // restarts.
                cookie.Expires = DateTime.MaxValue;
                Response.AppendCookie(cookie);
                // Session["lang"] is what InitializeCulture and GetLexicalItem read on later
                // requests.
                Session["lang"] = lang;

            }
        }

        protected override void InitializeCulture()
        {
            // Without a session language the thread keeps whatever culture the base page setup
            // chooses.
            if (Session["lang"] != null)
            {
                var lang = new CultureInfo(Session["lang"].ToString());
                Thread.CurrentThread.CurrentCulture = lang;
                Thread.CurrentThread.CurrentUICulture = lang;
            }
            base.InitializeCulture();
        }

        /// <summary>
        /// Builds a query string that switches language and keeps every other parameter; with a
        /// current query of "?pid=5&amp;ln=de", GetLangLink("en") returns "?ln=en&amp;pid=5".
        /// </summary>
        public string GetLangLink(string lang)
        {
            var restquery = "?ln=" + lang;
            foreach (var key in Request.QueryString.AllKeys)
            {
                if (key != "ln")
                {
                    // Values are appended as read from the request, without re-encoding.
                    restquery += "&" + key + "=" + Request.QueryString[key].ToString();
                }
            }
            return restquery;
        }

        /// <summary>
        /// Returns the NumberOfProjects result of the licence validator for this application's
        /// virtual path.
        /// </summary>
        protected int brojprojekata()
        {
            LicenceValidator.LicenceValidatordll provera = new LicenceValidatordll();
            return provera.NumberOfProjects(this.getVirtualPath());
        }

        /// <summary>
        /// Returns the NumberOfUsers result of the licence validator for this application's virtual
        /// path.
        /// </summary>
        protected int brojkorisnika()
        {
            LicenceValidator.LicenceValidatordll provera = new LicenceValidatordll();
            return provera.NumberOfUsers(this.getVirtualPath());
        }
        protected User LoggedUser
        {
            get
            {
                // Null both when no user is in session and when the stored object is not a User.
                if (Session["CurrentUser"] != null)
                    return Session["CurrentUser"] as User;

                return null;
            }
        }

        /// <summary>The logged user for the static web methods of a page, which have no page instance.</summary>
        protected static User GetSessionUser()
        {
            return HttpContext.Current.Session["CurrentUser"] as User;
        }

        protected static bool CanAccessProject(long projectId)
        {
            // Looks the project up by id and lets BusinessLogicHelper.CanSeeProject decide for the
            // session user, so this check and the page checks share one rule.
            return BusinessLogicHelper.CanSeeProject(new ProjectRepository().GetById(projectId), GetSessionUser());
        }

        protected static bool CanAccessActivity(long activityId)
        {
            // An unknown activity id gives false; a known one is judged by the access rule of its
            // project.
            Activity activity = new ActivityRepository().GetById(activityId);
            return activity != null && CanAccessProject(activity.ProjectId);
        }

        /// <summary>
        /// True when the logged user may see the project and holds one of the permissions on it, by the role rule of
        /// the pages' ManagePermissions: the role held on the project, else an administrator's own role, else User.
        /// </summary>
        protected static bool SessionUserHasPermission(long projectId, string permissions)
        {
            // The user is read only after this access check has passed.
            if (!CanAccessProject(projectId))
                return false;
            User user = GetSessionUser();
            UserProject userProject = new ProjectRepository().GetUserProjectById(user.Id, projectId);
            // Example: with no UserProject row, an administrator keeps the Admin role and any
            // other user falls back to ERole.User; with a row, the row's RoleId wins.
            long roleId = userProject != null ? userProject.RoleId : user.RoleId == (long)ERole.Admin ? user.RoleId : (long)ERole.User;
            return new RolePermissionRepository().GetRolePermissions(roleId).UserHasPermissions(permissions);
        }

        /// <summary>Cleans the stored rich text of notes for display; one shared instance, as its Sanitize is thread-safe.</summary>
        protected static readonly Ganss.Xss.HtmlSanitizer NoteSanitizer = new Ganss.Xss.HtmlSanitizer();

        /// <summary>True when the logged user wrote the update; its page shows the delete link to the author alone.</summary>
        protected static bool IsSessionUserAuthor(long createdBy)
        {
            User user = GetSessionUser();
            // False when nobody is in session, so anonymous calls never count as the author.
            return user != null && createdBy == user.Id;
        }

        protected List<Permission> Permissions
        {
            get
            {
                // The session key is spelled "Permisions"; code that fills the list must use that
                // same key.
                if (Session["Permisions"] != null)
                    return Session["Permisions"] as List<Permission>;

                return null;
            }
        }

        /// <summary>
        /// Session-backed current project shared across the pages of one session.
        /// </summary>
        protected ProjectManagement.Model.EntityDataModel.Project currentProject
        {
            get
            {
                // When "pid" is in the query, the getter returns whatever Session holds, which is
                // null if no project has been stored yet; only without both does it fall back to
                // the per-page field.
                if (Session["CurrentProject"] != null || !string.IsNullOrEmpty(Request.QueryString["pid"]))
                {
                    _currentProject = (Session["CurrentProject"] as ProjectManagement.Model.EntityDataModel.Project);
                    return _currentProject;
                }
                else
                {
                    // The empty Project created here lives only in this page instance and is not
                    // written to Session.
                    return _currentProject ?? (_currentProject = new ProjectManagement.Model.EntityDataModel.Project());
                }

            }
            set
            {
                Session["CurrentProject"] = value;
                _currentProject = value;
            }
        }

        protected ProjectManagement.Model.EntityDataModel.Milestone currentMilestone
        {
            get
            {
                // The same pattern holds for the milestone, task, problem, risk, alteration,
                // expense and settings properties: Session wins, else a per-page empty entity is
                // created lazily.
                if (Session["CurrentMilestone"] != null)
                {
                    _currentMilestone = (Session["CurrentMilestone"] as ProjectManagement.Model.EntityDataModel.Milestone);
                    return _currentMilestone;
                }
                else
                {
                    // Changes to this fallback entity are lost after the request unless the setter
                    // is used, since only the setter writes Session.
                    return _currentMilestone ??
                           (_currentMilestone = new ProjectManagement.Model.EntityDataModel.Milestone());
                }

            }
            set
            {
                // Writes Session and the field together, so reads in the same request and in later
                // requests agree.
                Session["CurrentMilestone"] = value;
                _currentMilestone = value;
            }
        }

        protected ProjectManagement.Model.EntityDataModel.Task currentTask
        {
            get
            {
                if (Session["CurrentTask"] != null)
                {
                    _currentTask = (Session["CurrentTask"] as ProjectManagement.Model.EntityDataModel.Task);
                    return _currentTask;
                }
                else
                {
                    return _currentTask ?? (_currentTask = new ProjectManagement.Model.EntityDataModel.Task());
                }

            }
            set
            {
                Session["CurrentTask"] = value;
                _currentTask = value;
            }
        }

        protected ProjectManagement.Model.EntityDataModel.Problem currentProblem
        {
            get
            {
                if (Session["CurrentProblem"] != null)
                {
                    _currentProblem = (Session["CurrentProblem"] as ProjectManagement.Model.EntityDataModel.Problem);
                    return _currentProblem;
                }
                else
                {
                    return _currentProblem ?? (_currentProblem = new ProjectManagement.Model.EntityDataModel.Problem());
                }

            }
            set
            {
                Session["CurrentProblem"] = value;
                _currentProblem = value;
            }
        }

        protected ProjectManagement.Model.EntityDataModel.Risk currentRisk
        {
            get
            {
                if (Session["CurrentRisk"] != null)
                {
                    _currentRisk = (Session["CurrentRisk"] as ProjectManagement.Model.EntityDataModel.Risk);
                    return _currentRisk;
                }
                else
                {
                    return _currentRisk ?? (_currentRisk = new ProjectManagement.Model.EntityDataModel.Risk());
                }

            }
            set
            {
                Session["CurrentRisk"] = value;
                _currentRisk = value;
            }
        }

        protected ProjectManagement.Model.EntityDataModel.Alteration currentAlteration
        {
            get
            {
                if (Session["CurrentAlteration"] != null)
                {
                    _currentAlteration = (Session["CurrentAlteration"] as ProjectManagement.Model.EntityDataModel.Alteration);
                    return _currentAlteration;
                }
                else
                {
                    return _currentAlteration ??
                           (_currentAlteration = new ProjectManagement.Model.EntityDataModel.Alteration());
                }

            }
            set
            {
                Session["CurrentAlteration"] = value;
                _currentAlteration = value;
            }
        }

        protected ProjectManagement.Model.EntityDataModel.Expense currentExpense
        {
            get
            {
                if (Session["CurrentExpense"] != null)
                {
                    _currentExpense = (Session["CurrentExpense"] as ProjectManagement.Model.EntityDataModel.Expense);
                    return _currentExpense;
                }
                else
                {
                    return _currentExpense ?? (_currentExpense = new ProjectManagement.Model.EntityDataModel.Expense());
                }

            }
            set
            {
                Session["CurrentExpense"] = value;
                _currentExpense = value;
            }
        }

        protected ProjectManagement.Model.EntityDataModel.ProjectSetting currentSettings
        {
            get
            {
                if (Session["CurrentSettings"] != null)
                {
                    _currentSettings = (Session["CurrentSettings"] as ProjectManagement.Model.EntityDataModel.ProjectSetting);
                    return _currentSettings;
                }
                else
                {
                    return _currentSettings ??
                           (_currentSettings = new ProjectManagement.Model.EntityDataModel.ProjectSetting());
                }

            }
            set
            {
                Session["CurrentSettings"] = value;
                _currentSettings = value;
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }
        protected override void OnError(EventArgs e)
        {
            base.OnError(e);
        }

        public DefaultMaster DefaultMasterPage
        {
            get
            {
                // Looks for DefaultMaster two levels up the master chain, then three; the page
                // must sit under at least two nested masters, and the result is null when neither
                // level is a DefaultMaster.
                return this.Master.Master as DefaultMaster ?? this.Master.Master.Master as DefaultMaster;
            }
        }
        public string getVirtualPath()
        {
            // Trims the trailing slash so that paths such as "/ErrorPage.aspx" can be appended
            // directly; a root application "/" becomes "" and "/pms/" becomes "/pms".
            return HttpRuntime.AppDomainAppVirtualPath.ToString().TrimEnd('/');
        }

        public void RedirectToErrorPage(string error)
        {
            // Passing true ends the response here, so the rest of the page does not run after a
            // failed check.
            this.Response.Redirect(this.getVirtualPath() + "/ErrorPage.aspx?err=" + error, true);
            this.Context.ApplicationInstance.CompleteRequest();
        }

        public void RedirectToErrorPageGantt(string error)
        {
            // Passing false lets the page code go on running after this call; CompleteRequest only
            // skips the remaining pipeline events, so callers should return right after it.
            this.Response.Redirect(this.getVirtualPath() + "/GanttErrorPage.aspx?err=" + error, false);
            this.Context.ApplicationInstance.CompleteRequest();
        }

        public void RedirectLoginPage()
        {
            // Same non-ending redirect as the Gantt error page: the caller must stop its own work
            // after calling it.
            this.Response.Redirect(this.getVirtualPath() + "/Login.aspx", false);
            this.Context.ApplicationInstance.CompleteRequest();
        }

        public String GetLexicalItem(String resKey)

        {

            // Returns an empty string when no session language is set, even if the thread culture
            // was chosen another way.
            if (Session["lang"] != null)
            {
                return LexManager2.Instance.GetItem(resKey, new CultureInfo(Session["lang"].ToString()));
            }
            return "";
        }

        internal void ShowPopup(string message, bool error = false)
        {

            var script = "";
            if (error)
            {
                // Doubled braces in the format string emit literal braces; the message is
                // JavaScript-encoded without wrapping quotes, so it sits inside the single quotes
                // of the toastr call.
                script = string.Format(@"
                    $(document).ready(function() {{
                        toastr.error('{1}', '{0}');
                    }});
                    ", (error ? ProjectManagementUI.Common_Error : ProjectManagementUI.Common_Info), Microsoft.Security.Application.Encoder.JavaScriptEncode(message, false));
            }
            else
            {
                script = string.Format(@"
                    $(document).ready(function() {{
                        toastr.success('{1}', '{0}');
                    }});
                    ", (error ? ProjectManagementUI.Common_Error : ProjectManagementUI.Common_Info), Microsoft.Security.Application.Encoder.JavaScriptEncode(message, false));
            }
            ((Master as GanttWindow)?.MessageBoxPanel ?? DefaultMasterPage.MessageBoxPanel).ResponseScripts.Add(script);
        }

        /// <summary>
        /// Same as ShowPopup but with the error flag required.
        /// </summary>
        internal void ShowPopupAc(string message, bool error)
        {
            ShowPopup(message, error);
        }

        private void ConfigureExport(RadGrid grid, bool exportAllData)
        {
            // These two columns are hidden without a check, unlike the optional columns below, so
            // every grid exported here is expected to define them.
            grid.MasterTableView.GetColumn("DeleteColumn").Visible = false;
            grid.MasterTableView.GetColumn("SelectColumn").Visible = false;
            // Optional columns are swapped for their text twins (IsClosedTekst,
            // PriorityColumnText), which the grid must then also define.
            if (grid.MasterTableView.Columns.FindByUniqueNameSafe("IsClosedColumn") != null)
            {
                grid.MasterTableView.GetColumn("IsClosedColumn").Visible = false;
                grid.MasterTableView.GetColumn("IsClosedTekst").Visible = true;
            }

            if (grid.MasterTableView.Columns.FindByUniqueNameSafe("RbrColumn") != null)
            {
                grid.MasterTableView.GetColumn("RbrColumn").Visible = false;

            }
            if (grid.MasterTableView.Columns.FindByUniqueNameSafe("PriorityColumn") != null)
            {
                grid.MasterTableView.GetColumn("PriorityColumn").Visible = false;
                grid.MasterTableView.GetColumn("PriorityColumnText").Visible = true;

            }

            grid.ExportSettings.ExportOnlyData = true;
            grid.ExportSettings.OpenInNewWindow = true;
            // True exports every row; false exports only the page currently shown.
            grid.ExportSettings.IgnorePaging = exportAllData;
            grid.BorderColor = Color.Black;
            grid.GridLines = GridLines.Both;
            grid.BorderStyle = BorderStyle.Solid;
            grid.BorderWidth = Unit.Pixel(1);

        }

        protected virtual void ExportPdf(RadGrid grid, string title, bool exportAllData)
        {
            // A wide Unicode font is set before export so that non-Latin characters print in the
            // PDF.
            grid.ExportSettings.Pdf.DefaultFontFamily = "Arial Unicode MS";
            // Column and border setup runs before the PDF-specific title and wrapping, then the
            // export starts.
            this.ConfigureExport(grid, exportAllData);
            grid.ExportSettings.Pdf.PageTitle = title;
            grid.ExportSettings.Pdf.ForceTextWrap = true;
            grid.MasterTableView.ExportToPdf();
        }
        protected void ExportExcel(RadGrid grid, string title, bool exportAllData)
        {
            // The title is kept for OnGridExporting, which puts it into the HTML body when the
            // output is produced.
            this.exportTitle = title;
            this.ConfigureExport(grid, exportAllData);
            grid.MasterTableView.ExportToExcel();
        }
        protected void ExportWord(RadGrid grid, string title, bool exportAllData)
        {
            this.exportTitle = title;
            this.ConfigureExport(grid, exportAllData);
            grid.MasterTableView.ExportToWord();
        }
        protected void OnGridExporting(object source, GridExportingArgs e)
        {
            // Inserts the stored title as raw markup after each "<body>" tag; output without that
            // exact tag is left unchanged. The grid's exporting event must be wired to this
            // handler for the title to appear.
            e.ExportOutput = e.ExportOutput.Replace("<body>", String.Format("<body>{0}", this.exportTitle));
        }

        /// <summary>
        /// Provera prava korisnika na trenutnom projektu
        /// </summary>
        /// <param name="userPermissions">Popis prava korisnika</param>
        /// <param name="permissions">Pravo / Prava koja se traze</param>
        public void CheckPagePermission(List<Permission> userPermissions, string permissions)
        {
            // Delegates the permission test to GuiHelpers.UserHasPermissions; on failure the
            // ending redirect stops the page.
            if (!GuiHelpers.UserHasPermissions(userPermissions, permissions))
            {
                this.RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
            }
        }

        internal void GetUsersValue1()
        {
            // Builds a client script in pieces: the interpolated parts hold the statement text and
            // the plain strings between them hold the braces, joined in order below.
            var users = $@"

$(document).ready(function()

";
            var users1 = "{{";
            var users2 = $@"

$('.checkBoxList input').each(function ()

";
            var users3 = "{";
            var users4 = $@"
alert('Poceo da pregledam');
            var checkBoxSelectedItems = new Array();
            var values = '';
            if (this.checked)

";
            var users5 = "{";
            var users6 = $@"
checkBoxSelectedItems.push($(this).value);
                   values = values + $('label[for=' + this.id + ']').text() + ';';

";
            var users7 = "}";
            // The hidden field is addressed by its generated client id, which depends on the
            // master content placeholder names; renaming them changes this id.
            var users8 = $@"
var izabrani = values;
            alert(izabrani);
            $('#MainContentPlaceHolder_Content_FormPlaceHolder_hdnSelectedUsers').val($('#MainContentPlaceHolder_Content_FormPlaceHolder_hdnSelectedUsers').val()+izabrani);
            
";
            var users9 = "});";
            var users10 = $@"
        var pregled=$('#MainContentPlaceHolder_Content_FormPlaceHolder_hdnSelectedUsers').val();
        alert(pregled);

";
            var users11 = "}});";

            // On document ready the script walks the checkboxes in .checkBoxList, collects the
            // label text of each checked one followed by ";", appends it to the hidden field and
            // shows alerts along the way.
            var script = users + users1 + users2 + users3 + users4 + users5 + users6 + users7 + users8 + users9 + users10 + users11;


            // Unlike ShowPopup, this always uses DefaultMasterPage's panel, so it needs a page
            // under DefaultMaster.
            DefaultMasterPage.MessageBoxPanel.ResponseScripts.Add(script);





        }
    }
}
