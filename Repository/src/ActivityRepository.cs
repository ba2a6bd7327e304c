/*
 * Reads and writes project activities and their linked rows through one Entity Framework
 * ObjectContext that each repository instance holds. Every query, tracked object and pending
 * change is therefore shared by all methods until Save calls SaveChanges. Most list queries keep
 * only rows with no DeactivationDate. The tree views pass their results through SortActivities,
 * which flattens parent/child links into depth-first order and stamps dotted numbers such as
 * "1.2". The field filters parse a five-part semicolon string into separate queries and intersect
 * the ones supplied. The reorder methods shift sibling OrdinalNumbers around a moved or
 * deactivated activity. Add methods only stage objects, so callers must call Save afterwards.
 */
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using Repository.Helpers;

namespace Repository
{
    /// <summary>
    /// Responsible for accessing the DB for all activities related methods
    /// </summary>
    public class ActivityRepository
    {
        /// <summary>
        /// One context per repository instance, and every method reads through it. An activity
        /// loaded by two queries comes back as the same tracked object, and edits made by one
        /// method stay pending until any method calls Save. The in-memory Intersect calls in the
        /// filter methods depend on that shared identity to match rows from different queries.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        /// <summary>
        /// Get all activities
        /// </summary>
        /// <returns></returns>
        public List<Activity> GetAllActive()
        {
            // Active here means three things: the activity is not deactivated, its project is not
            // deactivated, and its project is not archived. Activities of archived projects are
            // left out even when their own DeactivationDate is null.
            return entities.Activities.Where(u => u.DeactivationDate == null && !u.Project.IsArchived &&  u.Project.DeactivationDate == null).ToList();
        }

        /// <summary>
        /// Get all activities by currency
        /// </summary>
        /// <returns></returns>
        public List<Activity> GetAllActiveByCurrency(long currencyId)
        {
            // Unlike GetAllActive, the project's archive and deactivation state is not checked.
            // Activities of archived or deactivated projects are returned whenever their
            // CurrencyId matches and they are themselves active.
            return entities.Activities.Where(a=>a.DeactivationDate == null&& a.CurrencyId == currencyId).ToList();
        }

        /// <summary>
        /// Get all activities for a project
        /// </summary>
        /// <returns></returns>
        public List<Activity> GetAllByProjectId(long projectId)
        {
            // There is no DeactivationDate filter, so deactivated activities of the project are
            // returned too, in database order and without Nomenclature being set.
            return entities.Activities.Where(a => a.ProjectId == projectId).ToList();
        }
        /// <summary>
        /// Get first level activities without parents
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public List<Activity> GetAllActiveFirstLevelActivitiesByProjectId(long projectId)
        {
            // Returns the roots of the project's tree in OrdinalNumber order.
            // GetNumberOfActivitiesOfTheSameLevel and the reorder methods use this as the sibling
            // list for top-level activities.
            return entities.Activities.Where(u => u.DeactivationDate == null && u.ProjectId == projectId && u.ParentId == null).OrderBy(o => o.OrdinalNumber).ToList();
        }
        /// <summary>
        /// Get all activities for a user, and for any activities the user should track progress
        /// </summary>
        /// <returns></returns>
        public List<Activity> GetAllActiveByUserAndProjectId(long userId, long projectId, bool milestones=false)
        {
            // SelectMany with DefaultIfEmpty acts as a left join to the assignment rows. An
            // activity with no ActivityUsers still yields one pair with a null au, so it can match
            // through CreatedBy alone. An activity with several assignments yields one pair per
            // assignment.
            IQueryable<Activity> list;
            // With milestones true, only IsMilestone activities are kept. Otherwise every active
            // activity of the project that the user is assigned to or created is kept.
            if (milestones)
                list = entities.Activities.SelectMany(a => a.ActivityUsers.DefaultIfEmpty(), (a, au) => new { a, au }).
                Where(h =>(h.au.UserId == userId || h.a.CreatedBy == userId) && h.a.ProjectId == projectId && h.a.IsMilestone == true && h.a.DeactivationDate == null).Select(h => h.a);
            else list = entities.Activities.SelectMany(a => a.ActivityUsers.DefaultIfEmpty(), (a, au) => new { a, au }).
                Where(h => (h.au.UserId == userId || h.a.CreatedBy == userId) && h.a.ProjectId == projectId  && h.a.DeactivationDate == null).Select(h => h.a);

            // Distinct collapses the repeats from multiple assignment rows before materializing.
            // SortActivities then keeps only activities reachable from a root in this result. A
            // matching child whose parent is neither assigned to nor created by the user is
            // dropped.
            return SortActivities(list.Distinct().ToList());
        }

