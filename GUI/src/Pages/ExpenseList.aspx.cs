/*
 * Lists a project's active expenses in a grid, with footer totals, export, a switch to
 * alternative-currency values and a two-step delete. Page_Load reads the logged-in user and the
 * showAlternative query flag, then sets control permissions before any grid event runs.
 * OnNeedDataSource loads the rows into the expenses field, and CustomAggregate builds the footer
 * totals from that same field. Deleting takes two postbacks: the first asks for confirmation, and
 * the second, once hdnDeletePitanje holds "Pitao", deletes the row and notifies the project's
 * other active users. Navigation always uses Response.Redirect with false followed by
 * CompleteRequest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using GUI.Controls;
using GUI.Helpers;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Resources;
using Telerik.Web.UI;
using ProjectManagement.Model.Constants;
using Expense = ProjectManagement.Model.EntityDataModel.Expense;
using PermissionConstants = GUI.Helpers.PermissionConstants;

namespace GUI.Pages
{
	public partial class ExpenseList : Shared.BasePage
	{

		private readonly ProjectRepository repopr = new ProjectRepository();
		private readonly UserRepository userRepo = new UserRepository();
		private readonly ExpenseRepository eksprepo = new ExpenseRepository();
		ProjectManagementEntities entities = new ProjectManagementEntities();
		string Zabrisanje = "";
		bool openNewDialog;
		private bool showAlternative;
		private long addAlternative;
		private List<Expense> expenses;
		/// <summary>
		/// Set in Page_Load and compared with each project user on delete, so the user who deleted
		/// the expense gets no notification.
		/// </summary>
		private long? logovaniUser;

		protected void Page_Load(object sender, EventArgs e)
		{
			logovaniUser = LoggedUser.Id;
			// Only the exact string "true" turns on the alternative-currency view; a missing or
			// other value leaves it off.
			showAlternative = Request.QueryString["showAlternative"] == "true";
			ManagePermissions();
		}

      bool hy(Expense t)
      {
			 return t.Id == GuiHelpers.ParseToLong(Request.QueryString["expenseId"]) && !t.Project.IsArchived && !t.Project.DeactivationDate.HasValue;
		}
		
		protected void grdExpenseList_OnItemCommand(object source, GridCommandEventArgs e)
		{
            
            // First pass: hdnDeletePitanje does not hold "Pitao" yet, so the row index is sent to
            // the client through updateRowId and a confirm dialog calling confirmCallBackFn is
            // shown; returning here keeps anything from being deleted.
            if (e.CommandName == RadGrid.DeleteCommandName)
            {
	            if (hdnDeletePitanje.Value!="Pitao") 
	            {
			        Zabrisanje = Convert.ToString(e.Item.ItemIndex);

			        ScriptManager.RegisterClientScriptBlock(Page, GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');",
				        true);

			        RadWindowManager1.RadConfirm(ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200,
				        null, ProjectManagementUI.Common_Deleting);
                    
                    return;
	            }

	            if (hdnDeletePitanje.Value == "Pitao")
	            {
                 GridDataItem dataItem = e.Item as GridDataItem;
		     if (dataItem != null)
		     {

			     // The key comes from the grid's DataKeyValues for the clicked row, not from the
			     // stored row index.
			     long id = (long) dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
			     if (e.CommandName == "Delete")
			     {
				     // The expense is loaded before the delete so its ProjectId and Name are still
				     // available for the notification.
				     Expense expensee = new ExpenseRepository().GetById(id);
				     new GenericRepository<Expense>(LoggedUser).Delete(id);
				     
				     List<User> users = userRepo.GetAllActiveByProjectId(expensee.ProjectId);

				     Message message = new Message();

				     message.ProjectId = expensee.ProjectId;
				     message.Type = (int) MessageConstants.PROJECT_EXPENSES;
				     message.Title = currentProject.Name + " - " + expensee.Name;
				     message.MessagePriority = (int) MessageConstants.HIGH_PRIORITY;
				     message.Url = "";
				     message.Body = MessageHelper.GetNotificationBody(LoggedUser.Name,
					     ProjectManagementUI.Expense_Deleted, message.Url, expensee.Name);


				     // The message is saved before the MessageUser rows, which reference
				     // message.Id.
				     new GenericRepository<Message>(LoggedUser).Save(message);

				     foreach (User user in users)
				     {
					     if (user.Id != logovaniUser)
					     {
						     new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser()
						     {
							     IsRead = false,
							     MessageId = message.Id,
							     UserId = user.Id
						     });
					     }
				     }


				     // Clears the stored row index on the client and sets the marker to 'Nece', so
				     // the next delete click asks for confirmation again.
				     Zabrisanje = string.Empty;

				     ScriptManager.RegisterClientScriptBlock(Page, GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');",
					     true);
				     ScriptManager.RegisterClientScriptBlock(Page, GetType(), "Myscript1", "updatePitanjeId('Nece');",
					     true);

				     List<Expense> expenses = new ExpenseRepository().GetAllActiveByProjectId(currentProject.Id);
				     grdExpenseList.DataSource = expenses;
				     grdExpenseList.DataBind();

				     // Passing false and then calling CompleteRequest ends the request without the
				     // thread abort that Redirect(url) would raise.
				     Response.Redirect(
					     string.Format(getVirtualPath() + "/Pages/ExpenseList.aspx?pId={0}", currentProject.Id), false);
				     Context.ApplicationInstance.CompleteRequest();
			     }
		     }
                }

            }


            if (e.CommandName == RadGrid.SelectCommandName)
            {
                GridDataItem dataItem = e.Item as GridDataItem;
                if (dataItem != null)
                {
                    long id = (long) dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                    // The back link lets the expense page return to this list for the same
                    // project.
                    Session["ExpenseBackLink"] = null;
                    Session["ExpenseBackLink"] = "/Pages/ExpenseList.aspx?pid=" + currentProject.Id.ToString();
                    Response.Redirect(getVirtualPath() + "/Pages/Expense.aspx?pId=" + currentProject.Id.ToString() + "&expenseId=" + id, false);
                    Context.ApplicationInstance.CompleteRequest();
                }
			
			
            }

				
			
		}

		protected void grdExpenseList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
		{
			// The repository is told whether to calculate alternative-currency values, and
			// deactivated rows are dropped. The list is kept in the field so the footer totals sum
			// exactly the rows bound to the grid.
			expenses = new ExpenseRepository().GetAllActiveWithCalculatedAlternativeCurrencyValues(currentProject.Id, LoggedUser, showAlternative)
				.Where(ex => ex.DeactivationDate == null).ToList();
			SetDataSource(expenses);
		}

		protected void grdExpenseLIst_CustomAggregate(object sender, GridCustomAggregateEventArgs e)
		{
			// If expenses is null, for example when NeedDataSource did not run on this request, no
			// footer result is set.
			if (expenses != null)
			{
				if (e.Column.UniqueName == "PriceWithoutTaxDisplayColumn")
				{
					// Sums Price minus TaxPercentage across all rows and adds the project currency
					// symbol; for rows (100, 20) and (50, 10) it gives "120.00 (symbol)".
					e.Result = $"{expenses.Sum(ex => ex.Price - ex.TaxPercentage):0.00}" + " (" + currentProject.Currency.Symbol + ")";
				}
				if (e.Column.UniqueName == "TaxAmountDisplayColumn")
				{
					e.Result = $"{expenses.Sum(ex => ex.TaxPercentage):0.00}" + " (" + currentProject.Currency.Symbol + ")";
				}
				if (e.Column.UniqueName == "PriceColumn")
				{
					// For prices 100 and 50 this gives "150.00 (symbol)".
					e.Result = $"{expenses.Sum(ex => ex.Price):0.00}" + " (" + currentProject.Currency.Symbol + ")";
				}
			}

		}


		private void SetDataSource(List<Expense> expenses)
		{
			if (expenses != null)
			{
				grdExpenseList.DataSource = expenses;
			}
			if (showAlternative)
			{
				// In the alternative view, the button label names the project currency code, which
				// is the view the button switches back to.
				btnChangeView.Text = ProjectManagementUI.Expense_ExpensesIn + " " + currentProject.Currency.Code;
			}

			lblAlternative.Visible = showAlternative;
		}


		protected void BtnPdfClick(object sender, EventArgs e)
		{
			// Each export swaps the planned check box column for its text column before the grid
			// is exported; chkShowAllData is passed on to the export helper.
			SetColumnsForExport();
			ExportPdf(grdExpenseList, ProjectManagementUI.Expense_ListForProject + " " + currentProject.Name, chkShowAllData.Checked);
		}
		protected void BtnExcelClick(object sender, EventArgs e)
		{
			SetColumnsForExport();
			ExportExcel(grdExpenseList, ProjectManagementUI.Expense_ListForProject + " " + currentProject.Name, chkShowAllData.Checked);
		}
		protected void BtnWordClick(object sender, EventArgs e)
		{
			SetColumnsForExport();
			ExportWord(grdExpenseList, ProjectManagementUI.Expense_ListForProject + " " + currentProject.Name, chkShowAllData.Checked);
		}

		/// <summary>The export shows whether an expense is planned as text instead of a check box.</summary>
		private void SetColumnsForExport()
		{
			grdExpenseList.MasterTableView.GetColumn("IsPlannedColumn").Visible = false;
			grdExpenseList.MasterTableView.GetColumn("IsPlannedDisplayColumn").Visible = true;
		}

		protected void btnNewClick(object sender, EventArgs e)
		{
			Response.Redirect(getVirtualPath() + "/Pages/Expense.aspx?pId=" + currentProject.Id.ToString(), false);
			Context.ApplicationInstance.CompleteRequest();
		}

		protected void btnChangeViewClick(object sender, EventArgs e)
		{
			// The toggle decides from the current URL: with "&showAlternative=true" it redirects
			// to the plain list, otherwise it adds the flag.
			if (Request.Url.ToString().Contains("&showAlternative=true"))
			{
				Response.Redirect(string.Format(getVirtualPath() + "/Pages/ExpenseList.aspx?pId={0}", currentProject.Id), false);
				Context.ApplicationInstance.CompleteRequest();
			}
			else
			{
				Response.Redirect(string.Format(getVirtualPath() + "/Pages/ExpenseList.aspx?pId={0}&showAlternative=true", currentProject.Id), false);
				Context.ApplicationInstance.CompleteRequest();
			}
		}

		protected void grdExpenseList_ItemDataBound(object sender, GridItemEventArgs e)
		{
		}

		private void ManagePermissions()
		{
			long roleID = 0;
			// The role is picked in this order: the user's role on this project, then the global
			// Admin role, and otherwise Viewer.
			UserProject upr = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
			var currentProjectId = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

			List<Permission> permissions = new List<Permission>();


			if (upr != null)
			{
				roleID = upr.RoleId;
			}
			else if (LoggedUser.RoleId == (long)ERole.Admin)
			{
				roleID = LoggedUser.RoleId;
			}
			else
			{
				roleID = (long)BrineViaRoles.Viewer;
			}

			//svi permissioni su za datu rolu
			permissions = new RolePermissionRepository().GetRolePermissions(roleID);

			GuiHelpers.SetControlState(btnNew, permissions, PermissionConstants.ProjectExpensesNew);
			// Each permission call gets a comma-joined list of permission constants, which is
			// passed to the helper as one string.
			GuiHelpers.SetGridColumnState(grdExpenseList.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, permissions, PermissionConstants.ProjectExpensesDelete + "," + PermissionConstants.ProjectEditAll);

			GuiHelpers.SetGridColumnState(grdExpenseList.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, permissions, PermissionConstants.ProjectExpensesEdit + "," + PermissionConstants.ProjectExpensesView + "," + PermissionConstants.ProjectEditAll);
			// The page check runs last, after the buttons and columns have been set from the same
			// permission list.
			CheckPagePermission(permissions, PermissionConstants.ProjectExpensesView + "," + PermissionConstants.ProjectViewAll);
		}
	}
}
