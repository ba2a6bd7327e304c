using System;
using System.Web.UI.HtmlControls;
using GUI.Helpers;
using GUI.Shared;

namespace GUI.Controls
{
    /// <summary>
    /// Tab bar of one task: ProjectTask and TaskUsers; links carry "pid" and "taskId", the users tab needs a saved task.
    /// </summary>
    public class TaskNavigation : BaseUserControl
    {
        protected HtmlGenericControl liUsers;
        protected HtmlAnchor lnkTask;
        protected HtmlAnchor lnkUsers;

        protected void Page_Load(object sender, EventArgs e)
        {
            liUsers.Visible = currentTask != null && currentTask.Id > 0;
            if (currentProject != null)
            {
                GuiHelpers.SetLinkParam(lnkTask, "pid", currentProject.Id.ToString());
                GuiHelpers.SetLinkParam(lnkUsers, "pid", currentProject.Id.ToString());
            }
            if (liUsers.Visible)
                GuiHelpers.SetLinkParam(lnkTask, "taskId", currentTask.Id.ToString());
        }
    }
}
