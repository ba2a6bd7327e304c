/*
 * Shows the two tabs on expense pages. On first load it reveals the activities tab and puts the
 * project and expense ids into both tab links. On every request it marks the tab for the hosting
 * page type with the selected class.
 */
using GUI.Pages;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace GUI.Controls
{
    public class ExpenseNavigation : Shared.BaseUserControl
    {
        #region Controls

        protected HtmlGenericControl liBasicData;
        protected HtmlAnchor lnkExpense;
        protected Literal Literal2;
        protected HtmlGenericControl liActivities;
        protected HtmlAnchor lnkActivities;
        protected Literal Literal1;

        #endregion

        #region Protected

        /// <summary>
        /// The ifs are separate rather than else-if, so each matching page type adds its class
        /// independently.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                SetTabsAndLinks();

            }
            if (Page is ProjectExpense)
            {
                liBasicData.Attributes.Add("class", "selected");
            }
            if (Page is ExpenseActivities)
            {
                liActivities.Attributes.Add("class", "selected");
            }
        }
        #endregion

        #region PrivateMethods

        void SetTabsAndLinks()
        {

            // All four checks must pass. For example, project 7 with expense 0 leaves the
            // activities tab at its markup visibility and the links without ids.
            if (currentProject != null && currentProject.Id > 0 && currentExpense != null && currentExpense.Id > 0)
            {
                liActivities.Visible = true;
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkExpense, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkExpense, "expenseId", currentExpense.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkActivities, "pid", currentProject.Id.ToString());
                GUI.Helpers.GuiHelpers.SetLinkParam(lnkActivities, "expenseId", currentExpense.Id.ToString());
            }

        }
        #endregion
    }
}
