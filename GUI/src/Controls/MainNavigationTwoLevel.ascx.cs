/*
 * Holds the RadMenu field for the main two-level menu. Page_Load is empty, so this class changes
 * nothing on the menu at load time.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using GUI.Shared;
using GUI.Helpers;
using GUI.Pages;
using Telerik.Web.UI;
using GUI;
using GUI.Resources;


namespace GUI.Controls
{
    public class MainNavigationTwoLevel : BaseUserControl
    {
        #region Controls

        protected RadMenu radMainManu;

        #endregion

        #region Protected


        protected void Page_Load(object sender, EventArgs e)
        {



        }
        #endregion
    }
}
