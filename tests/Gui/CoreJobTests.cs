/*
 * Exercises sign-in and the everyday pages through Browser sessions, with users, projects and
 * dated items inserted directly through Db. Passwords are stored encrypted with AesCrypt under
 * Secret. NewUser writes them that way, and StoredPassword decrypts them to check what the page
 * saved. The dashboard test builds tasks, milestones, risks, issues and changes around today's
 * date. Counts then reads the four counters of each dashboard row back from the HTML.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Tests.Site;
using Utilities.Text;
using Xunit;

namespace Tests.Gui
{
    /// <summary>Login, log out, personal dashboard, password, forgotten password, language, error page.</summary>
    [Collection("Site")]
    public class CoreJobTests
    {
        /// <summary>
        /// NewUser encrypts with this passphrase and StoredPassword decrypts with it, so both must
        /// use the same value.
        /// </summary>
        const string Secret = "<AES_PASSPHRASE>";

        static long NewUser(string userName, string password)
        {
            // The user name is used as both Name and UserName (@p0 twice). The e-mail is the name
            // plus "@localhost", and the role is 2.
            return Db.Exec("INSERT INTO `User` (`Name`, `UserName`, `Email`, `Password`, `RoleId`, `CreatedBy`, `DateCreated`) VALUES (@p0, @p0, @p1, @p2, 2, 1, NOW())",
                userName, userName + "@localhost", AesCrypt.EncryptStringAES(password, Secret));
        }

        static string Path(Page page) => page.Uri.AbsolutePath;

        [Fact]
        public void LoginShowsTheLicenceRefusalAndLetsNobodyIn()
        {
            // An empty user gives a session that is not signed in.
            var browser = new Browser("");
            Page login = browser.Get("Login.aspx");
            Assert.Contains("No licence has been installed for this application.", login.Html);

            // Even valid-looking credentials end on the licence error page, and the session stays
            // signed out.
            Page refused = browser.Click(login, "LoginButton", "UserName", "admin", "Password", "admin");

            Assert.Equal("/LicenceError.aspx", Path(refused));
            Assert.Contains("There is no valid licence. Nobody can log in.", refused.Html);
            Assert.Equal("/Login.aspx", Path(browser.Get("Default.aspx")));
        }

        [Fact]
        public void LogOutClearsTheSession()
        {
            var browser = new Browser();
            Assert.Equal("/Default.aspx", Path(browser.Get("Default.aspx")));
            // Clearing the user alone does not sign out; the session keeps the login until the
            // logout URL is called.
            browser.User = "";
            Assert.Equal("/Default.aspx", Path(browser.Get("Default.aspx")));

            browser.Get("Login.aspx?logout=1&clear=1");

            Assert.Equal("/Login.aspx", Path(browser.Get("Default.aspx")));
        }

        [Fact]
        public void DashboardListsTheUsersProjectsAndCountsItsItemsByDueDate()
        {
            long user = NewUser("dashboard", "x");
            // The other project belongs to user 1. The archived project is created active and
            // archived only after creation.
            long mine = Project("Dashboard mine", user), other = Project("Dashboard other", 1), archived = Project("Dashboard archived", user);
            // The name contains markup, to check that the dashboard HTML-encodes project names.
            Project("Tunnel <north>", user);
            Db.Exec("UPDATE `Project` SET `IsArchived` = 1 WHERE `Id` = @p0", archived);
            // tasks: today, soon (tomorrow and the 7th day), overdue, closed (overdue), too far ahead; none of another
            // user's or of an archived project
            foreach (int days in new[] { 0, 1, 7, -3, 8 })
                Activity(mine, user, days, false, false);
            Activity(mine, user, -5, true, false);
            Activity(other, 1, 0, false, false);
            Activity(archived, user, 0, false, false);
            // milestones: soon, overdue twice, closed
            foreach (int days in new[] { 2, -1, -9 })
                Activity(mine, user, days, false, true);
            Activity(mine, user, 0, true, true);
            // risks: today, overdue, closed without date, open without date; issues: today twice, closed; changes: soon, overdue
            Item("Risk", mine, user, 0, false);
            Item("Risk", mine, user, -2, false);
            Item("Risk", mine, user, null, true);
            Item("Risk", mine, user, null, false);
            Item("Problem", mine, user, 0, false);
            Item("Problem", mine, user, 0, false);
            Item("Problem", mine, user, 3, true);
            Item("Alteration", mine, user, 4, false);
            Item("Alteration", mine, user, -4, false);

            Page dashboard = new Browser("dashboard").Get("Default.aspx");

            Assert.Contains("Dashboard mine", dashboard.Html);
            Assert.DoesNotContain("Dashboard other", dashboard.Html);
            Assert.Contains("Tunnel &lt;north&gt;", dashboard.Html);
            Assert.DoesNotContain("<north>", dashboard.Html);
            // Milestones give 0, 1, 2, 1. Risks give 1, 0, 1, 1, with the closed undated risk
            // counted and the open undated one not counted. Issues give 2, 0, 0, 1, and changes
            // give 0, 1, 1, 0.
            Assert.Equal(new[] { 1, 2, 1, 1 }, Counts(dashboard, "Activities"));
            Assert.Equal(new[] { 0, 1, 2, 1 }, Counts(dashboard, "Milestones"));
            Assert.Equal(new[] { 1, 0, 1, 1 }, Counts(dashboard, "AllRisks"));
            // "Problemss" is matched as the list page's name as it stands.
            Assert.Equal(new[] { 2, 0, 0, 1 }, Counts(dashboard, "Problemss"));
            Assert.Equal(new[] { 0, 1, 1, 0 }, Counts(dashboard, "Alterations"));
        }

        static long Project(string name, long user)
        {
            // Each project is linked to the given user with role 2.
            long id = Db.Exec("INSERT INTO `Project` (`Name`, `CreatedBy`, `DateCreated`, `IsArchived`, `IsPrivate`, `StartDate`, `EndDate`) VALUES (@p0, 1, NOW(), 0, 0, NOW(), NOW())", name);
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `UserId`, `RoleId`) VALUES (@p0, @p1, 2)", id, user);
            return id;
        }

        static void Activity(long project, long user, int days, bool closed, bool milestone)
        {
            // Start and end are both set to noon on the day that lies the given number of days
            // from today. The user is linked through ActivityUser.
            long id = Db.Exec("INSERT INTO `Activity` (`Name`, `StartDate`, `EndDate`, `DateCreated`, `CreatedBy`, `ProjectId`, `IsClosed`, `IsMilestone`, `DateUpdated`, `UpdatedBy`) " +
                "VALUES ('Task', @p0, @p0, NOW(), 1, @p1, @p2, @p3, NOW(), 1)", DateTime.Today.AddDays(days).AddHours(12), project, closed, milestone);
            Db.Exec("INSERT INTO `ActivityUser` (`ActivityId`, `UserId`) VALUES (@p0, @p1)", id, user);
        }

        static void Item(string table, long project, long user, int? days, bool closed)
        {
            // A null day count stores a null ResolveUntil. The table name also names the link
            // table and its key, so "Risk" writes RiskUser.RiskId.
            long id = Db.Exec($"INSERT INTO `{table}` (`Name`, `ProjectId`, `CreatedBy`, `DateCreated`, `UpdatedBy`, `IsClosed`, `ResolveUntil`) VALUES ('Item', @p0, 1, NOW(), 1, @p1, @p2)",
                project, closed, days == null ? (object)null : DateTime.Today.AddDays(days.Value).AddHours(12));
            Db.Exec($"INSERT INTO `{table}User` (`{table}Id`, `UserId`) VALUES (@p0, @p1)", id, user);
        }

        /// <summary>The today, soon, overdue and closed counters of the dashboard row that links to the list page.</summary>
        static int[] Counts(Page page, string list)
        {
            // Each pattern finds the link to the list page with that type, then takes the digits
            // after the colon in its text. For example, Activities.aspx?type=soon" …>Soon: 2 gives
            // 2. A missing link leaves an empty group, and int.Parse then throws.
            return new[] { "today", "soon", "critical", "finished" }.Select(type =>
                int.Parse(Regex.Match(page.Html, list + @"\.aspx\?type=" + type + @"""[^>]*>[^<]*:\s*(\d+)").Groups[1].Value)).ToArray();
        }

        [Fact]
        public void ChangePasswordNeedsTheOldPassword()
        {
            long user = NewUser("password", "old secret");
            var browser = new Browser("password");
            Page page = browser.Get("Pages/Password.aspx");

            // A wrong old password and mismatched new passwords are each refused, and the stored
            // password stays unchanged.
            Page wrong = browser.Click(page, "btnSave", "txtOldPassword", "not it", "txtNewPassword", "new secret", "txtNewPasswordRepeated", "new secret");
            Assert.Contains("The old password is not correct.", wrong.Html);
            Assert.Equal("old secret", StoredPassword(user));
            Page mismatch = browser.Click(wrong, "btnSave", "txtOldPassword", "old secret", "txtNewPassword", "new secret", "txtNewPasswordRepeated", "other");
            Assert.Contains("The new password and its repetition do not match.", mismatch.Html);
            Assert.Equal("old secret", StoredPassword(user));

            Page saved = browser.Click(mismatch, "btnSave", "txtOldPassword", "old secret", "txtNewPassword", "new secret", "txtNewPasswordRepeated", "new secret");
            // Only the save that has the right old password and two matching new passwords changes
            // the stored value.
            Assert.Equal("new secret", StoredPassword(user));
            Assert.Contains("toastr.success('Saved successfully.'", saved.Html);
        }

        static string StoredPassword(long user)
        {
            return AesCrypt.DecryptStringAES((string)Db.Scalar("SELECT `Password` FROM `User` WHERE `Id` = @p0", user), Secret);
        }

        [Fact]
        public void ForgottenPasswordMailsThePasswordToTheUser()
        {
            NewUser("forgetful", "lost secret");
            // Points the active mail setting at the fixture's SMTP port, so the site's mail can be
            // checked through SiteFixture.MailArrived.
            Db.Exec("UPDATE `Mailsetting` SET `mailPort` = @p0, `mailUsername` = 'pm' WHERE `IsActive` = 1", SiteFixture.SmtpPort);
            var browser = new Browser("");
            Page page = browser.Get("ForgottenPassword.aspx");
            // An unknown address gets the message instead of a mail.
            Assert.Contains("There is no user with this e-mail address.", browser.Click(page, "btnSendEmail", "txtEmail", "nobody@localhost").Html);

            Page sent = browser.Click(page, "btnSendEmail", "txtEmail", "forgetful@localhost");

            Assert.Contains("An e-mail with your password has been sent.", sent.Html);
            // The mail carries the decrypted password in plain text.
            Assert.True(SiteFixture.MailArrived("lost secret"));
        }

        [Fact]
        public void LanguageSwitchRemembersTheChosenCulture()
        {
            var browser = new Browser();
            // The ln query value is expanded to a full culture in the language cookie: de becomes
            // de-DE.
            browser.Get("Default.aspx?ln=de");
            Assert.Equal("lang=de-DE", browser.Cookie("PMSLanguagePM"));

            // An unrecognised code does not keep de-DE; the cookie is set to sr-Latn-RS.
            browser.Get("Pages/Password.aspx?ln=xx");
            Assert.Equal("lang=sr-Latn-RS", browser.Cookie("PMSLanguagePM"));
        }

        [Fact]
        public void AnUnknownLanguageInTheCookieStillGetsPages()
        {
            // A bare HttpClient is used so the cookie header can be written by hand. It holds the
            // test user and a culture the site does not know.
            var request = new HttpRequestMessage(HttpMethod.Get, new Uri(Browser.Site, "Default.aspx"));
            request.Headers.Add("Cookie", "TestUser=admin; PMSLanguagePM=lang=xx-YY");
            HttpResponseMessage response = new HttpClient().SendAsync(request).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // HttpClient follows redirects, so the final request URI shows the page was served
            // without being sent elsewhere.
            Assert.Equal("/Default.aspx", response.RequestMessage.RequestUri.AbsolutePath);
        }

        [Fact]
        public void ErrorPageShowsTheMessageAndLeadsHome()
        {
            var browser = new Browser();
            // The message is passed escaped and must come back HTML-encoded.
            Page error = browser.Get("ErrorPage.aspx?err=" + Uri.EscapeDataString("Tom & \"Jerry\""));
            Assert.Contains("Tom &amp; &quot;Jerry&quot;", error.Html);
            Assert.Matches("name=\"[^\"]*btnBack\"", error.Html);
            // With deac=1, the page has no back button.
            Assert.DoesNotMatch("name=\"[^\"]*btnBack\"", browser.Get("ErrorPage.aspx?err=x&deac=1").Html);

            Assert.Equal("/Default.aspx", Path(browser.Click(error, "btnHome")));

            // the chart's error page goes back in the history, as this one does
            Page back = browser.Click(browser.Get("GanttErrorPage.aspx"), "btnBack");
            Assert.Equal("/GanttErrorPage.aspx", Path(back));
            Assert.Contains("history.go(-2)", back.Html);
        }
    }
}
