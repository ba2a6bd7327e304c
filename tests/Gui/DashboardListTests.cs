using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Tests.Site;
using Xunit;

namespace Tests.Gui
{
    /// <summary>The company dashboard (Dojo) with its all-project lists, and the personal lists of the start page's counters.</summary>
    [Collection("Site")]
    public class DashboardListTests : IDisposable
    {
        readonly List<long> projects = new List<long>();

        /// <summary>The test's projects are deactivated after it, so that they do not fill the lists of other tests.</summary>
        public void Dispose()
        {
            foreach (long project in projects)
                Db.Exec("UPDATE `Project` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", project);
        }

        static readonly string[] Buckets = { "today", "soon", "critical", "finished" };

        /// <summary>Items due in these days from today (null: closed, due three days ago); 8 days ahead is in no bucket.</summary>
        static readonly int?[] Days = { 0, 1, 7, 8, -1, null };

        /// <summary>The names each bucket lists, of the items made for Days.</summary>
        static readonly Dictionary<string, string[]> Expected = new Dictionary<string, string[]>
        {
            { "today", new[] { "d0" } }, { "soon", new[] { "d1", "d7" } }, { "critical", new[] { "d-1" } }, { "finished", new[] { "closed" } },
        };

        static string Label(int? days) => days == null ? "closed" : "d" + days;

        static long NewUser(string userName)
        {
            return Db.Exec("INSERT INTO `User` (`Name`, `UserName`, `Email`, `Password`, `RoleId`, `CreatedBy`, `DateCreated`) VALUES (@p0, @p0, @p1, '', 2, 1, NOW())",
                userName, userName + "@localhost");
        }

        /// <summary>A project with a price of 1000 in currency 1 (the company dashboard sums the prices), the user in its team.</summary>
        long NewProject(string name, long user, bool archived = false, bool deactivated = false)
        {
            long id = Db.Exec("INSERT INTO `Project` (`Name`, `ProjectNumber`, `CreatedBy`, `DateCreated`, `StartDate`, `EndDate`, `IsArchived`, `IsPrivate`, `ManagerId`, `CurrencyId`, `ProjectStatusId`, `ProjectPrice`, `DeactivationDate`) " +
                "VALUES (@p0, @p0, 1, NOW(), CURDATE() - INTERVAL 1 MONTH, CURDATE() + INTERVAL 3 MONTH, @p1, 0, 1, 1, 1, 1000, @p2)", name, archived, deactivated ? (object)DateTime.Now : null);
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `UserId`, `RoleId`) VALUES (@p0, @p1, 2)", id, user);
            projects.Add(id);
            return id;
        }

        static long Activity(string name, long project, long user, int? days, bool milestone)
        {
            DateTime end = DateTime.Today.AddDays(days ?? -3).AddHours(12);
            long id = Db.Exec("INSERT INTO `Activity` (`Name`, `StartDate`, `EndDate`, `Progress`, `DateCreated`, `CreatedBy`, `ProjectId`, `IsClosed`, `IsMilestone`, `DateUpdated`, `UpdatedBy`) " +
                "VALUES (@p0, @p1, @p2, @p3, NOW(), 1, @p4, @p5, @p6, NOW(), 1)", name, end.AddDays(-10), end, days == null ? 100 : 50, project, days == null, milestone);
            Db.Exec("INSERT INTO `ActivityUser` (`ActivityId`, `UserId`) VALUES (@p0, @p1)", id, user);
            return id;
        }

        /// <summary>A risk, issue, change or task due in days, the user linked to it.</summary>
        static long Item(string table, string name, long project, long user, int? days)
        {
            // a task has no updater; its user link has a creator
            bool task = table == "Task";
            long id = Db.Exec($"INSERT INTO `{table}` (`Name`, `ProjectId`, `CreatedBy`, `DateCreated`, `IsClosed`, `ResolveUntil`{(task ? "" : ", `UpdatedBy`")}) VALUES (@p0, @p1, 1, NOW(), @p2, @p3{(task ? "" : ", 1")})",
                name, project, days == null, DateTime.Today.AddDays(days ?? -3).AddHours(12));
            Db.Exec($"INSERT INTO `{table}User` (`{table}Id`, `UserId`{(task ? ", `CreatedBy`, `DateCreated`" : "")}) VALUES (@p0, @p1{(task ? ", 1, NOW()" : "")})", id, user);
            return id;
        }

