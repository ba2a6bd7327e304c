/*
 * Reads and changes risks and the records tied to them: user and activity links, documents,
 * updates and update notes. Most methods go through one shared Entity Framework context, and their
 * changes are only written when Save or DeactivateDocument calls SaveChanges. The static delete
 * methods skip that context and send SQL straight to MySQL. DeleteFilesByRiskId first calls
 * GetRiskUpdateId to collect a risk's update ids, and only then removes the rows.
 */
using MySql.Data.MySqlClient;
using ProjectManagement.Model.EntityDataModel;
using Repository.Helpers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using Utilities.Config;
using Utilities.IO;

namespace Repository
{
    public class RiskRepository
    {
        /// <summary>
        /// One context serves every instance method, so anything changed or deleted through one
        /// method stays pending until some later SaveChanges on this same repository.
        /// </summary>
        ProjectManagementEntities entities = new ProjectManagementEntities();
        public Risk GetById(long id)
        {
            // Loads the risk's user and activity links eagerly in the same query. Returns null
            // when no risk has this id.
            return entities.Risks.Include(p => p.RiskUsers).Include(p => p.RiskActivities).Where(o => o.Id == id).FirstOrDefault();
        }

        public List<Risk> GetAllActiveByProjectId(long projectId)
        {
            return entities.Risks.Where(o => o.ProjectId == projectId && o.DeactivationDate == null).ToList();
        }

        public List<Risk> GetAllActiveByUserAndProjectId(long userId, long projectId)
        {
            // Filters on project and active state only, so the result is the same as
            // GetAllActiveByProjectId.
            return entities.Risks.Where(o => o.ProjectId == projectId && o.DeactivationDate == null).ToList();
        }

        public List<object> GetAllActiveByUserId(long userId)
        {
            // Keeps links to risks that are active and sit in a project that is neither archived
            // nor deactivated. The link's own DeactivationDate is not checked.
            var activeTasksSince = entities.RiskUsers.Include(t => t.Risk).Where(o => o.UserId == userId
                && o.Risk.Project.IsArchived == false
                && o.Risk.Project.DeactivationDate == null
                && o.Risk.DeactivationDate == null)
                .Select(tu => new { tu.Risk.ResolveUntil })
                .ToList<object>();
            return activeTasksSince;
        }

        public List<Risk> GetRisksByUserId(long userId)

        {
            // SelectMany pairs each risk with each of its user links. A risk linked to the user
            // twice shows up twice until Distinct removes the repeat. No active or archive filter
            // is applied, so deactivated risks and links are included.
            var list = entities.Risks.SelectMany(a => a.RiskUsers, (a, au) => new { a, au })
                .Where(h => h.au.UserId == userId)
                .Select(h => h.a)
                .Distinct()
                .ToList();
            return list;
        }

        public List<Risk> GetActiveRisksByUserId(long userId)

        {
            // Joins risks to user links on RiskId. Unlike GetRisksByUserId, it drops deactivated
            // links, deactivated risks, and risks in archived or deactivated projects.
            var list = entities.Risks.Join(
                entities.RiskUsers,
                a => a.Id,
                au => au.RiskId,
                (a, au) => new { a, au }
                )
                .Where(h => h.au.UserId == userId
                && h.au.DeactivationDate == null &&
                h.a.Project.IsArchived == false &&
                h.a.Project.DeactivationDate == null &&
                h.a.DeactivationDate == null
                )
                .Select(h => h.a)
                .Distinct()
                .ToList();
            return list;
        }

        public List<Problem> GetProblemsByUserId(long userId)
        {
            // Same pairing as GetRisksByUserId, applied to problems and their user links, with no
            // active filter.
            var query = entities.Problems.SelectMany(a => a.ProblemUsers, (a, au) => new { a, au })
                .Where(h => h.au.UserId == userId)
                .Select(h => h.a)
                .Distinct()
                .ToList();
            return query;
        }
        public List<Alteration> GetAalterationsByUserId(long userId)
        {
            var query = entities.Alterations.SelectMany(a => a.AlterationUsers, (a, au) => new { a, au })
                .Where(h => h.au.UserId == userId)
                .Select(h => h.a)
                .Distinct()
                .ToList();
            return query;
        }
        public List<Activity> GetMilestoneByUserId(long userId)
        {
            // Keeps only activities flagged IsMilestone that the user is linked to.
            var query = entities.Activities.SelectMany(a => a.ActivityUsers, (a, au) => new { a, au })
                .Where(h => h.au.UserId == userId && h.a.IsMilestone)
                .Select(h => h.a)
                .Distinct()
                .ToList();
            return query;
        }
        public List<RiskUser> GetAllRisksByUserId(long userId)
        {
           
            // Returns the link rows, with their Risk loaded, rather than the risks. The link's own
            // DeactivationDate is not filtered, which differs from GetActiveRisksByUserId.
            var filtering = entities.RiskUsers.Include(t => t.Risk)
                .Where(o => o.UserId == userId
                && o.Risk.Project.IsArchived == false
                && o.Risk.Project.DeactivationDate == null &&
                o.Risk.DeactivationDate==null
                )
                .ToList();
            return filtering;
        }

