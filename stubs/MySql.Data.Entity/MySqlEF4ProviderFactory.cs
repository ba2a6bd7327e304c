// Stand-in for the Entity Framework 4 provider of MySQL Connector/NET (no EF4 provider for MySQL or MariaDB is
// served as a package). Registered under the invariant name MySql.Data.MySqlClient in <system.data><DbProviderFactories>;
// connections, commands and parameters come from MySql.Data's MySqlClientFactory, and EF gets its DbProviderServices here.
using System;
using System.Data.Common;
using System.Reflection;
using MySql.Data.MySqlClient;

namespace MySql.Data.Entity
{
    public sealed class MySqlEF4ProviderFactory : DbProviderFactory, IServiceProvider
    {
        public static readonly MySqlEF4ProviderFactory Instance = new MySqlEF4ProviderFactory();

        // EF reads the factory (DbProviderFactories.GetFactory) before it loads any metadata, so this runs first.
        static MySqlEF4ProviderFactory()
        {
            // Mono's System.Data.Entity.dll ships without its schema resources (System.Data.Resources.*.xsd): this
            // assembly embeds them under the same names and answers for them.
            AppDomain.CurrentDomain.ResourceResolve += (sender, args) =>
                args.Name.StartsWith("System.Data.Resources.", StringComparison.Ordinal) &&
                typeof(MySqlEF4ProviderFactory).Assembly.GetManifestResourceInfo(args.Name) != null
                    ? typeof(MySqlEF4ProviderFactory).Assembly : null;

            // EF asks a store connection for its factory (MySqlConnection answers MySqlClientFactory.Instance) and
            // that factory for DbProviderServices; MySql.Data 6.9.12 looks for them in its own signed EF assemblies.
            // Point its two lookup fields at this provider's services instead.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(MySqlClientFactory).GetField("dbServicesType", flags).SetValue(MySqlClientFactory.Instance, typeof(DbProviderServices));
            typeof(MySqlClientFactory).GetField("mySqlDbProviderServicesInstance", flags).SetValue(MySqlClientFactory.Instance,
                typeof(MySqlEF4ProviderServices).GetField("Instance", BindingFlags.Static | BindingFlags.Public));
        }

        public override DbCommand CreateCommand() { return MySqlClientFactory.Instance.CreateCommand(); }
        public override DbCommandBuilder CreateCommandBuilder() { return MySqlClientFactory.Instance.CreateCommandBuilder(); }
        public override DbConnection CreateConnection() { return MySqlClientFactory.Instance.CreateConnection(); }
        public override DbConnectionStringBuilder CreateConnectionStringBuilder() { return MySqlClientFactory.Instance.CreateConnectionStringBuilder(); }
        public override DbDataAdapter CreateDataAdapter() { return MySqlClientFactory.Instance.CreateDataAdapter(); }
        public override DbParameter CreateParameter() { return MySqlClientFactory.Instance.CreateParameter(); }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(DbProviderServices) ? MySqlEF4ProviderServices.Instance : null;
        }
    }
}
