/*
 * Answers task and task-assignment queries through one ProjectManagementEntities context held for
 * the repository's lifetime. Entities therefore stay attached and tracked across calls. Filters
 * run in the database as LINQ to Entities queries. Task is written fully qualified because
 * System.Threading.Tasks also declares a Task type.
 */
using ProjectManagement.Model.EntityDataModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Repository.Helpers;

namespace Repository
{
    public class TaskRepository
    {
        /// <summary>
        /// Shared by every method of the instance, unlike GenericRepository, which opens a context
        /// per call.
        /// </summary>
        ProjectManagementEntities entities = new ProjectManagementEntities();

        public ProjectManagement.Model.EntityDataModel.Task GetById(long id)
        {
            // Eager-loads the task's assignments; returns null when no task has this id.
            return this.entities.Tasks.Include(p => p.TaskUsers).FirstOrDefault(o => o.Id == id);

        }

        public List<ProjectManagement.Model.EntityDataModel.Task> GetAllActiveByProjectId(long projectId)
        {
            return this.entities.Tasks.Include(p=>p.TaskUsers).Where(o => o.ProjectId == projectId && o.DeactivationDate == null ).ToList();
        }

        public List<ProjectManagement.Model.EntityDataModel.TaskUser> GetAllUsersByTaskId(long taskId)
        {
            // Drops assignments that are deactivated themselves or whose task is deactivated, and
            // loads User and Task for each.
            return entities.TaskUsers.Include(t=>t.User).Include(t=>t.Task).Where(o => o.TaskId == taskId && o.DeactivationDate == null && o.Task.DeactivationDate == null ).ToList();
        }

        public List<TaskUser> GetAllTasksByUserId(long userId)
        {
            // Limits the result to active tasks in projects that are neither archived nor
            // deactivated. Only Task is eager-loaded, not its Project.
            return this.entities.TaskUsers.Include(t=>t.Task).Where(o => o.UserId == userId && o.Task.Project.IsArchived == false && o.Task.Project.DeactivationDate == null && o.Task.DeactivationDate==null).ToList();
        }

        public List<ProjectManagement.Model.EntityDataModel.Task> GetAllTasksByUserIdAndProject(long userId, long projectId)
        {
            // Filters on project and active state only, so every active task of the project is
            // returned.
            return this.entities.Tasks.Where(o => o.ProjectId == projectId && o.DeactivationDate == null).ToList();
        }

        public List<ProjectManagement.Model.EntityDataModel.Task> GetAllTasksByUserIdProjectIdAndPriority(long userId, long projectId, long priorityId)
        {
            // Adds an exact PriorityId match to the active-tasks-of-project filter.
            return this.entities.Tasks.Where(o => o.ProjectId == projectId && o.PriorityId == priorityId && o.DeactivationDate == null).ToList();
        }

        public  List<object> GetAllActiveByUserId(long userId)
        {
            List<TaskUser> taskUsers1 = this.entities.TaskUsers.Include(t=>t.Task).Where(o => o.UserId == userId && o.Task.Project.IsArchived == false && o.Task.Project.DeactivationDate == null && o.Task.DeactivationDate == null && o.Task.ResolveUntil!=null).ToList();
            // Projects each matching assignment to an anonymous object holding only ResolveUntil.
            // Tasks without a due date are excluded, and equal dates appear once per assignment.
            List<object> result = (from tu in this.entities.TaskUsers where tu.UserId == userId && tu.Task.Project.IsArchived == false && tu.Task.Project.DeactivationDate == null && tu.Task.DeactivationDate == null && tu.Task.ResolveUntil != null select new { ResolveUntil = tu.Task.ResolveUntil }).ToList<object>();

            return result;
        }

        public List<object> GetAllActiveByUserIdAndProjectId(long userId, long projectId)
        {
            List<TaskUser> taskUsers1 = this.entities.TaskUsers.Include(t => t.Task).Where(o => o.UserId == userId && o.Task.ProjectId==projectId && o.Task.DeactivationDate == null && o.Task.ResolveUntil != null).ToList();
            // Same projection as GetAllActiveByUserId, but limited to one project and without the
            // archived or project-deactivation checks.
            List<object> result = (from tu in this.entities.TaskUsers where tu.UserId == userId && tu.Task.ProjectId==projectId && tu.Task.DeactivationDate == null && tu.Task.ResolveUntil != null select new { ResolveUntil = tu.Task.ResolveUntil }).ToList<object>();

            return result;
        }

    }
}