        public List<RiskDocument> GetAllRiskDocumentsByRiskId(long riskId)
        {
            return entities.RiskDocuments.Where(o => o.RiskId == riskId && o.DeactivationDate == null).ToList();
        }

        public void DeactivateDocument(long id)
        {
            // Soft delete: the row stays and gets a DeactivationDate, so the active-only document
            // queries stop returning it.
            var item = GetDocById(id);
            if(item != null)
            {
                item.DeactivationDate = DateTime.Now;
            }

            // Runs even when no document matched, so it also writes any other changes already
            // pending in the shared context.
            entities.SaveChanges();
        }

        public RiskDocument GetDocById(long id)
        {
            return entities.RiskDocuments.Where(o => o.Id == id).FirstOrDefault();
        }

        public List<RiskUpdate> GetUpdatesById(long id)
        {
            // Results come newest first, by descending Id rather than by any date column.
            return entities.RiskUpdates.Where(o => o.RiskId == id && o.DeactivationDate == null).Distinct().OrderByDescending(o => o.Id).ToList();
        }

        public List<RiskDocumentNote> GetUpdateDocumentsById(long id)
        {
            // Finds notes through their update's RiskId. Only the note's DeactivationDate is
            // checked, so notes under a deactivated update are still returned.
            return entities.RiskDocumentNotes.Where(o => o.RiskUpdate.RiskId == id && o.DeactivationDate == null).Distinct().ToList();
        }

        /// <summary>
        /// Builds a new database object on each access, from the connectionStringSql setting rather
        /// than the MySQL connection string.
        /// </summary>
        protected static Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase SqlDatabaseObject
        {
            get
            {
                var machineName = System.Environment.MachineName;
                return new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(ConfigurationReader.Get("connectionStringSql"));
            }
        }


