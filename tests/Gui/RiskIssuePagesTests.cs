/*
 * Exercises the risk and issue pages of the running site, covering the lists, the forms with
 * documents, the linked users and activities, and the notes. Outcomes are checked both in the
 * returned HTML and in the database. Most steps are Browser post-backs located with RowCommand and
 * Target. File uploads and page-method calls go through a raw HttpClient from AdminClient, with
 * PostWithFile building the multipart body from a Page parsed from that client's response. Each
 * project a test creates is recorded in the instance list and deactivated in Dispose, which xUnit
 * calls after every test because it makes a new instance for each one.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Tests.Site;
using Xunit;

namespace Tests.Gui
{
    /// <summary>Risks and issues: lists, the risk and issue forms with documents, users, activities and notes.</summary>
    [Collection("Site")]
    public class RiskIssuePagesTests : IDisposable
    {
        /// <summary>
        /// Filled only by NewProject. Because xUnit makes a fresh instance per test, the list holds
        /// just the current test's projects.
        /// </summary>
        readonly System.Collections.Generic.List<long> projects = new System.Collections.Generic.List<long>();

        /// <summary>The test's projects are deactivated after it, so that they do not fill the project lists of other tests.</summary>
        public void Dispose()
        {
            // Every recorded project is updated, including one a test has already deactivated;
            // NOW() simply overwrites that date.
            foreach (long project in projects)
                Db.Exec("UPDATE `Project` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", project);
        }


        /// <summary>A project that starts 10 days ago, with the administrator as its manager and the member (if any) as a member.</summary>
        long NewProject(string name, long member = 0)
        {
            // The project starts ten days back, so a risk reported today falls inside it, while a
            // date thirty days back, as in the form test, falls before its start.
            long id = Db.Exec("INSERT INTO `Project` (`Name`, `ProjectNumber`, `CreatedBy`, `DateCreated`, `StartDate`, `EndDate`, `IsArchived`, `IsPrivate`, `ManagerId`, `CurrencyId`, `ProjectStatusId`, `ProjectPrice`) " +
                "VALUES (@p0, @p0, 1, NOW(), CURDATE() - INTERVAL 10 DAY, CURDATE() + INTERVAL 3 MONTH, 0, 0, 1, 1, 1, 1000)", name);
            // User 1 joins with role 2. The member, when given, joins with role 4, and the default
            // of 0 adds no second row.
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 2, 1)", id);
            if (member > 0)
                Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 4, @p1)", id, member);
            projects.Add(id);
            return id;
        }

        static long NewEntity(string table, long project, string name)
        {
            // Serves both the Risk and the Problem tables, because the table name is spliced into
            // the SQL while the values are bound. The row is open, informed today, due in five
            // days, with priority and influence both 1.
            return Db.Exec("INSERT INTO `" + table + "` (`ProjectId`, `Name`, `CreatedBy`, `DateCreated`, `UpdatedBy`, `IsClosed`, `InformationDate`, `ResolveUntil`, `Priority`, `Influence`) " +
                "VALUES (@p0, @p1, 1, NOW(), 1, 0, CURDATE(), CURDATE() + INTERVAL 5 DAY, 1, 1)", project, name);
        }

        static long NewActivity(long project, string name)
        {
            // An open, non-milestone activity from today to five days ahead, with ordinal 1 and
            // currency 1, created by user 1.
            return Db.Exec("INSERT INTO `Activity` (`Name`, `StartDate`, `EndDate`, `Progress`, `DateCreated`, `CreatedBy`, `ProjectId`, `IsClosed`, `IsMilestone`, `DateUpdated`, `UpdatedBy`, `OrdinalNumber`, `CurrencyId`) " +
                "VALUES (@p0, CURDATE(), CURDATE() + INTERVAL 5 DAY, 0, NOW(), 1, @p1, 0, 0, NOW(), 1, 1, 1)", name, project);
        }

        /// <summary>The post-back target of the row link with the text, in the table row that contains the row text.</summary>
        static string RowCommand(Page page, string rowText, string linkText)
        {
            // The tempered pattern confines the match to one <tr>, and the leftmost row containing
            // the text wins.
            Match row = Regex.Match(page.Html, @"<tr\b(?:(?!</tr>).)*" + Regex.Escape(rowText) + @"(?:(?!</tr>).)*</tr>", RegexOptions.Singleline);
            Assert.True(row.Success, rowText);
            // The quote is accepted raw or as &#39;. If the row has no link with exactly that
            // text, the result is empty.
            return Regex.Match(row.Value, @"__doPostBack\((?:'|&#39;)([^'&]*)(?:'|&#39;)[^>]*>" + Regex.Escape(linkText) + "<").Groups[1].Value;
        }

        /// <summary>
        /// Returns the target of the first __doPostBack that contains $ followed by the id, cut
        /// right after the id, or an empty string when there is none.
        /// </summary>
        static string Target(Page page, string id)
        {
            return Regex.Match(page.Html, @"__doPostBack\((?:'|&#39;)([^'&]*\$" + id + ")").Groups[1].Value;
        }

        /// <summary>
        /// The greedy .* with Singleline spans from the first &lt;table to the last &lt;/table&gt;,
        /// so the result covers all tables on the page. Tests use it to check names inside the
        /// grids only, not anywhere in the page.
        /// </summary>
        static string Grid(Page page) => Regex.Match(page.Html, "<table.*</table>", RegexOptions.Singleline).Value;

        static object Scalar(string sql, params object[] args) => Db.Scalar(sql, args);

        /// <summary>
        /// Converts the scalar to long so tests can compare it with long literals such as 1L.
        /// </summary>
        static long Count(string sql, params object[] args) => Convert.ToInt64(Db.Scalar(sql, args));

        static string Notices = "SELECT COUNT(*) FROM `MessageUser` mu JOIN `Message` m ON m.`Id` = mu.`MessageId` WHERE mu.`UserId` = @p0 AND m.`ProjectId` = @p1";

        /// <summary>Posts the page's form as multipart with one file in radAsyncUpload and the extra fields.</summary>
        static string PostWithFile(HttpClient client, Page form, string button, string file, string text, params string[] fields)
        {
            var content = new MultipartFormDataContent();
            // fields holds name and value pairs. A name containing $ or TextBox0 is already a full
            // posted name; any other name is an id turned into its posted name with form.Name. The
            // values overwrite the form's own fields.
            for (int i = 0; i < fields.Length; i += 2)
                form.Form[fields[i].Contains("$") || fields[i].Contains("TextBox0") ? fields[i] : form.Name(fields[i])] = fields[i + 1];
            foreach (var field in form.Form)
                content.Add(new StringContent(field.Value), field.Key);
            // The button is added with an empty value, so the page treats it as the control that
            // was clicked.
            content.Add(new StringContent(""), form.Name(button));
            // The file goes under radAsyncUpload's posted name with the given file name, and its
            // bytes are the UTF-8 text that tests later read back from the stored file.
            content.Add(new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(text)), form.Name("radAsyncUpload"), file);
            // Only the reply body is returned; the status code is not looked at.
            return client.PostAsync(form.Uri, content).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The fields whose required-field validators the page gives a browser that runs them.</summary>
        static string[] RequiredFields(string path)
        {
            var client = AdminClient();
            // The browser user agent is sent so the page renders the validator script it gives
            // browsers.
            client.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (X11; Linux x86_64) Chrome/120.0");
            string html = client.GetStringAsync(new Uri(Browser.Site, path)).Result;
            var fields = new System.Collections.Generic.List<string>();
            // Each match is one RequiredFieldValidator's setup. The capture is the part of
            // controltovalidate after its last underscore, which is the control id without its
            // container prefix.
            foreach (Match m in Regex.Matches(html, @"RequiredFieldValidatorEvaluateIsValid"";\s*\S+initialvalue[^;]*;\s*\S+controltovalidate = ""[^""]*_(\w+)"""))
                fields.Add(m.Groups[1].Value);
            // An ordinal sort fixes the order so tests can compare the result with a literal
            // array, for example ddlPriority before dtpInformationDate before txtName.
            fields.Sort(StringComparer.Ordinal);
            return fields.ToArray();
        }

        static HttpClient AdminClient()
        {
            // Each call builds its own cookie container, so every client has its own session.
            // TestUser=admin is sent with every request to the site.
            var cookies = new CookieContainer();
            cookies.Add(Browser.Site, new Cookie("TestUser", "admin"));
            return new HttpClient(new HttpClientHandler { CookieContainer = cookies });
        }

        [Fact]
        public void RiskListShowsActiveRisksOpensOneAndExports()
        {
            long project = NewProject("Listed risks");
            long flood = NewEntity("Risk", project, "Flooded site");
            NewEntity("Risk", project, "Late steel");
            // The third risk is deactivated right after its insert, so the list must leave it out.
            Db.Exec("UPDATE `Risk` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", NewEntity("Risk", project, "Old strike"));
            var browser = new Browser();
            // The RiskList.aspx address carries no project id. It is opened after this browser has
            // opened the project's dashboard.
            browser.Get("Pages/ProjectDashboard.aspx?pid=" + project);

            Page list = browser.Get("Pages/RiskList.aspx");
            Assert.Contains("Flooded site", list.Html);
            Assert.Contains("Late steel", list.Html);
            Assert.DoesNotContain("Old strike", list.Html);

            // Button1 returns the export with plain table cells and without the grid's Delete
            // command.
            Page excel = browser.Click(list, "Button1");
            Assert.Contains("<td>Late steel</td>", excel.Html);
            Assert.DoesNotContain("Delete", excel.Html);

            Page opened = browser.PostBack(list, RowCommand(list, "Flooded site", "Open"), "");
            // Open leads to the risk form carrying both the project id and the risk id.
            Assert.Equal("/Pages/ProjectRisk.aspx?pId=" + project + "&riskId=" + flood, opened.Uri.PathAndQuery);
            Assert.Equal("Flooded site", opened["txtName"]);
        }

        [Fact]
        public void RiskIsCreatedWithADocumentEditedAndItsDocumentDeleted()
        {
            // Sends mail to the fixture's SMTP port, as the team test does, before any notice goes
            // out.
            Db.Exec("UPDATE `Mailsetting` SET `mailPort` = @p0, `mailUsername` = 'pm' WHERE `IsActive` = 1", SiteFixture.SmtpPort);
            long member = Db.NewUser("riskwatcher", 4), project = NewProject("Risky project", member);
            var client = AdminClient();
            // The raw client opens the project's dashboard first, the same step the browser tests
            // take before the project's other pages.
            client.GetStringAsync(new Uri(Browser.Site, "Pages/ProjectDashboard.aspx?pid=" + project)).Wait();
            Uri address = new Uri(Browser.Site, "Pages/ProjectRisk.aspx?pid=" + project);
            // The page is built by hand from the client's own response, so PostWithFile posts
            // fields that belong to that client's session.
            var form = new Page(address, client.GetStringAsync(address).Result);
            string today = DateTime.Today.ToString("yyyy-MM-dd"), later = DateTime.Today.AddDays(7).ToString("yyyy-MM-dd");
            // The description box's name ends in radAsyncUploadTextBox0 and is read from the HTML.
            // It is passed whole, and PostWithFile keeps such a name as it is.
            string description = Regex.Match(form.Html, @"name=""([^""]*radAsyncUploadTextBox0)""").Groups[1].Value;
            PostWithFile(client, form, "btnSave", "plan.txt", "flood plan", "txtName", "Heavy rain", "dtpInformationDate", today, "dtpResolveUntil", later,
                "ddlInfluence", "1", "ddlPriority", "2", "txtInformee", "Site manager", description, "Evacuation plan");

            // The new risk is found by project and name, because the post returns no id.
            long risk = Convert.ToInt64(Scalar("SELECT `Id` FROM `Risk` WHERE `ProjectId` = @p0 AND `Name` = 'Heavy rain'", project));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT `Influence` FROM `Risk` WHERE `Id` = @p0", risk)));
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT `Priority` FROM `Risk` WHERE `Id` = @p0", risk)));
            Assert.Equal("Evacuation plan", Scalar("SELECT `Description` FROM `RiskDocument` WHERE `RiskId` = @p0 AND `DocumentName` = 'plan.txt'", risk));
            string stored = (string)Scalar("SELECT `FileName` FROM `RiskDocument` WHERE `RiskId` = @p0", risk);
            // The stored name comes from RiskDocument, and the file under the run folder's
            // site/Files/Documents/Risk holds exactly the uploaded text.
            Assert.Equal("flood plan", System.IO.File.ReadAllText(System.IO.Path.Combine(SiteFixture.Run, "site/Files/Documents/Risk", stored)));
            // Creating the risk sent one notice to the project member.
            Assert.Equal(1L, Count(Notices, member, project));

            var browser = new Browser();
            Page edit = browser.Get("Pages/ProjectRisk.aspx?pId=" + project + "&riskId=" + risk);
            Assert.Contains("plan.txt", edit.Html);
            Assert.Equal("1", edit["ddlInfluence"]);
            // Closing the risk sets IsClosed and a SolveDate, and sends the member a second
            // notice.
            Page saved = browser.Click(edit, "btnSave", "txtName", "Heavy rain and wind", "chkIsClosed", "on");
            Assert.Equal("Heavy rain and wind", saved["txtName"]);
            Assert.True(Convert.ToBoolean(Scalar("SELECT `IsClosed` FROM `Risk` WHERE `Id` = @p0", risk)));
            Assert.NotNull(Scalar("SELECT `SolveDate` FROM `Risk` WHERE `Id` = @p0", risk) as DateTime?);
            Assert.Equal(2L, Count(Notices, member, project));

            // Deleting a document takes two posts as well: the first returns a confirm script, the
            // second, with the hidden field, sets the document's DeactivationDate.
            Page asked = browser.PostBack(saved, RowCommand(saved, "plan.txt", "Delete"), "");
            Assert.Contains("window.confirm", asked.Html);
            Page deleted = browser.PostBack(asked, RowCommand(asked, "plan.txt", "Delete"), "", "hdnDeletePitanje", "Pitao");
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `RiskDocument` WHERE `RiskId` = @p0", risk) as DateTime?);
            Assert.DoesNotContain("plan.txt", deleted.Html);
        }

        [Fact]
        public void RiskFormRequiresNameDatesInfluenceAndProbability()
        {
            long project = NewProject("Unfinished risk");
            var browser = new Browser();
            browser.Get("Pages/ProjectDashboard.aspx?pid=" + project);
            Page form = browser.Get("Pages/ProjectRisk.aspx?pid=" + project);
            // The priority list offers a High option.
            Assert.Contains(">High<", form.Html);
            // the page leaves the required fields to its validators, which a browser runs before it posts
            Assert.Equal(new[] { "ddlInfluence", "ddlPriority", "dtpInformationDate", "dtpResolveUntil", "txtName" }, RequiredFields("Pages/ProjectRisk.aspx?pid=" + project));

            // a risk reported before the project started is refused with the project's start date
            string early = DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd"), later = DateTime.Today.AddDays(7).ToString("yyyy-MM-dd");
            // The information date lies thirty days back, before the project's start ten days ago.
            // The page answers with a toastr error and writes no row.
            Page tooEarly = browser.Click(form, "btnSave", "txtName", "Old news", "dtpInformationDate", early, "dtpResolveUntil", later, "ddlInfluence", "3", "ddlPriority", "1");
            Assert.Contains("toastr.error", tooEarly.Html);
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `Risk` WHERE `Name` = 'Old news'"));
        }

        [Fact]
        public void DeletedRiskIsDeactivatedWithItsNotesRemovedAndTheTeamTold()
        {
            long member = Db.NewUser("riskreader", 4), project = NewProject("Deleted risks", member);
            long risk = NewEntity("Risk", project, "Crane failure");
            NewEntity("Risk", project, "Crane delay");
            // The note is linked to the risk about to be deleted; the second risk has none.
            long note = Db.Exec("INSERT INTO `RiskUpdate` (`RiskId`, `RiskUpdate`, `CreatedBy`, `DateCreated`) VALUES (@p0, 'checked', 1, NOW())", risk);
            var browser = new Browser();
            browser.Get("Pages/ProjectDashboard.aspx?pid=" + project);
            Page list = browser.Get("Pages/RiskList.aspx");

            // After the first post only the confirm script comes back, and the risk is still
            // active.
            Page asked = browser.PostBack(list, RowCommand(list, "Crane failure", "Delete"), "");
            Assert.Contains("window.confirm", asked.Html);
            Assert.Null(Scalar("SELECT `DeactivationDate` FROM `Risk` WHERE `Id` = @p0", risk) as DateTime?);
            Page deleted = browser.PostBack(asked, RowCommand(asked, "Crane failure", "Delete"), "", "hdnDeletePitanje", "Pitao");

            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `Risk` WHERE `Id` = @p0", risk) as DateTime?);
            // The note row is deleted outright, while the risk itself is only deactivated.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `RiskUpdate` WHERE `Id` = @p0", note));
            // Grid limits the check to the tables, where the deleted risk is gone and its namesake
            // Crane delay remains.
            Assert.DoesNotContain("Crane failure", Grid(deleted));
            Assert.Contains("Crane delay", Grid(deleted));
            // The member got exactly one notice, for the deletion.
            Assert.Equal(1L, Count(Notices, member, project));
        }

        [Fact]
        public void RiskUsersAreLinkedAndUnlinkedWithNotice()
        {
            Db.Exec("UPDATE `Mailsetting` SET `mailPort` = @p0, `mailUsername` = 'pm' WHERE `IsActive` = 1", SiteFixture.SmtpPort);
            long worker = Db.NewUser("riskowner", 4), project = NewProject("Owned risk", worker);
            long risk = NewEntity("Risk", project, "Power cut");
            var browser = new Browser();
            Page users = browser.Get("Pages/RiskUsers.aspx?pid=" + project + "&riskId=" + risk);
            // The users page links to the notes page with the same pid and riskId, and & is
            // encoded as &amp; in the HTML.
            Assert.Contains("RiskUpdates.aspx?pid=" + project + "&amp;riskId=" + risk, users.Html);

            // The autocomplete value is id, tab, name.
            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", worker + "\triskowner");
            Assert.Contains("riskowner", Grid(users));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `RiskUser` WHERE `RiskId` = @p0 AND `UserId` = @p1", risk, worker));
            // Linking the user sends one notice and a mail to the user's localhost address.
            Assert.Equal(1L, Count(Notices, worker, project));
            Assert.True(SiteFixture.MailArrived("riskowner@localhost"));

            // the same user twice stays one link
            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", worker + "\triskowner");
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `RiskUser` WHERE `RiskId` = @p0", risk));

            Page asked = browser.PostBack(users, RowCommand(users, "riskowner", "Remove"), "");
            // Removal needs the confirm round: the second post carries hdnDeletePitanje set to
            // Pitao.
            Page removed = browser.PostBack(asked, RowCommand(asked, "riskowner", "Remove"), "", "hdnDeletePitanje", "Pitao");
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `RiskUser` WHERE `RiskId` = @p0", risk));
            Assert.DoesNotContain("riskowner", Grid(removed));
            // Unlinking sends the user a second notice.
            Assert.Equal(2L, Count(Notices, worker, project));
        }

        [Fact]
        public void RiskActivitiesAreLinkedAndUnlinked()
        {
            long project = NewProject("Risk of activities");
            long risk = NewEntity("Risk", project, "Supplier bankrupt");
            long activity = NewActivity(project, "Order bricks");
            var browser = new Browser();
            Page page = browser.Get("Pages/RiskActivities.aspx?pid=" + project + "&riskId=" + risk);
            page = browser.PostBack(page, Target(page, "btnAddActivity"), "", "radAddActivityAutocomplete", activity + "\tOrder bricks");
            Assert.Contains("Order bricks", Grid(page));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `RiskActivity` WHERE `RiskId` = @p0 AND `ActivityId` = @p1", risk, activity));

            Page asked = browser.PostBack(page, RowCommand(page, "Order bricks", "Remove"), "");
            Page removed = browser.PostBack(asked, RowCommand(asked, "Order bricks", "Remove"), "", "hdnDeletePitanje", "Pitao");
            // Unlinking deletes the RiskActivity row, so the count drops to zero.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `RiskActivity` WHERE `RiskId` = @p0", risk));
            Assert.DoesNotContain("Order bricks", Grid(removed));
        }

        [Fact]
        public void RiskNoteWithAnAttachmentIsAddedAndDeleted()
        {
            long project = NewProject("Noted risk");
            long risk = NewEntity("Risk", project, "Frost");
            var client = AdminClient();
            Uri address = new Uri(Browser.Site, "Pages/RiskUpdates.aspx?pid=" + project + "&riskId=" + risk);
            var form = new Page(address, client.GetStringAsync(address).Result);
            // Only the note text and the file are posted here, without a description field.
            string saved = PostWithFile(client, form, "btnSave", "thermometer.txt", "minus five", "txtUpdate", "Covered the slab.");
            Assert.Contains("Covered the slab.", saved);
            Assert.Contains("thermometer.txt", saved);
            // The risk's only note, written by the post above.
            long update = Convert.ToInt64(Scalar("SELECT `Id` FROM `RiskUpdate` WHERE `RiskId` = @p0", risk));
            string stored = (string)Scalar("SELECT `FileName` FROM `RiskDocumentNote` WHERE `RiskUpdateId` = @p0", update);
            Assert.Equal("minus five", System.IO.File.ReadAllText(System.IO.Path.Combine(SiteFixture.Run, "site/Files/Documents/Risk", stored)));

            // DeleteUpdate is a page method called with a JSON body whose updateId is a string.
            // The reply is JSON carrying a Passed flag.
            var call = new StringContent("{\"updateId\":\"" + update + "\"}", System.Text.Encoding.UTF8, "application/json");
            Assert.Contains("\"Passed\":true", client.PostAsync(new Uri(Browser.Site, "Pages/RiskUpdates.aspx/DeleteUpdate"), call).Result.Content.ReadAsStringAsync().Result);
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `RiskUpdate` WHERE `RiskId` = @p0", risk));
            // Both the note and its attachment row are gone.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `RiskDocumentNote` WHERE `RiskUpdateId` = @p0", update));
        }

        [Fact]
        public void IssueListShowsActiveIssuesOpensOneAndExports()
        {
            long project = NewProject("Listed issues");
            long leak = NewEntity("Problem", project, "Leaking roof");
            NewEntity("Problem", project, "Missing permit");
            Db.Exec("UPDATE `Problem` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", NewEntity("Problem", project, "Old dispute"));
            var browser = new Browser();
            browser.Get("Pages/ProjectDashboard.aspx?pid=" + project);

            // Like the risk list, this list is opened after the dashboard has opened the project.
            Page list = browser.Get("Pages/ProblemList.aspx");
            Assert.Contains("Leaking roof", list.Html);
            Assert.Contains("Missing permit", list.Html);
            Assert.DoesNotContain("Old dispute", list.Html);

            // btnWord returns the export with plain table cells and no Delete command.
            Page word = browser.Click(list, "btnWord");
            Assert.Contains("<td>Missing permit</td>", word.Html);
            Assert.DoesNotContain("Delete", word.Html);

            Page opened = browser.PostBack(list, RowCommand(list, "Leaking roof", "Open"), "");
            // Only the path is compared. The ids are checked through the activities link below,
            // where & is encoded as &amp;.
            Assert.Equal("/Pages/ProjectProblem.aspx", opened.Uri.AbsolutePath);
            Assert.Equal("Leaking roof", opened["txtName"]);
            Assert.Contains("ProblemActivities.aspx?pid=" + project + "&amp;problemId=" + leak, opened.Html);
        }

        [Fact]
        public void IssueIsCreatedWithADocumentEditedAndItsDocumentDeleted()
        {
            long member = Db.NewUser("issuewatcher", 4), project = NewProject("Troubled project", member);
            var client = AdminClient();
            Uri address = new Uri(Browser.Site, "Pages/ProjectProblem.aspx?pid=" + project);
            var form = new Page(address, client.GetStringAsync(address).Result);
            // Unlike the risk form, the issue form requires no influence. An influence of 2 is
            // still posted and stored.
            Assert.Equal(new[] { "ddlPriority", "dtpInformationDate", "dtpResolveUntil", "txtName" }, RequiredFields("Pages/ProjectProblem.aspx?pid=" + project));
            string today = DateTime.Today.ToString("yyyy-MM-dd"), later = DateTime.Today.AddDays(7).ToString("yyyy-MM-dd");
            string description = Regex.Match(form.Html, @"name=""([^""]*radAsyncUploadTextBox0)""").Groups[1].Value;
            PostWithFile(client, form, "btnSave", "photo.txt", "wet ceiling", "txtName", "Roof leaks", "dtpInformationDate", today, "dtpResolveUntil", later,
                "ddlInfluence", "2", "ddlPriority", "1", description, "Ceiling photo");

            long issue = Convert.ToInt64(Scalar("SELECT `Id` FROM `Problem` WHERE `ProjectId` = @p0 AND `Name` = 'Roof leaks'", project));
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT `Influence` FROM `Problem` WHERE `Id` = @p0", issue)));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT `Priority` FROM `Problem` WHERE `Id` = @p0", issue)));
            Assert.Equal("Ceiling photo", Scalar("SELECT `Description` FROM `ProblemDocument` WHERE `ProblemId` = @p0 AND `DocumentName` = 'photo.txt'", issue));
            string stored = (string)Scalar("SELECT `FileName` FROM `ProblemDocument` WHERE `ProblemId` = @p0", issue);
            Assert.Equal("wet ceiling", System.IO.File.ReadAllText(System.IO.Path.Combine(SiteFixture.Run, "site/Files/Documents/Problem", stored)));
            Assert.Equal(1L, Count(Notices, member, project));

            var browser = new Browser();
            Page edit = browser.Get("Pages/ProjectProblem.aspx?pid=" + project + "&problemId=" + issue);
            Assert.Contains("photo.txt", edit.Html);
            Assert.Equal("2", edit["ddlInfluence"]);
            // Posting a solve description and a solve date closes the issue without any closed
            // checkbox being posted, and the member gets a second notice.
            Page saved = browser.Click(edit, "btnSave", "txtName", "Roof leaks again", "txtSolveDescription", "New tiles", "dtpDateSolved", later);
            Assert.Equal("Roof leaks again", saved["txtName"]);
            Assert.True(Convert.ToBoolean(Scalar("SELECT `IsClosed` FROM `Problem` WHERE `Id` = @p0", issue)));
            Assert.Equal(2L, Count(Notices, member, project));

            Page asked = browser.PostBack(saved, RowCommand(saved, "photo.txt", "Delete"), "");
            Assert.Contains("window.confirm", asked.Html);
            // Deletion runs in the same two steps as on the risk form and sets the document's
            // DeactivationDate.
            Page deleted = browser.PostBack(asked, RowCommand(asked, "photo.txt", "Delete"), "", "hdnDeletePitanje", "Pitao");
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `ProblemDocument` WHERE `ProblemId` = @p0", issue) as DateTime?);
            Assert.DoesNotContain("photo.txt", deleted.Html);
        }

        [Fact]
        public void DeletedIssueIsDeactivatedWithItsNotesRemovedAndTheTeamTold()
        {
            long member = Db.NewUser("issuereader", 4), project = NewProject("Deleted issues", member);
            long issue = NewEntity("Problem", project, "Noisy pump");
            NewEntity("Problem", project, "Noisy fan");
            long note = Db.Exec("INSERT INTO `ProblemUpdate` (`ProblemId`, `ProblemUpdate`, `CreatedBy`, `DateCreated`) VALUES (@p0, 'heard it', 1, NOW())", issue);
            var browser = new Browser();
            browser.Get("Pages/ProjectDashboard.aspx?pid=" + project);
            Page list = browser.Get("Pages/ProblemList.aspx");

            Page asked = browser.PostBack(list, RowCommand(list, "Noisy pump", "Delete"), "");
            Assert.Contains("window.confirm", asked.Html);
            Page deleted = browser.PostBack(asked, RowCommand(asked, "Noisy pump", "Delete"), "", "hdnDeletePitanje", "Pitao");

            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `Problem` WHERE `Id` = @p0", issue) as DateTime?);
            // The note row is deleted, while the issue keeps its row with a DeactivationDate.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `ProblemUpdate` WHERE `Id` = @p0", note));
            Assert.DoesNotContain("Noisy pump", Grid(deleted));
            Assert.Contains("Noisy fan", Grid(deleted));
            Assert.Equal(1L, Count(Notices, member, project));
        }

        [Fact]
        public void IssueUsersAreLinkedAndUnlinkedWithNotice()
        {
            long worker = Db.NewUser("issueowner", 4), project = NewProject("Owned issue", worker);
            long issue = NewEntity("Problem", project, "Cracked wall");
            var browser = new Browser();
            Page users = browser.Get("Pages/ProblemUsers.aspx?pid=" + project + "&problemId=" + issue);

            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", worker + "\tissueowner");
            Assert.Contains("issueowner", Grid(users));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `ProblemUser` WHERE `ProblemId` = @p0 AND `UserId` = @p1", issue, worker));
            Assert.Equal(1L, Count(Notices, worker, project));
            // Adding the same user again leaves one link.
            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", worker + "\tissueowner");
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `ProblemUser` WHERE `ProblemId` = @p0", issue));

            Page asked = browser.PostBack(users, RowCommand(users, "issueowner", "Remove"), "");
            Page removed = browser.PostBack(asked, RowCommand(asked, "issueowner", "Remove"), "", "hdnDeletePitanje", "Pitao");
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `ProblemUser` WHERE `ProblemId` = @p0", issue));
            Assert.DoesNotContain("issueowner", Grid(removed));
            // The first notice came from linking the user, the second from unlinking.
            Assert.Equal(2L, Count(Notices, worker, project));
        }

        [Fact]
        public void IssueActivitiesAreLinkedOnceAndUnlinkedByDeactivation()
        {
            long project = NewProject("Issue of activities");
            long issue = NewEntity("Problem", project, "Wrong bricks");
            long activity = NewActivity(project, "Build the wall");
            var browser = new Browser();
            Page page = browser.Get("Pages/ProblemActivities.aspx?pid=" + project + "&problemId=" + issue);
            page = browser.PostBack(page, Target(page, "btnAddActivity"), "", "radAddActivityAutocomplete", activity + "\tBuild the wall");
            // The second identical add still leaves a single ProblemActivity row.
            page = browser.PostBack(page, Target(page, "btnAddActivity"), "", "radAddActivityAutocomplete", activity + "\tBuild the wall");
            Assert.Contains("Build the wall", Grid(page));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `ProblemActivity` WHERE `ProblemId` = @p0 AND `ActivityId` = @p1", issue, activity));

            // This Remove acts at once, with no confirm round. It sets DeactivationDate instead of
            // deleting the link row.
            Page removed = browser.PostBack(page, RowCommand(page, "Build the wall", "Remove"), "");
            Assert.DoesNotContain("Build the wall", Grid(removed));
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `ProblemActivity` WHERE `ProblemId` = @p0", issue) as DateTime?);
        }

        [Fact]
        public void IssueNoteWithAnAttachmentIsAddedAndOnlyThatNoteDeleted()
        {
            long member = Db.NewUser("issuenotereader", 4), project = NewProject("Noted issue", member);
            long issue = NewEntity("Problem", project, "Rust");
            var client = AdminClient();
            Uri address = new Uri(Browser.Site, "Pages/ProblemUpdates.aspx?pid=" + project + "&problemId=" + issue);
            var form = new Page(address, client.GetStringAsync(address).Result);
            string description = Regex.Match(form.Html, @"name=""([^""]*radAsyncUploadTextBox0)""").Groups[1].Value;
            // The note text is posted already HTML-encoded, and it must come back in the page with
            // the same encoding.
            string saved = PostWithFile(client, form, "btnSave", "rust.txt", "red spots", "txtUpdateRich", "Painted the beams &lt;B4&gt;.", description, "Spots");
            Assert.Contains("Painted the beams &lt;B4&gt;.", saved);
            Assert.Contains("rust.txt", saved);
            long update = Convert.ToInt64(Scalar("SELECT `Id` FROM `ProblemUpdate` WHERE `ProblemId` = @p0", issue));
            // The attachment row is looked up with ProblemId equal to the note's id.
            string stored = (string)Scalar("SELECT `FileName` FROM `ProblemDocumentNote` WHERE `ProblemId` = @p0", update);
            Assert.Equal("red spots", System.IO.File.ReadAllText(System.IO.Path.Combine(SiteFixture.Run, "site/Files/Documents/Problem", stored)));
            Assert.Equal(1L, Count(Notices, member, project));

            // the issue whose id equals the note's keeps its own notes
            if (Count("SELECT COUNT(*) FROM `Problem` WHERE `Id` = @p0", update) == 0)
                Db.Exec("INSERT INTO `Problem` (`Id`, `ProjectId`, `Name`, `CreatedBy`, `DateCreated`, `UpdatedBy`, `IsClosed`) VALUES (@p0, @p1, 'Namesake', 1, NOW(), 1, 0)", update, project);
            // This note belongs to the issue whose id equals the first note's id, and it must
            // survive the deletion.
            long other = Db.Exec("INSERT INTO `ProblemUpdate` (`ProblemId`, `ProblemUpdate`, `CreatedBy`, `DateCreated`) VALUES (@p0, 'keep me', 1, NOW())", update);

            // only the author deletes a note
            var reader = new Browser("issuenotereader");
            // The reader opens the notes page first, then calls the page method within the
            // reader's own session.
            reader.Get("Pages/ProblemUpdates.aspx?pid=" + project + "&problemId=" + issue);
            var call = new StringContent("{\"updateId\":\"" + update + "\"}", System.Text.Encoding.UTF8, "application/json");
            // The reader is not the note's author, so the call answers Passed false and the note
            // stays.
            Assert.Contains("\"Passed\":false", reader.Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Browser.Site, "Pages/ProblemUpdates.aspx/DeleteUpdate")) { Content = call }).Html);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `ProblemUpdate` WHERE `Id` = @p0", update));
            call = new StringContent("{\"updateId\":\"" + update + "\"}", System.Text.Encoding.UTF8, "application/json");
            // The administrator's client, which wrote the note, deletes it.
            Assert.Contains("\"Passed\":true", client.PostAsync(new Uri(Browser.Site, "Pages/ProblemUpdates.aspx/DeleteUpdate"), call).Result.Content.ReadAsStringAsync().Result);
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `ProblemUpdate` WHERE `Id` = @p0", update));
            // The attachment rows looked up by the note's id are gone, while the note of the issue
            // with the same id remains.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `ProblemDocumentNote` WHERE `ProblemId` = @p0", update));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `ProblemUpdate` WHERE `Id` = @p0", other));
        }
    }
}
