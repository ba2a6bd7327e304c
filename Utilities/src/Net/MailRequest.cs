namespace Utilities.Net
{
    /// <summary>
    /// One HTML mail: ToEmail is a comma-separated list of addresses.
    /// </summary>
    public class MailRequest
    {
        public string ToEmail { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}
