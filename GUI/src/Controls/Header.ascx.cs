/*
 * Shows the signed-in user's name in the header by reading the CurrentUser session entry on each
 * load. When that entry is absent, the name literal keeps its markup text.
 */
using GUI.Shared;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GUI.Controls
{
    public class Header : BaseUserControl
    {
        #region Controls

        protected Literal Literal1;
        protected Literal ltrUserFullName;

        #endregion

        #region Protected
        protected void Page_Load(object sender, EventArgs e)
        {
            if(Context.Session["CurrentUser"] != null)
            {
                ProjectManagement.Model.EntityDataModel.User user = Context.Session["CurrentUser"] as ProjectManagement.Model.EntityDataModel.User;
                ltrUserFullName.Text = user.Name;
            }
        }
        #endregion
    }
}
