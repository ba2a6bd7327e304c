/*
 * Lists, links and unlinks the activities of one issue through a single page-level context.
 * Page_Load loads the issue into currentProblem on every request and sends the user to the error
 * page if it is missing or deactivated. Page_Load must run first because the grid and button
 * handlers read currentProblem. The edit permission decides whether btnAddActivity is disabled,
 * and both handlers check that flag again before they write anything. Adding saves a new
 * ProblemActivity only when no active link exists. Removing stamps a DeactivationDate on the link
 * and keeps the row.
 */
using System;
using System.Linq;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;

namespace GUI.Pages
{
    /// <summary>
    /// Activities tab of an issue (?pid&amp;problemId), named by ProblemNavigation: the activities linked to the issue
    /// (ActivityRepository.GetActivityByIssueId, which reads the active ProblemActivity links); an activity is linked
    /// once, and unlinked by deactivating its link.
    /// </summary>
    public partial class ProblemActivities : BasePage
    {
        protected GUI.Controls.ProblemNavigation ProblemNavigation;
        protected RadAutoCompleteBox radAddActivityAutocomplete;
        protected System.Web.UI.HtmlControls.HtmlButton btnAddActivity;
        protected RadGrid grdProblemActivities;
        /// <summary>
        /// One context for the whole request. The duplicate check and the unlink both query and
        /// save through it, so the unlink needs only one SaveChanges.
        /// </summary>
        private readonly ProjectManagementEntities entities = new ProjectManagementEntities();

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or unparseable problemId becomes 0 through GetValueOrDefault, and that id
            // is then passed to GetById.
            currentProblem = new ProblemRepository().GetById(GuiHelpers.ParseToLong(Request.QueryString["problemId"]).GetValueOrDefault());
            if (currentProblem == null || currentProblem.DeactivationDate != null)
            {
                // The return matters: without it the permission checks and the grid setup would
                // run against a null or deactivated issue.
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProccesDeactivated + "&deacproc=1");
                return;
            }
            // The two permission names are joined with a comma into one list, in the form
            // CheckPagePermission takes.
            CheckPagePermission(Permissions, PermissionConstants.ProjectProblemsView + "," + PermissionConstants.ProjectViewAll);
            btnAddActivity.Disabled = !GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.ProjectProblemsEdit);
            // The delete column follows the add button, so one edit permission governs both adding
            // and removing links.
            grdProblemActivities.MasterTableView.GetColumn("DeleteColumn").Visible = !btnAddActivity.Disabled;
        }

        protected void grdProblemActivities_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            grdProblemActivities.DataSource = new ActivityRepository().GetActivityByIssueId(currentProblem.Id);
        }

        protected void btnAddActivity_onserverclick(object source, EventArgs e)
        {
            foreach (AutoCompleteBoxEntry entry in radAddActivityAutocomplete.Entries)
            {
                // The entry value is taken as the activity id. long.Parse throws on a value that
                // is not a whole number.
                long activityId = long.Parse(entry.Value);
                // Checking Disabled here means a posted click from a user without edit permission
                // saves nothing. For example, with entries 5 and 7 where activity 5 already has an
                // active link, only 7 is saved.
                if (!btnAddActivity.Disabled && !entities.ProblemActivities.Any(pa => pa.ProblemId == currentProblem.Id && pa.ActivityId == activityId && pa.DeactivationDate == null))
                {
                    new GenericRepository<ProblemActivity>(LoggedUser).Save(new ProblemActivity { ProblemId = currentProblem.Id, ActivityId = activityId });
                }
            }
            grdProblemActivities.Rebind();
        }

        protected void grdProblemActivities_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.CommandName == RadGrid.DeleteCommandName && e.Item is GridDataItem && !btnAddActivity.Disabled)
            {
                // The grid's data key "Id" is the activity's id, not the link's id, so the links
                // are matched by issue and activity.
                long activityId = (long)e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                // Every active link for this pair gets the same deactivation time; normally there
                // is just one.
                foreach (var link in entities.ProblemActivities.Where(pa => pa.ProblemId == currentProblem.Id && pa.ActivityId == activityId && pa.DeactivationDate == null))
                {
                    link.DeactivationDate = DateTime.Now;
                }
                entities.SaveChanges();
                grdProblemActivities.Rebind();
            }
        }
    }
}
