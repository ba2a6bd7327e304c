/*
 * Decides whether a user may edit a project item (activity, task, milestone, risk, alteration or
 * problem), may see a project, or holds given permissions, and computes a project's average
 * progress. Each edit check passes if the user is listed on the item, created it, or has a
 * project-manager or super-admin global role. Failing that, it loads the owning project, checks
 * membership through IsUserOnProject, and resolves the user's role on that project from the
 * UserProject row. That role's permissions, read through RolePermissionRepository and tested by
 * GuiHelpers.UserHasPermissions, must include the item-specific edit permission. The permission
 * checks walk already-loaded navigation collections instead of querying repositories.
 */
using System;
using System.Globalization;
using System.Linq;
using Model = ProjectManagement.Model;
using EntityModel = ProjectManagement.Model.EntityDataModel;
using Telerik.Web.UI;
using System.Web.UI.WebControls;
using ProjectManagement.Model;
using ProjectManagement.Model.EntityDataModel;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Web.UI;
using System.Web;
using System.Web.SessionState;
using Repository;
using ProjectManagement.Model.Constants;

namespace GUI.Helpers
{
    /// <summary>
    /// Holds only static methods; each call creates its own repositories, so no state is shared
    /// between calls.
    /// </summary>
    public class BusinessLogicHelper
    {
        /// <summary>
        /// Returns true when the user may edit the activity, using ActivityEdit as the permission
        /// for the project-role fallback.
        /// </summary>
        public static bool IsUserOnActivityOrHaveAPermission(Activity entity, User user)
        {
            // The repository is only used when none of the direct checks below grant access.
            var repo = new ProjectRepository();

            var result = false;
            // The loop does not stop at the first match, but the result is the same because it
            // only ever sets true; an empty or null ActivityUsers list simply skips this check.
            if (entity.ActivityUsers != null && entity.ActivityUsers.Count > 0)
            {
                foreach (var activityUser in entity.ActivityUsers)
                {
                    if (activityUser.UserId == user.Id)
                    {
                        result = true;
                    }
                }
            }

            // Global role flags grant access regardless of project membership; a user with a null
            // Role skips both role checks.
            if (user.Role != null && user.Role.IsProjectManager)
            {
                result = true;
            }

            // The creator of the activity always gets access, even when not listed in
            // ActivityUsers.
            if (entity.CreatedBy == user.Id)
            {
                result = true;
            }

            if (user.Role != null && user.Role.IsSuperAdmin)
            {
                result = true;
            }

            // The project lookups run only when no cheaper check has already granted access.
            if (!result)
            {
                var project = repo.GetById(entity.ProjectId);
                // Membership here also counts the project creator, who may have no UserProject
                // row, which is why the lookup below can return null.
                if (IsUserOnProject(project, user))
                {
                    long role = 0;
                    // The role comes from the user's row on this project, not from the user's
                    // global RoleId.
                    var up = repo.GetUserProjectById(user.Id, project.Id);
                    if (up != null)
                    {
                        // The member's role on the project is the row's assigned RoleId.
                        role = up.RoleId;
                    }
                    else
                    {
                        // A member with no UserProject row, such as a creator counted only through
                        // CreatedBy, is judged with the external-user role's permissions.
                        role = (long)ERole.ExternalUser;
                    }

                    var rolePermissionRepo = new RolePermissionRepository();
                    // Only the role's permission set decides the result here; if the user is not
                    // on the project at all, result stays false.
                    result = GuiHelpers.UserHasPermissions(rolePermissionRepo.GetRolePermissions(role), PermissionConstants.ActivityEdit);
                }
            }

            return result;
        }

        /// <summary>
        /// A project's pages are open to its members, and to anyone but an external user when the
        /// project is not private.
        /// </summary>
        public static bool CanSeeProject(Project project, User user)
        {
            // A missing project or user never grants visibility.
            if (project == null || user == null)
                return false;
            // Membership is read through a repository query by ids, not through the project's
            // UserProjects collection as IsUserOnProject does, so the creator is not counted as a
            // member by this check.
            bool isMember = new ProjectRepository().GetUserBelongsProjectById(user.Id, project.Id);
            return isMember || (!project.IsPrivate && user.RoleId != (long)ERole.ExternalUser);
        }

