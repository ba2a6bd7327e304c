/*
 * Lists expense notes in a Telerik grid and edits one record at a time through code and name text
 * boxes. txtId carries the edit state across postbacks: 0 means the next save inserts, and any
 * other value is the Id loaded from the grid. A grid refresh that gets a list also clears the
 * form, so save, delete and New all end in new-record mode.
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

    public partial class ExpenseNoteList : BasePage
    {
        public ExpenseNoteList()
        {
        }

        /// <summary>
        /// The grid is bound only on the first request, while permissions are applied on every
        /// request, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                this.RefreshGrid();
                // RefreshGrid already writes 0 here when it gets a list; this line also covers a
                // null result from GetAll, where ClearFields is skipped.
                this.txtId.Text = 0.ToString();
            }

            this.ManagePermissions();
        }

        /// <summary>
        /// Reads the clicked row's Id from DataKeyValues by item index. The Delete command removes
        /// that record and rebinds, and any other command name loads the record into the edit
        /// fields.
        /// </summary>
        protected void GrdExpenseNotesListItemCommand(object source, GridCommandEventArgs e)
        {
            GridDataItem dataItem = e.Item as GridDataItem;
            if (dataItem != null)
            {
                long expenseNoteId = (Int64)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                if (e.CommandName == "Delete")
                {
                    var rep = new GenericRepository<ExpenseNote>(this.LoggedUser);
                    rep.Delete(expenseNoteId);
                    this.RefreshGrid();
                }
                else
                {
                    var rep = new GenericRepository<ExpenseNote>(this.LoggedUser);
                    ExpenseNote expenseNote = rep.GetById(expenseNoteId);
                    if (expenseNote != null)
                    {
                        this.txtCode.Text = expenseNote.Code;
                        this.txtName.Text = expenseNote.Name;
                        this.txtId.Text = expenseNote.Id.ToString();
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
        /// Parses txtId, loads that row, and falls back to a new entity when GetById returns null,
        /// as it does for id 0. Code and name are then copied from the form and saved, and the grid
        /// is rebound, which clears the form.
        /// </summary>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            CodeTableRepository rep1 = new CodeTableRepository();
            // long.Parse throws FormatException for non-numeric text; the page itself only writes
            // 0 or a loaded Id into txtId.
            long expenseNoteId = long.Parse(this.txtId.Text);
            var rep = new GenericRepository<ExpenseNote>(this.LoggedUser);
            ExpenseNote expenseNote = rep.GetById(expenseNoteId);

            if (expenseNote == null)
            {
                expenseNote = new ExpenseNote();
            }

            expenseNote.Code = this.txtCode.Text;
            expenseNote.Name = this.txtName.Text;

            var rep2 = new GenericRepository<ExpenseNote>(this.LoggedUser);
            rep2.Save(expenseNote);
            this.RefreshGrid();
        }

        /// <summary>
        /// Binds all expense notes to the grid, then clears the form and focuses the code box; if
        /// GetAll returns null, nothing changes.
        /// </summary>
        private void RefreshGrid()
        {
            var rep = new GenericRepository<ExpenseNote>(this.LoggedUser);
            List<ExpenseNote> ExpenseNote = rep.GetAll(false);
            if (ExpenseNote != null)
            {
                this.grdExpenseNotes.DataSource = ExpenseNote;
                this.grdExpenseNotes.DataBind();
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
        /// comma, and the delete column gets the delete permission.
        /// </summary>
        private void ManagePermissions()
        {
            GuiHelpers.SetControlState(this.btnSave, this.Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetControlState(this.btnNew, this.Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetGridColumnState(this.grdExpenseNotes.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, this.Permissions, PermissionConstants.AdministrationCodeTablesDelete);
            GuiHelpers.SetGridColumnState(this.grdExpenseNotes.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, this.Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            this.CheckPagePermission(this.Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
        }
    }
}
