/*
 * Maintains the organization unit code table: a grid lists units, a grid command loads one into
 * the edit form, and Save writes the unit and its per-language localized rows in one transaction.
 * txtId carries the record being edited across postbacks, and 0 means new. The institution type
 * drop-down is rebuilt with a leading empty choice whenever the grid is refreshed. After a
 * successful save, the page sends the user to a project budget page when the query string asks for
 * it.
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
    public partial class OrganizationUnitList : BasePage
    {
        #region events


        protected void Page_Load(object sender, EventArgs e)
        {
            // The grid and drop-down are bound only on the first request; handlers rebind them
            // through RefreshGrid when data changes.
            if (!IsPostBack)
            {
                RefreshGrid();
                txtId.Text = 0.ToString();
            }
            ManagePermissions();
        }

        /// <summary>
        /// Deactivate removes the row through the repository's Delete; any other command name falls
        /// through and loads the row into the form.
        /// </summary>
        protected void GrdProjectPrioritiesItemCommand(object source, GridCommandEventArgs e)
        {
            var item = e.Item as GridDataItem;
            if (item != null)
            {
                // The row key comes from DataKeyValues under "Id" and is cast straight to long.
                long id = (long)(((Hashtable)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"]);
                // Delete
                if (e.CommandName == "Deactivate")
                {
                    new GenericRepository<OrganizationUnit>(LoggedUser).Delete(id);
                    RefreshGrid();
                    return;
                }
                // Select
                OrganizationUnit organizationUnit = new GenericRepository<OrganizationUnit>(LoggedUser).GetById(id);
                if (organizationUnit != null)
                {
                    txtCode.Text = organizationUnit.Code;
                    txtName.Text = organizationUnit.NameLocalized;
                    txtId.Text = organizationUnit.Id.ToString();
                    txtAddress.Text = organizationUnit.Address;
                    txtEmail.Text = organizationUnit.Email;
                    txtTelephone.Text = organizationUnit.TelephoneNumber;
                    txtcontactPerson.Text = organizationUnit.ContactPersonName;

                    // A positive type id is selected by value, and 0 or less shows the empty first
                    // entry. Setting SelectedValue throws if that id is not among the bound items.
                    if (organizationUnit.InstitutionTypeId > 0)
                    {
                        ddlInstitutionType.SelectedValue = organizationUnit.InstitutionTypeId.ToString();
                    }
                    else
                    {
                        ddlInstitutionType.SelectedIndex = 0;
                    }

                    txtCode.Focus();
                }
            }
        }

        #endregion

        #region button events

        /// <summary>
        /// ClearFields runs here and again inside RefreshGrid when the types list is not null.
        /// </summary>
        protected void BtnNewClick(object source, EventArgs e)
        {
            ClearFields();
            RefreshGrid();
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            // txtId holds 0 for a new unit or the id loaded from the grid; long.Parse throws on
            // any other text.
            long orgUnitId = long.Parse(txtId.Text);
            var repository = new GenericRepository<OrganizationUnit>(LoggedUser);
            OrganizationUnit item = repository.GetById(orgUnitId) ?? new OrganizationUnit();
            string language = "";
            if (Session["lang"] != null)
                language = Session["lang"].ToString();

            DropDownList ddlLanguage = LanguageBox.FindControl("ddlLanguage") as DropDownList;
            if (ddlLanguage.Visible)
                language = ddlLanguage.SelectedValue;

            item.Code = txtCode.Text;
            // The unit's own Name changes only for a new unit or in the configured default
            // culture. Other languages keep the typed name in their localized row only.
            if (item.Id == 0 || language == Utilities.Config.ConfigurationReader.Get("DefaultCulture"))
                item.Name = txtName.Text;
            item.Address = txtAddress.Text;
            item.ContactPersonName = txtcontactPerson.Text;
            item.Email = txtEmail.Text;
            item.TelephoneNumber = txtTelephone.Text;

            // Index 0 is the empty placeholder, so picking it leaves InstitutionTypeId as it was
            // rather than clearing it.
            if (ddlInstitutionType.SelectedIndex > 0)
            {
                item.InstitutionTypeId = long.Parse(ddlInstitutionType.SelectedValue);
            }

            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    repository.Save(item);
                    var rep = new GenericRepository<OrganizationUnitLocalized>(LoggedUser);
                    // Only Code, Name, TelephoneNumber and Address are localized; Email and
                    // ContactPersonName are kept on the unit alone.
                    OrganizationUnitLocalized exist = rep.GetAll(false).Find(p => p.ParentId == orgUnitId && p.LanguageCode == language);

                    if (exist != null)
                    {
                        exist.Code = txtCode.Text;
                        exist.Name = txtName.Text;
                        exist.TelephoneNumber = txtTelephone.Text;
                        exist.Address = txtAddress.Text;
                        rep.Save(exist);
                    }
                    else
                    {
                        // Adds a row for each language in the drop-down that lacks one for this
                        // unit, using item.Id as read after the unit save.
                        var localizedRows = rep.GetAll(false);
                        foreach (ListItem li in ddlLanguage.Items)
                        {
                            if (localizedRows.Exists(p => p.ParentId == item.Id && p.LanguageCode == li.Value))
                                continue;
                            OrganizationUnitLocalized item2 = new OrganizationUnitLocalized();
                            item2.LanguageCode = li.Value;
                            item2.Name = txtName.Text;
                            item2.Code = txtCode.Text;
                            item2.TelephoneNumber = txtTelephone.Text;
                            item2.Address = txtAddress.Text;
                            item2.ParentId = item.Id;
                            rep.Save(item2);
                        }
                    }

                    scope.Complete();

                    // Both pId and comm must be present to go to the project budget page for pId.
                    // With endResponse false and CompleteRequest there is no thread abort, so the
                    // rest of this method, including RefreshGrid, still runs.
                    if (!string.IsNullOrEmpty(Request.QueryString["pId"]) && !string.IsNullOrEmpty(Request.QueryString["comm"]))
                    {
                        Response.Redirect(getVirtualPath() + "/Pages/ProjectBudget.aspx?pid=" + Request.QueryString["pId"], false);
                        Context.ApplicationInstance.CompleteRequest();
                    }

                }
                catch (Exception)
                {
                    // Any failure in the saves leaves the scope incomplete, so it rolls back, and
                    // a save error popup is shown.
                    scope.Dispose();
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                }
            }
            RefreshGrid();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Loads institution types and units; the drop-down, grid and form are refreshed only when
        /// the types list is not null.
        /// </summary>
        private void RefreshGrid()
        {
            var institutionTypes = new GenericRepository<InstitutionType>(LoggedUser).GetAll(false);
            var list = new GenericRepository<OrganizationUnit>(LoggedUser).GetAll(false, ou => ou.InstitutionType);
            if (institutionTypes != null)
            {
                ddlInstitutionType.DataSource = institutionTypes;
                ddlInstitutionType.DataValueField = "Id";
                ddlInstitutionType.DataTextField = "NameLocalized";
                ddlInstitutionType.DataBind();
                // Inserted after DataBind so binding does not remove it. Its empty value is why
                // Save parses SelectedValue only for indexes above 0.
                ddlInstitutionType.Items.Insert(0, new ListItem(Resources.ProjectManagementUI.Common_Choose, string.Empty));
                ddlInstitutionType.SelectedIndex = 0;

                grdOrganizationUnits.DataSource = list;
                grdOrganizationUnits.DataBind();

                txtCode.Focus();
                ClearFields();
            }
        }

        /// <summary>
        /// Resets the form to a new record, including the institution type placeholder.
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

        /// <summary>
        /// Save, New and Select need the edit or new constants, and Delete needs its own. The page
        /// check joins ProjectLocationEdit and AdministrationCodeTablesView.
        /// </summary>
        private void ManagePermissions()
        {
            GuiHelpers.SetControlState(btnSave, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetControlState(btnNew, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetGridColumnState(grdOrganizationUnits.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesDelete);
            GuiHelpers.SetGridColumnState(grdOrganizationUnits.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
        }

        #endregion
    }
}
