using MySql.Data.MySqlClient;
using ProjectManagement.Model.EntityDataModel;
using Repository.Helpers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Utilities.IO;

namespace Repository
{
    /// <summary>
    /// One context for the whole repository, like RiskRepository; DeleteProblemUser waits for Save.
    /// </summary>
    public class ProblemRepository
    {
        ProjectManagementEntities entities = new ProjectManagementEntities();

        public Problem GetById(long id)
        {
            return entities.Problems.Include(p => p.ProblemUsers).Where(o => o.Id == id).FirstOrDefault();
        }

        public List<Problem> GetAllActiveByProjectId(long projectId)
        {
            return entities.Problems.Where(o => o.ProjectId == projectId && o.DeactivationDate == null).ToList();
        }

        /// <summary>
        /// Active problems of active, not archived projects.
        /// </summary>
        public List<Problem> GetAllActiveProblems()
        {
            return entities.Problems.Join(entities.Projects, a => a.ProjectId, p => p.Id, (a, p) => new { a, p })
                .Where(h => h.a.DeactivationDate == null && h.p.IsArchived == false && h.p.DeactivationDate == null)
                .Select(h => h.a)
                .ToList();
        }

        /// <summary>
        /// Active problems of the project assigned to the user through an active ProblemUser link.
        /// </summary>
        public List<Problem> GetAllProblemsByUserIdAndProject(long userId, long projectId)
        {
            return entities.Problems.Join(entities.ProblemUsers, a => a.Id, au => au.ProblemId, (a, au) => new { a, au })
                .Where(h => h.au.UserId == userId && h.au.DeactivationDate == null && h.a.ProjectId == projectId && h.a.DeactivationDate == null)
                .Select(h => h.a)
                .Distinct()
                .ToList();
        }

        public List<Problem> GetAllProblemsByUserIdProjectAndPriority(long userId, long projectId, int priority)
        {
            return entities.Problems.Join(entities.ProblemUsers, a => a.Id, au => au.ProblemId, (a, au) => new { a, au })
                .Where(h => h.au.UserId == userId && h.au.DeactivationDate == null && h.a.ProjectId == projectId && h.a.Priority == priority && h.a.DeactivationDate == null)
                .Select(h => h.a)
                .Distinct()
                .ToList();
        }

        public List<Problem> GetAllActiveAssignedByUserIdAndProjectId(long userId, long projectId)
        {
            return GetAllProblemsByUserIdAndProject(userId, projectId);
        }

        /// <summary>
        /// Active problems of active, not archived projects assigned to the user through an active
        /// link; the join gives one row per link, so Distinct returns each problem once.
        /// </summary>
        public List<Problem> GetAllActiveProblemsByUser(long userId)
        {
            return entities.Problems.Join(entities.ProblemUsers, a => a.Id, au => au.ProblemId, (a, au) => new { a, au })
                .Join(entities.Projects, h => h.a.ProjectId, p => p.Id, (h, p) => new { h.a, h.au, p })
                .Where(h => h.au.UserId == userId
                    && h.au.DeactivationDate == null
                    && h.a.DeactivationDate == null
                    && h.p.IsArchived == false
                    && h.p.DeactivationDate == null)
                .Select(h => h.a)
                .Distinct()
                .ToList();
        }

        public List<ProblemUser> GetAllProblemsByUserId(long userId)
        {
            return entities.ProblemUsers
                .Join(entities.Projects, o => o.Problem.ProjectId, p => p.Id, (o, p) => new { o, p })
                .Where(h => h.o.UserId == userId
                && h.p.IsArchived == false
                && h.p.DeactivationDate == null
                && h.o.Problem.DeactivationDate == null)
                .Select(h => h.o)
                .ToList();
        }

        public List<ProblemDocument> GetAllProblemDocumentsByProblemId(long problemId)
        {
            return entities.ProblemDocuments.Where(o => o.ProblemId == problemId && o.DeactivationDate == null).ToList();
        }

        /// <summary>
        /// Soft delete, saved at once; an unknown id still saves pending changes.
        /// </summary>
        public void DeactivateDocument(long id)
        {
            var document = entities.ProblemDocuments.Where(o => o.Id == id).FirstOrDefault();
            if (document != null)
            {
                document.DeactivationDate = DateTime.Now;
            }
            entities.SaveChanges();
        }

        /// <summary>
        /// Newest first, assuming ids increase as rows are inserted.
        /// </summary>
        public List<ProblemUpdate> GetUpdatesById(long id)
        {
            return entities.ProblemUpdates.Where(o => o.ProblemId == id && o.DeactivationDate == null).OrderByDescending(o => o.Id).ToList();
        }

        /// <summary>
        /// Only marks the link for deletion; nothing is written until Save.
        /// </summary>
        public void DeleteProblemUser(long userId, long problemId)
        {
            entities.ProblemUsers.DeleteObject(entities.ProblemUsers.Where(o => o.ProblemId == problemId && o.UserId == userId).FirstOrDefault());
        }

        public void Save()
        {
            entities.SaveChanges();
        }

        /// <summary>
        /// Hard-deletes a problem's update notes, updates and documents, like
        /// RiskRepository.DeleteFilesByRiskId. ProblemDocumentNote.ProblemId holds the id of a
        /// ProblemUpdate, so the notes are removed first, while the updates can still be found.
        /// Each failure is logged and the next statement still runs.
        /// </summary>
        public static void DeleteFilesByProblemId(long id)
        {
            ExecuteDelete("DELETE FROM ProblemDocumentNote WHERE ProblemId IN (SELECT Id FROM ProblemUpdate WHERE ProblemId=@id)", id);
            ExecuteDelete("DELETE FROM ProblemUpdate WHERE ProblemId=@id", id);
            ExecuteDelete("DELETE FROM ProblemDocument WHERE ProblemId=@id", id);
        }

        /// <summary>
        /// Hard-deletes one ProblemUpdate (id is an update id) and its notes, like
        /// RiskRepository.DeleteRiskUpdate.
        /// </summary>
        public static void DeleteProblemUpdate(long id)
        {
            ExecuteDelete("DELETE FROM ProblemDocumentNote WHERE ProblemId=@id", id);
            ExecuteDelete("DELETE FROM ProblemUpdate WHERE Id=@id", id);
        }

        static void ExecuteDelete(string sql, long id)
        {
            MySqlConnection objConn = new MySqlConnection(ConfigurationManager.ConnectionStrings["connectionStringMySql"].ConnectionString);
            using (MySqlCommand myCommand = new MySqlCommand())
            {
                myCommand.CommandText = sql;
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
    }
}
