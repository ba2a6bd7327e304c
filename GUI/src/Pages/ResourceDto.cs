/*
 * Bundles a resource entry's ids, notification, language and description; amount and costs are
 * strings, so nothing here parses or checks them as numbers.
 */
namespace GUI.Pages
{
    public class ResourceDto
    {
        /// <summary>
        /// Wraps a list of resource ids rather than a single id.
        /// </summary>
        public resourceAuto resourceAuto { get; set; }
        public int userId { get; set; }
        public int activityId { get; set; }
        public int projectId { get; set; }
        public notificationDto notificationDto { get; set; }
        public string amount { get; set; }
        public string costs { get; set; }
        public string ddlValueList { get; set; }
        public string description { get; set; }
        public string language { get; set; }
        public string languageCode { get; set; }
        public int activityResourceId { get; set; }
        public int projectResourceId { get; set; }
    }
}
