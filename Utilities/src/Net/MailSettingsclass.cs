namespace Utilities.Net
{
    /// <summary>
    /// SMTP settings read from the Mailsetting row; SSL is "SSL" when the connection is encrypted.
    /// </summary>
    public class MailSettingsclass
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string DisplayName { get; set; }
        public string Mail { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string SSL { get; set; }
    }
}
