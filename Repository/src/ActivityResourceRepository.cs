/*
 * Reads and writes activity resource rows through one Entity Framework context kept for the
 * repository's lifetime, and builds display rows for an activity's resources. A row counts as
 * active while its DeactivationDate is null, and Deactivate sets that date to now rather than
 * removing the row. Add only queues an entity, so Save must be called on the same instance
 * afterwards, while Deactivate saves by itself. The grid method starts from GetByActivityId, runs
 * further lookups for each row, and asks UserRepository for the updater's name.
 */
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Transactions;

namespace Repository
{
    public class ActivityResourceRepository
    {
        /// <summary>
        /// Entities returned by this repository stay tracked by this context, so edits made to them
        /// are written by the next Save.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        private UserRepository userRepo = new UserRepository();

        public ActivityResource GetById(long id)
        {
            // Returns null when no row has the id; deactivated rows are returned as well.
            var ar = entities.ActivityResources.FirstOrDefault(o => o.Id == id);

            return ar;
        }

        public void Add(ActivityResource entity)
        {
            // Nothing reaches the database until Save runs on this same instance.
            entities.ActivityResources.AddObject(entity);
        }

        public void Save()
        {
            entities.SaveChanges();
        }

        public void Deactivate(long id)
        {
            var e = GetById(id);
            // With an unknown id nothing changes, but Save still runs and writes any other pending
            // changes on the context.
            if (e != null) e.DeactivationDate = DateTime.Now;
            Save();
        }

        public System.Collections.Generic.List<ActivityResource> GetAllActive()
        {
            return entities.ActivityResources.Where(u => u.DeactivationDate == null).ToList();
        }

        public System.Collections.Generic.List<ActivityResource> GetByActivityId(long id)
        {
            // Only active rows of the activity, newest DateCreated first.
            return entities.ActivityResources.Where(u => u.DeactivationDate == null && u.ActivityId == id).OrderByDescending(o => o.DateCreated).ToList();
        }
        public ActivityResource GetByActivityIdResource(long id, long projectresourceId)
        {
            // If several active rows share the activity and project resource, the newest by
            // DateCreated wins; null when none match.
            return entities.ActivityResources.Where(u => u.DeactivationDate == null && u.ActivityId == id && u.ProjectResourceId == projectresourceId).OrderByDescending(o => o.DateCreated).FirstOrDefault();
        }

        /// <summary>
        /// Grid rows of the activity's active resources: resource and type names (type in the
        /// language), the unit code, amounts and costs, and who changed the row last.
        /// </summary>
        public System.Collections.Generic.List<ActivityProjectResourceNamedGrid> GetAllActiveResourcesForActivityById(long id, string language)
        {
            var grid = new System.Collections.Generic.List<ActivityProjectResourceNamedGrid>();
            foreach (ActivityResource ar in GetByActivityId(id))
            {
                // Rows whose project resource is not found are skipped, so the grid can be shorter
                // than the list of active resources.
                var pr = entities.projectresources.FirstOrDefault(o => o.Id == ar.ProjectResourceId);
                if (pr == null)
                {
                    continue;
                }
                var resource = entities.Resources.FirstOrDefault(o => o.Id == pr.ResourceId);
                // The type name needs an exact match on language; with no match the name is an
                // empty string.
                var type = entities.ResourceTypeLocalizeds.FirstOrDefault(o => o.ParentId == pr.ResourceTypeId && o.LanguageCode == language);
                // ValueProjectResource is used as the unit's Id here and is also copied unchanged
                // into value.
                var unit = entities.ResourceMesurmentUnits.FirstOrDefault(o => o.Id == pr.ValueProjectResource);
                // resourcename falls back to the row's own Name. projectcost is Cost rounded to
                // two places with the default to-even rule (12.345 becomes 12.34), while
                // vrijednost keeps Cost unrounded. dateupdated and usernameupdated are empty
                // strings when their source is null.
                grid.Add(new ActivityProjectResourceNamedGrid
                {
                    id = ar.Id,
                    projectid = pr.ProjectId,
                    resourceid = pr.ResourceId,
                    activityid = ar.ActivityId,
                    resourcename = resource != null ? resource.ResourceName : ar.Name,
                    resourcetypeid = pr.ResourceTypeId,
                    resourcetypenamelocalized = type != null ? type.Name : "",
                    projectresourceid = pr.Id,
                    resourcedescription = ar.ResourceDescription,
                    amount = ar.Amount,
                    value = pr.ValueProjectResource,
                    valuecode = unit != null ? unit.Code : "",
                    cost = ar.UnitPrice,
                    projectcost = ar.Cost.HasValue ? Math.Round(ar.Cost.Value, 2) : (decimal?)null,
                    userupdatedid = ar.UpdatedBy,
                    usernameupdated = ar.UpdatedBy.HasValue ? userRepo.GetNameUser(ar.UpdatedBy.Value) : "",
                    dateupdated = ar.DateUpdated.HasValue ? ar.DateUpdated.Value.ToString("dd.MM.yyyy HH:mm") : "",
                    vrijednost = ar.Cost
                });
            }
            return grid;
        }
    }

    /// <summary>
    /// Flat row type filled by GetAllActiveResourcesForActivityById; its lowercase property names
    /// are what callers read.
    /// </summary>
    public class ActivityProjectResourceNamedGrid
    {
        public Int64 id { get; set; }
        public Int64 projectid { get; set; }
        public Int64 resourceid { get; set; }
        public Int64 activityid { get; set; }
        public string resourcename { get; set; }
        public Int64 resourcetypeid { get; set; }
        public string resourcetypenamelocalized { get; set; }
        public Int64 projectresourceid { get; set; }
        public string resourcedescription { get; set; }
        public decimal? amount { get; set; }
        /// <summary>
        /// Holds the Id of the unit whose code is in valuecode.
        /// </summary>
        public Int64 value { get; set; }
        public string valuecode { get; set; }
        /// <summary>
        /// Holds the row's UnitPrice, not the total.
        /// </summary>
        public decimal? cost { get; set; }
       /// <summary>
       /// Zaokruzena vrijednost
       /// </summary>
        public decimal? projectcost { get; set; }
        public Int64? userupdatedid { get; set; }
        public string usernameupdated { get; set; }
        public string dateupdated { get; set; }
        /// <summary>
        /// Vrijednost za izračun
        /// </summary>
        public decimal? vrijednost { get; set; }
    }
}
