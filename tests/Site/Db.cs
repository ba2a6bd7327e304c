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
