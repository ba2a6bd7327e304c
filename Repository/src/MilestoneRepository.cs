using ProjectManagement.Model.EntityDataModel;
using Repository.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Repository
{
    /// <summary>
    /// One context for the whole repository; AddMilestoneUser and DeleteMilestoneUser wait for Save.
    /// </summary>
    public class MilestoneRepository
    {
        ProjectManagementEntities entities = new ProjectManagementEntities();

        public Milestone GetById(long id)
        {
            return entities.Milestones.Include(p => p.MilestoneUsers).Where(o => o.Id == id).FirstOrDefault();
        }

        public List<Milestone> GetAllActiveByProjectId(long projectId)
        {
            return entities.Milestones.Where(o => o.ProjectId == projectId && o.DeactivationDate == null).ToList();
        }

        public void AddMilestoneUser(MilestoneUser milestoneUser)
        {
            entities.MilestoneUsers.AddObject(milestoneUser);
        }

        /// <summary>
        /// Only marks the link for deletion; no match passes null to DeleteObject.
        /// </summary>
        public void DeleteMilestoneUser(long userId, long milestoneId)
        {
            entities.MilestoneUsers.DeleteObject(entities.MilestoneUsers.Where(o => o.MilestoneId == milestoneId && o.UserId == userId).FirstOrDefault());
        }

        public void Save()
        {
            entities.SaveChanges();
        }
    }
}
