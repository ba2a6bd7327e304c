/*
 * Lists the time entries of the current project in a Telerik RadGrid and shows their payable,
 * unpayable and total amounts. Users can open, add, delete and export entries. Page_Load turns
 * away users who may not see the project and reloads the project from session on the first
 * request. ManagePermissions then sets grid columns and page access from the user's project role.
 * The grid fills itself through grdTimeUseList_OnNeedDataSource, and grdTimeUseList_ItemDataBound
 * adds amounts into Total and Unpayable as rows bind. Delete is split into two passes keyed on
 * hdnDeletePitanje: the first asks for confirmation, and the second removes the entry and
 * recomputes the sums with Sumirajiznose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
	public partial class TimeUseList : BasePage
	{
		/// <summary>
		/// Repository used to read and delete time entries; ASP.NET builds a new page object for
		/// each request, so each request gets its own instance.
		/// </summary>
		TimeUseRepository repo = new TimeUseRepository();
		/// <summary>
		/// Entity context that ManagePermissions queries directly for the user's project role.
		/// </summary>
		private ProjectManagementEntities entities = new ProjectManagementEntities();
		/// <summary>
		/// Holds the grid index of the row waiting for delete confirmation, which is passed to the
		/// browser through updateRowId; it is set to empty once the delete completes.
		/// </summary>
		private string Zabrisanje = "";
	    private ProjectRepository repopr = new ProjectRepository();

	    /// <summary>
	    /// Running sums filled by grdTimeUseList_ItemDataBound, starting from zero on each request
	    /// because the page object is new.
	    /// </summary>
	    protected decimal Unpayable;
		protected decimal Total;

	    /// <summary>
	    /// Page load
	    /// </summary>
	    /// <param name="sender">Sender</param>
	    /// <param name="e">Arguments</param>
	    protected void Page_Load(object sender, EventArgs e)
		{

            var session = (Project)Session["CurrentProject"];
            // These access checks run on every request, using currentProject as it stands before
            // the first-request reload below.
            if (currentProject.Id > 0)
            {
                var member = repopr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                // A non-member is sent to the error page when the project is private, and an
                // external user who is not a member is sent there for any project.
                if (!member && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!member && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }

            // Only the first request reloads the project from the database by the session's Id;
            // postbacks skip this reload.
            if (!Page.IsPostBack)
			{
                if (session != null && session.Id > 0)
                {
                    currentProject = new ProjectRepository().GetById(session.Id);
                }
                
               
                else
				{
                    // With no project in session there is nothing to list, so the user is sent to
                    // /Default.aspx.
                    currentProject = null;
                    // Redirect with endResponse false plus CompleteRequest skips the rest of the
                    // pipeline without a ThreadAbortException; Page_Load then returns at once.
                    Response.Redirect("/Default.aspx", false);
                    Context.ApplicationInstance.CompleteRequest();
                    return;
                }
               
            }

			// Runs on every request that reaches this point, postbacks included, so column state
			// and page access are checked each time.
			ManagePermissions();
		}

        /// <summary>
        /// Command for grid
        /// </summary>
        /// <param name="source">Source button</param>
        /// <param name="e">Arguments</param>
        protected void grdTimeUseList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            // Delete is split into two passes keyed on hdnDeletePitanje: any value other than
            // "Pitao" starts the confirmation, and "Pitao" performs the delete.
            if (e.CommandName == "Delete")
            {

            // First pass: the row index goes to the browser through updateRowId, and a RadConfirm
            // dialog opens with confirmCallBackFn as its callback; the return stops the handler,
            // so nothing is deleted yet.
            if (hdnDeletePitanje.Value != "Pitao")
                    {
                        GridItem item = e.Item;

                        Zabrisanje = item.ItemIndex.ToString();
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                        
                        RadWindowManager1.RadConfirm(Resources.ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, Resources.ProjectManagementUI.Common_Deleting);
                        return;
                    }
                     if (hdnDeletePitanje.Value == "Pitao")
                    {
                        {
                            GridDataItem item = e.Item as GridDataItem;

                            if (item != null)
                            {
                                // The entry's Id is read from the grid's data key values at this
                                // item's index and unboxed as Int64.
                                var id = (Int64)((Hashtable)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];

                                if (e.CommandName == "Delete")
                                {

                                    // Deletes the entry for the current user and project, then
                                    // commits with Save.
                                    repo.DeleteById(id, LoggedUser.Id, currentProject.Id);
                                    repo.Save();
                                    Zabrisanje = string.Empty;
                                    // Sends the cleared row index and the value 'Nece' to the
                                    // browser-side updateRowId and updatePitanjeId functions.
                                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript1", "updatePitanjeId('Nece');", true);
                                    // Reassigns the grid's data source after the delete, passing
                                    // null as the event arguments, which that handler never reads.
                                    grdTimeUseList_OnNeedDataSource(this, null);
                                    // Recomputes the summary labels from the items the grid
                                    // currently holds.
                                    Sumirajiznose();
                            

                        }

                            }
                            

                        }
                    }
            }


            // Select opens the entry's edit page, passing the current project and the entry's Id.
            if (e.CommandName == "Select")
            {
				GridDataItem item = e.Item as GridDataItem;

				if (item != null)
				{
					var id = (Int64)((Hashtable)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];

					Response.Redirect(string.Format("/Pages/ProjectTimeUse.aspx?pId={0}&timeUseId={1}", currentProject.Id, id), false);
					Context.ApplicationInstance.CompleteRequest();
				}
			}
		}


        /// <summary>
        /// Data source for grid
        /// </summary>
        /// <param name="source">Source button</param>
        /// <param name="e">Arguments</param>
        protected void grdTimeUseList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            List<TimeUse> timeUses = new List<TimeUse>();

            // Entries load only for users who hold ProjectViewAll or are on the project; everyone
            // else keeps the empty list, so the grid shows no rows.
            if (GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.ProjectViewAll) ||
                BusinessLogicHelper.IsUserOnProject(currentProject, LoggedUser))
            {
                timeUses = repo.GetAllActiveByProjectId(LoggedUser.Id, LoggedUser.RoleId, currentProject.Id);
            }

            // A null result from the repository leaves the grid's data source as it was.
            if (timeUses != null)
            {
                grdTimeUseList.DataSource = timeUses;
            }
        }


        /// <summary>
        /// Bound method for items in grid
        /// </summary>
        /// <param name="sender">Sender button</param>
        /// <param name="e"> Event arguments </param>
        protected void grdTimeUseList_ItemDataBound(object sender, GridItemEventArgs e)
        {
            // Only data rows carry amounts, so header, footer and other items are skipped.
            if (e.Item is GridDataItem)
            {
                GridDataItem item = e.Item as GridDataItem;

                if (item["PayableColumn"] != null)
                {
                    // Any payable text other than the localized "Common_Yes" word counts as
                    // unpayable.
                    if (item["PayableColumn"].Text != GetLexicalItem("Common_Yes"))
                    {

                        // decimal.Parse uses the current culture, so the amount text must be
                        // written in that format; non-numeric text throws FormatException.
                        Unpayable += decimal.Parse(item["AmountColumn"].Text);
                    }

                    // Every data row adds to Total. With amounts 10 (payable "Yes") and 5
                    // (anything else), Total ends at 15, Unpayable at 5, and the payable label
                    // shows 10.
                    Total += decimal.Parse(item["AmountColumn"].Text);
                    // The labels are rewritten after each row, so once binding ends they show the
                    // sums over all bound rows.
                    SetLabels();
                }
            }
        }

        /// <summary>
        /// Recomputes the three sums from the grid's current items after a delete, separately from
        /// the Total and Unpayable fields.
        /// </summary>
        protected void Sumirajiznose()
        {
            decimal nenaplativo = 0;
            decimal ukupno = 0;
            // Sums are taken only when the grid holds more than one item; otherwise both stay at
            // zero.
            if (grdTimeUseList.Items.Count > 1)
            {
                foreach (GridDataItem item in grdTimeUseList.Items)
                {
                    if (item["PayableColumn"].Text != GetLexicalItem("Common_Yes"))
                    {
                        nenaplativo = nenaplativo + decimal.Parse(item["AmountColumn"].Text);

                    }
                    ukupno = ukupno + decimal.Parse(item["AmountColumn"].Text);
                }
            }
            else
            {
                // SetLabelsBrisanje below replaces these cleared texts straight away, writing the
                // zero sums.
                lblTotal.Text = "";
                lblUnpayable.Text = "";
                lblPayable.Text = "";
            }
            // Resets the running fields so that any later data bind in this request starts its
            // sums from zero.
            Total = 0;
            Unpayable = 0;
            SetLabelsBrisanje(ukupno,nenaplativo);

        }
        /// <summary>
        /// Set radLabel
        /// </summary>
        private void SetLabels()
        {
            // Payable is Total minus Unpayable, and each label ends with the project's currency
            // symbol.
            lblTotal.Text = $"Total: {Total} {currentProject.Currency.Symbol}";
            lblUnpayable.Text = $"{Resources.ProjectManagementUI.UI_NonPaidTime2}: {Unpayable} {currentProject.Currency.Symbol}";
            lblPayable.Text = $"{Resources.ProjectManagementUI.UI_PayableTime2}: {Total - Unpayable} {currentProject.Currency.Symbol}";
        }
        /// <summary>
        /// Uses the same label layout as SetLabels but takes the sums passed in rather than the
        /// fields.
        /// </summary>
        private void SetLabelsBrisanje(decimal ukupno, decimal nenaplativo)
        {
            lblTotal.Text = $"Total: {ukupno} {currentProject.Currency.Symbol}";
            lblUnpayable.Text = $"{Resources.ProjectManagementUI.UI_NonPaidTime2}: {nenaplativo} {currentProject.Currency.Symbol}";
            lblPayable.Text = $"{Resources.ProjectManagementUI.UI_PayableTime2}: {ukupno - nenaplativo} {currentProject.Currency.Symbol}";
        }

		/// <summary>
		/// Set data source for grid
		/// </summary>
		/// <param name="timeUses">list of time uses</param>
		private void SetDataSource(List<TimeUse> timeUses)
		{
			// A null list leaves the grid's data source unchanged.
			if (timeUses != null)
			{
				grdTimeUseList.DataSource = timeUses;
			}
		}

        /// <summary>
        /// Click on PDF button
        /// </summary>
        /// <param name="sender">Sender button</param>
        /// <param name="e"> Event arguments </param>
        protected void BtnPdfClick(object sender, EventArgs e)
        {
            // Exports the grid under a title made of the localized list caption, a space and the
            // project name; the Excel and Word handlers below use the same title.
            ExportPdf(grdTimeUseList, Resources.ProjectManagementUI.Common_ListOfTimeUsesForProject + " " + currentProject.Name, true);
        }
        /// <summary>
        /// Click on EXCEL button
        /// </summary>
        /// <param name="sender">Sender button</param>
        /// <param name="e"> Event arguments </param>
        protected void BtnExcelClick(object sender, EventArgs e)
        {
            ExportExcel(grdTimeUseList, Resources.ProjectManagementUI.Common_ListOfTimeUsesForProject + " " + currentProject.Name, true);
        }

        /// <summary>
        /// Click on WORD button
        /// </summary>
        /// <param name="sender">Sender button</param>
        /// <param name="e">Event arguments</param>
        protected void BtnWordClick(object sender, EventArgs e)
        {
            ExportWord(grdTimeUseList, Resources.ProjectManagementUI.Common_ListOfTimeUsesForProject + " " + currentProject.Name, true);
        }

        /// <summary>
        /// Mange permissions
        /// </summary>
        private void ManagePermissions()
        {

            // Resolves the role: a UserProjects row for this user and project supplies it; without
            // one, an admin keeps the Admin role and any other user gets the plain User role.
            long roleId = 0;
            // SingleOrDefault returns null when no row matches and throws when more than one does.
            var userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> permissions = new List<Permission>();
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

            // Permissions here come from the resolved role, not from the Permissions property used
            // in grdTimeUseList_OnNeedDataSource.
            permissions = new RolePermissionRepository().GetRolePermissions(roleId);

            // Column state is set from comma-joined permission codes: the delete column from
            // TimeUseDelete and ProjectEditAll, and the select column from TimeUseEdit,
            // TimeUseView and ProjectEditAll.
            GuiHelpers.SetGridColumnState(grdTimeUseList.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, permissions, PermissionConstants.TimeUseDelete + "," + PermissionConstants.ProjectEditAll);
            GuiHelpers.SetGridColumnState(grdTimeUseList.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, permissions, PermissionConstants.TimeUseEdit + "," + PermissionConstants.TimeUseView + "," + PermissionConstants.ProjectEditAll);

            // Page access is checked against the TimeUseView and ProjectViewAll codes for the
            // resolved role.
            CheckPagePermission(permissions, PermissionConstants.TimeUseView + "," + PermissionConstants.ProjectViewAll);
        }

        /// <summary>
        /// Click on new time use
        /// </summary>
        /// <param name="sender"> Sender button </param>
        /// <param name="e"> Event arguments </param>
        protected void btnNewClick(object sender, EventArgs e)
        {
            // Opens an empty time entry form for the current project.
            Response.Redirect(getVirtualPath() + $"/Pages/ProjectTimeUse.aspx?pid={currentProject.Id.ToString()}", false);
            Context.ApplicationInstance.CompleteRequest();
        }
    }
}
