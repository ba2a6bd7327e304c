/*
 * Looks up, adds, deletes and lists TimeUse records through one shared entity context. Add and
 * DeleteById only stage changes, and Save writes them.
 */
using System.Collections.Generic;
using System.Linq;

using ProjectManagement.Model.EntityDataModel;

namespace Repository
{
    public class TimeUseRepository
    {
        ProjectManagementEntities entities = new ProjectManagementEntities();

        public TimeUse GetById(long id, long userId,long projectId)
        {
                // Filters on id and projectId only. userId takes no part in the query.
                return entities.TimeUses.FirstOrDefault(o => (o.Id == id && o.ProjectId == projectId));
        }

        public TimeUse GetById(long id)
        {
                return entities.TimeUses.FirstOrDefault(o => (o.Id == id ));
        }

        public void Add(TimeUse timeUse)
        { 
            entities.TimeUses.AddObject(timeUse);
        }

        public void DeleteById(long Id, long userId, long projectId)
        {
            // Deletes the record found by id and projectId. The removal is written only when Save
            // is called.
            entities.TimeUses.DeleteObject(GetById(Id, userId,projectId));
        }

        public List<TimeUse> GetAllActiveByProjectId(long userId, long uloga, long projectId)
        {
            List<TimeUse> TimeUseList = new List<TimeUse>(); 

            // A record counts as active when DeactivationDate is null. Only projectId narrows the
            // result, and userId and uloga are not used.
            TimeUseList = entities.TimeUses.Where(tu => tu.DeactivationDate == null && tu.ProjectId == projectId).ToList();
            return TimeUseList;
        }

        public void Save()
        {
            entities.SaveChanges();
        }
    } 
}
