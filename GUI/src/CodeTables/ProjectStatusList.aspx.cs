/*
 * Maintains the project status code table: a grid lists statuses, a grid command loads one into a
 * code and name form, and Save writes the status and its per-language localized rows in one
 * transaction. txtId carries the record being edited across postbacks, and 0 means new.
 * RefreshGrid rebinds the grid and clears the form after each change.
 */
using System;
using System.Collections;
using System.Transactions;
using System.Web.UI.WebControls;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;

namespace GUI.CodeTables
{
    public partial class ProjectStatusList : BasePage
    {
        #region events


        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request; later requests keep the grid's view state until a
            // handler calls RefreshGrid.
            if (!IsPostBack)
            {
                RefreshGrid();
                txtId.Text = 0.ToString();
            }
            ManagePermissions();
        }

        /// <summary>
        /// Delete removes the clicked status; any other command name loads it into the form.
        /// </summary>
        protected void GrdProjectPrioritiesItemCommand(object source, GridCommandEventArgs e)
        {
            var item = e.Item as GridDataItem;
            if (item != null)
            {
                // The row key comes from DataKeyValues under "Id" and is cast straight to long.
                long id = (long)(((Hashtable) item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"]);
                // Delete
                if (e.CommandName == "Delete")
                {
                    new GenericRepository<ProjectStatus>(LoggedUser).Delete(id);
                    RefreshGrid();
                    return;
                }
                // Select
                ProjectStatus projectStatus = new GenericRepository<ProjectStatus>(LoggedUser).GetById(id);
                if (projectStatus != null)
                {
                    txtCode.Text = projectStatus.Code;
                    // NameLocalized fills the name box, so an edit starts from the text shown for
                    // the current language.
                    txtName.Text = projectStatus.NameLocalized;
                    txtId.Text = projectStatus.Id.ToString();
                    txtCode.Focus();
                }
            }
        }

        #endregion

        #region button events

        /// <summary>
        /// Clears the form for a new status; RefreshGrid clears it again when the list is not null.
        /// </summary>
        protected void BtnNewClick(object source, EventArgs e)
        {
            txtCode.Text = string.Empty;
            txtName.Text = string.Empty;
            txtId.Text = 0.ToString();
            RefreshGrid();
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            // txtId holds 0 for a new status or the loaded id; long.Parse throws on any other
            // text.
            long statusId = long.Parse(txtId.Text);
            var repository = new GenericRepository<ProjectStatus>(LoggedUser);
            ProjectStatus status = repository.GetById(statusId) ?? new ProjectStatus();
            string language = "";
            if (Session["lang"] != null)
                language = Session["lang"].ToString();

            DropDownList ddlLanguage = LanguageBox.FindControl("ddlLanguage") as DropDownList;
            if (ddlLanguage.Visible)
                language = ddlLanguage.SelectedValue;

            status.Code = txtCode.Text;
            // The status's own Name changes only for a new record or in the configured default
            // culture. Other languages get the typed name only in their localized row.
            if (status.Id == 0 || language == Utilities.Config.ConfigurationReader.Get("DefaultCulture"))
                status.Name = txtName.Text;

            // Both saves commit only if scope.Complete is reached. An exception rolls them back
            // and shows a save error popup.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    repository.Save(status);
                    var rep = new GenericRepository<ProjectStatusLocalized>(LoggedUser);
                    // Only Code and Name are localized. A matching row for the posted id and
                    // language is updated in place.
                    ProjectStatusLocalized exist = rep.GetAll(false).Find(p => p.ParentId == statusId && p.LanguageCode == language);
                    if (exist != null)
                    {
                        exist.Code = txtCode.Text;
                        exist.Name = txtName.Text;
                        rep.Save(exist);
                    }
                    else
                    {
                        // Without a match, a row is added for each drop-down language that has
                        // none for this status, with ParentId taken from status.Id after the save.
                        var localizedRows = rep.GetAll(false);
                        foreach (ListItem li in ddlLanguage.Items)
                        {
                            if (localizedRows.Exists(p => p.ParentId == status.Id && p.LanguageCode == li.Value))
                                continue;
                            ProjectStatusLocalized item2 = new ProjectStatusLocalized();
                            item2.LanguageCode = li.Value;
                            item2.Name = txtName.Text;
                            item2.Code = txtCode.Text;
                            item2.ParentId = status.Id;
                            rep.Save(item2);
                        }
                    }

                    scope.Complete();
                }
                catch (Exception)
                {
                    scope.Dispose();
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                }
            }
            // Runs after success or failure alike, so the form is always cleared.
            RefreshGrid();
        }

        #endregion

        #region private methods

        private void RefreshGrid()
        {
            var list = new GenericRepository<ProjectStatus>(LoggedUser).GetAll(false);
            if (list != null)
            {
                grdProjectStatuses.DataSource = list;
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

        /// <summary>
        /// Save, New and Select need the edit or new constants, and Delete needs its own. The page
        /// check joins ProjectLocationEdit and AdministrationCodeTablesView.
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
    }
}
