/*
 * Reads and writes Addomain rows through a context owned by each instance, treating a row with a
 * DeactivationDate as removed. Every query skips deactivated rows, and some also require IsActive.
 * Add only stages an insert, so callers must call Save afterwards, while Deactivate and Delete
 * save on their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Repository.Helpers;
using ProjectManagement.Model.EntityDataModel;

namespace Repository
{
    public class DomainRepository
    {
        /// <summary>
        /// The context lives as long as this repository, so rows it returns stay tracked and Save
        /// writes any changes made to them.
        /// </summary>
        ProjectManagementEntities entities = new ProjectManagementEntities();
        List<Addomain> sortedActivities = new List<Addomain>();

        public List<Addomain> GetAllActive()
        {
            // Differs from GetAll only by also requiring IsActive, so GetAll still returns rows
            // switched off through that flag.
            return entities.Addomains.Where(u => u.DeactivationDate == null && u.IsActive == true).ToList();
        }

        public List<Addomain> GetAll()
        {
            return entities.Addomains.Where(u => u.DeactivationDate == null).ToList();
        }


        public Addomain GetById(long id)
        {
            return entities.Addomains.Where(u => u.DeactivationDate == null && u.Id == id).FirstOrDefault();
        }

        public Addomain GetDomainByName(string domainName)
        {
            return entities.Addomains.Where(u => u.DeactivationDate == null && u.DName == domainName && u.IsActive == true).FirstOrDefault();
        }


        public void Save()
        {
            entities.SaveChanges();
        }

        public void Deactivate(long id)
        {
            // GetById skips rows that are already deactivated, so their original DeactivationDate
            // is kept. Save still runs when no row matches, writing any other pending changes.
            Addomain domain = GetById(id);
            if (domain != null)
            {
                domain.DeactivationDate = DateTime.Now;
            }
            Save();
        }

        public void Add(Addomain domen)
        {
            entities.Addomains.AddObject(domen);
        }

        public void Delete(Addomain domen)
        {
            entities.Addomains.DeleteObject(domen);
            Save();
        }
    }
}
