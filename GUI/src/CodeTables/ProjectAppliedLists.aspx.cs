/*
 * Maintains the list of applied-project institutions. The grid shows every record, selecting a row
 * loads it into the edit form, and save writes the record and its per-language localized rows in
 * one transaction. Page_Load binds the grid and form on the first request and applies permissions
 * on every request. RefreshGrid ends by clearing the form, which sets txtId back to 0 so the next
 * save creates a new record. The pId and comm query values decide where a save redirects and which
 * permissions enable the buttons.
 */
using System;
using System.Web.UI.WebControls;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using Utilities;
using GUI.Helpers;
using System.Transactions;
using System.Collections.Generic;

namespace GUI.CodeTables
{
    public partial class ProjectAppliedLists : BasePage
    {
        /// <summary>
        /// Used only to load the project named by the pid query value into session.
        /// </summary>
        ProjectRepository repopr = new ProjectRepository();

        protected void Page_Load(
            object sender,
            EventArgs e
            )
        {
            // QueryString lookups ignore key case, so "pid" here and "pId" elsewhere read the same
            // value.
            if (!String.IsNullOrEmpty(Request.QueryString["pid"]))
            {
                // long.Parse throws on a non-numeric pid. The project is reloaded into session on
                // every request that carries the value, postbacks included.
                Session["CurrentProject"] = repopr.GetById(long.Parse(Request.QueryString["pid"]));

            }

            // Binding only on the first request keeps postbacks from overwriting what the user
            // typed before the button handlers read it.
            if (!IsPostBack)
            {
                RefreshGrid();
                txtId.Text = 0.ToString();
                var ddlLanguage = LanguageBox.FindControl("ddlLanguage") as DropDownList;
                // The language dropdown is disabled, but BtnSaveClick still reads its value and
                // items while it is visible.
                ddlLanguage.Enabled = false;
            }

            // Runs on every request, postbacks included, so button and column states are reapplied
            // after each event.
            ManagePermissions();
        }

        protected void GrdProjectAppliedItemCommand(
            object source,
            GridCommandEventArgs e
            )
        {
            var item = e.Item as GridDataItem;
            if (item != null)
            {
                // The grid's Id data key must be a long, or this unboxing cast throws.
                var id = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                // Deactivate removes the row through Delete and rebinds the grid, which also
                // clears the form. Any other command on a data item loads that row for editing.
                if (e.CommandName == "Deactivate")
                {
                    var repo = new GenericRepository<ProjectApplied>(LoggedUser);
                    repo.Delete(id);
                    RefreshGrid();
                    return;
                }

                var repositoryInstitution = new GenericRepository<ProjectApplied>(LoggedUser);
                var objProjectApplied = repositoryInstitution.GetById(id);

                if (objProjectApplied != null)
                {
                    txtCode.Text = objProjectApplied.Code;
                    // The localized name is shown, so an edit starts from the text stored for the
                    // current language.
                    txtName.Text = objProjectApplied.NameLocalized;
                    txtId.Text = objProjectApplied.Id.ToString();
                    txtAddress.Text = objProjectApplied.Address;
                    txtEmail.Text = objProjectApplied.Email;
                    txtTelephone.Text = objProjectApplied.TelephoneNumber;
                    txtcontactPerson.Text = objProjectApplied.ContactPersonName;
                    // A type id of 0 or less selects the placeholder entry that RefreshGrid
                    // inserts at index 0.
                    if (objProjectApplied.InstitutionTypeId > 0)
                    {
                        ddlInstitutionType.SelectedValue = objProjectApplied.InstitutionTypeId.ToString();
                    }
                    else
                    {
                        ddlInstitutionType.SelectedIndex = 0;
                    }
                    txtCode.Focus();
                }
            }
        }

