namespace ProjectManagement.Reports
{
    using System.Data;
    using Telerik.Reporting;

    partial class ProjectPlan
    {
        // Alterations, problems and risks: the same columns from their own tables ({0}, users in {1} by {2}).
        private const string IssuesSql =
            @"SELECT x.Name AS `{0}`, IF(x.IsClosed, @Yes, @No) AS Closed,
                     (SELECT GROUP_CONCAT(u.Name ORDER BY u.Name SEPARATOR ', ') FROM {1} xu JOIN `User` u ON u.Id = xu.UserId
                       WHERE xu.{2} = x.Id AND xu.DeactivationDate IS NULL) AS Users,
                     ei.Name AS Influence, ep.Name AS Priority, x.ResolveUntil AS `Resolve until`, x.SolveDate AS Solved
              FROM {0} x LEFT JOIN EnumInfluence ei ON ei.Id = x.Influence LEFT JOIN EnumPriority ep ON ep.Id = x.Priority
              WHERE x.ProjectId = @Project AND x.DeactivationDate IS NULL
              ORDER BY x.DateCreated, x.Id";

        /// <summary>
        /// The project's basic data, then one section per flag parameter: a caption and the rows of its data source.
        /// </summary>
        private void InitializeComponent()
        {
            ReportParts.AddYesNo(this);
            this.BasicDataSource = PlanSource("BasicDataSource",
                @"SELECT p.Name AS Project, p.ProjectNumber AS `Number`, pc.Name AS Category, ps.Name AS Status, m.Name AS Manager,
                         p.StartDate AS `Start`, p.EndDate AS `End`, p.ProjectPrice AS Price, c.Symbol AS Currency, w.Name AS `In accordance with`,
                         (SELECT GROUP_CONCAT(x.Name ORDER BY x.Name SEPARATOR ', ') FROM ProjectProjectApplied pa JOIN ProjectApplied x ON x.Id = pa.ProjectAppliedId
                           WHERE pa.ProjectId = p.Id AND pa.DeactivationDate IS NULL) AS Applicants,
                         (SELECT GROUP_CONCAT(x.Name ORDER BY x.Name SEPARATOR ', ') FROM ProjectProjectUser pu JOIN ProjectUser x ON x.Id = pu.ProjectUserId
                           WHERE pu.ProjectId = p.Id AND pu.DeactivationDate IS NULL) AS `Target users`,
                         (SELECT GROUP_CONCAT(x.Name ORDER BY x.Name SEPARATOR ', ') FROM ProjectProjectLocation pl JOIN ProjectLocation x ON x.Id = pl.ProjectLocationId
                           WHERE pl.ProjectId = p.Id AND pl.DeactivationDate IS NULL) AS Locations
                  FROM Project p LEFT JOIN ProjectCategory pc ON pc.Id = p.ProjectCategoryId LEFT JOIN ProjectStatus ps ON ps.Id = p.ProjectStatusId
                  LEFT JOIN `User` m ON m.Id = p.ManagerId LEFT JOIN Currency c ON c.Id = p.CurrencyId
                  LEFT JOIN ProjectInAccordanceWith w ON w.Id = p.ProjectInAccordanceWithId
                  WHERE p.Id = @Project");
            this.BudgetDS = PlanSource("BudgetDS",
                @"SELECT ou.Name AS `Organization unit`, b.Value, c.Symbol AS Currency
                  FROM ProjectBudget b LEFT JOIN OrganizationUnit ou ON ou.Id = b.OrganizationUnitId LEFT JOIN Currency c ON c.Id = b.CurrencyId
                  WHERE b.ProjectId = @Project AND b.DeactivationDate IS NULL ORDER BY b.Id");
            this.ActivitiesDS = PlanSource("ActivitiesDS",
                @"SELECT a.Name AS Activity, a.StartDate AS `Start`, a.EndDate AS `End`, a.Progress,
                         (SELECT GROUP_CONCAT(u.Name ORDER BY u.Name SEPARATOR ', ') FROM ActivityUser au JOIN `User` u ON u.Id = au.UserId
                           WHERE au.ActivityId = a.Id) AS Users,
                         a.Price, IF(a.IsClosed, @Yes, @No) AS Closed
                  FROM Activity a WHERE a.ProjectId = @Project AND a.DeactivationDate IS NULL ORDER BY a.StartDate, a.OrdinalNumber, a.Id");
            this.CommentsDS = PlanSource("CommentsDS",
                @"SELECT a.Name AS Activity, au.DateCreated AS `Date`, u.Name AS `User`, au.ActivityUpdate AS Note
                  FROM ActivityUpdate au JOIN Activity a ON a.Id = au.ActivityId LEFT JOIN `User` u ON u.Id = au.CreatedBy
                  WHERE a.ProjectId = @Project AND au.DeactivationDate IS NULL AND a.DeactivationDate IS NULL ORDER BY au.DateCreated, au.Id");
            this.ExpensesDS = PlanSource("ExpensesDS",
                @"SELECT e.Name AS Expense, et.Name AS `Type`, e.ExpenseDate AS `Date`, e.Price, c.Symbol AS Currency
                  FROM Expense e JOIN Project p ON p.Id = e.ProjectId LEFT JOIN ExpenseType et ON et.Id = e.ExpenseTypeId
                  LEFT JOIN Currency c ON c.Id = p.CurrencyId
                  WHERE e.ProjectId = @Project AND e.DeactivationDate IS NULL ORDER BY e.ExpenseDate, e.Id");
            this.ResourcesDS = PlanSource("ResourcesDS",
                @"SELECT r.ResourceName AS Resource, rt.Name AS `Resource type`, mu.Name AS Unit, pr.PlanedAmount AS `Planned amount`,
                         pr.Cost AS `Unit price`, ROUND(pr.PlanedAmount * pr.Cost, 2) AS `Planned costs`
                  FROM projectresource pr JOIN Resource r ON r.Id = pr.ResourceId JOIN ResourceType rt ON rt.Id = pr.ResourceTypeId
                  LEFT JOIN ResourceMesurmentUnit mu ON mu.Id = pr.ValueProjectResource
                  WHERE pr.ProjectId = @Project ORDER BY r.ResourceName, pr.Id");
            this.MilestonesDS = PlanSource("MilestonesDS",
                @"SELECT m.Name AS Milestone, m.StartDate AS `Start`, m.EndDate AS `End`, IF(m.IsClosed, @Yes, @No) AS Closed
                  FROM Milestone m WHERE m.ProjectId = @Project AND m.DeactivationDate IS NULL ORDER BY m.StartDate, m.Id");
            this.AlterationsDS = PlanSource("AlterationsDS", string.Format(IssuesSql, "Alteration", "AlterationUser", "AlterationId"));
            this.ProblemsDS = PlanSource("ProblemsDS", string.Format(IssuesSql, "Problem", "ProblemUser", "ProblemId"));
            this.RiskDS = PlanSource("RiskDS", string.Format(IssuesSql, "Risk", "RiskUser", "RiskId"));
            this.DemographicDataDS = PlanSource("DemographicDataDS",
                @"SELECT pu.Name AS `Target users`, d.NumberOfUsers AS `Number of users`, IF(d.GenderPresence, @Yes, @No) AS `Gender presence`,
                         d.Men, d.Women, d.Children, d.Unknown
                  FROM ProjectDemographicData d LEFT JOIN ProjectUser pu ON pu.Id = d.ProjectUserId
                  WHERE d.ProjectId = @Project AND d.DeactivationDate IS NULL ORDER BY d.Id");

            this.DataSource = this.BasicDataSource;
            this.reportHeaderSection1 = new ReportHeaderSection();
            this.Items.Add(this.reportHeaderSection1);
            AddSection(this.textBox2 = new TextBox(), "UI_Budget", this.table1 = new Table(), this.BudgetDS, "ShowBudget");
            AddSection(this.textBox3 = new TextBox(), "UI_Activities", this.table2 = new Table(), this.ActivitiesDS, "ShowActivities");
            AddSection(this.textBox4 = new TextBox(), "UI_Notes", this.table11 = new Table(), this.CommentsDS, "ShowComments");
            AddSection(this.textBox5 = new TextBox(), "UI_Expenses", this.table3 = new Table(), this.ExpensesDS, "Expenses");
            AddSection(this.textBox6 = new TextBox(), "UI_Resources", this.table5 = new Table(), this.ResourcesDS, "Resources");
            AddSection(this.textBox7 = new TextBox(), "UI_Milestones", this.table6 = new Table(), this.MilestonesDS, "Milestones");
            AddSection(this.textBox8 = new TextBox(), "UI_Alterations", this.table7 = new Table(), this.AlterationsDS, "Alterations");
            AddSection(this.textBox9 = new TextBox(), "UI_Problems", this.table8 = new Table(), this.ProblemsDS, "Problems");
            AddSection(this.textBox10 = new TextBox(), "UI_Risks", this.table9 = new Table(), this.RiskDS, "Risks");
            AddSection(this.textBox11 = new TextBox(), "UI_DemographicData", this.table10 = new Table(), this.DemographicDataDS, "DemographicData");
        }

        private static SqlDataSource PlanSource(string name, string sql)
        {
            var source = new SqlDataSource { Name = name, ConnectionString = "connectionStringMySql", SelectCommand = sql };
            source.Parameters.Add(new SqlDataSourceParameter("@Project", DbType.Int64, "= Parameters.Project.Value"));
            source.Parameters.Add(new SqlDataSourceParameter("@Yes", DbType.String, "= Parameters.Yes.Value"));
            source.Parameters.Add(new SqlDataSourceParameter("@No", DbType.String, "= Parameters.No.Value"));
            return source;
        }

        // a caption and a table, both shown when the flag parameter is true
        private void AddSection(TextBox caption, string captionKey, Table table, SqlDataSource source, string flag)
        {
            caption.Value = Utilities.Text.String.GetLexicalItem(captionKey);
            table.DataSource = source;
            caption.Bindings.Add(new Binding("Visible", "= Parameters." + flag + ".Value"));
            table.Bindings.Add(new Binding("Visible", "= Parameters." + flag + ".Value"));
            this.reportHeaderSection1.Items.Add(caption);
            this.reportHeaderSection1.Items.Add(table);
        }
    }
}
