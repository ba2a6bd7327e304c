/*
 * Maintains the project user code table. A Telerik grid lists every ProjectUser, and selecting a
 * row fills the code, name and hidden id boxes. Save writes the base row and its per-language
 * ProjectUserLocalized rows inside one transaction. The hidden txtId box carries state between
 * postbacks: 0 means a new record, and any other value is the id to update. RefreshGrid rebinds
 * the grid and resets the inputs, so it runs after each delete, new and save, and permissions are
 * reapplied on every request.
 */
using System;
using System.Web.UI.WebControls;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using System.Transactions;
using GUI.Controls;
using System.Collections.Generic;

namespace GUI.CodeTables
{
    /// <summary>
    /// Web page used to display and edit list of project users.
    /// </summary>
    public partial class ProjectUserList : BasePage
    {
        /// <summary>
        /// Loads the grid on first request and applies permissions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {


            // The grid is bound only on the first request; postbacks rebind through RefreshGrid
            // from the event handlers.
            if (!IsPostBack)
            {
                RefreshGrid();
                txtId.Text = 0.ToString();
            }
            // Runs on postbacks too, so button and column states are recomputed each time and the
            // page permission check is repeated on every request.
            ManagePermissions();

        }

        /// <summary>
        /// Event handler for grid events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GrdProjectPrioritiesItemCommand(object source, GridCommandEventArgs e)
        {
            // Commands from items that are not GridDataItem, such as header or footer rows, fall
            // through and do nothing.
            var item = e.Item as GridDataItem;
            if (item != null)
            {
                // The row's Id is read from the grid's DataKeyValues at the clicked item's index
                // and cast straight to long.
                var id = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                //delete record ?
                if (e.CommandName == "Delete")
                {
                    // RefreshGrid rebinds the grid and clears the inputs, and the return stops the
                    // detail-loading code below from looking up the removed id.
                    new GenericRepository<ProjectUser>(LoggedUser).Delete(id);
                    RefreshGrid();
                    return;
                }

                //Show details 
                var currentUser = new GenericRepository<ProjectUser>(LoggedUser).GetById(id);
                // Any command other than Delete loads the row. The name box is filled from
                // NameLocalized rather than Name, and if GetById returns null the inputs keep
                // their previous values.
                if (currentUser != null)
                {
                    txtCode.Text = currentUser.Code;
                    txtName.Text = currentUser.NameLocalized;
                    txtId.Text = currentUser.Id.ToString();
                    txtCode.Focus();
                }
            }
        }

        /// <summary>
        /// Event handler for "New" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnNewClick(object source, EventArgs e)
        {
            txtCode.Text = string.Empty;
            txtName.Text = string.Empty;
            // Resetting the hidden id to 0 makes the next Save create a record, and RefreshGrid
            // clears the boxes again while rebinding.
            txtId.Text = 0.ToString();
            RefreshGrid();
        }

