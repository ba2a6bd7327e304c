/*
 * Builds the side menu for the code-table administration pages. Page_Load first marks the item
 * matching the hosting page type with the active class, then hands thirteen list items to a
 * permission helper. The same thirteen items appear in both steps: each is paired with one page
 * type in the chain and checked against a single view permission. Both steps run on every request,
 * postbacks included. The marking happens before the permission step, so any state the helper
 * applies comes after the class has been added.
 */
using GUI.CodeTables;
using GUI.Helpers;
using GUI.Shared;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GUI.Controls
{
    public class CodeTablesNavigation : BaseUserControl
    {
        #region Controls

        /// <summary>
        /// Protected fields that the page framework fills from the markup elements with the same
        /// ID.
        /// </summary>
        protected HtmlGenericControl liPriority;
        protected Literal Literal2;
        protected HtmlGenericControl liProjectStatus;
        protected Literal Literal1;
        protected HtmlGenericControl liProjectCategory;
        protected Literal Literal3;
        /// <summary>
        /// The kanban, virtual-resource and measurement-unit items are neither marked active nor
        /// passed to ManagePermissions by this class.
        /// </summary>
        protected HtmlGenericControl liProjectKanban;
        protected Literal Literal14;
        protected HtmlGenericControl liOrganizationUnit;
        protected Literal Literal4;
        protected HtmlGenericControl liCurrencyList;
        protected Literal Literal5;
        protected HtmlGenericControl liExpenseNotes;
        protected Literal Literal6;
        protected HtmlGenericControl liExpenseTypes;
        protected Literal Literal7;
        protected HtmlGenericControl liResourceType;
        protected Literal Literal8;
        protected HtmlGenericControl liInstitutionType;
        protected Literal Literal9;
        protected HtmlGenericControl liKanabanColumns;
        protected Literal Literal15;
        protected HtmlGenericControl liKanabanColors;
        protected Literal Literal16;
        protected HtmlGenericControl liProjectLocation;
        protected Literal Literal10;
        protected HtmlGenericControl liProjectInAccordanceWith;
        protected Literal Literal11;
        protected HtmlGenericControl liProjectApplieds;
        protected Literal Literal12;
        protected HtmlGenericControl liProjectUsers;
        protected Literal Literal13;
        protected HtmlGenericControl liVirtualResources;
        protected Literal Literal17;
        protected HtmlGenericControl liResourceMesurmentUnit;
        protected Literal Literal18;

        #endregion

        #region Protected

        /// <summary>
        /// This is an else-if chain, so at most one item is marked. A page whose type is not among
        /// the thirteen listed leaves every item unmarked.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Example: on ProjectPriorityList only liPriority gains class="active", and the later
            // tests are skipped.
            if (Page is ProjectPriorityList)
            {
                liPriority.Attributes.Add("class", "active");
            }
            else if (Page is ProjectStatusList)
            {
                liProjectStatus.Attributes.Add("class", "active");
            }
            else if (Page is OrganizationUnitList)
            {
                liOrganizationUnit.Attributes.Add("class", "active");
            }
            else if (Page is CurrencyList)
            {
                liCurrencyList.Attributes.Add("class", "active");
            }
            else if (Page is ExpenseNoteList)
            {
                liExpenseNotes.Attributes.Add("class", "active");
            }
            else if (Page is ExpenseTypeList)
            {
                liExpenseTypes.Attributes.Add("class", "active");
            }
            else if (Page is InstitutionTypeList)
            {
                liInstitutionType.Attributes.Add("class", "active");
            }
            else if (Page is ProjectLocationList)
            {
                liProjectLocation.Attributes.Add("class", "active");
            }
            else if (Page is ProjectCategoryList)
            {
                liProjectCategory.Attributes.Add("class", "active");
            }
            else if (Page is ProjectInAccordanceWithList)
            {
                liProjectInAccordanceWith.Attributes.Add("class", "active");
            }
            else if (Page is ProjectAppliedList)
            {
                liProjectApplieds.Attributes.Add("class", "active");
            }
            else if (Page is ProjectUserList)
            {
                liProjectUsers.Attributes.Add("class", "active");
            }
            else if (Page is ResourceTypeList)
            {
                liResourceType.Attributes.Add("class", "active");
            }
            // Called after the marking, so it runs whichever branch was taken, or if none was.
            ManagePermissions();

        }

        #endregion

        #region Private

         
        /// <summary>
        /// Passes each of the thirteen list items to SetControlState, together with the current
        /// Permissions and the same AdministrationCodeTablesView constant. One permission therefore
        /// governs the whole set, and giving an item its own permission means changing only that
        /// item's line.
        /// </summary>
        private void ManagePermissions()
        {
            GuiHelpers.SetControlState(liCurrencyList, Permissions, PermissionConstants.AdministrationCodeTablesView);
            GuiHelpers.SetControlState(liExpenseNotes, Permissions, PermissionConstants.AdministrationCodeTablesView);
            GuiHelpers.SetControlState(liExpenseTypes, Permissions, PermissionConstants.AdministrationCodeTablesView);
            GuiHelpers.SetControlState(liInstitutionType, Permissions, PermissionConstants.AdministrationCodeTablesView);
            GuiHelpers.SetControlState(liOrganizationUnit, Permissions, PermissionConstants.AdministrationCodeTablesView);
            GuiHelpers.SetControlState(liPriority, Permissions, PermissionConstants.AdministrationCodeTablesView);
            GuiHelpers.SetControlState(liProjectApplieds, Permissions, PermissionConstants.AdministrationCodeTablesView);
            GuiHelpers.SetControlState(liProjectCategory, Permissions, PermissionConstants.AdministrationCodeTablesView);
            GuiHelpers.SetControlState(liProjectInAccordanceWith, Permissions, PermissionConstants.AdministrationCodeTablesView);
            GuiHelpers.SetControlState(liProjectLocation, Permissions, PermissionConstants.AdministrationCodeTablesView);
            GuiHelpers.SetControlState(liProjectStatus, Permissions, PermissionConstants.AdministrationCodeTablesView);
            GuiHelpers.SetControlState(liProjectUsers, Permissions, PermissionConstants.AdministrationCodeTablesView);
            GuiHelpers.SetControlState(liResourceType, Permissions, PermissionConstants.AdministrationCodeTablesView);
        }


        #endregion
    }
}
