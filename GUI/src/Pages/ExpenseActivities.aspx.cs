/*
 * Lists, adds and removes the activities linked to the current expense of the current project.
 * Page_Load sends users to the error page when no project is selected, when the project is private
 * and they are not members, or when they are external users outside it, then sets control state in
 * ManagePermissions. The grid shows only links without a DeactivationDate, mapped to their
 * Activity. Adding saves a link for each picked activity not already actively linked. Deleting
 * takes two Delete commands, the first opening a confirmation and the second removing the link.
 * After each change the expense is reloaded and the grid rebound.
 */
using GUI.Helpers;
using GUI.Shared;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using Telerik.Web.UI;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Web.UI;
using Resources;
using Utilities.IO;
using ProjectManagement.Model.Constants;


namespace GUI.Pages
{
    public partial class ExpenseActivities : BasePage
    {
        /// <summary>
        /// Used to reload the expense after a link is added or removed.
        /// </summary>
        private ExpenseRepository repo = new ExpenseRepository();
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Row index handed to the client updateRowId script during a delete; emptied once the
        /// delete runs.
        /// </summary>
        string Zabrisanje = "";

        protected void Page_Load(object sender, EventArgs e)
        {

            // With no project, the problem is logged before the user is redirected.
            if (currentProject == null || currentProject.Id == 0)
            {
                Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
            }

            hdnProjectId.Value = currentProject.Id.ToString();
            if (currentProject.Id > 0)
            {
                bool userBelongs = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!userBelongs && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!userBelongs && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }
            if (currentProject != null)
            {
                _ = currentProject.Activities;
            }
            ManagePermissions();
        }

        protected void grdExpenseActivities_OnItemCommand(object source, GridCommandEventArgs e)
        {
            
            if (e.CommandName == "Delete")
            {
               
                // Unless hdnDeletePitanje holds "Pitao", this pass only sends the row index to the
                // client and opens a RadConfirm answered through confirmCallBackFn; only a later
                // Delete command arriving with "Pitao" deletes.
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    Zabrisanje = e.Item.ItemIndex.ToString();
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript",
                              "updateRowId('" + Zabrisanje + "');", true);
                    RadWindowManager1.RadConfirm(ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, ProjectManagementUI.Common_Deleting);
                    return;
                }
                else if (hdnDeletePitanje.Value == "Pitao") 
                {
                    GridDataItem dataItem = e.Item as GridDataItem;
                    if (dataItem != null)
                    {
                        // The grid is bound to Activity objects, so the Id data key is the
                        // activity Id, not the link Id.
                        long activityId = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                        // Only the link that is still active, with no DeactivationDate, is
                        // removed. If none exists nothing is deleted and the grid is just rebound.
                        ExpenseActivity expPlanActivity = currentExpense.ExpenseActivities.FirstOrDefault(pa => pa.ActivityId == activityId && !pa.DeactivationDate.HasValue);

                        if (expPlanActivity != null)
                            new GenericRepository<ExpenseActivity>(LoggedUser).Delete(expPlanActivity.Id);

                        Zabrisanje = "";
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript",
                                "updateRowId('" + Zabrisanje + "');", true);
                        // A second key, Myscript1, is needed because RegisterClientScriptBlock
                        // keeps only one block per type and key.
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript1",
                                "updatePitanjeId('Nece');", true);

                            // Reloading drops the removed link from the collection before the grid
                            // is rebound.
                            currentExpense = repo.GetById(currentExpense.Id);
                            SetDataSource(currentExpense.ExpenseActivities);
                            grdExpenseActivities.DataBind();
                        
                        
                    }
                }
            }
        }

        /// <summary>
        /// The grid asks for data whenever it rebinds, for example on paging, and always reads the
        /// current expense's links.
        /// </summary>
        protected void grdExpenseActivities_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
                SetDataSource(currentExpense.ExpenseActivities);
        }
        
        /// <summary>
        /// A null collection leaves the grid's DataSource unchanged; otherwise an expense with
        /// three links, one of them deactivated, shows two activities.
        /// </summary>
        private void SetDataSource(EntityCollection<ExpenseActivity> expenseActivities)
        {
            if (expenseActivities != null)
            {
                grdExpenseActivities.DataSource = expenseActivities.Where(pa => (!pa.DeactivationDate.HasValue)).Select(pa => pa.Activity).ToList();
            }
        }

        protected void btnAddActivity_onserverclick(object source, EventArgs e)
        {
            bool saved = false;
            // With nothing picked, the handler returns without saving or rebinding.
            if (radAddActivityAutocomplete.Entries == null || radAddActivityAutocomplete.Entries.Count == 0)
            {
                return;
            }

            foreach (AutoCompleteBoxEntry entry in radAddActivityAutocomplete.Entries)
            {
                // Matching is by the ActivityId text against the entry value, and only active
                // links count, so a deactivated link does not block a new one.
                var exists = currentExpense.ExpenseActivities.Any(pa => pa.ActivityId.ToString() == entry.Value && !pa.DeactivationDate.HasValue);
                if (!exists)
                {
                    ExpenseActivity expPlan = new ExpenseActivity();
                    // long.Parse throws when the entry value is not a number.
                    expPlan.ActivityId = long.Parse(entry.Value);
                    expPlan.ExpenseId = currentExpense.Id;

                    new GenericRepository<ExpenseActivity>(LoggedUser).Save(expPlan);
                    saved = true;
                }
            }

            // The expense is reloaded and the grid rebound only when at least one link was saved.
            if (saved)
            {
                currentExpense = repo.GetById(currentExpense.Id);
                SetDataSource(currentExpense.ExpenseActivities);
                grdExpenseActivities.DataBind();
            }
        }
        
        /// <summary>
        /// Resolves the role as in the other project pages: the membership role, else Admin for
        /// Admins, else ERole.User.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;
            var userLogged = (from p in entities.UserProjects
                              where p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id
                              select p).SingleOrDefault();
            var pro = (from pr in entities.Projects
                       where pr.Id == currentProject.Id
                       select pr).SingleOrDefault();
            List<Permission> RolePermissions = new List<Permission>();
            if (userLogged != null)
            {
                roleId = userLogged.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin)
                    roleId = LoggedUser.RoleId;
                else
                    roleId = (long)ERole.User;
            }

            RolePermissions = new RolePermissionRepository().GetRolePermissions(roleId);

            // The new permission decides visibility, but when an expenseId query value is present
            // the edit permission overrides it.
            btnAddActivity.Visible = GuiHelpers.UserHasPermissions(RolePermissions, PermissionConstants.ProjectExpensesNew);
            if (!string.IsNullOrEmpty(Request.QueryString["expenseId"]))
            {

                btnAddActivity.Visible = GuiHelpers.UserHasPermissions(RolePermissions, PermissionConstants.ProjectExpensesEdit);
            }
            // Delete column state follows either the expense edit or the project edit-all
            // permission.
            GuiHelpers.SetGridColumnState(grdExpenseActivities.MasterTableView.GetColumn("DeleteColumn")
                                           as GridButtonColumn, RolePermissions, $"{PermissionConstants.ProjectExpensesEdit},{PermissionConstants.ProjectEditAll}");
            CheckPagePermission(RolePermissions, $"{PermissionConstants.ProjectExpensesView},{PermissionConstants.ProjectViewAll}");

        }
    }
}
