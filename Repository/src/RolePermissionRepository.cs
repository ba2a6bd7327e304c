/*
 * Reads and changes roles and their role-permission links through the entity context. Add and
 * DeleteRole stage changes on the shared entities context, and nothing is written until Save.
 * UpdateRole and the read methods open a short-lived context of their own and finish inside it.
 */
using ProjectManagement.Model.EntityDataModel;
using System.Collections.Generic;
using System.Linq;
namespace Repository
{
	public class RolePermissionRepository
	{
		/// <summary>
		/// Shared by Add, GetById, DeleteRole and Save, so staged changes from the first three
		/// build up here until Save commits them.
		/// </summary>
		ProjectManagementEntities entities = new ProjectManagementEntities();

		public void Add(Role role)
		{
			entities.Roles.AddObject(role);
		}

		public Role GetById(long id)
		{
			return entities.Roles.Include("RolePermissions").FirstOrDefault(o => (o.Id == id));
		}

		public void DeleteRole(long id)
		{
			// GetById loads RolePermissions eagerly, so the child links are tracked by the same
			// context and can be deleted with the role.
			var CurrentRole = GetById(id); 
			if (CurrentRole != null)
			{
				if (CurrentRole.RolePermissions != null && CurrentRole.RolePermissions.Count > 0)
				{
					// ToList copies the links first, because deleting from the live collection
					// while enumerating it would change it mid-loop.
					foreach (var item in CurrentRole.RolePermissions.ToList())
					{
						entities.RolePermissions.DeleteObject(item);
					}
				}
				entities.Roles.DeleteObject(CurrentRole);
			}
		}

		public void UpdateRole(Role role)
		{
            // Runs in its own context and saves itself, so Save on the shared context is not
            // needed for this update.
            using (ProjectManagementEntities db = new ProjectManagementEntities())
            {
				Role perRole = db.Roles.Include("RolePermissions").FirstOrDefault(o => (o.Id == role.Id));

				// All existing links are deleted and saved before the new ones are added, so the
				// role ends with exactly the permissions listed on the incoming role.
				if (perRole.RolePermissions.Count > 0)
				{
					foreach (var item in perRole.RolePermissions.ToList())
					{
						db.RolePermissions.DeleteObject(item);
					}
					db.SaveChanges();
				}
				if (role.RolePermissions != null && role.RolePermissions.Count > 0)
				{
					foreach (var role_permission in role.RolePermissions.ToList())
					{
						// New RolePermission objects are created from the incoming ids rather than
						// attaching the incoming objects, which belong to no context.
						var rolePermission = new RolePermission();
						rolePermission.PermissionId = role_permission.PermissionId;
						rolePermission.RoleId = role_permission.RoleId;
						db.RolePermissions.AddObject(rolePermission);
					}
				}
				// Copies the incoming role's scalar values onto the tracked perRole with the same
				// key. The single SaveChanges then writes these values together with the new
				// links.
				db.Roles.ApplyCurrentValues(role);
				db.SaveChanges();
			}
		}

		public List<Permission> GetRolePermissions(long? roleId)
		{ 
			List<Permission> rolePermissions = new List<Permission>();
			// A null roleId skips the query and returns an empty list.
			if (roleId != null)
			{
				using (ProjectManagementEntities db = new ProjectManagementEntities())
				{
					rolePermissions = db.RolePermissions.Where(rp => rp.RoleId == roleId).
						Select(rp => rp.Permission).ToList();
				}
			}
			return rolePermissions;
		}
		public UserProject GetUserRoleByUserIdProjectId(long userId, long? projectId)
		{
			UserProject userProject = new UserProject();
			using (ProjectManagementEntities db = new ProjectManagementEntities())
			{
				// FirstOrDefault replaces the empty UserProject created above, so the method
				// returns null when no row matches userId and projectId.
				userProject = db.UserProjects.Where(p => (p.UserId == userId && p.ProjectId == projectId)).FirstOrDefault();
			}
			return userProject;
		}

		public List<Permission> GetRolePermissionsProjet(long roleId)
		{ 
			List<Permission> permission = new List<Permission>();
			using (ProjectManagementEntities db = new ProjectManagementEntities())
			{
				// The rows are materialized first, and each item.Permission is read while db is
				// still open, before the using block disposes it.
				foreach (var item in db.RolePermissions.Where(rp => rp.RoleId == roleId).ToList())
				{
					permission.Add(item.Permission);
				}
			}
			return permission;
		}

		public void Save()
		{
			entities.SaveChanges();
		}
	}
}
