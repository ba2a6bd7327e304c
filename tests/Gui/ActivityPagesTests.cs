/*
 * Tests the activity pages end to end by driving the running site through Browser and Page, then
 * checking the database through Db and mail through SiteFixture. Every test seeds its own project
 * and activities with direct SQL through NewProject and NewActivity, so the tests sharing the Site
 * collection stay apart by project. Post-backs use targets read from the last returned page's HTML
 * by RowCommand and Target, so each step acts on the page the previous step gave back. Some tests
 * call page methods and a web service directly with JSON, and one posts a multipart form through
 * an HttpClient to upload a file.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Tests.Site;
using Xunit;

namespace Tests.Gui
{
    /// <summary>Activity list, activity, users, notes, predecessors, sub-activity and first-level order.</summary>
    [Collection("Site")]
    public class ActivityPagesTests
    {

        /// <summary>A project that starts 10 days ago, with its creator in the team as project manager.</summary>
        static long NewProject(string name, long user)
        {
            // The Exec result is used as the new row's id. The project started ten days ago, so
            // activities starting today fall inside it and a start twenty days back falls before
            // it. The name also serves as the project number.
            long id = Db.Exec("INSERT INTO `Project` (`Name`, `ProjectNumber`, `CreatedBy`, `DateCreated`, `StartDate`, `EndDate`, `IsArchived`, `IsPrivate`, `ManagerId`, `CurrencyId`, `ProjectStatusId`, `ProjectPrice`) " +
                "VALUES (@p0, @p0, @p1, NOW(), CURDATE() - INTERVAL 10 DAY, CURDATE() + INTERVAL 3 MONTH, 0, 0, @p1, 1, 1, 1000)", name, user);
            // The team row makes the creator a member of the project.
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 2, @p1)", id, user);
            return id;
        }


        static long NewActivity(long project, string name, int ordinal, long? parent = null, bool milestone = false)
        {
            // The activity runs from today to five days from now with progress 0, and user 1 is
            // recorded as creator and updater. The ordinal counts within the level chosen by
            // parent, which is null for the first level.
            return Db.Exec("INSERT INTO `Activity` (`Name`, `StartDate`, `EndDate`, `Progress`, `DateCreated`, `CreatedBy`, `ProjectId`, `IsClosed`, `IsMilestone`, `DateUpdated`, `UpdatedBy`, `OrdinalNumber`, `ParentId`, `CurrencyId`) " +
                "VALUES (@p0, CURDATE(), CURDATE() + INTERVAL 5 DAY, 0, NOW(), 1, @p1, 0, @p2, NOW(), 1, @p3, @p4, 1)", name, project, milestone, ordinal, parent);
        }

        /// <summary>The post-back target of the row link with the text, in the table row that contains the row text.</summary>
        static string RowCommand(Page page, string rowText, string linkText)
        {
            // The tempered pattern (?:(?!</tr>).)* cannot cross a row end, so the match is the
            // single row holding rowText. Singleline lets the match span the newlines inside that
            // row.
            Match row = Regex.Match(page.Html, @"<tr\b(?:(?!</tr>).)*" + Regex.Escape(rowText) + @"(?:(?!</tr>).)*</tr>", RegexOptions.Singleline);
            Assert.True(row.Success, rowText);
            // The pattern accepts the quote either plain or encoded as &#39;. For example,
            // __doPostBack(&#39;ctl00$grd$ctl02$lnk&#39;,&#39;&#39;)">Delete< yields
            // ctl00$grd$ctl02$lnk. When no link matches, the result is an empty string.
            return Regex.Match(row.Value, @"__doPostBack\((?:'|&#39;)([^'&]*)(?:'|&#39;)[^>]*>" + Regex.Escape(linkText) + "<").Groups[1].Value;
        }

        /// <summary>The post-back target of a control that posts back through __doPostBack (an HTML button, a grid).</summary>
        static string Target(Page page, string id)
        {
            // The id is not escaped or anchored, and the first match wins. For example,
            // ...__doPostBack('ctl00$Main$grdList' captures "ctl00$Main$grdList" for id "grdList".
            return Regex.Match(page.Html, @"__doPostBack\((?:'|&#39;)([^'&]*\$" + id + ")").Groups[1].Value;
        }

        static object Scalar(string sql, params object[] args) => Db.Scalar(sql, args);

        /// <summary>
        /// Convert.ToInt64 accepts whatever numeric type COUNT(*) comes back as, so callers can
        /// compare with long literals.
        /// </summary>
        static long Count(string sql, params object[] args) => Convert.ToInt64(Db.Scalar(sql, args));

        [Fact]
        public void ListShowsTheActivitiesOrTheMilestonesAndExports()
        {
            long project = NewProject("Listed activities", 1);
            long first = NewActivity(project, "Dig the ground", 1);
            // This child has ordinal 1 under the first activity, so the list numbers it 1.1.
            NewActivity(project, "Lay the pipes", 1, first);
            NewActivity(project, "Opening day", 2, null, true);
            var browser = new Browser();

            Page list = browser.Get("Pages/ActivityList.aspx?pid=" + project);
            Assert.Contains("Dig the ground", list.Html);
            Assert.Contains("Lay the pipes", list.Html);
            Assert.Contains("Opening day", list.Html);
            Assert.Matches(@"<td>1\.1</td>\s*<td>Lay the pipes</td>", list.Html);

            // The milestones link carries no pid, yet the next request still shows this project's
            // milestone and leaves out its plain activities.
            Assert.Contains("href=\"ActivityList.aspx?milestones=true\"", list.Html);
            Page milestones = browser.Get("Pages/ActivityList.aspx?milestones=true");
            Assert.Contains("Opening day", milestones.Html);
            Assert.DoesNotContain("Dig the ground", milestones.Html);

            Page excel = browser.Click(list, "btnExcel");
            Assert.Contains("<th>Name</th>", excel.Html);
            Assert.Contains("<td>Lay the pipes</td>", excel.Html);
            // In the export the number is written with a leading apostrophe, and no Delete links
            // appear.
            Assert.Contains("<td>'1.1</td>", excel.Html);
            Assert.DoesNotContain("Delete", excel.Html);
        }

        [Fact]
        public void ActivityIsCreatedEditedAndGetsASubActivity()
        {
            // Points the active mail settings at the fixture's SMTP port so that MailArrived can
            // see the mail sent on edit.
            Db.Exec("UPDATE `Mailsetting` SET `mailPort` = @p0, `mailUsername` = 'pm' WHERE `IsActive` = 1", SiteFixture.SmtpPort);
            long project = NewProject("Built activities", 1), member = Db.NewUser("activitymember", 4);
            Db.Member(project, member, 4);
            var browser = new Browser();
            Page list = browser.Get("Pages/ActivityList.aspx?pid=" + project);
            Page form = browser.Click(list, "btnNew");
            Assert.Equal("/Pages/Activity.aspx", form.Uri.AbsolutePath);

            // Tomorrow and nine days from now, in the yyyy-MM-dd form the date boxes take, both
            // inside the project's dates.
            string start = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), end = DateTime.Today.AddDays(9).ToString("yyyy-MM-dd");
            Page saved = browser.Click(form, "btnSave", "txtName", "Survey", "txtDescription", "Measure the site", "txtStartDate", start, "txtEndDate", end,
                "ddlPriority", "1", "txtProgres", "20");
            long id = Convert.ToInt64(Scalar("SELECT `Id` FROM `Activity` WHERE `Name` = 'Survey' AND `ProjectId` = @p0", project));
            // After saving, the form redirects to itself with the new aid and saved=true, and it
            // shows the stored name.
            Assert.Equal("/Pages/Activity.aspx?aid=" + id + "&saved=true", saved.Uri.PathAndQuery);
            Assert.Equal("Survey", saved["txtName"]);
            // The new activity is the first in the project, so it gets ordinal 1.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT `OrdinalNumber` FROM `Activity` WHERE `Id` = @p0", id)));
            Assert.Equal(20, Convert.ToInt32(Scalar("SELECT `Progress` FROM `Activity` WHERE `Id` = @p0", id)));
            string notices = "SELECT COUNT(*) FROM `MessageUser` mu JOIN `Message` m ON m.`Id` = mu.`MessageId` WHERE mu.`UserId` = @p0 AND m.`ProjectId` = @p1";
            // Creating the activity leaves exactly one message for the other team member.
            Assert.Equal(1L, Count(notices, member, project));

            // an edit notifies the other team members again, not the one who saved, and mails the ticked ones
            string tick = Regex.Match(saved.Html, @"name=""([^""]*checkBoxUser)"" />\s*activitymember<").Groups[1].Value;
            browser.Click(saved, "btnSave", "txtName", "Site survey", tick, "on", "txtComment", "Renamed");
            Assert.True(SiteFixture.MailArrived("activitymember@localhost"));
            Assert.Equal("Site survey", Scalar("SELECT `Name` FROM `Activity` WHERE `Id` = @p0", id));
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM `MessageUser` mu JOIN `Message` m ON m.`Id` = mu.`MessageId` WHERE mu.`UserId` = @p0 AND m.`ProjectId` = @p1", member, project));
            // User 1, who created the project, gets no message from either save.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `MessageUser` mu JOIN `Message` m ON m.`Id` = mu.`MessageId` WHERE mu.`UserId` = 1 AND m.`ProjectId` = @p0", project));

            // a sub-activity through the list's row link, with the parent chosen for it
            list = browser.Get("Pages/ActivityList.aspx?pid=" + project);
            // An empty event argument is posted, as the row link itself does.
            Page sub = browser.PostBack(list, RowCommand(list, "Site survey", "+ Sub-activity"), "");
            Assert.Equal("/Pages/Activity.aspx?parentTaskId=" + id, sub.Uri.PathAndQuery);
            // The parent is preselected in rcbTasks from the parentTaskId query value.
            Assert.Equal(id.ToString(), sub["rcbTasks"]);
            browser.Click(sub, "btnSave", "txtName", "Soil samples", "txtDescription", "Three holes", "txtStartDate", start, "txtEndDate", end, "ddlPriority", "3");
            Assert.Equal(id, Convert.ToInt64(Scalar("SELECT `ParentId` FROM `Activity` WHERE `Name` = 'Soil samples'")));
            // The sub-activity is the first child of ordinal 1, so it shows as 1.1.
            Assert.Contains("1.1", browser.Get("Pages/ActivityList.aspx?pid=" + project).Html);
        }

        [Fact]
        public void MilestoneStartsOnItsEndAndClosingFinishesTheActivity()
        {
            long project = NewProject("Milestones and closing", 1);
            var browser = new Browser();
            Page form = browser.Get("Pages/Activity.aspx?pid=" + project);
            string start = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), end = DateTime.Today.AddDays(9).ToString("yyyy-MM-dd");
            Page saved = browser.Click(form, "btnSave", "txtName", "Handover", "txtDescription", "Keys", "txtStartDate", start, "txtEndDate", end,
                "ddlPriority", "1", "chkMilestone", "on");
            long id = Convert.ToInt64(Scalar("SELECT `Id` FROM `Activity` WHERE `Name` = 'Handover' AND `ProjectId` = @p0", project));
            Assert.True(Convert.ToBoolean(Scalar("SELECT `IsMilestone` FROM `Activity` WHERE `Id` = @p0", id)));
            // A milestone's stored start is its end date, nine days from now, not the start typed
            // in.
            Assert.Equal(DateTime.Today.AddDays(9), Convert.ToDateTime(Scalar("SELECT `StartDate` FROM `Activity` WHERE `Id` = @p0", id)));

            // closing stores progress 100 and the solve date, whatever progress was typed
            browser.Click(saved, "btnSave", "txtProgres", "40", "chkIsClosed", "on");
            Assert.Equal(100, Convert.ToInt32(Scalar("SELECT `Progress` FROM `Activity` WHERE `Id` = @p0", id)));
            Assert.True(Convert.ToBoolean(Scalar("SELECT `IsClosed` FROM `Activity` WHERE `Id` = @p0", id)));
            // A null column arrives as DBNull, and `as DateTime?` turns it into null, so NotNull
            // means the date was stored.
            Assert.NotNull(Scalar("SELECT `SolveDate` FROM `Activity` WHERE `Id` = @p0", id) as DateTime?);
        }

        [Fact]
        public void ActivityStartingBeforeItsProjectIsRefused()
        {
            long project = NewProject("Early start", 1);
            var browser = new Browser();
            Page form = browser.Get("Pages/Activity.aspx?pid=" + project);
            // The start is twenty days back, ten days before the project's start.
            Page refused = browser.Click(form, "btnSave", "txtName", "Too early", "txtDescription", "x", "ddlPriority", "1",
                "txtStartDate", DateTime.Today.AddDays(-20).ToString("yyyy-MM-dd"), "txtEndDate", DateTime.Today.ToString("yyyy-MM-dd"));
            Assert.Contains("The activity cannot start before the project start date", refused.Html);
            // The refused save stores no row.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `Activity` WHERE `Name` = 'Too early'"));
        }

        [Fact]
        public void MemberOffTheActivityWithoutTheEditPermissionCannotEditIt()
        {
            long project = NewProject("Guarded activity", 1), viewer = Db.NewUser("activity viewer", 4);
            Db.Member(project, viewer, 4);
            long id = NewActivity(project, "Not yours", 1);
            var browser = new Browser("activity viewer");

            Page form = browser.Get("Pages/Activity.aspx?pid=" + project + "&aid=" + id);
            // The viewer is a project member but not on the activity, so the save is refused and
            // the name stays unchanged.
            Page refused = browser.Click(form, "btnSave", "txtName", "Taken over", "txtDescription", "x", "ddlPriority", "1");
            Assert.Contains("You do not have permission to edit this activity.", refused.Html);
            Assert.Equal("Not yours", Scalar("SELECT `Name` FROM `Activity` WHERE `Id` = @p0", id));

            // on the activity, the same member may edit it
            Db.Exec("INSERT INTO `ActivityUser` (`ActivityId`, `UserId`) VALUES (@p0, @p1)", id, viewer);
            // A fresh form is fetched after the ActivityUser row is added, and the save then goes
            // through.
            form = browser.Get("Pages/Activity.aspx?pid=" + project + "&aid=" + id);
            browser.Click(form, "btnSave", "txtName", "Now mine", "txtDescription", "x", "ddlPriority", "1");
            Assert.Equal("Now mine", Scalar("SELECT `Name` FROM `Activity` WHERE `Id` = @p0", id));
        }

        [Fact]
        public void ActivityPagesRefuseAMissingProjectAndAPrivateProjectsOutsider()
        {
            long project = NewProject("Private works", 1), id = NewActivity(project, "Secret job", 1);
            Db.Exec("UPDATE `Project` SET `IsPrivate` = 1 WHERE `Id` = @p0", project);
            Db.NewUser("activity outsider", 4);

            // Without a pid the list goes to the error page.
            Assert.StartsWith("/ErrorPage.aspx", new Browser().Get("Pages/ActivityList.aspx").Uri.PathAndQuery);
            var outsider = new Browser("activity outsider");
            // The outsider is not in the private project's team, so all four pages send them to
            // the error page.
            foreach (string page in new[] { "ActivityList.aspx?pid=" + project, "Activity.aspx?pid=" + project + "&aid=" + id,
                "ActivityUsers.aspx?pid=" + project + "&aid=" + id, "ActivityUpdates.aspx?pid=" + project + "&aid=" + id })
                Assert.StartsWith("/ErrorPage.aspx", outsider.Get("Pages/" + page).Uri.PathAndQuery);
            // The project's creator still sees the activity, so only the outsider is kept out.
            Assert.Contains("Secret job", new Browser().Get("Pages/ActivityList.aspx?pid=" + project).Html);
        }

        [Fact]
        public void DeleteIsRefusedForAParentAndNotifiesTheTeam()
        {
            long project = NewProject("Deleted activities", 1), member = Db.NewUser("delete watcher", 4);
            Db.Member(project, member, 4);
            long parent = NewActivity(project, "Parent work", 1), child = NewActivity(project, "Child work", 1, parent);
            var browser = new Browser();
            Page list = browser.Get("Pages/ActivityList.aspx?pid=" + project);

            // The first Delete post-back only asks for confirmation.
            Page asked = browser.PostBack(list, RowCommand(list, "Parent work", "Delete"), "");
            Assert.Contains("window.confirm", asked.Html);
            // The confirmed delete posts hdnDeletePitanje with the value "Pitao", using the target
            // read again from the newest page. The parent still has an active child, so the delete
            // is refused and DeactivationDate stays null.
            Page refused = browser.PostBack(asked, RowCommand(asked, "Parent work", "Delete"), "", "hdnDeletePitanje", "Pitao");
            Assert.Contains("An error occurred while saving.", refused.Html);
            Assert.Null(Scalar("SELECT `DeactivationDate` FROM `Activity` WHERE `Id` = @p0", parent) as DateTime?);

            // Deleting the child sets its DeactivationDate; the row leaves the list while the
            // parent stays.
            Page deleted = browser.PostBack(refused, RowCommand(refused, "Child work", "Delete"), "", "hdnDeletePitanje", "Pitao");
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `Activity` WHERE `Id` = @p0", child) as DateTime?);
            Assert.DoesNotContain("Child work", deleted.Html);
            Assert.Contains("Parent work", deleted.Html);
            // Only the successful delete leaves a message for the member; the refused one leaves
            // none.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `MessageUser` mu JOIN `Message` m ON m.`Id` = mu.`MessageId` WHERE mu.`UserId` = @p0 AND m.`ProjectId` = @p1", member, project));
        }

        [Fact]
        public void ActivitiesAreReorderedInTheListTheSubActivitiesAndTheFirstLevel()
        {
            long project = NewProject("Reordered activities", 1);
            // Top-level ordinals are Alpha 1, Beta 2 and Gamma 3; Alpha's children are x 1 and y
            // 2.
            long a = NewActivity(project, "Alpha step", 1), b = NewActivity(project, "Beta step", 2), c = NewActivity(project, "Gamma step", 3);
            long x = NewActivity(project, "Child x", 1, a), y = NewActivity(project, "Child y", 2, a);
            var browser = new Browser();
            Func<long, int> order = id => Convert.ToInt32(Scalar("SELECT `OrdinalNumber` FROM `Activity` WHERE `Id` = @p0", id));

            // list: Gamma (row 4) dropped above Alpha (row 0)
            Page list = browser.Get("Pages/ActivityList.aspx?pid=" + project);
            // Newlines are replaced because the pattern runs without Singleline. The order shows
            // children listed right after their parent, so the rows are Alpha 0, x 1, y 2, Beta 3,
            // Gamma 4.
            Assert.Matches("Alpha step.*Child x.*Child y.*Beta step.*Gamma step", list.Html.Replace("\n", " "));
            // The drop field holds source row, target row and position. Moving Gamma first
            // renumbers the top level to Gamma 1, Alpha 2, Beta 3, while the children keep their
            // numbers.
            browser.PostBack(list, Target(list, "grdList"), "RowDrop", list.Name("grdList") + "$drop", "4,0,Above");
            Assert.Equal(new[] { 2, 3, 1 }, new[] { order(a), order(b), order(c) });

            // sub-activities of Alpha: y before x
            Page subs = browser.Get("Pages/SubActivities.aspx?aid=" + a);
            // "1,0" lists current positions in the new order, so y (position 1) comes first: y
            // becomes 1 and x becomes 2.
            browser.Click(subs, "btnSave", "treeView", "1,0");
            Assert.Equal(new[] { 2, 1 }, new[] { order(x), order(y) });

            // first level: Alpha, Beta, Gamma again
            Page first = browser.Get("Pages/ProjectActivitiesFirstLevel.aspx?pid=" + project);
            // The first level shows the order left by the drop: Gamma, Alpha, Beta.
            Assert.Matches("Gamma step.*Alpha step.*Beta step", first.Html.Replace("\n", " "));
            // "1,2,0" takes Alpha (1), Beta (2), then Gamma (0), restoring 1, 2 and 3.
            browser.Click(first, "btnSave", "treeView", "1,2,0");
            Assert.Equal(new[] { 1, 2, 3 }, new[] { order(a), order(b), order(c) });
        }

        [Fact]
        public void ReorderWebMethodMovesAnActivityWithinItsLevelOnly()
        {
            long project = NewProject("Reordered by number", 1);
            long a = NewActivity(project, "First job", 1), b = NewActivity(project, "Second job", 2), c = NewActivity(project, "Third job", 3);
            var client = new Browser();
            client.Get("Pages/ActivityList.aspx?pid=" + project);
            // Both values are sent as JSON strings; Send returns the response, whose Html holds
            // the method's JSON answer.
            Func<long, int, string> reorder = (id, number) => client.Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Browser.Site, "Pages/ActivityList.aspx/ReorderActivities")) {
                Content = new StringContent("{\"activityId\":\"" + id + "\",\"orderNumber\":\"" + number + "\"}", System.Text.Encoding.UTF8, "application/json") }).Html;
            Func<long, int> order = id => Convert.ToInt32(Scalar("SELECT `OrdinalNumber` FROM `Activity` WHERE `Id` = @p0", id));

            // Three activities sit on this level, so 4 is out of range.
            Assert.Contains("The ordinal number cannot be bigger than 3", reorder(c, 4));
            // Third job already holds 3, so asking for its own number is refused and nothing
            // changes.
            Assert.Contains("An activity with this ordinal number already exists.", reorder(c, 3));
            Assert.Equal(new[] { 1, 2, 3 }, new[] { order(a), order(b), order(c) });

            // Moving Third job to 1 shifts First job and Second job down to 2 and 3.
            Assert.Contains("\"Passed\":true", reorder(c, 1));
            Assert.Equal(1, order(c));
            Assert.Equal(new[] { 2, 3 }, new[] { order(a), order(b) });

            // a viewer of the project may not reorder it
            Db.Member(project, Db.NewUser("orderviewer", 4), 4);
            client = new Browser("orderviewer");
            client.Get("Pages/ActivityList.aspx?pid=" + project);
            // The viewer's call fails, and First job keeps ordinal 2 from the previous move.
            Assert.Contains("\"Passed\":false", reorder(a, 1));
            Assert.Equal(2, order(a));
        }

        [Fact]
        public void UsersAreAssignedToAnActivityAndRemoved()
        {
            Db.Exec("UPDATE `Mailsetting` SET `mailPort` = @p0, `mailUsername` = 'pm' WHERE `IsActive` = 1", SiteFixture.SmtpPort);
            long project = NewProject("Assigned activity", 1), worker = Db.NewUser("assignedworker", 4);
            Db.Member(project, worker, 4);
            long id = NewActivity(project, "Paint the walls", 1);
            var browser = new Browser();
            Page users = browser.Get("Pages/ActivityUsers.aspx?pid=" + project + "&aid=" + id);

            // The autocomplete value is the user id and the display text separated by a tab.
            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", worker + "\tassignedworker");
            Assert.Contains("assignedworker", users.Html);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `ActivityUser` WHERE `ActivityId` = @p0 AND `UserId` = @p1", id, worker));
            // Being added leaves one message for the worker, along with the mail.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `MessageUser` WHERE `UserId` = @p0", worker));
            Assert.True(SiteFixture.MailArrived("assignedworker@localhost"));

            Page asked = browser.PostBack(users, RowCommand(users, "assignedworker", "Remove"), "");
            Assert.Contains("window.confirm", asked.Html);
            // As with deleting an activity, the confirmed post carries hdnDeletePitanje; the
            // ActivityUser row is removed outright rather than dated.
            Page removed = browser.PostBack(asked, RowCommand(asked, "assignedworker", "Remove"), "", "hdnDeletePitanje", "Pitao");
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `ActivityUser` WHERE `ActivityId` = @p0 AND `UserId` = @p1", id, worker));
            // The greedy pattern spans from the first <table to the last </table>, so only the
            // tables on the page are checked for the name.
            Assert.DoesNotContain("assignedworker", Regex.Match(removed.Html, "<table.*</table>", RegexOptions.Singleline).Value);
            // Removal adds a second message for the worker.
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM `MessageUser` WHERE `UserId` = @p0", worker));
        }

        [Fact]
        public void NoteWithAnAttachmentIsAddedAndDeleted()
        {
            long project = NewProject("Noted activity", 1), member = Db.NewUser("notereader", 4);
            Db.Member(project, member, 4);
            long id = NewActivity(project, "Pour concrete", 1);
            var cookies = new CookieContainer();
            // The cookie names the admin user, so this raw client acts as the note's author later
            // on.
            cookies.Add(Browser.Site, new Cookie("TestUser", "admin"));
            var client = new HttpClient(new HttpClientHandler { CookieContainer = cookies });
            Uri address = new Uri(Browser.Site, "Pages/ActivityUpdates.aspx?pid=" + project + "&aid=" + id);
            // Page parses the fetched HTML so its form fields can be posted back unchanged in the
            // multipart body.
            var form = new Page(address, client.GetStringAsync(address).Result);

            // The text box of the first upload slot gives the file's description, which is checked
            // in ActivityDocumentNote below.
            form.Form[Regex.Match(form.Html, @"name=""([^""]*radAsyncUploadTextBox0)""").Groups[1].Value] = "Levels at noon";
            var content = new MultipartFormDataContent();
            foreach (var field in form.Form)
                content.Add(new StringContent(field.Value), field.Key);
            // The note text is posted already encoded and is expected back in the page in the same
            // encoded form.
            content.Add(new StringContent("The first layer is in &lt;B2&gt;."), form.Name("txtUpdateRich"));
            // The empty btnSave part marks the save button as the one that submitted the form.
            content.Add(new StringContent(""), form.Name("btnSave"));
            // The file part uses the upload control's field name and the file name readings.txt.
            content.Add(new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes("level readings")), form.Name("radAsyncUpload"), "readings.txt");
            string saved = client.PostAsync(address, content).Result.Content.ReadAsStringAsync().Result;

            long update = Convert.ToInt64(Scalar("SELECT `Id` FROM `ActivityUpdate` WHERE `ActivityId` = @p0", id));
            Assert.Contains("The first layer is in &lt;B2&gt;.", saved);
            Assert.Contains("readings.txt", saved);
            Assert.Equal("Levels at noon", Scalar("SELECT `Description` FROM `ActivityDocumentNote` WHERE `ActivityId` = @p0 AND `DocumentName` = 'readings.txt'", update));
            // The file is served through FileDownloader.ashx, and downloading it returns the
            // uploaded bytes.
            string link = Regex.Match(saved, @"href='/(WebService/FileDownloader\.ashx\?file=[^']*)'").Groups[1].Value;
            Assert.Equal("level readings", client.GetStringAsync(new Uri(Browser.Site, link)).Result);
            // Saving a note leaves one message for the other team member.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `MessageUser` mu JOIN `Message` m ON m.`Id` = mu.`MessageId` WHERE mu.`UserId` = @p0 AND m.`ProjectId` = @p1", member, project));

            // only the author deletes a note
            var reader = new Browser("notereader");
            reader.Get("Pages/ActivityUpdates.aspx?pid=" + project + "&aid=" + id);
            var call = new StringContent("{\"updateId\":\"" + update + "\"}", System.Text.Encoding.UTF8, "application/json");
            // The reader is not the author, so Passed is false and the note keeps a null
            // DeactivationDate.
            Assert.Contains("\"Passed\":false", reader.Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Browser.Site, "Pages/ActivityUpdates.aspx/DeleteUpdate")) { Content = call }).Html);
            Assert.Null(Scalar("SELECT `DeactivationDate` FROM `ActivityUpdate` WHERE `Id` = @p0", update) as DateTime?);
            // A new body is built for the second call rather than reusing the first.
            call = new StringContent("{\"updateId\":\"" + update + "\"}", System.Text.Encoding.UTF8, "application/json");
            string answer = client.PostAsync(new Uri(Browser.Site, "Pages/ActivityUpdates.aspx/DeleteUpdate"), call).Result.Content.ReadAsStringAsync().Result;
            // The admin client that saved the note passes, and the note gets a DeactivationDate
            // rather than losing its row.
            Assert.Contains("\"Passed\":true", answer);
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `ActivityUpdate` WHERE `Id` = @p0", update) as DateTime?);
        }

        [Fact]
        public void PredecessorsAreAddedEditedAndDeleted()
        {
            long project = NewProject("Linked activities", 1);
            long first = NewActivity(project, "Foundation", 1), second = NewActivity(project, "Walls", 2);
            var browser = new Browser();
            Page page = browser.Get("Pages/ActivityPreprocesses.aspx?pid=" + project + "&aid=" + second);

            // the suggestions leave out the activity itself
            var ask = new StringContent("{\"context\":{\"Text\":\"\",\"ProjectId\":\"" + project + "\",\"AvoidActivityId\":\"" + second + "\"}}", System.Text.Encoding.UTF8, "application/json");
            string json = new HttpClient().PostAsync(new Uri(Browser.Site, "WebService/LoadEntities.asmx/GetActivitiesAsReferingForPreprocess"), ask).Result.Content.ReadAsStringAsync().Result;
            Assert.Contains("Foundation", json);
            Assert.DoesNotContain("Walls", json);

            // Type 0 is shown as "Finish to start".
            page = browser.Click(page, "btnSave", "radActivityAutocomplete", first + "\tFoundation", "ddlPreprocess", "0", "txtNumberOfDays", "2");
            Assert.Contains("Finish to start", page.Html);
            long link = Convert.ToInt64(Scalar("SELECT `Id` FROM `ActivityPreprocess` WHERE `ActivityId` = @p0 AND `ReferingActivityId` = @p1", second, first));

            page = browser.PostBack(page, RowCommand(page, "Foundation", "Edit"), "");
            // Edit loads the row's predecessor back into the autocomplete as id, tab and name.
            Assert.Equal(first + "\tFoundation", page["radActivityAutocomplete"]);
            page = browser.Click(page, "btnSave", "ddlPreprocess", "1", "txtNumberOfDays", "5");
            Assert.Equal(5, Convert.ToInt32(Scalar("SELECT `NumberOfDays` FROM `ActivityPreprocess` WHERE `Id` = @p0", link)));
            // Editing changes the existing row, so Walls still has one predecessor.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `ActivityPreprocess` WHERE `ActivityId` = @p0", second));

            // the same predecessor is not added twice
            page = browser.Click(page, "btnSave", "radActivityAutocomplete", first + "\tFoundation", "ddlPreprocess", "2", "txtNumberOfDays", "1");
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `ActivityPreprocess` WHERE `ActivityId` = @p0", second));

            // a second row chosen after the first, without New, is the one saved
            long third = NewActivity(project, "Survey", 3);
            // due after the dashboard's lists, which this test leaves alone
            Db.Exec("UPDATE `Activity` SET `EndDate` = CURDATE() + INTERVAL 2 MONTH WHERE `Id` = @p0", third);
            // Adds a second predecessor row directly, so the list shows both Foundation and
            // Survey.
            long survey = Db.Exec("INSERT INTO `ActivityPreprocess` (`ActivityId`, `CreatedBy`, `DateCreated`, `PreprocessType`, `ReferingActivityId`) VALUES (@p0, 1, NOW(), 1, @p1)", second, third);
            page = browser.Get("Pages/ActivityPreprocesses.aspx?pid=" + project + "&aid=" + second);
            page = browser.PostBack(page, RowCommand(page, "Foundation", "Edit"), "");
            page = browser.PostBack(page, RowCommand(page, "Survey", "Edit"), "");
            // The last row chosen before Save, Survey, is the one updated, even though Foundation
            // was chosen first.
            page = browser.Click(page, "btnSave", "txtNumberOfDays", "7");
            Assert.Equal(7, Convert.ToInt32(Scalar("SELECT `NumberOfDays` FROM `ActivityPreprocess` WHERE `Id` = @p0", survey)));

            // Here Delete acts on one post-back, with no confirmation step, and marks the row with
            // a DeactivationDate.
            page = browser.PostBack(page, RowCommand(page, "Foundation", "Delete"), "");
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `ActivityPreprocess` WHERE `Id` = @p0", link) as DateTime?);
            Assert.DoesNotContain("Foundation", Regex.Match(page.Html, "<table.*</table>", RegexOptions.Singleline).Value);
        }
    
        [Fact]
        public void ResourcesAndDocumentsTabsListTheActivitysRowsAndRemoveOne()
        {
            long project = NewProject("Equipped activity", 1), id = NewActivity(project, "Fence the site", 1);
            long resource = Db.Exec("INSERT INTO `Resource` (`ResourceName`, `CreatedBy`, `DateCreated`, `ResourceTypeId`) VALUES ('Excavator', 1, NOW(), 1)");
            // The project plans 10 units of the resource at a cost of 50.
            long planned = Db.Exec("INSERT INTO `projectresource` (`ProjectId`, `ResourceId`, `ResourceTypeId`, `ValueProjectResource`, `Cost`, `PlanedAmount`, `CreatedBy`, `DateCreated`) VALUES (@p0, @p1, 1, 1, 50, 10, 1, NOW())", project, resource);
            // The activity uses 4 units at 50 each, for a cost of 200.
            long used = Db.Exec("INSERT INTO `ActivityResource` (`ActivityId`, `Amount`, `UnitPrice`, `Cost`, `CreatedBy`, `DateCreated`, `ProjectResourceId`) VALUES (@p0, 4, 50, 200, 1, NOW(), @p1)", id, planned);
            // DocumentName is the name shown, while FileName is the stored name.
            Db.Exec("INSERT INTO `ActivityDocument` (`ActivityId`, `CreatedBy`, `DateCreated`, `DocumentName`, `FileName`) VALUES (@p0, 1, NOW(), 'fence-plan.pdf', 'x1fence-plan.pdf')", id);
            var browser = new Browser();

            Page resources = browser.Get("Pages/ActivityResources.aspx?pid=" + project + "&aid=" + id);
            Assert.Contains("<td>Excavator</td>", resources.Html);
            // The resources tab links to the activity's documents tab.
            Assert.Contains("ActivityDocuments.aspx?aid=" + id, resources.Html);
            // Remove acts on one post-back and marks the ActivityResource row with a
            // DeactivationDate.
            Page removed = browser.PostBack(resources, RowCommand(resources, "Excavator", "Remove"), "");
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `ActivityResource` WHERE `Id` = @p0", used) as DateTime?);
            Assert.DoesNotContain("Excavator", removed.Html);

            Assert.Contains("<td>fence-plan.pdf</td>", browser.Get("Pages/ActivityDocuments.aspx?pid=" + project + "&aid=" + id).Html);
        }
    }
}
