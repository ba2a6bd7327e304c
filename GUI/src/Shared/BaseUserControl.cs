using ProjectManagement.Model.EntityDataModel;
using Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using GUI.Helpers;
using Utilities.IO;

namespace GUI.Shared
{
    /// <summary>
    /// Base User Control used for most user controls used.
    /// </summary>
    public class BaseUserControl : UserControl
    {
        private Project _currentProject;
        protected string exportTitle = string.Empty;

        public string getVirtualPath()
		{
            return HttpRuntime.AppDomainAppVirtualPath.ToString().TrimEnd('/');
		}

		/// <summary>
		/// Field containing the DefaultMaster object parsed from the Master object of the
		/// child page in case the page is from the default site master, either directly or via tje ErrorMaster
		/// </summary>
		public DefaultMaster DefaultMasterPage
        {
            get
            {
                return (Page.Master.Master as DefaultMaster ?? Page.Master.Master.Master as DefaultMaster);
            }
        }

        /// <summary>
        /// Gets the logged in <see cref="User"/> object from the session.
        /// </summary>
        protected User LoggedUser
        {
            get
            {                
                return Session["CurrentUser"] == null ? null : Session["CurrentUser"] as User;
            }
        }

        /// <summary>
        /// Gets the list of <see cref="Permission"/> objects from the session.
        /// </summary>
        protected List<Permission> Permissions
        {
            get { return Session["Permisions"] == null ? null : Session["Permisions"] as List<Permission>; }
        }

        /// <summary>
        /// Gets the currently selected <see cref="Project"/> from the session.
        /// </summary>
        protected Project currentProject
        {
            get { return Session["CurrentProject"] == null ? null : Session["CurrentProject"] as Project; }
            set { _currentProject = value; Session["CurrentProject"] = value; }
        }
       

        /// <summary>
        /// Gets the currently selected <see cref="Task"/> from the session.
        /// </summary>
        protected Task currentTask
        {
            get { return Session["CurrentTask"] == null ? null : Session["CurrentTask"] as Task; }
        }

        /// <summary>
        /// Gets the currently selected <see cref="Activity"/> from the session.
        /// </summary>
        protected Activity currentActivity
        {
            get { return Session["CurrentActivity"] == null ? null : Session["CurrentActivity"] as Activity; }
        }

	    /// <summary>
	    /// Gets the currently selected <see cref="Milestone"/> from the session.
	    /// </summary>
	    protected Milestone currentMilestone
	    {
		    get { return Session["CurrentMilestone"] == null ? null : Session["CurrentMilestone"] as Milestone; }
	    }

        /// <summary>
        /// Gets the currently selected <see cref="Problem"/> from the session.
        /// </summary>
        protected Problem currentProblem
        {
            get { return Session["CurrentProblem"] == null ? null : Session["CurrentProblem"] as Problem; }
        }

        /// <summary>
        /// Gets the currently selected <see cref="Risk"/> from the session.
        /// </summary>
        protected Risk currentRisk
        {
            get { return Session["CurrentRisk"] == null ? null : Session["CurrentRisk"] as Risk; }
        }

        /// <summary>
        /// Gets the currently selected <see cref="Alteration"/> from the session.
        /// </summary>
        protected Alteration currentAlteration
        {
            get { return Session["CurrentAlteration"] == null ? null : Session["CurrentAlteration"] as Alteration; }
        }

        protected Expense currentExpense
        {
            get { return Session["CurrentExpense"] == null ? null : Session["CurrentExpense"] as Expense; }
        }

        /// <summary>
        /// Causes a redirect with relative path.
        /// </summary>
        /// <param name="error">String value representing the error message to pass to the error page, if any</param>
        public void RedirectToErrorPage(string error)
        {
            Logger.LogException(Server.GetLastError());
            Response.Redirect(getVirtualPath() + "/ErrorPage.aspx?err=" + error, false);
            Context.ApplicationInstance.CompleteRequest();
        }


