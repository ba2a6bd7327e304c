/*
 * Code-behind for a two-column layout test page; Page_Load is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace GUI
{
    public partial class TwoColumnsTestPage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