        /// <summary>
        /// Name search within one project's active activities. Contains becomes a substring match
        /// in the generated SQL, so the search is not an equality test.
        /// </summary>
        public List<Activity> GetAllActiveByProjectIdFilter(long projectId,string searchFilter, bool milestones = false)
        {
            return entities.Activities.Where(a => a.ProjectId == projectId && a.DeactivationDate == null && a.Name.Contains(searchFilter)).ToList();
        }
        /// <summary>
        /// Parses filter as five semicolon-separated fields: assigned user id, closed state,
        /// priority id, lower StartDate bound and upper StartDate bound. Each non-empty field
        /// builds its own query over the project's active activities, and the result is the
        /// intersection of those built. When every field is empty, all active activities of the
        /// project are returned. Example: "5;2;3;;" keeps activities assigned to user 5 that are
        /// closed and have PriorityId 3.
        /// </summary>
        public List<Activity> GetAllActiveByProjectIdFieldFilter(long projectId,  string filter, bool milestones = false)
        {
            // The user and closed-state results are typed IEnumerable, while the other three are
            // IQueryable. That static type decides which Intersect overload is used below. Chains
            // that start from resultPriority or resultDateFrom stay one database query. Chains
            // that start from resultUser or resultFinExec are intersected in memory after loading
            // each set.
            IEnumerable<Activity> resultUser=null;
            IEnumerable<Activity> resultFinExec=null;
            IQueryable<Activity> resultPriority=null;
            IQueryable<Activity> resultDateFrom=null;
            IQueryable<Activity> resultDateTo=null;
            // The split must produce at least five parts. With fewer, the array[4] test throws
            // IndexOutOfRangeException before any query runs. Parts after the fifth are ignored.
            var array = filter.Split(';');
            
            /** 0 users 1 zavrsena 2 priority 3datumIzvrsenjaOd 4datumIzvrsenjaDo*/
            if (array[0] != "")
            {
                // Convert.ToInt64 throws FormatException on a non-numeric user field. The priority
                // field and the two date fields below fail the same way on text that does not
                // parse.
                var userLong = Convert.ToInt64(array[0]);
                // Left join to assignments, keeping pairs whose assignment names this user. Pairs
                // with no assignment have a null au and never match here.
                resultUser = entities.Activities.SelectMany(a => a.ActivityUsers.DefaultIfEmpty(), (a, au) => new { a, au }).
                Where(h => h.a.ProjectId == projectId && h.a.DeactivationDate == null  && h.au.UserId == userLong).Select(h => h.a);
            }
            if (array[1] != "")
            {
                bool zavrsena = false;
                // Only the value "2" selects closed activities. Any other non-empty value, such as
                // "1", selects open ones, meaning IsClosed is false.
                if (array[1] == "2")
                {
                        zavrsena = true;
                }
                else
                {
                    zavrsena = false;
                }
                   
                // The query is still deferred even though it is typed IEnumerable. It runs only
                // when an Intersect or the final ToList enumerates it.
                resultFinExec = entities.Activities.Where(a => a.ProjectId == projectId  && a.DeactivationDate == null && a.IsClosed == zavrsena);
            }
            if (array[2] != "")
            {
                // Priority is matched by id equality, so "3" keeps only activities whose
                // PriorityId is exactly 3.
                var priority = Convert.ToInt64(array[2]);
                resultPriority = entities.Activities.Where(a => a.ProjectId == projectId   && a.DeactivationDate == null && a.PriorityId == priority);
            }
            if (array[3] != "")
            {
                // Convert.ToDateTime parses with the current culture, so the accepted date text
                // depends on the server's culture settings. This bound is inclusive and compares
                // StartDate, not a solve date.
                var dateFrom = Convert.ToDateTime(array[3]);
                resultDateFrom = entities.Activities.Where(a => a.ProjectId == projectId   && a.DeactivationDate == null && a.StartDate >= dateFrom);
            }
           
            if (array[4] != "")
            {
                var dateTo = Convert.ToDateTime(array[4]);
                // The upper bound is inclusive, but a date given without a time means midnight.
                // Activities starting later on that same day therefore fall outside the range.
                resultDateTo = entities.Activities.Where(a => a.ProjectId == projectId && a.DeactivationDate == null && a.StartDate <= dateTo);
            }
         
            // Every one of the 32 on/off combinations of the five fields reaches a branch below,
            // so resultUser is always set when the method returns. Each branch intersects exactly
            // the results that were built for the supplied fields.
            if (resultUser == null && resultFinExec == null && resultPriority == null && resultDateFrom == null && resultDateTo == null)
            {
                // No field was supplied, so the result is the project's active activities.
                // resultUser is reused as the single output variable for every branch.
                resultUser = entities.Activities.Where(a => a.ProjectId == projectId && a.DeactivationDate == null);
            }
            else if(resultUser != null && resultFinExec == null && resultPriority == null && resultDateFrom == null && resultDateTo == null)
            {
                resultUser = resultUser;
            }
            else if (resultUser == null && resultFinExec != null && resultPriority == null && resultDateFrom == null && resultDateTo == null)
            {
                // A single supplied criterion is returned as it is, still deferred until ToList at
                // the end.
                resultUser = resultFinExec;
            }
            else if (resultUser == null && resultFinExec == null && resultPriority != null && resultDateFrom == null && resultDateTo == null)
            {
                resultUser = resultPriority;
            }
            else if (resultUser == null && resultFinExec == null && resultPriority == null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultDateFrom;
            }
            else if (resultUser == null && resultFinExec == null && resultPriority == null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultDateTo;
            }
            else if (resultUser != null && resultFinExec != null && resultPriority == null && resultDateFrom == null && resultDateTo == null)
            {
                // Enumerable.Intersect compares materialized entity objects. Rows present in both
                // sets match because the shared context hands back one tracked object per row.
                // Intersect also yields each activity once, removing repeats that the user join
                // could produce.
                resultUser = resultUser.Intersect(resultFinExec.ToList());
            }
            else if (resultUser != null && resultFinExec == null && resultPriority != null && resultDateFrom == null && resultDateTo == null)
            {
                // resultUser is typed IEnumerable, so both sides are loaded and intersected in
                // memory, even though resultPriority is a query.
                resultUser = resultUser.Intersect(resultPriority);
            }
            else if (resultUser != null && resultFinExec == null && resultPriority == null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultUser.Intersect(resultDateFrom);
            }
            else if (resultUser != null && resultFinExec == null && resultPriority == null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority != null && resultDateFrom == null && resultDateTo == null)
            {
                // resultFinExec is typed IEnumerable, so this intersection also runs in memory and
                // loads both sets first.
                resultUser = resultFinExec.Intersect(resultPriority);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority == null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultFinExec.Intersect(resultDateFrom);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority == null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultFinExec.Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec == null && resultPriority != null && resultDateFrom != null && resultDateTo == null)
            {
                // Both operands are IQueryable, so Queryable.Intersect composes a single SQL query
                // and neither set is loaded on its own.
                resultUser = resultPriority.Intersect(resultDateFrom);
            }
            else if (resultUser == null && resultFinExec == null && resultPriority != null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultPriority.Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec == null && resultPriority == null && resultDateFrom != null && resultDateTo != null)
            {
                // Both date bounds are inclusive. If the lower bound is after the upper one, the
                // intersection is empty and an empty list is returned.
                resultUser = resultDateFrom.Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority != null && resultDateFrom == null && resultDateTo == null)
            {
                // Chained Intersect calls apply the criteria in turn. Example: user 5, closed,
                // priority 3 keeps only activities present in all three sets.
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultPriority);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority == null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultDateFrom);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority == null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec == null && resultPriority != null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultUser.Intersect(resultPriority).Intersect(resultDateFrom);
            }
            else if (resultUser != null && resultFinExec == null && resultPriority != null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultPriority).Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec == null && resultPriority == null && resultDateFrom != null && resultDateTo != null)
            {
                // A user combined with a date range. The first Intersect runs in memory, so the
                // second one does too, whatever the type of its argument.
                resultUser = resultUser.Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority != null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultFinExec.Intersect(resultPriority).Intersect(resultDateFrom);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority != null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultFinExec.Intersect(resultPriority).Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority == null && resultDateFrom != null && resultDateTo != null)
            {
                resultUser = resultFinExec.Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec == null && resultPriority != null && resultDateFrom != null && resultDateTo != null)
            {
                // Every operand here is IQueryable, so the whole three-way intersection is sent to
                // the database as one query.
                resultUser = resultPriority.Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority != null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultPriority).Intersect(resultDateFrom);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority != null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultPriority).Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority != null && resultDateFrom != null && resultDateTo != null)
            {
                // The chain starts from resultFinExec, which is typed IEnumerable, so every step
                // runs in memory.
                resultUser = resultFinExec.Intersect(resultPriority).Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec == null && resultPriority != null && resultDateFrom != null && resultDateTo != null)
            {
               resultUser = resultUser.Intersect(resultPriority).Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority == null && resultDateFrom != null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            
            else if (resultUser != null && resultFinExec != null && resultPriority != null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultPriority).Intersect(resultDateTo);
            }
           
            else if (resultUser != null && resultFinExec != null && resultPriority != null && resultDateFrom != null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultPriority).Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            // ToList executes whatever is still deferred. None of the queries sorts, so the order
            // is whatever the database or the in-memory intersection yields, and Nomenclature is
            // not set.
            return resultUser.ToList();
        }

        /// <summary>
        /// Applies the name search and the five-field filter to one project. filter must still
        /// contain five parts even when only the name search is wanted, for example ";;;;", because
        /// it is parsed by GetAllActiveByProjectIdFieldFilter.
        /// </summary>
        public List<Activity> GetAllActiveByProjectIdSearchAndFieldFilter(long projectId, string searchFilter,string filter, bool milestones = false)
        {
            List<Activity> resultFilter1 = null;
            List<Activity> resultFilter2 = null;
            // Both helpers end in ToList, so each returns a list, possibly empty, rather than
            // null.
            resultFilter2 = GetAllActiveByProjectIdFilter(projectId, searchFilter);
            // Failures in parsing the field string, such as too few parts or a bad number, surface
            // here as exceptions to the caller.
            resultFilter1 = GetAllActiveByProjectIdFieldFilter(projectId, filter);
            List<Activity> result = null;
            if (resultFilter2 == null && resultFilter1 == null)
            {
                result = entities.Activities.Where(a => a.ProjectId == projectId && a.DeactivationDate == null && a.Name.Contains(filter)).ToList();
            }
            else if (resultFilter2 != null && resultFilter1 == null)
            {
                result = resultFilter2;
            }
            else if (resultFilter2 == null && resultFilter1 != null)
            {
                result = resultFilter1;
            }
            else if (resultFilter2 != null && resultFilter1 != null)
            {
                // Both lists come from the same context, so Intersect keeps the activities present
                // in both. These are the active activities whose name contains searchFilter and
                // that pass every supplied field criterion. An empty list from either side gives
                // an empty result.
                result = resultFilter2.Intersect(resultFilter1).ToList();
            }

            return result.ToList();
           
               
        }
        /// <summary>
        /// Get all activities for a project
        /// </summary>
        /// <returns></returns>
        public List<Activity> GetAllActiveByProjectId(long projectId, bool milestones= false)
        {
            // This is the user-scoped query without any user condition. The join to ActivityUsers
            // only multiplies rows, and Distinct removes the repeats before sorting.
            IQueryable<Activity> list;
            if (milestones)
                list = entities.Activities.SelectMany(a => a.ActivityUsers.DefaultIfEmpty(), (a, au) => new { a, au }).Where(h => h.a.ProjectId == projectId && h.a.IsMilestone == true && h.a.DeactivationDate == null).Select(h => h.a);
            else list = entities.Activities.SelectMany(a => a.ActivityUsers.DefaultIfEmpty(), (a, au) => new { a, au }).Where(h => h.a.ProjectId == projectId && h.a.DeactivationDate == null).Select(h => h.a);
            // With milestones true, a milestone whose parent is not a milestone has no root in the
            // list. SortActivities therefore leaves it out of the result.
            return SortActivities(list.Distinct().ToList());
        }

        /// <summary>
        /// excludeParentUserId is compared with the activity Id, so the activity with that Id is
        /// left out. Its descendants are dropped by SortActivities too, since they can no longer be
        /// reached from a root.
        /// </summary>
        public List<Activity> GetAllActiveByProjectId(long projectId, long excludeParentUserId, bool milestones = false)
        {
            IQueryable<Activity> list;
            if (milestones)
                list = entities.Activities.SelectMany(a => a.ActivityUsers.DefaultIfEmpty(), (a, au) => new { a, au }).Where(h => h.a.ProjectId == projectId && h.a.IsMilestone == true && h.a.DeactivationDate == null && h.a.Id != excludeParentUserId).Select(h => h.a);
            else list = entities.Activities.SelectMany(a => a.ActivityUsers.DefaultIfEmpty(), (a, au) => new { a, au })
                    .Where(h => h.a.ProjectId == projectId && h.a.DeactivationDate == null && h.a.Id != excludeParentUserId)
                    .Select(h => h.a);
            return SortActivities(list.Distinct().ToList());
        }

        /// <summary>
        /// Finished means closed with a SolveDate recorded, and milestones are excluded. Children
        /// are reached only through a parent in the result, so finished children of open parents
        /// are dropped by SortActivities.
        /// </summary>
        public List<Activity> GetAllFinishedByProjectId(long projectId)
        {
            IQueryable<Activity> list;
            list = entities.Activities.SelectMany(a => a.ActivityUsers.DefaultIfEmpty(), (a, au) => new { a, au })
                    .Where(h => h.a.ProjectId == projectId && h.a.DeactivationDate == null && h.a.IsClosed == true && h.a.SolveDate.HasValue && !h.a.IsMilestone)
                    .Select(h => h.a);
            return SortActivities(list.Distinct().ToList());
        }

        /// <summary>
        /// Returns the same result as GetAllActiveByProjectId with milestones false: every active
        /// activity of the project in tree order with Nomenclature set.
        /// </summary>
        public List<Activity> GetAllActiveByProjectIdAll(long projectId)
        {
            IQueryable<Activity> list;
            list = entities.Activities.SelectMany(a => a.ActivityUsers.DefaultIfEmpty(), (a, au) => new { a, au })
                    .Where(h => h.a.ProjectId == projectId && h.a.DeactivationDate == null)
                    .Select(h => h.a);
            return SortActivities(list.Distinct().ToList());
        }

        /// <summary>
        /// Get progress of all activities for a project
        /// </summary>
        /// <returns></returns>
        public List<Activity> GetProgressByProjectId(long projectId)
        {
            // Only Progress is fetched. The anonymous projection is materialized first and then
            // copied into new Activity objects, so every other property keeps its default. These
            // objects are not attached to the context, so a Save after changing them writes
            // nothing back.
            return entities.Activities.Where(a => a.ProjectId == projectId && a.DeactivationDate == null)
                .Select(a => new { a.Progress }).ToList().Select(x => new Activity() { Progress = x.Progress }).ToList();
        }

        /// <summary>
        /// Get progress of all activities for a project
        /// </summary>
        /// <returns></returns>
        public List<Activity> GetProgressByProjectIdAll(long projectId)
        {
            // Same projection as GetProgressByProjectId, but deactivated activities of the project
            // are included.
            return entities.Activities.Where(a => a.ProjectId == projectId)
                .Select(a => new { a.Progress }).ToList().Select(x => new Activity() { Progress = x.Progress }).ToList();
        }
        /// <summary>
        /// Get all activity count for one user
        /// </summary>
        /// <returns></returns>
        public List<Object> GetNumberOfAllActiveByUserId(long userId, bool justMilestones = true)
        {
            // This query is built for the milestone case and replaced when justMilestones is
            // false. Both are deferred, so only the query finally chosen is executed. Note that
            // the default, true, counts milestones only.
            var list = entities.ActivityUsers.Include(t => t.Activity).Where(o => o.UserId == userId && !o.Activity.Project.IsArchived && o.Activity.Project.DeactivationDate == null && o.Activity.DeactivationDate == null && o.Activity.IsMilestone);
            if(!justMilestones)
                list = entities.ActivityUsers.Include(t => t.Activity).Where(o => o.UserId == userId && !o.Activity.Project.IsArchived && o.Activity.Project.DeactivationDate == null && o.Activity.DeactivationDate == null);
            // Returns one anonymous object per matching assignment row, carrying only StartDate
            // and cast to object. Callers have to read it through reflection or dynamic. The
            // number of entries equals the number of matching assignment rows.
            return list.Select(tu => new { tu.Activity.StartDate }).ToList().Cast<Object>().ToList();
            
        }

        /// <summary>
        /// The query is shaped by projectId, deactivation and, optionally, IsMilestone. The result
        /// passes through SortActivities, so it is in tree order with Nomenclature set.
        /// </summary>
        public List<Activity> GetAllActiveByUserAndProjectIdForDashboard(long userId, long projectId, bool justMilestones = false)
        {
            IQueryable<Activity> list;
            if (justMilestones)
                list = entities.Activities.SelectMany(a => a.ActivityUsers.DefaultIfEmpty(), (a, au) => new { a, au }).
                Where(h => h.a.ProjectId == projectId && h.a.IsMilestone == true && h.a.DeactivationDate == null).Select(h => h.a);
            else list = entities.Activities.SelectMany(a => a.ActivityUsers.DefaultIfEmpty(), (a, au) => new { a, au }).
                Where(h => h.a.ProjectId == projectId && h.a.DeactivationDate == null).Select(h => h.a);

            // Distinct drops the repeats an activity gets from having several assigned users, so
            // each activity reaches SortActivities once.
            return SortActivities(list.Distinct().ToList());
        }

        /// <summary>
        /// Returns assignment rows, not activities, each with its Activity eager-loaded. An
        /// activity with three assigned users appears three times, and one with no users does not
        /// appear.
        /// </summary>
        public List<ActivityUser> GetAllActiveByProjectIdForDashboard(long projectId, bool justMilestones = false)
        {
            if(!justMilestones)
                return entities.ActivityUsers.Include(t => t.Activity).Where(o => o.Activity.ProjectId == projectId && o.Activity.DeactivationDate == null).ToList();

            return entities.ActivityUsers.Include(t => t.Activity).Where(o => o.Activity.ProjectId == projectId && o.Activity.IsMilestone && o.Activity.DeactivationDate == null).ToList();
        }

        /// <summary>
        /// Returns the user's assignment rows in live projects, each with its Activity loaded.
        /// Activities the user only created are not included.
        /// </summary>
        public List<ActivityUser> GetAllActivitysByUserId(long userId, bool justMilestones = false)
        {
            if(justMilestones)
                return entities.ActivityUsers.Include(t => t.Activity).Where(o => o.UserId == userId && !o.Activity.Project.IsArchived && o.Activity.Project.DeactivationDate == null && o.Activity.DeactivationDate == null && o.Activity.IsMilestone).ToList();
            return entities.ActivityUsers.Include(t => t.Activity).Where(o => o.UserId == userId && !o.Activity.Project.IsArchived && o.Activity.Project.DeactivationDate == null && o.Activity.DeactivationDate == null).ToList();
        }
        /// <summary>
        /// Gets the total number of activities of the same level as the requested parentel activity or a project if not available
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isRoot"></param>
        /// <returns></returns>
        public long GetNumberOfActivitiesOfTheSameLevel(long id, bool isRoot)
        {
            long number = 0;

            // With isRoot true, id is a project id and the count covers its active top-level
            // activities. Otherwise id is a parent activity and the count covers its active direct
            // children only, without deeper descendants.
            if (isRoot)
            {
                var activitiesOfTheSameLevel = GetAllActiveFirstLevelActivitiesByProjectId(id);
                number = activitiesOfTheSameLevel != null ? activitiesOfTheSameLevel.Count : 0;
            }
            else
            {
                var activitiesOfTheSameLevel = GetChildActivities(id);
                number = activitiesOfTheSameLevel != null ? activitiesOfTheSameLevel.Count : 0;
            }

            return number;
        }

        /// <summary>
        /// Gets all active activities for a user which are a part of an active project.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<Activity> GetAllActiveByUserId(long userId)
        {
            // This is an inner Join, unlike the left joins above. An activity the user created but
            // with no assignment row at all yields no pair and is not returned. A created activity
            // with at least one assignment of anyone is returned through CreatedBy.
            IQueryable<Activity> list;
            list = entities.Activities.Join(entities.ActivityUsers, a => a.Id, au => au.ActivityId, (a, au) => new { a, au })
                    .Where(h =>(h.au.UserId == userId || h.a.CreatedBy == userId) && h.a.DeactivationDate == null && !h.a.Project.IsArchived && (h.a.Project.DeactivationDate == null) 
                    ).Select(h => h.a);
            // No SortActivities here, so Nomenclature is not set and the order is whatever the
            // database returns.
            return list.Distinct().ToList();
        }
        public List<Activity> GetAllOpenByUserId(long userId)
        {
            IQueryable<Activity> list;
            // Open means IsClosed is false. The project's archive and deactivation state is not
            // checked, unlike GetAllActiveByUserId.
            list = entities.Activities.Join(entities.ActivityUsers, a => a.Id, au => au.ActivityId, (a, au) => new { a, au })
                    .Where(h => (h.au.UserId == userId || h.a.CreatedBy == userId) && h.a.DeactivationDate == null && !h.a.IsClosed 
                    ).Select(h => h.a);
            return list.Distinct().ToList();
        }

        public List<Activity> GetAllActiveNonArchivedByUserId(long userId)
        {
            IQueryable<Activity> list;
            // Only assignments count here: CreatedBy is not considered, and the project must be
            // neither archived nor deactivated.
            list = entities.Activities.Join(entities.ActivityUsers, a => a.Id, au => au.ActivityId, (a, au) => new { a, au })
                    .Where(h => h.au.UserId == userId && h.a.DeactivationDate == null && !h.a.Project.IsArchived && (h.a.Project.DeactivationDate == null)
                    ).Select(h => h.a);
            return list.Distinct().ToList();
        }

        /// <summary>
        /// Get activity by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Activity GetById(long id)
        {
            // Eager-loads ActivityUsers. The result is null when no row has this Id, and
            // deactivated activities are returned as well.
            Activity entity = entities.Activities.Include(a => a.ActivityUsers).FirstOrDefault(o => o.Id == id);
            return entity;
        }
        public Activity GetByIdFilter(long id, string searchFilter)
        {
            // Returns null when the name does not contain searchFilter, even if the activity
            // exists. Deactivated activities are not excluded here.
            Activity entity = entities.Activities.Include(a => a.ActivityUsers).FirstOrDefault(o => o.Id == id && o.Name.Contains(searchFilter));
            return entity;
        }

        /// <summary>
        /// Same five-field filter format as GetAllActiveByProjectIdFieldFilter, applied to one
        /// activity. The result is null when any supplied criterion rejects it.
        /// </summary>
        public Activity GetByIdFieldFilter(long id, string filter)
        {
            // Everything is typed IEnumerable here, unlike the project variant, so every
            // combination below intersects in memory. Each query can match only the activity with
            // this Id.
            IEnumerable<Activity> resultUser = null;
            IEnumerable<Activity> resultFinExec = null;
            IEnumerable<Activity> resultPriority = null;
            IEnumerable<Activity> resultDateFrom = null;
            IEnumerable<Activity> resultDateTo = null;
            // Same parsing rules and exceptions as the project variant: five fields are required,
            // and "2" in the second field selects closed.
            var array = filter.Split(';');

            /** 0 users 1 zavrsena 2 priority 3datumIzvrsenjaOd 4datumIzvrsenjaDo*/
            if (array[0] != "")
            {
                var userLong = Convert.ToInt64(array[0]);
                // Matches when any assignment row of this activity names the given user.
                resultUser = entities.Activities.SelectMany(a => a.ActivityUsers.DefaultIfEmpty(), (a, au) => new { a, au }).
                Where(h => h.a.Id == id && h.a.DeactivationDate == null && h.au.UserId == userLong).Select(h => h.a);
            }
            if (array[1] != "")
            {
                bool zavrsena = false;
                if (array[1] == "2")
                {
                    zavrsena = true;
                }
                else
                {
                    zavrsena = false;
                }

                resultFinExec = entities.Activities.Where(a => a.Id == id && a.DeactivationDate == null && a.IsClosed == zavrsena);
            }
            if (array[2] != "")
            {
                var priority = Convert.ToInt64(array[2]);
                // Priority must equal the given id exactly for the activity to pass.
                resultPriority = entities.Activities.Where(a => a.Id == id && a.DeactivationDate == null && a.PriorityId == priority);
            }
            if (array[3] != "")
            {
                var dateFrom = Convert.ToDateTime(array[3]);
                // Both StartDate bounds are inclusive and parsed with the current culture.
                resultDateFrom = entities.Activities.Where(a => a.Id == id && a.DeactivationDate == null && a.StartDate >= dateFrom);
            }

            if (array[4] != "")
            {
                var dateTo = Convert.ToDateTime(array[4]);
                resultDateTo = entities.Activities.Where(a => a.Id == id && a.DeactivationDate == null && a.StartDate <= dateTo);
            }

            // No criteria were supplied, so the result is the activity itself if it is active.
            if (resultUser == null && resultFinExec == null && resultPriority == null && resultDateFrom == null && resultDateTo == null)
            {
                resultUser = entities.Activities.Where(a => a.Id == id && a.DeactivationDate == null);
            }
            else if (resultUser != null && resultFinExec == null && resultPriority == null && resultDateFrom == null && resultDateTo == null)
            {
                resultUser = resultUser;
            }
            else if (resultUser == null && resultFinExec != null && resultPriority == null && resultDateFrom == null && resultDateTo == null)
            {
                resultUser = resultFinExec;
            }
            else if (resultUser == null && resultFinExec == null && resultPriority != null && resultDateFrom == null && resultDateTo == null)
            {
                resultUser = resultPriority;
            }
            else if (resultUser == null && resultFinExec == null && resultPriority == null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultDateFrom;
            }
            else if (resultUser == null && resultFinExec == null && resultPriority == null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultDateTo;
            }
            else if (resultUser != null && resultFinExec != null && resultPriority == null && resultDateFrom == null && resultDateTo == null)
            {
                // The in-memory Intersect finds the same tracked object in both sets when the
                // activity passes both criteria.
                resultUser = resultUser.Intersect(resultFinExec.ToList());
            }
            else if (resultUser != null && resultFinExec == null && resultPriority != null && resultDateFrom == null && resultDateTo == null)
            {
                resultUser = resultUser.Intersect(resultPriority);
            }
            else if (resultUser != null && resultFinExec == null && resultPriority == null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultUser.Intersect(resultDateFrom);
            }
            else if (resultUser != null && resultFinExec == null && resultPriority == null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority != null && resultDateFrom == null && resultDateTo == null)
            {
                resultUser = resultFinExec.Intersect(resultPriority);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority == null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultFinExec.Intersect(resultDateFrom);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority == null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultFinExec.Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec == null && resultPriority != null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultPriority.Intersect(resultDateFrom);
            }
            else if (resultUser == null && resultFinExec == null && resultPriority != null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultPriority.Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec == null && resultPriority == null && resultDateFrom != null && resultDateTo != null)
            {
                resultUser = resultDateFrom.Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority != null && resultDateFrom == null && resultDateTo == null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultPriority);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority == null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultDateFrom);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority == null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec == null && resultPriority != null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultUser.Intersect(resultPriority).Intersect(resultDateFrom);
            }
            else if (resultUser != null && resultFinExec == null && resultPriority != null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultPriority).Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec == null && resultPriority == null && resultDateFrom != null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority != null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultFinExec.Intersect(resultPriority).Intersect(resultDateFrom);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority != null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultFinExec.Intersect(resultPriority).Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority == null && resultDateFrom != null && resultDateTo != null)
            {
                resultUser = resultFinExec.Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec == null && resultPriority != null && resultDateFrom != null && resultDateTo != null)
            {
                resultUser = resultPriority.Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority != null && resultDateFrom != null && resultDateTo == null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultPriority).Intersect(resultDateFrom);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority != null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultPriority).Intersect(resultDateTo);
            }
            else if (resultUser == null && resultFinExec != null && resultPriority != null && resultDateFrom != null && resultDateTo != null)
            {
                resultUser = resultFinExec.Intersect(resultPriority).Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec == null && resultPriority != null && resultDateFrom != null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultPriority).Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority == null && resultDateFrom != null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority != null && resultDateFrom == null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultPriority).Intersect(resultDateTo);
            }
            else if (resultUser != null && resultFinExec != null && resultPriority != null && resultDateFrom != null && resultDateTo != null)
            {
                resultUser = resultUser.Intersect(resultFinExec).Intersect(resultPriority).Intersect(resultDateFrom).Intersect(resultDateTo);
            }
            // FirstOrDefault gives the activity when every supplied criterion holds, and null
            // otherwise. A deactivated activity always yields null, because each query requires
            // DeactivationDate to be null.
            return resultUser.FirstOrDefault();
        }

        public Activity GetByIdSearchAndFieldFilter(long id, string searchFilter, string filter)
        {
            Activity resultFilter1 = null;
            Activity resultFilter2 = null;
            Activity result = null;
            // The name check and the field filter run independently on the same id. Each returns
            // the activity or null.
            resultFilter2 = GetByIdFilter(id, searchFilter);
            resultFilter1 = GetByIdFieldFilter(id, filter);
            if (resultFilter2 == null && resultFilter1 == null)
            {
                var activity = entities.Activities.Where(a => a.Id == id && a.DeactivationDate == null);
                result = resultFilter2;
            }
            else if (resultFilter2 != null && resultFilter1 == null)
            {
                result = resultFilter1;
            }
            else if (resultFilter2 == null && resultFilter1 != null)
            {
                result = resultFilter2;
            }
            else if (resultFilter2 != null && resultFilter1 != null && resultFilter2.Equals(resultFilter1))
            {
                result = resultFilter2;
            }
            return result;
        }
        /// <summary>
        /// Get Activity and users who are working on it
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Activity GetByIdandUser(long id, long userid)
        {
            // The match uses the activity's own User navigation, not the ActivityUsers rows it
            // eager-loads. An assigned user who is not that User gets null.
            Activity entity = entities.Activities.Include(a => a.ActivityUsers).FirstOrDefault(o => o.Id == id && o.User.Id == userid);
            return entity;
        }

        /// <summary>
        /// Get all child activities for the given activity
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public List<Activity> GetChildActivities(long parentId)
        {
            // Returns active direct children only, in OrdinalNumber order. The reorder methods
            // treat this list as the siblings of a child activity.
            return entities.Activities.Where(u => u.DeactivationDate == null && u.ParentId == parentId).OrderBy(o => o.OrdinalNumber).ToList();
        }

        /// <summary>
        /// Get specific activity update
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<ActivityUpdate> GetUpdatesById(long id)
        {
            // Returns the activity's active updates, newest first by Id.
            return entities.ActivityUpdates.Where(o => o.ActivityId == id && o.DeactivationDate == null).OrderByDescending(o => o.Id).ToList();
        }
        public ActivityUpdate GetActivityUpdatesById(long id)
        {
            // Finds at most one update. An already deactivated update is not found, so
            // DeactivateUpdate leaves its date unchanged.
            return entities.ActivityUpdates.Where(o => o.Id == id && o.DeactivationDate == null).OrderByDescending(o => o.Id).FirstOrDefault();
        }
        /// <summary>
        /// Get specific activity doucments linked to and Activity
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<ActivityDocumentNote> GetActivityDocNoteById(long id)
        {
            // Returns the activity's active document notes, newest first by Id.
            return entities.ActivityDocumentNotes.Where(o => o.ActivityId == id && o.DeactivationDate == null).OrderByDescending(o => o.Id).ToList();
        }

        public ActivityDocumentNote GetActivityDocNoteId(long id)
        {
            // There is no DeactivationDate filter, so a deactivated note is still returned and
            // DeactivateDocNode overwrites its date.
            return entities.ActivityDocumentNotes.Where(o => o.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Add a new activity
        /// </summary>
        /// <param name="activity"></param>
        public void Add(Activity activity)
        {
            // Stages the insert only. Nothing reaches the database until Save is called.
            entities.Activities.AddObject(activity);
        }


        public void DeactivateDocNode(long id)
        {
            var entity = GetActivityDocNoteId(id);
            if (entity != null)
            {
                // DateTime.Now is local server time. Save runs even when no note was found, which
                // also writes any other changes pending in the shared context.
                entity.DeactivationDate = DateTime.Now;
            }
            Save();
        }
        /// <summary>
        /// Delete an existing Activity
        /// </summary>
        /// <param name="id"></param>
        public void Deactivate(long id)
        {
            var entity = GetById(id);
            if (entity != null)
            {
                // Only this activity is stamped. Its children keep their DeactivationDate, and
                // sibling OrdinalNumbers are not shifted. ReorderActivities with isDeactivated
                // true stamps the activity and also closes the gap.
                entity.DeactivationDate = DateTime.Now;
            }

            // Save runs whether or not the activity existed, writing any other pending changes as
            // well.
            Save();
        }

        /// <summary>
        /// Delete an existing ActivityUpdate
        /// </summary>
        /// <param name="id"></param> 
        public void DeactivateUpdate(long id)
        {
            var entity = GetActivityUpdatesById(id);
            if (entity != null)
            {
                entity.DeactivationDate = DateTime.Now;
            }

            // When no update was found, nothing is stamped, but pending changes are still saved.
            Save();
        }


        /// <summary>
        /// Get list of activities by name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public List<Activity> GetByNameAndProjectId(string name, long projectId)
        {
            // This is a substring match on the name, not equality. An activity named "Design
            // review" matches the name "review".
            return entities.Activities.Where(a => a.DeactivationDate == null && a.Name.Contains(name) && a.ProjectId == projectId).ToList();
        }

        public List<Activity> GetByNameAndProjectId(string name, long projectId, long activityToAvoidId)
        {
            // Same substring match, with the activity whose Id is activityToAvoidId excluded.
            return entities.Activities.Where(a => a.DeactivationDate == null && a.Name.Contains(name) && a.ProjectId == projectId && a.Id != activityToAvoidId).ToList();
        }

        /// <summary>
        /// Tree activities 
        /// </summary>
        /// <param name="activities"></param>
        /// <returns></returns>
        List<Activity> sortedActivities = new List<Activity>();

        /// <summary>
        /// Flattens a list into depth-first tree order, writing Nomenclature on each object. Roots
        /// are the activities with no ParentId, numbered 1, 2 and so on in OrdinalNumber order. A
        /// root with no OrdinalNumber gets "-" but still uses up its number. Example: roots A
        /// (ordinal 1) and B (ordinal 2), with C and D as children of A, give A "1", C "1.1", D
        /// "1.2", B "2". Activities whose parent is not in the list never appear.
        /// </summary>
        private List<Activity> SortActivities(List<Activity> activities)
        {
            int i = 0;
            // sortedActivities is an instance field that LoadChildActivities appends to, so it is
            // replaced on each call. A list returned by an earlier call is left as it was.
            sortedActivities = new List<Activity>();
            if (activities != null)
            {
                // OrderBy on the nullable OrdinalNumber puts roots without a number first.
                var list = activities.Where(a => !a.ParentId.HasValue).OrderBy(a => a.OrdinalNumber);
                foreach (var item in list)
                {
                    i++;
                    item.Nomenclature = item.OrdinalNumber.HasValue ? i.ToString() : "-";
                    LoadChildActivities(activities, item);
                }
            }
            return sortedActivities;
        }
        /// <summary>
        /// Adds item and then each of its children from list, ordered by OrdinalNumber, recursing
        /// into grandchildren. It appends to sortedActivities, so it must run after SortActivities
        /// has reset that field.
        /// </summary>
        public void LoadChildActivities(List<Activity> list, Activity item)
        {
            int i = 0;
            // Roots arrive here not yet added. Children were already added by their parent's loop
            // before the recursive call, and this check keeps them from being added twice.
            if (!sortedActivities.Contains(item))
            {
                sortedActivities.Add(item);
            }
            // Children are matched by ParentId within list only, so numbering depends on which
            // activities the caller's query returned.
            foreach (var subitem in list.ToList().Where(b => b.ParentId == item.Id).OrderBy(a => a.OrdinalNumber))
            {
                i++;
                // Child numbers count position, not OrdinalNumber. Children with ordinals 2 and 5
                // under item "3" become "3.1" and "3.2".
                subitem.Nomenclature = item.Nomenclature + "." + i.ToString();
                sortedActivities.Add(subitem);
                if (subitem.ParentId.HasValue)
                {
                    LoadChildActivities(list, subitem);
                }
            }
        }
        /// <summary>
        /// Logic for Get parent activity their child and their order number 
        /// </summary>
        /// <param name="parentActivityId"></param>
        /// <returns></returns>
        public int GetNextOrdinalNumber(long parentActivityId)
        {
            // A parentActivityId of 0 or less returns 1 without querying.
            if (parentActivityId > 0)
            {
                var childActivities = entities.Activities.Where(a => a.DeactivationDate == null && a.ParentId == parentActivityId).ToList();
                if (childActivities.Count > 0)
                {
                    // A child with no OrdinalNumber counts as 0. Example: children with ordinals
                    // 1, 3 and none give 3 + 1 = 4. A parent with no active children gives 1.
                    var maxOrderNumberAvtivity = childActivities.OrderByDescending(a => a.OrdinalNumber.GetValueOrDefault(0)).FirstOrDefault();
                    if (maxOrderNumberAvtivity != null)
                    {
                        return maxOrderNumberAvtivity.OrdinalNumber.GetValueOrDefault(0) + 1;
                    }
                }
            }
            return 1;
        }
        /// <summary>
        /// Reorder the list of activities based on the requested order number and the current order index of the item
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="requestedOrdinalNumber"></param>
        public bool ReorderActivitiesDistributed(long activityId, int requestedOrdinalNumber, bool isDeactivated)
        {
            // Moves one activity to requestedOrdinalNumber among its active siblings, or
            // deactivates it and closes the gap, then saves. It has no transaction of its own, so
            // a caller's TransactionScope, such as the one in DeleteActivity, covers its Save. Any
            // exception, including a missing activity, is logged and reported as false.
            try
            {
                var activity = GetById(activityId);
                // A null OrdinalNumber is treated as 0.
                string currentOrdinalNumber = activity.OrdinalNumber.HasValue ? activity.OrdinalNumber.Value.ToString() : "0";


                List<Activity> otherActivities = null;
                // Siblings are the active children of the same parent, or the project's active
                // top-level activities. The list includes the activity itself when it is active.
                if (activity.ParentId.HasValue)
                {
                    otherActivities = GetChildActivities(activity.ParentId.Value);
                }
                else
                {
                    otherActivities = GetAllActiveFirstLevelActivitiesByProjectId(activity.ProjectId).ToList();
                }

                if (otherActivities != null && otherActivities.Count > 0)
                {
                    if (!isDeactivated)
                    {
                        // Moving toward the front: siblings from the requested position up to just
                        // before the old one each get one added. Example: with ordinals 1 to 5,
                        // moving the activity at 4 to 2 turns 2 and 3 into 3 and 4, and the
                        // activity takes 2. Siblings with no OrdinalNumber compare false and stay
                        // unchanged.
                        if (requestedOrdinalNumber < int.Parse(currentOrdinalNumber))
                        {
                            //move forward the Affected Activities
                            foreach (Activity item in otherActivities)
                            {
                                if (item.Id == activityId)
                                {
                                    item.OrdinalNumber = requestedOrdinalNumber;
                                }
                                else if (item.OrdinalNumber < int.Parse(currentOrdinalNumber) && requestedOrdinalNumber <= item.OrdinalNumber)
                                {
                                    item.OrdinalNumber = item.OrdinalNumber + 1;
                                }
                            }
                        }
                        else
                        {
                            //move back the Affected Activities
                            foreach (Activity item in otherActivities)
                            {
                                if (item.Id == activityId)
                                {
                                    item.OrdinalNumber = requestedOrdinalNumber;
                                }
                                else if (int.Parse(currentOrdinalNumber) < item.OrdinalNumber && item.OrdinalNumber <= requestedOrdinalNumber)
                                {
                                    item.OrdinalNumber = item.OrdinalNumber - 1;
                                }
                            }
                        }
                    }
                    else
                    {
                        //move back the Affected Activities
                        foreach (Activity item in otherActivities)
                        {
                            // Deactivating: the activity is stamped and every later sibling loses
                            // one, so with ordinals 1 to 5 and 3 deactivated, the remaining
                            // siblings hold 1 to 4. requestedOrdinalNumber is not read in this
                            // mode, and the activity's children are not touched.
                            if (item.Id == activityId)
                            {
                                item.DeactivationDate = DateTime.Now;
                            }
                            else if (item.OrdinalNumber > int.Parse(currentOrdinalNumber))
                            {
                                item.OrdinalNumber = item.OrdinalNumber - 1;
                            }
                        }
                    }

                    // Save is reached only when a sibling list was found. Since an active activity
                    // is always in its own list, an active activity always gets a Save.
                    Save();
                }


                return true;
            }
            catch (Exception ex)
            {
                Utilities.IO.Logger.LogException(ex);
                return false;
            }

        }
        /// <summary>
        /// Reorder the list of activities based on the requested order number and the current order index of the item
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="requestedOrdinalNumber"></param>
        public bool ReorderActivities(long activityId, int requestedOrdinalNumber, bool isDeactivated)
        {

            // Runs the same steps as ReorderActivitiesDistributed inside a TransactionScope.
            // Complete is reached only after Save succeeds. On an exception the scope ends without
            // completing, so the database write is rolled back, while the objects in the shared
            // context keep the values assigned here.
            using (TransactionScope transaction = new TransactionScope())
            {
                try
                {
                    var activity = GetById(activityId);
                    string currentOrdinalNumber = activity.OrdinalNumber.HasValue ? activity.OrdinalNumber.Value.ToString() : "0";


                    List<Activity> otherActivities = null;
                    if (activity.ParentId.HasValue)
                    {
                        otherActivities = GetChildActivities(activity.ParentId.Value);
                    }
                    else
                    {
                        otherActivities = GetAllActiveFirstLevelActivitiesByProjectId(activity.ProjectId).ToList();
                    }

                    if (otherActivities != null && otherActivities.Count > 0)
                    {
                        if (!isDeactivated)
                        {
                            if (requestedOrdinalNumber < int.Parse(currentOrdinalNumber))
                            {
                                //move forward the Affected Activities
                                foreach (Activity item in otherActivities)
                                {
                                    if (item.Id == activityId)
                                    {
                                        item.OrdinalNumber = requestedOrdinalNumber;
                                    }
                                    else if (item.OrdinalNumber < int.Parse(currentOrdinalNumber) && requestedOrdinalNumber <= item.OrdinalNumber)
                                    {
                                        item.OrdinalNumber = item.OrdinalNumber + 1;
                                    }
                                }
                            }
                            else
                            {
                                //move back the Affected Activities
                                foreach (Activity item in otherActivities)
                                {
                                    if (item.Id == activityId)
                                    {
                                        item.OrdinalNumber = requestedOrdinalNumber;
                                    }
                                    else if (int.Parse(currentOrdinalNumber) < item.OrdinalNumber && item.OrdinalNumber <= requestedOrdinalNumber)
                                    {
                                        item.OrdinalNumber = item.OrdinalNumber - 1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            //move back the Affected Activities
                            foreach (Activity item in otherActivities)
                            {
                                if (item.Id == activityId)
                                {
                                    item.DeactivationDate = DateTime.Now;
                                }
                                else if (item.OrdinalNumber > int.Parse(currentOrdinalNumber))
                                {
                                    item.OrdinalNumber = item.OrdinalNumber - 1;
                                }
                            }
                        }

                        // Save inside the scope enlists in the ambient transaction, so it is
                        // committed only by Complete.
                        Save();
                    }

                    // Complete marks the scope for commit, and the commit happens when the using
                    // block disposes the scope.
                    transaction.Complete();
                    return true;
                }
                catch (Exception ex)
                {
                    transaction.Dispose();
                    Utilities.IO.Logger.LogException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Reorder the list of activities based on the requested order number and the current order index of the item
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="requestedOrdinalNumber"></param>
        public bool ReorderActivitiesGantt(long activityId, int requestedOrdinalNumber, long? targetParrent, bool isDeactivated)
        {
            // Runs the same steps as ReorderActivities: the activity is moved or deactivated among
            // its current siblings inside one TransactionScope.
            using (TransactionScope transaction = new TransactionScope())
            {
                try
                {
                    var activity = GetById(activityId);
                    string currentOrdinalNumber = activity.OrdinalNumber.HasValue ? activity.OrdinalNumber.Value.ToString() : "0";


                    List<Activity> otherActivities = null;
                    if (activity.ParentId.HasValue)
                    {
                        otherActivities = GetChildActivities(activity.ParentId.Value);
                    }
                    else
                    {
                        otherActivities = GetAllActiveFirstLevelActivitiesByProjectId(activity.ProjectId).ToList();
                    }

                    if (otherActivities != null && otherActivities.Count > 0)
                    {
                        if (!isDeactivated)
                        {
                            if (requestedOrdinalNumber < int.Parse(currentOrdinalNumber))
                            {
                                //move forward the Affected Activities
                                foreach (Activity item in otherActivities)
                                {
                                    if (item.Id == activityId)
                                    {
                                        item.OrdinalNumber = requestedOrdinalNumber;
                                    }
                                    else if (item.OrdinalNumber < int.Parse(currentOrdinalNumber) && requestedOrdinalNumber <= item.OrdinalNumber)
                                    {
                                        item.OrdinalNumber = item.OrdinalNumber + 1;
                                    }
                                }
                            }
                            else
                            {
                                //move back the Affected Activities
                                foreach (Activity item in otherActivities)
                                {
                                    if (item.Id == activityId)
                                    {
                                        item.OrdinalNumber = requestedOrdinalNumber;
                                    }
                                    else if (int.Parse(currentOrdinalNumber) < item.OrdinalNumber && item.OrdinalNumber <= requestedOrdinalNumber)
                                    {
                                        item.OrdinalNumber = item.OrdinalNumber - 1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            //move back the Affected Activities
                            foreach (Activity item in otherActivities)
                            {
                                if (item.Id == activityId)
                                {
                                    item.DeactivationDate = DateTime.Now;
                                }
                                else if (item.OrdinalNumber > int.Parse(currentOrdinalNumber))
                                {
                                    item.OrdinalNumber = item.OrdinalNumber - 1;
                                }
                            }
                        }

                        Save();
                    }

                    transaction.Complete();
                    return true;
                }
                catch (Exception ex)
                {
                    transaction.Dispose();
                    Utilities.IO.Logger.LogException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Deletes an activity softly within one transaction. First the reorder helper stamps it
        /// deactivated and closes the gap among its siblings. Then its link rows to problems,
        /// risks, expenses and alterations are deleted, and its tasks, expenses and time uses are
        /// detached by clearing ActivityId. Children of the activity are not touched. Any exception
        /// yields false without being logged.
        /// </summary>
        public bool DeleteActivity(long activityId, int requestedOrdinalNumber, bool isDeactivated)
        {
            bool result = false;
            using (TransactionScope transaction = new TransactionScope())
            {
                try
                {
                    // The reorder helper saves through the shared context while this scope is
                    // open, so its write belongs to the same transaction and is rolled back if a
                    // later step fails. Its Save happens before the link rows below are changed.
                    if (ReorderActivitiesDistributed(activityId, 0, true))
                    {

                        // Link rows are physically deleted, unlike the activity itself, which is
                        // only stamped.
                        foreach (var orphanedProblem in entities.ProblemActivities.Where(pa => pa.ActivityId == activityId))
                        {
                            entities.ProblemActivities.DeleteObject(orphanedProblem);
                        }
                        foreach (var orphanedRisk in entities.RiskActivities.Where(pa => pa.ActivityId == activityId))
                        {
                            entities.RiskActivities.DeleteObject(orphanedRisk);
                        }
                        foreach (var orphanedExpense in entities.ExpenseActivities.Where(pa => pa.ActivityId == activityId))
                        {
                            entities.ExpenseActivities.DeleteObject(orphanedExpense);
                        }
                        foreach (var orphanedAlteration in entities.AlterationActivities.Where(pa => pa.ActivityId == activityId))
                        {
                            entities.AlterationActivities.DeleteObject(orphanedAlteration);

                        }
                        foreach (var orphanedTask in entities.Tasks.Where(t => t.ActivityId == activityId))
                        {
                            // Tasks, expenses and time uses survive with a null ActivityId rather
                            // than being deleted.
                            orphanedTask.ActivityId = null;
                        }

                        foreach (var orphanedExpense in entities.Expenses.Where(t => t.ActivityId == activityId))
                        {
                            orphanedExpense.ActivityId = null;
                        }

                        foreach (var orphanedUse in entities.TimeUses.Where(t => t.ActivityId == activityId))
                        {
                            orphanedUse.ActivityId = null;
                        }
                        // An activity that was already deactivated is absent from its sibling
                        // list, so the reorder step did not stamp it. Here its DeactivationDate is
                        // overwritten with the current time.
                        var entity = GetById(activityId);
                        if (entity != null)
                        {
                            entity.DeactivationDate = DateTime.Now;

                        }

                        Save();
                    }
                    else
                    {
                        // A false from the reorder step ends the scope without Complete, so
                        // nothing from this call is committed.
                        transaction.Dispose();
                        return false;
                    }
                    result = true;
                    transaction.Complete();
                }
                catch (Exception)

                {
                    result = false;
                    transaction.Dispose();

                }
            }

            return result;
        }

        #region Configure Activity Person
        /// <summary>
        /// Get user activity relation by user id and activity id
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public ActivityUser GetActivityUserById(long userId, long activityId)
        {
            // Returns the first assignment row for this pair, or null when the user is not
            // assigned.
            return entities.ActivityUsers.Where(o => o.UserId == userId && o.ActivityId == activityId).FirstOrDefault();
        }

        /// <summary>
        /// Get user activity relation by activity id
        /// </summary>
        /// <returns></returns>
        public List<ActivityUser> GetAllUsersByActivityId(long activityId)
        {
            // Both the user and the activity must be active. Both navigations are eager-loaded for
            // the caller.
            return entities.ActivityUsers.Include(t => t.User).Include(t => t.Activity).Where(o => o.ActivityId == activityId && o.User.DeactivationDate == null
            && o.Activity.DeactivationDate == null).ToList();
        }

        /// <summary>
        /// Add an new user activity relation
        /// </summary>
        /// <param name="item"></param>
        public void AddActivityUser(ActivityUser activityUser)
        {
            // Stages the insert only. Call Save to write it.
            entities.ActivityUsers.AddObject(activityUser);
        }

        /// <summary>
        /// Delete existing
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="activityId"></param>
        public void DeleteActivityUser(long userId, long activityId)
        {
            // Marks the row for deletion, and the next Save removes it.
            entities.ActivityUsers.DeleteObject(GetActivityUserById(userId, activityId));
        }

        #endregion


        #region Configure Activity Document

        /// <summary>
        /// Get specific activity doucments linked to and Activity
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<ActivityDocument> GetDocumentsById(long id)
        {
            // Returns the activity's active documents, unsorted.
            return entities.ActivityDocuments.Where(o => o.ActivityId == id && o.DeactivationDate == null).ToList();
        }


        public ActivityDocument GetDocById(long id)
        {
            // Deactivated documents are found too, so deactivating one twice overwrites its date.
            return entities.ActivityDocuments.Where(o => o.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Delete an existing Activity document
        /// </summary>
        /// <param name="id"></param>
        public void DeactivateDocument(long id)
        {
            var entity = GetDocById(id);
            if (entity != null)
            {
                entity.DeactivationDate = DateTime.Now;
            }

            // Save runs whether or not a document was found.
            Save();
        }

        #endregion


        #region Configure Activity Preprocess

        /// <summary>
        /// Get specific activity preprocesses
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<ActivityPreprocess> GetPreprocessesByActivityId(long id)
        {
            // Returns the activity's active preprocess rows, unsorted.
            return entities.ActivityPreprocesses.Where(o => o.ActivityId == id && o.DeactivationDate == null).ToList();
        }

        /// <summary>
        /// Get specific activity preprocess by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActivityPreprocess GetPreprocessById(long id)
        {
            // Deactivated rows are found too, so DeactivatePreprocesss can overwrite an earlier
            // date.
            return entities.ActivityPreprocesses.Where(o => o.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Add an new activity preprocess
        /// </summary>
        /// <param name="item"></param>
        public void AddActivityPreprocess(ActivityPreprocess activity)
        {
            // Stages the insert only. Call Save to write it.
            entities.ActivityPreprocesses.AddObject(activity);
        }

        public void GetActivityLink(long id)
        {
        }

        /// <summary>
        /// Delete an existing Activity preprocessing
        /// </summary>
        /// <param name="id"></param>
        public void DeactivatePreprocesss(long id)
        {
            var entity = GetPreprocessById(id);
            if (entity != null)
            {
                entity.DeactivationDate = DateTime.Now;
            }

            Save();
        }

        #endregion

        /// <summary>
        /// Save all changes made
        /// </summary>
        public void Save()
        {
            // Writes every pending change in the shared context, including objects added or
            // modified by earlier calls on this repository.
            entities.SaveChanges();
        }

        public List<Activity> GetActivityByIssueId(long issueId)
        {
            IQueryable<Activity> list;
            // Inner join through ProblemActivities. The filter checks the link row's
            // DeactivationDate, so a deactivated activity still linked to the issue is returned.
            list = entities.Activities.Join(entities.ProblemActivities, a => a.Id, au => au.ActivityId, (a, au) => new { a, au })
                    .Where(h => h.au.ProblemId == issueId && h.au.DeactivationDate == null).Select(h => h.a);
            return list.Distinct().ToList();
        }
        public List<Activity> GetActivityByAlterationId(long alterationId)
        {
            IQueryable<Activity> list;
            // Here the activity's DeactivationDate is checked and the link row's is not.
            list = entities.Activities.Join(entities.AlterationActivities, a => a.Id, au => au.ActivityId, (a, au) => new { a, au })
                    .Where(h => h.au.AlterationId == alterationId && h.a.DeactivationDate == null)
                    .Select(h => h.a);
            return list.Distinct().ToList();
        }

        /// <summary>
        /// Update entity
        /// </summary>
        /// <param name="entity">Entity value to update</param>
        public void UpdateEntity(Activity entity)
        {
            // Marking the whole entity Modified makes SaveChanges write every mapped property. A
            // property left unset on the passed object overwrites the stored value. The entity
            // must already be tracked by this repository's context.
            entities.ObjectStateManager.ChangeObjectState(entity, EntityState.Modified);
            Save();
        }

        /// <summary>
        /// Update List Activities
        /// </summary>
        /// <param name="entityList">Entity value to update</param>
        public void UpdateEntityRange(List<Activity> entityList)
        {
            // All items are marked before one Save, so they are written in a single SaveChanges
            // call.
            foreach (var entityItem in entityList)
            {
                entities.ObjectStateManager.ChangeObjectState(entityItem, EntityState.Modified);
            }
            Save();
        }

        /// <summary>
        /// Writes only OrdinalNumber for each item. An instance with the same Id is updated in
        /// place. Otherwise a stub carrying just the Id is attached, and only its OrdinalNumber is
        /// marked modified, so the stub's default values for other properties are never sent.
        /// </summary>
        public void UpdateEntityRangeForActivities(List<Activity> items)
        {
            foreach (var item in items)
            {
                // The key is built from an Activity holding only the Id, which is all the lookup
                // needs.
                var oKey = entities.CreateEntityKey("Activities", new Activity { Id = item.Id });
                object foundEntity;

                // TryGetObjectByKey looks in the context first and then queries the database, so
                // the found branch covers rows not yet loaded as well.
                if (entities.TryGetObjectByKey(oKey, out foundEntity))
                {
                    ((Activity)foundEntity).OrdinalNumber = item.OrdinalNumber;
                    // SetModifiedProperty limits the UPDATE to the OrdinalNumber column, even on a
                    // fully loaded object.
                    entities.ObjectStateManager.GetObjectStateEntry(foundEntity).SetModifiedProperty("OrdinalNumber");
                }
                else
                {
                    var entity = new Activity { Id = item.Id, EntityKey = oKey };
                    // The stub is attached in the Unchanged state, so the following assignment
                    // alone decides what is written.
                    entities.AttachTo("Activities", entity);
                    entity.OrdinalNumber = item.OrdinalNumber;

                    entities.ObjectStateManager.GetObjectStateEntry(entity).SetModifiedProperty("OrdinalNumber");
                }
            }
            // One SaveChanges writes all the ordinal changes together.
            entities.SaveChanges();
        }



        /// <summary>
        /// Update Order Number of Activity
        /// </summary>
        /// <param name="orderedIds">The selected Activities IDs</param>
        public void UpdateSiblingOrders(IList<long> orderedIds)
        {
            // Assigns 1, 2, 3 and so on in list order. Example: [7, 3, 9] gives Id 7 the value 1,
            // Id 3 the value 2 and Id 9 the value 3. Each Id is loaded with its own query, and an
            // Id with no row throws NullReferenceException before Save is reached.
            for (int i = 0; i < orderedIds.Count; i++)
            {
                var id = orderedIds[i];
                var itemToUpdate = entities.Activities.FirstOrDefault(a => a.Id == id);

                itemToUpdate.OrdinalNumber = i + 1;

                // The object is already tracked, so this marks every property modified, not just
                // OrdinalNumber.
                entities.ObjectStateManager.ChangeObjectState(itemToUpdate, EntityState.Modified);

            }
            // One Save writes the whole new sequence.
            Save();
        }



        /// <summary>
        /// Like GetAllActivitysByUserId, restricted to one project.
        /// </summary>
        public List<ActivityUser> GetAllActivitysByUserIdAndProjectId(long userId, long projectId, bool justMilestones)
        {
            // There is no project archive or deactivation check here, unlike
            // GetAllActivitysByUserId, so assignments in an archived project are returned.
            if (justMilestones)
                return entities.ActivityUsers.Include(t => t.Activity).Where(o => o.UserId == userId && o.Activity.ProjectId == projectId && o.Activity.DeactivationDate == null && o.Activity.IsMilestone).ToList();
            return entities.ActivityUsers.Include(t => t.Activity).Where(o => o.UserId == userId && o.Activity.ProjectId == projectId && o.Activity.DeactivationDate == null).ToList();
        }
    }
}
