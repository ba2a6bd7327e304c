namespace ProjectManagement.Reports
{
    using System.Data;
    using System.Linq;
    using Repository;
    using Telerik.Reporting;

    /// <summary>
    /// The parts the reports share: their parameters and their data sources on the MySQL connection.
    /// </summary>
    internal static class ReportParts
    {
        /// <summary>
        /// A data source running sql; each @Name in it takes the value of the report parameter Name.
        /// </summary>
        internal static SqlDataSource Source(Report report, string name, string sql)
        {
            var source = new SqlDataSource { Name = name, ConnectionString = "connectionStringMySql", SelectCommand = sql };
            foreach (ReportParameter p in report.ReportParameters.Where(p => sql.Contains("@" + p.Name)))
            {
                DbType type = p.Type == ReportParameterType.Integer ? DbType.Int64 : p.Type == ReportParameterType.Boolean ? DbType.Boolean : DbType.String;
                source.Parameters.Add(new SqlDataSourceParameter("@" + p.Name, type, "= Parameters." + p.Name + ".Value"));
            }
            return source;
        }

        /// <summary>
        /// The project: the given one, or (projectId null) one chosen from the active projects, none for all.
        /// </summary>
        internal static ReportParameter Project(long? projectId, bool visible)
        {
            ReportParameter param = Choice("Project", Utilities.Text.String.GetLexicalItem("Common_Project"), projectId == null ? new ReportsRepository().GetProjectParam() : null);
            param.Value = projectId;
            param.AllowNull = projectId == null;
            param.Visible = visible;
            return param;
        }

        /// <summary>
        /// An optional id chosen from the items of list (by Id, shown by Name); none means all.
        /// </summary>
        internal static ReportParameter Choice(string name, string text, object list)
        {
            var param = new ReportParameter { Name = name, Text = text, Type = ReportParameterType.Integer, AllowBlank = true, AllowNull = true, Visible = true };
            param.AvailableValues.DataSource = list;
            param.AvailableValues.ValueMember = "Id";
            param.AvailableValues.DisplayMember = "Name";
            return param;
        }

        /// <summary>
        /// An optional whole number (a year); none means any.
        /// </summary>
        internal static ReportParameter Number(string name, string text)
        {
            return new ReportParameter { Name = name, Text = text, Type = ReportParameterType.Integer, AllowBlank = true, AllowNull = true, Visible = true };
        }

        /// <summary>
        /// A hidden text given to the SQL (the session's language, the words for yes and no).
        /// </summary>
        internal static ReportParameter Hidden(string name, string value)
        {
            return new ReportParameter { Name = name, Text = "", Type = ReportParameterType.String, Value = value, AllowBlank = false, AllowNull = false, Visible = false };
        }

        /// <summary>
        /// Adds the hidden Yes and No texts that the SQL writes for true and false.
        /// </summary>
        internal static void AddYesNo(Report report)
        {
            report.ReportParameters.Add(Hidden("Yes", Utilities.Text.String.GetLexicalItem("Common_Yes")));
            report.ReportParameters.Add(Hidden("No", Utilities.Text.String.GetLexicalItem("Common_No")));
        }
    }
}
