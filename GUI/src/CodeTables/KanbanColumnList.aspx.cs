/*
 * Maintains Kanban board columns: lists them in a grid, loads one into the form, saves its name,
 * description and color along with per-language rows, and deletes it when nothing depends on it.
 * txtId holds 0 for a new column or the loaded column's id, and save reads it to choose between
 * update and insert. Save commits the column in one transaction and its localized rows in a
 * second, so a failure in the second leaves the column saved with its localized rows unchanged.
 * Rows with id 1, 2 or 3 never show a delete link.
 */
using System;
using System.Collections.Generic;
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
    public partial class KanbanColumnList : BasePage
    {

        private KanbanRepository repopr = new KanbanRepository();
     
        protected void Page_Load(object sender, EventArgs e)
        {

           
            if (!IsPostBack)
            {
                RefreshGrid();
                RefreshCombos();
                txtId.Text = 0.ToString();
            }
            ManagePermissions();
        }

        #region Events
        /// <summary>
        /// Delete runs in two stages. When no activities sit in the column, its project and user
        /// project settings are removed. Then, only if no project settings still reference it, its
        /// localized rows are removed before the column itself. A column that keeps settings stays,
        /// and the grid rebinds with no message. Any other command loads the column into the form.
        /// </summary>
        protected void GrdKanbanColumnsItemCommand(object source, GridCommandEventArgs e)
        {
            var dataItem = e.Item as GridDataItem;

            if (dataItem != null)
            {
                var statusId = (long)(dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                if (e.CommandName == "Delete")
                {
                    
                    var TaskCount = repopr.GetActivitiesinColumn(statusId);
                    if (TaskCount == 0)
                    {
                        repopr.DeleteColumnProjectSettings(statusId);
                        repopr.DeleteColumnUserProjectSettings(statusId);
                    }
                    // This count is taken after the optional cleanup above, so it reflects what
                    // that cleanup left.
                    var ProjectsettingCount = repopr.GetColumnsInProjectSetting(statusId);
                    if (ProjectsettingCount == 0)
                    {
                        repopr.DeleteColumnsLoc(statusId);
                        repopr.DeleteColumns(statusId);
                    }
                    RefreshGrid();
                    
                    return;
                }

                var columns = new GenericRepository<KanbanColumn>(LoggedUser).GetById(statusId);
                if (columns != null)
                {
                    txtName.Text = columns.Name;
                    txtDescription.Text = columns.Description;
                    txtId.Text = columns.Id.ToString();
                    txtName.Focus();
                    // The combo's values are color ids bound in RefreshCombos, so ColumnColor must
                    // match one of them; setting a value absent from a filled list throws
                    // ArgumentOutOfRangeException.
                    ddlColors.SelectedValue = columns.ColumnColor.ToString();
                    
                }
            }

          
        }

        /// <summary>
        /// SelectedIndex -1 clears the color choice, but RefreshGrid then calls ClearFields, which
        /// rebinds the combo and selects its leading choose entry.
        /// </summary>
        protected void BtnNewClick(object source, EventArgs e)
        {
            txtName.Text = string.Empty;
            txtDescription.Text = string.Empty;
            txtId.Text = 0.ToString();
            txtName.Focus();
            ddlColors.SelectedIndex = -1;
            RefreshGrid();
        }

        /// <summary>
        /// Colors are bound with Id as value and Name as text. A choose entry with an empty value
        /// is then inserted at index 0 and selected, and BtnSaveClick refuses to save while it is
        /// selected.
        /// </summary>
        private void RefreshCombos()
        {
            var repo = new KanbanRepository();
            
            List<KanbanColor> colors = new List<KanbanColor>();

            colors = repo.GetAllColors();

            ddlColors.DataSource = colors;
            ddlColors.DataValueField = "Id";
            ddlColors.DataTextField = "Name";
            ddlColors.DataBind();
            ddlColors.Items.Insert(0, new ListItem(Resources.ProjectManagementUI.Common_Choose, string.Empty));
            ddlColors.SelectedIndex = 0;


        }


        protected void BtnSaveClick(object source, EventArgs e)
        {

            var repo = new KanbanRepository();

            var columnId = long.Parse(txtId.Text);
            var columns = repo.GetColumnById(columnId);

            // The language starts from the session's "lang" value and is replaced by the language
            // drop-down's choice when that drop-down is visible. It decides which localized row
            // the second transaction updates.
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
            // Without a color the save stops here with the error popup, before anything is
            // written.
            if (string.IsNullOrEmpty(ddlColors.SelectedValue))
            {
                ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                return;
            }
            // Only a new column gets DateCreated and CreatedBy. An existing one keeps its original
            // values, and only its name, description and color are replaced.
            if (columns == null)
            {
                columns = new KanbanColumn();
                columns.Name = txtName.Text;
                columns.Description = txtDescription.Text;
                columns.ColumnColor = Convert.ToInt64(ddlColors.SelectedValue);
                columns.DateCreated = DateTime.Now;
                columns.CreatedBy = LoggedUser.Id;
                


            }
            else
            {
                columns.Name = txtName.Text;
                columns.Description = txtDescription.Text;
                columns.ColumnColor = Convert.ToInt64(ddlColors.SelectedValue);
                
            }
      
            using (var transaction = new TransactionScope())
            {
                try
                {

                    var columnRepo = new GenericRepository<KanbanColumn>(LoggedUser);
                    columnRepo.Save(columns);

                    transaction.Complete();
                }
                catch (Exception ex)
                {

                    transaction.Dispose();
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                    // Returning here skips the localized step and the grid refresh, so the form
                    // keeps what the user entered.
                    return;
                }
            }

            using (var transaction = new TransactionScope())
            {
                try
                {



                    // GetAll loads every localized row, and the filter picks this column's row for
                    // the current language in memory.
                    var columnLocalized = new GenericRepository<KanbanColumnsLocalized>(LoggedUser).GetAll()
                        .Find(p => p.ParentId == columns.Id && p.LanguageCode == language);

                    // If that row exists, only it is updated, so other languages keep their text.
                    // Otherwise one row is added for each language in the drop-down that this
                    // column lacks, each with the same name and description. A new column with two
                    // listed languages gets two rows.
                    if (columnLocalized != null)
                    {
                        columnLocalized.Name = txtName.Text;
                        columnLocalized.Description = txtDescription.Text;
                       

                        var columnLocRepo = new GenericRepository<KanbanColumnsLocalized>(LoggedUser);
                        columnLocRepo.Save(columnLocalized);

                        
                    }
                    else
                    {

                        var localizedRows = new GenericRepository<KanbanColumnsLocalized>(LoggedUser).GetAll();
                        foreach (ListItem item in ddlLanguage.Items)
                        {
                            if (localizedRows.Exists(p => p.ParentId == columns.Id && p.LanguageCode == item.Value))
                                continue;
                            var columnLocalizedNew = new KanbanColumnsLocalized();
                            columnLocalizedNew.LanguageCode = item.Value;
                            columnLocalizedNew.Name = txtName.Text;
                            columnLocalizedNew.Description = txtDescription.Text;
                            // ParentId takes columns.Id as it stands after the first transaction's
                            // save.
                            columnLocalizedNew.ParentId = columns.Id;

                            var columnLocRepo = new GenericRepository<KanbanColumnsLocalized>(LoggedUser);
                            columnLocRepo.Save(columnLocalizedNew);
                        }


                    }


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
        private void RefreshGrid()
        {
            var columns = new GenericRepository<KanbanColumn>(LoggedUser).GetAll();

            if (columns != null)
            {
                grdKanbanColumns.DataSource = columns;
                grdKanbanColumns.DataBind();
                txtName.Focus();
               
                ClearFields();
            }
        }


        /// <summary>
        /// Resets the form to the new-column state and refills the color combo, which reselects its
        /// choose entry.
        /// </summary>
        private void ClearFields()
        {
            txtDescription.Text = string.Empty;
            ddlColors.SelectedIndex = 0;
            txtId.Text = 0.ToString();
            txtName.Text = string.Empty;
            RefreshCombos();
        }
        #endregion

        #region ComponentSettings

        /// <summary>
        /// The delete column is not set here; its link visibility is decided per row in
        /// grdKanbanColumns_ItemDataBound.
        /// </summary>
        private void ManagePermissions()
        {
            GuiHelpers.SetControlState(btnSave, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetControlState(btnNew, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetGridColumnState(grdKanbanColumns.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);

            CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
        }
        #endregion



        protected void grdKanbanColumns_ItemDataBound(object sender, GridItemEventArgs e)
        {
            
            var item = e.Item as GridDataItem;

            if (e.Item is GridDataItem)
            {
                var statusId = (long)e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                // Ids 1, 2 and 3 never get a delete link. Any other row shows it only when the
                // user has the delete permission, so a user without it sees none on row 4. The
                // cell's first control must be a LinkButton for the cast to work.
                if (statusId == 1 || statusId == 2 || statusId == 3)
                {
                    (item["DeleteColumn"].Controls[0] as LinkButton).Visible = false;

                }
                else
                {
                    (item["DeleteColumn"].Controls[0] as LinkButton).Visible = GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.AdministrationCodeTablesDelete);
                }

                
            }
        }



    }
}
