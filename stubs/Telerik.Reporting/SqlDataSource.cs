// Stand-in for Telerik Reporting's SqlDataSource (Telerik.Reporting, commercial, not served): a SQL command run
// through the ADO.NET provider factory of its connection. ConnectionString is the name of a <connectionStrings>
// entry (its providerName picks the factory) or a connection string for ProviderName. A parameter's value is a
// constant or the expression "= Parameters.<Name>.Value", the value of that report parameter.
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telerik.Reporting
{
    public class SqlDataSource
    {
        private readonly List<SqlDataSourceParameter> parameters = new List<SqlDataSourceParameter>();

        public SqlDataSource()
        {
            ProviderName = "System.Data.SqlClient";
        }

        public string Name { get; set; }
        public string ConnectionString { get; set; }
        public string ProviderName { get; set; }
        public string SelectCommand { get; set; }

        public List<SqlDataSourceParameter> Parameters { get { return parameters; } }

        // Runs the command with the values of the report's parameters.
        internal DataTable Select(IList<ReportParameter> reportParameters)
        {
            var named = ConfigurationManager.ConnectionStrings[ConnectionString];
            DbProviderFactory factory = DbProviderFactories.GetFactory(named != null ? named.ProviderName : ProviderName);
            using (DbConnection connection = factory.CreateConnection())
            using (DbCommand command = connection.CreateCommand())
            {
                connection.ConnectionString = named != null ? named.ConnectionString : ConnectionString;
                command.CommandText = SelectCommand;
                foreach (SqlDataSourceParameter p in parameters)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = p.Name;
                    parameter.DbType = p.DbType;
                    parameter.Value = Evaluate(p.Value, reportParameters) ?? System.DBNull.Value;
                    command.Parameters.Add(parameter);
                }
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        // "= Parameters.X.Value" gives the value of report parameter X; anything else is a constant.
        internal static object Evaluate(object value, IList<ReportParameter> reportParameters)
        {
            Match m = Regex.Match(value as string ?? "", @"^\s*=\s*Parameters\.(\w+)\.Value\s*$");
            if (!m.Success)
                return value;
            ReportParameter parameter = reportParameters.FirstOrDefault(r => r.Name == m.Groups[1].Value);
            return parameter == null ? null : parameter.Value;
        }
    }

    public class SqlDataSourceParameter
    {
        public SqlDataSourceParameter(string name, DbType dbType, object value)
        {
            Name = name;
            DbType = dbType;
            Value = value;
        }

        public string Name { get; set; }
        public DbType DbType { get; set; }
        public object Value { get; set; }
    }
}
