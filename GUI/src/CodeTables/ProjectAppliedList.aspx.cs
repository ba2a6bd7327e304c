/*
 * Admin page for ProjectApplied records: each has a code, name, address, contact person,
 * telephone, email and institution type, and ProjectAppliedLocalized holds its per-language rows.
 * RefreshGrid fills the institution-type drop-down and the grid, then resets the form, so it runs
 * on first load and after every save, delete or New click. Picking a grid row loads it into the
 * form and puts its Id in txtId. BtnSaveClick reads that Id back, with 0 meaning a new record, and
 * saves the entity and its localized rows in one transaction. Button and column permissions are
 * applied on every request, postbacks included.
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
    public class ProjectAppliedList : GUI.Shared.BasePage
    {
        protected System.Web.UI.WebControls.Literal Literal3;
        protected GUI.Controls.LanguageBox LanguageBox;
        protected System.Web.UI.WebControls.TextBox txtId;
        protected System.Web.UI.WebControls.Literal ltr1;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.RequiredFieldValidator txtCodeRequired;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Literal Literal4;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.RequiredFieldValidator txtNameRequired;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected System.Web.UI.WebControls.Literal Literal5;
        protected System.Web.UI.WebControls.DropDownList ddlInstitutionType;
        protected System.Web.UI.WebControls.Literal Literal6;
        protected System.Web.UI.WebControls.TextBox txtAddress;
        protected System.Web.UI.WebControls.Literal Literal7;
        protected System.Web.UI.WebControls.TextBox txtcontactPerson;
        protected System.Web.UI.WebControls.Literal Literal8;
        protected System.Web.UI.WebControls.TextBox txtTelephone;
        protected System.Web.UI.WebControls.Literal Literal9;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnNew;
        protected Telerik.Web.UI.RadGrid grdProjectApplied;
        protected GUI.Controls.CodeTablesNavigation CodeTablesNavigation;

        /// <summary>
        /// Used only by Page_Load, to load the project named by the pid query value.
        /// </summary>
        ProjectRepository repopr = new ProjectRepository();
        protected void Page_Load(object sender, EventArgs e)
        {
            // When pid is present it is parsed as a long and the matching project is put in
            // Session["CurrentProject"] on every request, postbacks included; a non-numeric value
            // makes long.Parse throw.
            if (!string.IsNullOrEmpty(Request.QueryString["pid"]))
            {
                Session["CurrentProject"] = repopr.GetById(long.Parse(Request.QueryString["pid"]));
            }
            // Data is bound here only on the first request; later the handlers call RefreshGrid
            // themselves after they change data.
            if (!IsPostBack)
            {
                RefreshGrid();
                // A txtId of 0 puts the form in new-record mode for BtnSaveClick. RefreshGrid
                // already does this through ClearFields, but only when the institution types load;
                // this line also covers the case where that list is null.
                txtId.Text = 0.ToString();
            }
            // Runs outside the IsPostBack check, so button and column states are set again on
            // every postback.
            ManagePermissions();
        }

        /// <summary>
        /// Reads the row's Id from DataKeyValues at the clicked item's index and casts it to long,
        /// so the Id key must hold a long. Only the Deactivate command deletes; any other command
        /// on a data row loads that record into the form.
        /// </summary>
        protected void GrdProjectAppliedItemCommand(object source, GridCommandEventArgs e)
        {
                var dataItem = e.Item as GridDataItem;
                // Commands from items that are not data rows are ignored.
                if (dataItem != null)
                {
                    var dataKey = (Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex];
                    var projectAppliedId = (long)dataKey["Id"];
                    if (e.CommandName == "Deactivate")
                    {
                        GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectApplied> genericRepository = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectApplied>(LoggedUser);
                        genericRepository.Delete(projectAppliedId);
                        // Rebinding removes the deleted row from the grid. It also clears the
                        // form, so any record that was being edited is dropped.
                        RefreshGrid();
                    }
                    else
                    {
                        GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectApplied> genericRepository = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectApplied>(LoggedUser);
                        var projectApplied = genericRepository.GetById(projectAppliedId);
                        // If the record no longer exists, the form keeps its current values.
                        if (projectApplied != null)
                        {
                            txtCode.Text= projectApplied.Code;
                            // The box gets NameLocalized, not Name. On save, the typed text
                            // reaches the base Name only for a new record or for the default
                            // culture.
                            txtName.Text = projectApplied.NameLocalized;
                            // A non-zero Id here makes the next Save update this record instead of
                            // inserting one.
                            txtId.Text = projectApplied.Id.ToString();
                            txtAddress.Text = projectApplied.Address;
                            txtEmail.Text = projectApplied.Email;
                            txtTelephone.Text = projectApplied.TelephoneNumber;
                            txtcontactPerson.Text = projectApplied.ContactPersonName;
                            // An InstitutionTypeId of 0 or less means no type is set, so the
                            // Choose placeholder that RefreshGrid inserts at index 0 is selected.
                            if (projectApplied.InstitutionTypeId > 0)
                            {
                                ddlInstitutionType.SelectedValue = projectApplied.InstitutionTypeId.ToString();
                            }
                            else
                            {
                                ddlInstitutionType.SelectedIndex = 0;
                            }
                            txtCode.Focus();
                        }
                    }
                }
        }

        protected void BtnNewClick(object source, EventArgs e)
        {
            // ClearFields runs here, and RefreshGrid runs it again whenever the institution types
            // load.
            ClearFields();
            RefreshGrid();
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            // txtId holds 0 for a new record or the Id loaded from the grid; if GetById finds
            // nothing, the ?? below starts a new entity.
            long projectAppliedId = long.Parse(txtId.Text);
            //save code table
            GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectApplied> genericRepository = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectApplied>(LoggedUser);
            var projectApplied = genericRepository.GetById(projectAppliedId) ?? new ProjectManagement.Model.EntityDataModel.ProjectApplied();
            //definisati koji treba da je jezik
            string language = "";
            // The language starts as the session value. It is replaced by the LanguageBox picker's
            // selection when the picker is visible, and it stays an empty string when neither
            // applies.
            if (Session["lang"] != null)
            {
                language = Session["lang"].ToString();
            }
            var select_language = (DropDownList)LanguageBox.FindControl("ddlLanguage");
            if (select_language.Visible == true)
            {
                language = select_language.SelectedValue;
            }



            projectApplied.Code = txtCode.Text;
            // The base Name is written only for a new record or when the language equals the
            // DefaultCulture setting. Example: editing record 7 in any other language leaves its
            // base Name unchanged and updates only the localized row.
            if (projectApplied.Id == 0 || language == Utilities.Config.ConfigurationReader.Get("DefaultCulture"))
                projectApplied.Name = txtName.Text;
            projectApplied.Address = txtAddress.Text;
            projectApplied.ContactPersonName = txtcontactPerson.Text;
            projectApplied.Email = txtEmail.Text;
            projectApplied.TelephoneNumber = txtTelephone.Text;
            // Index 0 is the placeholder with an empty value. When it is selected,
            // InstitutionTypeId keeps its previous value, so an existing type is not cleared and
            // long.Parse never sees the empty string.
            if (ddlInstitutionType.SelectedIndex > 0)
            {
                projectApplied.InstitutionTypeId= long.Parse(ddlInstitutionType.SelectedValue);
            }
            
            // Set in the catch block so that a failed save skips the redirect below.
            bool saveFailed = false;
            // The entity and its localized rows are saved together; unless scope.Complete is
            // reached, disposing the scope rolls back the work enlisted in it.
            using (var scope = new TransactionScope())
            {
                try
                {
                    new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectApplied>(LoggedUser).Save(projectApplied);

                    // The lookup uses the Id read from txtId, not the saved entity's Id, so a new
                    // record searches ParentId 0 and reaches the creation branch unless such a row
                    // exists. Example: a new record that gets Id 12 from Save then gains rows with
                    // ParentId 12. The whole localized table is loaded and then filtered in
                    // memory.
                    var projectAppliedLocalized = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectAppliedLocalized>(LoggedUser).GetAll(false).Find(p => p.ParentId == projectAppliedId && p.LanguageCode == language);
                    if (projectAppliedLocalized != null)
                    {
                        // The existing row for this language takes the typed code, name, address
                        // and telephone; the base entity was already saved above.
                        projectAppliedLocalized.Code = txtCode.Text;
                        projectAppliedLocalized.Name = txtName.Text;
                        projectAppliedLocalized.Address = txtAddress.Text;
                        projectAppliedLocalized.TelephoneNumber = txtTelephone.Text;
                        new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectAppliedLocalized>(LoggedUser).Save(projectAppliedLocalized);
                    }
                    else
                    {
                        // With no row for this language, one row is created for every language in
                        // the picker that has no row yet, all with the same text. The entity's Id is used because Save
                        // has already run.
                        var existingLocalized = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectAppliedLocalized>(LoggedUser).GetAll(false);
                        // The picker's items are walked whether or not the picker is visible.
                        foreach (ListItem item in select_language.Items)
                        {
                            if (existingLocalized != null && existingLocalized.Find(p => p.ParentId == projectApplied.Id && p.LanguageCode == item.Value) != null)
                            {
                                continue;
                            }
                            ProjectManagement.Model.EntityDataModel.ProjectAppliedLocalized projectAppliedLocalizednew = new ProjectManagement.Model.EntityDataModel.ProjectAppliedLocalized();
                            projectAppliedLocalizednew.LanguageCode = item.Value;
                            projectAppliedLocalizednew.Name = txtName.Text;
                            projectAppliedLocalizednew.Code = txtCode.Text;
                            projectAppliedLocalizednew.Address = txtAddress.Text;
                            projectAppliedLocalizednew.ParentId = projectApplied.Id;
                            new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectAppliedLocalized>(LoggedUser).Save(projectAppliedLocalizednew);
                        }
                    }
                    // Commits the entity and every localized row saved in the try block.
                    scope.Complete();
                }
                catch (Exception exc)
                {
                    // Disposing before Complete rolls the transaction back. Only the generic
                    // save-error popup is shown, and the exception itself is not used.
                    scope.Dispose();
                    saveFailed = true;
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                }
            }

            // Only when both "pId" and "comm" are present and the save succeeded does the page return to the project
            // page. The redirect passes false, so the rest of the code, including the grid
            // refresh, still runs.
            if (!saveFailed && !string.IsNullOrEmpty(Request.QueryString["pId"]) && !string.IsNullOrEmpty(Request.QueryString["comm"]))
            {
                Response.Redirect(getVirtualPath() + "/Pages/ProjectApplied.aspx?pid="
                    +Request.QueryString["pId"],false);
                Context.ApplicationInstance.CompleteRequest();
            }
            // RefreshGrid clears the form after both successful and failed saves, whenever the
            // institution types load.
            RefreshGrid();
        }

        /// <summary>
        /// Loads institution types and ProjectApplied rows, binds the drop-down and the grid, and
        /// resets the form. If the institution-type list is null, nothing is bound, not even the
        /// grid.
        /// </summary>
        private void RefreshGrid()
        {
            var entities = new GenericRepository<InstitutionType>(LoggedUser).GetAll(false);
            var entityApplied = new GenericRepository<ProjectApplied>(LoggedUser).GetAll(false, ou => ou.InstitutionType);
            if (entities != null)
            {
                //bind dropdownlist
                ddlInstitutionType.DataSource = entities;
                ddlInstitutionType.DataValueField = "Id";
                ddlInstitutionType.DataTextField = "NameLocalized";
                ddlInstitutionType.DataBind();
                // The empty-valued placeholder at index 0 is what BtnSaveClick and the row loader
                // treat as "no type chosen".
                ddlInstitutionType.Items.Insert(0, new ListItem(GetLexicalItem("Common_Choose"), string.Empty));
                ddlInstitutionType.SelectedIndex = 0;
                grdProjectApplied.DataSource = entityApplied;
                grdProjectApplied.DataBind();
                txtCode.Focus();
                // ClearFields comes after binding because it sets SelectedIndex 0, which needs the
                // items to be in place.
                ClearFields();
            }
        }

        /// <summary>
        /// Returns the form to new-record mode; setting txtId to 0 makes the next Save insert.
        /// </summary>
        private void ClearFields()
        {
            txtCode.Text = string.Empty;
            txtName.Text = string.Empty;
            txtId.Text = 0.ToString();
            ddlInstitutionType.SelectedIndex = 0;
            txtAddress.Text = string.Empty;
            txtEmail.Text= string.Empty;
            txtTelephone.Text= string.Empty;
            txtcontactPerson.Text= string.Empty;
        }
        /// <summary>
        /// Save, New and the grid's select column are tied to the comma-joined edit and new
        /// permissions, and the delete column to the delete permission. CheckPagePermission is
        /// given the project-location edit and code-table view permissions for the page itself.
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
            GuiHelpers.SetGridColumnState(grdProjectApplied.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn,
                Permissions, PermissionConstants.AdministrationCodeTablesDelete);
            //edit column
            GuiHelpers.SetGridColumnState(grdProjectApplied.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn,
                Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," +
                                PermissionConstants.AdministrationCodeTablesNew);
            //page permission
            
            CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," +
                                                      PermissionConstants.AdministrationCodeTablesView);
        }
    }
}
