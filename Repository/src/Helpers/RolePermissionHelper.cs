/*
 * Decides whether a user holds a permission. When a project id is given, it checks the role the
 * user has on that project. Otherwise it checks the user's own Role.
 */
using ProjectManagement.Model.EntityDataModel; 

namespace Repository.Helpers
{
	public class RolePermissionHelper
	{
		public static bool HasPermissions(User user, int? projectId, int permissionId)
		{
			if (projectId != null)
			{
				Project project = null;
				Role role = null;
				// Every UserProject is scanned with no early exit, so if several match projectId,
				// the last match sets both project and role.
				foreach (var userProject in user.UserProjects)
				{
					if (userProject.ProjectId == projectId)
					{
						project = userProject.Project;
						role = userProject.Role;
					}
				}
				// Without a matching project, the answer is false whatever the user's global role
				// allows.
				if (project == null)
				{
					return false;
				}
				if (role != null)
				{ 
					foreach (var rolePermission in role.RolePermissions)
					{
						if (rolePermission.PermissionId == permissionId)
						{
							return true;
						}
					}
				}
			}
			else
			{
				// A null projectId falls back to the role on the user itself, ignoring all project
				// roles.
				foreach (var item in user.Role.RolePermissions)
				{
					if(item.PermissionId == permissionId)
					{
						return true;
				}
			}
			}
			return false;
		}
	}
}
