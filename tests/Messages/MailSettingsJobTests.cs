/*
 * Checks that a mail setting saved through the MailSettings page is the one the site sends the
 * next mail with. A second SMTP sink runs as a Python process on the port one above the fixture's,
 * and it writes every mail it gets into a log file. The forgotten-password page then triggers a
 * mail, and the test looks for that mail in the log. The finally block stops the sink and makes
 * the previously active setting the only active one again.
 */
using System;
using System.Diagnostics;
using System.IO;
using Tests.Site;
using Utilities.Text;
using Xunit;

namespace Tests.Messages
{
    /// <summary>Mail settings.</summary>
    [Collection("Site")]
    public class MailSettingsJobTests
    {
        /// <summary>
        /// An SMTP sink that offers AUTH (as the servers MailService is written for do; it authenticates always) and
        /// accepts any credentials, without TLS; it writes each mail to the log.
        /// </summary>
        const string AuthSink = "import sys,time\n"
            + "from aiosmtpd.controller import Controller\nfrom aiosmtpd.handlers import Debugging\nfrom aiosmtpd.smtp import AuthResult\n"
            + "c=Controller(Debugging(sys.stdout),hostname='127.0.0.1',port=int(sys.argv[1]),auth_require_tls=False,"
            + "authenticator=lambda *a: AuthResult(success=True))\nc.start()\nwhile True: time.sleep(60)\n";

        [Fact]
        public void SavedMailSettingsAreUsedForTheNextMail()
        {
            // The id of the setting that was active before the test is kept for the restore in
            // finally.
            object active = Db.Scalar("SELECT `Id` FROM `Mailsetting` WHERE `IsActive` = 1");
            int port = SiteFixture.SmtpPort + 1;
            string log = Path.Combine(SiteFixture.Run, "authmail.log"), script = Path.Combine(SiteFixture.Run, "authsink.py");
            File.WriteAllText(script, AuthSink);
            // exec makes the started process the Python interpreter itself, so Kill stops the
            // sink; -u turns off output buffering so each mail reaches the log at once.
            using (Process sink = Process.Start(new ProcessStartInfo("bash", $"-c \"exec /usr/bin/python3 -u '{script}' {port} > '{log}' 2>&1\"") { UseShellExecute = false }))
            {
                try
                {
                    var browser = new Browser();
                    Page page = browser.Get("Pages/MailSettings.aspx");
                    Page saved = browser.Click(page, "btnSave", "txtHost", "127.0.0.1", "txtMailUserName", "pm", "txtPassword", "secret",
                        "txtPort", port.ToString(), "txtMailFrom", "settings@localhost", "txtDisplayName", "Settings mail",
                        "useWebService", "button1", "chkActive", "on", "chkIsValidated", "on");
                    Assert.Contains("settings@localhost", saved.Html);
                    Assert.Equal(port, Convert.ToInt32(Db.Scalar("SELECT `mailPort` FROM `Mailsetting` WHERE `IsActive` = 1")));
                    // Saving with chkActive checked leaves exactly one active row, and it is the
                    // new one.
                    Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM `Mailsetting` WHERE `IsActive` = 1"));

                    Db.Exec("INSERT INTO `User` (`Name`, `UserName`, `Email`, `Password`, `RoleId`, `CreatedBy`, `DateCreated`) VALUES ('Mail reader', 'mail_reader', 'mail_reader@localhost', @p0, 4, 1, NOW())",
                        AesCrypt.EncryptStringAES("x", "<AES_PASSPHRASE>"));
                    var anonymous = new Browser("");
                    anonymous.Click(anonymous.Get("ForgottenPassword.aspx"), "btnSendEmail", "txtEmail", "mail_reader@localhost");

                    Assert.True(SiteFixture.MailArrived("mail_reader@localhost", log), "no mail through the saved settings");
                    // The display name in the log shows the mail went out with the saved sender
                    // details.
                    Assert.Contains("Settings mail", File.ReadAllText(log));
                }
                finally
                {
                    sink.Kill();
                    // The comparison yields 1 for the remembered id and 0 for every other row, so
                    // only that setting ends up active.
                    Db.Exec("UPDATE `Mailsetting` SET `IsActive` = (`Id` = @p0)", active);
                }
            }
        }
    }
}
