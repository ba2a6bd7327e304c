/*
 * Shows an error message passed in the err query value, HTML-encoded, and offers two buttons. Home
 * clears the current project and redirects to the dashboard. Back either steps the browser back
 * two history entries or, when deacproc is present, does the same as Home. The deac query value
 * hides the back button.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using GUI.Shared;

namespace GUI
{
    public class ErrorPage : BasePage
    {
        protected Literal Literal3;
        protected Label ltrMessage;
        protected Literal Literal1;
        protected Literal Literal2;
        protected Literal Literal4;
        protected Button btnBack;
        protected Button btnHome;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an err value the label and button visibility keep their markup settings.
            if (!string.IsNullOrEmpty(Request.QueryString["err"]))
            {
                ltrMessage.Text = HttpUtility.HtmlEncode(Request.QueryString["err"]);
                if (!string.IsNullOrEmpty(Request.QueryString["deac"]))
                {
                    btnBack.Visible = false;
                }
                else
                {
                    btnBack.Visible = true;
                }
            }
        }

        #region Ports

        protected void btnHome_Click(object sender, EventArgs e)
        {
            currentProject = null;           
            // Redirecting with false and then calling CompleteRequest ends the request without the
            // thread abort that Response.Redirect(url) would raise.
            Response.Redirect(getVirtualPath() + "/Default.aspx", false);
            Context.ApplicationInstance.CompleteRequest();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            if(string.IsNullOrEmpty(Request.QueryString["deacproc"]))
            { 
                // Registered as a client script block so the browser runs it when the response
                // loads, moving back two history entries.
                String script = "<script>javascript:history.go(-2);</script>";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "keyClientBlock", script);
            }
            else
            {
                currentProject = null;
                Response.Redirect(getVirtualPath() + "/Default.aspx", false);
                Context.ApplicationInstance.CompleteRequest();
            }
        }

        #endregion
    }
}
