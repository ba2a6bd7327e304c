/*
 * Shows the milestone tabs. On first load it reveals the users tab and writes the project and
 * milestone ids into both links. On every request it marks the tab for the hosting page type with
 * the selected class.
 */
using System.Web.UI;
using GUI.Pages;
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GUI.Controls
{
    public class MilestoneNavigation : GUI.Shared.BaseUserControl
    {
        #region Controls

        protected HtmlGenericControl liMilestone;
        protected HtmlAnchor lnkMilestone;
        protected Literal Literal1;
        protected HtmlGenericControl liMilestoneUsers;
        protected HtmlAnchor lnkMilestoneUsers;
        protected Literal Literal2;

        #endregion

        #region Protected
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                SetTabsAndLinks();
            }
            // The ifs are independent, so a page matching both types would get the class on both
            // tabs.
            if (Page is GUI.Pages.MilestonePage)
            {
                liMilestone.Attributes.Add("class", "selected");
            }
            if (Page is GUI.Pages.MilestoneUser)
            {
                liMilestoneUsers.Attributes.Add("class", "selected");
            }
        }
        #endregion

        #region PrivateMethods

        void SetTabsAndLinks()
        {

            // All four conditions are needed. A new milestone with Id 0 leaves the users tab at
            // its markup visibility, and this method does not change the links.
            if (currentProject != null && currentProject.Id > 0 && currentMilestone != null && currentMilestone.Id > 0)
            {
                liMilestoneUsers.Visible = true;
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkMilestone, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkMilestone, "mId", currentMilestone.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkMilestoneUsers, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkMilestoneUsers, "mId", currentMilestone.Id.ToString());
            }

        }
        #endregion
    }
}
