using System;
using System.Linq;
using System.Web.UI.HtmlControls;
using GUI.Helpers;
using GUI.Shared;

namespace GUI.Controls
{
    /// <summary>
    /// Tab bar of the project pages; every link carries the current project's id as "pid".
    /// </summary>
    public class ProjectNavTest : BaseUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (currentProject == null)
                return;
            foreach (HtmlAnchor link in Controls.OfType<HtmlAnchor>())
                GuiHelpers.SetLinkParam(link, "pid", currentProject.Id.ToString());
        }
    }
}