        /// <summary>
        /// Event handler for "Save" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnSaveClick(object source, EventArgs e)
        {
            // txtId holds 0 for a new record, and a null result from GetById falls back to a fresh
            // ProjectUser, so that id also saves as new.
            long userId = long.Parse(txtId.Text);
            ProjectUser currentUser = new GenericRepository<ProjectUser>(LoggedUser).GetById(userId) ?? new ProjectUser();

            string lang = "";
            // The session language is the default, and the dropdown's selection replaces it
            // whenever the dropdown is visible.
            if (Session["lang"] != null)
            {
                lang = Session["lang"].ToString();
            }
            DropDownList d = LanguageBox.FindControl("ddlLanguage") as DropDownList;
            if (d.Visible == true)
            {
                lang = d.SelectedValue;
            }


            currentUser.Code = txtCode.Text;
            // Code is always copied to the base row. Name is written only for a new user or when
            // saving in the configured default culture, so editing in another language changes
            // only the localized row's name.
            if (currentUser.Id == 0 || lang == Utilities.Config.ConfigurationReader.Get("DefaultCulture"))
                currentUser.Name = txtName.Text;


            // The base row and its localized rows share one TransactionScope. If anything throws
            // before Complete, the scope is disposed without completing and the work is rolled
            // back.
            using (TransactionScope t = new TransactionScope())
            {
                try
                {
                    new GenericRepository<ProjectUser>(LoggedUser).Save(currentUser);

                    
                    // The lookup scans every localized row in memory and matches on userId, the id
                    // read from the box before saving, together with the selected language.
                    ProjectUserLocalized currLocalizedUser = new GenericRepository<ProjectUserLocalized>(LoggedUser)
                        .GetAll(false).Find(delegate (ProjectUserLocalized p) { return p.ParentId == userId && p.LanguageCode == lang; });
                    if (currLocalizedUser != null)
                    {
                        currLocalizedUser.Code = txtCode.Text;
                        currLocalizedUser.Name= txtName.Text;
                        new GenericRepository<ProjectUserLocalized>(LoggedUser).Save(currLocalizedUser);
                    }
                    else
                    {
                        // When no row exists for this language, one row is created for each
                        // dropdown language that has none yet for currentUser.Id, each with the
                        // same code and name. For example, with three languages where one already
                        // has a row, two rows are added.
                        var localizedRows = new GenericRepository<ProjectUserLocalized>(LoggedUser).GetAll(false);
                        foreach (ListItem item in d.Items)
                        {
                            if (localizedRows.Exists(p => p.ParentId == currentUser.Id && p.LanguageCode == item.Value))
                                continue;
                            ProjectUserLocalized projUserLocalized = new ProjectUserLocalized();
                            projUserLocalized.LanguageCode = item.Value;
                            projUserLocalized.Name = txtName.Text;
                            projUserLocalized.Code = txtCode.Text;
                            projUserLocalized.ParentId = currentUser.Id;
                            new GenericRepository<ProjectUserLocalized>(LoggedUser).Save(projUserLocalized);
                        }
                    }

                    t.Complete();

                    // With pId and comm in the query string, comm 1 returns to ProjectUser.aspx
                    // and comm 2 to ProjectDemographicData.aspx, both with the project id.
                    // Redirect with false plus CompleteRequest ends the request without aborting
                    // the thread, so this method still goes on to RefreshGrid.
                    if (!string.IsNullOrEmpty(Request.QueryString["pId"]) && !string.IsNullOrEmpty(Request.QueryString["comm"]) && string.Compare(Request.QueryString["comm"], "1") == 0)
                    {
                        Response.Redirect(getVirtualPath() + "/Pages/ProjectUser.aspx?pid=" + Request.QueryString["pId"], false);
                        Context.ApplicationInstance.CompleteRequest();
                    }
                    else if (!string.IsNullOrEmpty(Request.QueryString["pId"]) && !string.IsNullOrEmpty(Request.QueryString["comm"]) && string.Compare(Request.QueryString["comm"], "2") == 0)
                    {
                        Response.Redirect(getVirtualPath() + "/Pages/ProjectDemographicData.aspx?pid=" + Request.QueryString["pId"], false);
                        Context.ApplicationInstance.CompleteRequest();
                    }
                }
                catch (Exception)
                {
                    // The scope is disposed without Complete, so the saves are rolled back before
                    // the save-error popup is shown.
                    t.Dispose();
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                }
            }

            // Runs after both success and failure, so the grid is rebound and the inputs are
            // emptied in either case.
            RefreshGrid();
        }


        /// <summary>
        /// Binds grid to project users list
        /// </summary>
        private void RefreshGrid()
        {
            List<ProjectUser> projUserList = new GenericRepository<ProjectUser>(LoggedUser).GetAll(false);

            // When GetAll returns null, the grid keeps its previous binding and the inputs are not
            // cleared.
            if (projUserList != null)
            {
                grdProjectUsers.DataSource = projUserList;
                grdProjectUsers.DataBind();
                txtCode.Focus();
                // Clearing here is why every caller ends with blank inputs and txtId set to 0.
                ClearFields();

            }
        }

        /// <summary>
        /// Sets the visibility of buttons according to user permissions 
        /// </summary>
        private void ManagePermissions()
        {
            // New and Save share one comma-joined list of the edit and new permissions. The Delete
            // column needs the delete permission, and the Select column, which loads a row for
            // editing, uses the edit and new list.
            GuiHelpers.SetControlState(btnNew, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetControlState(btnSave, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetGridColumnState(grdProjectUsers.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesDelete);
            GuiHelpers.SetGridColumnState(grdProjectUsers.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            // Page access requires either the project location edit permission or the code table
            // view permission.
            CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
        }

        /// <summary>
        /// Clears contents of input fields
        /// </summary>
        private void ClearFields()
        {
            txtCode.Text = string.Empty;
            txtId.Text = 0.ToString();
            txtName.Text = string.Empty;
        }
    }
}
