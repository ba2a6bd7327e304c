/*
 * Serves an admin page for project locations, a code table of codes with per-language names that
 * can be listed, edited, created and deleted. The hidden txtId box holds 0 for a new entry or the
 * id of the row picked in the grid. Saving writes the base row and any localized rows in one
 * transaction. When the page is opened with both pId and comm in the query string, a successful
 * save sends the user back to the project location page for that pId. Every grid rebind also
 * resets the form to new-entry state.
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
	public partial class ProjectLocationList : BasePage
	{
		#region Methods
		#region Events

		protected void Page_Load(object sender, EventArgs e)
		{
			// Binding only on the first request lets postbacks rely on view state for the grid
			// rows that item commands look up.
			if (!IsPostBack)
			{
				RefreshGrid();
				txtId.Text = 0.ToString();
			}
			// Called on postbacks too, so control permissions are reapplied on every request.
			ManagePermissions();
		}

		protected void GrdProjectLocationsListItemCommand(object source, GridCommandEventArgs e)
		{
			var dataItem = e.Item as GridDataItem;

			if (dataItem != null)
			{

				// The "Id" data key must hold a long, or the unboxing cast throws.
				var projectLocationId = (long)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
				if (e.CommandName == "Delete")
				{
					// Delete Location
					var repository = new GenericRepository<ProjectLocation>(this.LoggedUser);
					repository.Delete(projectLocationId);
					RefreshGrid();
				}
				else
				{
					// Every non-Delete command loads the row into the form and puts its id into
					// txtId for the next save.
					var repository = new GenericRepository<ProjectLocation>(this.LoggedUser);
					var projectLocation = repository.GetById(projectLocationId);
					if (projectLocation != null)
					{
						txtCode.Text = projectLocation.Code;
						// The localized name is shown, matching the language row that a save will
						// update.
						txtName.Text = projectLocation.NameLocalized;
						txtId.Text = projectLocation.Id.ToString();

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
			// long.Parse expects txtId to hold a number; new entries carry "0" from ClearFields or
			// BtnNewClick.
			var id = long.Parse(txtId.Text);
			var repository = new GenericRepository<ProjectLocation>(this.LoggedUser);
			var projectLocation = repository.GetById(id);
			if (projectLocation == null)
				projectLocation = new ProjectLocation();

			//get selected language
			var language = "";
			if (Session["lang"] != null)
				language = Session["lang"].ToString();
 
			// A visible dropdown takes precedence over the session language.
			var langBox = LanguageBox.FindControl("ddlLanguage") as DropDownList;
			if (langBox.Visible)
				language = langBox.SelectedValue;


			projectLocation.Code = txtCode.Text;
			// The base Name is set only for a new location or when the chosen language equals the
			// configured default culture. An edit made in any other language leaves Name alone and
			// changes only the localized row.
			if (projectLocation.Id == 0 || language == Utilities.Config.ConfigurationReader.Get("DefaultCulture"))
				projectLocation.Name = txtName.Text;

			using (var transaction = new TransactionScope())
			{
				try
				{
					new GenericRepository<ProjectLocation>(this.LoggedUser).Save(projectLocation);

					// This fetches every localized row and filters in memory for the form's id and
					// the chosen language.
					var projectLocationLocalized = new GenericRepository<ProjectLocationLocalized>(this.LoggedUser).GetAll(false).Find(p=>p.ParentId == id && p.LanguageCode == language);

					if (projectLocationLocalized != null)
					{
						//save the new translation
						projectLocationLocalized.Code = txtCode.Text;
						projectLocationLocalized.Name = txtName.Text;
						new GenericRepository<ProjectLocationLocalized>(this.LoggedUser).Save(projectLocationLocalized);
					}
					else
					{

						//save the location for each language code
						var localizedRows = new GenericRepository<ProjectLocationLocalized>(this.LoggedUser).GetAll(false);
						foreach (ListItem item in langBox.Items)
						{
							if (localizedRows.Exists(p => p.ParentId == projectLocation.Id && p.LanguageCode == item.Value))
								continue;
							//save new projectLocationLocalized to all language codes
							var newProjectLocation = new ProjectLocationLocalized();
							newProjectLocation.LanguageCode = item.Value;
							newProjectLocation.Name = txtName.Text;
							newProjectLocation.Code = txtCode.Text;
							newProjectLocation.ParentId = projectLocation.Id;

							new GenericRepository<ProjectLocationLocalized>(this.LoggedUser).Save(newProjectLocation);
						}
					}
					// Reaching Complete commits the base and localized saves together; an
					// exception skips it and the scope rolls back.
					transaction.Complete();

					// Redirect back to ProjectLocation.aspx when opened from there
					if (!string.IsNullOrEmpty(Request.QueryString["pId"]) && !string.IsNullOrEmpty(Request.QueryString["comm"]))
					{
						// Passing false keeps Redirect from aborting the thread, so no abort
						// exception reaches the catch below. CompleteRequest then skips the rest
						// of the pipeline, although RefreshGrid still runs.
						Response.Redirect(this.getVirtualPath() + "/Pages/ProjectLocation.aspx?pid=" + Request.QueryString["pId"], false);
						Context.ApplicationInstance.CompleteRequest();
					}
				}
				catch (Exception ex)
				{
					transaction.Dispose();
					this.ShowPopup(ProjectManagementUI.Common_SaveError, true);
				}
			}


			// This runs whether the save succeeded or failed, and it clears the form.
			RefreshGrid();
		}
		#endregion

		#region Methods

		private void RefreshGrid()
		{
			var repository = new GenericRepository<ProjectLocation>(this.LoggedUser);
			var projectLocations = repository.GetAll(false);
			if (projectLocations != null)
			{
				grdProjectLocations.DataSource = projectLocations;
				grdProjectLocations.DataBind();
				txtCode.Focus();
				// ClearFields after binding returns txtId to 0, so the form is ready for a new
				// entry.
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

			GuiHelpers.SetGridColumnState(grdProjectLocations.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, this.Permissions,  PermissionConstants.AdministrationCodeTablesDelete);
			GuiHelpers.SetGridColumnState(grdProjectLocations.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, this.Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);

			// Check page permission
			CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
		}
		#endregion
		#endregion
	}
}
