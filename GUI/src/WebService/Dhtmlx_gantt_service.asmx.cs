/*
 * Script-callable service that turns a project's active activities into JSON text under a "data"
 * array. Each entry has an id, the escaped name, the start date and the duration, and every value
 * is written as a quoted string. The text is built by hand in a StringBuilder rather than by a
 * serializer.
 */
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Services;

namespace GUI.WebService
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class Dhtmlx_gantt_service : System.Web.Services.WebService
    {
        ActivityRepository activityRepository = new ActivityRepository();
        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }

        public class Task
        {
            public int Id { get; set; }
            public string Text { get; set; }
            public DateTime StartDate { get; set; }
            public decimal Durration { get; set; }
        }

        /// <summary>
        /// Returns null when projectId is 0 or negative. Because the method returns a string, the
        /// script handler serializes it again, so clients receive this text as a JSON string value.
        /// </summary>
        [WebMethod]
        [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
        public string GetActivities(long projectId)
        {
            if (projectId > 0)
            {
                List<Activity> activities = activityRepository.GetAllActiveByProjectId(projectId, false);
                System.Text.StringBuilder strbuilder = new System.Text.StringBuilder();
                strbuilder.Append("{ \"data\": [");
                for (int i = 0; i < activities.Count; i++)
                {

                    strbuilder.Append("{");
                    strbuilder.Append("\"Id\":\"" + activities[i].Id.ToString() + "\",");
                    // JavaScriptStringEncode escapes quotes and backslashes so that a name cannot
                    // end the JSON string early.
                    strbuilder.Append("\"text\":\"" + HttpUtility.JavaScriptStringEncode(activities[i].Name.ToString()) + "\",");
                    // DateTime.ToString uses the request thread's culture, so the date format
                    // follows that culture.
                    strbuilder.Append("\"start_date\":\"" + activities[i].StartDate.ToString() + "\",");
                    // The duration is TimeSpan text; for example, an activity lasting two and a
                    // half days gives "2.12:00:00".
                    strbuilder.Append("\"duration\":\"" + (activities[i].EndDate - activities[i].StartDate).ToString() + "\"");
                    // A comma separates entries with none after the last one; an empty list yields
                    // { "data": []}.
                    if (i == activities.Count - 1) { strbuilder.Append("}"); }
                    else { strbuilder.Append("},"); }
                }
                strbuilder.Append("]}");

                return strbuilder.ToString();

            }
            return null;
        }


    }
}
