// Stand-in for the Enterprise Library Data Access Application Block (Microsoft.Practices.EnterpriseLibrary.Data;
// not served as a package). The code only constructs SqlDatabase(connectionString) in the SqlDatabaseObject
// properties of four repositories (never used further); this keeps that one member: a Database that holds the
// SQL Server connection string it was made for.
namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public abstract class Database
    {
        protected readonly string connectionString;

        protected Database(string connectionString)
        {
            this.connectionString = connectionString;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    public class SqlDatabase : Database
    {
        public SqlDatabase(string connectionString)
            : base(connectionString)
        {
        }
    }
}
