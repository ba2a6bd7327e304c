/*
 * Lists Kanban colors in a grid and lets the user load one into the form, edit its code and name,
 * create one or delete a row. The hidden txtId box carries the edited record between postbacks: 0
 * means the next save inserts, and any other value is the id loaded by a grid row command. Delete,
 * save and new each end in RefreshGrid, which rebinds the grid and resets the form to that 0
 * state. The color picker fills the code box, and row binding paints each row's Color cell from
 * the stored code.
 */
using System;
using System.Transactions;
using System.Web.UI.WebControls;
using System.Web;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Utilities;
using Telerik.Web.UI;
using GUI.Controls;

namespace GUI.CodeTables
{
    public partial class KanbanColorList : BasePage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                RefreshGrid();
                txtId.Text = 0.ToString();
            }
            ManagePermissions();

        }

        #region Events
        /// <summary>
        /// Header and footer items fail the GridDataItem cast and are ignored. A Delete command
        /// removes the row by its key and rebinds; any other command loads that color into the form
        /// and sets txtId, so a later save updates it instead of inserting.
        /// </summary>
        protected void GrdProjectColorsItemCommand(object source, GridCommandEventArgs e)
        {
            var dataItem = e.Item as GridDataItem;

            if (dataItem != null)
            {
                // The key is unboxed as long, so the grid's "Id" data key must hold a long or the
                // cast throws.
                var statusId = (long)(dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];

                if (e.CommandName == "Delete")
                {
                    var repo = new GenericRepository<KanbanColor>(LoggedUser);
                    repo.Delete(statusId);
                  
                    RefreshGrid();
                    return;
                }

                var colors = new GenericRepository<KanbanColor>(LoggedUser).GetById(statusId);
                if (colors != null)
                {
                    txtCode.Text = colors.Code;
                    txtName.Text = colors.Name;
                    txtId.Text = colors.Id.ToString();
                    try
                    {
                        // The stored code is parsed as an HTML color, so "#FF0000" selects red. A
                        // code that fails to parse is caught, and the picker keeps its previous
                        // color while the text boxes still show the stored values.
                        RadColorPicker1.SelectedColor = System.Drawing.ColorTranslator.FromHtml(colors.Code.ToString());
                    }
                    catch (Exception)
                    {
                    }
                    txtCode.Focus();
                }
            }

          
        }

        protected void BtnNewClick(object source, EventArgs e)
        {
            txtCode.Text = string.Empty;
            txtName.Text = string.Empty;
            txtId.Text = 0.ToString();
            RefreshGrid();
        }

        /// <summary>
        /// A null from GetColorById leads to a new KanbanColor; otherwise the loaded one is
        /// updated. long.Parse throws if txtId holds anything but a number.
        /// </summary>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            var repo = new CodeTableRepository();

            var colorId = long.Parse(txtId.Text);
            var colors = repo.GetColorById(colorId);

            var language = "";
            if (Session["lang"] != null)
            {
                language = Session["lang"].ToString();
            }

            var ddlLanguage = (DropDownList)LanguageBox.FindControl("ddlLanguage");
            if (ddlLanguage.Visible)
            {
                language = ddlLanguage.SelectedValue;
            }

            if (colors == null)
            {
                colors = new KanbanColor();
            }
            colors.Code = txtCode.Text;
            colors.Name = txtName.Text;

            // Only Complete marks the scope to commit. An exception from Save skips it, so
            // disposing the scope rolls back and the save-error popup is shown; the grid refreshes
            // afterwards in both cases.
            using (var transaction = new TransactionScope())
            {
                try
                {

                    var colorRepo = new GenericRepository<KanbanColor>(LoggedUser);
                    colorRepo.Save(colors);

                    transaction.Complete();
                }
                catch (Exception ex)
                {

                    transaction.Dispose();
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                }
            }

            RefreshGrid();
        }


        #endregion



        #region Helper
        /// <summary>
        /// ClearFields runs after every rebind that gets a list, so whatever the form held is
        /// discarded.
        /// </summary>
        private void RefreshGrid()
        {
            var colors = new GenericRepository<KanbanColor>(LoggedUser).GetAll(false);

            if (colors != null)
            {
                grdProjectStatuses.DataSource = colors;
                grdProjectStatuses.DataBind();
                txtCode.Focus();

                setColors();
                
                ClearFields();
            }
        }
    
        private void setColors()
        {
        }
        private void ClearFields()
        {
            txtCode.Text = string.Empty;
            txtId.Text = 0.ToString();
            txtName.Text = string.Empty;
        }
        #endregion

        #region ComponentSettings

        /// <summary>
        /// Save, New and the Select column are gated by the code-table edit and new permissions,
        /// passed as one comma-joined list. The Delete column is gated by the delete permission,
        /// and the whole page by CheckPagePermission.
        /// </summary>
        private void ManagePermissions()
        {
            GuiHelpers.SetControlState(btnSave, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetControlState(btnNew, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetGridColumnState(grdProjectStatuses.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesDelete);
            GuiHelpers.SetGridColumnState(grdProjectStatuses.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);

            CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
        }
        #endregion

        /// <summary>
        /// Each data row's ColorColumn text is parsed as an HTML color and set as the background of
        /// its Color cell, so "#00FF00" shows green. Text that fails to parse is caught, and the
        /// cell keeps its default background.
        /// </summary>
        protected void grdProjectStatuses_ItemDataBound(object sender, GridItemEventArgs e)
        {
            if (e.Item is GridDataItem)
            {
                var item = (GridDataItem)e.Item;
                if (item["ColorColumn"] != null)
                {
                    try
                    {
                        System.Drawing.Color col = System.Drawing.ColorTranslator.FromHtml(item["ColorColumn"].Text);
                        item["Color"].BackColor = col;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The picker's color is written to the code box in ColorTranslator's HTML form. The name
        /// box gets a known-color name only when that text parses back to a known color; otherwise
        /// it is emptied and the user must type a name.
        /// </summary>
        protected void RadColorPicker1_ColorChanged(object sender, EventArgs e)
        {
            txtCode.Text = System.Drawing.ColorTranslator.ToHtml(RadColorPicker1.SelectedColor);
            var test = System.Drawing.ColorTranslator.FromHtml(txtCode.Text);
            if (test.IsKnownColor)
            {
                txtName.Text = test.ToKnownColor().ToString();
            }
            else
            {
                txtName.Text = "";

            }
        }
    }
}
