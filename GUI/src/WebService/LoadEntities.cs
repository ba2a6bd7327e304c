/*
 * Serves the search-as-you-type lists of Telerik autocomplete boxes from script-callable web
 * methods. Each method takes the context object sent with the request as a string-keyed
 * dictionary, reads the typed text from its "Text" key plus any extra keys it needs such as
 * "ProjectId", and queries a repository. It then maps each result's name and id into the Text and
 * Value of one AutoCompleteBoxItemData, all wrapped in an AutoCompleteBoxData. The four
 * repositories are built once in the constructor and shared by all methods of the instance.
 * GetUsersOnProject also depends on session state holding the current project.
 */
using System;
using Repository;
using Resources;
using Telerik.Web.UI;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.UI;
using ProjectManagement.Model.EntityDataModel;


namespace GUI.WebService
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class LoadEntities : System.Web.Services.WebService
    {
        /// <summary>
        /// Repositories created by the constructor; repo serves both user lookups, and
        /// projectRepository serves the resource and language lookups.
        /// </summary>
        private ActivityRepository activityRepository;
        private UserRepository repo;
        private ProjectRepository projectRepository;
        private MessageRepository messageRepository;

        public LoadEntities()
        {
            repo = new UserRepository();
            activityRepository = new ActivityRepository();
            projectRepository = new ProjectRepository();
            messageRepository = new MessageRepository();
        }
        [WebMethod]
        public AutoCompleteBoxData GetUsers(object context)
        {
            // The dictionary indexer throws if the "Text" key is absent, and ToString throws if
            // its value is null, so callers must always send the key.
            var filter = ((Dictionary<string, object>)context)["Text"].ToString();
            var users = repo.GetByFilter(filter);
            List<AutoCompleteBoxItemData> values = new List<AutoCompleteBoxItemData>();
            foreach (User item in users)
            {
                AutoCompleteBoxItemData toadd = new AutoCompleteBoxItemData();
                // Text is the label shown in the list and Value carries the entity id as a string;
                // every method below follows this same mapping.
                toadd.Text = item.Name.ToString();
                toadd.Value = item.Id.ToString();
                values.Add(toadd);
            }

            return new AutoCompleteBoxData { Items = values.ToArray() };
        }

        /// <summary>
        /// EnableSession = true is needed for HttpContext.Current.Session to be available here;
        /// without it the session lookup below could not read the stored project.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public AutoCompleteBoxData GetUsersOnProject(object context)
        {
            var filter = ((Dictionary<string, object>)context)["Text"].ToString();
            // The as-cast gives null when nothing is stored under "CurrentProject" or the stored
            // object is not a Project, and in that case the method returns null rather than an
            // empty list.
            var currentProject = HttpContext.Current.Session["CurrentProject"] as Project;
            if (currentProject != null)
            {
                var users = repo.GetUsersOnProjectByFilter(filter, currentProject.Id);
                List<AutoCompleteBoxItemData> values = new List<AutoCompleteBoxItemData>();
                foreach (User item in users)
                {
                    AutoCompleteBoxItemData toadd = new AutoCompleteBoxItemData();
                    toadd.Text = item.Name.ToString();
                    toadd.Value = item.Id.ToString();
                    values.Add(toadd);
                }

                // With no matching users, one placeholder item is added whose Text is the
                // localized tooltip message and whose Value is null, which sets it apart from real
                // user entries.
                if (users.Count == 0)
                {
                    AutoCompleteBoxItemData toadd = new AutoCompleteBoxItemData();
                    toadd.Text = ProjectManagementUI.AddUserAutocompleteEmptyResult_Tooltip;
                    toadd.Value = null;
                    values.Add(toadd);
                }

                return new AutoCompleteBoxData { Items = values.ToArray() };
            }
            return null;
        }

        [WebMethod]
        public AutoCompleteBoxData GetActivities(object context)
        {
            var filter = ((Dictionary<string, object>)context)["Text"].ToString();
            // long.Parse throws a FormatException when ProjectId is empty or not numeric, so the
            // request fails instead of returning an empty list.
            var projectId = long.Parse(((Dictionary<string, object>)context)["ProjectId"].ToString());
            if (projectId != null)
            {
                var activities = activityRepository.GetByNameAndProjectId(filter, projectId);
                List<AutoCompleteBoxItemData> values = new List<AutoCompleteBoxItemData>();
                foreach (Activity item in activities)
                {
                    AutoCompleteBoxItemData toadd = new AutoCompleteBoxItemData();
                    toadd.Text = item.Name.ToString();
                    toadd.Value = item.Id.ToString();
                    values.Add(toadd);
                }

                return new AutoCompleteBoxData { Items = values.ToArray() };
            }
            return null;

        }

        [WebMethod]
        public AutoCompleteBoxData GetActivitiesAsReferingForPreprocess(object context)
        {
            var filter = ((Dictionary<string, object>)context)["Text"].ToString();
            var projectId = long.Parse(((Dictionary<string, object>)context)["ProjectId"].ToString());
            long? activityId = null;
            // AvoidActivityId is optional in value but not as a key: the indexer still requires
            // the key, and only a non-null, non-empty value is parsed. For example, an
            // AvoidActivityId of "" leaves activityId null and selects the two-argument query.
            if ((((Dictionary<string, object>)context)["AvoidActivityId"] != null) && (((Dictionary<string, object>)context)["AvoidActivityId"].ToString() != string.Empty))
            {
                activityId = long.Parse(((Dictionary<string, object>)context)["AvoidActivityId"].ToString());
            }
            if (projectId != null)
            {
                List<Activity> activities = null;
                // When an id was supplied it is passed as the third argument to
                // GetByNameAndProjectId; otherwise the query is the same one GetActivities makes.
                if (activityId != null)
                {
                    activities = activityRepository.GetByNameAndProjectId(filter, projectId, activityId.Value);
                }
                else
                {
                    activities = activityRepository.GetByNameAndProjectId(filter, projectId);
                }
                List<AutoCompleteBoxItemData> values = new List<AutoCompleteBoxItemData>();
                foreach (Activity item in activities)
                {
                    AutoCompleteBoxItemData toadd = new AutoCompleteBoxItemData();
                    toadd.Text = item.Name.ToString();
                    toadd.Value = item.Id.ToString();
                    values.Add(toadd);
                }

                return new AutoCompleteBoxData { Items = values.ToArray() };
            }
            return null;

        }

        /// <summary>
        /// Autocomplete metoda za RAG izvrsioce na nivou projekta 
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [WebMethod]
        public AutoCompleteBoxData GetResourcesForProject(object context)
        {
            var filter = ((Dictionary<string, object>)context)["Text"].ToString();
            var projectId = long.Parse(((Dictionary<string, object>)context)["ProjectId"].ToString());
            // The resource query uses only the filter text, so it runs even when projectId is not
            // positive; projectId only decides below whether the results are returned. For
            // example, ProjectId "0" makes the method return null after the query has run.
            var allactiveresourcesfilter = projectRepository.GetAllActiveResourceFilter(filter);
            List<AutoCompleteBoxItemData> values = new List<AutoCompleteBoxItemData>();

            if (projectId > 0)
            {
                foreach (var item in allactiveresourcesfilter)
                {
                    AutoCompleteBoxItemData toadd = new AutoCompleteBoxItemData();
                    toadd.Text = item.ResourceName.ToString();
                    toadd.Value = item.Id.ToString();
                    values.Add(toadd);
                }

                return new AutoCompleteBoxData { Items = values.ToArray() };
            }
            return null;

        }

        /// <summary>
        /// Autocomplete metoda za RAG izvršioce na nivou aktivnosti
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [WebMethod]
        public AutoCompleteBoxData GetResourcesForActivity(object context)
        {
            var filter = ((Dictionary<string, object>)context)["Text"].ToString();
            var projectId = long.Parse(((Dictionary<string, object>)context)["ProjectId"].ToString());
            // "Language" holds a numeric language id, not a code; it is converted with
            // Convert.ToInt64 and resolved to a language record whose Code selects the localized
            // resource names.
            var language = ((Dictionary<string, object>)context)["Language"].ToString();
            var activityId = long.Parse(((Dictionary<string, object>)context)["ActivityId"].ToString());

            var lang = projectRepository.GetLanguageCodeById(Convert.ToInt64(language));

            List<AutoCompleteBoxItemData> values = new List<AutoCompleteBoxItemData>();

            // Results are returned only for a positive projectId; otherwise the method returns
            // null without querying resources.
            if (projectId != null && projectId > 0)
            {
                // Unlike GetResourcesForProject, this query is limited to the given project and
                // localized by lang.Code. Its rows expose lower-case resourcename and id members,
                // which the mapping below reads.
                var allactiveresources = projectRepository.GetActiveResourceByProjectIdFilter(filter, projectId, lang.Code);

                foreach (var item in allactiveresources)
                {
                    AutoCompleteBoxItemData toadd = new AutoCompleteBoxItemData();
                    toadd.Text = item.resourcename.ToString();
                    toadd.Value = item.id.ToString();
                    values.Add(toadd);
                }

                return new AutoCompleteBoxData { Items = values.ToArray() };
            }
            return null;

        }

    }
}