        /// <summary>
        /// Treats the user as on the project if a UserProject row names them or if they created the
        /// project.
        /// </summary>
        public static bool IsUserOnProject(Project entity, User user)
        {
            bool result = false;
            // An empty or null UserProjects list leaves membership to the CreatedBy check alone.
            if (entity.UserProjects != null && entity.UserProjects.Count > 0)
            {
                foreach (UserProject userProject in entity.UserProjects)
                {
                    if (userProject.UserId == user.Id)
                    {
                        result = true;
                    }
                }
            }
            if (entity.CreatedBy == user.Id)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Same decision order as the activity check, applied to TaskUsers, with TaskEdit as the
        /// permission for the project-role fallback.
        /// </summary>
        public static bool IsUserOnTaskOrHaveAPermission(Model.EntityDataModel.Task entity, User user)
        {
            var repo = new ProjectRepository();

            var result = false;
            if (entity.TaskUsers != null && entity.TaskUsers.Count > 0)
            {
                foreach (var activityUser in entity.TaskUsers)
                {
                    if (activityUser.UserId == user.Id)
                    {
                        result = true;
                    }
                }
            }

            if (user.Role != null && user.Role.IsProjectManager)
            {
                result = true;
            }

            if (entity.CreatedBy == user.Id)
            {
                result = true;
            }

            if (user.Role != null && user.Role.IsSuperAdmin)
            {
                result = true;
            }

            // Reached only for users who are neither listed on the task, nor its creator, nor
            // project managers or super admins.
            if (!result)
            {
                var project = repo.GetById(entity.ProjectId);
                if (IsUserOnProject(project, user))
                {
                    long role = 0;
                    var up = repo.GetUserProjectById(user.Id, project.Id);
                    if (up != null)
                    {
                        role = up.RoleId;
                    }
                    else
                    {
                        role = (long)ERole.ExternalUser;
                    }

                    var rolePermissionRepo = new RolePermissionRepository();

                    // For example, a member whose project role lacks TaskEdit gets false even
                    // though they belong to the task's project.
                    result = GuiHelpers.UserHasPermissions(rolePermissionRepo.GetRolePermissions(role), PermissionConstants.TaskEdit);
                }
            }

            return result;

        }
        
        /// <summary>
        /// Same decision order as the activity check, applied to MilestoneUsers, with MilestoneEdit
        /// as the permission for the project-role fallback.
        /// </summary>
        public static bool IsUserOnMilestoneOrHaveAPermission(Milestone entity, User user)
        {
            var repo = new ProjectRepository();

            var result = false;
            if (entity.MilestoneUsers != null && entity.MilestoneUsers.Count > 0)
            {
                foreach (var userGroup in entity.MilestoneUsers)
                {
                    if (userGroup.UserId == user.Id)
                    {
                        result = true;
                    }
                }
            }

            if (user.Role != null && user.Role.IsProjectManager)
            {
                result = true;
            }

            if (entity.CreatedBy == user.Id)
            {
                result = true;
            }

            if (user.Role != null && user.Role.IsSuperAdmin)
            {
                result = true;
            }

            if (!result)
            {
                var project = repo.GetById(entity.ProjectId);
                if (IsUserOnProject(project, user))
                {
                    long role = 0;
                    var up = repo.GetUserProjectById(user.Id, project.Id);
                    if (up != null)
                    {
                        role = up.RoleId;
                    }
                    else
                    {
                        role = (long)ERole.ExternalUser;
                    }

                    var rolePermissionRepo = new RolePermissionRepository();

                    // A member with no UserProject row is judged with the external-user role's
                    // permissions, as in the activity check.
                    result = GuiHelpers.UserHasPermissions(rolePermissionRepo.GetRolePermissions(role), PermissionConstants.MilestoneEdit);
                }
            }

            return result;

        }

        /// <summary>
        /// Same decision order as the activity check, applied to RiskUsers, with ProjectRiskEdit as
        /// the permission for the project-role fallback.
        /// </summary>
        public static bool IsUserOnRiskOrHaveAPermission(Risk entity, User user)
        {
            var repo = new ProjectRepository();

            var result = false;
            if (entity.RiskUsers != null && entity.RiskUsers.Count > 0)
            {
                foreach (var userGroup in entity.RiskUsers)
                {
                    if (userGroup.UserId == user.Id)
                    {
                        result = true;
                    }
                }
            }

            if (user.Role != null && user.Role.IsProjectManager)
            {
                result = true;
            }

            if (entity.CreatedBy == user.Id)
            {
                result = true;
            }

            if (user.Role != null && user.Role.IsSuperAdmin)
            {
                result = true;
            }

            if (!result)
            {
                var project = repo.GetById(entity.ProjectId);
                if (IsUserOnProject(project, user))
                {
                    long role = 0;
                    var up = repo.GetUserProjectById(user.Id, project.Id);
                    if (up != null)
                    {
                        role = up.RoleId;
                    }
                    else
                    {
                        role = (long)ERole.ExternalUser;
                    }

                    var rolePermissionRepo = new RolePermissionRepository();

                    // The fallback grants access only when the project role includes
                    // ProjectRiskEdit.
                    result = GuiHelpers.UserHasPermissions(rolePermissionRepo.GetRolePermissions(role), PermissionConstants.ProjectRiskEdit);
                }
            }

            return result;

        }

        /// <summary>
        /// Same decision order as the activity check, applied to AlterationUsers, with
        /// ProjectAlterationEdit as the permission for the project-role fallback.
        /// </summary>
        public static bool IsUserOnAlterationOrHaveAPermission(Alteration entity, User user)
        {
            var repo = new ProjectRepository();

            var result = false;
            if (entity.AlterationUsers != null && entity.AlterationUsers.Count > 0)
            {
                foreach (var userGroup in entity.AlterationUsers)
                {
                    if (userGroup.UserId == user.Id)
                    {
                        result = true;
                    }
                }
            }

            if (user.Role != null && user.Role.IsProjectManager)
            {
                result = true;
            }

            if (entity.CreatedBy == user.Id)
            {
                result = true;
            }

            if (user.Role != null && user.Role.IsSuperAdmin)
            {
                result = true;
            }

            if (!result)
            {
                var project = repo.GetById(entity.ProjectId);
                if (IsUserOnProject(project, user))
                {
                    long role = 0;
                    var up = repo.GetUserProjectById(user.Id, project.Id);
                    if (up != null)
                    {
                        role = up.RoleId;
                    }
                    else
                    {
                        role = (long)ERole.ExternalUser;
                    }

                    var rolePermissionRepo = new RolePermissionRepository();

                    // The fallback grants access only when the project role includes
                    // ProjectAlterationEdit.
                    result = GuiHelpers.UserHasPermissions(rolePermissionRepo.GetRolePermissions(role), PermissionConstants.ProjectAlterationEdit);
                }
            }

            return result;

        }

        /// <summary>
        /// Same decision order as the activity check, applied to ProblemUsers, with
        /// ProjectProblemsEdit as the permission for the project-role fallback.
        /// </summary>
        public static bool IsUserOnProblemOrHaveAPermission(Problem entity, User user)
        {
            var repo = new ProjectRepository();
                
            var result = false;
            if (entity.ProblemUsers != null && entity.ProblemUsers.Count > 0)
            {
                foreach (var userGroup in entity.ProblemUsers)
                {
                    if (userGroup.UserId == user.Id)
                    {
                        result = true;
                    }
                }
            }

            if (user.Role != null && user.Role.IsProjectManager)
            {
                result = true;
            }

            if (entity.CreatedBy == user.Id)
            {
                result = true;
            }

            if (user.Role != null && user.Role.IsSuperAdmin)
            {
                result = true;
            }

            if (!result)
            {
                var project = repo.GetById(entity.ProjectId);
                if (IsUserOnProject(project, user))
                {
                    long role = 0;
                    var up = repo.GetUserProjectById(user.Id, project.Id);
                    if (up != null)
                    {
                        role = up.RoleId;
                    }
                    else
                    {
                        role = (long)ERole.ExternalUser;
                    }

                    var rolePermissionRepo = new RolePermissionRepository();

                    // The fallback grants access only when the project role includes
                    // ProjectProblemsEdit.
                    result = GuiHelpers.UserHasPermissions(rolePermissionRepo.GetRolePermissions(role), PermissionConstants.ProjectProblemsEdit);
                }
            }

            return result;

        }

        /// <summary>
        /// With a projectId, checks the role the user holds on that project; without one, checks
        /// the user's global role. It reads the loaded UserProjects, Role and RolePermissions
        /// navigation properties directly, so these must be available on the user object passed in.
        /// </summary>
        public static bool HasPermissions(EntityModel.User user, int? projectId, int permissionId)
        {
            if (projectId != null)
            {
                EntityModel.Role userRole = null;
                    // The loop runs to the end, so if several rows match the project, the role of
                    // the last one is used.
                    foreach (var up in user.UserProjects)
                    {
                        if (up.ProjectId == (long?)projectId)
                        {
                            var role = up.Project;
                            userRole = up.Role;
                        }
                    }

                    // If the user has no row for the project, userRole stays null and the method
                    // falls through to false without consulting the global role.
                    if (userRole != null)
                    {
                        foreach (EntityModel.RolePermission rolePermission in userRole.RolePermissions)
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
                // No project given: the permission must be in the user's global role, for example
                // a global role holding permission 7 passes a call with permissionId 7.
                foreach (EntityModel.RolePermission rolePermission in user.Role.RolePermissions)
                {
                    if (rolePermission.PermissionId == permissionId)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true if the relevant role holds any one of the listed permissions; the role is
        /// chosen exactly as in HasPermissions, and an empty array always yields false.
        /// </summary>
        public static bool HasOneOfPermissions(EntityModel.User user, int? projectId, Array permissions)
        {
            if (projectId != null)
            {
                EntityModel.Role userRole = null;
                foreach (var up in user.UserProjects)
                {
                    if (up.ProjectId == (long?)projectId)
                    {
                        var role = up.Project;
                        userRole = up.Role;
                    }
                }

                if (userRole != null)
                {
                    // Stops at the first permission found, so the order of the array affects only
                    // how much is searched, not the result.
                    foreach (var permission in permissions)
                    {
                        // Each element is unboxed to long, so the array must hold long values (or
                        // enums backed by long); a boxed int would throw InvalidCastException.
                        var userRolePermission = userRole.RolePermissions.FirstOrDefault(rp => rp.PermissionId == (long)permission);
                        if (userRolePermission != null)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                // No project given: the global role's permissions are searched once for each
                // requested permission.
                var rolePermissions = user.Role.RolePermissions;
                foreach (var permission in permissions)
                {
                    var userRolePermission = rolePermissions.FirstOrDefault(rp => rp.PermissionId == (long)permission);
                    if (userRolePermission != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the plain mean of the Progress values of the project's activities, with a
        /// missing Progress counted as 0 but still included in the count.
        /// </summary>
        public static decimal GetProjectProgress(long projectId, ActivityRepository activityRepo)
        {
            // The result is enumerated twice, once by Count and once by the loop below.
            var activities = activityRepo.GetProgressByProjectId(projectId);
            var count = activities.Count();
            int sumOfProgress = 0;
            foreach (var activity in activities)
            {
                // For example, progress values 40, 60 and null give a sum of 100 over a count of
                // 3.
                sumOfProgress += (activity.Progress.HasValue) ? activity.Progress.Value : 0;
            }

            // A zero sum returns 0 early; this also covers a project with no activities, where the
            // count is 0 and dividing would throw DivideByZeroException.
            if (Convert.ToDecimal(sumOfProgress, CultureInfo.InvariantCulture) == 0)
            {
                return 0;
            }

            // Decimal division keeps the fraction, so the example above returns 33.33… rather than
            // an integer 33.
            var average = Convert.ToDecimal(sumOfProgress, CultureInfo.InvariantCulture) / Convert.ToDecimal(count, CultureInfo.InvariantCulture);
            return average;
        }

    }
}
