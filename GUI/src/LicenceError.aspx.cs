/*
 * Shows the HTML-encoded message from the err query value in a label; without one, the label keeps
 * its markup text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GUI
{
    public class LicenceError : System.Web.UI.Page
    {
        protected Literal Literal3;
        protected Label ltrMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["err"]))
            {
                ltrMessage.Text = HttpUtility.HtmlEncode(Request.QueryString["err"]);
            }
        }

    }
}
