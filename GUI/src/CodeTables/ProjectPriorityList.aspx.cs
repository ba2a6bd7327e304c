/*
 * Maintains the project priority code table. A Telerik grid lists the priorities; selecting a row
 * loads it into the text boxes, and Delete removes it. txtId holds the id of the record being
 * edited, and 0 means a new one. Saving writes the priority and its localized rows inside one
 * transaction scope. Afterwards RefreshGrid rebinds the grid and resets the form. Control
 * permissions are applied on every request.
 */
#region

using System;
using System.Transactions;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Resources;

#endregion

namespace GUI.CodeTables
{
    #region

    using System.Collections;

    using GUI.Helpers;

    #endregion

    public partial class ProjectPriorityList : Shared.BasePage
    {
        #region Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                RefreshGrid();
                // A zero id tells BtnSaveClick to treat the next save as a new priority.
                txtId.Text = 0.ToString();
            }

            // Runs on postbacks too, not only on the first load.
            ManagePermissions();
        }

        protected void GrdProjectPrioritiesItemCommand(object source, Telerik.Web.UI.GridCommandEventArgs e)
        {
            var item = e.Item as Telerik.Web.UI.GridDataItem;
            if (item != null)
            {
                // Takes the row's "Id" from the grid's data keys, so "Id" must be among the grid's
                // key names.
                var id = (long)((Hashtable)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];

                // Any command other than "Delete", such as the select column, loads the row for
                // editing.
                if (e.CommandName == "Delete")
                {
                    var repo = new GenericRepository<ProjectPriority>(LoggedUser);
                    repo.Delete(id);
                    RefreshGrid();
                }
                else
                {
                    var repo = new GenericRepository<ProjectPriority>(LoggedUser);

                    var currency = repo.GetById(id);

                    if (currency != null)
                    {
                        txtCode.Text = currency.Code;
                        // The box shows the localized name, not the base Name column.
                        txtName.Text = currency.NameLocalized;
                        // Keeping the real id here makes the next save update this record.
                        txtId.Text = currency.Id.ToString();
                        txtCode.Focus();
                    }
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

        protected void BtnSaveClick(object source, EventArgs e)
        {
            var repo = new CodeTableRepository();
            // txtId is only ever set by this page to a number, so parsing it normally succeeds.
            var priorityId = long.Parse(txtId.Text);
            var model = repo.GetById(priorityId);
            // Uses the session language, and the visible language dropdown overrides it. For
            // example, with session "en" and the dropdown showing "de", the save targets "de".
            var language = "";
            if (Session["lang"] != null)
            {
                language = Session["lang"].ToString();
            }

            var ddlLanguage = this.LanguageBox.FindControl("ddlLanguage") as System.Web.UI.WebControls.DropDownList;
            if (ddlLanguage.Visible)
            {
                language = ddlLanguage.SelectedValue;
            }

            if (model == null)
            {
                model = new ProjectPriority();
            }

            model.Code = txtCode.Text;
            // The base Name changes only for a new record or when saving in the default culture.
            // For example, editing id 5 in another language leaves Name as it was and updates only
            // the localized row.
            if (model.Id == 0 || language == Utilities.Config.ConfigurationReader.Get("DefaultCulture"))
                model.Name = txtName.Text;

            // The priority and its localized rows commit together; without scope.Complete every
            // write in the scope is rolled back.
            using (var scope = new TransactionScope())
            {
                try
                {
                    var repository = new GenericRepository<ProjectPriority>(LoggedUser);
                    repository.Save(model);

                    var localizedRepository = new GenericRepository<ProjectPriorityLocalized>(LoggedUser);
                    // Loads every localized row and filters in memory by the id read from txtId
                    // and the language. For a new record that id is 0.
                    var localizedModel = localizedRepository.GetAll(false).Find(p => p.PriorityId == priorityId && p.LanguageCode == language);
                    if (localizedModel != null)
                    {
                        localizedModel.Code = txtCode.Text;
                        localizedModel.Name = txtName.Text;
                        new GenericRepository<ProjectPriorityLocalized>(LoggedUser).Save(localizedModel);
                    }
                    else
                    {
                        // When no row matches, one localized row is created for each dropdown
                        // language with the same text, linked to model.Id as it stands after the
                        // Save above.
                        foreach (System.Web.UI.WebControls.ListItem item in ddlLanguage.Items)
                        {
                            var newLocalizedModel = new ProjectPriorityLocalized();
                            newLocalizedModel.LanguageCode = item.Value;
                            newLocalizedModel.Name = txtName.Text;
                            newLocalizedModel.Code = txtCode.Text;
                            newLocalizedModel.PriorityId = model.Id;
                            new GenericRepository<ProjectPriorityLocalized>(LoggedUser).Save(newLocalizedModel);
                        }
                    }

                    scope.Complete();
                }
                catch (Exception)
                {
                    // The scope is left without Complete, so the writes roll back, and the user
                    // sees the save-error popup.
                    scope.Dispose();
                    ShowPopup(ProjectManagementUI.Common_SaveError, true);
                }
            }

            // Rebinds and clears the form whether the save succeeded or failed.
            RefreshGrid();
        }

        private void RefreshGrid()
        {
            var repo = new GenericRepository<ProjectPriority>(LoggedUser);
            var currencies = repo.GetAll(false);

            // If GetAll returns null, the grid and the fields keep their current contents.
            if (currencies != null)
            {
                grdProjectStatuses.DataSource = currencies;
                grdProjectStatuses.DataBind();
                txtCode.Focus();
                ClearFields();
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
            // A comma-separated list means either the edit or the new permission enables the
            // button.
            GuiHelpers.SetControlState(btnSave, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetControlState(btnNew, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetGridColumnState(grdProjectStatuses.MasterTableView.GetColumn("DeleteColumn") as Telerik.Web.UI.GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesDelete);
            GuiHelpers.SetGridColumnState(grdProjectStatuses.MasterTableView.GetColumn("SelectColumn") as Telerik.Web.UI.GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
        }

        #endregion
    }
}