        protected void BtnNewClick(
            object source
            , EventArgs e
            )
        {
            // New acts only when both pId and comm are present; otherwise the click does nothing.
            if (!String.IsNullOrEmpty(Request.QueryString["pId"]) && !String.IsNullOrEmpty(Request.QueryString["comm"]))
            {
                // Passing false avoids aborting the thread, and CompleteRequest then skips the
                // rest of the pipeline, though this page's handler code still finishes.
                Response.Redirect(getVirtualPath() + "/Pages/ProjectApplied.aspx?pid=" + Request.QueryString["pId"], false);
                Context.ApplicationInstance.CompleteRequest();
            }

        }

        protected void BtnCancelClick(object source, EventArgs e)
        {
            Response.Redirect(getVirtualPath() + "/Pages/ProjectApplied.aspx", false);
        }

        protected void BtnSaveClick(
            object source,
            EventArgs e
        )
        {
            // txtId is 0 after ClearFields, so GetById finds nothing and a new record is built. A
            // selected row leaves its Id here.
            var id = long.Parse(txtId.Text);
            var repositoryProjectApplied = new GenericRepository<ProjectApplied>(LoggedUser);
            var objProjectApplied = repositoryProjectApplied.GetById(id) ?? new ProjectApplied();
            var language = "";
            // The language is read from session first, and the dropdown's selection overrides it
            // when the dropdown is visible.
            if (Session["lang"] != null)
            {
                language = Session["lang"].ToString();
            }

            var ddlLanguage = LanguageBox.FindControl("ddlLanguage") as DropDownList;
            if (ddlLanguage.Visible)
            {
                language = ddlLanguage.SelectedValue;
            }

            objProjectApplied.Code = txtCode.Text;
            // The base Name is written only for a new record or when saving in the default
            // culture. For example, editing an existing row in another language leaves Name
            // unchanged and updates only that language's localized row.
            if (objProjectApplied.Id == 0 || language == Utilities.Config.ConfigurationReader.Get("DefaultCulture"))
                objProjectApplied.Name = txtName.Text;
            objProjectApplied.Address = txtAddress.Text;
            objProjectApplied.ContactPersonName = txtcontactPerson.Text;
            objProjectApplied.Email = txtEmail.Text;
            objProjectApplied.TelephoneNumber = txtTelephone.Text;
            // Index 0 is the placeholder, so choosing no type keeps the record's current type id.
            if (ddlInstitutionType.SelectedIndex > 0)
            {
                objProjectApplied.InstitutionTypeId = long.Parse(ddlInstitutionType.SelectedValue);
            }
            // The base save and the localized saves run in one scope. An exception in any of them
            // skips Complete, so none of them is committed.
            using (var scope = new TransactionScope())
            {
                try
                {
                    new GenericRepository<ProjectApplied>(LoggedUser).Save(objProjectApplied);

                    // The lookup uses the id read from txtId before the save, not any id assigned
                    // by the save.
                    var dbLocalizedInstitutionType =
                        new GenericRepository<ProjectAppliedLocalized>(LoggedUser)
                            .GetAll()
                            .Find(p => p.ParentId == id && p.LanguageCode == language);
                    if (dbLocalizedInstitutionType != null)
                    {
                        // Copies code, name, address and telephone onto the existing localized row
                        // for the chosen language.
                        dbLocalizedInstitutionType.Code = txtCode.Text;
                        dbLocalizedInstitutionType.Name = txtName.Text;
                        dbLocalizedInstitutionType.Address = txtAddress.Text;
                        dbLocalizedInstitutionType.TelephoneNumber = txtTelephone.Text;

                        new GenericRepository<ProjectAppliedLocalized>(LoggedUser).Save(dbLocalizedInstitutionType);
                    }
                    else //add
                    {
                        // Creates one localized row for each language listed in the dropdown, each
                        // with the same name, code and address. Languages that already have a row
                        // for the saved record's Id are skipped.
                        var localizedRows = new GenericRepository<ProjectAppliedLocalized>(LoggedUser).GetAll(false);
                        foreach (ListItem item in ddlLanguage.Items)
                        {
                            if (localizedRows.Exists(p => p.ParentId == objProjectApplied.Id && p.LanguageCode == item.Value))
                                continue;
                            var localized = new ProjectAppliedLocalized();
                            localized.LanguageCode = item.Value; ;
                            localized.Name = txtName.Text;
                            localized.Code = txtCode.Text;
                            localized.Address = txtAddress.Text;
                            localized.ParentId = objProjectApplied.Id;
                            new GenericRepository<ProjectAppliedLocalized>(LoggedUser).Save(localized);
                        }
                    }

                    scope.Complete();
                }
                catch (Exception)
                {
                    scope.Dispose();
                    // On failure the popup is shown and the handler returns before redirecting or
                    // refreshing, so the form keeps its entries.
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                    return;
                }
            }

            // When pId and comm are present, a successful save sends the user back to the
            // project's applied page.
            if (!(String.IsNullOrEmpty(Request.QueryString["pId"])) && !String.IsNullOrEmpty(Request.QueryString["comm"]))
            {
                Response.Redirect(getVirtualPath() + "/Pages/ProjectApplied.aspx?pid=" + Request.QueryString["pId"], false);
                Context.ApplicationInstance.CompleteRequest();

            }

            // Rebinding also clears the form and resets txtId to 0.
            RefreshGrid();
        }

