using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System.Globalization;
using Resources;
using Telerik.Web.UI;

namespace GUI
{
    /// <summary>
    /// Master page for the Gantt window. It keeps the current project in session and offers popups,
    /// the login redirect and lexical lookups to its content pages.
    /// </summary>
    public class GanttWindow : System.Web.UI.MasterPage
    {
        protected RadStyleSheetManager RadStyleSheetManager1;
        protected ContentPlaceHolder head;
        protected HtmlForm form1;
        protected RadScriptManager PMRadScriptManager;
        protected ContentPlaceHolder NavigationPlaceHolder;
        protected GUI.Controls.MainNavigation MainNavigation;
        protected ContentPlaceHolder MainContentPlaceHolder;
        protected RadAjaxPanel pnlUpdateMessageBox;
        protected RadWindowManager RadWindowManager1;

        /// <summary>
        /// Specifies the current project.
        /// </summary>
        private Project _currentProject;


        /// <summary>
        /// Accessor for the <see cref="RadAjaxPanel"/>.
        /// </summary>        
        /// <value><see cref="RadAjaxPanel"/>.</value>
        public RadAjaxPanel MessageBoxPanel
        {
            get { return pnlUpdateMessageBox; }
        }

        /// <summary>
        /// Gets or sets the current project.
        /// </summary>
        protected Project currentProject
        {
            get
            {
                // The session copy always wins over the cached field, so a project set by another
                // page in the same session is picked up here.
                if (Session["CurrentProject"] != null)
                {
                    _currentProject = Session["CurrentProject"] as Project;
                    return _currentProject;
                }
                else
                {
                    // With no project in session, an empty Project is created once per request, so
                    // callers never receive null from this getter.
                    if (_currentProject == null)
                        _currentProject = new Project();
                    return _currentProject;
                }
            }
            set
            {
                // A null value clears the session entry, and the next read then falls back to an
                // empty Project.
                Session["CurrentProject"] = value;
                _currentProject = value;
            }
        }



        /// <summary>
        /// Called when the <see cref="Page"/> is loaded into the control hierarchy.
        /// </summary>
        /// <param name="sender">A <see cref="Object"/> that contains the event data.</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the virtual path of the application.
        /// </summary>
        /// <returns>string the virtual path.</returns>
        public string getVirtualPath()
        {
            // TrimEnd strips the trailing slash, so the result can be joined with paths that start
            // with "/". At the site root "/" becomes "", which yields "/Login.aspx" and not
            // "//Login.aspx".
            return HttpRuntime.AppDomainAppVirtualPath.ToString().TrimEnd('/');
        }


        protected void PMRadScriptManager_OnAsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
        {
            // Async postback failures all show this fixed text, so exception details never reach
            // the browser.
            PMRadScriptManager.AsyncPostBackErrorMessage = "An unspecified error occurred.";
        }

        /// <summary>
        /// Shows a popup messagebox with the submitted message.
        /// </summary>
        /// <param name="message">Message to show.</param>
        /// <param name="error">true if an error has occurred, false if it is a info message.</param>
        internal void ShowPopup(string message, bool error)
        {
            // Braces are doubled because String.Format treats single braces as placeholders. The
            // message is JavaScript-encoded because it is placed inside a single-quoted script
            // string. The title comes from the resource file and is not encoded.
            String script = String.Format(@"
                    $(document).ready(function() {{
						$('#reveal-title').html('{0}');						
						$('#reveal-text').html('{1}');
                        $('#divMessageBox').reveal();
                    }});
                    ", (error ? ProjectManagementUI.Common_Error : ProjectManagementUI.Common_Info),
                        Microsoft.Security.Application.Encoder.JavaScriptEncode(message, false));
            // The script runs on the client after the Ajax panel's response, so this only works on
            // requests that the panel handles or renders.
            MessageBoxPanel.ResponseScripts.Add(script);
        }


        /// <summary>
        /// Redirects the user to the login page
        /// </summary>
        public void RedirectLoginPage()
        {
            // Passing false and then calling CompleteRequest ends the request without the
            // ThreadAbortException that Redirect(url, true) would raise.
            Response.Redirect(getVirtualPath() + "/Login.aspx", false);
            Context.ApplicationInstance.CompleteRequest();
        }

        public string GetLexicalItem(string resKey)
        {
            try
            {
                // Session["lang"] must be set to a valid culture name. If it is missing or
                // invalid, the exception is caught and null is returned.
                var result = LexManager2.Instance.GetItem(resKey, new CultureInfo(Session["lang"].ToString()));
                return result;
            }
            catch
            {
                return null;
            }
        }
    }
}
