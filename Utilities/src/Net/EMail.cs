/*
 * Sends HTML mail through System.Net.Mail and checks that the configured SMTP server answers.
 * Settings come from appSettings through ConfigurationReader; the overload taking
 * MailSettingsclass still takes its sender address from there. TestConnection performs a manual
 * exchange using SendData and CheckResponse: it waits for the greeting, then sends HELO. The two
 * list-based Send overloads send only when host, port, user name and SSL flag are all usable, and
 * they log SMTP failures instead of throwing. The other overloads let every exception reach the
 * caller.
 */
using System;
using System.IO;
using System.Web;
using System.Net;
using System.Text;
using System.Net.Mail;
using System.Net.Sockets;
using System.Collections.Generic;

using Utilities.IO;
using Utilities.Config;

namespace Utilities.Net
{


    public class EMail
    {


        public static bool TestConnection()
        {
            bool connectionOK = false;
            string mailServer = "";
            int mailPort = 0;
            
            try
            {
                // A missing key yields null here rather than an exception.
                mailServer = ConfigurationReader.Get("mailServer");
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return connectionOK;
            }


            try
            {
                // Convert.ToInt32 turns a missing (null) value into port 0 and throws
                // FormatException for text such as "abc", which logs and returns false.
                mailPort = Convert.ToInt32(ConfigurationReader.Get("mailPort"));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return connectionOK;
            }

            // Only the first resolved address is tried; DNS and connection failures below are not
            // caught and reach the caller.
            IPEndPoint endPoint = new IPEndPoint(Dns.GetHostEntry(mailServer).AddressList[0], mailPort);

            using (Socket tcpSocket = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
            {
                tcpSocket.Connect(endPoint);
                // SMTP servers greet with code 220 on connect and answer HELO with 250; any other
                // code makes the check fail.
                if (!CheckResponse(tcpSocket, 220))
                {
                    return connectionOK;
                }

                // Send HELO command
                SendData(tcpSocket, string.Format("HELO {0}\r\n", Dns.GetHostName()));
                if (!CheckResponse(tcpSocket, 250))
                {
                    return connectionOK;
                }
            }


            connectionOK = true;

            return connectionOK;
        }

        /// <summary>
        /// Waits for data up to the default SmtpClient timeout and returns false if the server
        /// stays silent for that long.
        /// </summary>
        private static bool CheckResponse(Socket socket, int expectedCode)
        {
            int waited = 0;
            int timeout;
            // Only the default Timeout of a fresh SmtpClient is read, in milliseconds, so the wait
            // limit matches SmtpClient's own.
            using (SmtpClient defaults = new SmtpClient())
            {
                timeout = defaults.Timeout;
            }

            // Polls every 100 ms until data arrives; with a 1000 ms timeout this gives up after
            // ten 100 ms sleeps.
            while (socket.Available == 0)
            {
                if (waited >= timeout)
                {
                    return false;
                }
                System.Threading.Thread.Sleep(100);
                waited += 100;
            }

            byte[] responseArray = new byte[1024];
            // Reads what is already waiting; more than 1024 pending bytes exceeds the buffer and
            // makes Receive throw.
            socket.Receive(responseArray, 0, socket.Available, SocketFlags.None);
            // The first three characters are taken as the reply code, so "250-hello" parses as
            // 250; non-numeric text throws FormatException.
            if (Convert.ToInt32(Encoding.ASCII.GetString(responseArray).Substring(0, 3)) == expectedCode)
            {
                return true;
            }
            return false;
        }
        private static void SendData(Socket socket, string data)
        {
            // Commands go out as ASCII, and the caller supplies the trailing CRLF that SMTP
            // requires.
            byte[] dataArray = Encoding.ASCII.GetBytes(data);
            socket.Send(dataArray, 0, dataArray.Length, SocketFlags.None);
        }




        #region Sending email

        public static void Send(string body)
        {
            // Sender, recipient and subject are all read from appSettings; the caller supplies
            // only the HTML body.
            MailMessage mail = new MailMessage(
                        ConfigurationReader.Get("contactMailFrom"),
                        ConfigurationReader.Get("contactMailTo"),
                        ConfigurationReader.Get("contactSubject"),
                        body
            );

            mail.IsBodyHtml = true;

            // Port and credentials are left at SmtpClient defaults; send errors propagate to the
            // caller.
            SmtpClient client = new SmtpClient(ConfigurationReader.Get("mailServer"));
            client.Send(mail);
        }

        public static void Send(string mailFrom, string[] mailTo, string mailSubject, string mailBody)
        {
            MailMessage mail = new MailMessage();
            mail.IsBodyHtml = true;
            mail.From = new MailAddress(mailFrom);
            mail.Subject = mailSubject;
            mail.BodyEncoding = Encoding.UTF8;
            

            mail.Body = mailBody;

            // Each address is parsed by MailAddress, which throws FormatException on a malformed
            // one before anything is sent.
            foreach (string to in mailTo)
            {
                mail.To.Add(new MailAddress(to)); //adding multiple TO Email Id
            }


            SmtpClient smtp = new SmtpClient(ConfigurationReader.Get("mailServer"));



            smtp.Send(mail);

        }
        public static void Send(string mailFrom, string[] mailTo, string mailSubject, string mailBody, string username, string password)
        {

            MailMessage mail = new MailMessage();
            mail.IsBodyHtml = true;
            mail.From = new MailAddress(mailFrom);
            mail.Subject = mailSubject;
            mail.BodyEncoding = Encoding.UTF8;

            mail.Body = mailBody;

            foreach (string to in mailTo)
            {
                mail.To.Add(new MailAddress(to)); //adding multiple TO Email Id
            }


            SmtpClient smtp = new SmtpClient(ConfigurationReader.Get("mailServer"));

            smtp.Credentials = new NetworkCredential(username, password);
            // With this delivery method the message is written to the IIS pickup directory instead
            // of being sent over a connection to mailServer.
            smtp.DeliveryMethod = SmtpDeliveryMethod.PickupDirectoryFromIis;

            smtp.Send(mail);
        }


        public static void Send(List<string> mailTo, string mailSubject, string mailBody)
        {
            SmtpClient client = new SmtpClient();

            //read credentials from web.config
            string mailServer = ConfigurationReader.Get("mailServer");
            string stringMailPort = ConfigurationReader.Get("mailPort");
            int? mailPort;
            string stringEnableSSL = ConfigurationReader.Get("enableSSL");
            bool? enableSSL;
            string username = ConfigurationReader.Get("mailUsername");
            string password = ConfigurationReader.Get("mailPassword");



            int helpInt;
            // A missing or non-numeric port leaves mailPort null, and the check below then skips
            // sending.
            if (Int32.TryParse(stringMailPort, out helpInt))
                mailPort = helpInt;
            else
                mailPort = null;



            bool helpBool;
            // Boolean.TryParse accepts only true or false, in any letter case; a value such as
            // "yes" or "1" leaves enableSSL null, and no mail goes out.
            if (Boolean.TryParse(stringEnableSSL, out helpBool))
                enableSSL = helpBool;
            else
                enableSSL = null;

            //set the SmtpClient properties
            if (
                !String.IsNullOrEmpty(mailServer) &&
                mailPort != null && mailPort.HasValue &&
                !String.IsNullOrEmpty(username) &&
                enableSSL != null && enableSSL.HasValue
                )
            {
                // Reached only with a host, a port, a non-empty user name and a parsed SSL flag;
                // otherwise the method returns without sending or logging. The password may be
                // empty.
                client.Host = mailServer;
                client.Port = mailPort.GetValueOrDefault();
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.UseDefaultCredentials = false;
                client.EnableSsl = enableSSL.GetValueOrDefault();
                client.Credentials = new NetworkCredential(username, password);


                MailMessage message = new MailMessage();

                // The sender address comes from the mailFrom setting, shown with a fixed display
                // name.
                message.From = new MailAddress(ConfigurationReader.Get("mailFrom"), "KendoManager");

                message.Subject = "KendoManager - " + mailSubject;

                message.BodyEncoding = Encoding.UTF8;

                message.Body = mailBody;

                message.IsBodyHtml = true;

                // This later assignment overrides the UTF-8 one above, so the body is encoded as
                // ISO-8859-9.
                message.BodyEncoding = System.Text.Encoding.GetEncoding("ISO-8859-9");

                foreach (string to in mailTo)
                {
                    message.To.Add(new MailAddress(to)); //adding multiple TO Email Id
                }

                // Only SmtpException is caught and logged; other errors from Send escape, though
                // the finally block still disposes the client.
                try
                {
                    client.Send(message);

                }
                catch (SmtpException se)
                {
                    se.ToString();

                    Logger.LogException(se);
                }
                finally
                {

                    client.Dispose();

                }
            }
        }



        public static void Send(List<string> mailTo, string mailSubject, string mailBody, MailSettingsclass mailSett)
        {
            SmtpClient client = new SmtpClient();

            //read credentials from the given mail settings
            string mailServer = mailSett.Host;
            string stringMailPort = mailSett.Port.ToString();
            int? mailPort;
            string stringEnableSSL;
            // SSL is on only for the exact, case-sensitive value "SSL"; anything else, null
            // included, means no SSL, so the flag always parses.
            if (mailSett.SSL == "SSL")
                stringEnableSSL = "true";
            else
                stringEnableSSL = "false";
            bool? enableSSL;
            string username = mailSett.Username;
            string password = mailSett.Password;



            int helpInt;
            if (Int32.TryParse(stringMailPort, out helpInt))
                mailPort = helpInt;
            else
                mailPort = null;



            bool helpBool;
            if (Boolean.TryParse(stringEnableSSL, out helpBool))
                enableSSL = helpBool;
            else
                enableSSL = null;

            //set the SmtpClient properties
            if (
                !String.IsNullOrEmpty(mailServer) &&
                mailPort != null && mailPort.HasValue &&
                !String.IsNullOrEmpty(username) &&
                enableSSL != null && enableSSL.HasValue
                )
            {
                client.Host = mailServer;
                client.Port = mailPort.GetValueOrDefault();
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.UseDefaultCredentials = false;
                client.EnableSsl = enableSSL.GetValueOrDefault();
                client.Credentials = new NetworkCredential(username, password);


                MailMessage message = new MailMessage();

                // Unlike the host and credentials, the sender address is still read from
                // appSettings.
                message.From = new MailAddress(ConfigurationReader.Get("mailFrom"), "KendoManager");

                message.Subject = "KendoManager - " + mailSubject;

                message.BodyEncoding = Encoding.UTF8;

                message.Body = mailBody;

                message.IsBodyHtml = true;

                // Here too the later ISO-8859-9 encoding replaces UTF-8.
                message.BodyEncoding = System.Text.Encoding.GetEncoding("ISO-8859-9");

                foreach (string to in mailTo)
                {
                    message.To.Add(new MailAddress(to)); //adding multiple TO Email Id
                }

                try
                {
                    client.Send(message);

                }
                catch (SmtpException se)
                {
                    se.ToString();

                    Logger.LogException(se);
                }
                finally
                {

                    client.Dispose();

                }
            }
        }
        #endregion
    }

}
