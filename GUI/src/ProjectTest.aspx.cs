/*
 * Code-behind for a project test page; Page_Load is empty, so requests render only the page markup
 * with no server-side setup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ProjectManagement.Model;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using Utilities;

namespace GUI
{
    public partial class ProjectTest : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }

    }
}
