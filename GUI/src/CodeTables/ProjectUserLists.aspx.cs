/*
 * Project user code table page that can also be opened from project pages with pId and comm. In
 * that case New and Save return to ProjectUser.aspx for comm 1 or ProjectDemographicData.aspx for
 * comm 2. The grid, the hidden txtId box (0 for a new record) and RefreshGrid form a cycle: a row
 * command loads the inputs, Save writes the base row and its per-language rows in one transaction,
 * and RefreshGrid rebinds and clears. Permissions are reapplied on every request and are wider
 * when both query values are present.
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
using GUI.Controls;
using System.Data.Entity;
using Utilities;
using System.Web.UI.WebControls;

namespace GUI.CodeTables
{
	public partial class ProjectUserLists : BasePage
	{
		#region Methods
		#region Events

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				RefreshGrid();
				txtId.Text = 0.ToString();

				// disable language box
				var langBox = LanguageBox.FindControl("ddlLanguage") as DropDownList;
				// The language dropdown is disabled on first load, but Save still reads its
				// selection and its item list whenever it is visible.
				langBox.Enabled = false;
			}
			ManagePermissions();
		}

		protected void GrdProjectPrioritiesItemCommand(object source, GridCommandEventArgs e)
		{
			var dataItem = e.Item as GridDataItem;

			if (dataItem != null)
			{

				// The data key collection is read as a Hashtable, and its Id value is cast to
				// long.
				var projectUserId = (long)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
				if (e.CommandName == "Delete")
				{
					// Delete ProjectUser
					var repository = new GenericRepository<ProjectUser>(LoggedUser);
					// The else branch keeps the detail load from running after a delete, and
					// RefreshGrid resets the inputs.
					repository.Delete(projectUserId);
					RefreshGrid();
				}
				else
				{
					var repository = new GenericRepository<ProjectUser>(LoggedUser);
					var projectUser = repository.GetById(projectUserId);

					if (projectUser != null)
					{
						txtCode.Text = projectUser.Code;
						// The name box is filled from NameLocalized. If GetById returns null, the
						// inputs keep their previous values.
						txtName.Text = projectUser.NameLocalized;
						txtId.Text = projectUser.Id.ToString();

						txtCode.Focus();
					}
				}
			}
		}

		protected void BtnNewClick(object source, EventArgs e)
		{
			// New does not clear the form here. It only navigates back when pId is present and
			// comm is 1 or 2, and otherwise does nothing.
			if (!string.IsNullOrEmpty(Request.QueryString["pId"]) && !string.IsNullOrEmpty(Request.QueryString["comm"]) && string.Compare(Request.QueryString["comm"], "1") == 0)
			{
				Response.Redirect(this.getVirtualPath() + "/Pages/ProjectUser.aspx?pid=" + Request.QueryString["pId"], false);
				Context.ApplicationInstance.CompleteRequest();
			}
			else if (!string.IsNullOrEmpty(Request.QueryString["pId"]) && !string.IsNullOrEmpty(Request.QueryString["comm"]) && string.Compare(Request.QueryString["comm"], "2") == 0)
			{
				Response.Redirect(this.getVirtualPath() + "/Pages/ProjectDemographicData.aspx?pid=" + Request.QueryString["pId"], false);
				Context.ApplicationInstance.CompleteRequest();
			}
		}

		protected void BtnCancelClick(object source, EventArgs e)
		{
			// Redirects to the project user page without a pid. Because no CompleteRequest
			// follows, the rest of the request pipeline still runs.
			Response.Redirect(this.getVirtualPath() + "/Pages/ProjectUser.aspx", false);
		}

		protected void BtnSaveClick(object source, EventArgs e)
		{
			// The hidden box is kept at 0 or a loaded id by ClearFields and the row command, and
			// long.Parse throws on anything that is not a number.
			var userId = long.Parse(txtId.Text);
			var repository = new GenericRepository<ProjectUser>(LoggedUser);
			var projectUser = repository.GetById(userId);

			if (projectUser == null)
				projectUser = new ProjectUser();

			//get selected language
			var language = "";
			if (Session["lang"] != null)
				language = Session["lang"].ToString();

			var langBox = LanguageBox.FindControl("ddlLanguage") as DropDownList;
			// The dropdown's selection replaces the session language whenever the control is
			// visible, even though it was disabled on first load.
			if (langBox.Visible)
				language = langBox.SelectedValue;

			projectUser.Code = txtCode.Text;
			// The base Name changes only for a new user or when saving in the configured default
			// culture. Otherwise only the localized row receives the typed name.
			if (projectUser.Id == 0 || language == Utilities.Config.ConfigurationReader.Get("DefaultCulture"))
				projectUser.Name = txtName.Text;

			// Both kinds of save share one TransactionScope, and an exception before Complete
			// leaves the scope uncompleted, so disposal rolls them back.
			using (var transaction = new TransactionScope())
			{
				try
				{
					new GenericRepository<ProjectUser>(LoggedUser).Save(projectUser);

					// The match uses userId from the box, so for a new user it looks for localized
					// rows whose ParentId is 0.
					var projectUserLocalized = new GenericRepository<ProjectUserLocalized>(LoggedUser).GetAll(false).Find(p => p.ParentId == userId && p.LanguageCode == language);

					if (projectUserLocalized != null)
					{
						//save the new translation
						projectUserLocalized.Code = txtCode.Text;
						projectUserLocalized.Name = txtName.Text;
						new GenericRepository<ProjectUserLocalized>(LoggedUser).Save(projectUserLocalized);
					}
					else
					{

						//save the user for each language code
						var localizedRows = new GenericRepository<ProjectUserLocalized>(LoggedUser).GetAll(false);
						foreach (ListItem item in langBox.Items)
						{
							// Languages that already have a row for this user are skipped, so each
							// user keeps one localized row per language.
							if (localizedRows.Exists(p => p.ParentId == projectUser.Id && p.LanguageCode == item.Value))
								continue;
							//save new projectUserLocalized to all language codes
							var newUser = new ProjectUserLocalized();
							newUser.LanguageCode = item.Value;
							newUser.Name = txtName.Text;
							newUser.Code = txtCode.Text;
							newUser.ParentId = projectUser.Id;

							new GenericRepository<ProjectUserLocalized>(LoggedUser).Save(newUser);
						}
					}

					transaction.Complete();

					// The redirect works as in BtnNewClick, and because Redirect is called with
					// false, the method continues to RefreshGrid afterwards.
					if (!string.IsNullOrEmpty(Request.QueryString["pId"]) && !string.IsNullOrEmpty(Request.QueryString["comm"]) && string.Compare(Request.QueryString["comm"], "1") == 0)
					{
						Response.Redirect(this.getVirtualPath() + "/Pages/ProjectUser.aspx?pid=" + Request.QueryString["pId"], false);
						Context.ApplicationInstance.CompleteRequest();
					}
					else if (!string.IsNullOrEmpty(Request.QueryString["pId"]) && !string.IsNullOrEmpty(Request.QueryString["comm"]) && string.Compare(Request.QueryString["comm"], "2") == 0)
					{
						Response.Redirect(this.getVirtualPath() + "/Pages/ProjectDemographicData.aspx?pid=" + Request.QueryString["pId"], false);
						Context.ApplicationInstance.CompleteRequest();
					}
				}
				catch (Exception ex)
				{
					// Disposing without Complete rolls back both saves, and only the generic
					// save-error popup is shown.
					transaction.Dispose();
					this.ShowPopup(ProjectManagementUI.Common_SaveError, true);
				}
			}

			RefreshGrid();
		}

		#region Private Methods
		private void RefreshGrid()
		{
			var repository = new GenericRepository<ProjectUser>(LoggedUser);
			var projectUsers = repository.GetAll(false);
			// A null list leaves both the grid and the inputs as they were.
			if (projectUsers != null)
			{
				grdProjectUsers.DataSource = projectUsers;
				grdProjectUsers.DataBind();

				txtCode.Focus();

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
			// for redirect links from ProjectUser.aspx or ProjectDemographicData.aspx buttons are added, for those, new leads back and save is enabled also for the permissions of those links
			if (!string.IsNullOrEmpty(Request.QueryString["pId"]) && !string.IsNullOrEmpty(Request.QueryString["comm"]))
			{
				// When pId and comm are present, New is enabled for every user because it only
				// navigates back. Save then accepts any of the project, demographic data or code
				// table edit and new permissions.
				btnNew.Enabled = true;
				GuiHelpers.SetControlState(btnSave, Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.ProjectUsersNew + "," + PermissionConstants.ProjectEditAll + "," + PermissionConstants.ProjectDemographicDataEdit + "," + PermissionConstants.ProjectDemographicDataNew + "," + PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
			}
			else
			{
				// check edit permissions
				GuiHelpers.SetControlState(btnNew, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
				GuiHelpers.SetControlState(btnSave, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
			}

			// The Delete and Select columns use the code table permissions whatever the query
			// string holds.
			GuiHelpers.SetGridColumnState(grdProjectUsers.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesDelete);
			GuiHelpers.SetGridColumnState(grdProjectUsers.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);

			// Check page permission
			CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
		}
		#endregion

		#endregion
		#endregion
	}
}
