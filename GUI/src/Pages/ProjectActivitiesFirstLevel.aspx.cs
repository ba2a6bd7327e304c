/*
 * Shows a project's active first-level activities as a tree and saves their order back as ordinal
 * numbers. Page_Load first turns away requests with no usable project or where the user lacks
 * access to a private project, binds the tree from the "pid" query value only on the first
 * request, and then sets button state through ManagePermissions. BtnSaveClick writes each
 * top-level node's position into its activity inside one transaction and rebinds the tree.
 */
using GUI.Helpers;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using ProjectManagement.Model.Constants;
using EntityDataModel = ProjectManagement.Model.EntityDataModel.ProjectManagementEntities;

namespace GUI.Pages
{
	public partial class ProjectActivitiesFirstLevel : GUI.Shared.BasePage
	{
		/// <summary>
		/// Both fields are created again with each page instance, so each request gets its own
		/// repository and entity context.
		/// </summary>
		ActivityRepository repo = new ActivityRepository();
		private ProjectManagementEntities entities = new EntityDataModel();

		protected void Page_Load(object sender, EventArgs e)
		{
			// Checks the project held by the base page before the session copy can replace it, so
			// an archived or deactivated project never reaches the tree.
			if (currentProject == null || currentProject.IsArchived == true || currentProject.DeactivationDate != null)
			{
				Utilities.IO.Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
				RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
			}

			// The session project replaces currentProject for the rest of the request, including
			// the lookups in ManagePermissions.
			var projToBeDisplayed = Session["CurrentProject"] as Project;
			if (projToBeDisplayed != null)
			{
				currentProject = projToBeDisplayed;
				var userbelong = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
				// A non-member is refused outright for a private project; for a public one, only a
				// non-member with the global TeamMember role is refused.
				if (!userbelong && currentProject.IsPrivate)
				{
					RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
				}
				else if (!userbelong && LoggedUser.RoleId == (int)EnumUserType.TeamMember)
				{
					RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
				}
			}

			if (!this.Page.IsPostBack)
			{
				if (!string.IsNullOrEmpty(Request.QueryString["pid"]))
				{


					// long.Parse throws on a "pid" that is not a number; when no activities come
					// back the tree stays unbound and empty.
					var activities = repo.GetAllActiveFirstLevelActivitiesByProjectId(long.Parse(Request.QueryString["pid"]));
					if (activities != null && activities.Count > 0)
					{
						this.treeView.DataTextField = "Name";
						this.treeView.DataValueField = "Id";
						this.treeView.DataSource = activities;
						this.treeView.DataBind();
					}

				}
				else { RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected); }
			}


			ManagePermissions();
		}
		/// <summary>
		/// Repeats the first-load binding so the tree shows the saved order after BtnSaveClick.
		/// </summary>
		void RebindTreeView()
		{
			if (!string.IsNullOrEmpty(Request.QueryString["pid"]))
			{


				var activities = repo.GetAllActiveFirstLevelActivitiesByProjectId(long.Parse(Request.QueryString["pid"]));
				if (activities != null && activities.Count > 0)
				{
					this.treeView.DataTextField = "Name";
					this.treeView.DataValueField = "Id";
					this.treeView.DataSource = activities;
					this.treeView.DataBind();
				}

			}
			else { RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected); }
		}
		protected void BtnSaveClick(object source, EventArgs e)
		{
			if (treeView.Nodes != null && treeView.Nodes.Count > 0)
			{
				using (TransactionScope ts = new TransactionScope())
				{
					try
					{
						foreach (RadTreeNode item in treeView.Nodes)
						{
							// Each node's Value holds the activity Id, because DataValueField was
							// set to "Id" when binding.
							long ItemID = long.Parse(item.Value);
							var activity = repo.GetById(ItemID);
							if (activity != null)
							{
								// The ordinal is 1-based, so the node at Index 0 is stored as 1
								// and the node at Index 2 as 3. Child nodes are not visited.
								activity.OrdinalNumber = item.Index + 1;
								GenericRepository<Activity> Repo = new GenericRepository<Activity>(LoggedUser);
								Repo.Save(activity);
							}
						}
						RebindTreeView();

						ShowPopup(Resources.ProjectManagementUI.Common_SaveSuccess, false);

						// Nothing saved in the loop is committed until Complete is called.
						ts.Complete();

						if (!string.IsNullOrEmpty(Request.QueryString["fromgantt"]))
						{
							Response.Redirect(getVirtualPath() + "/Pages/ActivityGantt.aspx", true);
							Context.ApplicationInstance.CompleteRequest();
						}
					}
					catch (Exception ex)
					{
						ts.Dispose();
						Utilities.IO.Logger.LogException(ex);
						ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
					}
				}
			}
		}

		private void ManagePermissions()
		{
			long currentRoleId = 0;

			// projectOwner is loaded but not used.
			var userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
			var projectOwner = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
			List<Permission> currentPermissions = new List<Permission>();
			// Project membership role takes precedence, then the global Admin role, and otherwise
			// the fixed role Id 4.
			if (userProject != null)
			{
				currentRoleId = userProject.RoleId;
			}
			else if (LoggedUser.RoleId == (long)ERole.Admin)
			{
				currentRoleId = LoggedUser.RoleId;
			}
			else { currentRoleId = 4; }

			currentPermissions = new RolePermissionRepository().GetRolePermissions(currentRoleId);

			btnSave.Enabled = GUI.Helpers.GuiHelpers.UserHasPermissions(currentPermissions, PermissionConstants.ActivityEdit);


			// Passes both permission names joined by a comma.
			CheckPagePermission(currentPermissions, PermissionConstants.ActivityView + "," + PermissionConstants.ProjectViewAll);

		}
	}
}