        /// <summary>Items of every kind due on each side of the bucket boundaries in the project, named prefix kind label.</summary>
        static Dictionary<string, long> Seed(string prefix, long project, long user)
        {
            var ids = new Dictionary<string, long>();
            foreach (int? days in Days)
            {
                ids["act " + Label(days)] = Activity($"{prefix} act {Label(days)}", project, user, days, false);
                ids["ms " + Label(days)] = Activity($"{prefix} ms {Label(days)}", project, user, days, true);
                foreach (string table in new[] { "Risk", "Problem", "Alteration", "Task" })
                    ids[table + " " + Label(days)] = Item(table, $"{prefix} {table} {Label(days)}", project, user, days);
            }
            return ids;
        }

        /// <summary>Deactivates projects left by other tests without a price or currency: the company dashboard sums every active project's price in its currency.</summary>
        static void DeactivateUnpricedProjects()
        {
            Db.Exec("UPDATE `Project` SET `DeactivationDate` = NOW() WHERE `DeactivationDate` IS NULL AND (`ProjectPrice` IS NULL OR `CurrencyId` IS NULL)");
        }

        /// <summary>The today, soon, overdue and closed counters of the dashboard row that links to the list page.</summary>
        static int[] Counts(Page page, string list)
        {
            return Buckets.Select(type =>
                int.Parse(Regex.Match(page.Html, list + @"\.aspx\?type=" + type + @"""[^>]*>[^<]*:\s*(\d+)").Groups[1].Value)).ToArray();
        }

        /// <summary>The labels of the prefix's kind that the list page shows.</summary>
        static string[] Listed(Page page, string prefix, string kind)
        {
            return Regex.Matches(page.Html, ">" + Regex.Escape(prefix + " " + kind + " ") + "([^<]+)<").Cast<Match>().Select(m => m.Groups[1].Value).OrderBy(s => s).ToArray();
        }

        static string RowCommand(Page page, string rowText, string linkText)
        {
            Match row = Regex.Match(page.Html, @"<tr\b(?:(?!</tr>).)*" + Regex.Escape(rowText) + @"(?:(?!</tr>).)*</tr>", RegexOptions.Singleline);
            Assert.True(row.Success, rowText);
            return Regex.Match(row.Value, @"__doPostBack\((?:'|&#39;)([^'&]*)(?:'|&#39;)[^>]*>" + Regex.Escape(linkText) + "<").Groups[1].Value;
        }

        /// <summary>The company dashboard counts the items of all active projects by due date and its lists show them; a row opens its editor from the dashboard.</summary>
        [Fact]
        public void CompanyDashboardCountsAndListsTheItemsOfActiveProjectsByDueDate()
        {
            DeactivateUnpricedProjects();
            var browser = new Browser();
            string[] lists = { "AllActivities", "AllMilestones", "AllRisks", "AllProblems", "AllAlterations" };
            Page before = browser.Get("Pages/Dojo.aspx");
            var counts = lists.ToDictionary(l => l, l => Counts(before, l));

            long user = NewUser("dojo" + DateTime.Now.Ticks);
            string prefix = "Dojo" + DateTime.Now.Ticks;
            long project = NewProject(prefix, user);
            var ids = Seed(prefix, project, user);
            // nothing of an archived or a deactivated project counts
            Seed(prefix + "x", NewProject(prefix + " archived", user, archived: true), user);
            Seed(prefix + "x", NewProject(prefix + " deactivated", user, deactivated: true), user);
            // an issue without a deadline is in no due-date list, and a project without a price adds nothing to the budget
            Db.Exec("UPDATE `Problem` SET `ResolveUntil` = NULL WHERE `Id` = @p0", Item("Problem", prefix + " Problem none", project, user, 0));
            Db.Exec("UPDATE `Project` SET `ProjectPrice` = NULL WHERE `Id` = @p0", NewProject(prefix + " unpriced", user));

            Page after = browser.Get("Pages/Dojo.aspx");
            foreach (string list in lists)
                Assert.Equal(new[] { 1, 2, 1, 1 }, Counts(after, list).Zip(counts[list], (a, b) => a - b).ToArray());

            foreach (var (list, kind) in new[] { ("AllActivities", "act"), ("AllMilestones", "ms"), ("AllRisks", "Risk"), ("AllProblems", "Problem"), ("AllAlterations", "Alteration") })
                foreach (string type in Buckets)
                {
                    Page page = browser.Get($"Pages/Dashboard/{list}.aspx?type={type}");
                    Assert.Empty(Listed(page, prefix + "x", kind));
                    // the risks' overdue list also shows closed risks that were due
                    string[] expected = list == "AllRisks" && type == "critical" ? new[] { "closed", "d-1" } : Expected[type];
                    Assert.Equal(expected, Listed(page, prefix, kind));
                }

            Page risks = browser.Get("Pages/Dashboard/AllRisks.aspx?type=today");
            Page risk = browser.PostBack(risks, RowCommand(risks, prefix + " Risk d0", "Open"), "");
            Assert.Equal("/Pages/ProjectRisk.aspx?fromDashboard=true&riskId=" + ids["Risk d0"], risk.Uri.PathAndQuery);
            Assert.Contains(prefix + " Risk d0", risk.Html);
            Page problems = browser.Get("Pages/Dashboard/AllProblems.aspx?type=critical");
            Page problem = browser.PostBack(problems, RowCommand(problems, prefix + " Problem d-1", "Open"), "");
            Assert.Equal("/Pages/ProjectProblem.aspx?fromDashboard=true&problemId=" + ids["Problem d-1"], problem.Uri.PathAndQuery);
            Assert.Contains(prefix + " Problem d-1", problem.Html);
            Page activities = browser.Get("Pages/Dashboard/AllActivities.aspx?type=soon");
            Page activity = browser.PostBack(activities, RowCommand(activities, prefix + " act d7", "Open"), "");
            Assert.Equal("/Pages/Activity.aspx?fromDashboard=true&aid=" + ids["act d7"], activity.Uri.PathAndQuery);
            Assert.Contains(prefix + " act d7", activity.Html);
        }

        /// <summary>The start page's counters open the user's own lists by due date; a row opens its editor from the dashboard.</summary>
        [Fact]
        public void PersonalListsShowTheUsersItemsByDueDate()
        {
            string name = "mine" + DateTime.Now.Ticks;
            long user = NewUser(name), other = NewUser(name + "o");
            string prefix = "Mine" + DateTime.Now.Ticks;
            long project = NewProject(prefix, user);
            var ids = Seed(prefix, project, user);
            // an issue without a deadline is in no due-date list
            Db.Exec("UPDATE `Problem` SET `ResolveUntil` = NULL WHERE `Id` = @p0", Item("Problem", prefix + " Problem none", project, user, 0));
            // another user's items in the same project and the user's items of an archived project are not the user's list
            Seed(prefix + "x", project, other);
            Seed(prefix + "x", NewProject(prefix + " archived", user, archived: true), user);
            var browser = new Browser(name);

            foreach (var (list, kind) in new[] { ("Activities", "act"), ("Milestones", "ms"), ("Problemss", "Problem"), ("Alterations", "Alteration"), ("Taskss", "Task") })
                foreach (string type in list == "Taskss" ? Buckets.Take(3) : Buckets)
                {
                    Page page = browser.Get($"Pages/Dashboard/{list}.aspx?type={type}");
                    Assert.Empty(Listed(page, prefix + "x", kind));
                    Assert.Equal(Expected[type], Listed(page, prefix, kind));
                }

            Page changes = browser.Get("Pages/Dashboard/Alterations.aspx?type=critical");
            Page change = browser.PostBack(changes, RowCommand(changes, prefix + " Alteration d-1", "Open"), "");
            Assert.Equal("/Pages/ProjectAlteration.aspx?fromDashboard=true&alterationId=" + ids["Alteration d-1"], change.Uri.PathAndQuery);
            Assert.Contains(prefix + " Alteration d-1", change.Html);
            Page tasks = browser.Get("Pages/Dashboard/Taskss.aspx?type=soon");
            Page task = browser.PostBack(tasks, RowCommand(tasks, prefix + " Task d7", "Open"), "");
            Assert.Equal("/Pages/ProjectTask.aspx?fromDashboard=true&taskId=" + ids["Task d7"], task.Uri.PathAndQuery);
            Assert.Contains(prefix + " Task d7", task.Html);
            Page milestones = browser.Get("Pages/Dashboard/Milestones.aspx?type=today");
            Page milestone = browser.PostBack(milestones, RowCommand(milestones, prefix + " ms d0", "Open"), "");
            Assert.Equal("/Pages/Activity.aspx?fromDashboard=true&aid=" + ids["ms d0"], milestone.Uri.PathAndQuery);
            Assert.Contains(prefix + " ms d0", milestone.Html);
        }
    }
}