        private void RefreshGrid()
        {
            var institutionTypeList = new List<InstitutionType>();
            var repositoryInstTypes = new GenericRepository<InstitutionType>(LoggedUser);
            var repositoryInstitution = new GenericRepository<ProjectApplied>(LoggedUser);
            var dbInastitutionType = repositoryInstTypes.GetAll();
            var dbInstitution = repositoryInstitution.GetAll(false, ou => ou.InstitutionType);
            // The grid is bound and the form cleared only when the type list is not null.
            if (dbInastitutionType != null)
            {
                institutionTypeList = dbInastitutionType;
                ddlInstitutionType.DataSource = institutionTypeList;
                ddlInstitutionType.DataValueField = "Id";
                ddlInstitutionType.DataTextField = "Name";
                ddlInstitutionType.DataBind();
                // The placeholder is inserted after DataBind at index 0, so real types start at
                // index 1. BtnSaveClick and the item command both treat index 0 as no type chosen.
                ddlInstitutionType.Items.Insert(0, new ListItem(GetLexicalItem("Common_Choose"), string.Empty));
                ddlInstitutionType.SelectedIndex = 0;

                grdProjectApplied.DataSource = dbInstitution;
                grdProjectApplied.DataBind();
                txtCode.Focus();
                ClearFields();
            }
        }

        /// <summary>
        /// Resets every form field. Setting txtId back to 0 makes the next save a create.
        /// </summary>
        private void ClearFields()
        {
            txtCode.Text = string.Empty;
            txtName.Text = string.Empty;
            txtId.Text = 0.ToString();
            ddlInstitutionType.SelectedIndex = 0;
            txtAddress.Text = string.Empty;
            txtEmail.Text = string.Empty;
            txtTelephone.Text = string.Empty;
            txtcontactPerson.Text = string.Empty;
        }


        private void ManagePermissions()
        {
            // When the page is opened from a project (pId and comm present), save also accepts the
            // applied-project and location permissions, and New is always enabled. Otherwise both
            // buttons need the code table edit or new permission.
            if (!string.IsNullOrEmpty(Request.QueryString["pId"]) && !string.IsNullOrEmpty(Request.QueryString["comm"]))
            {
                GuiHelpers.SetControlState(btnSave, Permissions, PermissionConstants.ProjectApliedNew + "," + PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
                btnNew.Enabled = true;
            }
            else
            {
                GuiHelpers.SetControlState(btnSave, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
                GuiHelpers.SetControlState(btnNew, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);

            }

            //radGrid
            GuiHelpers.SetGridColumnState(grdProjectApplied.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesDelete);
            // The select column follows the edit or new permission, and the delete column follows
            // the delete permission.
            GuiHelpers.SetGridColumnState(grdProjectApplied.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            // Checks the page against the location edit and code table view permissions.
            CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
        }
    }
}