        /// <summary>
        /// Displays a pop-up with a specific message and error passed as parameters.
        /// </summary>
        /// <param name="message">Message to show.</param>
        /// <param name="error">Value indicating if the message is error message.</param>
        internal void ShowPopup(string message, bool error)
		{
            string reveal = string.Format(@"
                    $(document).ready(function() {{
						$('#reveal-title').html('{0}');						
						$('#reveal-text').html('{1}');
                        $('#divMessageBox').foundation('reveal', 'open');
                    }});
                    ", (error == false) ? ProjectManagementUI.Common_Info : ProjectManagementUI.Common_Error, Microsoft.Security.Application.Encoder.JavaScriptEncode(message, false));
                    DefaultMasterPage.MessageBoxPanel.ResponseScripts.Add(reveal);
		}


        /// <summary>
        /// Returns a link representing the current query string with added parametar ln
        /// and value specified in the parametar lang
        /// </summary>
        /// <param name="lang">The value for key ln to be appended to the existing query string.</param>
        /// <returns>
        /// String value containing the parsed Url
        /// </returns>
        public string GetLangLink(string lang)
        {
            string newQS = "?ln=" + lang;

            foreach (string key in (Request.QueryString).AllKeys)
            {
                if (key != "ln")
                {
                    newQS += "&" + key + "=" + Request.QueryString[key].ToString();
                }
            }
            
            return newQS;
        }

        /// <summary>
        /// Gets the value for the key resource specified in the resKey parametar.
        /// </summary>
        /// <param name="resKey">Key for the resource to be extracted.</param>
        /// <returns>String value representing the resource specified in the resKey.</returns>
        public string GetLexicalItem(string resKey)
        {
            return LexManager2.Instance.GetItem(resKey, new CultureInfo(Session["lang"].ToString()));
        }

        #region Override Events

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }
        #endregion

        #region Export events

        protected virtual void ExportPdf(RadGrid grid, string title, bool exportAllData)
        {
            grid.ExportSettings.Pdf.DefaultFontFamily = "Arial Unicode MS"; 
            ConfigureExport(grid, exportAllData);
            grid.ExportSettings.Pdf.PageTitle = title;
            grid.ExportSettings.Pdf.ForceTextWrap = true;
            grid.ExportSettings.Pdf.PageTitle = title;
            grid.MasterTableView.ExportToPdf();
        }

        private void ConfigureExport(RadGrid grid, bool exportAllData)
        {
            grid.MasterTableView.GetColumn("DeleteColumn").Visible = false;
            grid.MasterTableView.GetColumn("SelectColumn").Visible = false;
            grid.ExportSettings.ExportOnlyData = true;
            grid.ExportSettings.OpenInNewWindow = true;
            grid.ExportSettings.IgnorePaging = exportAllData;
        }

        protected void ExportExcel(RadGrid grid, string title, bool exportAllData)
        {
            exportTitle = title;
            ConfigureExport(grid, exportAllData);
            grid.MasterTableView.ExportToExcel();
        }

        protected void ExportWord(RadGrid grid, string title, bool exportAllData)
        {
            exportTitle = title;
            ConfigureExport(grid, exportAllData);
            grid.MasterTableView.ExportToWord();
        }

        #endregion

        #region Check Permissions

        /// <summary>
        /// Validates page permission.
        /// </summary>
        /// <param name="userPermissions">List of <see cref="Permission"/>objects from the session.</param>
        /// <param name="permissions">String value representing the permissions to validate against.</param>
        public void CheckPagePermission(List<Permission> userPermissions, string permissions)
        {
            //Validate if permission is granted
            if (!Helpers.GuiHelpers.UserHasPermissions(userPermissions, permissions)) //If user don't have permissions redirect        
                RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
        }

        #endregion


        #region Grid events

        protected void OnGridExporting(object source, GridExportingArgs e)
        {
            e.ExportOutput = e.ExportOutput.Replace("<body>", string.Format("<body>{0}", exportTitle));
        }

        #endregion
    }
}
