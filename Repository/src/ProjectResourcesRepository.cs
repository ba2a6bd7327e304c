using ProjectManagement.Model.EntityDataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repository
{
    /// <summary>
    /// Resources (the code table) and the project resources (projectresource rows) built on them.
    /// One context for the whole repository; the delete methods save at once.
    /// </summary>
    public class ProjectResourcesRepository
    {
        ProjectManagementEntities entities = new ProjectManagementEntities();

        public Resource GetResourceById(long id)
        {
            return entities.Resources.Where(o => o.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Resources are a code table shared by all projects, so an active resource of that name
        /// counts whatever the project.
        /// </summary>
        public bool GetResourceExists(long projectId, string name)
        {
            return entities.Resources.Where(o => o.ResourceName == name && o.DeactivationDate == null).Count() > 0;
        }

        /// <summary>
        /// The newest active resource of that name (the one just inserted).
        /// </summary>
        public Resource GetResourceByName(long projectId, string name, string language)
        {
            return entities.Resources.Where(o => o.ResourceName == name && o.DeactivationDate == null).OrderByDescending(o => o.Id).FirstOrDefault();
        }

        public projectresource GetProjectResourceById(long id)
        {
            return entities.projectresources.Where(o => o.Id == id).FirstOrDefault();
        }

        public IEnumerable<projectresource> GetProjectResourceByProjectId(long projectId)
        {
            return entities.projectresources.Where(o => o.ProjectId == projectId).ToList();
        }

        /// <summary>
        /// Number of active activity resources drawn from the project resource; 0 means it may go.
        /// </summary>
        public int GetResourceInActivities(long projectResourceId)
        {
            return entities.ActivityResources.Where(o => o.ProjectResourceId == projectResourceId && o.DeactivationDate == null).Count();
        }

        /// <summary>
        /// Number of project resources built on the resource; 0 means it may go.
        /// </summary>
        public int GetProjectResourceByIdForDelete(long resourceId)
        {
            return entities.projectresources.Where(o => o.ResourceId == resourceId).Count();
        }

        /// <summary>
        /// Removes the project resource row (the table has no deactivation date).
        /// </summary>
        public void DeleteProjectResource(long id)
        {
            var projectResource = GetProjectResourceById(id);
            if (projectResource != null)
            {
                entities.projectresources.DeleteObject(projectResource);
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Deactivates the resource of the code table.
        /// </summary>
        public void DeactivateResource(long resourceId)
        {
            var resource = GetResourceById(resourceId);
            if (resource != null)
            {
                resource.DeactivationDate = DateTime.Now;
            }
            entities.SaveChanges();
        }
    }
}
