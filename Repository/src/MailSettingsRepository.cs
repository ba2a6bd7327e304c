/*
 * Reads and changes Mailsetting records through one ProjectManagementEntities context owned by
 * each repository instance. Every lookup skips records that have a DeactivationDate, so
 * deactivated rows act as gone, and GetActive and GetAllActive also require IsActive. Add only
 * stages an object, so Save must follow it. All methods share the one context, so any Save also
 * commits changes staged earlier.
 */
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repository
{
    public class MailSettingsRepository
    {
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        private List<Mailsetting> sortedActivities = new List<Mailsetting>();

        public List<Mailsetting> GetAll()
        {
            return entities.Mailsettings.Where(u => u.DeactivationDate == null).ToList();
        }

        public List<Mailsetting> GetAllActive()
        {
            return entities.Mailsettings.Where(u => u.DeactivationDate == null && u.IsActive==true).ToList();
        }

        public Mailsetting GetActive()
        {
            // Returns null when nothing matches; with several active records, no ordering decides
            // which comes first.
            return entities.Mailsettings.Where(u => u.DeactivationDate == null && u.IsActive == true).FirstOrDefault();
        }
        public Mailsetting GetById(long id)
        {
            return entities.Mailsettings.Where(u => u.DeactivationDate == null && u.Id == id).FirstOrDefault();
        }


        public void Save()
        {
            entities.SaveChanges();
        }

        public void RemoveIsActive(long id)
        {
            var mailSetting = GetById(id);
            if (mailSetting != null)
            {
                mailSetting.IsActive = false;
            }
            // Runs even when no record matched, so it still commits any other pending changes.
            Save();
        }

        public void Deactivate(long id)
        {
            var mailSetting = GetById(id);
            if (mailSetting != null)
            {
                // Local server time, not UTC.
                mailSetting.DeactivationDate = DateTime.Now;
                mailSetting.IsActive = false;
            }
            Save();
        }

        public void Add(Mailsetting mailSetting)
        {
            entities.Mailsettings.AddObject(mailSetting);
        }

        public void Delete(Mailsetting mailSetting)
        {
            entities.Mailsettings.DeleteObject(mailSetting);
            Save();
        }
    }
}
