/*
 * Sends one HTML message through MailKit. The sender, server and credentials come from a
 * MailSettingsclass, and the recipients, subject and body from a MailRequest. Failures during
 * connect, authentication and send are logged rather than thrown, and the SMTP client is disposed
 * once created.
 */
using System;
using System.Net;

using Utilities.IO;

using MimeKit;
using MailKit.Security;
using MailKit.Net.Smtp;



namespace Utilities.Net
{
    public class MailService 
    {
        private readonly MailSettingsclass _mailSettings;


        public static void SendEmail(MailRequest mailRequest, MailSettingsclass mailSettings)
        {
            InternetAddress from = new MailboxAddress(mailSettings.DisplayName, mailSettings.Mail);
            string[] lista = null;
            // Recipients are split on commas without trimming; this line and the sender line run
            // before the try, so their exceptions reach the caller.
            lista = mailRequest.ToEmail.ToString().Split(',');

            SmtpClient smtp = new SmtpClient();

            try
            {
                var email = new MimeMessage();
                email.From.Add(from);
                foreach (string to in lista)
                {
                    email.To.Add(new MailboxAddress("", to)); //adding multiple TO Email Id
                }

                email.Subject = mailRequest.Subject;
                var builder = new BodyBuilder();
                builder.HtmlBody = mailRequest.Body;
                email.Body = builder.ToMessageBody();

                // With Auto, MailKit chooses SSL on connect or STARTTLS based on the port and the
                // server's capabilities.
                smtp.Connect(mailSettings.Host, mailSettings.Port, SecureSocketOptions.Auto);



                // Authentication failures are logged here and the send is skipped; any other error
                // falls to the outer catch.
                try
                {
                    NetworkCredential credentials = new NetworkCredential(mailSettings.Username, mailSettings.Password);
                    smtp.Authenticate(mailSettings.Username, mailSettings.Password);
                    // The send completes before the method returns, and its errors are logged.
                    smtp.Send(email);

                }
                catch (AuthenticationException ae)
                {
                    ae.ToString();
                    Logger.LogException(ae);
                }

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            finally
            {
                smtp.Dispose();
            }


        }


    }
}
