/*
 * Admin page for ProjectInAccordanceWith records: each has a code and a name, and
 * ProjectInAccordanceWithLocalized holds its per-language rows. The grid lists every record;
 * selecting one copies it into the form and puts its Id in txtId. BtnSaveClick inserts when txtId
 * is 0 and otherwise updates, saving the record and its localized rows inside one transaction.
 * RefreshGrid rebinds the grid and clears the form, and it runs on first load and after every
 * change. Permissions are reapplied on every request.
 */
using System;
using System.Collections;
using System.Transactions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using GUI.Helpers;
using Utilities;

namespace GUI.CodeTables
{
    public class ProjectInAccordanceWithList : GUI.Shared.BasePage
    {
        protected System.Web.UI.WebControls.Literal Literal5;
        protected GUI.Controls.LanguageBox LanguageBox;
        protected System.Web.UI.WebControls.TextBox txtId;
        protected System.Web.UI.WebControls.Literal ltr1;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.Literal Literal4;
        protected System.Web.UI.WebControls.TextBox txtName;
        /// <summary>
        /// Name is the only form field with a required validator declared here.
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator txtNameRequired;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnNew;
        protected Telerik.Web.UI.RadGrid grdProjectInAccordanceWithes;
        protected GUI.Controls.CodeTablesNavigation CodeTablesNavigation;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding happens only on the first request; later rebinds come from the handlers.
            if (!IsPostBack)
            {
                RefreshGrid();
                txtId.Text = 0.ToString();
            }
            // Called on postbacks too, so control states follow the user's permissions each time.
            ManagePermissions();
        }

