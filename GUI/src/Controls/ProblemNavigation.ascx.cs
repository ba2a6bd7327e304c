/*
 * Drives the tab strip on problem pages. SetTabsAndLinks runs on every request, postbacks
 * included: it sets the visibility of the users, activities and updates tabs and writes ids into
 * the tab links. Page_Load then marks the tabs whose page types match the hosting page as active.
 */
using GUI.Pages;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GUI.Controls
{
    public class ProblemNavigation : Shared.BaseUserControl
    {
        #region Controls

        protected HtmlGenericControl liBasicData;
        protected HtmlAnchor lnkProblem;
        protected Literal Literal2;
        protected HtmlGenericControl liUsers;
        protected HtmlAnchor lnkUsers;
        protected Literal Literal1;
        protected HtmlGenericControl liActivities;
        protected HtmlAnchor lnkActivities;
        protected Literal Literal3;
        protected HtmlGenericControl liUpdates;
        protected HtmlAnchor lnkUpdates;
        protected Literal Literal4;

        #endregion

        #region Private
        void SetTabsAndLinks()
        {
            // The tabs need a project with a positive Id and a problem, while the links only need
            // both objects. So a project Id of 0 is still written into the links while the tabs
            // stay hidden.
            bool showTabs = currentProject != null && currentProject.Id > 0 && currentProblem != null;

            liUsers.Visible = liActivities.Visible = liUpdates.Visible = showTabs;
            if (currentProblem != null && currentProject != null)
            {
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkProblem, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkProblem, "problemId", currentProblem.Id.ToString());

                GUI.Helpers.GuiHelpers.SetLinkParam(lnkUsers, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkUsers, "problemId", currentProblem.Id.ToString());

                GUI.Helpers.GuiHelpers.SetLinkParam(lnkActivities, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkActivities, "problemId", currentProblem.Id.ToString());
                // The updates link is given only problemId, unlike the other three links, which
                // also get pid.
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkUpdates, "problemId", currentProblem.Id.ToString());
            }
        }
        #endregion

        #region Protected


        /// <summary>
        /// Setup runs before marking, and because the ifs are separate, each matching page type
        /// adds its own class.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetTabsAndLinks();
            if (Page is ProjectProblem)
            {
                liBasicData.Attributes.Add("class", "active");
            }
            if (Page is ProblemUsers)
            {
                liUsers.Attributes.Add("class", "active");
            }
            if (Page is ProblemActivities)
            {
                liActivities.Attributes.Add("class", "active");
            }
            if (Page is ProblemUpdates)
            {
                liUpdates.Attributes.Add("class", "active");
            }
        }
        #endregion




    }
}
