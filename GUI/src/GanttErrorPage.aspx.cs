/*
 * Shows a Gantt error page: an "err" query value replaces the message text and hides the back
 * button, the home button clears the current project and goes to Default.aspx, and the back button
 * steps back through browser history.
 */
using GUI.Shared;
using Resources;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GUI
{
    public partial class GanttErrorPage : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if(!string.IsNullOrEmpty(Request.QueryString["err"]))
            {
                // Encoding keeps query text from being rendered as markup.
                ltrMessage.Text = HttpUtility.HtmlEncode(Request.QueryString["err"]);
                btnBack.Visible = false;
            }
        }

        protected void btnHome_Click(object sender, EventArgs e)
        {
            currentProject = null;
            // Passing false skips the thread abort, so CompleteRequest on the next line ends the
            // request instead.
            Response.Redirect(getVirtualPath() + "/Default.aspx", false);
            Context.ApplicationInstance.CompleteRequest();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Back two history steps, past this button's own postback, as on ErrorPage.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "keyClientBlock", "<script>javascript:history.go(-2);</script>");
        }
    }
}
