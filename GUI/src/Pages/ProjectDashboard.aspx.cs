/*
 * Builds the project dashboard on every load from the project stored in session under
 * "CurrentProject". Page_Load first runs access checks on the logged user, the project's privacy,
 * membership, the ProjectViewAll permission and deactivation, and sends the user to the error page
 * when one fails. It then queries the repository fields in turn and fills literals, labels and
 * three Telerik charts. These show priority counts for tasks, problems, risks, changes and
 * milestones, time cost, an expense bar chart and a donut by type, an activity status pie, and a
 * budget usage line. Later blocks reuse totals computed by earlier ones, so the order of the
 * sections matters.
 */
using GUI.Helpers;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Resources;
using System.Drawing;
using Telerik.Web.UI.HtmlChart;
using Telerik.Web.UI.HtmlChart.PlotArea;
using Telerik.Web.UI.HtmlChart.PlotArea.Series;
using Telerik.Web.UI;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class ProjectDashboard : GUI.Shared.BasePage
    {
        /// <summary>
        /// Overall project progress, set in Page_Load to the helper's value with two decimals kept;
        /// a zero result is stored as a plain 0.
        /// </summary>
        public decimal Progress { get; set; }
        #region Repositories
        /// <summary>
        /// Only used for the overall progress figure passed to
        /// BusinessLogicHelper.GetProjectProgress; every other activity query in Page_Load goes
        /// through _activityRepository.
        /// </summary>
        private ActivityRepository activityRepo = new ActivityRepository();
        private ProjectRepository projectRepo = new ProjectRepository();
        private TaskRepository _taskRepository = new TaskRepository();
        private ProblemRepository _problemRepository = new ProblemRepository();
        private RiskRepository _riskRepository = new RiskRepository();
        private ActivityRepository _activityRepository = new ActivityRepository();
        private AlterationRepository _alterationRepository = new AlterationRepository();
        /// <summary>
        /// Its active expenses feed the bar chart totals, the per-type donut and, through the
        /// planned and calculated sums, the budget usage line.
        /// </summary>
        private ExpenseRepository _expenseRepository = new ExpenseRepository();
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // A null entry leaves currentProject null, which the project-required check after the
            // access block then handles.
            Project projectData = (Project)Session["CurrentProject"];
            if (projectData != null)
            {
                currentProject = projectData;
                if (currentProject.Id > 0)
                {
                    // Membership is looked up once for both branches: a private project rejects
                    // any non-member, while a public project rejects a non-member only when the
                    // user has the external user role.
                    var userInProject = projectRepo.GetUserBelongsProjectById(this.LoggedUser.Id, this.currentProject.Id);

                    if (currentProject.IsPrivate)
                    {
                        if (!userInProject && currentProject.IsPrivate)
                            RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                    }
                    else
                    {
                        if (!userInProject && this.LoggedUser.RoleId == (long)ERole.ExternalUser)
                            RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                    }

                }

                // This second gate needs a logged user with a loaded Projects collection; if
                // either is missing, the failure is logged and the user is redirected instead.
                if ((this.LoggedUser != null) && (this.LoggedUser.Projects != null) && (currentProject != null))
                {
                    // The outer test is true when the user is neither on the project nor holds
                    // ProjectViewAll, or when the project has a DeactivationDate; the inner tests
                    // then choose the message, and both can match on the same request.
                    if (!(BusinessLogicHelper.IsUserOnProject(this.currentProject, this.LoggedUser)
                        || GuiHelpers.UserHasPermissions(this.Permissions, PermissionConstants.ProjectViewAll))
                        || this.currentProject.DeactivationDate != null)
                    {
                        if (!BusinessLogicHelper.IsUserOnProject(this.currentProject, this.LoggedUser)
                            && !GuiHelpers.UserHasPermissions(this.Permissions, PermissionConstants.ProjectViewAll))
                        {
                            RedirectToErrorPage(ProjectManagementUI.Error_ProjectNotAvailableForUser);
                        }

                        if (this.currentProject.DeactivationDate != null)
                        {
                            // The "&deac=1" suffix is appended to the message text handed to
                            // RedirectToErrorPage, marking the deactivated case apart from the
                            // other errors.
                            RedirectToErrorPage(ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                        }
                    }

                    Session["ActivityBackLink"] = null;
                    // Stores a link back to this dashboard with the current pid under
                    // ActivityBackLink, overwritten on each load that passes the checks.
                    Session["ActivityBackLink"] = "/Pages/ProjectDashboard.aspx?pid=" + this.currentProject.Id;
                }
                else
                {
                    Utilities.IO.Logger.LogException(new Exception(Resources.ProjectManagementUI.Error_UserNotLoggedOrProjectDeactivated));
                    RedirectToErrorPage(ProjectManagementUI.Error_UserNotLoggedOrProjectDeactivated);
                }
            }
            else
            {
                this.currentProject = null;
            }

            // Covers both an empty session and a project whose Id is not positive, since the
            // membership checks above ran only for a positive Id.
            if (currentProject == null || currentProject.Id <= 0)
            {
                Utilities.IO.Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
            }

            var value = BusinessLogicHelper.GetProjectProgress(currentProject.Id, activityRepo);
            // The value is formatted to two decimals and parsed back, so 45.678 becomes the string
            // "45.68" and then the decimal 45.68.
            Progress = value == 0 ? 0 : Convert.ToDecimal(string.Format("{0:0.00}", value));

            var taskNormalCount = 0;
            var taskImportantCount = 0;
            var taskLowCount = 0;
            // Project-wide active activities that have a priority and are not milestones; unlike
            // the later sections, this query is not given the logged user's id.
            List<Activity> tasks = _activityRepository.GetAllActiveByProjectId(currentProject.Id, false).Where(t => t.PriorityId != null && t.IsMilestone == false).ToList();
            if (tasks != null && tasks.Count() > 0)
            {
                foreach (var task in tasks)
                {
                    // Counts follow Enumerators.Priority; a PriorityId matching none of High,
                    // Normal or Low adds to no counter.
                    if (task.PriorityId == (int)Enumerators.Priority.High)
                    {
                        taskImportantCount++;
                    }
                    else if (task.PriorityId == (int)Enumerators.Priority.Normal)
                    {
                        taskNormalCount++;
                    }
                    else if (task.PriorityId == (int)Enumerators.Priority.Low)
                    {
                        taskLowCount++;
                    }
                }
            }

            ltrTasksLow.Text = taskLowCount.ToString();
            ltrTasksNormal.Text = taskNormalCount.ToString();
            ltrTasksHigh.Text = taskImportantCount.ToString();


            taskNormalCount = 0;
            taskLowCount = 0;
            taskImportantCount = 0;

            // PROBLEMS
            var problemNormalCount = 0;
            var problemImportantCount = 0;
            var problemLowCount = 0;
            // Problems are fetched for the logged user and the project and bucketed on their
            // Priority field with the same enumerator values as tasks.
            List<Problem> problems = _problemRepository.GetAllProblemsByUserIdAndProject(LoggedUser.Id, currentProject.Id);
            if (problems != null && problems.Count > 0)
            {
                foreach (var problem in problems)
                {
                    if (problem.Priority == (int)Enumerators.Priority.High)
                    {
                        problemImportantCount++;
                    }
                    else if (problem.Priority == (int)Enumerators.Priority.Normal)
                    {
                        problemNormalCount++;
                    }
                    else if (problem.Priority == (int)Enumerators.Priority.Low)
                    {
                        problemLowCount++;
                    }
                }
            }
            ltrProblemsNormal.Text = problemNormalCount.ToString();
            ltrProblemsLow.Text = problemLowCount.ToString();
            ltrProblemsHigh.Text = problemImportantCount.ToString();

            problemNormalCount = 0;
            problemLowCount = 0;
            problemImportantCount = 0;


            // RISKS
            var riskNormalCount = 0;
            var riskImportantCount = 0;
            var riskLowCount = 0;
            var riskCount = 0;
            // riskCount is the full list size, so risks with a null or unmatched Influence count
            // toward it but not toward the split; five risks with one null Influence show 5
            // against subtotals summing to 4.
            List<Risk> risks = _riskRepository.GetAllActiveByUserAndProjectId(LoggedUser.Id, currentProject.Id);
            if (risks != null && risks.Count > 0)
            {
                riskCount = risks.Count;
                foreach (var risk in risks)
                {
                    if (risk.Influence != null)
                    {
                        // Raw values are compared here rather than the Priority enumerator: 2 goes
                        // to low, 3 to normal and 1 to high.
                        if (risk.Influence.Value == 2)
                        {
                            riskLowCount++;
                        }
                        else if (risk.Influence.Value == 3)
                        {
                            riskNormalCount++;
                        }
                        else if (risk.Influence.Value == 1)
                        {
                            riskImportantCount++;
                        }
                    }
                }
            }
            ltrNumberOfRisks.Text = riskCount.ToString();
            ltrRisksLow.Text = riskLowCount.ToString();
            ltrRisksNormal.Text = riskNormalCount.ToString();
            ltrRisksHigh.Text = riskImportantCount.ToString();

            riskCount = 0;
            riskNormalCount = 0;
            riskLowCount = 0;
            riskImportantCount = 0;


            // CHANGES
            var changesNormalCount = 0;
            var changesImportantCount = 0;
            var changesLowCount = 0;
            var changesCount = 0;
            // Changes use the same raw mapping on Priority (2 low, 3 normal, 1 high), and their
            // total likewise includes items with no priority.
            List<Alteration> alterations = _alterationRepository.GetAllActiveByUserAndProjectId(LoggedUser.Id, currentProject.Id);
            if (alterations != null && alterations.Count > 0)
            {
                changesCount = alterations.Count;
                foreach (var change in alterations)
                {
                    if (change.Priority != null)
                    {
                        if (change.Priority.Value == 2)
                        {
                            changesLowCount++;
                        }
                        else if (change.Priority.Value == 3)
                        {
                            changesNormalCount++;
                        }
                        else if (change.Priority.Value == 1)
                        {
                            changesImportantCount++;
                        }
                    }
                }
            }
            ltrNumberOfChanges.Text = changesCount.ToString();
            ltrChangesLow.Text = changesLowCount.ToString();
            ltrChangesNormal.Text = changesNormalCount.ToString();
            ltrChangesHigh.Text = changesImportantCount.ToString();

            changesCount = 0;
            changesNormalCount = 0;
            changesLowCount = 0;
            changesImportantCount = 0;


            // ACTIVITIES (Milestones)
            var milestoneNormalCount = 0;
            var milestoneImportantCount = 0;
            var milestoneLowCount = 0;
            var milestoneCount = 0;
            // The true argument selects milestones for the user and project; PriorityId is
            // bucketed with the same raw 2, 3, 1 mapping as risks and changes.
            List<Activity> milestones = _activityRepository.GetAllActiveByUserAndProjectIdForDashboard(LoggedUser.Id, currentProject.Id, true);
            if (milestones != null && milestones.Count > 0)
            {
                milestoneCount = milestones.Count;
                foreach (var milestone in milestones)
                {
                    if (milestone.PriorityId != null)
                    {
                        if (milestone.PriorityId.Value == 2)
                        {
                            milestoneLowCount++;
                        }
                        else if (milestone.PriorityId.Value == 3)
                        {
                            milestoneNormalCount++;
                        }
                        else if (milestone.PriorityId.Value == 1)
                        {
                            milestoneImportantCount++;
                        }
                    }
                }
            }
            ltrNumberOfMilestones.Text = milestoneCount.ToString();
            ltrMilestonesLow.Text = milestoneLowCount.ToString();
            ltrMilestonesNormal.Text = milestoneNormalCount.ToString();
            ltrMilestonesHigh.Text = milestoneImportantCount.ToString();


            decimal totalTimeCost = 0;
            decimal unPaid = 0;
            // Time entries come from the project's own TimeUses collection, with deactivated
            // entries dropped.
            List<TimeUse> time = currentProject.TimeUses.Where(p => p.DeactivationDate == null).ToList();
            if (time != null && time.Count > 0)
            {
                foreach (TimeUse item in time)
                {
                    // Only an explicit false counts as unpaid; a null Payable is treated as
                    // payable. Amounts 100 (false), 50 (null) and 30 (true) give total 180, unpaid
                    // 100, payable 80.
                    if (item.Payable != null)
                    {
                        if (item.Payable == false)
                        {
                            unPaid += item.Amount;
                        }
                    }
                    totalTimeCost += item.Amount;
                }
            }

            // Time cost
            lblTotal.Text = string.Format("{0} {1}", currentProject.Currency.Symbol, totalTimeCost);
            lblUnpayable.Text = string.Format("{0} {1}", currentProject.Currency.Symbol, unPaid);
            lblPayable.Text = string.Format("{0} {1}", currentProject.Currency.Symbol, (totalTimeCost - unPaid));

            // Expenses
            var expenses = _expenseRepository.GetAllActiveByProjectId(currentProject.Id);
            decimal calculatedPrice = 0;
            decimal plannedPrice = 0;
            // A project without a price uses a budget of 0, which later also makes the spent
            // percentage 0.
            var budget = currentProject.ProjectPrice ?? 0;

            if (expenses != null && expenses.Count > 0)
            {
                foreach (Expense expense in expenses)
                {
                    // IsPlanned true goes to the planned sum; false or null goes to the calculated
                    // sum, so each expense lands in exactly one of them.
                    if (expense.IsPlanned != null && expense.IsPlanned.Value)
                    {
                        plannedPrice += expense.Price ?? 0;
                    }
                    else if (expense.IsPlanned == null || expense.IsPlanned == false)
                    {
                        calculatedPrice += expense.Price ?? 0;
                    }
                }
            }

            BarChart.PlotArea.YAxis.TitleAppearance.Text = currentProject.Currency.Display;
            // The axis gets 5000 of headroom over the largest bar, so calculated 12000, planned
            // 8000 and budget 20000 give a maximum of 25000.
            BarChart.PlotArea.YAxis.MaxValue = Math.Max(Math.Max(calculatedPrice, plannedPrice), budget) + 5000;

            BarSeries barSeries = new BarSeries();
            barSeries.LabelsAppearance.Position = BarColumnLabelsPosition.OutsideEnd;
            barSeries.LabelsAppearance.DataFormatString = "{0}" + currentProject.Currency.Display;
            barSeries.TooltipsAppearance.DataFormatString = "{0}" + currentProject.Currency.Display;

            // Bars are added in a fixed order: calculated expenses, planned expenses, then budget,
            // each with its own color.
            barSeries.SeriesItems.Add(new CategorySeriesItem(calculatedPrice, ColorTranslator.FromHtml("#45a51c")));
            barSeries.SeriesItems.Add(new CategorySeriesItem(plannedPrice, ColorTranslator.FromHtml("#F1C40F")));
            barSeries.SeriesItems.Add(new CategorySeriesItem(budget, ColorTranslator.FromHtml("#659be0")));
            BarChart.PlotArea.Series.Add(barSeries);

            Dictionary<string, decimal> expensesDict = new Dictionary<string, decimal>();

            // Expense types are read through a generic repository built with the logged user, and
            // each becomes a donut category.
            Repository.GenericRepository<ProjectManagement.Model.EntityDataModel.ExpenseType> expenseRepo = new Repository.GenericRepository<ProjectManagement.Model.EntityDataModel.ExpenseType>(LoggedUser);
            List<ExpenseType> expenseTypes = expenseRepo.GetAllActive();
            if (expenseTypes != null && expenseTypes.Count > 0)
            {
                foreach (ExpenseType type in expenseTypes)
                {
                    // Types with an empty localized name get no slot; two active types sharing one
                    // name would make Add throw on the second.
                    if (type.NameLocalized != string.Empty)
                    {
                        expensesDict.Add(type.NameLocalized, 0);
                    }
                }
            }

            // Keys are copied into a list because writing dictionary values while enumerating its
            // Keys collection would invalidate the enumerator.
            List<string> keys = new List<string>(expensesDict.Keys);
            if (expenses != null && expenses.Count > 0)
            {
                noData1.Visible = false;
                foreach (Expense expense in expenses)
                {
                    foreach (string key in keys)
                    {
                        // Expenses are matched to slots by localized type name, planned and
                        // calculated alike; one whose type has no slot adds to none.
                        if (key == expense.ExpenseType.NameLocalized)
                        {
                            expensesDict[key] = expensesDict[key] + (expense.Price ?? 0);
                        }
                    }
                }
            }
            else
            {
                // With no expenses the donut is hidden and the no-data panel shown, though an
                // empty series is still attached below.
                donutChartExpenses.Visible = false;
                noData1.Visible = true;
            }

            DonutSeries donutSeries = new DonutSeries();
            donutSeries.StartAngle = 90;
            donutSeries.LabelsAppearance.Visible = true;
            donutSeries.LabelsAppearance.Position = PieAndDonutLabelsPosition.OutsideEnd;
            donutSeries.TooltipsAppearance.DataFormatString = "{0}" + currentProject.Currency.Display;

            foreach (KeyValuePair<string, decimal> item in expensesDict)
            {
                // Types whose total is zero or below produce no slice, so only categories with
                // spending appear.
                if (item.Value > 0)
                {
                    PieSeriesItem pieSeries = new PieSeriesItem();
                    pieSeries.Y = item.Value;
                    pieSeries.Name = item.Key;
                    pieSeries.Exploded = false;
                    donutSeries.SeriesItems.Add(pieSeries);
                }
            }
            donutChartExpenses.PlotArea.Series.Add(donutSeries);


            // Acitivies (4th tile)
            int nonStartedCount = 0;
            int startedCount = 0;
            int finishedCount = 0;
            decimal nonStartedPercent = 0;
            decimal startedPercent = 0;
            decimal finisehdPercent = 0;

            // All active activities of the project, milestones included, feed the status pie.
            List<Activity> activities = _activityRepository.GetAllActiveByProjectIdAll(currentProject.Id);
            if (activities != null && activities.Count > 0)
            {
                noData2.Visible = false;
                foreach (Activity activity in activities)
                {
                    // The three buckets do not overlap; a null or 0 Progress is non-started, a
                    // value strictly between 0 and 100 is started, and exactly 100 is finished, so
                    // values outside 0 to 100 count in none.
                    if (activity.Progress == null || activity.Progress == 0)
                    {
                        nonStartedCount++;
                    }

                    if (activity.Progress != null && activity.Progress > 0 && activity.Progress < 100)
                    {
                        startedCount++;
                    }

                    if (activity.Progress != null && activity.Progress == 100)
                    {
                        finishedCount++;
                    }
                }
                // Integer division truncates before the decimal conversion, so one activity in
                // each bucket out of three gives 33, 33 and 33, summing to 99 rather than 100.
                nonStartedPercent = (100 * nonStartedCount) / activities.Count;
                startedPercent = (100 * startedCount) / activities.Count;
                finisehdPercent = (100 * finishedCount) / activities.Count;
            }
            else
            {
                pieActivities.Visible = false;
                noData2.Visible = true;
            }

            PieSeries pieSeriesActivities = new PieSeries();
            pieSeriesActivities.StartAngle = 90;
            pieSeriesActivities.LabelsAppearance.DataFormatString = "{0} %";
            pieSeriesActivities.LabelsAppearance.Position = PieAndDonutLabelsPosition.OutsideEnd;
            pieSeriesActivities.TooltipsAppearance.DataFormatString = "{0} %";

            // Slices are added in the order non-started, started, finished, with labels taken from
            // the UI resources.
            pieSeriesActivities.SeriesItems.Add(nonStartedPercent, ColorTranslator.FromHtml("#45a51c"), ProjectManagementUI.UI_NonStartedActivities);
            pieSeriesActivities.SeriesItems.Add(startedPercent, ColorTranslator.FromHtml("#F1C40F"), ProjectManagementUI.UI_StartedActivities);
            pieSeriesActivities.SeriesItems.Add(finisehdPercent, ColorTranslator.FromHtml("#659be0"), ProjectManagementUI.UI_FinishedActivities);
            pieActivities.PlotArea.Series.Add(pieSeriesActivities);

            ltrNonStartedAct.Text = nonStartedCount.ToString();
            ltrStartedAct.Text = startedCount.ToString();
            ltrFinishedAct.Text = finishedCount.ToString();


            // Budged in the left
            decimal totalExpenses = 0;
            decimal payableTime = 0;
            decimal percent = 0;
            decimal projectBudget = 0;
            decimal resources = 0;
            // Total expenses reuse the planned and calculated sums, and payable time reuses the
            // time-cost totals from earlier sections.
            totalExpenses = calculatedPrice + plannedPrice;
            payableTime = totalTimeCost - unPaid;
            // A null resource cost from the repository is taken as 0.
            resources = projectRepo.GetAllActiveResourcesForActivityCostByPid(currentProject.Id) ?? 0;
            // Spent share is expenses plus payable time plus resources over budget, rounded to two
            // places: 3000, 500 and 1500 against a 10000 budget give 50.00; a zero budget gives 0.
            if (budget != 0)
                percent = Math.Round(((totalExpenses + payableTime + resources) / budget) * 100, 2);
            else
                percent = 0;

            lblTotalExp.Text = String.Format("{0} {1}", currentProject.Currency.Symbol, String.Format("{0:0.00}", totalExpenses));
            lblPayableTime.Text = String.Format("{0} {1}", currentProject.Currency.Symbol, payableTime);
            lblResources.Text = String.Format("{0} {1}", currentProject.Currency.Symbol, resources);

            // Shows the budget with two decimals followed by the spent percentage in brackets,
            // with the lexical item "UI_Spent" as the word after it.
            lblBudgetleft.Text = String.Format("{0} {1} {2} {3} {4} {5} {6}",
                                               currentProject.Currency.Symbol,
                                               String.Format("{0:0.00}", budget),
                                               "(",
                                               percent, " % ",
                                               GetLexicalItem("UI_Spent"),
                                               ")");
        }
    }
}
