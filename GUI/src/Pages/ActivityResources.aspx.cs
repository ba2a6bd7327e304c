/*
 * Lists one activity's resources from the aid query value in the session or UI language. Each load
 * checks the view permission and shows the delete column only to users allowed to delete. A delete
 * deactivates the row and reloads the grid.
 */
using System;
using System.Globalization;
using GUI.Helpers;
using GUI.Shared;
using Repository;
using Telerik.Web.UI;

namespace GUI.Pages
{
    /// <summary>
    /// Resources tab of an activity (?aid), named by ActivityNavigation: the activity's active resources with their
    /// localized type, amount and cost; a resource is taken off the activity by deactivating its row.
    /// </summary>
    public partial class ActivityResources : BasePage
    {
        private readonly ActivityResourceRepository repo = new ActivityResourceRepository();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Request.QueryString["aid"]))
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ActivityMustBeSelected);
                return;
            }
            CheckPagePermission(Permissions, PermissionConstants.ActivityResourcesView + "," + PermissionConstants.ProjectViewAll);
            grdResources.MasterTableView.GetColumn("DeleteColumn").Visible = GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.ActivityResourcesDelete);
        }

        protected void grdResources_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // The session language wins; without it, the current UI culture's name, such as
            // "en-US", picks the language of the resource types.
            string language = Session["lang"] != null ? Session["lang"].ToString() : CultureInfo.CurrentUICulture.Name;
            grdResources.DataSource = repo.GetAllActiveResourcesForActivityById(long.Parse(Request.QueryString["aid"]), language);
        }

        protected void grdResources_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.CommandName == RadGrid.DeleteCommandName && e.Item is GridDataItem)
            {
                // The data key is read here as lowercase "id", unlike the documents page, so it
                // must match this grid's key name. The value must be a boxed long for the cast.
                repo.Deactivate((long)e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["id"]);
                grdResources.Rebind();
            }
        }
    }
}
