/*
 * Reads and changes alteration records, their user and activity links, their documents and their
 * updates, mostly through one Entity Framework context held by each repository instance. Queries
 * treat a row as active when its DeactivationDate is null. User-based lookups also require the
 * owning project to be neither archived nor deactivated. Documents are soft-deleted by stamping
 * DeactivationDate. Link removals only mark objects in the context, so callers must call Save to
 * persist them. Deleting an update bypasses the context and runs two MySQL statements directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Repository.Helpers;
using Utilities.Config;
using ProjectManagement.Model.EntityDataModel;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.SqlClient;
using Utilities.IO;
using MySql.Data.MySqlClient;
using System.Configuration;

namespace Repository
{
    public class AlterationRepository
    {
        /// <summary>
        /// Every query and pending change in this instance goes through this context, so entities
        /// returned by the getters are tracked and any edits to them are written by the next
        /// SaveChanges.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        public Alteration GetById(long id)
        {
            // Eager-loads the user and activity links so callers can read them without further
            // queries; returns null when no alteration has the id.
            return entities.Alterations.Include(p => p.AlterationUsers).Include(p => p.AlterationActivities).FirstOrDefault(o => (o.Id == id));
        }

        public List<Alteration> GetAllActiveByProjectId(long projectId)
        {
            return entities.Alterations.Where(o => o.ProjectId == projectId && o.DeactivationDate == null).ToList();
        }

        public List<object> GetAllActiveByUserId(long userId)
        {
            // Yields one anonymous object per matching link, carrying only the alteration's
            // ResolveUntil. The filter checks the alteration and project for deactivation but not
            // the link's own DeactivationDate.
            var alterations = entities.AlterationUsers.Include(t => t.Alteration).Where(o => o.UserId == userId && !o.Alteration.Project.IsArchived && o.Alteration.Project.DeactivationDate == null && o.Alteration.DeactivationDate == null).Select(tu => new { tu.Alteration.ResolveUntil });
            return alterations.ToList<object>();
        }

        public List<AlterationUser> GetAllAlterationsByUserId(long userId)
        {
            // Same filter as above, but returns the link rows themselves with their alteration
            // loaded.
            return entities.AlterationUsers.Include(t => t.Alteration).Where(o => o.UserId == userId && !o.Alteration.Project.IsArchived && o.Alteration.Project.DeactivationDate == null && o.Alteration.DeactivationDate == null).ToList();
        }

        public List<Alteration> GetAllActiveByUserAndProjectId(long userId, long projectId)
        {
            return entities.Alterations.Where(o => o.ProjectId == projectId && o.DeactivationDate == null).ToList();
        }

        public List<Alteration> GetAllActiveAlterationsByUser(long userId)
        {
            // The join yields one row per alteration-user link, so an alteration linked to the
            // user twice would appear twice. Distinct collapses these rows into one entity per
            // alteration.
            var items = entities.Alterations
                .Join(entities.AlterationUsers,
                    a => a.Id,
                    au => au.AlterationId,
                    (a, au) => new { a, au })
                .Where(h => h.au.UserId == userId
                    && h.au.DeactivationDate == null
                    && h.a.DeactivationDate == null
                    && !h.a.Project.IsArchived
                    && h.a.Project.DeactivationDate == null)
                .Select(h => h.a)
                .Distinct()
                .ToList();

            return items;
        }

        public List<Alteration> GetAllActiveAlterations()
        {
            // Same join without a user filter, so only alterations with at least one active link
            // are returned. Distinct removes the repeats produced when several users are linked.
            var items = entities.Alterations
                .Join(entities.AlterationUsers,
                    a => a.Id,
                    au => au.AlterationId,
                    (a, au) => new { a, au })
                .Where(h =>
                    h.au.DeactivationDate == null
                    && h.a.DeactivationDate == null
                    && !h.a.Project.IsArchived
                    && h.a.Project.DeactivationDate == null)
                .Select(h => h.a)
                .Distinct()
                .ToList();

            return items;
        }

        public List<AlternationDocument> GetAllAlternationDocumentsByAlternationId(long alternationId)
        {
            return entities.AlternationDocuments.Where(o => o.AlternationId == alternationId && o.DeactivationDate == null).ToList();
        }

        public void DeactivateDocument(long id)
        {
            // A soft delete: setting DeactivationDate drops the document from
            // GetAllAlternationDocumentsByAlternationId. SaveChanges runs even when the id matches
            // nothing, which still commits any other pending changes in the context.
            var document = GetDocById(id);
            if (document != null)
            {
                document.DeactivationDate = DateTime.Now;
            }
            entities.SaveChanges();
        }

        public AlternationDocument GetDocById(long id)
        {
            return entities.AlternationDocuments.FirstOrDefault(o => (o.Id == id));
        }

        public List<AlternationUpdate> GetUpdatesById(long id)
        {
            // Ordered by descending Id, so the highest id comes first.
            return entities.AlternationUpdates.Where(o => (o.AlternationId == id && o.DeactivationDate == null)).OrderByDescending(o => o.Id).ToList();
        }

        public static void DeleteAlterationUpdate(long id)
        {
            // Notes referencing the update are removed first, then the update row, so no note is
            // left pointing at a deleted update.
            string query = "DELETE FROM AlternationDocumentNote WHERE AlternationUpdateId=@id";
            string query2 = "DELETE FROM AlternationUpdate WHERE Id=@id";

            // Uses its own connection from the "connectionStringMySql" entry instead of the
            // context, so these deletes commit immediately and independently of Save.
            MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["connectionStringMySql"].ConnectionString);
            using (MySqlCommand command = new MySqlCommand())
            {
                command.CommandText = query;
                command.Parameters.AddWithValue("@id", id);
                command.Connection = conn;
                try
                {
                    conn.Open();
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed, so the caller sees no failure, and a
                    // failed first statement does not stop the second from running.
                    Logger.LogException(ex);
                }
                finally
                {
                    // Closing in finally lets the same connection object be opened again for the
                    // second command.
                    conn.Close();
                }
            }

            using (MySqlCommand command = new MySqlCommand())
            {
                command.CommandText = query2;
                command.Parameters.AddWithValue("@id", id);
                command.Connection = conn;
                try
                {
                    conn.Open();
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }


        protected static SqlDatabase SqlDatabaseObject
        {
            // Builds a new SqlDatabase on every access from the "connectionStringSql" setting.
            get { return new SqlDatabase(ConfigurationReader.Get("connectionStringSql")); }
        }

        public void DeleteAlterationUser(long userId, long alterationId)
        {
            // DeleteObject only marks the link found by both ids for deletion; the row is removed
            // when Save is called.
            entities.AlterationUsers.DeleteObject(GetAlternationUserById(userId, alterationId));
        }

        public AlterationUser GetAlternationUserById(long userId, long alterationId)
        {
            return entities.AlterationUsers.Include(t => t.Alteration).FirstOrDefault(o => o.UserId == userId && o.AlterationId == alterationId);
        }

        public void DeleteAlterationActivities(long activityId, long alterationId)
        {
            // As with user links, the activity link is only marked here and removed on Save.
            entities.AlterationActivities.DeleteObject(GetAlternationActivitiesById(activityId, alterationId));
        }

        public AlterationActivity GetAlternationActivitiesById(long activityId, long alterationId)
        {
            return entities.AlterationActivities.Include(t => t.Alteration).FirstOrDefault(o => o.ActivityId == activityId && o.AlterationId == alterationId);
        }

        public void Save()
        {
            // Commits all pending changes in the shared context, including the deletions queued by
            // the methods above.
            entities.SaveChanges();
        }

        /// <summary>
        /// Active alterations of the project assigned to the user through an active link.
        /// </summary>
        public List<Alteration> GetAllActiveAssignedByUserAndProjectId(long userId, long projectId)
        {
            // Distinct collapses repeated rows when the user has several active links to one
            // alteration. Unlike the other user lookups, this query does not check the project's
            // archive or deactivation state.
            return entities.Alterations
                .Join(entities.AlterationUsers,
                    a => a.Id,
                    au => au.AlterationId,
                    (a, au) => new { a, au })
                .Where(h => h.au.UserId == userId
                    && h.au.DeactivationDate == null
                    && h.a.ProjectId == projectId
                    && h.a.DeactivationDate == null)
                .Select(h => h.a)
                .Distinct()
                .ToList();
        }
    }
}
