/*
 * Maintains project locations as a code table. The grid lists every location, selecting a row
 * loads its code and name into the form, and save writes the location and its per-language
 * localized rows in one transaction. Page_Load binds once and reapplies permissions on every
 * request. RefreshGrid clears the form after each bind, so txtId returns to 0 and the next save
 * creates a new location. The pId and comm query values choose the redirect target and the
 * permission set.
 */
using System;
using System.Web.UI.WebControls;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using Utilities;
using GUI.Helpers;
using System.Transactions;

namespace GUI.CodeTables
{
    public partial class ProjectLocationLists : BasePage
    {
        protected void Page_Load(
            object sender,
            EventArgs e
            )
        {
            // Binding only on the first request keeps postbacks from overwriting the form before
            // the button handlers read it.
            if (!IsPostBack)
            {

                RefreshGrid();
                txtId.Text = 0.ToString();
                var ddlLanguage = LanguageBox.FindControl("ddlLanguage") as DropDownList;
                // The dropdown stays disabled, but save still reads its value and items when it is
                // visible.
                ddlLanguage.Enabled = false;
            }

            ManagePermissions();
        }

        protected void GrdProjectLocationsListItemCommand(
            object source,
            GridCommandEventArgs e
            )
        {
            var item = e.Item as GridDataItem;
            if (item != null)
            {
                // The Id data key must be a long for this unboxing cast to succeed.
                var id = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                // Delete removes the location and rebinds the grid, which also clears the form.
                // Other commands load the row for editing.
                if (e.CommandName == "Delete")
                {
                    var repo = new GenericRepository<ProjectLocation>(LoggedUser);
                    repo.Delete(id);
                    RefreshGrid();
                    return;
                }

                var repositoryProjectLocation = new GenericRepository<ProjectLocation>(LoggedUser);
                var objProjectLocation = repositoryProjectLocation.GetById(id);

                if (objProjectLocation != null)
                {
                    txtCode.Text = objProjectLocation.Code;
                    // Shows the localized name, so an edit starts from the current language's
                    // text.
                    txtName.Text = objProjectLocation.NameLocalized;
                    txtId.Text = objProjectLocation.Id.ToString();
                    txtCode.Focus();
                }
            }
        }

        protected void BtnNewClick(object source, EventArgs e)
        {
            // Redirects unconditionally and carries pId through. QueryString keys ignore case, so
            // pId and pid read the same value.
            Response.Redirect(getVirtualPath() + "/Pages/ProjectLocation.aspx?pid=" + Request.QueryString["pId"], false);
            Context.ApplicationInstance.CompleteRequest();

        }

        protected void BtnCancelClick(object source, EventArgs e)
        {
            Response.Redirect(getVirtualPath() + "/Pages/ProjectLocation.aspx", false);
        }

