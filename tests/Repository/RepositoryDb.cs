using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Tests.Site;

namespace Tests.RepositoryTests
{
    /// <summary>
    /// Points the repositories at the test database of the "Site" collection and writes the rows a repository test
    /// needs straight into it. Names carry a fresh suffix so tests do not see each other's rows.
    /// </summary>
    static class RepositoryDb
    {
        /// <summary>
        /// The repositories read two connection strings: connectionStringMySql (raw SQL) and ProjectManagementEntities
        /// (the ObjectContext, over the EF4 provider that App.config registers); they are put on the test database here.
        /// Under Mono the first ObjectContext starts System.Web's HttpRuntime, which puts the web configuration system in
        /// place of the test assembly's: that is let happen here, once, and the test configuration put back.
        /// </summary>
        static RepositoryDb()
        {
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            object testConfiguration = configSystem.GetValue(null);
            RuntimeHelpers.RunClassConstructor(typeof(System.Web.HttpRuntime).TypeHandle);
            configSystem.SetValue(null, testConfiguration);

            string server = Db.ConnectionString + ";AutoEnlist=false;CheckParameters=false";
            ConnectionStringSettingsCollection strings = ConfigurationManager.ConnectionStrings;
            typeof(ConfigurationElement).GetField("readOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(strings, false);
            strings.Add(new ConnectionStringSettings("connectionStringMySql", server));
            strings.Add(new ConnectionStringSettings("ProjectManagementEntities", "metadata=res://*/ProjectManagementModel.csdl|res://*/ProjectManagementModel.ssdl|res://*/ProjectManagementModel.msl;provider=MySql.Data.MySqlClient;provider connection string=\"" + server + "\"", "System.Data.EntityClient"));
        }

        public static string Unique(string name)
        {
            return name + "-" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>Inserts a row with the properties of values as its columns; returns its id.</summary>
        public static long Insert(string table, object values)
        {
            var properties = values.GetType().GetProperties();
            return Db.Exec("INSERT INTO `" + table + "` (" + string.Join(",", properties.Select(p => "`" + p.Name + "`")) + ") VALUES ("
                + string.Join(",", properties.Select((p, i) => "@p" + i)) + ")", properties.Select(p => p.GetValue(values) ?? DBNull.Value).ToArray());
        }

        public static long Count(string table, string column, long value)
        {
            return Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM `" + table + "` WHERE `" + column + "`=@p0", value));
        }

        public static long NewRole()
        {
            return Insert("Role", new { Name = Unique("role"), IsProjectManager = false, IsSuperAdmin = false });
        }

        public static long NewUser(string password = "pass", DateTime? deactivated = null, string name = null)
        {
            string stored = new global::Repository.UserRepository().GetForCheking(password);
            return Insert("User", new { Name = name ?? Unique("name"), UserName = Unique("user"), Email = Unique("mail") + "@example.org", Password = stored, RoleId = NewRole(), CreatedBy = 1, DateCreated = DateTime.Now, DeactivationDate = deactivated });
        }

        public static long NewProject(bool archived = false, DateTime? endDate = null)
        {
            return Insert("Project", new { Name = Unique("project"), ProjectNumber = Unique("P"), CreatedBy = 1, DateCreated = DateTime.Now, StartDate = DateTime.Today.AddDays(-30), EndDate = endDate ?? DateTime.Today.AddDays(30), IsArchived = archived, IsPrivate = false });
        }

        public static long NewRisk(long projectId, DateTime? resolveUntil = null)
        {
            return Insert("Risk", new { ProjectId = projectId, Name = Unique("risk"), CreatedBy = 1, DateCreated = DateTime.Now, UpdatedBy = 1, IsClosed = false, ResolveUntil = resolveUntil });
        }

        public static long NewActivity(long projectId, int progress = 0, DateTime? deactivated = null)
        {
            return Insert("Activity", new { Name = Unique("activity"), ProjectId = projectId, StartDate = DateTime.Today, EndDate = DateTime.Today.AddDays(5), Progress = progress, OrdinalNumber = 1, IsClosed = false, IsMilestone = false, CreatedBy = 1, DateCreated = DateTime.Now, UpdatedBy = 1, DateUpdated = DateTime.Now, DeactivationDate = deactivated });
        }
    }
}
