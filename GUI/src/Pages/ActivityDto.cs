/*
 * Plain property bag for one activity with no logic; it embeds a notificationDto so a list of user
 * ids and a message travel alongside the activity.
 */
namespace GUI.Pages
{
    public class ActivityDto
    {
        public int actId { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Dates stay strings, so no format or start-before-end order is checked here.
        /// </summary>
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string cString { get; set; }
        public decimal estimatedHours { get; set; }
        public string autoValue { get; set; }
        public string progress { get; set; }
        public int priority { get; set; }
        public bool isMilestone { get; set; }
        public string description { get; set; }
        public int projectId { get; set; }
        public string currency { get; set; }
        public bool closed { get; set; }
        public decimal workingHours { get; set; }
        public decimal price { get; set; }
        public int user { get; set; }
        public notificationDto notificationDto { get; set; } 
        public string hdField { get; set; }
    }
}
