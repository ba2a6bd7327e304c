/*
 * Lists resource measurement units in a Telerik grid and edits each one together with its
 * per-language rows in ResourceMesurmentUnitLocalized. txtId holds 0 for a new unit or the Id
 * loaded by a grid command. A save overwrites the base code and name from the form, then writes a
 * localized row with that same code and name for each language in the LanguageBox drop-down,
 * updating rows that exist and creating the rest. All these saves share one TransactionScope, and
 * any exception becomes a save-error popup.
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

    public partial class MesurmentUnits : BasePage
    {
        public MesurmentUnits()
        {
        }

        /// <summary>
        /// Binds the grid and resets the id only on the first request; permissions are applied on
        /// every request.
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
        protected void GrdResourceUnitsItemCommand(object source, GridCommandEventArgs e)
        {
            GridDataItem dataItem = e.Item as GridDataItem;
            if (dataItem != null)
            {
                // statusId holds the unit's Id data key, and the cast needs that key to be a long.
                long statusId = (Int64)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                if (e.CommandName == "Delete")
                {
                    var rep = new GenericRepository<ResourceMesurmentUnit>(this.LoggedUser);
                    rep.Delete(statusId);
                    this.RefreshGrid();
                }
                else
                {
                    var rep = new GenericRepository<ResourceMesurmentUnit>(this.LoggedUser);
                    ResourceMesurmentUnit status = rep.GetById(statusId);
                    if (status != null)
                    {
                        this.txtCode.Text = status.Code;
                        // The form shows NameLocalized, but a save writes this box's text to the
                        // base Name and to every localized row.
                        this.txtName.Text = status.NameLocalized;
                        this.txtId.Text = status.Id.ToString();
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
        /// Loads or creates the unit, resolves the edit language, and overwrites the base code and
        /// name. It then writes a localized row for each drop-down language inside one transaction
        /// and rebinds the grid.
        /// </summary>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            // long.Parse throws FormatException on non-numeric text; the page only writes 0 or a
            // loaded Id here.
            long statusId = long.Parse(this.txtId.Text);
            var rep = new GenericRepository<ResourceMesurmentUnit>(this.LoggedUser);
            ResourceMesurmentUnit status = rep.GetById(statusId);
            if (status == null)
            {
                status = new ResourceMesurmentUnit();
            }
            string language = "";
            if (this.Session["lang"] != null)
            {
                language = this.Session["lang"].ToString();
            }

            // A visible drop-down overrides the session language, and its items also drive the
            // per-language loops below.
            DropDownList comboBox = this.LanguageBox.FindControl("ddlLanguage") as DropDownList;
            if (comboBox.Visible)
            {
                language = comboBox.SelectedValue;
            }
            

            // Unlike the type pages, Name is replaced whatever the edit language is.
            status.Code = this.txtCode.Text;
            status.Name = this.txtName.Text;

            // Complete runs only if every save returns without an exception; an exception skips it
            // and is turned into a save-error popup.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    var rep2 = new GenericRepository<ResourceMesurmentUnit>(this.LoggedUser);
                    rep2.Save(status);

                    var rep3 = new GenericRepository<ResourceMesurmentUnitLocalized>(this.LoggedUser);
                    List<ResourceMesurmentUnitLocalized> locals = rep3.GetAll(true);

                    // The found row only selects a branch: both branches run the same
                    // update-or-create loop over the drop-down items.
                    ResourceMesurmentUnitLocalized localized = locals.Find(p => p.ParentId == statusId && p.LanguageCode == language);
                    if (localized != null)
                    {
                        foreach (ListItem item in comboBox.Items)
                        {
                            // Matches on statusId, the id parsed before the save; for a new unit
                            // that is 0, so existing rows are looked up under ParentId 0.
                            ResourceMesurmentUnitLocalized loc = locals.Find(p => p.ParentId == statusId && p.LanguageCode == item.Value);
                            if (loc != null)
                            {
                                loc.NameLocalized = this.txtName.Text;
                                loc.Code = this.txtCode.Text;
                                var rep4 = new GenericRepository<ResourceMesurmentUnitLocalized>(this.LoggedUser);
                                rep4.Save(loc);
                            }
                            else
                            {
                                ResourceMesurmentUnitLocalized sh = new ResourceMesurmentUnitLocalized();
                                sh.LanguageCode = item.Value;
                                sh.NameLocalized = this.txtName.Text;
                                sh.Code = this.txtCode.Text;
                                // New rows take ParentId from status.Id as read after the base
                                // save.
                                sh.ParentId = status.Id;
                                var rep5 = new GenericRepository<ResourceMesurmentUnitLocalized>(this.LoggedUser);
                                rep5.Save(sh);
                            }
                        }


                    }
                    else
                    {
                        foreach (ListItem item in comboBox.Items)
                        {
                            // Example: with items en and de and only an en row for unit 7, that
                            // row's name and code are updated and a de row with ParentId 7 is
                            // inserted.
                            ResourceMesurmentUnitLocalized loc = locals.Find(p => p.ParentId == statusId && p.LanguageCode == item.Value);
                            if (loc != null)
                            {
                                loc.NameLocalized = this.txtName.Text;
                                loc.Code = this.txtCode.Text;
                                var rep6 = new GenericRepository<ResourceMesurmentUnitLocalized>(this.LoggedUser);
                                rep6.Save(loc);
                            }
                            else
                            {
                                ResourceMesurmentUnitLocalized sh = new ResourceMesurmentUnitLocalized();
                                sh.LanguageCode = item.Value;
                                sh.NameLocalized = this.txtName.Text;
                                sh.Code = this.txtCode.Text;
                                sh.ParentId = status.Id;
                                var rep7 = new GenericRepository<ResourceMesurmentUnitLocalized>(this.LoggedUser);
                                rep7.Save(sh);
                            }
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

          
            // Runs after success and failure alike, clearing the form when GetAll returns a list.
            this.RefreshGrid();
        }

        /// <summary>
        /// Binds all units to the grid, then clears the form and focuses the code box; a null list
        /// leaves both unchanged.
        /// </summary>
        private void RefreshGrid()
        {
            var rep = new GenericRepository<ResourceMesurmentUnit>(this.LoggedUser);
            List<ResourceMesurmentUnit> status = rep.GetAll(false);
            if (status != null)
            {
                this.grdResourceUnits.DataSource = status;
                this.grdResourceUnits.DataBind();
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

        /// <summary>
        /// Save, New and the select column get the edit and new permission names joined with a
        /// comma, the delete column gets the delete permission, and the page check gets its own
        /// pair.
        /// </summary>
        private void ManagePermissions()
        {
            GuiHelpers.SetControlState(this.btnSave, this.Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetControlState(this.btnNew, this.Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetGridColumnState(this.grdResourceUnits.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, this.Permissions, PermissionConstants.AdministrationCodeTablesDelete);
            GuiHelpers.SetGridColumnState(this.grdResourceUnits.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, this.Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            this.CheckPagePermission(this.Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
        }
    }
}
