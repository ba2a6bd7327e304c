/*
 * Gathers the active documents of a project and of the records under it into flat DocumentObject
 * rows. GetByProject builds one UNION query over nine document tables. It runs the query through
 * the private GetDataView overload with the project id as the only parameter, then copies each
 * returned row into a DocumentObject by column name. Each GetDataView call makes a new MySQL
 * connection from the "connectionStringMySql" setting, so calls share no connection state.
 * SqlDatabaseObject reads a different setting, "connectionStringSql", and builds a SQL Server
 * database object.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using MySql.Data.MySqlClient;
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Utilities;
using Utilities.Config;


namespace Repository
{
    public class DocumentRepository
    {
        /// <summary>
        /// Each get builds a fresh SqlDatabase from the setting; the instance is not cached between
        /// accesses.
        /// </summary>
        protected static SqlDatabase SqlDatabaseObject
        {
            get
            {
                string machineName = Environment.MachineName;
                return new SqlDatabase(ConfigurationReader.Get("connectionStringSql"));
            }
        }
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        /// <summary>
        /// Returns the documents of project pid from the project, activity, activity note,
        /// alteration, alteration note, problem, problem note, risk and risk note tables. Each
        /// SELECT adds two literal columns: EntityType names the source table, and FilePath holds a
        /// folder string for that kind of document. These two columns tell apart rows that come
        /// from different tables.
        /// </summary>
        public static List<DocumentObject> GetByProject(string pid)
        {
            StringBuilder sb = new StringBuilder();
            // UNION, not UNION ALL, drops rows that match in all seven columns. Two documents with
            // the same description, name, date, creator, file name and source collapse into one
            // row. The single @pid parameter is reused in all nine branches. The active-row filter
            // differs by branch: the activity, alteration and risk note branches test the parent
            // update row's DeactivationDate, while the others test the document row's own.
            sb.Append(@"

                                    SELECT ProjectDocument.Description, ProjectDocument.DocumentName, ProjectDocument.DateCreated, User.Name, ProjectDocument.FileName, 'ProjectDocument' as EntityType, '/Files/Documents/Project/' as FilePath  FROM ProjectDocument INNER JOIN User ON ProjectDocument.CreatedBy=User.Id WHERE ProjectDocument.DeactivationDate IS NULL AND ProjectDocument.ProjectId = @pid
                                    
									UNION SELECT ActivityDocument.Description, ActivityDocument.DocumentName, ActivityDocument.DateCreated, User.Name, ActivityDocument.FileName, 'ActivityDocument' as EntityType, '/Files/Documents/Activity/' as FilePath FROM  ActivityDocument INNER JOIN User ON ActivityDocument.CreatedBy=User.Id INNER JOIN Activity ON ActivityDocument.ActivityId=Activity.Id WHERE ActivityDocument.DeactivationDate IS NULL AND  Activity.ProjectId = @pid
                                    
									UNION SELECT ActivityDocumentNote.Description, ActivityDocumentNote.DocumentName, ActivityDocumentNote.DateCreated, User.Name, ActivityDocumentNote.FileName,  'ActivityDocumentNote' as EntityType, '/Files/Documents/Task/' as FilePath FROM  ActivityDocumentNote INNER JOIN ActivityUpdate ON ActivityDocumentNote.ActivityId=ActivityUpdate.Id INNER JOIN User ON ActivityDocumentNote.CreatedBy=User.Id INNER JOIN Activity ON ActivityUpdate.ActivityId=Activity.Id WHERE ActivityUpdate.DeactivationDate IS NULL AND   Activity.ProjectId = @pid
                                    
									UNION SELECT AlternationDocument.Description, AlternationDocument.DocumentName, AlternationDocument.DateCreated, User.Name, AlternationDocument.FileName,  'AlternationDocument' as EntityType, '/Files/Documents/Project/' as FilePath FROM  AlternationDocument INNER JOIN User ON AlternationDocument.CreatedBy=User.Id INNER JOIN Alteration ON AlternationDocument.AlternationId=Alteration.Id WHERE AlternationDocument.DeactivationDate IS NULL AND Alteration.ProjectId = @pid
                                    
									UNION SELECT AlternationDocumentNote.Description, AlternationDocumentNote.DocumentName, AlternationDocumentNote.DateCreated, User.Name, AlternationDocumentNote.FileName,  'AlternationDocumentNote' as EntityType, '/Files/Documents/Alteration/' as FilePath FROM  AlternationDocumentNote INNER JOIN User ON AlternationDocumentNote.CreatedBy=User.Id  INNER JOIN AlternationUpdate ON AlternationDocumentNote.AlternationUpdateId=AlternationUpdate.Id INNER JOIN Alteration ON AlternationUpdate.AlternationId=Alteration.Id WHERE AlternationUpdate.DeactivationDate IS NULL AND Alteration.ProjectId = @pid
                                    
									UNION SELECT ProblemDocument.Description, ProblemDocument.DocumentName, ProblemDocument.DateCreated, User.Name, ProblemDocument.FileName,  'ProblemDocument' as EntityType, '/Files/Documents/Problem/' as FilePath FROM ProblemDocument INNER JOIN User ON ProblemDocument.CreatedBy=User.Id  INNER JOIN Problem ON ProblemDocument.ProblemId=Problem.Id WHERE ProblemDocument.DeactivationDate IS NULL AND Problem.ProjectId = @pid
                                    
									UNION SELECT ProblemDocumentNote.Description, ProblemDocumentNote.DocumentName, ProblemDocumentNote.DateCreated, User.Name, ProblemDocumentNote.FileName,  'ProblemDocumentNote' as EntityType, '/Files/Documents/Problem/' as FilePath FROM ProblemDocumentNote INNER JOIN User ON ProblemDocumentNote.CreatedBy=User.Id INNER JOIN ProblemUpdate ON ProblemDocumentNote.ProblemId=ProblemUpdate.Id INNER JOIN Problem ON ProblemUpdate.ProblemId=Problem.Id WHERE ProblemDocumentNote.DeactivationDate IS NULL AND Problem.ProjectId = @pid
                                    
									UNION SELECT RiskDocument.Description, RiskDocument.DocumentName, RiskDocument.DateCreated, User.Name, RiskDocument.FileName,  'RiskDocument' as EntityType, '/Files/Documents/Risk/' as FilePath FROM  RiskDocument INNER JOIN User ON RiskDocument.CreatedBy=User.Id INNER JOIN Risk ON RiskDocument.RiskId=Risk.Id WHERE RiskDocument.DeactivationDate IS NULL AND Risk.ProjectId = @pid
                                    
									UNION SELECT RiskDocumentNote.Description, RiskDocumentNote.DocumentName, RiskDocumentNote.DateCreated, User.Name, RiskDocumentNote.FileName,  'RiskDocumentNote' as EntityType, '/Files/Documents/Risk/' as FilePath FROM  RiskDocumentNote INNER JOIN User ON RiskDocumentNote.CreatedBy=User.Id INNER JOIN RiskUpdate ON RiskDocumentNote.RiskUpdateId=RiskUpdate.Id INNER JOIN Risk ON RiskUpdate.RiskId=Risk.Id WHERE RiskUpdate.DeactivationDate IS NULL AND Risk.ProjectId = @pid
                                    
                        ");
            // pid is bound as a parameter value rather than spliced into the SQL text.
            DataTable data = DocumentRepository.GetDataView(sb.ToString(), new MySqlParameter("@pid", pid));
            List<DocumentObject> returnList = new List<DocumentObject>();

            foreach (DataRow row in data.Rows)
            {
                DocumentObject obj = new DocumentObject();
                // The date goes through its string form and back, using the current culture on
                // both sides. A NULL DateCreated becomes an empty string, which makes
                // DateTime.Parse throw FormatException.
                obj.DateCreated = DateTime.Parse(row["DateCreated"].ToString());
                // NULL text columns turn into empty strings here, not null.
                obj.Description = row["Description"].ToString();
                obj.DocumentName = row["DocumentName"].ToString();
                obj.EntityType = row["EntityType"].ToString();
                obj.FileName = row["FileName"].ToString();
                obj.Name = row["Name"].ToString();
                obj.FilePath = row["FilePath"].ToString();

                returnList.Add(obj);
            }
            return returnList;
        }

        /// <summary>
        /// Entry point for a query without parameters; it forwards an empty array to the private
        /// overload.
        /// </summary>
        public static DataTable GetDataView(string query)
        {
            return GetDataView(query, new MySqlParameter[0]);
        }

        /// <summary>
        /// Runs the query text as given, with the supplied parameters bound by name. Fill opens the
        /// closed connection itself and closes it again afterwards, so the caller never opens it. A
        /// query that yields no rows gives an empty table, not null.
        /// </summary>
        private static DataTable GetDataView(string query, params MySqlParameter[] parameters)
        {
            MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["connectionStringMySql"].ConnectionString);
            using (MySqlCommand cmd = new MySqlCommand())
            {
                cmd.Connection = con;
                cmd.CommandText = query;
                cmd.Parameters.AddRange(parameters);
                MySqlDataAdapter sda = new MySqlDataAdapter(cmd);

                DataTable dt = new DataTable();
                sda.Fill(dt);
                return dt;
            }
        }
    }

    /// <summary>
    /// One row of GetByProject's result; Name holds the creator's name from the joined User table.
    /// </summary>
    public class DocumentObject
    {
        public string Description { get; set; }
        public string DocumentName { get; set; }
        public DateTime DateCreated { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public string EntityType { get; set; }

        public string FilePath { get; set; }
    }
}