        protected void BtnSaveClick(
            object source,
            EventArgs e
        )
        {
            // txtId is 0 after ClearFields, so no row is found and a new location is built.
            var id = long.Parse(txtId.Text);
            var repositoryProjectLocation = new GenericRepository<ProjectLocation>(LoggedUser);
            var objProjectLocation = repositoryProjectLocation.GetById(id);
            if (objProjectLocation == null)
            {
                objProjectLocation = new ProjectLocation();
            }

            var language = "";
            if (Session["lang"] != null)
            {
                language = Session["lang"].ToString();
            }

            // A visible dropdown's selection overrides the session language.
            var ddlLanguage = LanguageBox.FindControl("ddlLanguage") as DropDownList;
            if (ddlLanguage.Visible)
            {
                language = ddlLanguage.SelectedValue;
            }

            objProjectLocation.Code = txtCode.Text;
            // The base Name changes only for a new location or in the default culture. Saving in
            // any other language updates only that language's localized row.
            if (objProjectLocation.Id == 0 || language == Utilities.Config.ConfigurationReader.Get("DefaultCulture"))
                objProjectLocation.Name = txtName.Text;

            // The base save and the localized saves share one scope, so a failure in any of them
            // commits none.
            using (var scope = new TransactionScope())
            {
                try
                {
                    new GenericRepository<ProjectLocation>(LoggedUser).Save(objProjectLocation);

                    // The lookup is keyed on the id parsed from txtId before the save.
                    var dbLocalizedProjectLocation =
                        new GenericRepository<ProjectLocationLocalized>(LoggedUser).GetAll()
                            .Find(p => p.ParentId == id && p.LanguageCode == language);
                    if (dbLocalizedProjectLocation != null)
                    {
                        dbLocalizedProjectLocation.Code = txtCode.Text;
                        dbLocalizedProjectLocation.Name = txtName.Text;
                        new GenericRepository<ProjectLocationLocalized>(LoggedUser).Save(dbLocalizedProjectLocation);
                    }
                    else //add
                    {
                        // Creates one localized row for each dropdown language with the same name
                        // and code. Languages that already have a row for the saved location are
                        // skipped.
                        var localizedRows = new GenericRepository<ProjectLocationLocalized>(LoggedUser).GetAll(false);
                        foreach (ListItem item in ddlLanguage.Items)
                        {
                            if (localizedRows.Exists(p => p.ParentId == objProjectLocation.Id && p.LanguageCode == item.Value))
                                continue;
                            var localized = new ProjectLocationLocalized();
                            localized.LanguageCode = item.Value; ;
                            localized.Name = txtName.Text;
                            localized.Code = txtCode.Text;
                            localized.ParentId = objProjectLocation.Id;
                            new GenericRepository<ProjectLocationLocalized>(LoggedUser).Save(localized);
                        }
                    }

                    scope.Complete();
                    // The redirect sits inside the try after Complete, so it runs only when every
                    // save succeeded.
                    if (!(String.IsNullOrEmpty(Request.QueryString["pId"])) && !String.IsNullOrEmpty(Request.QueryString["comm"]))
                    {
                        Response.Redirect(getVirtualPath() + "/Pages/ProjectLocation.aspx?pid=" + Request.QueryString["pId"], false);
                        Context.ApplicationInstance.CompleteRequest();

                    }
                }
                catch (Exception)
                {
                    // Unlike the applied list, this handler does not return here, so RefreshGrid
                    // still runs and clears the form.
                    scope.Dispose();
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                }
            }
            RefreshGrid();
        }


        private void RefreshGrid()
        {
            var repositoryProjectLocation = new GenericRepository<ProjectLocation>(LoggedUser);
            var dbProjectLocation = repositoryProjectLocation.GetAll();
            // Grid binding and form clearing happen only when the repository returns a list.
            if (dbProjectLocation != null)
            {
                grdProjectLocations.DataSource = dbProjectLocation;
                grdProjectLocations.DataBind();
                txtCode.Focus();
                ClearFields();
            }
        }

        private void ClearFields()
        {
            txtCode.Text = string.Empty;
            // Resetting txtId to 0 makes the next save create a new location.
            txtId.Text = 0.ToString();
            txtName.Text = string.Empty;
        }


        private void ManagePermissions()
        {
            // When the page is opened from a project (pId and comm present), save also accepts the
            // location permissions, and New is always enabled. Otherwise both buttons need the
            // code table edit or new permission.
            if (!string.IsNullOrEmpty(Request.QueryString["pId"]) && !string.IsNullOrEmpty(Request.QueryString["comm"]))
            {
                GuiHelpers.SetControlState(btnSave, Permissions, PermissionConstants.ProjectLocationNew + "," + PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
                btnNew.Enabled = true;
            }
            else
            {

                GuiHelpers.SetControlState(btnSave, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
                GuiHelpers.SetControlState(btnNew, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);

            }

            //radGrid
            GuiHelpers.SetGridColumnState(grdProjectLocations.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesDelete);
            GuiHelpers.SetGridColumnState(grdProjectLocations.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            // Checks the page against the location edit and code table view permissions.
            CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
        }
    }
}
