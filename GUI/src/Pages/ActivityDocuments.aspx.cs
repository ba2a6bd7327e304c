/*
 * Shows one activity's documents in a grid whose rows are loaded from the aid query value and
 * reloaded after each delete. Page_Load stops requests without aid and decides whether the delete
 * column appears.
 */
using System;
using GUI.Helpers;
using GUI.Shared;
using Repository;
using Telerik.Web.UI;

namespace GUI.Pages
{
    /// <summary>
    /// Documents tab of an activity (?aid), named by ActivityNavigation: the activity's active documents; a document
    /// is removed by deactivating it.
    /// </summary>
    public partial class ActivityDocuments : BasePage
    {
        private readonly ActivityRepository repo = new ActivityRepository();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Request.QueryString["aid"]))
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ActivityMustBeSelected);
                return;
            }
            CheckPagePermission(Permissions, PermissionConstants.ActivityView + "," + PermissionConstants.ProjectViewAll);
            grdDocuments.MasterTableView.GetColumn("DeleteColumn").Visible = GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.ActivityDocumentDelete);
        }

        protected void grdDocuments_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // Page_Load only checks that aid is not empty, so a non-numeric aid makes long.Parse
            // throw here.
            grdDocuments.DataSource = repo.GetDocumentsById(long.Parse(Request.QueryString["aid"]));
        }

        protected void grdDocuments_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.CommandName == RadGrid.DeleteCommandName && e.Item is GridDataItem)
            {
                // The key name "Id" must match the grid's data key spelling, and the unboxing cast
                // needs that key stored as a long. Rebind reloads the grid without the deactivated
                // row.
                repo.DeactivateDocument((long)e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"]);
                grdDocuments.Rebind();
            }
        }
    }
}
