/*
 * Maintains the budget rows of the current project, one per organization unit, each with a value
 * and currency and an optional computed value and currency. The grid lists active rows, and a
 * non-delete grid command copies a row into the form, with its id kept in a hidden field.
 * BtnSaveClick then updates that row or, when the hidden field is empty, creates a new one. After
 * a save or delete, the project is reloaded so that the grid and the total-versus-price check use
 * fresh data. ManagePermissions runs on every request and derives the role from project
 * membership.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using GUI.Helpers;
using GUI.Controls;
using Telerik.Web.UI;

using GUI.Shared;
using System.Data.Entity;
using ProjectManagement.Model.Constants;
namespace GUI.Pages
{
    /// <summary>
    /// Summary description for ProjectBudget.
    /// </summary>
    public partial class ProjectBudget : BasePage
    {
        /// <summary>
        /// Entity context used only by ManagePermissions for the membership and project queries.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        private Project _currentProject;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The combos are filled only on the first load so that selections survive postbacks,
            // while the grid and permissions are refreshed on every request.
            if (!Page.IsPostBack)
                RefreshCombos();
            RefreshGrid();
            ManagePermissions();
        }

        protected void grdProjectBudgetItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.Item is GridDataItem)
            {
                GridDataItem dataItem = e.Item as GridDataItem;
                // The row id comes from the grid's "Id" data key at the item's index.
                long id = (long)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];

                if (e.CommandName == "Delete")
                {
                    BudgetRepository bugetRepository = new BudgetRepository();
                    bugetRepository.Delete(id);
                    currentProject = new ProjectRepository().GetById(currentProject.Id);
                    RefreshGrid();
                }
                else
                {

                    // Any command other than Delete is treated as edit and loads the row into the
                    // form; nothing happens if the id no longer exists.
                    GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectBudget> budgetRepository = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectBudget>(LoggedUser);
                    var projectBudget = budgetRepository.GetById(id);
                    if (projectBudget != null)
                    {
                        // Storing the id in the hidden field is what makes the next save update
                        // this row instead of inserting one.
                        txtProjectBudgetId.Value = id.ToString();
                        ddlOrgUnit.SelectedValue = projectBudget.OrganizationUnitId.ToString();
                        // Stored decimals are converted to double for the numeric text boxes; a
                        // missing computed value or computed currency clears its control.
                        txtValue.Value = (double)projectBudget.Value.Value;
                        ddlCurrency.SelectedValue = projectBudget.CurrencyId.ToString();
                        if (!projectBudget.ComputedValue.HasValue)
                            txtComputedValue.Value = null;
                        else
                            txtComputedValue.Value = (double)projectBudget.ComputedValue.Value;
                        if (!projectBudget.ComputedCurrencyId.HasValue)
                            ddlComputedCurrency.SelectedValue = "";
                        else
                            ddlComputedCurrency.SelectedValue = projectBudget.ComputedCurrencyId.ToString();
                        ddlOrgUnit.Focus();
                    }

                }
            }
        }

        private void RefreshGrid()
        {
            if (currentProject != null && currentProject.ProjectBudgets != null)
            {
                grdProjectBudget.DataSource = currentProject.ProjectBudgets.Where(pl => !pl.DeactivationDate.HasValue);
                grdProjectBudget.DataBind();
            }
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            // An empty hidden field parses to null, which the check below treats as a new budget.
            long? id = GuiHelpers.ParseToLong(txtProjectBudgetId.Value);
            long? orgUnitId = GuiHelpers.ParseToLong(ddlOrgUnit.SelectedValue);

            ProjectManagement.Model.EntityDataModel.ProjectBudget projectBudget;

            if (id.GetValueOrDefault(0) > 0)
            {
                GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectBudget> budgetRepository = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectBudget>(LoggedUser);
                projectBudget = budgetRepository.GetById(id.Value);
                // An id that belongs to another project, or any id when no project is loaded, is
                // refused.
                if (projectBudget != null && (currentProject == null || projectBudget.ProjectId != currentProject.Id))
                {
                    ShowPopup(Resources.ProjectManagementUI.Error_ForSelectedInstitutionBudgetItemExists, false);
                    return;
                }
            }
            else
                projectBudget = new ProjectManagement.Model.EntityDataModel.ProjectBudget();
            // When the id pointed to no row, projectBudget is null, and the checks below do not
            // save it.
            if (orgUnitId.GetValueOrDefault(0) > 0 &&
                currentProject != null && currentProject.ProjectBudgets != null)
            {
                // A save is allowed when the unit has no active budget row, or when the form edits
                // the row already held by that unit; for example, with an active row 7 for unit 5,
                // editing row 7 with unit 5 kept is saved, while a new row for unit 5 or moving
                // row 8 to unit 5 shows the popup.
                if ((!currentProject.ProjectBudgets.Any(l => l.OrganizationUnitId == orgUnitId)
                     || currentProject.ProjectBudgets.FirstOrDefault(l => l.OrganizationUnitId == orgUnitId) == null ||
                     currentProject.ProjectBudgets.Where(l => l.OrganizationUnitId == orgUnitId).All(l => l.DeactivationDate.HasValue))
                    || (projectBudget.Id == id && projectBudget.OrganizationUnitId == orgUnitId))
                {

                    projectBudget.ProjectId = currentProject.Id;
                    projectBudget.OrganizationUnitId = orgUnitId.Value;
                    // The value goes through its string form into a decimal, and an empty computed
                    // value or computed currency is stored as null.
                    projectBudget.Value = decimal.Parse(txtValue.Value.ToString());
                    if (txtComputedValue.Value.ToString() != "")
                        projectBudget.ComputedValue = decimal.Parse(txtComputedValue.Value.ToString());
                    else
                        projectBudget.ComputedValue = null;
                    projectBudget.CurrencyId = long.Parse(ddlCurrency.SelectedValue);
                    if (ddlComputedCurrency.SelectedValue.ToString() != "")
                        projectBudget.ComputedCurrencyId = long.Parse(ddlComputedCurrency.SelectedValue);
                    else
                        projectBudget.ComputedCurrencyId = null;


                    GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectBudget> budgetRepository = new GenericRepository<ProjectManagement.Model.EntityDataModel.ProjectBudget>(LoggedUser);
                    budgetRepository.Save(projectBudget);

                    // The project is reloaded so that the grid and the total comparison see the
                    // saved row.
                    currentProject = new ProjectRepository().GetById(currentProject.Id);
                    RefreshGrid();
                    // An over-budget total only triggers a warning, and the saved row is kept.
                    if (currentProject.BudgetItemsTotalValue > currentProject.ProjectPrice) {
                        ShowPopup(Resources.ProjectManagementUI.Error_TotalBudgetExceedsProjectValue, false);
                    }
                    return;
                }
            }
            // Every rejected save ends here, including one with no organization unit selected.
            ShowPopup(Resources.ProjectManagementUI.Error_ForSelectedInstitutionBudgetItemExists, false);
        }

        protected void BtnNewClick(object source, EventArgs e)
        {
            // ClearFormData runs before RefreshCombos so that the currency reset to index 0 is
            // replaced again by the project's fixed currency.
            ClearFormData();
            RefreshGrid();
            RefreshCombos();
        }

        protected void BtnAddClick(object source, EventArgs e)
        {
            // The current project's id is passed as pid to the organization unit list.
            Response.Redirect(getVirtualPath() + "/CodeTables/OrganizationUnitList.aspx?comm=1&pid=" + currentProject.Id, false);
            Context.ApplicationInstance.CompleteRequest();
        }


        private void ClearFormData()
        {
            ddlCurrency.SelectedIndex = 0;
            ddlComputedCurrency.SelectedIndex = 0;
            ddlOrgUnit.SelectedIndex = 0;
            txtComputedValue.Text = string.Empty;
            txtValue.Text = string.Empty;
            // Clearing the hidden id makes the next save create a new row.
            txtProjectBudgetId.Value = string.Empty;
        }

        private void RefreshCombos()
        {
            GenericRepository<Currency> currencyRepository = new GenericRepository<Currency>(LoggedUser);
            GenericRepository<OrganizationUnit> organizationUnitRepository = new GenericRepository<OrganizationUnit>(LoggedUser);
            var currency = currencyRepository.GetAll(false);
            var Org = organizationUnitRepository.GetAll(false);
            GuiHelpers.SetComboData(ddlComputedCurrency, currency, true, "Id", "NameLocalized", "");
            GuiHelpers.SetComboData(ddlCurrency, currency, true, "Id", "NameLocalized", "");
            GuiHelpers.SetComboData(ddlOrgUnit, Org, true, "Id", "NameLocalized", "");
            // When the project has a currency, the budget currency is fixed to it and the dropdown
            // is disabled; a project without a currency leaves the choice open.
            if (currentProject != null)
            {
                if (currentProject.CurrencyId > 0)
                {

                    ddlCurrency.SelectedValue = currentProject.CurrencyId + "";
                    ddlCurrency.Enabled = false;
                }
            }
            

        }

        /// <summary>
        /// Works out the user's role for this project, loads that role's permissions and sets the
        /// button states, the delete column and the page-level check from them.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;
            List<Permission> permision = new List<Permission>();

            var userProject = (from p in entities.UserProjects
                               where p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id
                               select p).SingleOrDefault();
            var project = (from pr in entities.Projects
                           where pr.Id == currentProject.Id
                           select pr).SingleOrDefault();

            // Membership gives a project-specific role; without it, an admin keeps the admin role
            // and anyone else gets the plain user role.
            if (userProject != null)
            {
                roleId = userProject.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin)
                {
                    roleId = LoggedUser.RoleId;
                }
                else
                {
                    roleId = (long)ERole.User;
                }
            }


            RolePermissionRepository repository = new RolePermissionRepository();

            permision = repository.GetRolePermissions(roleId);
            btnNew.Enabled = GuiHelpers.UserHasPermissions(permision, PermissionConstants.ProjectBudgetNew);

            btnSave.Enabled = GuiHelpers.UserHasPermissions(permision, PermissionConstants.ProjectBudgetEdit);

            // Adding an organization unit takes a comma-joined string of the edit and new codes.
            btnAddOrganization.Enabled = GuiHelpers.UserHasPermissions(permision, PermissionConstants.ProjectBudgetEdit + "," + PermissionConstants.ProjectBudgetNew);

            GridButtonColumn colDeleteColumn = grdProjectBudget.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn;

            GuiHelpers.SetGridColumnState(colDeleteColumn, permision, PermissionConstants.ProjectBudgetDelete + "," + PermissionConstants.ProjectEditAll);

            // The view check takes the budget view code together with the view-all code as one
            // comma-joined string.
            CheckPagePermission(permision, PermissionConstants.ProjectBudgetView + "," + PermissionConstants.ProjectViewAll);



        }



    }
}
