using MySql.Data.MySqlClient;
using System.Configuration;
using System.Data;

namespace Repository
{
    /// <summary>
    /// Free-text search over the names of active projects, tasks, risks, issues, changes and
    /// project documents. Each row carries Name, EntityType (the key SearchResult.aspx switches
    /// on to build the link), ProjectId and EntityId.
    /// </summary>
    public class SearchRepository
    {
        public static DataTable GetByProjectAndCriteria(string criteria)
        {
            // UNION ALL keeps every hit; the text goes in once as a parameter and is matched with
            // LIKE in every branch.
            string sqlSelect = @"
                SELECT Project.Name AS Name, 'ProjectBasicData' AS EntityType, Project.Id AS ProjectId, Project.Id AS EntityId FROM Project WHERE Project.DeactivationDate IS NULL AND Project.Name LIKE @criteria
                UNION ALL SELECT Activity.Name, 'TaskBasicData', Activity.ProjectId, Activity.Id FROM Activity INNER JOIN Project ON Activity.ProjectId=Project.Id WHERE Activity.DeactivationDate IS NULL AND Project.DeactivationDate IS NULL AND Activity.Name LIKE @criteria
                UNION ALL SELECT Risk.Name, 'Risk', Risk.ProjectId, Risk.Id FROM Risk INNER JOIN Project ON Risk.ProjectId=Project.Id WHERE Risk.DeactivationDate IS NULL AND Project.DeactivationDate IS NULL AND Risk.Name LIKE @criteria
                UNION ALL SELECT Problem.Name, 'Issue', Problem.ProjectId, Problem.Id FROM Problem INNER JOIN Project ON Problem.ProjectId=Project.Id WHERE Problem.DeactivationDate IS NULL AND Project.DeactivationDate IS NULL AND Problem.Name LIKE @criteria
                UNION ALL SELECT Alteration.Name, 'ChangesChange', Alteration.ProjectId, Alteration.Id FROM Alteration INNER JOIN Project ON Alteration.ProjectId=Project.Id WHERE Alteration.DeactivationDate IS NULL AND Project.DeactivationDate IS NULL AND Alteration.Name LIKE @criteria
                UNION ALL SELECT ProjectDocument.DocumentName, 'ProjectDocument', ProjectDocument.ProjectId, ProjectDocument.Id FROM ProjectDocument INNER JOIN Project ON ProjectDocument.ProjectId=Project.Id WHERE ProjectDocument.DeactivationDate IS NULL AND Project.DeactivationDate IS NULL AND (ProjectDocument.DocumentName LIKE @criteria OR ProjectDocument.Description LIKE @criteria)
                ORDER BY EntityType, Name";
            MySqlConnection objConn = new MySqlConnection(ConfigurationManager.ConnectionStrings["connectionStringMySql"].ConnectionString);
            using (MySqlCommand myCommand = new MySqlCommand())
            {
                myCommand.CommandText = sqlSelect;
                myCommand.Parameters.AddWithValue("@criteria", "%" + criteria + "%");
                myCommand.Connection = objConn;
                // Fill opens and closes the connection itself.
                MySqlDataAdapter sda = new MySqlDataAdapter(myCommand);
                DataTable dt = new DataTable();
                sda.Fill(dt);
                return dt;
            }
        }
    }
}
