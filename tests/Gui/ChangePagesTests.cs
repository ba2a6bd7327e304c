/*
 * Tests the change-request pages of the site end to end: list and export, the edit form, linked
 * users and activities, and notes with attachments. Each test seeds its own project and changes
 * straight into the database through Db, drives the pages with a Browser over HTTP, and then
 * checks both the returned HTML and the rows the pages wrote. Post-backs are aimed with regex
 * helpers that pull __doPostBack targets, grids and toastr messages out of the raw HTML. Projects
 * made by NewProject are collected per test instance, and Dispose deactivates them afterwards.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Tests.Site;
using Xunit;

namespace Tests.Gui
{
    /// <summary>Changes: list, change request, its users, activities and notes.</summary>
    [Collection("Site")]
    public class ChangePagesTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and calls Dispose after it, so this list holds
        /// only the projects of the running test.
        /// </summary>
        readonly System.Collections.Generic.List<long> projects = new System.Collections.Generic.List<long>();

        /// <summary>The test's projects are deactivated after it, so that they do not fill the project lists of other tests.</summary>
        public void Dispose()
        {
            // Projects are only stamped with a deactivation date, not deleted, so the changes,
            // users and messages that reference them stay in place.
            foreach (long project in projects)
                Db.Exec("UPDATE `Project` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", project);
        }


        /// <summary>A project that started 10 days ago, the administrator in its team as project manager and the member given as viewer.</summary>
        long NewProject(string name, long? member = null)
        {
            // Db.Exec returns the new row id here. The name fills both Name and ProjectNumber, and
            // the start date ten days back is what lets
            // ChangeReportedBeforeTheProjectStartIsRefused pick a date before it.
            long id = Db.Exec("INSERT INTO `Project` (`Name`, `ProjectNumber`, `CreatedBy`, `DateCreated`, `StartDate`, `EndDate`, `IsArchived`, `IsPrivate`, `ManagerId`, `CurrencyId`, `ProjectStatusId`, `ProjectPrice`) " +
                "VALUES (@p0, @p0, 1, NOW(), CURDATE() - INTERVAL 10 DAY, CURDATE() + INTERVAL 3 MONTH, 0, 0, 1, 1, 1, 1000)", name);
            // User 1 is the account a parameterless Browser works as, so it always sits in the
            // team of every test project.
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 2, 1)", id);
            if (member != null)
                Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 4, @p1)", id, member);
            // Registered before returning, so the project is cleaned up even if the test fails
            // later.
            projects.Add(id);
            return id;
        }

        static long NewChange(long project, string name)
        {
            // An open change created by user 1 that must be resolved within nine days; the project
            // id is @p0 and the name @p1.
            return Db.Exec("INSERT INTO `Alteration` (`ProjectId`, `Name`, `Description`, `CreatedBy`, `DateCreated`, `DateUpdated`, `UpdatedBy`, `Influence`, `Priority`, `InformationDate`, `ResolveUntil`, `IsClosed`) " +
                "VALUES (@p0, @p1, 'x', 1, NOW(), NOW(), 1, 1, 1, CURDATE(), CURDATE() + INTERVAL 9 DAY, 0)", project, name);
        }

        static long NewActivity(long project, string name)
        {
            // A five-day, open, non-milestone activity in the project, returned by id so tests can
            // compare it with AlterationActivity rows.
            return Db.Exec("INSERT INTO `Activity` (`Name`, `StartDate`, `EndDate`, `Progress`, `DateCreated`, `CreatedBy`, `ProjectId`, `IsClosed`, `IsMilestone`, `DateUpdated`, `UpdatedBy`, `OrdinalNumber`, `CurrencyId`) " +
                "VALUES (@p0, CURDATE(), CURDATE() + INTERVAL 5 DAY, 0, NOW(), 1, @p1, 0, 0, NOW(), 1, 1, 1)", name, project);
        }

        /// <summary>The post-back target of the row link with the text, in the table row that contains the row text.</summary>
        static string RowCommand(Page page, string rowText, string linkText)
        {
            // The tempered token (?:(?!</tr>).)* keeps the match from crossing a row end, so it
            // yields the row that holds rowText rather than a span from an earlier row. The assert
            // fails with rowText as its message when no row matches.
            Match row = Regex.Match(page.Html, @"<tr\b(?:(?!</tr>).)*" + Regex.Escape(rowText) + @"(?:(?!</tr>).)*</tr>", RegexOptions.Singleline);
            Assert.True(row.Success, rowText);
            // The quote around the target may be literal or encoded as &#39;, and the target stops
            // at the first quote or ampersand. If no link with that exact text ends the anchor,
            // Groups[1].Value is an empty string.
            return Regex.Match(row.Value, @"__doPostBack\((?:'|&#39;)([^'&]*)(?:'|&#39;)[^>]*>" + Regex.Escape(linkText) + "<").Groups[1].Value;
        }

        /// <summary>The post-back target of an HTML button.</summary>
        static string Target(Page page, string id)
        {
            // The id is put into the pattern unescaped and must follow a $ separator. For example,
            // a target ending in $btnAddUser is returned whole, prefix included.
            return Regex.Match(page.Html, @"__doPostBack\((?:'|&#39;)([^'&]*\$" + id + ")").Groups[1].Value;
        }

        /// <summary>
        /// Greedy from the first &lt;table to the last &lt;/table&gt;, so several tables come back
        /// as one string. Tests use it to check the grid without matching names found elsewhere on
        /// the page, such as in the autocomplete.
        /// </summary>
        static string Grid(Page page) => Regex.Match(page.Html, "<table.*</table>", RegexOptions.Singleline).Value;

        /// <summary>
        /// The text of the first toastr call on the page, up to its first quote, or an empty string
        /// when the page shows no message.
        /// </summary>
        static string Popup(Page page) => Regex.Match(page.Html, @"toastr\.\w+\('([^']*)'").Groups[1].Value;

        static object Scalar(string sql, params object[] args) => Db.Scalar(sql, args);

        /// <summary>
        /// COUNT(*) arrives as a boxed provider integer type, so it is converted to long to compare
        /// with the 0L and 1L literals.
        /// </summary>
        static long Count(string sql, params object[] args) => Convert.ToInt64(Db.Scalar(sql, args));

        const string Notices = "SELECT COUNT(*) FROM `MessageUser` mu JOIN `Message` m ON m.`Id` = mu.`MessageId` WHERE mu.`UserId` = @p0 AND m.`ProjectId` = @p1";

        /// <summary>
        /// ISO dates relative to today, the form the date pickers accept; Day(-1) is yesterday.
        /// </summary>
        static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

        [Fact]
        public void ListShowsTheActiveChangesAndExports()
        {
            long project = NewProject("Listed changes");
            NewChange(project, "Move the gate");
            long gone = NewChange(project, "Old request");
            // The second change is deactivated directly so the list has to filter it out.
            Db.Exec("UPDATE `Alteration` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", gone);
            var browser = new Browser();

            Page list = browser.Get("Pages/AlterationList.aspx?pid=" + project);
            Assert.Contains("<td>Move the gate</td>", list.Html);
            Assert.DoesNotContain("Old request", list.Html);

            // Button1 is the export, which renders a titled table of the same rows without the
            // Delete links.
            Page excel = browser.Click(list, "Button1");
            Assert.Contains("Changes of the project Listed changes", excel.Html);
            Assert.Contains("<td>Move the gate</td>", excel.Html);
            Assert.DoesNotContain("Delete", excel.Html);
        }

        [Fact]
        public void ChangeIsCreatedEditedAndReopenedWithNotices()
        {
            // Points the active mail setting at the fixture's SMTP port so SiteFixture.MailArrived
            // can see the mails the page sends.
            Db.Exec("UPDATE `Mailsetting` SET `mailPort` = @p0, `mailUsername` = 'pm' WHERE `IsActive` = 1", SiteFixture.SmtpPort);
            long member = Db.NewUser("changewatcher", 4), project = NewProject("Requested changes", member);
            var browser = new Browser();
            Page list = browser.Get("Pages/AlterationList.aspx?pid=" + project);
            Page form = browser.Click(list, "btnNew");
            Assert.Equal("/Pages/ProjectAlteration.aspx", form.Uri.AbsolutePath);

            // The information date of yesterday falls after the project start ten days back, so
            // the save is accepted.
            Page saved = browser.Click(form, "btnSave", "txtName", "Wider deck", "txtInformee", "Town council", "txtDescription", "Two more lanes",
                "dtpInformationDate", Day(-1), "dtpResolveUntil", Day(10), "ddlInfluence", "1", "ddlPriority", "3");
            long id = Convert.ToInt64(Scalar("SELECT `Id` FROM `Alteration` WHERE `Name` = 'Wider deck' AND `ProjectId` = @p0", project));
            // After a save the form redirects to itself with the new alterationId, whose value is
            // read back from the database first.
            Assert.Equal("/Pages/ProjectAlteration.aspx?pId=" + project + "&alterationId=" + id, saved.Uri.PathAndQuery);
            Assert.Equal("Saved successfully.", Popup(saved));
            Assert.Equal("Town council", saved["txtInformee"]);
            // The link to the users page carries both ids and appears once the change exists.
            Assert.Contains("AlterationUsers.aspx?pid=" + project + "&amp;alterationId=" + id, saved.Html);
            // The new change sends one notice to the team member.
            Assert.Equal(1L, Count(Notices, member, project));

            // closing stores the solve date; the ticked member gets a mail
            string tick = Regex.Match(saved.Html, @"name=""([^""]*checkBoxUser)"" />\s*changewatcher<").Groups[1].Value;
            // Ticking chkIsClosed sets the change closed, and the server fills in a SolveDate.
            Page closed = browser.Click(saved, "btnSave", "chkIsClosed", "on", tick, "on", "txtComment", "Agreed");
            Assert.True(SiteFixture.MailArrived("changewatcher@localhost"));
            Assert.True(Convert.ToBoolean(Scalar("SELECT `IsClosed` FROM `Alteration` WHERE `Id` = @p0", id)));
            Assert.NotNull(Scalar("SELECT `SolveDate` FROM `Alteration` WHERE `Id` = @p0", id) as DateTime?);

            // unticked and without a solve date, a change that was closed is reopened
            closed.Form.Remove(closed.Name("chkIsClosed"));
            // hdnFieldState is posted as true together with an empty solve date.
            browser.Click(closed, "btnSave", "hdnFieldState", "true", "dtpDateSolved", "");
            Assert.False(Convert.ToBoolean(Scalar("SELECT `IsClosed` FROM `Alteration` WHERE `Id` = @p0", id)));
            Assert.Contains("reopened the change", (string)Scalar("SELECT `Body` FROM `Message` WHERE `ProjectId` = @p0 ORDER BY `Id` DESC LIMIT 1", project));
            // One notice each for the creation, the closing and the reopening: three in all.
            Assert.Equal(3L, Count(Notices, member, project));
        }

        [Fact]
        public void ChangeReportedBeforeTheProjectStartIsRefused()
        {
            long project = NewProject("Early change");
            var browser = new Browser();
            Page form = browser.Get("Pages/ProjectAlteration.aspx?pid=" + project);
            // Twenty days back lies before the project start of ten days back, so the save must
            // fail and write no row.
            Page refused = browser.Click(form, "btnSave", "txtName", "Too early", "dtpInformationDate", Day(-20), "dtpResolveUntil", Day(1),
                "ddlInfluence", "1", "ddlPriority", "1");
            Assert.StartsWith("The date reported cannot be before the project start date", Popup(refused));
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `Alteration` WHERE `ProjectId` = @p0", project));
        }

        [Fact]
        public void ChangeOpensFromTheDashboardWithoutAProjectChosen()
        {
            long project = NewProject("Dashboard change"), id = NewChange(project, "Seen from home");
            var browser = new Browser();
            // The home page is opened first, as for a user arriving from the dashboard; the form
            // then loads the change from its alterationId alone, with no pid.
            browser.Get("Default.aspx");
            Page form = browser.Get("Pages/ProjectAlteration.aspx?fromDashboard=true&alterationId=" + id);
            Assert.Equal("Seen from home", form["txtName"]);
        }

        [Fact]
        public void DeleteDeactivatesTheChangeAfterTheQuestionAndNotifiesTheTeam()
        {
            long member = Db.NewUser("change deleted watcher", 4), project = NewProject("Deleted changes", member);
            long first = NewChange(project, "First change"), second = NewChange(project, "Second change");
            var browser = new Browser();
            Page list = browser.Get("Pages/AlterationList.aspx?pid=" + project);

            // The first Delete post-back only answers with a window.confirm question; the row
            // stays active.
            Page asked = browser.PostBack(list, RowCommand(list, "Second change", "Delete"), "");
            Assert.Contains("window.confirm", asked.Html);
            Assert.Null(Scalar("SELECT `DeactivationDate` FROM `Alteration` WHERE `Id` = @p0", second) as DateTime?);
            // Repeating the command with hdnDeletePitanje set to Pitao carries the answer, and
            // only then is DeactivationDate set.
            Page deleted = browser.PostBack(asked, RowCommand(asked, "Second change", "Delete"), "", "hdnDeletePitanje", "Pitao");
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `Alteration` WHERE `Id` = @p0", second) as DateTime?);
            Assert.DoesNotContain("Second change", deleted.Html);
            Assert.Contains("First change", deleted.Html);
            Assert.Null(Scalar("SELECT `DeactivationDate` FROM `Alteration` WHERE `Id` = @p0", first) as DateTime?);
            // Deleting sends one notice to the team member.
            Assert.Equal(1L, Count(Notices, member, project));
        }

        [Fact]
        public void UsersAreLinkedOnceAndUnlinkedAndALinkedViewerMayEdit()
        {
            Db.Exec("UPDATE `Mailsetting` SET `mailPort` = @p0, `mailUsername` = 'pm' WHERE `IsActive` = 1", SiteFixture.SmtpPort);
            long viewer = Db.NewUser("changeassignee", 4), project = NewProject("Assigned change", viewer), id = NewChange(project, "Paint it blue");
            var asViewer = new Browser("changeassignee");
            Page form = asViewer.Get("Pages/ProjectAlteration.aspx?pid=" + project + "&alterationId=" + id);
            // A viewer not yet linked to the change is refused on save.
            Assert.Equal("You are not authorized to make this change.", Popup(asViewer.Click(form, "btnSave", "txtName", "Paint it red")));

            var browser = new Browser();
            Page users = browser.Get("Pages/AlterationUsers.aspx?pid=" + project + "&alterationId=" + id);
            // An empty autocomplete shows the Required validator and links nobody.
            Page empty = browser.PostBack(users, Target(users, "btnAddUser"), "");
            Assert.Equal("Required", empty.Text("radAddUserAutocompleteRequired"));
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `AlterationUser` WHERE `AlterationId` = @p0", id));

            // The autocomplete value is the user id and the display name separated by a tab.
            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", viewer + "\tchangeassignee");
            Assert.Contains("changeassignee", Grid(users));
            Assert.Equal(1L, Count(Notices, viewer, project));
            Assert.True(SiteFixture.MailArrived("changeassignee@localhost"));
            // Adding the same user again leaves a single AlterationUser row.
            users = browser.PostBack(users, Target(users, "btnAddUser"), "", "radAddUserAutocomplete", viewer + "\tchangeassignee");
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `AlterationUser` WHERE `AlterationId` = @p0 AND `UserId` = @p1", id, viewer));

            // Once linked, the same viewer's save goes through and renames the change.
            form = asViewer.Get("Pages/ProjectAlteration.aspx?pid=" + project + "&alterationId=" + id);
            asViewer.Click(form, "btnSave", "txtName", "Paint it red");
            Assert.Equal("Paint it red", Scalar("SELECT `Name` FROM `Alteration` WHERE `Id` = @p0", id));

            // Removal goes through the same question-then-confirm round trip as Delete on the
            // list.
            Page asked = browser.PostBack(users, RowCommand(users, "changeassignee", "Remove"), "");
            Assert.Contains("window.confirm", asked.Html);
            Page removed = browser.PostBack(asked, RowCommand(asked, "changeassignee", "Remove"), "", "hdnDeletePitanje", "Pitao");
            Assert.DoesNotContain("changeassignee", Grid(removed));
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `AlterationUser` WHERE `AlterationId` = @p0", id));
            // The newest message addressed to the viewer must tell them they were removed.
            Assert.Contains("removed you from the change", (string)Scalar("SELECT m.`Body` FROM `Message` m JOIN `MessageUser` mu ON mu.`MessageId` = m.`Id` WHERE mu.`UserId` = @p0 ORDER BY m.`Id` DESC LIMIT 1", viewer));
        }

        [Fact]
        public void ActivitiesAreLinkedAndUnlinked()
        {
            long project = NewProject("Change with activities"), id = NewChange(project, "Reroute the cables");
            long dig = NewActivity(project, "Dig the trench"), lay = NewActivity(project, "Lay the cables");
            var browser = new Browser();
            Page page = browser.Get("Pages/AlterationActivities.aspx?pid=" + project + "&alterationId=" + id);
            Assert.Equal("Required", browser.PostBack(page, Target(page, "btnAddActivity"), "").Text("radAddActivityAutocompleteRequired"));

            // Several entries are separated by a newline, each again id tab name, so both
            // activities are linked in one post-back.
            page = browser.PostBack(page, Target(page, "btnAddActivity"), "", "radAddActivityAutocomplete", dig + "\tDig the trench\n" + lay + "\tLay the cables");
            Assert.Contains("Dig the trench", Grid(page));
            Assert.Contains("Lay the cables", Grid(page));

            Page asked = browser.PostBack(page, RowCommand(page, "Dig the trench", "Remove"), "");
            Page removed = browser.PostBack(asked, RowCommand(asked, "Dig the trench", "Remove"), "", "hdnDeletePitanje", "Pitao");
            Assert.DoesNotContain("Dig the trench", Grid(removed));
            Assert.Contains("Lay the cables", Grid(removed));
            // Only the Lay the cables link remains, so the single scalar is its id.
            Assert.Equal(lay, Convert.ToInt64(Scalar("SELECT `ActivityId` FROM `AlterationActivity` WHERE `AlterationId` = @p0", id)));
        }

        [Fact]
        public void NoteWithAnAttachmentIsAddedAndDeleted()
        {
            long member = Db.NewUser("changenotereader", 4), project = NewProject("Noted change", member), id = NewChange(project, "New lamp posts");
            var browser = new Browser();
            // Opens the notes page with pId, Notified=true and the change id.
            Page form = browser.Get("Pages/AlterationUpdates.aspx?alterationId=" + id + "&pId=" + project + "&Notified=true");
            Assert.Contains("AlterationUsers.aspx?pid=" + project + "&amp;alterationId=" + id, form.Html);

            // Sets the description of the first upload slot, which is later stored as the
            // attachment's Description.
            form.Form[Regex.Match(form.Html, @"name=""([^""]*radAsyncUploadTextBox0)""").Groups[1].Value] = "Supplier offer";
            // The upload needs multipart form data, so the request is built by hand: every current
            // form field, then the note text, the btnSave submit name and the file part named
            // offer.txt.
            var content = new MultipartFormDataContent();
            foreach (var field in form.Form)
                content.Add(new StringContent(field.Value), field.Key);
            // The text is already entity-encoded and the saved page must show it unchanged.
            content.Add(new StringContent("Offer received &lt;signed&gt;."), form.Name("txtUpdateRich"));
            content.Add(new StringContent(""), form.Name("btnSave"));
            content.Add(new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes("lamp offer")), form.Name("radAsyncUpload"), "offer.txt");
            Page saved = browser.Send(new HttpRequestMessage(HttpMethod.Post, form.Uri) { Content = content });

            long update = Convert.ToInt64(Scalar("SELECT `Id` FROM `AlternationUpdate` WHERE `AlternationId` = @p0", id));
            // The file is stored under its own FileName, looked up by the note id and the
            // description.
            string stored = (string)Scalar("SELECT `FileName` FROM `AlternationDocumentNote` WHERE `AlternationUpdateId` = @p0 AND `Description` = 'Supplier offer'", update);
            Assert.Contains("Offer received &lt;signed&gt;.", saved.Html);
            // The link points to the stored name but shows the uploaded file name.
            Assert.Contains("/Files/Documents/Alteration/" + stored + "' target=_blank>offer.txt</a>", saved.Html);
            // A fresh HttpClient with no login reads the stored file back byte for byte.
            Assert.Equal("lamp offer", new HttpClient().GetStringAsync(new Uri(Browser.Site, "Files/Documents/Alteration/" + stored)).Result);
            Assert.Equal(1L, Count(Notices, member, project));

            // only the author deletes a note
            Func<Browser, string, string> delete = (user, note) => user.Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Browser.Site, "Pages/AlterationUpdates.aspx/DeleteUpdate")) {
                Content = new StringContent("{\"updateId\":\"" + note + "\"}", System.Text.Encoding.UTF8, "application/json") }).Html;
            var reader = new Browser("changenotereader");
            // The reader opens the notes page before calling the page method.
            reader.Get("Pages/AlterationUpdates.aspx?pid=" + project + "&alterationId=" + id);
            // A user who did not write the note is refused and the note remains.
            Assert.Contains("\"Passed\":false", delete(reader, update.ToString()));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `AlternationUpdate` WHERE `AlternationId` = @p0", id));
            Assert.Contains("\"Passed\":true", delete(browser, update.ToString()));
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `AlternationUpdate` WHERE `AlternationId` = @p0", id));
            // Deleting the note also deletes its attachment rows.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `AlternationDocumentNote` WHERE `AlternationUpdateId` = @p0", update));
            Assert.DoesNotContain("Offer received", browser.Get("Pages/AlterationUpdates.aspx?pid=" + project + "&alterationId=" + id).Html);

            // An id that is not a number is answered with Passed false.
            Assert.Contains("\"Passed\":false", delete(browser, "none"));
        }
    }
}
