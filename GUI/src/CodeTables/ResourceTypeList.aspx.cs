/*
 * Lists resource types in a Telerik grid and edits each one along with its ResourceTypeLocalized
 * rows, one per language. txtId carries 0 for a new type or the Id taken from a grid row, which
 * decides whether saving inserts or updates. The edit language comes from Session["lang"] unless
 * the LanguageBox drop-down is visible, in which case its selection is used. BtnSaveClick writes
 * the base row and its translations in one TransactionScope and then rebinds the grid, which
 * clears the form when a list comes back.
 */
namespace GUI.CodeTables
{
    using System;
    using System.Collections.Generic;
    using System.Transactions;
    using System.Web.UI.WebControls;
    using ProjectManagement.Model.EntityDataModel;
    using Repository;
    using GUI.Shared;
    using Telerik.Web.UI;
    using GUI.Controls;
    using GUI.Helpers;

    public partial class ResourceTypeList : BasePage
    {
        public ResourceTypeList()
        {
        }

        /// <summary>
        /// Grid binding and the id reset happen on the first request only; permissions are
        /// reapplied on each request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                this.RefreshGrid();
                this.txtId.Text = 0.ToString();
            }

            this.ManagePermissions();
        }

        protected void GrdResourceTypesListItemCommand(object source, GridCommandEventArgs e)
        {
            GridDataItem dataItem = e.Item as GridDataItem;
            if (dataItem != null)
            {
                // The cast needs the grid's Id data key to be a long.
                long resourceTypeId = (Int64)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                if (e.CommandName == "Delete")
                {
                    var rep = new GenericRepository<ResourceType>(this.LoggedUser);
                    rep.Delete(resourceTypeId);
                    this.RefreshGrid();
                }
                else
                {
                    var rep = new GenericRepository<ResourceType>(this.LoggedUser);
                    ResourceType ResourceType = rep.GetById(resourceTypeId);
                    if (ResourceType != null)
                    {
                        this.txtCode.Text = ResourceType.Code;
                        // The edit box shows NameLocalized; saving writes Name only for a new row or in the default culture.
                        this.txtName.Text = ResourceType.NameLocalized;
                        this.txtId.Text = ResourceType.Id.ToString();
                        this.txtCode.Focus();
                    }
                }
            }
        }

        protected void BtnNewClick(object source, EventArgs e)
        {
            this.txtCode.Text = string.Empty;
            this.txtName.Text = string.Empty;
            this.txtId.Text = 0.ToString();
            this.RefreshGrid();
        }

        /// <summary>
        /// Resolves the edit language, updates the base entity and then its localized rows in one
        /// transaction, and rebinds the grid whether or not the save succeeded.
        /// </summary>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            // long.Parse throws FormatException on non-numeric text; the page only writes 0 or a
            // loaded Id here.
            long resourceTypeId = long.Parse(this.txtId.Text);
            var rep = new GenericRepository<ResourceType>(this.LoggedUser);
            ResourceType resourceType = rep.GetById(resourceTypeId);

            string language = "";
            if (this.Session["lang"] != null)
            {
                language = this.Session["lang"].ToString();
            }

            // The drop-down's selection replaces the session language only while it is visible,
            // and its items list the languages that may get new rows.
            DropDownList comboBox = this.LanguageBox.FindControl("ddlLanguage") as DropDownList;
            if (comboBox.Visible)
            {
                language = comboBox.SelectedValue;
            }

            if (resourceType == null)
            {
                resourceType = new ResourceType();
            }

            resourceType.Code = this.txtCode.Text;
            // Example: renaming an existing type while editing in a non-default language keeps the
            // stored Name and changes only that language's localized row. A new type (Id 0) takes
            // the typed name as Name too.
            if (resourceType.Id == 0 || language == Utilities.Config.ConfigurationReader.Get("DefaultCulture"))
                resourceType.Name = this.txtName.Text;

            // Complete is reached only if every save returns without an exception; an exception
            // skips it, is caught, and shows the common save-error popup.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    var rep2 = new GenericRepository<ResourceType>(this.LoggedUser);
                    // Inserted localized rows below use resourceType.Id as read after this save
                    // for their ParentId.
                    rep2.Save(resourceType);

                    var rep3 = new GenericRepository<ResourceTypeLocalized>(this.LoggedUser);
                    List<ResourceTypeLocalized> locals = rep3.GetAll(false);
                    // The lookup uses resourceTypeId, parsed before the save, while the create
                    // loop tests resourceType.Id as read after it.
                    ResourceTypeLocalized localized = locals.Find(p => p.ParentId == resourceTypeId && p.LanguageCode == language);
                    // If that translation exists, only it is updated. Otherwise one row is created
                    // for every offered language that does not have one yet.
                    if (localized != null)
                    {
                        localized.Code = this.txtCode.Text;
                        localized.Name = this.txtName.Text;
                        var rep4 = new GenericRepository<ResourceTypeLocalized>(this.LoggedUser);
                        rep4.Save(localized);
                    }
                    else
                    {
                        // Example: with items en, de and fr and rows already present for en and
                        // fr, only a de row is inserted, holding the typed code and name.
                        foreach (ListItem item in comboBox.Items)
                        {
                            if (locals.Exists(p => p.ParentId == resourceType.Id && p.LanguageCode == item.Value))
                                continue;
                            ResourceTypeLocalized sh = new ResourceTypeLocalized();
                            sh.LanguageCode = item.Value;
                            sh.Name = this.txtName.Text;
                            sh.Code = this.txtCode.Text;
                            sh.ParentId = resourceType.Id;
                            var rep5 = new GenericRepository<ResourceTypeLocalized>(this.LoggedUser);
                            rep5.Save(sh);

                        }
                    }
                    scope.Complete();
                }
                catch (Exception)
                {
                    scope.Dispose();
                    this.ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                }
            }
            // Runs after success and failure alike, so the form is cleared whenever GetAll returns
            // a list.
            this.RefreshGrid();
        }

        /// <summary>
        /// Binds all resource types to the grid, then clears the form and focuses the code box; a
        /// null list leaves both unchanged.
        /// </summary>
        private void RefreshGrid()
        {
            var rep = new GenericRepository<ResourceType>(this.LoggedUser);
            List<ResourceType> ResourceType = rep.GetAll(false);
            if (ResourceType != null)
            {
                this.grdResourceTypes.DataSource = ResourceType;
                this.grdResourceTypes.DataBind();
                this.ClearFields();
                this.txtCode.Focus();
            }
        }

        private void ClearFields()
        {
            this.txtCode.Text = string.Empty;
            this.txtId.Text = 0.ToString();
            this.txtName.Text = string.Empty;
        }

        private void ManagePermissions()
        {
            GuiHelpers.SetControlState(this.btnSave, this.Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetControlState(this.btnNew, this.Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetGridColumnState(this.grdResourceTypes.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, this.Permissions, PermissionConstants.AdministrationCodeTablesDelete);
            GuiHelpers.SetGridColumnState(this.grdResourceTypes.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, this.Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            this.CheckPagePermission(this.Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
        }
    }
}
