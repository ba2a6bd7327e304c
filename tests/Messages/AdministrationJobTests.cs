/*
 * Drives the administration pages of the running site through the Browser helper, and checks
 * through Db the rows that each post leaves behind. Grid rows are picked by index, worked out
 * either from a database count or from where a name appears in the page HTML. Deleting a grid row
 * takes two postbacks: a Delete row link that only asks, then a grid FireCommand postback with
 * hdnDeletePitanje set to Pitao. Each delete test checks that the row survives the first of these.
 * The licence upload goes through an HttpClient with multipart content, which Upload builds.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using Tests.Site;
using Xunit;

namespace Tests.Messages
{
    /// <summary>Administration rights, Active Directory domains, licence upload.</summary>
    [Collection("Site")]
    public class AdministrationJobTests
    {
        [Fact]
        public void AdministrationPagesSendUsersWithoutTheAdministrationRightToTheErrorPage()
        {
            // The user row is written straight into the table with role id 4, and the browser
            // below then acts under its user name.
            Db.Exec("INSERT INTO `User` (`Name`, `UserName`, `Email`, `Password`, `RoleId`, `CreatedBy`, `DateCreated`) VALUES ('Member', 'adm_member', 'adm_member@localhost', 'x', 4, 1, NOW())");

            Page page = new Browser("adm_member").Get("Pages/MailSettings.aspx");

            Assert.Equal("/ErrorPage.aspx", page.Uri.AbsolutePath);
        }

        [Fact]
        public void MailSettingsAreAddedEditedAndDeletedAfterConfirmation()
        {
            var browser = new Browser();
            // No chkActive field is posted, so the new setting is saved inactive, as the IsActive
            // check below expects.
            Page page = browser.Click(browser.Get("Pages/MailSettings.aspx"), "btnSave", "txtHost", "smtp.example", "txtMailUserName", "u",
                "txtPassword", "p", "txtPort", "587", "txtMailFrom", "spare@example", "txtDisplayName", "Spare", "useWebService", "button2");
            Assert.Contains("spare@example", page.Html);
            Assert.Equal(false, Db.Scalar("SELECT `IsActive` FROM `Mailsetting` WHERE `mailFrom` = 'spare@example'"));
            // The new row is taken to be the last one in the grid: with three settings not
            // deactivated, row is 2.
            int row = Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM `Mailsetting` WHERE `DeactivationDate` IS NULL")) - 1;

            Page selected = browser.PostBack(page, MessageJobTests.RowLink(page, "grdMail", row, "Select"), "");
            Assert.Equal("smtp.example", selected["txtHost"]);
            Page edited = browser.Click(selected, "btnSave", "txtPort", "2587");
            Assert.Equal(2587, Convert.ToInt32(Db.Scalar("SELECT `mailPort` FROM `Mailsetting` WHERE `mailFrom` = 'spare@example'")));
            // Once an edit has been saved, the same Save button adds a new row, and the query
            // after it checks that the edited setting was left as it was.
            Page added = browser.Click(edited, "btnSave", "txtHost", "backup.example", "txtMailUserName", "b", "txtPassword", "p", "txtPort", "25",
                "txtMailFrom", "backup@example", "txtDisplayName", "Backup", "useWebService", "button2");
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM `Mailsetting` WHERE `mailFrom` = 'backup@example'"));
            Assert.Equal(2587, Convert.ToInt32(Db.Scalar("SELECT `mailPort` FROM `Mailsetting` WHERE `mailFrom` = 'spare@example' AND `mailServer` = 'smtp.example'")));

            Page asked = browser.PostBack(added, MessageJobTests.RowLink(added, "grdMail", row, "Delete"), "");
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM `Mailsetting` WHERE `mailFrom` = 'spare@example'"));
            // row still points at spare here, because backup was added after it.
            browser.PostBack(asked, MessageJobTests.GridId(asked, "grdMail"), "FireCommand:Delete:" + row, "hdnDeletePitanje", "Pitao");

            // The count drops to zero, so the row is removed from the table rather than marked
            // with a DeactivationDate.
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM `Mailsetting` WHERE `mailFrom` = 'spare@example'"));
        }

        [Fact]
        public void DomainsAreAddedEditedAndDeletedAfterConfirmation()
        {
            var browser = new Browser();
            Page page = browser.Get("Pages/AddDomain.aspx");
            page = browser.Click(page, "btnSave", "txtName", "corp.example", "txtServerAdress", "127.0.0.1", "txtServerPort", "389", "isActive", "on");
            page = browser.Click(page, "btnSave", "txtName", "branch.example", "txtServerAdress", "127.0.0.1", "txtServerPort", "636");
            // branch.example is found by its place in the HTML: if it appears after corp.example,
            // row is 1, otherwise 0.
            int row = page.Html.IndexOf("branch.example") > page.Html.IndexOf("corp.example") ? 1 : 0;

            Page selected = browser.PostBack(page, MessageJobTests.RowLink(page, "grdDomain", row, "Select"), "");
            Assert.Equal("branch.example", selected["txtName"]);
            Page edited = browser.Click(selected, "btnSave", "txtServerPort", "3269");
            Assert.Equal(3269, Convert.ToInt32(Db.Scalar("SELECT `DPort` FROM `Addomain` WHERE `DName` = 'branch.example'")));
            // The test selects the row again and presses Cancel, then expects the next Save to add
            // third.example and leave branch.example on port 3269, as the checks after it show.
            Page cancelled = browser.Click(browser.PostBack(edited, MessageJobTests.RowLink(edited, "grdDomain", row, "Select"), ""), "btnCancel");
            Page added = browser.Click(cancelled, "btnSave", "txtName", "third.example", "txtServerAdress", "127.0.0.1", "txtServerPort", "389");
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM `Addomain` WHERE `DName` = 'third.example'"));
            Assert.Equal(3269, Convert.ToInt32(Db.Scalar("SELECT `DPort` FROM `Addomain` WHERE `DName` = 'branch.example'")));

            Page asked = browser.PostBack(added, MessageJobTests.RowLink(added, "grdDomain", row, "Delete"), "");
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM `Addomain` WHERE `DName` = 'branch.example'"));
            Page deleted = browser.PostBack(asked, MessageJobTests.GridId(asked, "grdDomain"), "FireCommand:Delete:" + row, "hdnDeletePitanje", "Pitao");

            Assert.DoesNotContain("<td>branch.example</td>", deleted.Html);
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM `Addomain` WHERE `DName` = 'branch.example'"));
        }

        [Fact]
        public void ADomainNameThatExistsIsNotAddedAgain()
        {
            var browser = new Browser();
            Page page = browser.Click(browser.Get("Pages/AddDomain.aspx"), "btnSave", "txtName", "twice.example", "txtServerPort", "389", "isActive", "on");

            Page refused = browser.Click(page, "btnSave", "txtName", "twice.example", "txtServerPort", "389", "isActive", "on");

            Assert.Contains("This domain already exists.", refused.Html);
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM `Addomain` WHERE `DName` = 'twice.example'"));
        }

        [Fact]
        public void OnlyAFileNamedLicenceLicIsUploadedIntoTheLicenceFolder()
        {
            string saved = Path.Combine(SiteFixture.Run, "site", "App_Data", "Licence", "licence.lic");
            var cookies = new CookieContainer();
            // The login is a TestUser cookie holding the seed user's name, set on the site address
            // so that HttpClient sends it with each request.
            cookies.Add(Browser.Site, new Cookie("TestUser", SiteFixture.SeedUser));
            var client = new HttpClient(new HttpClientHandler { CookieContainer = cookies });

            Upload(client, "other.lic", "WRONG");
            Assert.False(File.Exists(saved));
            Upload(client, "licence.lic", "LICENCE 15");

            Assert.Equal("LICENCE 15", File.ReadAllText(saved));
        }

        /// <summary>
        /// Posts one file through the licence page's upload control as a browser form would: the
        /// page is fetched first so that its own fields go back with the post.
        /// </summary>
        static void Upload(HttpClient client, string fileName, string text)
        {
            var uri = new Uri(Browser.Site, "Pages/Licence.aspx");
            var page = new Page(uri, client.GetStringAsync(uri).Result);
            var form = new MultipartFormDataContent();
            // Every field of the fetched form is sent back, so the page's hidden state fields are
            // part of the postback.
            foreach (var field in page.Form)
                form.Add(new StringContent(field.Value), field.Key);
            // page.Name turns a control id into the field name used by the rendered form; posting
            // the button's name with a value makes the page treat the post as a Save click.
            form.Add(new StringContent("Upload"), page.Name("btnSave"));
            form.Add(new ByteArrayContent(Encoding.ASCII.GetBytes(text)), page.Name("radAsyncUpload"), fileName);
            // Result blocks until the response arrives, and EnsureSuccessStatusCode throws on any
            // non-success status, which fails the test.
            client.PostAsync(uri, form).Result.EnsureSuccessStatusCode();
        }
    }
}
