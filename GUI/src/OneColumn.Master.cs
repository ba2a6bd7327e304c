/*
 * Code-behind for a one-column master page; Page_Load is empty, so only the markup's content areas
 * render.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ProjectManagement.Model.EntityDataModel;
using Repository;

namespace GUI
{
    public partial class OneColumn : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
