/*
 * Drives the project pages of the running site through Browser requests, then checks the effects
 * both in the returned HTML and directly in the database through Db. Each test seeds its own rows
 * with the static helpers, opens a page, and posts back to a target it pulls out of the HTML with
 * RowCommand, Target or a pager pattern. Changing link texts, control ids or the shape of the
 * pager on the pages breaks these lookups. All tests share the site fixture and its database, so
 * projects from other tests pile up in the administrator's project list, and ListPageWith pages
 * through that list instead of assuming the first page.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Tests.Site;
using Xunit;

namespace Tests.Gui
{
    /// <summary>Project list, basic data, settings, team, project dashboard and overview, search.</summary>
    [Collection("Site")]
    public class ProjectPagesTests
    {

        /// <summary>
        /// A new project as Project.aspx saves it once past the licence-limit check (which the refusing validator never
        /// passes): the project with its creator as manager, the creator in the team as project manager, three Kanban
        /// columns and the creator's project settings.
        /// </summary>
        static long NewProject(string name, long user, bool isPrivate = false)
        {
            // The name doubles as the project number because @p0 is bound twice, and the creator
            // is both CreatedBy and ManagerId. The project runs from today to three months ahead
            // with currency 1, status 1 and price 1000. The value Db.Exec returns is taken as the
            // new project's id for every row inserted below.
            long id = Db.Exec("INSERT INTO `Project` (`Name`, `ProjectNumber`, `CreatedBy`, `DateCreated`, `StartDate`, `EndDate`, `IsArchived`, `IsPrivate`, `ManagerId`, `CurrencyId`, `ProjectStatusId`, `ProjectPrice`) " +
                "VALUES (@p0, @p0, @p1, NOW(), CURDATE(), CURDATE() + INTERVAL 3 MONTH, 0, @p2, @p1, 1, 1, 1000)", name, user, isPrivate);
            // This team row counts in later checks: the team test expects three UserProject rows
            // after adding two users, this one being the third.
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 2, @p1)", id, user);
            // Each triple is column id, column colour and column ordinal, so columns 1, 2 and 3
            // get colours 1, 3 and 11 and sit in order 1, 2, 3, all on row 0.
            foreach (var column in new[] { new[] { 1, 1, 1 }, new[] { 2, 3, 2 }, new[] { 3, 11, 3 } })
                Db.Exec("INSERT INTO `KanbanProjectSetting` (`ProjectId`, `ColumnId`, `ColumnColor`, `CreatedBy`, `DateCreated`, `kanbanrowId`, `ColumnOrdinalNumber`, `RowOrdinalNumber`) " +
                    "VALUES (@p0, @p1, @p2, @p3, NOW(), 0, @p4, 0)", id, column[0], column[1], user, column[2]);
            // The flag values follow the column list in order: BudgetVisible, DocumentsVisible and
            // ProjectUsersVisible are 1, while ActivitiesVisible and LocationsVisible are 0.
            // DefaultActivityView starts at 1, and the settings test then changes it to 3.
            Db.Exec("INSERT INTO `ProjectSetting` (`ProjectId`, `DashbordVisible`, `BasicDataVisible`, `ActivitiesVisible`, `BudgetVisible`, `CalendarVisible`, `DemographicDataVisible`, " +
                "`DocumentsVisible`, `LocationsVisible`, `LogframeVisible`, `ProjectAppliedVisible`, `ProjectUsersVisible`, `TeamMembersVisible`, `DefaultActivityView`, `ProjectOverviewVisible`, " +
                "`ReportsView`, `BudgetInAnotherCurrencyVisible`, `RecalculatedCostsVisible`, `DateCreated`, `CreatedBy`) VALUES (@p0, 1, 1, 0, 1, 0, 0, 1, 0, 0, 0, 1, 0, 1, 1, 1, 0, 0, NOW(), @p1)", id, user);
            return id;
        }


        /// <summary>
        /// Inserts an open or closed activity created and updated by user 1 that ends at noon
        /// endInDays days from today and starts five days before that day. For example, endInDays 2
        /// gives a start of today minus 3 days and an end of today plus 2 days at 12:00, and a
        /// negative count puts the end in the past. The returned id lets tests link users to the
        /// activity or open it.
        /// </summary>
        static long NewActivity(long project, string name, long priority, int progress, int endInDays, bool closed = false)
        {
            return Db.Exec("INSERT INTO `Activity` (`Name`, `StartDate`, `EndDate`, `PriorityId`, `Progress`, `DateCreated`, `CreatedBy`, `ProjectId`, `IsClosed`, `IsMilestone`, `DateUpdated`, `UpdatedBy`) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, NOW(), 1, @p5, @p6, 0, NOW(), 1)", name, DateTime.Today.AddDays(endInDays - 5), DateTime.Today.AddDays(endInDays).AddHours(12), priority, progress, project, closed);
        }

        /// <summary>The post-back target of the row link with the text, in the table row that contains the row text.</summary>
        static string RowCommand(Page page, string rowText, string linkText)
        {
            // The tempered pattern (?:(?!</tr>).)* keeps the match inside a single row, so the row
            // text and the link must share one <tr>, and Singleline lets the dot cross line breaks
            // in the row. The leftmost matching row wins, so the row text should be unique on the
            // page.
            Match row = Regex.Match(page.Html, @"<tr\b(?:(?!</tr>).)*" + Regex.Escape(rowText) + @"(?:(?!</tr>).)*</tr>", RegexOptions.Singleline);
            // Fails with the row text as the message when no row contains it, before any empty
            // target is returned.
            Assert.True(row.Success, rowText);
            // Accepts the quote either raw or encoded as &#39;, captures the event target up to
            // the closing quote, and needs the link text right after the tag closes. When the row
            // has no such link, the result is an empty string.
            return Regex.Match(row.Value, @"__doPostBack\((?:'|&#39;)([^'&]*)(?:'|&#39;)[^>]*>" + Regex.Escape(linkText) + "<").Groups[1].Value;
        }

        /// <summary>The post-back target of a control that posts back through __doPostBack (an HTML button).</summary>
        static string Target(Page page, string id)
        {
            // Finds the first __doPostBack whose target contains $ followed by the id, the
            // separator ASP.NET puts between naming containers. It returns the target up to and
            // including the id, or an empty string when nothing matches.
            return Regex.Match(page.Html, @"__doPostBack\((?:'|&#39;)([^'&]*\$" + id + ")").Groups[1].Value;
        }

        /// <summary>The number shown in the counter link whose address contains the text.</summary>
        static string Counter(Page page, string link)
        {
            // Finds the first href that contains the escaped link, skips to the end of that tag
            // and through the link text to a colon, and captures the digits after it. Text ending
            // in ": 2" yields "2", and no match yields an empty string. The link must be written
            // with &amp; between query parameters, as the HTML has it.
            return Regex.Match(page.Html, "href=\"[^\"]*" + Regex.Escape(link) + "[^>]*>[^<]*:\\s*(\\d+)").Groups[1].Value;
        }

        /// <summary>
        /// Tests compare this with whole expected addresses, query string included, so parameter
        /// order matters.
        /// </summary>
        static string Path(Page page) => page.Uri.PathAndQuery;

        /// <summary>
        /// Returns the raw value. Callers either convert it with Convert or cast it with as
        /// DateTime?, which gives null for a database null.
        /// </summary>
        static object Scalar(string sql, params object[] args) => Db.Scalar(sql, args);

        [Fact]
        public void ProjectListOpensAndDeletesProjects()
        {
            // The viewer is a member of only two of the three projects, all of which are created
            // by user 1, so only membership can put a project in the viewer's list.
            long viewer = Db.NewUser("lister", 4);
            long first = NewProject("List first", 1), second = NewProject("List second", 1);
            NewProject("List of somebody else", 1);
            Db.Member(first, viewer, 4);
            Db.Member(second, viewer, 4);
            var browser = new Browser("lister");

            // a role without ProjectViewAll lists its own projects
            Page list = browser.Get("Pages/ProjectList.aspx");
            Assert.Contains("List first", list.Html);
            Assert.Contains("List second", list.Html);
            Assert.DoesNotContain("List of somebody else", list.Html);

            // The Open command of the row redirects to the dashboard carrying that project's id.
            Page opened = browser.PostBack(list, RowCommand(list, "List first", "Open"), "");
            Assert.Equal("/Pages/ProjectDashboard.aspx?pId=" + first, Path(opened));
            Assert.Contains("List first", opened.Html);

            // the administrator's list holds the other tests' projects too: the page that shows the row
            var admin = new Browser();
            Assert.Contains("List of somebody else", ListPageWith(admin, "List of somebody else").Html);
            list = ListPageWith(admin, "List second");
            // Delete on the administrator's list sets DeactivationDate instead of removing the
            // row. The first project is checked as well, to show that only the chosen row changed.
            Page after = admin.PostBack(list, RowCommand(list, "List second", "Delete"), "");
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `Project` WHERE `Id` = @p0", second) as DateTime?);
            Assert.Null(Scalar("SELECT `DeactivationDate` FROM `Project` WHERE `Id` = @p0", first) as DateTime?);
            Assert.DoesNotContain("List second", after.Html);
            // A fresh fetch of the viewer's own list drops the deactivated project but still lists
            // the other.
            Page own = browser.Get("Pages/ProjectList.aspx");
            Assert.Contains("List first", own.Html);
            Assert.DoesNotContain("List second", own.Html);
        }

        /// <summary>The project list page (of 20 rows) that shows the text, following the pager's page links.</summary>
        static Page ListPageWith(Browser browser, string text)
        {
            // Starts on the first page. While the text is missing and a link labelled with the
            // next page number exists, it posts that link's target, so p runs 2, 3 and on until
            // the text shows or the pager has no page p. If the text never appears, the last page
            // visited is returned and the caller's assertion fails.
            Page list = browser.Get("Pages/ProjectList.aspx");
            for (int p = 2; !list.Html.Contains(text) && list.Html.Contains(">" + p + "</a>"); p++)
                list = browser.PostBack(list, Regex.Match(list.Html, @"__doPostBack\(&#39;([^&]*)&#39;,&#39;&#39;\)"">" + p + "</a>").Groups[1].Value, "");
            return list;
        }

        [Fact]
        public void NewProjectIsRefusedByTheLicenceLimitAndAnExistingOneIsEdited()
        {
            var browser = new Browser();
            Page form = browser.Get("Pages/Project.aspx?pid=0");
            // Every field the form needs is filled, so the refusal message can only come from the
            // licence check. The count below confirms that no row named 'Refused project' was
            // written.
            Page refused = browser.Click(form, "btnSave", "txtProjectNumber", "N-1", "txtName", "Refused project", "txtValue", "10",
                "ddlProjectStatus", "1", "ddlCurrency", "1");
            Assert.Contains("The maximum number of active projects has been reached.", refused.Html);
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM `Project` WHERE `Name` = 'Refused project'")));

            // The edit half uses a seeded project, because the form refuses to create one.
            long project = NewProject("Edit me", 1);
            form = browser.Get("Pages/Project.aspx?pid=" + project);
            Assert.Equal("Edit me", form["txtName"]);
            // "on" is the value a checked checkbox posts. Priority 1 and the private flag are then
            // read back from the Project table.
            Page saved = browser.Click(form, "btnSave", "txtName", "Edited project", "txtDescription", "What it does", "ddlProjectPriority", "1", "chkIsPrivate", "on");

            // Saving an existing project stays on its own form address with the same pid.
            Assert.Equal("/Pages/Project.aspx?pid=" + project, Path(saved));
            Assert.Equal("Edited project", saved["txtName"]);
            Assert.Equal("Edited project", Scalar("SELECT `Name` FROM `Project` WHERE `Id` = @p0", project));
            Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT `PriorityId` FROM `Project` WHERE `Id` = @p0", project)));
            Assert.True(Convert.ToBoolean(Scalar("SELECT `IsPrivate` FROM `Project` WHERE `Id` = @p0", project)));
        }

        [Fact]
        public void SettingsHideTabsAndChooseTheDefaultActivityView()
        {
            long project = NewProject("Settings", 1);
            var browser = new Browser();
            // Before saving, the settings row seeded by NewProject shows both the budget link and
            // the activity list link.
            Page settings = browser.Get("Pages/ProjectSettings.aspx?pId=" + project);
            Assert.Contains("ProjectBudget.aspx?pid=" + project, settings.Html);
            Assert.Contains("ActivityList.aspx?pid=" + project, settings.Html);

            // chkBudget is posted with an empty value, which the page takes as unchecked, as
            // BudgetVisible 0 below shows. chkLocations "on" turns locations on, and the radio
            // value 3 becomes DefaultActivityView.
            Page saved = browser.Click(settings, "btnSave", "chkBudget", "", "chkLocations", "on", "rbDefaultActivitiesView", "3");

            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT `BudgetVisible` FROM `ProjectSetting` WHERE `ProjectId` = @p0", project)));
            Assert.Equal(3, Convert.ToInt32(Scalar("SELECT `DefaultActivityView` FROM `ProjectSetting` WHERE `ProjectId` = @p0", project)));
            Assert.DoesNotContain("ProjectBudget.aspx", saved.Html);
            Assert.Contains("ProjectLocation.aspx?pid=" + project, saved.Html);
            // With view 3, the Activities menu link points to Kanban.aspx and the
            // ActivityList.aspx link is gone.
            Assert.DoesNotContain("ActivityList.aspx", saved.Html);
            Assert.Matches(@"href=""Kanban\.aspx\?pid=" + project + @""">Activities<", saved.Html);
        }

        [Fact]
        public void TeamAddsMembersChangesARoleAndRemovesAMember()
        {
            // Points the active mail setting at the fixture's SMTP port, so the mail to a newly
            // added member can be checked with SiteFixture.MailArrived.
            Db.Exec("UPDATE `Mailsetting` SET `mailPort` = @p0, `mailUsername` = 'pm' WHERE `IsActive` = 1", SiteFixture.SmtpPort);
            long project = NewProject("Team", 1), ann = Db.NewUser("teamann", 4), ben = Db.NewUser("teamben", 4), cid = Db.NewUser("teamcid", 4);
            var browser = new Browser();
            Page team = browser.Get("Pages/ProjectUsers.aspx?pid=" + project);

            // Add with a role but no autocomplete value returns the must-choose message.
            Page none = browser.PostBack(team, Target(team, "btnAddUser"), "", "ddlRole", "4");
            Assert.Contains("You must choose a user.", none.Html);

            // The autocomplete value is id, tab, name, with one user per line.
            team = browser.PostBack(team, Target(team, "btnAddUser"), "", "radAddUserAutocomplete", ann + "\tteamann", "ddlRole", "4");
            // a post with a member and a new user adds the new one
            team = browser.PostBack(team, Target(team, "btnAddUser"), "", "radAddUserAutocomplete", ann + "\tteamann\n" + ben + "\tteamben", "ddlRole", "4");
            Assert.Contains("teamann", team.Html);
            Assert.Contains("teamben", team.Html);
            // Three rows are expected: the creator from NewProject plus ann and ben. Posting ann a
            // second time therefore added no duplicate.
            Assert.Equal(3L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM `UserProject` WHERE `ProjectId` = @p0", project)));
            // ann has exactly one message even though she was posted twice.
            Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM `MessageUser` WHERE `UserId` = @p0", ann)));
            // Adding a member also creates that member's own ProjectSetting row for the project.
            Assert.NotNull(Scalar("SELECT `Id` FROM `ProjectSetting` WHERE `ProjectId` = @p0 AND `CreatedBy` = @p1", project, ann));
            Assert.True(SiteFixture.MailArrived("teamben@localhost"));

            // Change role loads the member into the autocomplete box. The next Add with role 7
            // then updates that member's RoleId instead of adding a row.
            team = browser.PostBack(team, RowCommand(team, "teamann", "Change role"), "");
            Assert.Equal(ann + "\tteamann", team["radAddUserAutocomplete"]);
            team = browser.PostBack(team, Target(team, "btnAddUser"), "", "ddlRole", "7");
            Assert.Equal(7L, Convert.ToInt64(Scalar("SELECT `RoleId` FROM `UserProject` WHERE `ProjectId` = @p0 AND `UserId` = @p1", project, ann)));
            // the next user added after a role change joins the team beside the changed member
            team = browser.PostBack(team, Target(team, "btnAddUser"), "", "radAddUserAutocomplete", cid + "\tteamcid", "ddlRole", "4");
            Assert.NotNull(Scalar("SELECT `Id` FROM `UserProject` WHERE `ProjectId` = @p0 AND `UserId` = @p1", project, cid));
            Assert.Equal(7L, Convert.ToInt64(Scalar("SELECT `RoleId` FROM `UserProject` WHERE `ProjectId` = @p0 AND `UserId` = @p1", project, ann)));

            // The first Remove only returns a confirm script and leaves the row in place. The
            // second post carries hdnDeletePitanje set to Pitao and does the removal.
            Page asked = browser.PostBack(team, RowCommand(team, "teamben", "Remove"), "");
            Assert.Contains("window.confirm", asked.Html);
            Assert.NotNull(Scalar("SELECT `Id` FROM `UserProject` WHERE `ProjectId` = @p0 AND `UserId` = @p1", project, ben));
            Page removed = browser.PostBack(asked, RowCommand(asked, "teamben", "Remove"), "", "hdnDeletePitanje", "Pitao");
            Assert.Null(Scalar("SELECT `Id` FROM `UserProject` WHERE `ProjectId` = @p0 AND `UserId` = @p1", project, ben));
            Assert.DoesNotContain("teamben", removed.Html);
            Assert.Contains("teamann", removed.Html);
        }

        [Fact]
        public void TeamKeepsAMemberWhoStillHasWork()
        {
            long project = NewProject("Busy team", 1), busy = Db.NewUser("busy member", 4);
            Db.Member(project, busy, 4);
            // Linking the member to an open activity of the project is the only difference from a
            // removable member, and it makes the page refuse the removal.
            Db.Exec("INSERT INTO `ActivityUser` (`ActivityId`, `UserId`) VALUES (@p0, @p1)", NewActivity(project, "Busy work", 1, 0, 3), busy);
            var browser = new Browser();
            Page team = browser.Get("Pages/ProjectUsers.aspx?pid=" + project);

            // Remove is posted with the hidden field already set, going straight past the confirm
            // step.
            Page refused = browser.PostBack(team, RowCommand(team, "busy member", "Remove"), "", "hdnDeletePitanje", "Pitao");

            Assert.Contains("You cannot remove this user from the project.", refused.Html);
            Assert.NotNull(Scalar("SELECT `Id` FROM `UserProject` WHERE `ProjectId` = @p0 AND `UserId` = @p1", project, busy));
        }

        [Fact]
        public void UserAutocompleteSuggestsUsersByName()
        {
            Db.NewUser("autocomplete zed", 4);
            // without the TestUser cookie the session module lets the site's TestUser (admin) in
            var content = new System.Net.Http.StringContent("{\"context\":{\"Text\":\"complete ze\"}}", System.Text.Encoding.UTF8, "application/json");
            // Blocks on .Result because the test method is synchronous, and reads the whole reply
            // body as text.
            string json = new System.Net.Http.HttpClient().PostAsync(new Uri(Browser.Site, "WebService/LoadEntities.asmx/GetUsers"), content).Result.Content.ReadAsStringAsync().Result;
            Assert.Contains("\"Text\":\"autocomplete zed\"", json);
        }

        [Fact]
        public void ProjectDashboardCountsByPriorityAndOpensItsLists()
        {
            long project = NewProject("Dashboard project", 1);
            // Urgent work has priority 1, Normal work priority 3 and 40% progress, and Done work
            // priority 3, closed, with an end two days ago.
            NewActivity(project, "Urgent work", 1, 0, 2);
            NewActivity(project, "Normal work", 3, 40, 4);
            long done = NewActivity(project, "Done work", 3, 100, -2, true);
            // the finished list shows the user's own finished activities
            Db.Exec("INSERT INTO `ActivityUser` (`ActivityId`, `UserId`) VALUES (@p0, 1)", done);
            Db.Exec("INSERT INTO `Risk` (`ProjectId`, `Name`, `CreatedBy`, `DateCreated`, `UpdatedBy`, `Priority`, `IsClosed`) VALUES (@p0, 'Dashboard risk', 1, NOW(), 1, 1, 0)", project);
            var browser = new Browser();

            Page dashboard = browser.Get("Pages/ProjectDashboard.aspx?pid=" + project);
            // Expected counts: high 1 (Urgent work), normal 2 (Normal and Done work, both priority
            // 3, so closing does not remove an activity from this count), risks 1 and finished 1.
            Assert.Equal("1", Counter(dashboard, "Activitiess.aspx?type=high&amp;pd=true"));
            Assert.Equal("2", Counter(dashboard, "Activitiess.aspx?type=normal&amp;pd=true"));
            Assert.Equal("1", Counter(dashboard, "Riskss.aspx?type=all"));
            Assert.Equal("1", Counter(dashboard, "Activitiess.aspx?type=finished&amp;pd=true"));

            // The list addresses carry no project id. They are opened in the browser that has just
            // opened this project's dashboard.
            Page normal = browser.Get("Pages/Dashboard/Activitiess.aspx?type=normal&pd=true");
            Assert.Contains("Normal work", normal.Html);
            Assert.DoesNotContain("Urgent work", normal.Html);
            Page risks = browser.Get("Pages/Dashboard/Riskss.aspx?type=all&pd=true");
            Assert.Contains("Dashboard risk", risks.Html);
            // the milestone list opened without a type shows no plain activity
            Assert.DoesNotContain("Normal work", browser.Get("Pages/Dashboard/Milestoness.aspx").Html);

            Page finished = browser.Get("Pages/Dashboard/Activitiess.aspx?type=finished&pd=true");
            // Opening from the finished list leads to Activity.aspx with fromDashboard=true placed
            // before the activity id.
            Page opened = browser.PostBack(finished, RowCommand(finished, "Done work", "Open"), "");
            Assert.Equal("/Pages/Activity.aspx?fromDashboard=true&aid=" + done, Path(opened));
        }

        [Fact]
        public void ProjectOverviewCountsByDueDateAndOpensItsLists()
        {
            long project = NewProject("Overview project", 1);
            // Ending today, in three days and three days ago gives exactly one activity each under
            // today, soon and critical, as the counters below expect.
            NewActivity(project, "Due today", 1, 10, 0);
            NewActivity(project, "Due soon", 1, 10, 3);
            NewActivity(project, "Overdue", 1, 10, -3);
            // The issue is due in two days, which counts it under the issues' soon link.
            Db.Exec("INSERT INTO `Problem` (`ProjectId`, `Name`, `CreatedBy`, `DateCreated`, `UpdatedBy`, `Priority`, `IsClosed`, `ResolveUntil`) VALUES (@p0, 'Overview issue', 1, NOW(), 1, 1, 0, @p1)",
                project, DateTime.Today.AddDays(2));
            // Twenty-one changes are one more than a grid page of 20, so the list gets a second
            // page.
            for (int i = 1; i <= 21; i++)
                Db.Exec("INSERT INTO `Alteration` (`ProjectId`, `Name`, `CreatedBy`, `DateCreated`, `UpdatedBy`, `IsClosed`) VALUES (@p0, @p1, 1, NOW(), 1, 0)", project, "Overview change " + i);
            var browser = new Browser();

            Page overview = browser.Get("Pages/ProjectOverview.aspx?pId=" + project);
            Assert.Equal("1", Counter(overview, "ProjectActivities.aspx?type=today"));
            Assert.Equal("1", Counter(overview, "ProjectActivities.aspx?type=soon"));
            Assert.Equal("1", Counter(overview, "ProjectActivities.aspx?type=critical"));
            Assert.Equal("1", Counter(overview, "ProjectProblems.aspx?type=soon"));

            Page soon = browser.Get("Pages/Dashboard/ProjectActivities.aspx?type=soon");
            Assert.Contains("Due soon", soon.Html);
            Assert.DoesNotContain("Overdue", soon.Html);
            Assert.Contains("Overview issue", browser.Get("Pages/Dashboard/ProjectProblems.aspx?type=soon").Html);

            // the list of 21 open changes turns to its second page of 20 rows
            Page changes = browser.Get("Pages/Dashboard/ProjectAlterations.aspx?type=all");
            // Uses the same pager link pattern as ListPageWith: an empty event argument and the
            // link text 2.
            Page second = browser.PostBack(changes, Regex.Match(changes.Html, @"__doPostBack\(&#39;([^&]*)&#39;,&#39;&#39;\)"">2</a>").Groups[1].Value, "");
            Assert.Contains("rgCurrentPage\">2<", second.Html);
            // Page 2 holds exactly one change name, since 21 minus 20 rows leaves 1.
            Assert.Single(Regex.Matches(second.Html, ">Overview change \\d+<"));
        }

        [Fact]
        public void SearchFindsItemsAndLinksEachToItsPage()
        {
            long project = NewProject("Searchable zebra project", 1);
            long activity = NewActivity(project, "Feed the zebra", 1, 0, 1);
            var browser = new Browser();
            Page search = browser.Get("Pages/SearchResult.aspx");
            // The search button's posted name is looked up from the id Pretraga.
            string button = search.Name("Pretraga");

            // An image input posts its click as name.x and name.y. The event target stays empty,
            // so the page sees a plain button click carrying the searchBox value.
            Page found = browser.PostBack(search, "", "", "searchBox", "zebra", button + ".x", "1", button + ".y", "1");

            Assert.Contains("Searchable zebra project", found.Html);
            // &amp; in the HTML is turned back into & so the expected links can be written
            // plainly.
            Assert.Contains("/Pages/Project.aspx?pid=" + project, found.Html.Replace("&amp;", "&"));
            Assert.Contains("/Pages/Activity.aspx?pid=" + project + "&aId=" + activity, found.Html.Replace("&amp;", "&"));
        }

        [Fact]
        public void PrivateProjectIsRefusedToNonMembers()
        {
            // The outsider and the insider are created with the same number 4, so only membership
            // separates them.
            long project = NewProject("Private project", 1, true), outsider = Db.NewUser("outsider", 4), insider = Db.NewUser("insider", 4);
            Db.Member(project, insider, 4);

            // For a private project, a non-member lands on the error page for both the dashboard
            // and the team page.
            Assert.StartsWith("/ErrorPage.aspx", Path(new Browser("outsider").Get("Pages/ProjectDashboard.aspx?pid=" + project)));
            Assert.StartsWith("/ErrorPage.aspx", Path(new Browser("outsider").Get("Pages/ProjectUsers.aspx?pid=" + project)));
            Assert.Equal("/Pages/ProjectDashboard.aspx?pid=" + project, Path(new Browser("insider").Get("Pages/ProjectDashboard.aspx?pid=" + project)));
        }

        [Fact]
        public void DeactivatedProjectAndMissingProjectLeadToTheErrorPage()
        {
            long project = NewProject("Deactivated project", 1);
            Db.Exec("UPDATE `Project` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", project);
            var browser = new Browser();

            Page deactivated = browser.Get("Pages/ProjectOverview.aspx?pid=" + project);
            // The error text arrives URL-encoded in err, and deac=1 also appears in the query.
            Assert.StartsWith("/ErrorPage.aspx?err=The%20project%20has%20been%20deactivated.", Path(deactivated));
            Assert.Contains("deac=1", Path(deactivated));

            // With the project list opened first, a dashboard address without pid gives the
            // must-be-selected error, compared as the exact address.
            browser.Get("Pages/ProjectList.aspx");
            Assert.Equal("/ErrorPage.aspx?err=A%20project%20must%20be%20selected.", Path(browser.Get("Pages/ProjectDashboard.aspx")));
        }

        [Fact]
        public void ViewerSeesNoEditingButtons()
        {
            long project = NewProject("Viewed project", 1), viewer = Db.NewUser("viewer", 4);
            Db.Member(project, viewer, 4);
            var browser = new Browser("viewer");

            Page team = browser.Get("Pages/ProjectUsers.aspx?pid=" + project);
            // The viewer still sees the team, including its Administrator member, but gets no add
            // button and no Remove links. The administrator's view of the same page shows Remove,
            // so the missing links come from the viewer's role.
            Assert.Contains("Administrator", team.Html);
            Assert.DoesNotContain("btnAddUser", team.Html);
            Assert.DoesNotContain(">Remove<", team.Html);
            Assert.Contains(">Remove<", new Browser().Get("Pages/ProjectUsers.aspx?pid=" + project).Html);

            // The Save button is still rendered but carries the disabled attribute.
            Assert.Matches("<input[^>]*btnSave[^>]*disabled", browser.Get("Pages/Project.aspx?pid=" + project).Html);
            Assert.DoesNotContain(">Delete<", browser.Get("Pages/ProjectList.aspx").Html);
        }
    }
}
