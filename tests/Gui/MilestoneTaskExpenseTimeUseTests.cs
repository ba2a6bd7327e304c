/*
 * Exercises the project pages for milestones, tasks, expenses and time use through a browser
 * against the running site, and checks both the rendered HTML and the database rows the actions
 * leave behind. Each test seeds its data with direct SQL through the insert helpers, drives the
 * pages with Browser, and reads results back with Scalar, Count and Notices. NewProject records
 * every project it makes in the projects list, and Dispose deactivates them after the test.
 * RowCommand, Target and Tick pull post-back targets and checkbox names out of the page HTML, so
 * that clicks can be replayed without a script engine.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Tests.Site;
using Xunit;

namespace Tests.Gui
{
    /// <summary>Milestones, tasks, expenses and time use of a project.</summary>
    [Collection("Site")]
    public class MilestoneTaskExpenseTimeUseTests : IDisposable
    {
        /// <summary>
        /// Ids of the projects created through NewProject in the current test. xUnit builds a new
        /// instance of the class for each test, so this list only ever holds that test's projects.
        /// </summary>
        readonly System.Collections.Generic.List<long> projects = new System.Collections.Generic.List<long>();

        /// <summary>The test's projects are deactivated after it, so that they do not fill the project lists of other tests.</summary>
        public void Dispose()
        {
            // Projects are deactivated rather than deleted, so the rows hung under them stay in
            // place.
            foreach (long project in projects)
                Db.Exec("UPDATE `Project` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", project);
        }


        /// <summary>A project that started 10 days ago, with the administrator in the team as project manager.</summary>
        long NewProject(string name, bool isPrivate = false)
        {
            // The start date ten days back is what the refusal tests rely on: Day(-20) falls
            // before it and Day(1) after it. The returned value is used as the new row's id.
            long id = Db.Exec("INSERT INTO `Project` (`Name`, `ProjectNumber`, `CreatedBy`, `DateCreated`, `StartDate`, `EndDate`, `IsArchived`, `IsPrivate`, `ManagerId`, `CurrencyId`, `ProjectStatusId`, `ProjectPrice`) " +
                "VALUES (@p0, @p0, 1, NOW(), CURDATE() - INTERVAL 10 DAY, CURDATE() + INTERVAL 3 MONTH, 0, @p1, 1, 1, 1, 1000)", name, isPrivate);
            // Without this row the default browser user would not be in the project's team.
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 2, 1)", id);
            // Registering the id here is what lets Dispose deactivate the project.
            projects.Add(id);
            return id;
        }


        /// <summary>
        /// An open activity running from today to five days ahead, for the forms that link a
        /// milestone, task, expense or time entry to an activity.
        /// </summary>
        static long NewActivity(long project, string name)
        {
            return Db.Exec("INSERT INTO `Activity` (`Name`, `StartDate`, `EndDate`, `Progress`, `DateCreated`, `CreatedBy`, `ProjectId`, `IsClosed`, `IsMilestone`, `DateUpdated`, `UpdatedBy`, `OrdinalNumber`, `CurrencyId`) " +
                "VALUES (@p0, CURDATE(), CURDATE() + INTERVAL 5 DAY, 0, NOW(), 1, @p1, 0, 0, NOW(), 1, 1, 1)", name, project);
        }

        /// <summary>
        /// An open milestone starting today; the list and user tests read it back by the name given
        /// here.
        /// </summary>
        static long NewMilestone(long project, string name)
        {
            return Db.Exec("INSERT INTO `Milestone` (`Name`, `StartDate`, `IsClosed`, `ProjectId`, `CreatedBy`, `DateCreated`) VALUES (@p0, CURDATE(), 0, @p1, 1, NOW())", name, project);
        }

        /// <summary>
        /// An open task with priority 3 and no dates, enough for it to appear in the task list.
        /// </summary>
        static long NewTask(long project, string name)
        {
            return Db.Exec("INSERT INTO `Task` (`Name`, `ProjectId`, `IsClosed`, `PriorityId`, `CreatedBy`, `DateCreated`) VALUES (@p0, @p1, 0, 3, 1, NOW())", name, project);
        }

        /// <summary>An expense of 120 with a tax of 20 (the amount the list subtracts), optionally paid in currency 2 at 240.</summary>
        static long NewExpense(long project, string name, decimal price, decimal tax, bool alternative = false)
        {
            // When alternative is set, the row is marked as paid in currency 2 at twice the price.
            // For price 100 that gives PriceAlternative 200, which the alternative view shows as
            // 200.00 ($). Otherwise both alternative columns are null.
            return Db.Exec("INSERT INTO `Expense` (`ProjectId`, `Name`, `Price`, `TaxPercentage`, `Quantity`, `IsPlanned`, `IsAlternativeCurrency`, `AlternativeCurrencyId`, `PriceAlternative`, " +
                "`ExpenseDate`, `DateCreated`, `CreatedBy`, `DateUpdated`, `UpdatedBy`) VALUES (@p0, @p1, @p2, @p3, 1, 0, @p4, @p5, @p6, CURDATE(), NOW(), 1, NOW(), 1)",
                project, name, price, tax, alternative, alternative ? (object)2 : null, alternative ? (object)(price * 2) : null);
        }

        /// <summary>
        /// Asks the site's currency web service for the rate from one currency id to another and
        /// returns it as the digits of the number.
        /// </summary>
        static string Rate(long from, long to)
        {
            var ask = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, new Uri(Browser.Site, "WebService/CurrencyExchangeService.asmx/GetRate?inCurrencyId=" + from + "&outCurrencyId=" + to));
            // The JSON content type makes the ASMX service answer in JSON, where the result sits
            // under the "d" key that the regex reads.
            ask.Content = new System.Net.Http.StringContent("", System.Text.Encoding.UTF8, "application/json");
            // Group 1 holds only digits and dots, so the rate comes back as text such as "0.4". An
            // empty string means no match.
            return Regex.Match(new Browser().Send(ask).Html, @"""d"":([0-9.]+)").Groups[1].Value;
        }

        /// <summary>
        /// A time entry of 2 hours and 0 minutes dated today. The amount and the payable flag are
        /// what the list totals add up.
        /// </summary>
        static long NewTimeUse(long project, long user, string description, decimal amount, bool payable)
        {
            return Db.Exec("INSERT INTO `TimeUse` (`ProjectId`, `UserId`, `Amount`, `Hours`, `Minutes`, `Payable`, `TimeUseDate`, `Description`, `CreatedBy`, `DateCreated`, `UpdatedBy`) " +
                "VALUES (@p0, @p1, @p2, 2, 0, @p3, CURDATE(), @p4, 1, NOW(), 1)", project, user, amount, payable, description);
        }

        /// <summary>
        /// Reads the three total labels of the time use list and joins them with " | ", so that one
        /// assertion checks all of them in order.
        /// </summary>
        static string Labels(Page page) => string.Join(" | ", new[] { "lblTotal", "lblPayable", "lblUnpayable" }.Select(page.Text));

        /// <summary>
        /// A date relative to today in the yyyy-MM-dd form the newer date pickers accept. The older
        /// expense editor is sent dd.MM.yyyy instead.
        /// </summary>
        static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

        /// <summary>The post-back target of the row link with the text, in the table row that contains the row text.</summary>
        static string RowCommand(Page page, string rowText, string linkText)
        {
            // The tempered token (?:(?!</tr>).)* keeps the match from crossing a row end, so the
            // match is the one row that holds the text. Singleline lets the dot run across line
            // breaks.
            Match row = Regex.Match(page.Html, @"<tr\b(?:(?!</tr>).)*" + Regex.Escape(rowText) + @"(?:(?!</tr>).)*</tr>", RegexOptions.Singleline);
            // Fails the test with the row text as its message when no row holds it.
            Assert.True(row.Success, rowText);
            // The quote around the target may be written literally or HTML-encoded as &#39;, and
            // both forms are matched. The link text must be directly followed by "<", so "Delete"
            // does not match a longer label. When no link is found the result is an empty string.
            return Regex.Match(row.Value, @"__doPostBack\((?:'|&#39;)([^'&]*)(?:'|&#39;)[^>]*>" + Regex.Escape(linkText) + "<").Groups[1].Value;
        }

        /// <summary>The post-back target of a control that posts back through __doPostBack (an HTML button).</summary>
        static string Target(Page page, string id)
        {
            // The id is inserted unescaped, and the match must end in "$" followed by it, so the
            // whole naming-container path before the id is returned. An empty string is returned
            // when no such control is on the page.
            return Regex.Match(page.Html, @"__doPostBack\((?:'|&#39;)([^'&]*\$" + id + ")").Groups[1].Value;
        }

        /// <summary>The name of the notify box of the user on a form with a chkUsers list.</summary>
        static string Tick(Page page, string userName)
        {
            // Finds the checkbox whose name ends in checkBoxUser and whose label text directly
            // follows it. Posting "on" under that name ticks the box for the given user.
            return Regex.Match(page.Html, @"name=""([^""]*checkBoxUser)"" />\s*" + Regex.Escape(userName) + "<").Groups[1].Value;
        }

        /// <summary>
        /// Returns the raw value from the database, so a test can compare it as a string or check
        /// it with "as DateTime?".
        /// </summary>
        static object Scalar(string sql, params object[] args) => Db.Scalar(sql, args);

        /// <summary>
        /// Counts come back from the database in a provider-specific numeric type, so they are
        /// converted to long to compare with literals such as 1L.
        /// </summary>
        static long Count(string sql, params object[] args) => Convert.ToInt64(Db.Scalar(sql, args));

        /// <summary>
        /// The number of messages about the project that reach the user, one row per recipient in
        /// MessageUser. The tests use it to tell who was notified by an action.
        /// </summary>
        static long Notices(long user, long project) =>
            Count("SELECT COUNT(*) FROM `MessageUser` mu JOIN `Message` m ON m.`Id` = mu.`MessageId` WHERE mu.`UserId` = @p0 AND m.`ProjectId` = @p1", user, project);

        [Fact]
        public void MilestonesAreListedExportedAndDeletedWithANoticeToTheTeam()
        {
            // The project is made before the user, and the user then joins its team, so the
            // deletion notice has a recipient besides the acting user.
            long project = NewProject("Listed milestones"), member = Db.NewUser("milestone watcher", 4);
            Db.Member(project, member, 4);
            NewMilestone(project, "Roof closed");
            long gone = NewMilestone(project, "Walls up");
            var browser = new Browser();

            Page list = browser.Get("Pages/MilestoneList.aspx?pid=" + project);
            Assert.Contains("<td>Roof closed</td>", list.Html);
            Assert.Contains("Milestone.aspx?pId=" + project, list.Html);

            // The export is returned as an HTML page: it carries the project name and the rows but
            // no Delete links.
            Page excel = browser.Click(list, "btnExcel");
            Assert.Contains("Listed milestones", excel.Html);
            Assert.Contains("<td>Walls up</td>", excel.Html);
            Assert.DoesNotContain("Delete", excel.Html);

            // The empty string is the post-back argument; the target alone picks the row and the
            // command.
            Page deleted = browser.PostBack(list, RowCommand(list, "Walls up", "Delete"), "");
            // Deleting only sets DeactivationDate, so the row stays in the table and the list
            // hides it.
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `Milestone` WHERE `Id` = @p0", gone) as DateTime?);
            Assert.DoesNotContain("Walls up", deleted.Html);
            Assert.Contains("Roof closed", deleted.Html);
            // Exactly one notice reaches the team member after the deletion.
            Assert.Equal(1L, Notices(member, project));

            // The post-back is sent from the page returned by the delete, because only that page's
            // targets match the list as it now stands.
            Page open = browser.PostBack(deleted, RowCommand(deleted, "Roof closed", "Open"), "");
            Assert.Equal("/Pages/Milestone.aspx", open.Uri.AbsolutePath);
            Assert.Equal("Roof closed", open["txtName"]);
        }

        [Fact]
        public void MilestoneIsCreatedWithItsActivityAndAnEditNotifiesTheTickedMember()
        {
            // Points the active mail setting at the fixture's SMTP port, so that MailArrived can
            // see the notice mail.
            Db.Exec("UPDATE `Mailsetting` SET `mailPort` = @p0, `mailUsername` = 'pm' WHERE `IsActive` = 1", SiteFixture.SmtpPort);
            long project = NewProject("Built milestones"), member = Db.NewUser("milestonemember", 4);
            Db.Member(project, member, 4);
            long activity = NewActivity(project, "Lay the deck");
            var browser = new Browser();

            Page form = browser.Get("Pages/Milestone.aspx?pId=" + project);
            // The autocomplete value is the activity id, a tab, then its name; the activity is
            // read back from this value and stored on the milestone.
            Page saved = browser.Click(form, "btnSave", "txtName", "Deck done", "txtDescription", "Deck laid", "txtStartDate", Day(10), "txtEndDate", Day(12),
                "radActivityAutocomplete", activity + "\tLay the deck");
            // The project has only this one milestone, so the first id found is the one just
            // saved.
            long id = Convert.ToInt64(Scalar("SELECT `Id` FROM `Milestone` WHERE `ProjectId` = @p0", project));
            // After the first save the page is reached again with the new milestone's id in the
            // query.
            Assert.Equal("/Pages/Milestone.aspx?pId=" + project + "&mId=" + id, saved.Uri.PathAndQuery);
            Assert.Equal(activity, Convert.ToInt64(Scalar("SELECT `ActivityId` FROM `Milestone` WHERE `Id` = @p0", id)));
            Assert.Equal(DateTime.Today.AddDays(12), Convert.ToDateTime(Scalar("SELECT `EndDate` FROM `Milestone` WHERE `Id` = @p0", id)));
            Assert.Equal("Deck done", saved["txtName"]);
            // The page for the milestone's users is only linked once the milestone has an id; the
            // ampersand appears HTML-encoded as &amp;.
            Assert.Contains("MilestoneUser.aspx?pid=" + project + "&amp;mId=" + id, saved.Html);

            // Only the ticked member is to be notified. The comment is posted together with the
            // edit.
            browser.Click(saved, "btnSave", "txtName", "Deck finished", "txtDescription", "Deck laid", Tick(saved, "milestonemember"), "on", "txtComment", "Renamed");
            Assert.Equal("Deck finished", Scalar("SELECT `Name` FROM `Milestone` WHERE `Id` = @p0", id));
            // One notice in the database and one mail to the member's address both come from this
            // single edit.
            Assert.Equal(1L, Notices(member, project));
            Assert.True(SiteFixture.MailArrived("milestonemember@localhost"));

            // a closed milestone opens closed, so a later save keeps it closed
            browser.Click(browser.Get("Pages/Milestone.aspx?pId=" + project + "&mId=" + id), "btnSave", "chkIsClosed", "on");
            // The milestone is loaded again so that the form's own state is what the next save
            // starts from.
            Page closed = browser.Get("Pages/Milestone.aspx?pId=" + project + "&mId=" + id);
            // The checkbox posts "on" when it is ticked, so this value shows the form opened
            // closed.
            Assert.Equal("on", closed["chkIsClosed"]);
            browser.Click(closed, "btnSave", "txtDescription", "Deck laid and checked");
            // The save at 160 does not set the box, yet the milestone stays closed because the box
            // came ticked from the form.
            Assert.True(Convert.ToBoolean(Scalar("SELECT `IsClosed` FROM `Milestone` WHERE `Id` = @p0", id)));
        }

        [Fact]
        public void MilestoneStartingBeforeItsProjectIsRefused()
        {
            // The project started ten days ago, so Day(-20) is before its start.
            long project = NewProject("Early milestone");
            var browser = new Browser();
            Page form = browser.Get("Pages/Milestone.aspx?pId=" + project);
            Page refused = browser.Click(form, "btnSave", "txtName", "Too early", "txtStartDate", Day(-20));
            Assert.Contains("The milestone cannot start before the project start date", refused.Html);
            // A refused save leaves no milestone row behind.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `Milestone` WHERE `ProjectId` = @p0", project));
        }

        [Fact]
        public void UsersAreAddedToAMilestoneAndRemoved()
        {
            // Both users must be in the project team to be offered for the milestone.
            long project = NewProject("Milestone team"), worker = Db.NewUser("milestoneworker", 4), helper = Db.NewUser("milestonehelper", 4);
            Db.Member(project, worker, 4);
            Db.Member(project, helper, 4);
            // The angle brackets in the name are there to check how it is written into the
            // notices.
            long id = NewMilestone(project, "Handover <east>");
            var browser = new Browser();
            Page users = browser.Get("Pages/MilestoneUser.aspx?pid=" + project + "&mid=" + id);

            // without a chosen user nothing is added
            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", "");
            // An empty autocomplete value adds no user row.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `MilestoneUser` WHERE `MilestoneId` = @p0", id));

            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", worker + "\tmilestoneworker");
            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", helper + "\tmilestonehelper");
            Assert.Contains("milestoneworker@localhost", users.Html);
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM `MilestoneUser` WHERE `MilestoneId` = @p0", id));
            // Adding the worker sends that worker one notice.
            Assert.Equal(1L, Notices(worker, project));

            // Removing the row takes the worker's row out of MilestoneUser entirely; the task test
            // instead sees a DeactivationDate set on removal.
            Page removed = browser.PostBack(users, RowCommand(users, "milestoneworker", "Remove"), "");
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `MilestoneUser` WHERE `MilestoneId` = @p0 AND `UserId` = @p1", id, worker));
            Assert.DoesNotContain("milestoneworker@localhost", removed.Html);
            Assert.Contains("milestonehelper@localhost", removed.Html);
            // Removal sends a second notice, which brings the worker to two.
            Assert.Equal(2L, Notices(worker, project));
            // the milestone's name goes into both notices as text
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM `Message` m JOIN `MessageUser` mu ON mu.`MessageId` = m.`Id` WHERE mu.`UserId` = @p0 AND m.`Body` LIKE '%Handover &lt;east&gt;</b>'", worker));
        }

        [Fact]
        public void PrivateProjectsMilestonesAreRefusedToAnOutsiderAndAViewerMayNotDelete()
        {
            // The true flag makes the project private. The outsider is never added to it, while
            // the viewer is.
            long project = NewProject("Hidden milestones", true), outsider = Db.NewUser("milestone outsider", 4), viewer = Db.NewUser("milestone viewer", 4);
            Db.Member(project, viewer, 4);
            NewMilestone(project, "Secret date");

            // A Browser given a user name acts as that user instead of the default user.
            Page refused = new Browser("milestone outsider").Get("Pages/MilestoneList.aspx?pid=" + project);
            // Refusal shows as a redirect to the error page rather than as an error status.
            Assert.Equal("/ErrorPage.aspx", refused.Uri.AbsolutePath);

            Page list = new Browser("milestone viewer").Get("Pages/MilestoneList.aspx?pid=" + project);
            Assert.Contains("Secret date", list.Html);
            // The viewer sees the milestone, but the list offers no delete link to this role.
            Assert.DoesNotContain(">Delete<", list.Html);
        }

        [Fact]
        public void TasksAreListedExportedAndDeleted()
        {
            // Tasks mirror the milestone list, with a Word export in place of the Excel one.
            long project = NewProject("Listed tasks");
            NewTask(project, "Order steel");
            long gone = NewTask(project, "Hire crane");
            var browser = new Browser();

            // The list links to the task form with the project id.
            Page list = browser.Get("Pages/TaskList.aspx?pid=" + project);
            Assert.Contains("<td>Order steel</td>", list.Html);
            Assert.Contains("ProjectTask.aspx?pId=" + project, list.Html);

            Page word = browser.Click(list, "btnWord");
            Assert.Contains("Listed tasks", word.Html);
            Assert.Contains("<td>Hire crane</td>", word.Html);
            // The export page has the rows and the project name but no delete links.
            Assert.DoesNotContain("Delete", word.Html);

            Page deleted = browser.PostBack(list, RowCommand(list, "Hire crane", "Delete"), "");
            // As with milestones, deleting a task only stamps DeactivationDate.
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `Task` WHERE `Id` = @p0", gone) as DateTime?);
            Assert.DoesNotContain("Hire crane", deleted.Html);
            // The Open target is taken from the page after the delete, since the earlier page's
            // rows are stale.
            Page open = browser.PostBack(deleted, RowCommand(deleted, "Order steel", "Open"), "");
            Assert.Equal("/Pages/ProjectTask.aspx", open.Uri.AbsolutePath);
            Assert.Equal("Order steel", open["txtName"]);
        }

        [Fact]
        public void TaskIsCreatedThenClosedWithANoticeToTheTickedMember()
        {
            // The member joins the team so there is someone to tick for the notice.
            long project = NewProject("Built tasks"), member = Db.NewUser("taskmember", 4);
            Db.Member(project, member, 4);
            long activity = NewActivity(project, "Pour pillars");
            var browser = new Browser();

            Page form = browser.Get("Pages/ProjectTask.aspx?pId=" + project);
            // The priority dropdown posts "1" and the activity autocomplete posts id, tab, name;
            // both values are checked against the saved row below.
            Page saved = browser.Click(form, "btnSave", "txtName", "Order steel", "txtDescription", "Beams", "dtpTaskDate", Day(1), "dtpResolveUntil", Day(5),
                "ddlPriority", "1", "radActivityAutocomplete", activity + "\tPour pillars");
            long id = Convert.ToInt64(Scalar("SELECT `Id` FROM `Task` WHERE `ProjectId` = @p0", project));
            // This redirect writes the query keys as pid and taskId, unlike the pId and mId of the
            // milestone page.
            Assert.Equal("/Pages/ProjectTask.aspx?pid=" + project + "&taskId=" + id, saved.Uri.PathAndQuery);
            Assert.Equal(activity, Convert.ToInt64(Scalar("SELECT `ActivityId` FROM `Task` WHERE `Id` = @p0", id)));
            Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT `PriorityId` FROM `Task` WHERE `Id` = @p0", id)));
            // The link to the task's users appears only once the task has been saved.
            Assert.Contains("TaskUsers.aspx?pid=" + project, saved.Html);

            // closing stores the solve date; the ticked member gets the notice
            browser.Click(saved, "btnSave", "txtName", "Order steel beams", "chkIsClosed", "on", Tick(saved, "taskmember"), "on");
            Assert.True(Convert.ToBoolean(Scalar("SELECT `IsClosed` FROM `Task` WHERE `Id` = @p0", id)));
            // Closing is what fills SolveDate; it is read back as a DateTime to show it is set.
            Assert.NotNull(Scalar("SELECT `SolveDate` FROM `Task` WHERE `Id` = @p0", id) as DateTime?);
            Assert.Equal(1L, Notices(member, project));

            // from the dashboard the task is found by its id alone
            Page fromDashboard = new Browser().Get("Pages/ProjectTask.aspx?fromDashboard=true&taskId=" + id);
            Assert.Equal("Order steel beams", fromDashboard["txtName"]);
        }

        [Fact]
        public void ASolveDateClosesTheTaskAndATaskDatedBeforeItsProjectIsRefused()
        {
            // The same form page is used for both posts, so the second save does not carry the
            // refused values.
            long project = NewProject("Dated tasks");
            var browser = new Browser();
            Page form = browser.Get("Pages/ProjectTask.aspx?pId=" + project);
            // Day(-20) lies before the project's start ten days ago, so the save is refused and no
            // task row is written.
            Page refused = browser.Click(form, "btnSave", "txtName", "Too early", "ddlPriority", "3", "dtpTaskDate", Day(-20));
            Assert.Contains("The task date cannot be before the project start date", refused.Html);
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `Task` WHERE `ProjectId` = @p0", project));

            // No close box is ticked here; a solve date alone is sent.
            browser.Click(form, "btnSave", "txtName", "Solved early", "ddlPriority", "3", "dtpTaskDate", Day(1), "dtpDateSolved", Day(2));
            // The project holds only this task, so the lookup by project finds it.
            Assert.True(Convert.ToBoolean(Scalar("SELECT `IsClosed` FROM `Task` WHERE `ProjectId` = @p0", project)));
            // The stored solve date is the day posted, two days ahead.
            Assert.Equal(DateTime.Today.AddDays(2), Convert.ToDateTime(Scalar("SELECT `SolveDate` FROM `Task` WHERE `ProjectId` = @p0", project)));
        }

        [Fact]
        public void UsersAreAddedToATaskOnceAndRemoved()
        {
            long project = NewProject("Task team"), worker = Db.NewUser("taskworker", 4), helper = Db.NewUser("taskhelper", 4);
            Db.Member(project, worker, 4);
            Db.Member(project, helper, 4);
            long id = NewTask(project, "Hire crane");
            var browser = new Browser();
            // TaskUsers.aspx is given only the project id, so the task it works on comes from this
            // earlier visit to the task's page in the same browser.
            browser.Get("Pages/ProjectTask.aspx?pid=" + project + "&taskId=" + id);
            Page users = browser.Get("Pages/TaskUsers.aspx?pid=" + project);

            // An empty autocomplete value adds nobody.
            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", "");
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `TaskUser` WHERE `TaskId` = @p0", id));

            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", worker + "\ttaskworker");
            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", helper + "\ttaskhelper");
            // The worker is added a second time, and the count below stays at two.
            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", worker + "\ttaskworker");
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM `TaskUser` WHERE `TaskId` = @p0", id));
            // The worker has one notice although three adds were sent, one of them a repeat for
            // the worker.
            Assert.Equal(1L, Notices(worker, project));
            Assert.Contains("taskhelper@localhost", users.Html);

            Page removed = browser.PostBack(users, RowCommand(users, "taskworker", "Remove"), "");
            // Removal from a task stamps DeactivationDate on the TaskUser row instead of deleting
            // it.
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `TaskUser` WHERE `TaskId` = @p0 AND `UserId` = @p1", id, worker) as DateTime?);
            Assert.DoesNotContain("taskworker@localhost", removed.Html);
            Assert.Contains("taskhelper@localhost", removed.Html);
            // Removal sends the worker a second notice.
            Assert.Equal(2L, Notices(worker, project));
        }

        [Fact]
        public void AnExternalUserOffTheProjectIsRefusedItsTasks()
        {
            long project = NewProject("Guarded tasks");
            // The user is made but never put into the project's team.
            Db.NewUser("task outsider", 7);
            // A user outside the team is sent to the error page instead of the task list.
            Page refused = new Browser("task outsider").Get("Pages/TaskList.aspx?pid=" + project);
            Assert.Equal("/ErrorPage.aspx", refused.Uri.AbsolutePath);
        }

        [Fact]
        public void ExpensesAreListedWithTotalsExportedAndDeletedAfterTheQuestion()
        {
            // The member is in the team to receive the deletion notice.
            long project = NewProject("Listed expenses"), member = Db.NewUser("expense watcher", 4);
            Db.Member(project, member, 4);
            // Each expense has quantity 1. The Total row shows price minus tax, then tax, then
            // price, summed over both rows: 100+200=300, 20+40=60 and 120+240=360.
            NewExpense(project, "Cement", 120, 20);
            long gone = NewExpense(project, "Crane hire", 240, 40);
            var browser = new Browser();

            Page list = browser.Get("Pages/ExpenseList.aspx?pid=" + project);
            // Amounts are shown with two decimals and the euro symbol in brackets.
            Assert.Contains("<td>120.00 (€)</td>", list.Html);
            // The Total cells may be preceded by any number of empty &nbsp; cells, which the
            // pattern allows.
            Assert.Matches(@"<td>Total</td>(<td>&nbsp;</td>)*<td>300\.00 \(€\)</td><td>60\.00 \(€\)</td><td>360\.00 \(€\)</td>", list.Html);

            Page excel = browser.Click(list, "btnExcel");
            Assert.Contains("Listed expenses", excel.Html);
            // The last cell of the Cement row in the export reads No.
            Assert.Matches(@"<td>Cement</td>.*<td>No</td></tr>", excel.Html);
            Assert.DoesNotContain("Delete", excel.Html);

            // The first Delete only returns a page with a window.confirm question; the expense is
            // not touched yet.
            Page asked = browser.PostBack(list, RowCommand(list, "Crane hire", "Delete"), "");
            Assert.Contains("window.confirm", asked.Html);
            Assert.Null(Scalar("SELECT `DeactivationDate` FROM `Expense` WHERE `Id` = @p0", gone) as DateTime?);
            // The second Delete carries hdnDeletePitanje set to Pitao, and only then is the
            // expense deactivated.
            Page deleted = browser.PostBack(asked, RowCommand(asked, "Crane hire", "Delete"), "", "hdnDeletePitanje", "Pitao");
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `Expense` WHERE `Id` = @p0", gone) as DateTime?);
            Assert.DoesNotContain("Crane hire", deleted.Html);
            // With Crane hire gone, only Cement is totalled: 100, 20 and 120.
            Assert.Matches(@"<td>Total</td>(<td>&nbsp;</td>)*<td>100\.00 \(€\)</td><td>20\.00 \(€\)</td><td>120\.00 \(€\)</td>", deleted.Html);
            // the team hears of it, the one who deleted does not
            Assert.Equal(1L, Notices(member, project));
            // User 1, the default browser user who made the deletion, gets no notice.
            Assert.Equal(0L, Notices(1, project));
        }

        [Fact]
        public void TheAlternativeViewListsTheExpensesPaidInAnotherCurrency()
        {
            long project = NewProject("Expenses in dollars");
            // Only the second expense is marked as paid in currency 2, at 200.
            NewExpense(project, "Local cement", 120, 20);
            long steel = NewExpense(project, "Imported steel", 100, 10, true);
            var browser = new Browser();

            Page list = browser.Get("Pages/ExpenseList.aspx?pid=" + project);
            Assert.Contains("Local cement", list.Html);
            // The switch button moves to a URL with showAlternative=true, and that view lists only
            // the expenses paid in the other currency.
            Page alternative = browser.Click(list, "btnChangeView");
            Assert.Equal("/Pages/ExpenseList.aspx?pId=" + project + "&showAlternative=true", alternative.Uri.PathAndQuery);
            Assert.DoesNotContain("Local cement", alternative.Html);
            Assert.Contains("<td>200.00 ($)</td>", alternative.Html);
            // In the alternative view the button's label offers the way back to euros.
            Assert.Contains("value=\"Expenses in EUR\"", alternative.Html);

            // Clicking the same button again drops the query flag and shows the euro list.
            Page back = browser.Click(alternative, "btnChangeView");
            Assert.Equal("/Pages/ExpenseList.aspx?pId=" + project, back.Uri.PathAndQuery);
            Assert.Contains("Local cement", back.Html);

            // one saved without a quantity opens on its form as well
            Db.Exec("UPDATE `Expense` SET `Quantity` = NULL WHERE `Id` = @p0", steel);
            Page open = browser.Get("Pages/Expense.aspx?pId=" + project + "&expenseId=" + steel);
            // The form shows the currency id and the alternative price as stored: currency 2 at
            // 200.
            Assert.Equal("2", open["ddlCurrency"]);
            Assert.Equal("200", open["txtPriceAlternative"]);
        }

        [Fact]
        public void AFractionalTaxTypedInGermanIsSavedAsTyped()
        {
            long project = NewProject("German expense");
            var browser = new Browser();
            // Visiting with ln=de switches the browser's session to German, where a comma is the
            // decimal separator.
            browser.Get("Default.aspx?ln=de");
            Page form = browser.Get("Pages/Expense.aspx?pId=" + project);

            // The hidden price fields hold what the page's script would have computed, 100 plus
            // 7.5 percent; the tax itself is typed with a comma.
            browser.Click(form, "btnSave", "txtName", "Paint", "ddlExpenseType", "1", "dtpExpenseDate", Day(1),
                "txtQuantity", "1", "txtPriceByUnitOfMeasure", "100", "txtTax", "7,5", "hdnPrice", "107.50", "hdnPriceWithoutTax", "100.00");
            // The comma-typed "7,5" is stored as 7.5, so it was read with the German separator.
            Assert.Equal(7.5m, Convert.ToDecimal(Scalar("SELECT `TaxPercentage` FROM `Expense` WHERE `ProjectId` = @p0", project)));
        }

        [Fact]
        public void TheRateConvertsBetweenTheDefaultAndOtherCurrencies()
        {
            // A pound currency worth 1.25 default units is added, and currency 2 is set to 0.5.
            long pound = Db.Exec("INSERT INTO `Currency` (`Code`, `Name`, `Symbol`, `IsDefault`, `Rate`, `CreatedBy`, `DateCreated`) VALUES ('GBP', 'Pound', 'L', 0, 1.25, 1, NOW())");
            Db.Exec("UPDATE `Currency` SET `Rate` = 0.5 WHERE `Id` = 2");
            // The finally block puts currency 2 back to rate 1 and deletes the pound, whatever the
            // asserts do, so later tests see the usual rates.
            try
            {
                // a currency's rate is the value of one unit in the default currency (1)
                Assert.Equal("2", Rate(1, 2));
                Assert.Equal("0.5", Rate(2, 1));
                Assert.Equal("0.4", Rate(2, pound));
            }
            finally
            {
                Db.Exec("UPDATE `Currency` SET `Rate` = 1 WHERE `Id` = 2");
                Db.Exec("DELETE FROM `Currency` WHERE `Id` = @p0", pound);
            }
        }

        [Fact]
        public void ExpenseIsSavedWithItsAmountsInTheAlternativeCurrencyAndTheTeamIsNotified()
        {
            // Mail goes to the fixture's SMTP port so the member's mail can be checked.
            Db.Exec("UPDATE `Mailsetting` SET `mailPort` = @p0, `mailUsername` = 'pm' WHERE `IsActive` = 1", SiteFixture.SmtpPort);
            long project = NewProject("Converted expense"), member = Db.NewUser("expensemember", 4);
            Db.Member(project, member, 4);
            long activity = NewActivity(project, "Lift the beams");
            // RecalculatedCostsVisible = 1 is what makes the form show the Alternative currency
            // tab.
            Db.Exec("INSERT INTO `ProjectSetting` (`ProjectId`, `CreatedBy`, `DateCreated`, `DefaultActivityView`, `RecalculatedCostsVisible`) VALUES (@p0, 1, NOW(), 1, 1)", project);
            var browser = new Browser();
            Page list = browser.Get("Pages/ExpenseList.aspx?pid=" + project);
            // The New button opens the blank expense form for the project.
            Page form = browser.Click(list, "btnNew");
            Assert.Equal("/Pages/Expense.aspx?pId=" + project, form.Uri.PathAndQuery);
            Assert.Contains(">Alternative currency</a>", form.Html);

            // 2 x 100 + 40 tax in euros, in dollars at the service's rate (what the page's script posts)
            Db.Exec("UPDATE `Currency` SET `Rate` = 0.5 WHERE `Id` = 2");
            string rate = Rate(1, 2);
            Db.Exec("UPDATE `Currency` SET `Rate` = 1 WHERE `Id` = 2");
            Assert.Equal("2", rate);
            // Euro side: 2 × 100 = 200 without tax and 240 with the 40 tax. At rate 2, the dollar
            // side is 200 per unit, 80 tax, 400 without tax and 480 with tax. The hidden fields
            // carry these values in place of the page's script.
            Page saved = browser.Click(form, "btnSave", "txtName", "Crane hire", "ddlExpenseType", "1", "ddlActivity", activity.ToString(), "dtpExpenseDate", Day(1),
                "txtQuantity", "2", "txtPriceByUnitOfMeasure", "100", "txtTax", "40", "hdnPrice", "240.00", "hdnPriceWithoutTax", "200.00",
                "ddlCurrency", "2", "hdnPriceByUnitOfMeasureAlternative", "200.00", "hdntaxAlternative", "80.00", "hdnpriceWithoutTaxAlternative", "400.00", "hdnpriceAlternative", "480.00",
                Tick(form, "expensemember"), "on");
            // A new expense returns to the list rather than to its own form.
            Assert.Equal("/Pages/ExpenseList.aspx?pId=" + project, saved.Uri.PathAndQuery);
            long id = Convert.ToInt64(Scalar("SELECT `Id` FROM `Expense` WHERE `ProjectId` = @p0", project));
            Assert.Equal(240m, Convert.ToDecimal(Scalar("SELECT `Price` FROM `Expense` WHERE `Id` = @p0", id)));
            // The value typed as tax, 40, is stored as is in TaxPercentage.
            Assert.Equal(40m, Convert.ToDecimal(Scalar("SELECT `TaxPercentage` FROM `Expense` WHERE `Id` = @p0", id)));
            // The row must be flagged for currency 2, and it carries the 480 total.
            Assert.Equal(480m, Convert.ToDecimal(Scalar("SELECT `PriceAlternative` FROM `Expense` WHERE `Id` = @p0 AND `AlternativeCurrencyId` = 2 AND `IsAlternativeCurrency` = 1", id)));
            Assert.Equal(activity, Convert.ToInt64(Scalar("SELECT `ActivityId` FROM `Expense` WHERE `Id` = @p0", id)));
            Assert.Contains("<td>480.00 ($)</td>", saved.Html);
            Assert.Equal(1L, Notices(member, project));
            // The ticked member is told, and user 1, who saved the expense, is not.
            Assert.Equal(0L, Notices(1, project));
            Assert.True(SiteFixture.MailArrived("expensemember@localhost"));

            // opened from the list, edited without the other currency
            Page open = browser.PostBack(saved, RowCommand(saved, "Crane hire", "Open"), "");
            Assert.Equal("2", open["ddlCurrency"]);
            Assert.Equal("480", open["txtPriceAlternative"]);
            // Posting an empty currency saves the expense without the other currency.
            browser.Click(open, "btnSave", "txtName", "Crane for two days", "hdnPrice", "240.00", "ddlCurrency", "");
            Assert.Equal("Crane for two days", Scalar("SELECT `Name` FROM `Expense` WHERE `Id` = @p0", id));
            // With no currency chosen, IsAlternativeCurrency is cleared.
            Assert.False(Convert.ToBoolean(Scalar("SELECT `IsAlternativeCurrency` FROM `Expense` WHERE `Id` = @p0", id)));
        }

        [Fact]
        public void TheOtherCurrencyTabIsSwitchedInTheUsersProjectSettingAndADeactivatedExpenseIsRefused()
        {
            long project = NewProject("Switched currency tab");
            // The setting starts with RecalculatedCostsVisible = 0, so the tab is hidden.
            long setting = Db.Exec("INSERT INTO `ProjectSetting` (`ProjectId`, `CreatedBy`, `DateCreated`, `DefaultActivityView`, `RecalculatedCostsVisible`) VALUES (@p0, 1, NOW(), 1, 0)", project);
            var browser = new Browser();
            Page form = browser.Get("Pages/Expense.aspx?pId=" + project);
            Assert.DoesNotContain(">Alternative currency</a>", form.Html);

            // The post-back target is the radio list's name plus $0, its first item, and the list
            // posts the value 1.
            Page shown = browser.PostBack(form, form.Name("showHideAlternative") + "$0", "", "showHideAlternative", "1");
            Assert.Contains(">Alternative currency</a>", shown.Html);
            // The change is stored in the project setting row and does not stay on the page alone.
            Assert.True(Convert.ToBoolean(Scalar("SELECT `RecalculatedCostsVisible` FROM `ProjectSetting` WHERE `Id` = @p0", setting)));

            long gone = NewExpense(project, "Old invoice", 10, 1);
            // The expense is deactivated straight in the database, and the form then refuses to
            // open it.
            Db.Exec("UPDATE `Expense` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", gone);
            Assert.Equal("/ErrorPage.aspx", browser.Get("Pages/Expense.aspx?pId=" + project + "&expenseId=" + gone).Uri.AbsolutePath);
        }

        [Fact]
        public void TheOldEditorSavesAnExpenseAndItsActivitiesAreAddedOnceAndRemoved()
        {
            long project = NewProject("Old expense editor");
            // Two activities for the expense to be linked to.
            long first = NewActivity(project, "Dig"), second = NewActivity(project, "Fill");
            var browser = new Browser();

            Page form = browser.Get("Pages/ProjectExpense.aspx?pId=" + project);
            // This editor takes its date as dd.MM.yyyy. Twenty days back is before the project
            // start, so the save is refused.
            Page refused = browser.Click(form, "btnSave", "txtName", "Too early", "txtPrice", "5", "dtpExpenseDate", DateTime.Today.AddDays(-20).ToString("dd.MM.yyyy"));
            Assert.Contains("The expense date cannot be before the project start date", refused.Html);
            // The same blank form is posted again, now with a valid date and a fractional price.
            Page saved = browser.Click(form, "btnSave", "txtName", "Gravel", "txtPrice", "75.5", "ddlExpenseType", "2", "dtpExpenseDate", DateTime.Today.AddDays(3).ToString("dd.MM.yyyy"));
            long id = Convert.ToInt64(Scalar("SELECT `Id` FROM `Expense` WHERE `ProjectId` = @p0", project));
            // The old editor stays on its own page after saving, now with the expense id in the
            // query.
            Assert.Equal("/Pages/ProjectExpense.aspx?pId=" + project + "&expenseId=" + id, saved.Uri.PathAndQuery);
            Assert.Equal(DateTime.Today.AddDays(3), Convert.ToDateTime(Scalar("SELECT `ExpenseDate` FROM `Expense` WHERE `Id` = @p0", id)));
            Assert.Equal(75.5m, Convert.ToDecimal(Scalar("SELECT `Price` FROM `Expense` WHERE `Id` = @p0", id)));
            // The link to the expense's activities appears once the expense has an id.
            Assert.Contains("ExpenseActivities.aspx?pid=" + project + "&amp;expenseId=" + id, saved.Html);

            Page activities = browser.Get("Pages/ExpenseActivities.aspx?pid=" + project + "&expenseId=" + id);
            // An empty autocomplete value adds no activity.
            activities = browser.PostBack(activities, Target(activities, "btnAddActivity"), "", "radAddActivityAutocomplete", "");
            activities = browser.PostBack(activities, Target(activities, "btnAddActivity"), "", "radAddActivityAutocomplete", first + "\tDig");
            activities = browser.PostBack(activities, Target(activities, "btnAddActivity"), "", "radAddActivityAutocomplete", second + "\tFill");
            // Dig is added twice, and the count below stays at two.
            activities = browser.PostBack(activities, Target(activities, "btnAddActivity"), "", "radAddActivityAutocomplete", first + "\tDig");
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM `ExpenseActivity` WHERE `ExpenseId` = @p0", id));

            // Removing asks first, as deleting does in the expense list.
            Page asked = browser.PostBack(activities, RowCommand(activities, "Dig", "Remove"), "");
            Assert.Contains("window.confirm", asked.Html);
            // The repeated Remove with hdnDeletePitanje set to Pitao does the removal.
            Page removed = browser.PostBack(asked, RowCommand(asked, "Dig", "Remove"), "", "hdnDeletePitanje", "Pitao");
            // Removal stamps DeactivationDate, so one of the two rows is still active.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `ExpenseActivity` WHERE `ExpenseId` = @p0 AND `DeactivationDate` IS NULL", id));
            Assert.DoesNotContain(">Dig<", removed.Html);
            Assert.Contains(">Fill<", removed.Html);
        }

        [Fact]
        public void TimeEntriesAreTotalledBillableAndNotExportedAndDeleted()
        {
            long project = NewProject("Listed time use"), worker = Db.NewUser("time worker", 4);
            Db.Member(project, worker, 4);
            // Payable 150 and 25.5 with non-payable 40 give 215.50 in all, 175.50 billable and
            // 40.00 non-billable.
            NewTimeUse(project, worker, "Formwork", 150, true);
            NewTimeUse(project, worker, "Tidy up", 40, false);
            NewTimeUse(project, worker, "Meeting", 25.5m, true);
            var browser = new Browser();

            Page list = browser.Get("Pages/TimeUseList.aspx?pid=" + project);
            Assert.Equal("Total: 215.50 € | Billable time: 175.50 € | Non-billable time: 40.00 €", Labels(list));
            Assert.Contains("<td>Formwork</td>", list.Html);

            Page excel = browser.Click(list, "btnExcel");
            Assert.Contains("Listed time use", excel.Html);
            // The export row reads description, 2 hours, 0 minutes, 40.00 and No for the
            // non-payable entry.
            Assert.Contains("<td>Tidy up</td><td>2</td><td>0</td><td>40.00</td><td>No</td>", excel.Html);
            Assert.DoesNotContain("Delete", excel.Html);

            // after the question the entry is gone and the totals are counted again from the rows left
            Page asked = browser.PostBack(list, RowCommand(list, "Meeting", "Delete"), "");
            Assert.Contains("window.confirm", asked.Html);
            // The second Delete with hdnDeletePitanje set to Pitao removes the entry.
            Page deleted = browser.PostBack(asked, RowCommand(asked, "Meeting", "Delete"), "", "hdnDeletePitanje", "Pitao");
            // The count has no DeactivationDate filter and drops from three to two, so the time
            // entry row is removed.
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM `TimeUse` WHERE `ProjectId` = @p0", project));
            Assert.DoesNotContain("Meeting", deleted.Html);
            // The totals are counted again from what is left: 150 + 40 = 190, of which 150 is
            // billable.
            Assert.Equal("Total: 190.00 € | Billable time: 150.00 € | Non-billable time: 40.00 €", Labels(deleted));
        }

        [Fact]
        public void TimeEntryIsRecordedAndEditedAndTheProjectManagersAreNotified()
        {
            long project = NewProject("Recorded time"), manager = Db.NewUser("time manager", 4), worker = Db.NewUser("time recorder", 4);
            // The manager joins with role 2, the role NewProject gives the administrator; the
            // worker joins with role 4.
            Db.Member(project, manager, 2);
            Db.Member(project, worker, 4);
            long activity = NewActivity(project, "Formwork");
            var browser = new Browser();
            Page list = browser.Get("Pages/TimeUseList.aspx?pid=" + project);
            // The New button opens the time form for the project with pid in the query.
            Page form = browser.Click(list, "btnNew");
            Assert.Equal("/Pages/ProjectTimeUse.aspx?pid=" + project, form.Uri.PathAndQuery);

            // chkPayable is posted as "on" to tick it; hours and minutes go in as separate fields.
            Page saved = browser.Click(form, "btnSave", "ddlUser", worker.ToString(), "radActivityAutocomplete", activity + "\tFormwork", "chkPayable", "on",
                "txtHours", "7", "txtMinutes", "30", "txtAmount", "150", "dtpTimeUseDate", Day(1), "txtDescription", "Shuttering");
            // Saving returns to the list.
            Assert.Equal("/Pages/TimeUseList.aspx?pid=" + project, saved.Uri.PathAndQuery);
            long id = Convert.ToInt64(Scalar("SELECT `Id` FROM `TimeUse` WHERE `ProjectId` = @p0", project));
            Assert.Equal(7, Convert.ToInt32(Scalar("SELECT `Hours` FROM `TimeUse` WHERE `Id` = @p0", id)));
            Assert.Equal(30, Convert.ToInt32(Scalar("SELECT `Minutes` FROM `TimeUse` WHERE `Id` = @p0", id)));
            // Only the entry with the chosen activity, marked payable and made for the chosen
            // user, satisfies this lookup.
            Assert.Equal(worker, Convert.ToInt64(Scalar("SELECT `UserId` FROM `TimeUse` WHERE `Id` = @p0 AND `ActivityId` = @p1 AND `Payable` = 1", id, activity)));
            // A zero total is shown as plain 0, without decimals.
            Assert.Equal("Total: 150.00 € | Billable time: 150.00 € | Non-billable time: 0 €", Labels(saved));
            // the project managers hear of it, the other members do not
            Assert.Equal(1L, Notices(manager, project));
            // The worker the entry is for gets no notice.
            Assert.Equal(0L, Notices(worker, project));

            Page open = browser.PostBack(saved, RowCommand(saved, "Shuttering", "Open"), "");
            // Opening the row leads to the form with the entry id in the query.
            Assert.Equal("/Pages/ProjectTimeUse.aspx?pId=" + project + "&timeUseId=" + id, open.Uri.PathAndQuery);
            Assert.Equal("7", open["txtHours"]);
            // An empty chkPayable clears payable, while the hours change from 7 to 8.
            browser.Click(open, "btnSave", "txtHours", "8", "txtMinutes", "0", "chkPayable", "", "txtDescription", "Shuttering");
            Assert.Equal(8, Convert.ToInt32(Scalar("SELECT `Hours` FROM `TimeUse` WHERE `Id` = @p0", id)));
            Assert.False(Convert.ToBoolean(Scalar("SELECT `Payable` FROM `TimeUse` WHERE `Id` = @p0", id)));
            // The edit sends the manager a second notice.
            Assert.Equal(2L, Notices(manager, project));
        }

        [Fact]
        public void TimeEntryDatedBeforeItsProjectIsRefusedAndAViewerMayNotDelete()
        {
            long project = NewProject("Early time"), viewer = Db.NewUser("time viewer", 4);
            Db.Member(project, viewer, 4);
            var browser = new Browser();
            Page form = browser.Get("Pages/ProjectTimeUse.aspx?pid=" + project);
            // User 1 is chosen; the date twenty days back is before the project start, so the save
            // is refused.
            Page refused = browser.Click(form, "btnSave", "ddlUser", "1", "txtHours", "1", "txtMinutes", "0", "txtAmount", "10", "dtpTimeUseDate", Day(-20));
            Assert.Contains("The date of the time spent cannot be before the project start date", refused.Html);
            // Nothing is written after the refusal.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `TimeUse` WHERE `ProjectId` = @p0", project));

            // The entry is inserted directly so the viewer has a row to look at.
            NewTimeUse(project, viewer, "Looked around", 5, false);
            Page list = new Browser("time viewer").Get("Pages/TimeUseList.aspx?pid=" + project);
            Assert.Contains("Looked around", list.Html);
            // The viewer's list has the entry but offers no delete link.
            Assert.DoesNotContain(">Delete<", list.Html);
        }
    }
}