        /// <summary>
        /// Hard-deletes in this order: notes for each update, then the risk's updates, then its
        /// documents. The update ids are read first because notes are matched by RiskUpdateId, and
        /// those ids can no longer be found once the RiskUpdate rows are gone.
        /// </summary>
        public static void DeleteFilesByRiskId(long id)
        {
            MySqlConnection objConn = new MySqlConnection(ConfigurationManager.ConnectionStrings["connectionStringMySql"].ConnectionString);
            // Any exception here is not caught, so a failed read stops the method before anything
            // is deleted.
            var table = GetRiskUpdateId(id);
            var sqlComm = "DELETE FROM RiskUpdate WHERE RiskId=@riskId";
            var sqlComm1 = "DELETE FROM RiskDocument WHERE RiskId=@riskId";
            // Sends one note delete per update row. A risk with 3 updates runs 3 note deletes,
            // then the update delete and the document delete: 5 statements in all.
            foreach (DataRow row in table.Rows)
            {
                var sqlComm2 = "DELETE FROM RiskDocumentNote WHERE RiskUpdateId=@riskUpdateId";
                using (MySqlCommand myCommand = new MySqlCommand())
                {
                    myCommand.CommandText = sqlComm2;
                    myCommand.Parameters.AddWithValue("@riskUpdateId", row["Id"]);
                    myCommand.Connection = objConn;

                    try
                    {
                        // Each command opens and closes the same connection object, so the deletes
                        // do not share a transaction.
                        objConn.Open();
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // The error is logged and swallowed, so the remaining deletes still run
                        // even if one of them failed.
                        Logger.LogException(ex);
                    }
                    finally
                    {
                        objConn.Close();
                    }
                }
            }
            using (MySqlCommand myCommand = new MySqlCommand())
            {
                myCommand.CommandText = sqlComm;
                myCommand.Parameters.AddWithValue("@riskId", id);
                myCommand.Connection = objConn;

                try
                {
                    objConn.Open();
                    myCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
                finally
                {
                    objConn.Close();
                }
            }
            using (MySqlCommand myCommand = new MySqlCommand())
            {
                myCommand.CommandText = sqlComm1;
                myCommand.Parameters.AddWithValue("@riskId", id);
                myCommand.Connection = objConn;

                try
                {
                    objConn.Open();
                    myCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
                finally
                {
                    objConn.Close();
                }
            }
        }
        /// <summary>
        /// Returns every column of the risk's RiskUpdate rows. DeleteFilesByRiskId reads only the
        /// Id column.
        /// </summary>
        public static DataTable GetRiskUpdateId(long riskId)
        {
            string sqlSelect = "SELECT * FROM RiskUpdate WHERE RiskId=@riskId";
            MySqlConnection objConn = new MySqlConnection(ConfigurationManager.ConnectionStrings["connectionStringMySql"].ConnectionString);
            using (MySqlCommand myCommand = new MySqlCommand())
            {
                myCommand.CommandText = sqlSelect;
                myCommand.Parameters.AddWithValue("@riskId", riskId);
                myCommand.Connection = objConn;
                MySqlDataAdapter sda = new MySqlDataAdapter(myCommand);
                DataTable dt = new DataTable();
                // Fill opens the closed connection for the query and closes it again afterwards.
                sda.Fill(dt);
                return dt;
            }
        }


        /// <summary>
        /// The same id is bound as RiskUpdateId for the notes and as Id for the update. The notes
        /// are removed first so none are left pointing at the removed update.
        /// </summary>
        public static void DeleteRiskUpdate(long id)
        {
            MySqlConnection objConn = new MySqlConnection(ConfigurationManager.ConnectionStrings["connectionStringMySql"].ConnectionString);
            var sqlComm = "DELETE FROM RiskDocumentNote WHERE RiskUpdateId=@id";
            var sqlComm1 = "DELETE FROM RiskUpdate WHERE Id=@id";
            using (MySqlCommand myCommand = new MySqlCommand())
            {
                myCommand.CommandText = sqlComm;
                myCommand.Parameters.AddWithValue("@id", id);
                myCommand.Connection = objConn;

                try
                {
                    objConn.Open();
                    myCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Logged and swallowed, so the update delete is still tried if the note delete
                    // fails.
                    Logger.LogException(ex);
                }
                finally
                {
                    objConn.Close();
                }
            }
            using (MySqlCommand myCommand = new MySqlCommand())
            {
                myCommand.CommandText = sqlComm1;
                myCommand.Parameters.AddWithValue("@id", id);
                myCommand.Connection = objConn;

                try
                {
                    objConn.Open();
                    myCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
                finally
                {
                    objConn.Close();
                }
            }
        }
        public void DeleteRiskUser(long userId, long riskId)
        {
            // Only marks the link for deletion in the shared context; the row is removed when Save
            // runs.
            entities.RiskUsers.DeleteObject(GetRiskUserById(userId, riskId));
        }

        public void DeleteRiskActivities(long activityId, long problemId)
        {
            // The second argument is passed as the risk id to GetRiskActivityById, despite its
            // name. Like DeleteRiskUser, this waits for Save.
            entities.RiskActivities.DeleteObject(GetRiskActivityById(activityId, problemId));
        }

        public RiskUser GetRiskUserById(long userId, long riskId)
        {
            return entities.RiskUsers.Where(o => o.RiskId == riskId && o.UserId == userId).FirstOrDefault();
        }

        public RiskActivity GetRiskActivityById(long activityId, long riskId)
        {
            return entities.RiskActivities.Where(o => o.RiskId == riskId && o.ActivityId == activityId).FirstOrDefault();
        }

        /// <summary>
        /// Writes every pending change in the shared context, including deletions marked by
        /// DeleteRiskUser and DeleteRiskActivities.
        /// </summary>
        public void Save()
        {
            entities.SaveChanges();
        }

        public List<Risk> GetAllRisks()
        {
            // Active risks in all projects that are neither archived nor deactivated.
            return entities.Risks.Where(o => o.DeactivationDate == null && o.Project.IsArchived == false && o.Project.DeactivationDate == null).ToList();
        }

        public List<Risk> GetAllRisksByProjectId(long id)
        {
            // Unlike GetAllRisks, this does not check IsArchived, so risks in an archived but
            // active project are returned.
            return entities.Risks.Where(o => o.DeactivationDate == null && o.Project.DeactivationDate == null && o.ProjectId == id).ToList();
        }

        public List<Risk> GetAllActiveAssignedByUserAndProjectId(long userId, long projectId)
        {
            // Unlike GetAllActiveByUserAndProjectId, only risks assigned to the user through an
            // active link count.
            return entities.Risks.Join(
                entities.RiskUsers,
                a => a.Id,
                au => au.RiskId,
                (a, au) => new { a, au }
                )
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
