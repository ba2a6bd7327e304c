/*
 * Drives the tab strip on risk pages. On every request SetTabsAndLinks shows or hides the users,
 * activities and note tabs and writes pid and riskId into all four tab links. Page_Load then marks
 * the tabs whose page types match the hosting page.
 */
using GUI.Pages;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GUI.Controls
{
    public class RiskNavigation : Shared.BaseUserControl
    {
        #region Controls

        protected HtmlGenericControl liBasicData;
        protected HtmlAnchor lnkRisk;
        protected Literal Literal2;
        protected HtmlGenericControl liUsers;
        protected HtmlAnchor lnkUsers;
        protected Literal Literal3;
        protected HtmlGenericControl liActivities;
        protected HtmlAnchor lnkActivities;
        protected Literal Literal1;
        protected HtmlGenericControl liRiskNote;
        protected HtmlAnchor lnkRiskNote;
        protected Literal Literal4;

        #endregion

        #region Private

        void SetTabsAndLinks()
        {
            // Visibility requires a project with a positive Id and a risk, while the links only
            // need both to be non-null. For example, project Id 0 with a risk hides the extra tabs
            // but still passes "0" as pid to the links.
            bool showTabs = currentProject != null && currentProject.Id > 0 && currentRisk != null;

            // The basic-data tab is left at its markup visibility in all cases.
            liUsers.Visible = liActivities.Visible = liRiskNote.Visible = showTabs;
            if (currentRisk != null && currentProject != null)
            {
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkRisk, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkRisk, "riskId", currentRisk.Id.ToString());

                GUI.Helpers.GuiHelpers.SetLinkParam(lnkUsers, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkUsers, "riskId", currentRisk.Id.ToString());

                GUI.Helpers.GuiHelpers.SetLinkParam(lnkActivities, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkActivities, "riskId", currentRisk.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkRiskNote, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkRiskNote, "riskId", currentRisk.Id.ToString());
            }
        }

        #endregion

        #region Protected

        /// <summary>
        /// This also runs on postbacks, and because the ifs are separate, a page matching several
        /// types would mark several tabs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetTabsAndLinks();
            if (Page is ProjectRisk)
            {
                liBasicData.Attributes.Add("class", "active");
            }
            if (Page is RiskUsers)
            {
                liUsers.Attributes.Add("class", "active");
            }
            if (Page is RiskActivities)
            {
                liActivities.Attributes.Add("class", "active");
            }
            if (Page is RiskUpdates)
            {
                liRiskNote.Attributes.Add("class", "active");
            }
        }
        #endregion
    }
}
