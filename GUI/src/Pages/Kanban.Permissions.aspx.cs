/*
 * Builds the Kanban board's permission flags for one user on one project and returns them to
 * client script as JSON from a page web method. GetUserPermissions first parses the user and
 * project ids from one delimited string. It then picks a role id from the user's project
 * membership or global role and loads that role's permissions. Finally it folds those permissions
 * into a single DataSet row of named true/false flags. Callers check AjaxData.Passed first,
 * because Message holds either the serialized DataSet or a plain error text.
 */
using GUI.Helpers;
using Newtonsoft.Json;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Services;
using GUI.Shared;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
	public partial class Kanban : BasePage
	{
		/// <summary>
		/// Page method callable from client script. parametaR is read as "userId;projectId", so
		/// "12;7" gives user 12 and project 7.
		/// </summary>
		[WebMethod]
		public static AjaxData GetUserPermissions(string parametaR)
		{
			// r_val carries both the outcome flag and the payload. Every path below fills it
			// before returning.
			AjaxData r_val = new AjaxData();
			var oActivityRepo = new ActivityRepository();
			var projectRepo = new ProjectRepository();
			var oUserRepo = new UserRepository();
			// The string is split on semicolons, and only the first two parts are used.
			string[] arrParameter = parametaR.Split(';');
			long lngUserID = 0;
			long projectId = 0;
			// Each id is parsed on its own, so a bad or missing part becomes 0 instead of ending
			// the call. For "12" alone, index 1 does not exist, the exception is caught and
			// projectId stays 0.
			try { lngUserID = Convert.ToInt64(arrParameter[0]); } catch { lngUserID = 0; }
			try { projectId = Convert.ToInt64(arrParameter[1]); } catch { projectId = 0; }
			// This membership lookup decides which role applies below. A null result means no
			// project-level role is recorded for this user and project.
			var oUserProject = projectRepo.GetUserProjectById(lngUserID, projectId);
			var oProject = projectRepo.GetById(projectId);
			var oUser = oUserRepo.GetById(lngUserID);
			DataSet ds = new DataSet();
			// Columns are added by name only, so each one holds strings and the bool values set
			// later are stored as their text form. The column names become the property names the
			// client reads after serialization.
			DataTable dtPermissions = new DataTable();
			ds.Tables.Add(dtPermissions);
			dtPermissions.Columns.Add("ViewTask");
			dtPermissions.Columns.Add("ViewTaskDocuments");
			dtPermissions.Columns.Add("ViewTaskTeamMembers");
			dtPermissions.Columns.Add("ViewTaskResources");
			dtPermissions.Columns.Add("ViewTaskComments");
			dtPermissions.Columns.Add("ViewReordering");
			dtPermissions.Columns.Add("TaskEdit");
			dtPermissions.Columns.Add("TaskNew");
			dtPermissions.Columns.Add("TaskDelete");
			dtPermissions.Columns.Add("DocumentsNew");
			dtPermissions.Columns.Add("DocumentsDelete");
			dtPermissions.Columns.Add("TeamMembersNew");
			dtPermissions.Columns.Add("TeamMembersDelete");
			dtPermissions.Columns.Add("ResourcesNew");
			dtPermissions.Columns.Add("ResourcesEdit");
			dtPermissions.Columns.Add("ResourcesDelete");
			dtPermissions.Columns.Add("CommentsDelete");
			dtPermissions.Columns.Add("CommentsEdit");
			dtPermissions.Columns.Add("KanbanColumnAdd");
			dtPermissions.Columns.Add("KanbanColumnDelete");
			dtPermissions.Columns.Add("KanbanRowAdd");
			dtPermissions.Columns.Add("KanbanRowDelete");

			// Naming the table sets the key Json.NET writes for its rows, so the JSON has the
			// shape {"userPermissions":[{...}]}.
			ds.Tables[0].TableName = "userPermissions";
			long rolePermissionId = 0;
			List<Permission> userPermissions = new List<Permission>();
			// Role order: a project-level role wins. Without one, a user whose global role is
			// Admin keeps that role, and anyone else falls back to role id 4.
			if (oUserProject != null)
				rolePermissionId = oUserProject.RoleId;
			else
			if (oUser.RoleId == (long)ERole.Admin)
				rolePermissionId = oUser.RoleId;
			else
				rolePermissionId = 4;
			// Every flag below is derived only from this list, so the chosen role fully decides
			// the result.
			userPermissions = new RolePermissionRepository().GetRolePermissions(rolePermissionId);
			//is current user have permissions
			if (userPermissions.Count > 0)
			{
				StringBuilder strTabPermissions = new StringBuilder();
				// Exactly one row is built, and it holds every flag.
				DataRow dtNewRow = dtPermissions.NewRow();
				// Viewing tasks is granted by any of several permissions, so holding edit or
				// delete rights on activities also sets the view flag.
				if (
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityView)) ||
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ProjectViewAll)) ||
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityEdit)) ||
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityDelete))
					)
				{
					dtNewRow["ViewTask"] = true;
				}
				else
				{
					dtNewRow["ViewTask"] = false;
				}

				//doc view
				if ((GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ProjectDocumentsView)) ||
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ProjectViewAll)) ||
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ProjectDocumentsEdit)) ||
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ProjectDocumentsView))
					)
				{
					// Set when any of the listed document or project-wide view permissions is
					// present.
					dtNewRow["ViewTaskDocuments"] = true;
				}
				else
				{
					dtNewRow["ViewTaskDocuments"] = false;
				}
				//team members view
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.TeamMembersView) ||
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ProjectViewAll)) ||
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.TeamMembersEdit)) ||
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityUserView))
					)
				{
					// Team member viewing also accepts activity-user view rights, not only team
					// member permissions.
					dtNewRow["ViewTaskTeamMembers"] = true;
				}
				else
				{
					dtNewRow["ViewTaskTeamMembers"] = false;
				}
				//resource view
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityResourcesView) ||
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ProjectViewAll))
					)
				{
					// Resource viewing needs either the activity resource view permission or
					// ProjectViewAll.
					dtNewRow["ViewTaskResources"] = true;
				}
				else
				{
					dtNewRow["ViewTaskResources"] = false;
				}
				//comments view
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityUpdateView) ||
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ProjectViewAll))
					)
				{
					// Comment viewing follows the same two-permission rule as resources, using the
					// activity update view permission.
					dtNewRow["ViewTaskComments"] = true;
				}
				else
				{
					dtNewRow["ViewTaskComments"] = false;
				}
				//reordering
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityView) ||
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ProjectViewAll)) ||
					(GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityEdit))
					)
				{
					// Reordering is allowed to anyone who can view or edit tasks, or who can view
					// the whole project.
					dtNewRow["ViewReordering"] = true;
				}
				else
				{
					dtNewRow["ViewReordering"] = false;
				}
				//task
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityEdit))
				{
					// From here on, most action flags map one-to-one to a single permission
					// constant.
					dtNewRow["TaskEdit"] = true;
				}
				else
				{
					dtNewRow["TaskEdit"] = false;
				}
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityNew))
				{
					dtNewRow["TaskNew"] = true;
				}
				else
				{
					dtNewRow["TaskNew"] = false;
				}
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityDelete))
				{
					dtNewRow["TaskDelete"] = true;
				}
				else
				{
					dtNewRow["TaskDelete"] = false;
				}
				//Documents
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityDocumentNew))
				{
					dtNewRow["DocumentsNew"] = true;
				}
				else
				{
					dtNewRow["DocumentsNew"] = false;
				}
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityDocumentDelete))
				{
					dtNewRow["DocumentsDelete"] = true;
				}
				else
				{
					dtNewRow["DocumentsDelete"] = false;
				}
				//TeamMembers
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityUserNew))
				{
					dtNewRow["TeamMembersNew"] = true;
				}
				else
				{
					dtNewRow["TeamMembersNew"] = false;
				}
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityUserDelete))
				{
					dtNewRow["TeamMembersDelete"] = true;
				}
				else
				{
					dtNewRow["TeamMembersDelete"] = false;
				}
				//Resources
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityResourcesNew))
				{
					dtNewRow["ResourcesNew"] = true;
				}
				else
				{
					dtNewRow["ResourcesNew"] = false;
				}
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityResourcesEdit))
				{
					dtNewRow["ResourcesEdit"] = true;
				}
				else
				{
					dtNewRow["ResourcesEdit"] = false;
				}
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityResourcesDelete))
				{
					dtNewRow["ResourcesDelete"] = true;
				}
				else
				{
					dtNewRow["ResourcesDelete"] = false;
				}
				//comments
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityUpdateNew) ||
					GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityNew) ||
					GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityEdit)
					)
				{
					// Comment editing is broader than the other action flags: a new-comment,
					// new-task or task-edit permission each grants it. Deleting comments, set
					// next, needs task edit only.
					dtNewRow["CommentsEdit"] = true;
				}
				else
				{
					dtNewRow["CommentsEdit"] = false;
				}
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.ActivityEdit))
				{
					dtNewRow["CommentsDelete"] = true;
				}
				else
				{
					dtNewRow["CommentsDelete"] = false;
				}
				//kanban
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.KanbanColumnAdd))
				{
					// The Kanban structure flags, for adding and deleting columns and rows, each
					// map to their own permission constant.
					dtNewRow["KanbanColumnAdd"] = true;
				}
				else
				{
					dtNewRow["KanbanColumnAdd"] = false;
				}
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.KanbanColumnDelete))
				{
					dtNewRow["KanbanColumnDelete"] = true;
				}
				else
				{
					dtNewRow["KanbanColumnDelete"] = false;
				}

				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.KanbanRowAdd))
				{
					dtNewRow["KanbanRowAdd"] = true;
				}
				else
				{
					dtNewRow["KanbanRowAdd"] = false;
				}
				if (GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.KanbanRowDelete))
				{
					dtNewRow["KanbanRowDelete"] = true;
				}
				else
				{
					dtNewRow["KanbanRowDelete"] = false;
				}
				// The row must be attached to the table before serialization, otherwise the
				// userPermissions array would be empty.
				dtPermissions.Rows.Add(dtNewRow);
				r_val.Passed = true;
				// Message carries the JSON text of the whole DataSet, which the client then parses
				// itself.
				r_val.Message = JsonConvert.SerializeObject(ds);
			}
			else
			{
				// When the chosen role has no permissions, no flags are sent at all. The client
				// gets only this failure state and a fixed message.
				r_val.Passed = false;
				r_val.Message = "Error";
			}
			return r_val;
		}
	}
}