        /// <summary>
        /// Handles commands from this page's grid. The Id is read from DataKeyValues at the clicked
        /// index and cast to long; Delete removes the record, and any other command loads it into
        /// the form.
        /// </summary>
        protected void GrdProjectPrioritiesItemCommand(object source, GridCommandEventArgs e)
        {
                var dataItem = e.Item as GridDataItem;
                // Header, footer and other non-data items are ignored.
                if (dataItem != null)
                {
                    var dataKey = (Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex];
                    var inAccordanceWithId = (long)dataKey["Id"];
                    if (e.CommandName == "Delete")
                    {
                        GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectInAccordanceWith> genericRepository = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectInAccordanceWith>(LoggedUser);
                        genericRepository.Delete(inAccordanceWithId);
                        // The rebind also clears the form, so an edit in progress is discarded.
                        RefreshGrid();
                    }
                    else
                    {
                        GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectInAccordanceWith> genericRepository = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectInAccordanceWith>(LoggedUser);
                        var inAccordanceWith = genericRepository.GetById(inAccordanceWithId);
                        if (inAccordanceWith != null)
                        {
                            txtCode.Text= inAccordanceWith.Code;
                            // NameLocalized goes into the box; on save, the base Name changes only
                            // for a new record or the default culture.
                            txtName.Text = inAccordanceWith.NameLocalized;
                            // A non-zero Id here makes the next Save update this record.
                            txtId.Text = inAccordanceWith.Id.ToString();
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
            // RefreshGrid clears the same fields again whenever the list loads.
            RefreshGrid();
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            // txtId is 0 for a new record; an Id that GetById cannot find also falls back to a new
            // entity.
            long inAccordanceWithId = long.Parse(txtId.Text);
            //save code table
            var inAccordanceWith = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectInAccordanceWith>(LoggedUser).GetById(inAccordanceWithId) ?? new ProjectManagement.Model.EntityDataModel.ProjectInAccordanceWith();
            //definisati koji treba da je jezik
            string language = "";
            // The session language is replaced by the picker's selection when the picker is
            // visible; with neither, the language stays an empty string.
            if (Session["lang"] != null)
            {
                language = Session["lang"].ToString();
            }
            var select_language = (DropDownList)LanguageBox.FindControl("ddlLanguage");
            if (select_language.Visible == true)
            {
                language = select_language.SelectedValue;
            }



            inAccordanceWith.Code = txtCode.Text;
            // Example: saving record 3 in a non-default language keeps its base Name and changes
            // only that language's localized row.
            if (inAccordanceWith.Id == 0 || language == Utilities.Config.ConfigurationReader.Get("DefaultCulture"))
                inAccordanceWith.Name = txtName.Text;
            // The record and its localized rows succeed or roll back together; skipping Complete
            // undoes the enlisted work.
            using (var scope = new TransactionScope())
            {
                try
                {
                    new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectInAccordanceWith>(LoggedUser).Save(inAccordanceWith);

                    // Filters on the Id from txtId, so a new record searches ParentId 0 and
                    // normally reaches the creation branch. There, new rows get the Id that Save
                    // assigned.
                    var projectInAccordanceWithLocalized = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectInAccordanceWithLocalized>(LoggedUser).GetAll(false).Find(p => p.ParentId == inAccordanceWithId  && p.LanguageCode == language);
                    if (projectInAccordanceWithLocalized != null)
                    {
                        // An existing row for this language gets the typed code and name.
                        projectInAccordanceWithLocalized.Code = txtCode.Text;
                        projectInAccordanceWithLocalized.Name = txtName.Text;
                        new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectInAccordanceWithLocalized>(LoggedUser).Save(projectInAccordanceWithLocalized);
                    }
                    else
                    {
                        var localizedRows = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectInAccordanceWithLocalized>(LoggedUser).GetAll(false);
                        foreach (ListItem item in select_language.Items)
                        {
                            // Languages that already have a row for this record are skipped; the
                            // remaining ones each get a row with the typed name and code, even
                            // when the picker is hidden.
                            if (localizedRows.Exists(p => p.ParentId == inAccordanceWith.Id && p.LanguageCode == item.Value))
                                continue;
                            ProjectManagement.Model.EntityDataModel.ProjectInAccordanceWithLocalized projectInAccordWithLocalizedNew = new ProjectManagement.Model.EntityDataModel.ProjectInAccordanceWithLocalized();
                            projectInAccordWithLocalizedNew.LanguageCode = item.Value;
                            projectInAccordWithLocalizedNew.Name = txtName.Text;
                            projectInAccordWithLocalizedNew.Code = txtCode.Text;
                            projectInAccordWithLocalizedNew.ParentId = inAccordanceWith.Id;
                            new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectInAccordanceWithLocalized>(LoggedUser).Save(projectInAccordWithLocalizedNew);
                        }
                    }
                    // Commits the record and its localized rows.
                    scope.Complete();
                }
                catch (Exception exc)
                {
                    // Disposing before Complete rolls back, and the user sees only a generic
                    // save-error popup.
                    scope.Dispose();
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                }
            }
            // Runs after both successful and failed saves, so the form is cleared either way when
            // the list loads.
            RefreshGrid();
        }

        /// <summary>
        /// Rebinds the grid and resets the form; if GetAll returns null, both are left unchanged.
        /// </summary>
        private void RefreshGrid()
        {
            var entities = new GenericRepository<ProjectInAccordanceWith>(LoggedUser).GetAll(false);
            if (entities != null)
            {
                grdProjectInAccordanceWithes.DataSource = entities;
                grdProjectInAccordanceWithes.DataBind();
                txtCode.Focus();
                ClearFields();
            }
        }

        private void ClearFields()
        {
            txtCode.Text = string.Empty;
            // Setting txtId to 0 makes the next Save insert.
            txtId.Text = 0.ToString();
            txtName.Text = string.Empty;
        }
        /// <summary>
        /// Save, New and the select column use the comma-joined edit and new permissions, and the
        /// delete column uses the delete permission. The page check passes the project-location
        /// edit and code-table view permissions.
        /// </summary>
        private void ManagePermissions()
        {
            GuiHelpers.SetControlState(btnSave,
                   Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," +
                                PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetControlState(btnNew,
                   Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," +
                                PermissionConstants.AdministrationCodeTablesNew);
            //delete column
            GuiHelpers.SetGridColumnState(grdProjectInAccordanceWithes.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn,
                Permissions, PermissionConstants.AdministrationCodeTablesDelete);
            //edit column
            GuiHelpers.SetGridColumnState(grdProjectInAccordanceWithes.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn,
                Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," +
                                PermissionConstants.AdministrationCodeTablesNew);
            //page permission
            CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," +
                                                      PermissionConstants.AdministrationCodeTablesView);

        }
    }
}
