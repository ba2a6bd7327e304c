/*
 * Runs a free-text search over project data and shows each hit as a clickable table row.
 * Search_Click sends the typed text to SearchRepository, shows it HTML-encoded as the heading and
 * binds the returned DataTable to the rptResult repeater. The repeater then calls
 * rptResult_ItemDataBound once per row. That handler reads the row's EntityType, ProjectId and
 * EntityId columns and attaches an onclick handler that sends the browser to the page for that
 * kind of hit. Page_Load does nothing, so results appear only after a search click.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Repository;
using GUI.Helpers;
using GUI.Shared;
using Telerik.Web.UI;

namespace GUI.Pages
{
    /// <summary>
    /// Class for search results on projects
    /// </summary>
    public partial class SearchResult : BasePage
    {
        /// <summary>
        /// Page load method
        /// </summary>
        /// <param name="sender"> Sender button </param>
        /// <param name="e"> Event arguments </param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the navigation target for one result row. The row's EntityType selects the
        /// destination page, and ProjectId travels as pid. For pages about one item, EntityId
        /// travels under the query name that page uses (aId, riskId, problemId or alterationId).
        /// For example, EntityType "Risk" with ProjectId 7 and EntityId 3 gives
        /// window.location='&lt;virtual path&gt;/Pages/ProjectRisk.aspx?pid=7&amp;riskId=3'. An
        /// EntityType that matches no case leaves the row without a handler.
        /// </summary>
        protected void rptResult_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Each data item is a DataRowView because Search_Click binds the repeater to a
            // DataTable.
            DataRowView row = (DataRowView)e.Item.DataItem;

            // Find the active table row
            HtmlTableRow trRow = (HtmlTableRow)e.Item.FindControl("trLink");
            // Create the row title
            StringBuilder builder = new StringBuilder();
            // A DBNull Name becomes an empty string here, so rows without a name fail the s != ""
            // tests below and get no click handler.
            string s = row["Name"].ToString();
            if (s != "") builder.Append(row["Name"]);
            switch (row["EntityType"].ToString())
            {
                // List-level hits point to list pages, and this one carries no project id.
                case "ProjectList":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + "/Pages/ProjectList.aspx'");
                    break;

                case "ProjectBasicData":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/Project.aspx?pid={row["ProjectId"]}'");
                    break;

                case "ProjectTeamMembers":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProjectUsers.aspx?pid={row["ProjectId"]}'");
                    break;

                case "ProjectLocation":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProjectLocation.aspx?pid={row["ProjectId"]}'");
                    break;

                case "ProjectApplied":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProjectApplied.aspx?pid={row["ProjectId"]}'");
                    break;

                case "ProjectTargetUsers":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProjectUser.aspx?pid={row["ProjectId"]}'");
                    break;

                case "ProjectBudget":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProjectBudget.aspx?pid={row["ProjectId"]}'");
                    break;

                // EntityId is passed under the problemId name to the demographic data page.
                case "ProjectDemographicData":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProjectDemographicData.aspx?pid={row["ProjectId"]}&problemId={row["EntityId"]}'");
                    break;

                case "ProjectDocument":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProjectDocuments.aspx?pid={row["ProjectId"]}'");
                    break;

                // Unlike the cases around it, this case adds the handler without checking Name. It
                // sends the user to the project documents page with only the project id.
                case "ActivityPreprocesses":
                    trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProjectDocuments.aspx?pid={row["ProjectId"]}'");
                    break;

                // Like ProjectList, this goes to the activity list with no query string.
                case "TaskList":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ActivityList.aspx'");
                    break;

                // Task hits map to the Activity pages, with EntityId passed as aId.
                case "TaskBasicData":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/Activity.aspx?pid={row["ProjectId"]}&aId={row["EntityId"]}'");
                    break;

                case "TaskTeamMembers":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ActivityUsers.aspx?pid={row["ProjectId"]}&aId={row["EntityId"]}'");
                    break;

                case "TaskResources":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ActivityResources.aspx?pid={row["ProjectId"]}&aId={row["EntityId"]}'");
                    break;

                case "TaskNotes":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ActivityUpdates.aspx?pid={row["ProjectId"]}&aId={row["EntityId"]}'");
                    break;

                case "TaskDocuments":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ActivityDocuments.aspx?pid={row["ProjectId"]}&aId={row["EntityId"]}'");
                    break;

                // This case passes only aId, with no pid.
                case "TaskPredprocesses":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ActivityPreprocesses.aspx?aId={row["EntityId"]}'");
                    break;

                // Risk hits use riskId for EntityId, while the list case passes only the project
                // id.
                case "RiskList":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/RiskList.aspx?pid={row["ProjectId"]}'");
                    break;

                case "Risk":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProjectRisk.aspx?pid={row["ProjectId"]}&riskId={row["EntityId"]}'");
                    break;

                case "RiskTeamMembers":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/RiskUsers.aspx?pid={row["ProjectId"]}&riskId={row["EntityId"]}'");
                    break;

                case "RiskTask":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/RiskActivities.aspx?pid={row["ProjectId"]}&riskId={row["EntityId"]}'");
                    break;

                case "RiskNote":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/RiskUpdates.aspx?pid={row["ProjectId"]}&riskId={row["EntityId"]}'");
                    break;

                // Issue hits open the Problem pages, with EntityId passed as problemId.
                case "IssueList":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProblemList.aspx?pid={row["ProjectId"]}'");
                    break;

                case "Issue":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProjectProblem.aspx?pid={row["ProjectId"]}&problemId={row["EntityId"]}'");
                    break;

                case "IssueTeamMembers":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProblemUsers.aspx?pid={row["ProjectId"]}&problemId={row["EntityId"]}'");
                    break;

                case "IssueTask":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProblemActivities.aspx?pid={row["ProjectId"]}&problemId={row["EntityId"]}'");
                    break;

                case "IssueNote":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProblemUpdates.aspx?pid={row["ProjectId"]}&problemId={row["EntityId"]}'");
                    break;

                // Changes hits open the Alteration pages, with EntityId passed as alterationId.
                case "ChangesList":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/AlterationList.aspx?pid={row["ProjectId"]}'");
                    break;

                case "ChangesChange":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ProjectAlteration.aspx?pid={row["ProjectId"]}&alterationId={row["EntityId"]}'");
                    break;

                case "ChangesTeamMembers":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/AlterationUsers.aspx?pid={row["ProjectId"]}&alterationId={row["EntityId"]}'");
                    break;

                case "ChangesTask":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/AlterationActivities.aspx?pid={row["ProjectId"]}&alterationId={row["EntityId"]}'");
                    break;

                case "ChangesNotes":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/AlterationUpdates.aspx?pid={row["ProjectId"]}&alterationId={row["EntityId"]}'");
                    break;

                case "ExpenseList":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ExpenseList.aspx?pid={row["ProjectId"]}'");
                    break;

                // Milestones share the activity list page, with milestones=true added before the
                // project id.
                case "MilestoneList":
                    if (s != "") trRow.Attributes.Add("onclick", "window.location='" + getVirtualPath() + $"/Pages/ActivityList.aspx?milestones=true&pid={row["ProjectId"]}'");
                    break;
            }
        }

        /// <summary>
        /// Handles the search button by running the query and rebinding the repeater, which then
        /// fires rptResult_ItemDataBound for each result row.
        /// </summary>
        protected void Search_Click(object sender, ImageClickEventArgs e)
        {
            string value = searchBox.Value;
            // An empty box skips the search, so the heading and the repeater keep whatever they
            // showed before.
            if (value != "")
            {
                // The search text is HTML-encoded before it becomes the heading, so markup typed
                // into the box is shown as text.
                ltrNaslov.Text = Server.HtmlEncode(value);

                // rptResult_ItemDataBound reads Name and EntityType from every row of this table,
                // and ProjectId and EntityId for most entity types, all by column name.
                DataTable results = SearchRepository.GetByProjectAndCriteria(value);

                // DataBind walks the table and creates one repeater item per row.
                rptResult.DataSource = results;
                rptResult.DataBind();
            }
        }
    }
}
