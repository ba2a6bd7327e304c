/*
 * Drives the notification inbox, single-message pages and the compose, reply, forward, draft and
 * delete flows end to end. Each test makes its users with Db.NewUser, acts through a Browser
 * created for a user name, and checks both the returned page HTML and the database rows.
 * Notifications are seeded directly into the database with Notify. Messages between users go
 * through the compose form with Send. RowLink and GridId pull postback targets out of the rendered
 * grid markup so that tests can fire row commands. PageMethod calls the inbox's JSON web methods
 * outside any Browser.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Tests.Site;
using Xunit;

namespace Tests.Messages
{
    /// <summary>Notification inbox, reading one message, writing / replying / forwarding messages.</summary>
    [Collection("Site")]
    public class MessageJobTests
    {

        /// <summary>A notification (Type 1) for the user; returns its MessageUser id.</summary>
        static long Notify(long userId, string title, string body)
        {
            // The id that Db.Exec returns for this insert is used as the Message id in the second
            // insert. That insert links the message to the user as an unread MessageUser row.
            long message = Db.Exec("INSERT INTO `Message` (`Title`, `Body`, `Url`, `Type`, `Folder`, `IsRead`, `MessagePriority`, `CreatedBy`, `DateCreated`) VALUES (@p0, @p1, '/Default.aspx', 1, 1, 0, 2, 1, NOW())",
                title, body);
            // Tests pass the returned MessageUser id to the single-message pages as their
            // MessageUserId query parameter.
            return Db.Exec("INSERT INTO `MessageUser` (`MessageId`, `UserId`, `IsRead`) VALUES (@p0, @p1, 0)", message, userId);
        }

        /// <summary>The __doPostBack target of the link with that text in a grid's row.</summary>
        internal static string RowLink(Page page, string grid, int row, string text)
        {
            // Looks for an anchor whose href calls __doPostBack with HTML-encoded quotes and whose
            // text equals text exactly. It captures the first argument, which must contain
            // $grid$ctl00$i{row}$. For example, with grid grdList, row 0 and text "+", a target
            // such as A$grdList$ctl00$i0$B is captured. Only text is regex-escaped, so grid must
            // be a plain id with no pattern characters.
            Match m = Regex.Match(page.Html, @"__doPostBack\(&#39;([^&]*\$" + grid + @"\$ctl00\$i" + row + @"\$[^&]*)&#39;,&#39;&#39;\)"">" + Regex.Escape(text) + "</a>");
            Assert.True(m.Success, "no " + text + " link in row " + row);
            return m.Groups[1].Value;
        }

        /// <summary>
        /// Returns the UniqueID prefix of the grid up to and including its name, taken from the
        /// first place it is followed by $ctl00$. The lookahead keeps $ctl00$ out of the value. If
        /// nothing matches, the result is an empty string, because no assertion guards it.
        /// </summary>
        internal static string GridId(Page page, string grid)
        {
            return Regex.Match(page.Html, @"[\w$]*\$" + grid + @"(?=\$ctl00\$)").Value;
        }

        /// <summary>Calls a web method of the notification inbox for the user; returns the answer's Message.</summary>
        static string PageMethod(string name, long userId)
        {
            // The user id is sent as a JSON string, not as a number.
            var content = new StringContent("{\"userId\":\"" + userId + "\"}", Encoding.UTF8, "application/json");
            // A new HttpClient carries no cookies from any Browser, so the call is made without a
            // logged-in session. Blocking on Result keeps the test synchronous.
            string json = new HttpClient().PostAsync(new Uri(Browser.Site, "Pages/Notifications.aspx/" + name), content).Result.Content.ReadAsStringAsync().Result;
            // The Message value is read from the raw text rather than by parsing the JSON. If the
            // field is absent, the result is an empty string.
            return Regex.Match(json, "\"Message\":\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>
        /// to holds one recipient per line as id, tab, user name. The body is URL-escaped before it
        /// is posted with the subject, and then btnSend is clicked.
        /// </summary>
        static Page Send(Browser browser, Page compose, string to, string subject, string body)
        {
            return browser.Click(compose, "btnSend", "radAddUserAutocomplete", to, "txtSubject", subject, "Body", Uri.EscapeDataString(body));
        }

        [Fact]
        public void NotificationInboxListsTheUsersNotificationsAndOpeningOneMarksItRead()
        {
            long user = Db.NewUser("ntf_inbox");
            long opened = Notify(user, "Added to project Alpha", "You were added to project Alpha");
            // A notification for a second user checks that the inbox shows only the viewer's own
            // rows.
            Notify(Db.NewUser("ntf_other"), "Not for you", "x");
            var browser = new Browser("ntf_inbox");

            Page inbox = browser.Get("Pages/Notifications.aspx");
            Assert.Contains("Added to project Alpha", inbox.Html);
            Assert.DoesNotContain("Not for you", inbox.Html);
            // Before expansion the list shows titles only, not bodies.
            Assert.DoesNotContain("You were added to project Alpha", inbox.Html);

            // The only row in the grid is row 0. Its "+" link expands the row to show the body.
            Page expanded = browser.PostBack(inbox, RowLink(inbox, "grdList", 0, "+"), "");

            Assert.Contains("You were added to project Alpha", expanded.Html);
            Page collapsed = browser.Click(expanded, "collapse");
            Assert.DoesNotContain("You were added to project Alpha", collapsed.Html);
            // The read flag is kept on the MessageUser row and is expected to stay set after the
            // row is collapsed.
            Assert.Equal(true, Db.Scalar("SELECT `IsRead` FROM `MessageUser` WHERE `Id` = @p0", opened));
        }

        [Fact]
        public void UnreadCountFallsAsNotificationsAreReadAndMarkAllAsReadClearsIt()
        {
            long user = Db.NewUser("ntf_count");
            long first = Notify(user, "First", "one");
            Notify(user, "Second", "two");
            Notify(user, "Third", "three");
            Assert.Equal("3", PageMethod("GetNumberOfNotifications", user));

            // A plain GET of the message page is enough to mark that copy read, so the count drops
            // from 3 to 2.
            new Browser("ntf_count").Get("Pages/NotificationMessage.aspx?MessageUserId=" + first);
            Assert.Equal("2", PageMethod("GetNumberOfNotifications", user));

            // MarkAllAsRead answers "OK" and takes the count to 0.
            Assert.Equal("OK", PageMethod("MarkAllAsRead", user));
            Assert.Equal("0", PageMethod("GetNumberOfNotifications", user));
        }

        [Fact]
        public void DeletingANotificationAsksFirstThenDeletesOnlyThatOne()
        {
            long user = Db.NewUser("ntf_delete");
            Notify(user, "Keep me", "k");
            Notify(user, "Remove me", "r");
            var browser = new Browser("ntf_delete");
            Page inbox = browser.Get("Pages/Notifications.aspx");
            // The rows are not assumed to be in insertion order. If "Remove me" appears after
            // "Keep me" in the HTML it is row 1, otherwise row 0.
            int row = inbox.Html.IndexOf("Remove me") > inbox.Html.IndexOf("Keep me") ? 1 : 0;

            Page asked = browser.PostBack(inbox, RowLink(inbox, "grdList", row, "Delete"), "");
            // The first Delete only renders a confirmation script naming the row. The count check
            // shows both rows still exist.
            Assert.Contains("updateRowId('" + row + "')", asked.Html);
            Assert.Equal(2L, Db.Scalar("SELECT COUNT(*) FROM `MessageUser` WHERE `UserId` = @p0", user));

            // The confirmed delete posts back to the grid itself with the argument
            // FireCommand:Delete:{row}, so row 1 gives FireCommand:Delete:1. The form also carries
            // hdnDeletePitanje set to Pitao.
            Page deleted = browser.PostBack(asked, GridId(asked, "grdList"), "FireCommand:Delete:" + row, "hdnDeletePitanje", "Pitao");

            Assert.DoesNotContain("Remove me", deleted.Html);
            Assert.Contains("Keep me", deleted.Html);
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM `MessageUser` WHERE `UserId` = @p0", user));
        }

        [Fact]
        public void ReadingOneNotificationOrMessageShowsItAndMarksItRead()
        {
            long user = Db.NewUser("ntf_read");
            long notification = Notify(user, "Risk closed", "The risk was closed");
            // A Type 2 message in Folder 2 with an HTML body and the same creator id 1 becomes the
            // user's second unread copy.
            long message = Db.Exec("INSERT INTO `Message` (`Title`, `Body`, `Type`, `Folder`, `IsRead`, `MessagePriority`, `CreatedBy`, `DateCreated`) VALUES ('Note', '<p>Detailed text</p>', 2, 2, 0, 2, 1, NOW())");
            long received = Db.Exec("INSERT INTO `MessageUser` (`MessageId`, `UserId`, `IsRead`) VALUES (@p0, @p1, 0)", message, user);
            var browser = new Browser("ntf_read");

            // another user's copy is neither shown nor marked read
            Db.NewUser("ntf_other");
            Assert.DoesNotContain("The risk was closed", new Browser("ntf_other").Get("Pages/NotificationMessage.aspx?MessageUserId=" + notification).Html);
            Assert.DoesNotContain("Detailed text", new Browser("ntf_other").Get("Pages/MessageNotification.aspx?MessageUserId=" + received).Html);
            Assert.Equal(2L, Db.Scalar("SELECT COUNT(*) FROM `MessageUser` WHERE `UserId` = @p0 AND `IsRead` = 0", user));

            Page shown = browser.Get("Pages/NotificationMessage.aspx?MessageUserId=" + notification);
            Assert.Contains("Risk closed", shown.Html);
            Assert.Contains("The risk was closed", shown.Html);
            Page detailed = browser.Get("Pages/MessageNotification.aspx?MessageUserId=" + received);
            // The stored HTML body is expected in the page as markup, not encoded.
            Assert.Contains("<p>Detailed text</p>", detailed.Html);
            // the title names the sender (the message's creator), not the reader
            Assert.Matches("<title>\\s*Message from: Administrator\\s*</title>", shown.Html);
            Assert.Matches("<title>\\s*Message from: Administrator\\s*</title>", detailed.Html);

            // The owner's two GETs leave no unread rows.
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM `MessageUser` WHERE `UserId` = @p0 AND `IsRead` = 0", user));
        }

        [Fact]
        public void AMessageToTwoUsersLandsInBothInboxesAndInTheSendersSentFolder()
        {
            long ana = Db.NewUser("msg_ana"), bob = Db.NewUser("msg_bob");
            Db.NewUser("msg_sender");
            var sender = new Browser("msg_sender");
            sender.Get("Pages/Messages.aspx?fId=1");
            Page compose = sender.Get("Pages/MessageNew.aspx?action=new");

            // The two recipients are joined by a newline, each written as id, tab, user name.
            Page sent = Send(sender, compose, ana + "\tmsg_ana\n" + bob + "\tmsg_bob", "Team meeting", "<p>At <b>ten</b></p>");

            // A successful send ends on the message list page.
            Assert.Equal("/Pages/Messages.aspx", sent.Uri.AbsolutePath);
            // Folder labels carry their counts in the form "Sent ( 1 )".
            Assert.Contains("Sent ( 1 )", sent.Html);
            foreach (string user in new[] { "msg_ana", "msg_bob" })
            {
                Page inbox = new Browser(user).Get("Pages/Messages.aspx?fId=1");
                Assert.Contains("Team meeting", inbox.Html);
                Assert.Contains("Inbox ( 1 )", inbox.Html);
            }
            // As these checks show, fId 1 lists the inbox and fId 2 the sent folder.
            Page sentFolder = sender.Get("Pages/Messages.aspx?fId=2");
            Assert.Contains("Team meeting", sentFolder.Html);
            // The sent row lists the recipients' user names, each followed by a semicolon.
            Assert.Contains("msg_ana;msg_bob;", sentFolder.Html);
            // The sender gets no inbox copy of their own message.
            Assert.DoesNotContain("Team meeting", sender.Get("Pages/Messages.aspx?fId=1").Html);
        }

        [Fact]
        public void ReplyKeepsTheSubjectGoesToTheSenderAndMarksTheMessageReplied()
        {
            long carol = Db.NewUser("msg_carol");
            long dave = Db.NewUser("msg_dave");
            var carolBrowser = new Browser("msg_carol");
            carolBrowser.Get("Pages/Messages.aspx?fId=1");
            Send(carolBrowser, carolBrowser.Get("Pages/MessageNew.aspx?action=new"), dave + "\tmsg_dave", "Budget 2027", "Please check");
            var daveBrowser = new Browser("msg_dave");
            Page inbox = daveBrowser.Get("Pages/Messages.aspx?fId=1");

            // Reply on the recipient's only row opens the compose page already filled in.
            Page reply = daveBrowser.PostBack(inbox, RowLink(inbox, "grdMessages", 0, "Reply"), "");

            Assert.Equal("RE: Budget 2027", reply["txtSubject"]);
            // The original sender is filled in using the same id-tab-name form that Send posts.
            Assert.Equal(carol + "\tmsg_carol", reply["radAddUserAutocomplete"]);
            // Only Body is given here. The test relies on the prefilled subject and recipient
            // going with the form.
            daveBrowser.Click(reply, "btnSend", "Body", "Checked");
            Page carolInbox = carolBrowser.Get("Pages/Messages.aspx?fId=1");
            Assert.Contains("RE: Budget 2027", carolInbox.Html);
            // After the reply, the IsReplayed flag is expected to be set on the replier's own
            // MessageUser row for the original message.
            Assert.Equal(true, Db.Scalar("SELECT mu.`IsReplayed` FROM `MessageUser` mu JOIN `Message` m ON m.`Id` = mu.`MessageId` WHERE m.`Title` = 'Budget 2027' AND mu.`UserId` = @p0", dave));
        }

        [Fact]
        public void ReplyAllGoesToTheOthersAndForwardKeepsTheSubject()
        {
            long erin = Db.NewUser("msg_erin"), fred = Db.NewUser("msg_fred"), gina = Db.NewUser("msg_gina");
            var erinBrowser = new Browser("msg_erin");
            erinBrowser.Get("Pages/Messages.aspx?fId=1");
            Send(erinBrowser, erinBrowser.Get("Pages/MessageNew.aspx?action=new"), fred + "\tmsg_fred\n" + gina + "\tmsg_gina", "Kick-off", "Monday");
            var fredBrowser = new Browser("msg_fred");
            Page inbox = fredBrowser.Get("Pages/Messages.aspx?fId=1");

            Page replyAll = fredBrowser.PostBack(inbox, RowLink(inbox, "grdMessages", 0, "Reply all"), "");
            Assert.Equal("RE: Kick-off", replyAll["txtSubject"]);
            // Reply all lists the original sender and the other recipient but not the replier. The
            // lines are sorted by user name so that the comparison does not depend on render
            // order.
            Assert.Equal(new[] { erin + "\tmsg_erin", gina + "\tmsg_gina" }, replyAll["radAddUserAutocomplete"].Split('\n').OrderBy(s => s.Split('\t')[1]));

            // The inbox is fetched again so that the Forward postback starts from a list page
            // instead of the reply compose page.
            inbox = fredBrowser.Get("Pages/Messages.aspx?fId=1");
            Page forward = fredBrowser.PostBack(inbox, RowLink(inbox, "grdMessages", 0, "Forward"), "");
            Assert.Equal("FW: Kick-off", forward["txtSubject"]);
            // Forward keeps the subject with an "FW: " prefix and leaves the recipients empty.
            Assert.Equal("", forward["radAddUserAutocomplete"]);
        }

        [Fact]
        public void AMessageWithoutRecipientsIsNotSentAndADraftGoesToTheDraftFolder()
        {
            Db.NewUser("msg_draft");
            var browser = new Browser("msg_draft");
            browser.Get("Pages/Messages.aspx?fId=1");
            Page compose = browser.Get("Pages/MessageNew.aspx?action=new");

            // No recipient is posted, so the required validator keeps the user on the compose page
            // and no Message row is stored.
            Page refused = browser.Click(compose, "btnSend", "txtSubject", "Nobody", "Body", "x");
            Assert.Equal("/Pages/MessageNew.aspx", refused.Uri.AbsolutePath);
            Assert.Contains("Required", refused.Text("radAddUserAutocompleteRequired"));
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM `Message` WHERE `Title` = 'Nobody'"));

            // btnSave is posted from the refused page without recipients and still succeeds,
            // landing on the list with one draft.
            Page drafts = browser.Click(refused, "btnSave", "txtSubject", "Half done", "Body", Uri.EscapeDataString("<p>to finish</p>"));
            Assert.Equal("/Pages/Messages.aspx", drafts.Uri.AbsolutePath);
            Assert.Contains("Half done", drafts.Html);
            Assert.Contains("Drafts ( 1 )", drafts.Html);
        }

        [Fact]
        public void DeletingFromTheInboxMovesTheMessageToDeletedAndDeletingThereRemovesIt()
        {
            long hank = Db.NewUser("msg_hank");
            Db.NewUser("msg_ivy");
            var ivy = new Browser("msg_ivy");
            ivy.Get("Pages/Messages.aspx?fId=1");
            Send(ivy, ivy.Get("Pages/MessageNew.aspx?action=new"), hank + "\tmsg_hank", "Old news", "x");
            var browser = new Browser("msg_hank");
            Page inbox = browser.Get("Pages/Messages.aspx?fId=1");

            // A first Delete in the inbox moves the message to fId 4 rather than removing it.
            browser.PostBack(inbox, RowLink(inbox, "grdMessages", 0, "Delete"), "");
            Assert.DoesNotContain("Old news", browser.Get("Pages/Messages.aspx?fId=1").Html);
            Page deleted = browser.Get("Pages/Messages.aspx?fId=4");
            Assert.Contains("Old news", deleted.Html);

            // A second Delete in fId 4 removes it from the recipient's view. The sender's copy in
            // the sent folder is unaffected.
            Page gone = browser.PostBack(deleted, RowLink(deleted, "grdMessages", 0, "Delete"), "");
            Assert.DoesNotContain("Old news", browser.Get("Pages/Messages.aspx?fId=4").Html);
            Assert.Contains("Old news", ivy.Get("Pages/Messages.aspx?fId=2").Html);
        }
    }
}
