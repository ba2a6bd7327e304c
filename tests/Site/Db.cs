using MySql.Data.MySqlClient;

namespace Tests.Site
{
    /// <summary>The test database: statements with parameters @p0, @p1, ...</summary>
    public static class Db
    {
        public static string ConnectionString;

        public static object Scalar(string sql, params object[] args)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            using (MySqlCommand command = Command(connection, sql, args))
                return command.ExecuteScalar();
        }

        /// <summary>Runs an insert or update; returns the id of the inserted row.</summary>
        public static long Exec(string sql, params object[] args)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            using (MySqlCommand command = Command(connection, sql, args))
            {
                command.ExecuteNonQuery();
                return command.LastInsertedId;
            }
        }

        /// <summary>A user with e-mail name@localhost in the given role; the session module logs in by the name.</summary>
        public static long NewUser(string userName, long role = 4)
        {
            return Exec("INSERT INTO `User` (`Name`, `UserName`, `Email`, `Password`, `RoleId`, `CreatedBy`, `DateCreated`) VALUES (@p0, @p0, @p1, 'x', @p2, 1, NOW())",
                userName, userName + "@localhost", role);
        }

        /// <summary>Puts the user on the project's team in the role.</summary>
        public static long Member(long project, long user, long role)
        {
            return Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, @p1, @p2)", project, role, user);
        }

        static MySqlCommand Command(MySqlConnection connection, string sql, object[] args)
        {
            connection.Open();
            var command = new MySqlCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
                command.Parameters.AddWithValue("@p" + i, args[i]);
            return command;
        }
    }
}
