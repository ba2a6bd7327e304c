/*
 * Drives the tab strip on alteration pages. On every request, postbacks included, SetTabsAndLinks
 * sets tab visibility and passes project and alteration ids into each tab link. Page_Load then
 * marks the tabs whose page types match the hosting page. Both steps depend on currentProject and
 * currentAlteration from the base control.
 */
using GUI.Pages;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GUI.Controls
{
    public class AlterationNavigation : Shared.BaseUserControl
    {
        #region Controls

        protected HtmlGenericControl liBasicData;
        protected HtmlAnchor lnkAlteration;
        protected Literal Literal6;
        protected HtmlGenericControl liUsers;
        protected HtmlAnchor lnkUsers;
        protected Literal Literal1;
        protected HtmlGenericControl liActivities;
        protected HtmlAnchor lnkActivities;
        protected Literal Literal2;
        protected HtmlGenericControl liAlternationNote;
        protected HtmlAnchor lnkAlternationNote;
        protected Literal Literal3;

        #endregion

        #region Private

        /// <summary>
        /// Visibility and links use different tests. The tabs need a project with a positive Id
        /// plus an alteration, while the links are set whenever both objects exist. So a project Id
        /// of 0 is still written into the links even though the extra tabs stay hidden.
        /// </summary>
        void SetTabsAndLinks()
        {
            bool showTabs = currentProject != null && currentProject.Id > 0 && currentAlteration != null;

            // The basic-data tab is not touched here, so it keeps its markup visibility in every
            // case.
            liActivities.Visible = liAlternationNote.Visible = liUsers.Visible = showTabs;
            if (currentAlteration != null && currentProject != null)
            {
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkAlteration, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkAlteration, "alterationId", currentAlteration.Id.ToString());

                GUI.Helpers.GuiHelpers.SetLinkParam(lnkUsers, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkUsers, "alterationId", currentAlteration.Id.ToString());

                GUI.Helpers.GuiHelpers.SetLinkParam(lnkActivities, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkActivities, "alterationId", currentAlteration.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkAlternationNote, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkAlternationNote, "alterationId", currentAlteration.Id.ToString());
            }
        }

        #endregion

        #region Protected

        /// <summary>
        /// Each test is a separate if rather than an else-if, so a page matching more than one type
        /// gets more than one active tab.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetTabsAndLinks();
            if (Page is ProjectAlteration)
            {
                liBasicData.Attributes.Add("class", "active");
            }
            if (Page is AlterationUsers)
            {
                liUsers.Attributes.Add("class", "active");
            }
            if (Page is AlterationActivities)
            {
                liActivities.Attributes.Add("class", "active");
            }
            if (Page is AlterationUpdates)
            {
                liAlternationNote.Attributes.Add("class", "active");
            }
        }
        #endregion
    }
}
