/*
 * Code-behind for a page that lists a project's activities, or only milestones when the
 * "milestones" query value is non-empty, in a Telerik RadGrid with delete, open, subtask,
 * drag-and-drop reordering and export actions. Page_Load checks project membership and
 * permissions, then ManagePermissions sets column visibility, while grdList_OnNeedDataSource
 * supplies rows on every rebind. Deleting takes two postbacks: the first asks for confirmation on
 * the client, and the second, sent once hdnDeletePitanje holds "Pitao", removes the activity,
 * notifies the other project members and clears any Kanban entry. Row drops renumber sibling
 * activities on the server, and the static ReorderActivities web method does a single reorder for
 * AJAX calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using ProjectManagement.Model.Constants;
using Resources;
using Telerik.Web.UI;
using GUI.Shared;
using GUI.Helpers;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utilities.IO;

namespace GUI.Pages
{
    public partial class ActivityList : BasePage
    {
        ActivityRepository repo = new ActivityRepository();
        UserRepository userRepo = new UserRepository();
        ProjectManagementEntities entities = new ProjectManagementEntities();
        private int CurrentPageIndex = 0;
        /// <summary>
        /// Holds the deleted row's item index as a string; it is handed to the client script
        /// updateRowId and reset to empty after a delete succeeds.
        /// </summary>
        private string Zabrisanje = "";
        /// <summary>
        /// Set from LoggedUser on every load; the delete path uses it to skip notifying the user
        /// who performed the delete.
        /// </summary>
        private long? logovaniUser;

        #region SELECT-INSERT-DELETE-UPDATE

        protected void Page_Load(object sender, EventArgs e)
        {
            // Membership is computed before the redirects below, which also apply to external
            // users who are not members.
            bool userBelongsToProject = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
            logovaniUser = LoggedUser.Id;
            // The grid is bound only on first load; on postbacks it relies on its own state and on
            // the explicit rebinds in the handlers.
            if (!Page.IsPostBack)
                grdList.Rebind();
            if (!userBelongsToProject && currentProject.IsPrivate)
            {
                //redirect user to error page that he doesn't belong to the project
                RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
            }
            else if (!userBelongsToProject && LoggedUser.RoleId == (long)ERole.ExternalUser)
            {
                //redirect external users to error page
                RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
            }

			if (!string.IsNullOrEmpty(Request.QueryString["milestones"]))
				pageTitle.InnerText = ProjectManagementUI.UI_Milestones;
			
			// A project id of zero or less means no project is selected; the same error page also
			// covers a missing ActivityView permission.
			if (currentProject.Id <= 0 || !GuiHelpers.UserHasPermissions(Permissions,
				 PermissionConstants.ActivityView))
			{
				Logger.LogException(new Exception(ProjectManagementUI.error_project_pages_unavailable));
				RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
			}

			// Runs after the checks above, so column visibility is set from the role the user
			// holds on this project.
			ManagePermissions();
			if (!string.IsNullOrEmpty(Request.QueryString["milestones"]))
				btnNew.Text = ProjectManagementUI.UI_NewMilestone1;
			else
				btnNew.Text = ProjectManagementUI.UI_NewActivity;
		}

        protected void grdList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            // Delete is a two-step exchange: unless the hidden field already holds "Pitao", this
            // pass only registers the row index and a confirm dialog whose callback is
            // confirmCallBackFn, and nothing is removed.
            if (e.CommandName == RadGrid.DeleteCommandName)
            {
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    Zabrisanje = e.Item.ItemIndex.ToString();
                    ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "Myscript", ("updateRowId('" + Zabrisanje + "');"), true);
                    RadWindowManager1.RadConfirm(ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, ProjectManagementUI.Common_Deleting);
                }
                else if (hdnDeletePitanje.Value == "Pitao")
                {
                    GridDataItem item = e.Item as GridDataItem;
                    if (item != null)
                    {
                        // The "Id" data key is read from the owner table's DataKeyValues, a
                        // Hashtable per row indexed by the item's index.
                        long id = (long)((System.Collections.Hashtable)e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                        if (e.CommandName == RadGrid.DeleteCommandName)
                        {
                            Activity activityRemove = repo.GetById(id);

                            // An activity that still has child activities is not deleted; the user
                            // sees a save-error popup instead.
                            if (repo.GetChildActivities(id).Count > 0)
                                ShowPopup(ProjectManagementUI.Common_SaveError, true);
                            else
                            {
                                bool activityDelete = repo.DeleteActivity(id, 0, true);

                                // The member list and activity are loaded before the notification
                                // is built, because the message title and project id come from the
                                // removed activity.
                                List<User> listForDelete = userRepo.GetAllActiveByProjectId(activityRemove.ProjectId);

                                Message message = new Message();
                                message.ProjectId = activityRemove.ProjectId;
                                message.Type = (int)EMessageType.Activity;
                                message.Title = currentProject.Name + " - " + activityRemove.Name;
                                message.Url = "";
                                message.MessagePriority = (int)EMessagePriority.Medium;
                                message.Body = MessageHelper.GetNotificationBody(LoggedUser.Name, ProjectManagementUI.Activity_Deleted, message.Url,
                                       activityRemove.Name, "");
                                // The message is saved before the per-user rows below, which
                                // reference its Id.
                                new GenericRepository<Message>(LoggedUser).Save(message);

                                foreach (User user in listForDelete)
                                {
                                    if (user.Id != logovaniUser)
                                        new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser() { IsRead = false, MessageId = message.Id, UserId = user.Id });
                                }
								// The Kanban entry is removed only when the activity is present in
								// a Kanban column.
								KanbanRepository kanbanRep = new KanbanRepository();
								if (kanbanRep.GetKanbanActivityForColumn(id) != null)
									kanbanRep.DeleteActivity(id);

								if (!activityDelete)
                                    RedirectToErrorPage(ProjectManagementUI.Common_SaveError);

                                else
                                {
                                    Zabrisanje = "";
                                    // Clears the stored row id and passes 'Nece', a value other
                                    // than "Pitao", so that a later delete command goes through
                                    // the confirm step again.
                                    ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                                    ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "Myscript1", "updatePitanjeId('Nece');", true);
                                }
                                // Called directly with null event args to reload the data source
                                // after the delete.
                                grdList_OnNeedDataSource(this, null);
                            }
                        }
                    }
                }
            }
            if (e.CommandName == RadGrid.SelectCommandName)
            {
                GridDataItem item = e.Item as GridDataItem;
                if (item != null)
                {
                    var id = (long)((System.Collections.Hashtable)e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];
                    if (!string.IsNullOrEmpty(Request.QueryString["milestones"]))
                    {
						// The back link in session lets the activity page return to the same list,
						// including the milestones variant.
						Session["ActivityBackLink"] = null;
						Session["ActivityBackLink"] = "/Pages/ActivityList.aspx?milestones=true"; 
					}
					else
					{
						Session["ActivityBackLink"] = null;
						Session["ActivityBackLink"] = "/Pages/ActivityList.aspx";
					}
					// Redirect with false plus CompleteRequest ends the request without the thread
					// abort that Redirect(url) raises.
					Response.Redirect("/Pages/Activity.aspx?aId=" + id.ToString(), false);
					Context.ApplicationInstance.CompleteRequest();
				}
            }

            if(e.CommandName== "NavigateSubTask")
            {
                // Opens the activity page with this row's id as parentTaskId.
                long activityId = Convert.ToInt64(((GridEditableItem)((GridDataItem)e.Item)).GetDataKeyValue("Id"));
                repo.GetById(activityId);
                var url = string.Format("Activity.aspx?parentTaskId={0}", activityId);
                Response.Redirect(url);
            }
        }

        protected void grdList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            List<Activity> list1 = new List<Activity>();

            // Users with ProjectViewAll or on the project get every active activity of the
            // project; others only get activities tied to themselves, and the boolean picks
            // milestones or regular activities.
            if (GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.ProjectViewAll)||BusinessLogicHelper.IsUserOnProject(currentProject,LoggedUser))
            {
				if (!string.IsNullOrEmpty(Request.QueryString["milestones"]))				
					list1 = repo.GetAllActiveByProjectId(currentProject.Id,true);
				
				else
					list1 = repo.GetAllActiveByProjectId(currentProject.Id, false);
			}

			else
			{
				if (!string.IsNullOrEmpty(Request.QueryString["milestones"]))
					list1 = repo.GetAllActiveByUserAndProjectId(LoggedUser.Id, currentProject.Id, true);
				
				else
					list1 = repo.GetAllActiveByUserAndProjectId(LoggedUser.Id, currentProject.Id, false);
			}
				

			// The data source is left untouched when the repository returns null.
			if (list1 != null)
                grdList.DataSource = list1;
        }

		/// <summary>
		/// Static page method called over AJAX; EnableSession is needed because the permission
		/// check reads the session user.
		/// </summary>
		[WebMethod(EnableSession = true)]
		public static AjaxInfo ReorderActivities(string activityId, string orderNumber)
		{
			AjaxInfo returner = new AjaxInfo();
			var repo = new ActivityRepository();

			//Collect data from ajax request
			var id = GuiHelpers.ParseToLong(activityId);
			// Both parse helpers yield null for unparsable input, which is rejected with the
			// message below.
			var num = GuiHelpers.ParseToInt(orderNumber);
			long activitiesOfTheSameLevel = 0;

			if (id == null || num == null)
				return new AjaxInfo() { Passed = false, Message = "Unknown activity id or ordinal number passed through the pipeline!" };

			//Set to a variable
			var activity = repo.GetById(id.Value);
			// Edit permission is checked against the activity's own project, not the page's
			// current project.
			if (activity != null && !SessionUserHasPermission(activity.ProjectId, PermissionConstants.ActivityEdit))
				return new AjaxInfo() { Passed = false, Message = "Not Saved" };

			if (activity != null)
			{
				// The upper bound is the count of siblings: under the same parent when ParentId is
				// set, otherwise top-level activities of the project. With 5 siblings, num 6 is
				// rejected and num 5 passes.
				if (activity.ParentId != null)
					activitiesOfTheSameLevel = repo.GetNumberOfActivitiesOfTheSameLevel(activity.ParentId.Value, false);
				else
					activitiesOfTheSameLevel = repo.GetNumberOfActivitiesOfTheSameLevel(activity.ProjectId, true);


				if (num > activitiesOfTheSameLevel)
					return new AjaxInfo() { Passed = false, Message = ProjectManagementUI.Activity_OrdinalNumberCannotBeBiggerThan + activitiesOfTheSameLevel.ToString() };
				// Moving an activity to the ordinal it already has is reported as a failure with
				// its own message.
				if (num == activity.OrdinalNumber)
				{
					returner.Passed = false;
					returner.Message = ProjectManagementUI.Activity_OrdinalNUmberExists;
					return returner;
				}
				bool reordering = repo.ReorderActivities(activity.Id, num.Value, false);

				if (reordering)
				{
					returner.Passed = true;
					returner.Message = "Saved";
				}
				else
				{
					returner.Passed = false;
					returner.Message = "Not Saved";
				}
			}
			else
			{
				returner.Passed = false;
				returner.Message = ProjectManagementUI.Error_ActivityDoesntExist;
			}

			return returner;
		}
		#endregion

		#region Permissions
		/// <summary>
		/// Limit access to the page depending of user role
		/// Admin and PMs can create project 
		/// Admin can Edit and Remove every project, PMs only projects they create
		/// </summary>
		private void ManagePermissions()
        {
            // The role comes from the user's role on this project; without one, a global Admin
            // keeps Admin and everyone else is treated as a plain User.
            long roleId = 0;

            UserProject selectedUserProject = entities.UserProjects
                .Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id)
                .SingleOrDefault();

            Project selectedProject = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> permissions = new List<Permission>();
            if (selectedUserProject != null)
            {
                roleId = selectedUserProject.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                roleId = LoggedUser.RoleId;
            }
            else
            {
                roleId = (long)ERole.User;
            }

            permissions = new RolePermissionRepository().GetRolePermissions(roleId);

            (grdList.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn).Visible =
                GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityDelete);

            (grdList.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn).Visible =

                   GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityEdit);
            // The select column also appears for users who can only view, so they can still open
            // an activity.
            if (!(grdList.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn).Visible)
                (grdList.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn).Visible =
                   GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityView);

            // The permissions are passed as one comma-joined string of ActivityView and
            // ProjectViewAll.
            CheckPagePermission(permissions, PermissionConstants.ActivityView+","+PermissionConstants.ProjectViewAll);
        }
        #endregion

        #region Export
        protected void btnNewClick(object sender, EventArgs e)
        {
			if (!string.IsNullOrEmpty(Request.QueryString["milestones"]))
			{
				Session["ActivityBackLink"] = null;
				Session["ActivityBackLink"] = "/Pages/ActivityList.aspx?milestones=true";
			}
			else
			{
				Session["ActivityBackLink"] = null;
				Session["ActivityBackLink"] = "/Pages/ActivityList.aspx";
			}

			Response.Redirect(getVirtualPath() + "/Pages/Activity.aspx", false);
			Context.ApplicationInstance.CompleteRequest();
		}

		protected void btnGanttView_Click(object sender, EventArgs e)
        {
            Response.Redirect(getVirtualPath() + "/Pages/Gantt.aspx", false);
            Context.ApplicationInstance.CompleteRequest();
        }

		protected void btnNewGantt_Click(object sender, EventArgs e)
		{
			Response.Redirect(getVirtualPath() + "/Pages/Gantt.aspx", false);
			Context.ApplicationInstance.CompleteRequest();
		}

		protected void btnKanban_Click(object sender, EventArgs e)
        {
            Response.Redirect(getVirtualPath() + "/Pages/Kanban.aspx", false);
            Context.ApplicationInstance.CompleteRequest();
        }

        protected void BtnPdfClick(object sender, EventArgs e)
        {
            // The export title is the localized list caption followed by the project name; the
            // same pattern is used for Excel and Word.
            ExportPdf(grdList, ProjectManagementUI.Activity_ListForProject + " " + currentProject.Name, true);
        }

        protected void BtnExcelClick(object sender, EventArgs e)
        {
            ExportExcel(grdList, ProjectManagementUI.Activity_ListForProject + " " + currentProject.Name, true);
        }

        protected void grdList_ExportCellFormatting(object sender, ExportCellFormattingEventArgs e)
        {
            GridDataItem dataItem = e.Cell.Parent as GridDataItem;
            // Only for the cell at index 1 is the NomenclatureColumn text given a leading
            // apostrophe, which spreadsheet tools read as a marker for plain text, so values like
            // 1.10 are not turned into numbers.
            if (dataItem.Cells.GetCellIndex(e.Cell) == 1)
            {
                dataItem["NomenclatureColumn"].Text = "'" + dataItem["NomenclatureColumn"].Text;
            }
        }
        
        protected void BtnWordClick(object sender, EventArgs e)
        {
            ExportWord(grdList, ProjectManagementUI.Activity_ListForProject + " " + currentProject.Name, true);
        }

        #endregion



        protected void grdList_PreRender(object sender, EventArgs e)
        {
            // Looks up the IsClosed filter combo in the first filtering item of the master table.
            RadComboBox rcbIsClosed = (grdList.MasterTableView.GetItems(GridItemType.FilteringItem)[0] as GridFilteringItem)["IsClosedColumn"].FindControl("rcbIsClosed") as RadComboBox;
            if (rcbIsClosed != null)
            {
                rcbIsClosed.Items.Add(new RadComboBoxItem(ProjectManagementUI.UI_All1, ""));
                rcbIsClosed.Items.Add(new RadComboBoxItem(ProjectManagementUI.Common_Yes, "Yes"));
                rcbIsClosed.Items.Add(new RadComboBoxItem(ProjectManagementUI.Common_No, "No"));
                // The selected filter is restored from hdnIsFinishedCombo, so the choice survives
                // postbacks after the items are added.
                rcbIsClosed.SelectedValue = hdnIsFinishedCombo.Value.ToString();
            }
        }

        protected void RadGrid_RowDrop(object sender, GridDragDropEventArgs e)
        {
            if (e.DraggedItems == null || e.DraggedItems.Count == 0)
                return;

            long draggedId = Convert.ToInt64(((GridEditableItem)e.DraggedItems[0]).GetDataKeyValue("Id"));
            // A null destination means the row was dropped past the last row, which puts it at the
            // end of its sibling list.
            long? destId = e.DestDataItem == null? null: (long?)Convert.ToInt64(((GridEditableItem)e.DestDataItem).GetDataKeyValue("Id"));

            // Only id, parent and ordinal of the project's active non-milestone activities are
            // needed to recompute sibling order.
            var cache = repo.GetAllActiveByProjectId(currentProject.Id, false)
            .Select(a => new { a.Id, a.ParentId, a.OrdinalNumber })
            .ToList();

            var draggedEntry = cache.FirstOrDefault(x => x.Id == draggedId);
            if (draggedEntry == null) return;

            long? parentId = draggedEntry.ParentId;

            // Siblings are ordered by ordinal, with ties broken by id so the order is stable.
            List<long> ordered = cache
                .Where(x => x.ParentId == parentId)
                .OrderBy(x => x.OrdinalNumber)
                .ThenBy(x => x.Id)
                .Select(x => x.Id)
                .ToList();

            ordered.Remove(draggedId);

            int dropAt;

            if (destId == null)
            {
                dropAt = ordered.Count;
            }
            else
            {
                var destEntry = cache.FirstOrDefault(x => x.Id == destId.Value);
                // Drops onto a row with a different parent are ignored; this handler only reorders
                // within one parent.
                if (destEntry == null || destEntry.ParentId != parentId) return;

                int anchorIndex = ordered.IndexOf(destEntry.Id);
                if (anchorIndex < 0) anchorIndex = ordered.Count;

                // Example: siblings A,B,C,D with D dragged below B; after removing D the list is
                // A,B,C, B's index is 1, dropAt is 2, and the result is A,B,D,C.
                dropAt = e.DropPosition == GridItemDropPosition.Below ? anchorIndex + 1 : anchorIndex;
            }

            // Clamps the target index into 0..Count so Insert cannot go out of range.
            dropAt = Math.Max(0, Math.Min(dropAt, ordered.Count));
            ordered.Insert(dropAt, draggedId);

            // Every sibling gets a new ordinal from its position, starting at 1; in the example
            // above, A=1, B=2, D=3, C=4.
            List<Activity> updates = ordered
                .Select((id, index) => new Activity
                {
                    Id = id,
                    OrdinalNumber = index + 1  
                })
                .ToList();

            repo.UpdateEntityRangeForActivities(updates);

            // Rebinding shows the new order at once.
            grdList.Rebind();
        }


        protected void grdList_ItemDataBound(object sender, GridItemEventArgs e)
        {
            GridDataItem item = e.Item as GridDataItem;
            if (item != null)
            {
                
                // The first control of AddSubtaskColumn is taken as the link button; the tooltip
                // is set only when that cast succeeds.
                LinkButton addSubtaskLinkButton = item["AddSubtaskColumn"].Controls[0] as LinkButton;
                if (addSubtaskLinkButton != null) {
                    addSubtaskLinkButton.ToolTip = ProjectManagementUI.Tasks_AddSubtask;
                }
            
            
            }
        }
    }
}
