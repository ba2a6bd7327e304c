/*
 * Describes a Gantt activity and fetches a project's Gantt rows from MySQL. GetGanttActivities
 * does not fill GanttActivities instances. It calls the stored procedure
 * sp_GetProjectActivitiesGantt and returns the raw DataTable, so callers read its columns by name.
 * Each call makes its own connection from the "connectionStringMySql" setting.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using MySql.Data.MySqlClient;
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Configuration;
using System.Data;
using Utilities;
using Utilities.Config;

namespace Repository
{
    public class GanttActivities
    {
        public string Rednibroj { get; set; }
        public bool IsSumary { get; set; }
        public long Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Duration { get; set; }
        public decimal WorkingFund { get; set; }
        public decimal Price { get; set; }
        public long ParentId { get; set; }
        public long PriorityId { get; set; }
        public int Progress { get; set; }
        public int EstimatedTimeHours { get; set; }
        public int EstimatedTimeMinutes { get; set; }
        public int Activated { get; set; }
        public DateTime DateCreated { get; set; }
        public long CreatedBy { get; set; }
        public DateTime DeactivationDate { get; set; }
        public long ProjectId { get; set; }
        public long CurrencyId { get; set; }
        public int OrdinalNumber { get; set; }
        public bool IsClosed { get; set; }
        public bool IsMIlestone { get; set; }
        public DateTime SolveDate { get; set; }
        public string Assigned { get; set; }


        /// <summary>
        /// AddWithValue takes each parameter's type from its value: long for ProjectId and string
        /// for language and userId. Input is already the default direction, so the explicit
        /// Direction assignments do not change behaviour. Fill opens the connection for the
        /// procedure call and closes it afterwards, and a project with no rows yields an empty
        /// table.
        /// </summary>
        public static DataTable GetGanttActivities(long pId, string language, string userId)
        {
            MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["connectionStringMySql"].ConnectionString);
            using (MySqlCommand cmd = new MySqlCommand())
            {
                cmd.CommandText = "sp_GetProjectActivitiesGantt";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = con;
                cmd.Parameters.AddWithValue("ProjectId", pId);
                cmd.Parameters["ProjectId"].Direction = ParameterDirection.Input;
                cmd.Parameters.AddWithValue("language", language);
                cmd.Parameters["language"].Direction = ParameterDirection.Input;
                cmd.Parameters.AddWithValue("userId", userId);
                cmd.Parameters["userId"].Direction = ParameterDirection.Input;

                MySqlDataAdapter sda = new MySqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                sda.Fill(dt);
                return dt;
            }
        }
    }
}
