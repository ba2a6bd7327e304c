/*
 * Builds a per-project dashboard of deadline counts for tasks, risks, problems, changes and
 * milestones. Page_Load takes the project from session, checks that the logged user may see it,
 * and redirects to the error page when they may not. It then buckets each item's due date relative
 * to today into four counts: due today, due soon, overdue or closed. The four counters are shared
 * and reused for each section, so they are written to that section's literals and reset to zero
 * before the next section counts.
 */
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Charting;
using Utilities.IO;
using Utilities.Text;

namespace GUI.Pages
{
    public partial class ProjectOverview : BasePage
    {
        public decimal Progress { get; set; }

        private ActivityRepository activityRepo = new ActivityRepository();

        private ProjectRepository projectRepo = new ProjectRepository();

        /// <summary>
        /// Each repository is created with the page instance, and Web Forms builds a new page
        /// instance for every request.
        /// </summary>
        private TaskRepository _taskRepository = new TaskRepository();
        private ProblemRepository _problemRepository = new ProblemRepository();
        private RiskRepository _riskRepository = new RiskRepository();
        private ActivityRepository _activityRepository = new ActivityRepository();
        private AlterationRepository _alterationRepository = new AlterationRepository();
        private ExpenseRepository _expenseRepository = new ExpenseRepository();

        protected void Page_Load(object sender, EventArgs e)
        {
            Project projectFromSess;

            // The session value is cast directly, so anything other than a Project stored under
            // this key throws here rather than reaching the null check.
            projectFromSess = (Project)Session["CurrentProject"];

            if (projectFromSess != null)
            {
                this.currentProject = projectFromSess;
                // Membership is looked up by user and project id through a fresh repository. The
                // lookup matters only for private projects and for users with the Konkurenca role.
                bool includesUser = new ProjectRepository().GetUserBelongsProjectById(this.LoggedUser.Id, this.currentProject.Id);

                // A non-member is sent to the error page if the project is private. Otherwise, a
                // non-member with the Konkurenca role gets the permission error, so each denial
                // shows its own message.
                if (!includesUser && this.currentProject.IsPrivate == true)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!includesUser && this.LoggedUser.RoleId == (int)RoleEnum.Konkurenca)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }

            if (projectFromSess != null)
            {
                this.currentProject = projectFromSess;

                // When the user, their project list or the project is missing, the else branch
                // logs and redirects instead of running the access checks.
                if (this.LoggedUser != null && this.LoggedUser.Projects != null &&
                    this.currentProject != null)
                {
                    // Access requires being on the project or holding ProjectViewAll, and also an
                    // unset DeactivationDate. The inner checks only run on failure, to pick which
                    // error to show.
                    if (!((BusinessLogicHelper.IsUserOnProject(this.currentProject, this.LoggedUser) ||
                           GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.ProjectViewAll)) &&
                          (this.currentProject.DeactivationDate == null)))
                    {
                        if (!BusinessLogicHelper.IsUserOnProject(this.currentProject, this.LoggedUser) &&
                            !GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.ProjectViewAll))
                        {
                            RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectNotAvailableForUser);
                        }

                        if (this.currentProject.DeactivationDate != null)
                        {
                            // The "&deac=1" suffix is appended to the deactivation message passed
                            // to the error page.
                            RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                        }

