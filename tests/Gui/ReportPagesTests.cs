/*
 * Checks the report pages against data seeded straight into the database. SeededProject builds a
 * project with one row of each kind the reports read. The tests open report pages either with a
 * GET or by filling the parameter form and pressing Preview. Rows then flattens every report table
 * into pipe-joined strings, so each assertion compares a whole row, including cell order,
 * formatting such as 3/5/2030, two-decimal amounts and the € sign, and empty cells. A second
 * seeded project provides rows that a project filter must leave out.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Tests.Site;
using Xunit;

namespace Tests.Gui
{
    /// <summary>The project reports (project tab bar) and the company reports (main menu).</summary>
    [Collection("Site")]
    public class ReportPagesTests
    {
        /// <summary>
        /// A project starting in the given year with a task (and a deactivated one), an expense, a time use, two
        /// activities (the second under the first) with a resource used on the first, a budget and a risk.
        /// </summary>
        static long SeededProject(string name, int year, long? accordance = null)
        {
            // StartDate is March 1 of the given year and EndDate stays NULL. ProjectPrice 1000 is
            // what the yearly price report sums.
            long project = Db.Exec("INSERT INTO `Project` (`Name`, `ProjectNumber`, `CreatedBy`, `DateCreated`, `StartDate`, `EndDate`, `IsArchived`, `IsPrivate`, " +
                "`ManagerId`, `CurrencyId`, `ProjectCategoryId`, `ProjectStatusId`, `ProjectInAccordanceWithId`, `ProjectPrice`) " +
                "VALUES (@p0, @p0, 1, NOW(), @p1, NULL, 0, 0, 1, 1, 1, 1, @p2, 1000)", name, new System.DateTime(year, 3, 1), accordance);
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 2, 1)", project);
            // design is the top activity with ordinal 1 and drawings is its child, also with
            // ordinal 1, which the activities summary numbers 1.1.
            long design = Activity(project, name + " design", year, null, 1);
            Activity(project, name + " drawings", year, design, 1);
            // The task is closed and dated March 5, so its rows show Yes and 3/5/year.
            Db.Exec("INSERT INTO `Task` (`ProjectId`, `ActivityId`, `Name`, `CreatedBy`, `DateCreated`, `IsClosed`, `TaskDate`) VALUES (@p0, @p1, @p2, 1, NOW(), 1, @p3)",
                project, design, name + " task", new System.DateTime(year, 3, 5));
            // This task is deactivated and belongs to no activity, so the tab reports must leave
            // it out.
            Db.Exec("INSERT INTO `Task` (`ProjectId`, `Name`, `CreatedBy`, `DateCreated`, `IsClosed`, `DeactivationDate`) VALUES (@p0, @p1, 1, NOW(), 0, NOW())", project, name + " old task");
            Db.Exec("INSERT INTO `Expense` (`ProjectId`, `Name`, `ExpenseTypeId`, `ExpenseDate`, `Price`, `DateCreated`, `CreatedBy`, `DateUpdated`, `UpdatedBy`) " +
                "VALUES (@p0, @p1, 2, @p2, 80, NOW(), 1, NOW(), 1)", project, name + " tickets", new System.DateTime(year, 3, 10));
            // Three hours and 30 minutes with amount 150 on March 3 appear as 3|30|150.00 in the
            // time-use rows.
            Db.Exec("INSERT INTO `TimeUse` (`ProjectId`, `ActivityId`, `UserId`, `Amount`, `CreatedBy`, `DateCreated`, `UpdatedBy`, `Hours`, `Minutes`, `Payable`, `TimeUseDate`, `Description`) " +
                "VALUES (@p0, @p1, 1, 150, 1, NOW(), 1, 3, 30, 1, @p2, @p3)", project, design, new System.DateTime(year, 3, 3), name + " survey");
            long resource = Db.Exec("INSERT INTO `Resource` (`ResourceName`, `CreatedBy`, `DateCreated`, `ResourceTypeId`) VALUES (@p0, 1, NOW(), 1)", name + " engineer");
            // The planned use is 100 units at cost 50, which the actual resource list shows as
            // 50.00|100.00|5000.00, since 100 × 50 = 5000.
            long planned = Db.Exec("INSERT INTO `projectresource` (`ProjectId`, `ResourceId`, `ResourceTypeId`, `ValueProjectResource`, `Cost`, `PlanedAmount`, `CreatedBy`, `DateCreated`) " +
                "VALUES (@p0, @p1, 1, 1, 50, 100, 1, NOW())", project, resource);
            // The actual use on design is amount 20 at unit price 50 for cost 1000, shown as 20.00
            // and 1000.00 in the resource rows.
            Db.Exec("INSERT INTO `ActivityResource` (`ActivityId`, `Amount`, `Cost`, `UnitPrice`, `CreatedBy`, `DateCreated`, `ProjectResourceId`, `ValueResource`) " +
                "VALUES (@p0, 20, 1000, 50, 1, NOW(), @p1, 1)", design, planned);
            // The budget of 900 appears as 900.00 under Head office in the finance and plan rows.
            Db.Exec("INSERT INTO `ProjectBudget` (`ProjectId`, `CurrencyId`, `OrganizationUnitId`, `Value`) VALUES (@p0, 1, 1, 900)", project);
            Db.Exec("INSERT INTO `Risk` (`ProjectId`, `Name`, `CreatedBy`, `DateCreated`, `UpdatedBy`, `Influence`, `Priority`, `IsClosed`) VALUES (@p0, @p1, 1, NOW(), 1, 1, 1, 0)",
                project, name + " flood");
            return project;
        }

        /// <summary>
        /// Every activity runs from March 1 to April 1 of the year with price 300 and progress 50.
        /// Two per project give the 600.00 that the period stats sum.
        /// </summary>
        static long Activity(long project, string name, int year, long? parent, int ordinal)
        {
            return Db.Exec("INSERT INTO `Activity` (`Name`, `StartDate`, `EndDate`, `Price`, `ParentId`, `ProjectId`, `OrdinalNumber`, `IsClosed`, `IsMilestone`, `DateCreated`, `CreatedBy`, `DateUpdated`, `UpdatedBy`, `Progress`) " +
                "VALUES (@p0, @p1, @p2, 300, @p3, @p4, @p5, 0, 0, NOW(), 1, NOW(), 1, 50)", name, new System.DateTime(year, 3, 1), new System.DateTime(year, 4, 1), parent, project, ordinal);
        }

        /// <summary>The rows of the report tables, each as its cells joined by "|" (header rows included).</summary>
        static List<string> Rows(Page page)
        {
            // Only bare <tr>, <td> and <th> tags with no attributes are matched, and each
            // non-greedy pattern stops at the first closing tag. Cells are HTML-decoded, and an
            // empty cell leaves an empty field, so <tr><td>A</td><td></td><td>3</td></tr> becomes
            // A||3. A page with no report table gives an empty list.
            return Regex.Matches(page.Html, @"<table class=""report-table"".*?</table>", RegexOptions.Singleline).Cast<Match>()
                .SelectMany(t => Regex.Matches(t.Value, "<tr>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>())
                .Select(r => string.Join("|", Regex.Matches(r.Groups[1].Value, "<t[dh]>(.*?)</t[dh]>", RegexOptions.Singleline).Cast<Match>()
                    .Select(c => WebUtility.HtmlDecode(c.Groups[1].Value)))).ToList();
        }

        /// <summary>The report's Preview with the given parameter values (parameter name, value pairs).</summary>
        static Page Preview(Browser browser, string path, params string[] values)
        {
            // The page is loaded first so the Preview click posts its form. The values alternate
            // between a parameter name and its value.
            Page page = browser.Get(path);
            return browser.Click(page, "preview", values);
        }

        [Fact]
        public void ProjectReportsShowTheRowsOfTheCurrentProject()
        {
            long project = SeededProject("Bridge report", 2030);
            SeededProject("Other report", 2030);
            var browser = new Browser();
            // The dashboard's tab bar has to link every report with the project's pid.
            string tabs = browser.Get("Pages/ProjectDashboard.aspx?pid=" + project).Html;
            // Expected rows for each tab report, in cell order, with blank fields as empty cells
            // and dates from the March days seeded for 2030.
            var expected = new Dictionary<string, string>
            {
                { "ProjectTasks", "Bridge report|Bridge report task|Bridge report design||Yes|3/5/2030|" },
                { "ExpensesReport", "Bridge report tickets|Travel||3/10/2030|||||80.00|€|No" },
                { "TimeUseReport", "Bridge report|Administrator|Bridge report design|3/3/2030|3|30|150.00|Yes|Bridge report survey" },
                { "ProjectResourceListActual", "Bridge report|1|Bridge report engineer|Human resources|Hour|50.00|100.00|5000.00|20.00|1000.00|€" },
                { "ProjectResourceListByActivity", "Bridge report|Bridge report design|Bridge report engineer|Human resources||20.00|Hour|50.00|1000.00|€" },
                { "ProjectPlanReport", "Bridge report flood|No||High|High||" },
            };
            foreach (var report in expected)
            {
                Assert.Contains("ProjectReports/" + report.Key + ".aspx?pid=" + project, tabs);
                List<string> rows = Rows(browser.Get("Pages/ProjectReports/" + report.Key + ".aspx?pid=" + project));
                Assert.Contains(report.Value, rows);
                // Every row of the page is searched, so both the other project's rows and the
                // deactivated task must be filtered out.
                Assert.DoesNotContain(rows, r => r.Contains("Other report") || r.Contains("old task"));
            }
        }

        [Fact]
        public void CompanyReportsShowTheRowsTheirReportsCompute()
        {
            // A fresh accordance shared by the two projects, so the accordance report is expected
            // to count exactly 2.
            long accordance = Db.Exec("INSERT INTO `ProjectInAccordanceWith` (`Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES ('RPT', 'Report law', 1, NOW())");
            long project = SeededProject("Tower report", 2091, accordance);
            // The second project doubles the yearly figures for 2091: 2 projects, and 2 × 1000 =
            // 2000.00 in price. These counts hold only while no other project starts in that year.
            SeededProject("Hall report", 2091, accordance);
            long group = Db.Exec("INSERT INTO `ProjectUser` (`Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES ('RPT', 'Report pupils', 1, NOW())");
            // Only Tower report is linked to the new group, which yields the single
            // ProjectUsersResources row checked below.
            Db.Exec("INSERT INTO `ProjectProjectUser` (`ProjectId`, `ProjectUserId`, `CreatedBy`, `DateCreated`) VALUES (@p0, @p1, 1, NOW())", project, group);
            var browser = new Browser();
            string menu = browser.Get("Default.aspx").Html, id = project.ToString();

            Assert.Contains("Report law|2", Rows(browser.Get("Pages/Reports/NumberOfProjectsByAccordance.aspx")));
            Assert.Contains("2091|3|2", Rows(Preview(browser, "Pages/Reports/NumberOfProjectsByDate.aspx", "YearFrom", "2091", "YearTo", "2091")));
            Assert.Contains("2091|2|2000.00|€", Rows(Preview(browser, "Pages/Reports/NumberOfProjectsByYearAndPrice.aspx", "YearFrom", "2091")));
            // drawings, with ordinal 1 under design's ordinal 1, is numbered 1.1, and its row
            // shows the seeded dates, progress and price.
            Assert.Contains("Tower report|1.1|Tower report drawings|3/1/2091|4/1/2091|50||300.00||||€",
                Rows(Preview(browser, "Pages/Reports/ProjectActivitiesSummary.aspx", "Project", id)));
            Assert.Contains("Tower report|Head office|General|2091|900.00|80.00|€", Rows(Preview(browser, "Pages/Reports/ProjectFinances.aspx", "Project", id)));
            // The two activities of 300 each sum to 600.00 for the project's year.
            Assert.Contains("3|600.00|€", Rows(Preview(browser, "Pages/Reports/ProjectStatsByPeriod.aspx", "Project", id, "Year", "2091")));
            Assert.Contains("Tower report|1|Tower report engineer|Human resources|Hour|50.00|100.00|5000.00|20.00|1000.00|€",
                Rows(Preview(browser, "Pages/Reports/ProjectResourceListActual.aspx", "Project", id)));
            Assert.Contains("Tower report|Tower report design|Tower report engineer|Human resources||20.00|Hour|50.00|1000.00|€",
                Rows(Preview(browser, "Pages/Reports/ProjectResourceListByActivity.aspx", "Project", id)));
            Assert.Contains("Tower report|Tower report task|Tower report design||Yes|3/5/2091|", Rows(browser.Get("Pages/Reports/ProjectTasks.aspx")));
            Assert.Contains("Report pupils|Tower report|1000.00|900.00|80.00|€", Rows(browser.Get("Pages/Reports/ProjectUsersResources.aspx")));
            Assert.Contains("Tower report|Tower report|General|Active|3/1/2091||Administrator|Administrator|1000.00|900.00|150.00|80.00|1000.00|€",
                Rows(browser.Get("Pages/Reports/ProjectsOverview.aspx")));
            // This report prints the planned cost with four decimals, 5000.0000, unlike the other
            // amounts.
            Assert.Contains("Tower report|Human resources|2091|100.00|5000.0000|€", Rows(Preview(browser, "Pages/Reports/ProjectsResources.aspx", "YearFrom", "2091")));
            Assert.Contains("Tower report|5000.00|1000.00|€", Rows(browser.Get("Pages/Reports/ResourceListReport.aspx")));
            Assert.Contains("Tower report|Administrator|Tower report design|3/3/2091|3|30|150.00|Yes|Tower report survey", Rows(browser.Get("Pages/Reports/TimeUseReport.aspx")));
            // Risks is ticked, so the plan's rows include the risk.
            List<string> plan = Rows(Preview(browser, "Pages/Reports/ProjectPlan.aspx", "Project", id, "Risks", "on"));
            Assert.Contains("Tower report flood|No||High|High||", plan);
            // Every company report has to be linked from the main menu on Default.aspx.
            foreach (string page in new[] { "ProjectsOverview", "ProjectPlan", "ProjectActivitiesSummary", "ProjectTasks", "ProjectStatsByPeriod", "NumberOfProjectsByAccordance",
                "NumberOfProjectsByDate", "NumberOfProjectsByYearAndPrice", "ProjectFinances", "ProjectsResources", "ProjectUsersResources", "ResourceListReport",
                "ProjectResourceListActual", "ProjectResourceListByActivity", "TimeUseReport" })
                Assert.Contains("Pages/Reports/" + page + ".aspx", menu);
        }

        [Fact]
        public void ProjectPlanWaitsForAProjectAndShowsOnlyTheTickedSections()
        {
            long project = SeededProject("Plan report", 2031);
            var browser = new Browser();
            Page page = browser.Get("Pages/Reports/ProjectPlan.aspx");
            Assert.Contains("Choose the parameter values", page.Html);
            // Before a project is chosen, the plan shows only its prompt and no report table.
            Assert.Empty(Rows(page));

            // Only Project and ShowBudget are posted, so the budget section appears while the
            // activity and risk sections stay out.
            page = browser.Click(page, "preview", "Project", project.ToString(), "ShowBudget", "on");
            List<string> rows = Rows(page);
            Assert.Contains(rows, r => r.StartsWith("Plan report|Plan report|General|Active|"));
            Assert.Contains("Head office|900.00|€", rows);
            Assert.DoesNotContain(rows, r => r.Contains("Plan report flood") || r.Contains("Plan report design"));

            // the project's own plan from its tab bar shows every section but the notes
            rows = Rows(browser.Get("Pages/ProjectReports/ProjectPlanReport.aspx?pid=" + project));
            Assert.Contains("Head office|900.00|€", rows);
            Assert.Contains(rows, r => r.StartsWith("Plan report design|"));
            Assert.Contains("Plan report flood|No||High|High||", rows);
            // A header row starting Activity|Date|User|Note would mean the notes section was
            // shown.
            Assert.DoesNotContain(rows, r => r.StartsWith("Activity|Date|User|Note"));
        }

        [Fact]
        public void CompanyReportListsAllProjectsUntilOneIsChosen()
        {
            long first = SeededProject("Chosen report", 2032);
            SeededProject("Unchosen report", 2032);
            var browser = new Browser();
            // Without a chosen project, the company time-use report lists rows of both seeded
            // projects.
            List<string> all = Rows(browser.Get("Pages/Reports/TimeUseReport.aspx"));
            Assert.Contains(all, r => r.StartsWith("Chosen report|"));
            Assert.Contains(all, r => r.StartsWith("Unchosen report|"));

            // Choosing the first project in the form drops the other project's rows.
            List<string> chosen = Rows(Preview(browser, "Pages/Reports/TimeUseReport.aspx", "Project", first.ToString()));
            Assert.Contains(chosen, r => r.StartsWith("Chosen report|"));
            Assert.DoesNotContain(chosen, r => r.StartsWith("Unchosen report|"));
        }
    }
}
