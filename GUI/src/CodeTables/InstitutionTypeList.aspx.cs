/*
 * Serves an admin page for listing, editing, creating and deleting institution types and their
 * per-language names. The hidden txtId box carries the form's state between postbacks: 0 marks a
 * new record, and any other value is the row loaded from the grid. Grid commands either delete a
 * row or load it into the form. The save handler writes the base row and its localized rows inside
 * one transaction, then rebinds the grid, which also empties the form.
 */
using System;
using System.Collections;
using System.Transactions;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using Resources;
using System.Web.UI.WebControls;
using GUI.Controls;

namespace GUI.CodeTables
{
	public partial class InstitutionTypeList : BasePage
	{
		#region Methods
		#region Events

		protected void Page_Load(object sender, EventArgs e)
		{
			// The grid is bound only on the first request; on postbacks it keeps its rows from
			// view state so item commands can find them.
			if (!IsPostBack)
			{
				RefreshGrid();
				txtId.Text = 0.ToString();
			}
			// Runs on every request, postbacks included, so button and column states are applied
			// again each time.
			ManagePermissions();
		}

		protected void GrdInstitutionTypesListItemCommand(object source, GridCommandEventArgs e)
		{
			var dataItem = e.Item as GridDataItem;

			if (dataItem != null)
			{

				// Reads the grid's "Id" data key as a boxed long, and the cast throws if the key
				// holds any other type.
				var institutionTypeId = (long)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];

				if (e.CommandName == "Delete")
				{
					// Delete InstitutionType
					var repository = new GenericRepository<InstitutionType>(this.LoggedUser);
					repository.Delete(institutionTypeId);
					RefreshGrid();
				}
				else
				{
					// Any command other than Delete, such as the select column, loads the clicked
					// row into the form.
					var repository = new GenericRepository<InstitutionType>(this.LoggedUser);
					var institutionType = repository.GetById(institutionTypeId);
					if (institutionType != null)
					{
						txtCode.Text = institutionType.Code;
						// The form shows the localized name, so saving it writes back to the row
						// for the chosen language.
						txtName.Text = institutionType.NameLocalized;
						txtId.Text = institutionType.Id.ToString();

						// Set Focus On Code Text Box
						txtCode.Focus();
					}
				}
			}
		}

		protected void BtnNewClick(object source, EventArgs e)
		{
			// Clear the Fields
			txtCode.Text = string.Empty;
			txtName.Text = string.Empty;
			txtId.Text = 0.ToString();

			// Refresh Grid
			RefreshGrid();

		}

		protected void BtnSaveClick(object source, EventArgs e)
		{
			// A new record arrives here with txtId "0"; if GetById returns null, a fresh entity is
			// created below.
			var id = long.Parse(txtId.Text);
			var repository = new GenericRepository<InstitutionType>(this.LoggedUser);
			var institutionType = repository.GetById(id);

			//get selected language
			var language = "";
			if (Session["lang"] != null)
				language = Session["lang"].ToString();

			// When the language dropdown is visible, its selection overrides the session language.
			var langBox = LanguageBox.FindControl("ddlLanguage") as DropDownList;
			if (langBox.Visible)
				language = langBox.SelectedValue;

			if (institutionType == null)
				institutionType = new InstitutionType();


			institutionType.Code = txtCode.Text;
			// The base Name changes only for a new record or when editing in the default culture.
			// Editing in any other language leaves Name unchanged and updates only that language's
			// localized row.
			if (institutionType.Id == 0 || language == Utilities.Config.ConfigurationReader.Get("DefaultCulture"))
				institutionType.Name = txtName.Text;

			using (var transaction = new TransactionScope())
			{
				try
				{
					new GenericRepository<InstitutionType>(this.LoggedUser).Save(institutionType);

					// This looks for the localized row matching the form's id and the chosen
					// language.
					var institutionTypeLocalized = new GenericRepository<InstitutionTypeLocalized>(LoggedUser).GetAll(false)
						.Find(p => p.ParentId == id && p.LanguageCode == language);

					if (institutionTypeLocalized != null)
					{
						//save the new translation
						institutionTypeLocalized.Code = txtCode.Text;
						institutionTypeLocalized.Name = txtName.Text;
						new GenericRepository<InstitutionTypeLocalized>(LoggedUser).Save(institutionTypeLocalized);
					}
					else
					{

						//save the institution type for each language code
						var localizedRows = new GenericRepository<InstitutionTypeLocalized>(LoggedUser).GetAll(false);
						foreach (ListItem item in langBox.Items)
						{
							if (localizedRows.Exists(p => p.ParentId == institutionType.Id && p.LanguageCode == item.Value))
								continue;
							//save new institutionTypeLocalized to all language codes
							var newLocation = new InstitutionTypeLocalized();
							newLocation.LanguageCode = item.Value;
							newLocation.Name = txtName.Text;
							newLocation.Code = txtCode.Text;
							newLocation.ParentId = institutionType.Id;

							new GenericRepository<InstitutionTypeLocalized>(LoggedUser).Save(newLocation);
						}
					}

					// Without Complete the scope rolls back on disposal, so the base and localized
					// saves commit together or not at all.
					transaction.Complete();
				}
				catch (Exception ex)
				{
					transaction.Dispose();
					this.ShowPopup(ProjectManagementUI.Common_SaveError, true);
				}
			}


			// This also runs after a failed save, and because RefreshGrid clears the form, the
			// values just typed are lost.
			RefreshGrid();
		}
		#endregion

		#region Methods

		private void RefreshGrid()
		{
			var repository = new GenericRepository<InstitutionType>(this.LoggedUser);
			var institutionTypes = repository.GetAll(false);
			if (institutionTypes != null)
			{
				grdInstitutionTypes.DataSource = institutionTypes;
				grdInstitutionTypes.DataBind();
				txtCode.Focus();
				// Clearing after the bind resets txtId to 0, so the next save creates a new record
				// unless a row is selected again.
				this.ClearFields();
			}
		}

		private void ClearFields()
		{
			txtCode.Text = string.Empty;
			txtId.Text = 0.ToString();
			txtName.Text = string.Empty;
		}

		private void ManagePermissions()
		{
			// check edit permissions

			GuiHelpers.SetControlState(btnSave, this.Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
			GuiHelpers.SetControlState(btnNew, this.Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);

			GuiHelpers.SetGridColumnState(grdInstitutionTypes.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, this.Permissions, PermissionConstants.AdministrationCodeTablesDelete);
			GuiHelpers.SetGridColumnState(grdInstitutionTypes.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, this.Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);

			// Check page permission
			CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
		}
		#endregion
		#endregion
}
}
