/*
 * Maintains the currency code table: a grid lists currencies, a grid command loads one into the
 * edit form, and Save writes the currency and its per-language localized rows in one transaction.
 * txtId carries the record being edited across postbacks, and 0 means a new record. Choosing a new
 * default currency sets its rate to 1 and clears the flag on the previous default. It then moves
 * active projects, activities and budgets that used the previous default over to the new one, and
 * redirects back to this page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Transactions;
using System.Web.UI.WebControls;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;

namespace GUI.CodeTables
{
    public partial class CurrencyList : BasePage
    {
        #region private fields

        /// <summary>
        /// Created anew in every Page_Load so the grid command handler and RefreshGrid can use it
        /// on postbacks; BtnSaveClick builds its own instance instead.
        /// </summary>
        GenericRepository<Currency> repository;

        #endregion
        #region events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned before the postback events, which ASP.NET raises after Load and which read
            // this field.
            repository = new GenericRepository<Currency>(LoggedUser);
            if (!IsPostBack)
            {
                // Binding happens only on the first request; on later requests the grid keeps its
                // view state unless a handler rebinds it. RefreshGrid already sets txtId to 0 when
                // it gets a list, so the next line also covers a null list.
                RefreshGrid();
                txtId.Text = 0.ToString();
            }
            // Runs on every request, postbacks included, so control and column states follow the
            // current user's Permissions each time.
            ManagePermissions();
        }

        /// <summary>
        /// Hides the SetDefault link on the row whose currency is already the default, so the
        /// command is offered only on other rows.
        /// </summary>
        protected void grdCurrencies_OnItemDatabound(object source, GridItemEventArgs e)
        {
            if (e.Item is GridDataItem)
            {
                LinkButton btn = (((GridDataItem)e.Item)["SetDefaultColumn"].Controls[0] as LinkButton);
                if (e.Item.DataItem != null && (((Currency)e.Item.DataItem).IsDefault))
                    btn.Visible = false;
            }
        }


        /// <summary>
        /// Handles the Delete, Select and SetDefault commands for the clicked row; other command
        /// names do nothing here.
        /// </summary>
        protected void GrdProjectPrioritiesItemCommand(object source, GridCommandEventArgs e)
        {
            var item = e.Item as GridDataItem;
            // Stays 0 unless SetDefault finds a currency that was the default before; that id then
            // chooses which projects, activities and budgets are moved.
            long deletedDefaultCurrencyId = 0;
            if (item != null)
            {
                // The row key is read from DataKeyValues under "Id" and cast straight to long, so
                // the grid must key on Id with that type.
                long id = (long)(((Hashtable)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"]);
                // Delete
                if (e.CommandName == "Delete")
                {
                    repository.Delete(id);
                    // Rebinding also clears the form, so a record loaded before the delete no
                    // longer shows.
                    RefreshGrid();
                    return;
                }
                // Select
                if (e.CommandName == "Select")
                {
                    Currency currency = repository.GetById(id);
                    if (currency != null)
                    {
                        txtCode.Text = currency.Code;
                        txtName.Text = currency.NameLocalized;
                        txtDisplay.Text = currency.Display;
                        txtSymbol.Text = currency.Symbol;
                        txtId.Text = currency.Id.ToString();
                        // The numeric box holds a double, and Save casts it back to decimal.
                        txtRate.Value = (double)currency.Rate;
                        // The default currency's rate is locked because SetDefault fixes it at 1.
                        txtRate.Enabled = !currency.IsDefault;
                        txtCode.Focus();
                        return;
                    }
                }
                //Set DefaultCurrency
                else if (e.CommandName == "SetDefault")
                {
                    // One pass over all currencies: the chosen one becomes default with rate 1,
                    // and any other currency still flagged as default is cleared and its id kept.
                    // If the chosen one was already the default, no other row matches, so the id
                    // stays 0.
                    foreach (var currency in repository.GetAll())
                    {
                        if (currency.Id == id)
                        {
                            currency.IsDefault = true;
                            currency.Rate = 1;
                            repository.Save(currency);
                        }
                        else if (currency.IsDefault)
                        {
                            deletedDefaultCurrencyId = currency.Id;
                            currency.IsDefault = false;
                            repository.Save(currency);
                        }
                    }

                    // update projects
                    ProjectRepository projRep = new ProjectRepository();
                    var repProject = new GenericRepository<Project>(LoggedUser);
                    // Projects are saved one at a time through a separate generic repository.
                    // Activities and budgets below are changed in memory and then written with one
                    // Save call on the repository that returned them.
                    var projects = projRep.GetAllActiveByCurrency(deletedDefaultCurrencyId);
                    if (projects != null && projects.Count > 0)
                    {
                        foreach (var proj in projects)
                        {
                            proj.CurrencyId = id;
                            repProject.Save(proj);
                        }
                    }


                    //update Acttivities
                    ActivityRepository actRep = new ActivityRepository();
                    var activities = actRep.GetAllActiveByCurrency(deletedDefaultCurrencyId);
                    if (activities != null && activities.Count > 0)
                    {
                        foreach (var activity in activities)
                        {
                            activity.CurrencyId = id;
                        }

                        actRep.Save();
                    }
                    //update budgets

                    BudgetRepository budgetRepository = new BudgetRepository();
                    var budgets = budgetRepository.GetAllActiveByCurrency(deletedDefaultCurrencyId);
                    if (budgets != null && budgets.Count > 0)
                    {
                        foreach (var budget in budgets)
                        {
                            budget.CurrencyId = id;
                        }

                        budgetRepository.Save();
                    }
                    // Redirecting with endResponse false and then calling CompleteRequest ends the
                    // request without the thread abort that a plain Response.Redirect raises. The
                    // fresh request rebinds the grid with the new default.
                    Response.Redirect("CurrencyList.aspx", false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }

        #endregion

        #region button events

        /// <summary>
        /// Resets the form for a new record. txtId 0 makes Save create a currency, and the rate box
        /// is re-enabled in case a default currency was loaded before.
        /// </summary>
        protected void BtnNewClick(object source, EventArgs e)
        {
            txtCode.Text = string.Empty;
            txtName.Text = string.Empty;
            txtDisplay.Text = string.Empty;
            txtSymbol.Text = string.Empty;
            txtId.Text = 0.ToString();
            txtRate.Enabled = true;
            // RefreshGrid clears the same fields again when it gets a list. txtRate keeps its last
            // value, since neither method resets it.
            RefreshGrid();
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            // txtId holds 0 for a new record or the id loaded by Select; long.Parse throws if the
            // text is not a number.
            long currencyId = long.Parse(txtId.Text);
            var repository = new GenericRepository<Currency>(LoggedUser);
            // Any id with no stored currency, 0 included, gives a new Currency to fill.
            Currency item = repository.GetById(currencyId) ?? new Currency();
            // The language starts from the session and is replaced by the language box selection
            // whenever that drop-down is visible.
            string language = "";
            if (Session["lang"] != null)
                language = Session["lang"].ToString();

            DropDownList ddlLanguage = LanguageBox.FindControl("ddlLanguage") as DropDownList;
            if (ddlLanguage.Visible)
                language = ddlLanguage.SelectedValue;

            item.Code = txtCode.Text;
            // The currency's own Name is written only for a new record or when editing in the
            // configured default culture. In any other language, the typed name goes only to that
            // language's localized row.
            if (item.Id == 0 || language == Utilities.Config.ConfigurationReader.Get("DefaultCulture"))
                item.Name = txtName.Text;
            item.Display = txtDisplay.Text;
            item.Symbol = txtSymbol.Text;
            item.Rate = (decimal)txtRate.Value;

            // The currency save and the localized saves commit together only if scope.Complete is
            // reached. An exception skips it, so the scope rolls back and a save error popup is
            // shown.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    repository.Save(item);
                    var rep = new GenericRepository<CurrencyLocalized>(LoggedUser);
                    // Looks for the localized row of the posted id in the chosen language; when it
                    // exists, only that one row is updated.
                    CurrencyLocalized currencyLocalized = rep.GetAll(false).Find(p => p.ParentId == currencyId && p.LanguageCode == language);
                    if (currencyLocalized != null)
                    {
                        currencyLocalized.Code = txtCode.Text;
                        currencyLocalized.Name = txtName.Text;
                        currencyLocalized.Display = txtDisplay.Text;
                        currencyLocalized.Symbol = txtSymbol.Text;
                        rep.Save(currencyLocalized);
                    }
                    else
                    {
                        // Otherwise it adds a localized row for each language in the drop-down
                        // that has none yet for this currency, all from the same typed texts.
                        // ParentId comes from item.Id as read after the currency save.
                        var localizedRows = rep.GetAll(false);
                        foreach (ListItem li in ddlLanguage.Items)
                        {
                            if (localizedRows.Exists(p => p.ParentId == item.Id && p.LanguageCode == li.Value))
                                continue;
                            CurrencyLocalized item2 = new CurrencyLocalized();
                            item2.LanguageCode = li.Value;
                            item2.Name = txtName.Text;
                            item2.Code = txtCode.Text;
                            item2.Display = txtDisplay.Text;
                            item2.Symbol = txtSymbol.Text;
                            item2.ParentId = item.Id;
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
            // Runs whether the save succeeded or failed, so the form is cleared either way.
            RefreshGrid();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Binds the grid to the currency list, then focuses the code box and clears the form; a
        /// null list leaves everything unchanged.
        /// </summary>
        private void RefreshGrid()
        {
            List<Currency> list = repository.GetAll(false);
            if (list != null)
            {
                grdCurrencies.DataSource = list;
                grdCurrencies.DataBind();
                txtCode.Focus();
                ClearFields();
            }
        }

        /// <summary>
        /// Clears the fields.
        /// </summary>
        private void ClearFields()
        {
            txtCode.Text = string.Empty;
            txtId.Text = 0.ToString();
            txtName.Text = string.Empty;
            txtDisplay.Text = string.Empty;
            txtSymbol.Text = string.Empty;
        }

        /// <summary>
        /// Each check gets a comma-joined list of permission constants. Save, New and Select share
        /// the edit and new pair, and Delete has its own constant. The page itself is checked
        /// against ProjectLocationEdit and AdministrationCodeTablesView, joined the same way.
        /// </summary>
        private void ManagePermissions()
        {
            GuiHelpers.SetControlState(btnSave, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetControlState(btnNew, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetGridColumnState(grdCurrencies.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesDelete);
            GuiHelpers.SetGridColumnState(grdCurrencies.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
        }
      


        #endregion
    }
}
