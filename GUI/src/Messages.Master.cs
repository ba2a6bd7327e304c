/*
 * A master page that only declares title, info, navigation, form and script placeholders and a
 * title label; its load handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GUI
{
    public class Messages : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder TitlePlaceHolder;
        protected Literal Literal3;
        protected Label lblTitle;
        protected ContentPlaceHolder InfoPlaceHolder;
        protected ContentPlaceHolder LeftNavigationPlaceHolder;
        protected ContentPlaceHolder FormPlaceHolder;
        protected ContentPlaceHolder ScriptPlacerholder;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