                        Session["ActivityBackLink"] = null;
                        // The back link is built from the pId query value; ASP.NET query string
                        // keys are case-insensitive, so "pId" and "pid" refer to the same
                        // parameter.
                        Session["ActivityBackLink"] = "/Pages/ProjectOverview.aspx?pid=" + Request.QueryString["pId"];
                    }
                }
                else
                {
                    Logger.LogException(new Exception(Resources.ProjectManagementUI
                        .Error_UserNotLoggedOrProjectDeactivated));
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedOrProjectDeactivated);
                }
            }
            else
            {
                // With no project in session, currentProject is cleared so the check below logs
                // and redirects.
                this.currentProject = null;
            }


            if (this.currentProject == null || this.currentProject.Id <= 0)
            {
                Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
            }

            // Milestones are filtered out here; they are counted separately from a second query at
            // the end.
            List<Activity> gettingAllActivities = _activityRepository.GetAllActiveByProjectId(this.currentProject.Id).Where(t => !t.IsMilestone).ToList();


            // Tasks for now
            int tasksToday = 0;
            int tasksSoon = 0;
            int tasksCritical = 0;
            int tasksFinished = 0;

            // Each open task lands in at most one date bucket, and the branch order decides which.
            // For example, with today the 10th, an end date of the 10th counts as today. An end
            // date of the 13th counts as soon if it is not after Date.GetFullDay(now + 7 days). An
            // end date of the 8th counts as critical.
            foreach (Activity task in gettingAllActivities)
            {
                if ((task.EndDate.Date == DateTime.Now.Date) && !task.IsClosed && !task.IsMilestone)
                {
                    tasksToday++;
                }
                else if (task.EndDate.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) &&
                         task.EndDate.Date > DateTime.Now.Date && !task.IsClosed && !task.IsMilestone)
                {
                    tasksSoon++;
                }
                else if (task.EndDate.Date < DateTime.Now.Date && !task.IsClosed && !task.IsMilestone)
                {
                    tasksCritical++;
                }

                // Finished is counted independently of the date chain. Every date branch requires
                // an open item, so a closed task adds only to finished.
                if (task.IsClosed && !task.IsMilestone)
                {
                    tasksFinished++;
                }
            }

            ltrTasksToday.Text = tasksToday.ToString();
            ltrTasksSoon.Text = tasksSoon.ToString();
            ltrTasksCritical.Text = tasksCritical.ToString();
            ltrTasksFinished.Text = tasksFinished.ToString();

            // Resetting is required because the same four counters are reused for the next
            // section. Without it, task counts would carry into the risk totals.
            tasksToday = 0;
            tasksSoon = 0;
            tasksCritical = 0;
            tasksFinished = 0;


            // Risks 
            List<Risk> risksList = _riskRepository.GetAllRisksByProjectId(this.currentProject.Id);
            if (risksList.Count > 0)
            {
                foreach (Risk risk in risksList)
                {
                    // Risks with no date or a DateTime.MinValue date are never bucketed by date,
                    // but a closed one is still counted as finished below.
                    if (risk.ResolveUntil != null && risk.ResolveUntil != DateTime.MinValue && !risk.IsClosed)
                    {
                        // Only the date part is compared, so any time on today's date falls in the
                        // today bucket.
                        if (risk.ResolveUntil.Value.Date == DateTime.Now.Date)
                        {
                            tasksToday++;
                        }
                        else if (risk.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) &&
                                 risk.ResolveUntil.Value.Date > DateTime.Now.Date && !risk.IsClosed)
                        {
                            tasksSoon++;
                        }
                        else if (risk.ResolveUntil.Value.Date < DateTime.Now.Date)
                        {
                            tasksCritical++;
                        }
                    }

                    if (risk.IsClosed)
                    {
                        tasksFinished++;
                    }
                }
            }

            // These risk literals receive only risk counts, because the counters were zeroed after
            // the task section.
            ltrRisksToday.Text = tasksToday.ToString();
            ltrRisksSoon.Text = tasksSoon.ToString();
            ltrRisksCritical.Text = tasksCritical.ToString();
            ltrRisksFinished.Text = tasksFinished.ToString();
            tasksToday = 0;
            tasksSoon = 0;
            tasksCritical = 0;
            tasksFinished = 0;

            // Problems
            List<Problem> problemList = _problemRepository.GetAllActiveByProjectId(this.currentProject.Id);
            // The problem list is null-checked before counting; a null or empty list leaves all
            // four problem counts at zero.
            if (problemList != null && problemList.Count > 0)
            {
                foreach (Problem problem in problemList)
                {
                    // The classification matches the risk section: an item needs a real date and
                    // must be open to be bucketed. Closed items are counted as finished whatever
                    // their date.
                    if (problem.ResolveUntil != null && problem.ResolveUntil != DateTime.MinValue && !problem.IsClosed)
                    {
                        if (problem.ResolveUntil.Value.Date == DateTime.Now.Date)
                        {
                            tasksToday++;
                        }
                        else if (problem.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) &&
                                 problem.ResolveUntil.Value.Date > DateTime.Now.Date && !problem.IsClosed)
                        {
                            tasksSoon++;
                        }
                        else if (problem.ResolveUntil.Value.Date < DateTime.Now.Date)
                        {
                            tasksCritical++;
                        }
                    }

                    if (problem.IsClosed)
                    {
                        tasksFinished++;
                    }
                }
            }

            ltrProblemsToday.Text = tasksToday.ToString();
            ltrProblemsSoon.Text = tasksSoon.ToString();
            ltrProblemsCritical.Text = tasksCritical.ToString();
            ltrProblemsFinished.Text = tasksFinished.ToString();
            tasksToday = 0;
            tasksSoon = 0;
            tasksCritical = 0;
            tasksFinished = 0;

            // Changes
            List<Alteration> changesList = _alterationRepository.GetAllActiveByUserAndProjectId(this.LoggedUser.Id, this.currentProject.Id);
            if (changesList != null && changesList.Count > 0)
            {
                foreach (Alteration change in changesList)
                {
                    // A change with a date before today and still open counts as critical. For
                    // example, a date of the 9th when today is the 10th.
                    if (change.ResolveUntil != null && change.ResolveUntil != DateTime.MinValue && !change.IsClosed)
                    {
                        if (change.ResolveUntil.Value.Date == DateTime.Now.Date)
                        {
                            tasksToday++;
                        }
                        else if (change.ResolveUntil.Value.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) &&
                                 change.ResolveUntil.Value.Date > DateTime.Now.Date && !change.IsClosed)
                        {
                            tasksSoon++;
                        }
                        else if (change.ResolveUntil.Value.Date < DateTime.Now.Date)
                        {
                            tasksCritical++;
                        }
                    }

                    if (change.IsClosed)
                    {
                        tasksFinished++;
                    }
                }
            }

            ltrChangesToday.Text = tasksToday.ToString();
            ltrChangesSoon.Text = tasksSoon.ToString();
            ltrChangesCritical.Text = tasksCritical.ToString();
            ltrChangesFinished.Text = tasksFinished.ToString();
            tasksToday = 0;
            tasksSoon = 0;
            tasksCritical = 0;
            tasksFinished = 0;

            // Milestones
            foreach (Activity activity in _activityRepository.GetAllActiveByProjectId(this.currentProject.Id))
            {
                if ((activity.EndDate.Date == DateTime.Now.Date) && !activity.IsClosed && activity.IsMilestone)
                {
                    tasksToday++;
                }
                else if (activity.EndDate.Date <= Date.GetFullDay(DateTime.Now.AddDays(7)) &&
                         activity.EndDate.Date > DateTime.Now.Date && !activity.IsClosed && activity.IsMilestone)
                {
                    tasksSoon++;
                }
                else if (activity.EndDate.Date < DateTime.Now.Date && !activity.IsClosed && activity.IsMilestone)
                {
                    tasksCritical++;
                }

                // A closed milestone counts as finished regardless of its end date.
                if (activity.IsClosed && activity.IsMilestone)
                {
                    tasksFinished++;
                }
            }

            // Nothing resets the counters after this section because it is the last one filled.
            ltrMilestonesToday.Text = tasksToday.ToString();
            ltrMilestonesSoon.Text = tasksSoon.ToString();
            ltrMilestonesCritical.Text = tasksCritical.ToString();
            ltrMilestonesFinished.Text = tasksFinished.ToString();
        }
    }
}
