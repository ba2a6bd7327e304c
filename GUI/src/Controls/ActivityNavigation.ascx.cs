/*
 * Renders the tab strip on activity pages. On first load it decides which tabs appear and passes
 * the request's aid query value into each tab link. On every request it marks the tab for the
 * hosting page type with the active class. Visibility depends only on whether aid is non-empty:
 * without it the users, documents, resources and updates tabs are hidden, and the basic-data tab
 * keeps its markup setting.
 */
using GUI.Pages;
using GUI.Shared;
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GUI.Controls
{
    public class ActivityNavigation : BaseUserControl
    {
        #region Controls

        protected HtmlGenericControl liBasicData;
        protected HtmlAnchor lnkBasicData;
        protected Literal Literal18;
        protected HtmlGenericControl liUsers;
        protected HtmlAnchor lnkActivityUsers;
        protected Literal Literal1;
        protected HtmlGenericControl liResources;
        protected HtmlAnchor lnkResources;
        protected Literal Literal2;
        protected HtmlGenericControl liUpdates;
        protected HtmlAnchor lnkUpdates;
        protected Literal Literal3;
        protected HtmlGenericControl liDocuments;
        protected HtmlAnchor lnkDocuments;
        protected Literal Literal4;

        #endregion

        #region Protected

        /// <summary>
        /// Tab setup runs only on the first request, but the active class is added on every
        /// request, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                SetTabsAndLinks();

            }
            // This is an else-if chain, so at most one tab gets the class, and the order of the
            // tests decides which one when the page matches several types. A page of none of these
            // types gets no active tab.
            if (Page is ActivityUsers)
            {
                liUsers.Attributes.Add("class", "active");
            }
            else if (Page is ActivityPage)
            {
                liBasicData.Attributes.Add("class", "active");
            }
            else if (Page is ActivityDocuments)
            {
                liDocuments.Attributes.Add("class", "active");
            }
            else if (Page is ActivityResources)
            {
                liResources.Attributes.Add("class", "active");
            }
            else if (Page is ActivityUpdates)
            {
                liUpdates.Attributes.Add("class", "active");
            }
        }

        #endregion

        #region Private

        void SetTabsAndLinks()
        {
            // Example: aid=15 makes these three tabs visible, while a missing aid (null from
            // QueryString) or an empty one hides them.
            liDocuments.Visible = liResources.Visible = liUpdates.Visible = !string.IsNullOrEmpty(Request.QueryString["aid"]);

            // This copies the value just computed, so the users tab follows the same aid rule as
            // the other three.
            liUsers.Visible = liDocuments.Visible = liResources.Visible = liUpdates.Visible;

            // Every anchor is passed to SetLinkParam even when aid is absent, in which case the
            // value handed over is null.
            GUI.Helpers.GuiHelpers.SetLinkParam(lnkActivityUsers, "aid", Request.QueryString["aid"]);
            GUI.Helpers.GuiHelpers.SetLinkParam(lnkBasicData, "aid", Request.QueryString["aid"]);
            GUI.Helpers.GuiHelpers.SetLinkParam(lnkDocuments, "aid", Request.QueryString["aid"]);
            GUI.Helpers.GuiHelpers.SetLinkParam(lnkResources, "aid", Request.QueryString["aid"]);
            GUI.Helpers.GuiHelpers.SetLinkParam(lnkUpdates, "aid", Request.QueryString["aid"]);


        }

        #endregion
    }
}
