/*
 * A master page that declares title, info, navigation and form placeholders and a title label; its
 * load handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GUI
{
    public class TaskMaster : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder TitlePlaceHolder;
        protected Literal Literal1;
        protected Label lblTitle;
        protected ContentPlaceHolder InfoPlaceHolder;
        protected ContentPlaceHolder LeftNavigationPlaceHolder;
        protected ContentPlaceHolder FormPlaceHolder;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
