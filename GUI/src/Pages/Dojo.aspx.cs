/*
 * Fills a project-overview dashboard once a user is logged in. Page_Load queries each repository
 * in turn and writes counts, sums and chart series into the page's literals, labels and Telerik
 * charts. It buckets activities, risks, problems, changes and milestones by due date into today,
 * next seven days, overdue and finished. It then totals expenses, budget, time use and resource
 * cost into a bar chart, a donut chart and cost labels. rptProjects_ItemDataBound runs separately
 * for each bound project row, showing its progress and linking to that project's dashboard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GUI.Shared;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using Telerik.Web.UI;
using Telerik.Web.UI.HtmlChart;
using Utilities.Text;
using String = System.String;

namespace GUI.Pages
{
    public partial class Dojo : BasePage
    {
        /// <summary>
        /// Each page instance builds its own repositories. _activityRepository is shared by the
        /// Activities and milestones regions and by the repeater handler's progress calculation.
        /// </summary>
        private ProjectRepository _projectRepository = new ProjectRepository();
        private ActivityRepository _activityRepository = new ActivityRepository();
        private RiskRepository _riskRepository = new RiskRepository();
        private ProblemRepository _problemRepository = new ProblemRepository();
        private AlterationRepository _alterationRepository = new AlterationRepository();
        private ExpenseRepository _expenseRepository = new ExpenseRepository();
        /// <summary>
        /// Stays empty when the session has no "lang" value, and is passed as-is to the project
        /// queries that take a language.
        /// </summary>
        private string language = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Clears the selected project and sets every back-link key to this page's path, so
            // each request to this page starts with no project chosen.
            Session["CurrentProject"] = null;
            Session["ActivityBackLink"] = null;
            Session["ActivityBackLink"] = "/Pages/Dojo.aspx";
            Session["AlterationBackLink"] = null;
            Session["AlterationBackLink"] = "/Pages/Dojo.aspx";
            Session["ProblemBackLink"] = null;
            Session["ProblemBackLink"] = "/Pages/Dojo.aspx";
            Session["RiskBackLink"] = null;
            Session["RiskBackLink"] = "/Pages/Dojo.aspx";
            if (Session["lang"] != null)
            {
                language = Session["lang"].ToString();
            }
            // All dashboard content is filled only for a logged-in user; otherwise every literal,
            // label and chart keeps whatever the markup gives it.
            if (LoggedUser != null)
            {
                var allUserActiveProject = _projectRepository.GetAllActiveByUser(LoggedUser.Id);
                var allActiveProject = _projectRepository.GetAllActive();
                var allProjectsArchived = _projectRepository.GetAllProjectsArchived(language);
                var allProjectsTotal = _projectRepository.GetAllProjects();
                var allProjectsActiveDone = _projectRepository.GetAllProjectsActiveDone(language);
                var allWorkingProjects = _projectRepository.GetAllWorkingProjects(language);
                var allLateProjects = _projectRepository.GetAllLateProjects(language);
                int AllWorkingProjects = 0;
                int AllDoneProjects = 0;
                int AllLateProjects = 0;
                var AllProjects = allProjectsTotal.Count();
                AllDoneProjects = allProjectsActiveDone.Count();
                AllWorkingProjects = allWorkingProjects.Count();
                AllLateProjects = allLateProjects.Count();
                ltrAllProjects.Text = allProjectsArchived.Count().ToString();
                ltrDoneProjects.Text = AllDoneProjects.ToString();
                ltrWorkingProjects.Text = AllWorkingProjects.ToString();
                ltrLateProjects.Text = AllLateProjects.ToString();
                #region Activities
                // Milestones are filtered out here and counted in the milestones region from a
                // second query, so each activity lands in exactly one of the two groups.
                var Activities = _activityRepository.GetAllActive().Where(t => !t.IsMilestone).ToList();
                int todayActivitiesCounter = 0;
                int soonActivitiesCounter = 0;
                int critActivitiesCounter = 0;
                int endActivitiesCounter = 0;
                foreach (var item in Activities)
                {
                    // The three branches are exclusive and need an open activity. With today being
                    // the 10th, an end date of the 10th counts as today, the 12th as soon, the 8th
                    // as critical. A date past the soon limit counts nowhere.
                    if (item.EndDate.Date == DateTime.Now.Date && !item.IsClosed && !item.IsMilestone)
                    {
                        todayActivitiesCounter++;
                    }
                    else if (item.EndDate.Date <= Utilities.Text.Date.GetFullDay(DateTime.Now.AddDays(7)) && item.EndDate.Date > DateTime.Now.Date && !item.IsClosed && !item.IsMilestone)
                    {
                        soonActivitiesCounter++;
                    }
                    else if (item.EndDate.Date < DateTime.Now.Date && !item.IsClosed && !item.IsMilestone)
                    {
                        critActivitiesCounter++;
                    }
                    // A separate if rather than another else branch: closed activities fail every
                    // branch above, so they are counted only here.
                    if (item.IsClosed && !item.IsMilestone)
                    {
                        endActivitiesCounter++;
                    }
                }
                ltrTasksToday.Text = todayActivitiesCounter.ToString();
                ltrTasksSoon.Text = soonActivitiesCounter.ToString();
                ltrTasksCritical.Text = critActivitiesCounter.ToString();
                ltrTasksFinished.Text = endActivitiesCounter.ToString();
                #endregion
                #region Risks
                // The counters are reused for each region and must be reset, or every region's
                // figures would include those of the regions before it.
                todayActivitiesCounter = 0;
                soonActivitiesCounter = 0;
                critActivitiesCounter = 0;
                endActivitiesCounter = 0;
                List<Risk> AllActiveProjectRisks = _riskRepository.GetAllRisks();
                if (AllActiveProjectRisks.Count > 0)
                {
                    foreach (var item in AllActiveProjectRisks)
                    {
                        // An open risk with a real due date is bucketed by date. A closed risk
                        // counts as finished whatever its date. An open risk with no date, or with
                        // DateTime.MinValue, is counted nowhere.
                        if (item.ResolveUntil != null && item.ResolveUntil != DateTime.MinValue && !item.IsClosed)
                        {
                            if (item.ResolveUntil.Value.Date == DateTime.Now.Date)
                            {
                                todayActivitiesCounter++;
                            }
                            else if (item.ResolveUntil.Value.Date <= Utilities.Text.Date.GetFullDay(DateTime.Now.AddDays(7)) && item.ResolveUntil.Value.Date > DateTime.Now.Date && !item.IsClosed)
                            {
                                soonActivitiesCounter++;
                            }
                            else if (item.ResolveUntil.Value.Date < DateTime.Now.Date)
                            {
                                critActivitiesCounter++;
                            }
                        }
                        else if (item.IsClosed)
                        {
                            endActivitiesCounter++;
                        }
                    }
                }

                ltrRisksToday.Text = todayActivitiesCounter.ToString();
                ltrRisksSoon.Text = soonActivitiesCounter.ToString();
                ltrRisksCritical.Text = critActivitiesCounter.ToString();
                ltrRisksFinished.Text = endActivitiesCounter.ToString();
                #endregion
                #region Problems
                todayActivitiesCounter = 0;
                soonActivitiesCounter = 0;
                critActivitiesCounter = 0;
                endActivitiesCounter = 0;
                var problems = _problemRepository.GetAllActiveProblems();
                // A null or empty list leaves all four problem counters at zero. Otherwise the
                // same date rules as for risks apply.
                if (problems != null)
                {
                    if (problems.Count > 0)
                    {
                        foreach (var item in problems)
                        {
                            if (item.ResolveUntil != null && item.ResolveUntil != DateTime.MinValue && !item.IsClosed)
                            {
                                if (item.ResolveUntil.Value.Date == DateTime.Now.Date)
                                {
                                    todayActivitiesCounter++;
                                }
                                else if (item.ResolveUntil.Value.Date <= Utilities.Text.Date.GetFullDay(DateTime.Now.AddDays(7)) && item.ResolveUntil.Value.Date > DateTime.Now.Date && !item.IsClosed)
                                {
                                    soonActivitiesCounter++;
                                }
                                else if (item.ResolveUntil.Value.Date < DateTime.Now.Date)
                                {
                                    critActivitiesCounter++;
                                }
                            }
                            else if (item.IsClosed)
                            {
                                endActivitiesCounter++;
                            }
                        }
                    }
                }
                ltrProblemsToday.Text = todayActivitiesCounter.ToString();
                ltrProblemsSoon.Text = soonActivitiesCounter.ToString();
                ltrProblemsCritical.Text = critActivitiesCounter.ToString();
                ltrProblemsFinished.Text = endActivitiesCounter.ToString();
                #endregion
                #region Alterations
                todayActivitiesCounter = 0;
                soonActivitiesCounter = 0;
                critActivitiesCounter = 0;
                endActivitiesCounter = 0;
                // Alterations are written to the Changes literals, using the same date and closed
                // rules as risks and problems.
                var alterations = _alterationRepository.GetAllActiveAlterations();
                if (alterations != null)
                {
                    if (alterations.Count > 0)
                    {
                        foreach (var item in alterations)
                        {
                            if (item.ResolveUntil != null && item.ResolveUntil != DateTime.MinValue && !item.IsClosed)
                            {
                                if (item.ResolveUntil.Value.Date == DateTime.Now.Date)
                                {
                                    todayActivitiesCounter++;
                                }
                                else if (item.ResolveUntil.Value.Date <= Utilities.Text.Date.GetFullDay(DateTime.Now.AddDays(7)) && item.ResolveUntil.Value.Date > DateTime.Now.Date && !item.IsClosed)
                                {
                                    soonActivitiesCounter++;
                                }
                                else if (item.ResolveUntil.Value.Date < DateTime.Now.Date)
                                {
                                    critActivitiesCounter++;
                                }
                            }
                            else if (item.IsClosed)
                            {
                                endActivitiesCounter++;
                            }
                        }
                    }
                }
                ltrChangesToday.Text = todayActivitiesCounter.ToString();
                ltrChangesSoon.Text = soonActivitiesCounter.ToString();
                ltrChangesCritical.Text = critActivitiesCounter.ToString();
                ltrChangesFinished.Text = endActivitiesCounter.ToString();
                #endregion
                #region milestones
                todayActivitiesCounter = 0;
                soonActivitiesCounter = 0;
                critActivitiesCounter = 0;
                endActivitiesCounter = 0;
                // The same rules as the Activities region, but every branch requires IsMilestone,
                // so ordinary activities from this unfiltered list are ignored.
                foreach (var item in _activityRepository.GetAllActive().ToList())
                {
                    if (item.EndDate.Date == DateTime.Now.Date && !item.IsClosed && item.IsMilestone)
                    {
                        todayActivitiesCounter++;
                    }
                    else if (item.EndDate.Date <= Utilities.Text.Date.GetFullDay(DateTime.Now.AddDays(7)) && item.EndDate.Date > DateTime.Now.Date && !item.IsClosed && item.IsMilestone)
                    {
                        soonActivitiesCounter++;
                    }
                    else if (item.EndDate.Date < DateTime.Now.Date && !item.IsClosed && item.IsMilestone)
                    {
                        critActivitiesCounter++;
                    }

                    if (item.IsClosed && item.IsMilestone)
                    {
                        endActivitiesCounter++;
                    }
                }
                ltrMilestonesToday.Text = todayActivitiesCounter.ToString();
                ltrMilestonesSoon.Text = soonActivitiesCounter.ToString();
                ltrMilestonesCritical.Text = critActivitiesCounter.ToString();
                ltrMilestonesFinished.Text = endActivitiesCounter.ToString();
                #endregion

                #region Chart
                // Only three counters are reset here; the chart and label code below uses none of
                // them.
                todayActivitiesCounter = 0;
                soonActivitiesCounter = 0;
                critActivitiesCounter = 0;


                var expenses = _expenseRepository.GetAllActive();
                var currencyDisplay = "";
                var currencySymbol = "";
                decimal plannedExpenses = 0;
                decimal realExpenses = 0;
                decimal budget = 0;
                // The budget sums only projects that are neither deactivated nor archived. A
                // project with no price adds zero. The unit
                // and symbol come from the last such project, so mixed currencies are added
                // together under one label.
                foreach (var item in _projectRepository.GetAllActive())
                {
                    if (!item.DeactivationDate.HasValue && !item.IsArchived)
                    {
                        budget += item.ProjectPrice ?? decimal.Zero;
                        currencyDisplay = item.Currency.Display;
                        currencySymbol = item.Currency.Symbol;
                    }
                }
                if (expenses != null)
                {
                    if (expenses.Count > 0)
                    {
                        foreach (var item in expenses)
                        {
                            // Only an explicit IsPlanned of true counts as planned. Both false and
                            // null fall through to real expenses, and a missing price adds zero.
                            if (item.IsPlanned.HasValue)
                            {
                                if (item.IsPlanned.Value)
                                {
                                    plannedExpenses = plannedExpenses + (item.Price ?? decimal.Zero);
                                    continue;
                                }
                            }
                            realExpenses = realExpenses + (item.Price ?? decimal.Zero);
                        }
                    }
                }

                BarChart.PlotArea.YAxis.TitleAppearance.Text = currencyDisplay;
                // The axis top is the largest bar plus 5000 of headroom. With real 12000, planned
                // 8000 and budget 20000 it becomes 25000.
                BarChart.PlotArea.YAxis.MaxValue = Math.Max(Math.Max(realExpenses, plannedExpenses), budget) + 5000;

                BarSeries barSeries = new BarSeries();
                barSeries.LabelsAppearance.Position = BarColumnLabelsPosition.OutsideEnd;
                barSeries.LabelsAppearance.DataFormatString = "{0}" + currencyDisplay;
                barSeries.TooltipsAppearance.DataFormatString = "{0}" + currencyDisplay;
                // Three bars in a fixed order: real expenses in green, planned expenses in yellow,
                // budget in blue. All carry the currency display text from the budget loop.
                barSeries.SeriesItems.Add(new CategorySeriesItem(realExpenses, ColorTranslator.FromHtml("#45a51c")));
                barSeries.SeriesItems.Add(new CategorySeriesItem(plannedExpenses, ColorTranslator.FromHtml("#F1C40F")));
                barSeries.SeriesItems.Add(new CategorySeriesItem(budget, ColorTranslator.FromHtml("#659be0")));
                BarChart.PlotArea.Series.Add(barSeries);


                //organize chart data for type expenses
                Dictionary<string, decimal> dictType = new Dictionary<string, decimal>();
                // Every active expense type with a non-empty localized name starts at zero.
                // Expenses whose type name matches no key add to no slice.
                var expenseType = new GenericRepository<ExpenseType>(LoggedUser).GetAllActive();
                if (expenseType != null)
                {
                    if (expenseType.Count > 0)
                    {
                        foreach (var item in expenseType)
                        {
                            // Types with an empty localized name get no slice. Two types with the
                            // same non-empty name share one slice.
                            if (item.NameLocalized != string.Empty)
                            {
                                dictType[item.NameLocalized] = decimal.Zero;
                            }
                        }
                    }
                }
                // Looping over a separate list of keys lets the loop write into dictType without
                // enumerating the dictionary it is changing.
                var notes = new List<string>(dictType.Keys);
                if (expenses != null && expenses.Count > 0)
                {
                    // With at least one expense the no-data marker is hidden. Planned and real
                    // expenses are both added to their type's slice.
                    noData1.Visible = false;
                    foreach (var item in expenses)
                    {
                        foreach (var ite in notes)
                        {
                            // Each expense is matched to a slice by comparing localized names. Two
                            // types with the same name therefore sum into one slice.
                            if (ite == item.ExpenseType.NameLocalized)
                            {
                                dictType[ite] = dictType[ite] + (item.Price ?? decimal.Zero);
                            }
                        }
                    }

                }
                else
                {
                    // With no expenses the donut is hidden and the no-data marker shown. The
                    // series below is still built, but all its values are zero.
                    donutChartExpenses.Visible = false;
                    noData1.Visible = true;
                }
                var donutSeriesNote2 = new DonutSeries();
                donutSeriesNote2.StartAngle = 90;
                donutSeriesNote2.LabelsAppearance.Visible = true;
                donutSeriesNote2.LabelsAppearance.Position = PieAndDonutLabelsPosition.OutsideEnd;
                donutSeriesNote2.TooltipsAppearance.DataFormatString = "{0}" + currencyDisplay;
                foreach (var item in dictType)
                {
                    // Types whose expenses total zero get no slice, so the donut shows only types
                    // that have spending.
                    if (item.Value > decimal.Zero)
                    {
                        PieSeriesItem seriesItem = new PieSeriesItem();
                        seriesItem.Y = item.Value;
                        seriesItem.Name = item.Key;
                        seriesItem.Exploded = false;
                        donutSeriesNote2.SeriesItems.Add(seriesItem);
                    }

                }
                donutChartExpenses.PlotArea.Series.Add(donutSeriesNote2);
                #endregion

                #region label

                /// START labele
                decimal timeUsesPayableAmount = 0;
                decimal timeUsesUnpayableAmount = 0;
                int hour = 0;
                int minute = 0;
                decimal time = 0;
                decimal minutes = 0;
                foreach (var item in _projectRepository.GetAllActive())
                {
                    // Only time entries that are not deactivated and whose project is not archived
                    // are counted.
                    var lstTimeUse = item.TimeUses.Where(p => p.DeactivationDate == null && p.Project.IsArchived == false).ToList();
                    if (lstTimeUse != null && lstTimeUse.Count > 0)
                    {
                        foreach (var itemTimeUse in lstTimeUse)
                        {
                            // An entry is unpayable only when Payable is explicitly false. A null
                            // Payable is treated like payable.
                            if (itemTimeUse.Payable.HasValue)
                            {
                                if (!itemTimeUse.Payable.Value)
                                {
                                    timeUsesUnpayableAmount = timeUsesUnpayableAmount + itemTimeUse.Amount;
                                }
                            }
                            // This sum takes every entry, unpayable ones included. It is the
                            // total, and the payable share is this minus the unpayable sum.
                            timeUsesPayableAmount = timeUsesPayableAmount + itemTimeUse.Amount;
                            hour = hour + (int)itemTimeUse.Hours;
                            minute = minute + (int)itemTimeUse.Minutes;
                            // Hours and minutes are summed separately, then minutes carry into
                            // hours. With 3h50 and 2h25: hour=5, minute=75, 75/60=1 and 75%60=15,
                            // giving 6 hours 15 minutes. The casts drop any fraction of an hour or
                            // minute.
                            int minutesConvert = minute / 60;
                            int minutesConvertS = minute % 60;

                            // Recomputed after every entry, so after the loops it reflects all
                            // entries. With no entries both stay 0.
                            time = Convert.ToDecimal(hour + minutesConvert);
                            minutes = Convert.ToDecimal(minutesConvertS);
                        }
                    }
                }
                // Total shows all time-use amounts, Unpayable the explicitly unpayable ones, and
                // Payable the difference. Each is followed by the currency symbol from the budget
                // loop.
                lblTotal.Text = String.Format("{0} {1}", timeUsesPayableAmount, currencySymbol);
                lblUnpayable.Text = String.Format("{0} {1}", timeUsesUnpayableAmount, currencySymbol);
                lblPayable.Text = String.Format("{0} {1}", timeUsesPayableAmount - timeUsesUnpayableAmount, currencySymbol);
                Label1.Text = String.Format("{0} {1}", time, GetLexicalItem("Common_Hours"));
                Label2.Text = String.Format("{0} {1}", minutes, GetLexicalItem("Common_Minutes"));

                decimal costPlanedResource = 0;
                decimal costRealResource = 0;
                // Both resource costs are summed over all active projects by separate per-project
                // queries, and a null result adds zero.
                foreach (var item in _projectRepository.GetAllActive())
                {
                    costPlanedResource = costPlanedResource + (_projectRepository.GetActivePlanedResourceCostByProjectId(item.Id) ?? 0);
                    costRealResource = costRealResource + (_projectRepository.GetAllActiveResourcesForActivityCostByPid(item.Id) ?? 0);
                }
                decimal availableBudgetPrecentage = 0;
                // Spent share = (planned + real expenses + payable time + real resource cost) /
                // budget * 100, rounded to 2 places. With budget 20000 and 3000+2000+1000+4000
                // spent, it is 50.00. A zero budget gives 0 instead of dividing by zero.
                if (budget != 0)
                {
                    availableBudgetPrecentage = Math.Round((plannedExpenses + realExpenses + (timeUsesPayableAmount - timeUsesUnpayableAmount) + costRealResource) / budget * 100, 2);
                }
                else
                {
                    availableBudgetPrecentage = decimal.Zero;
                }
                // Expense and resource totals are shown with two decimals. The payable time amount
                // is shown as the decimal formats itself.
                lblTotalExp.Text = string.Format("{0} {1}", string.Format("{0:0.00}", plannedExpenses + realExpenses), currencySymbol);
                lblPayableTime.Text = string.Format("{0} {1}", timeUsesPayableAmount - timeUsesUnpayableAmount, currencySymbol);
                lblResources.Text = string.Format("{0} {1}", string.Format("{0:0.00}", costRealResource), currencySymbol);
                // Builds "symbol budget ( pct  %  word )". The explicit spaces in the " % "
                // argument plus the separators give double spaces around the percent sign.
                lblBudgetleft.Text = string.Format("{0} {1} {2} {3} {4} {5} {6}", currencySymbol, string.Format("{0:0.00}", budget), "(", availableBudgetPrecentage, " % ", GetLexicalItem("UI_Spent"), ")");
                /// END labele
                #endregion
            }
        }

        protected void rptProjects_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows are handled. Header, footer and separator items have no Project in
            // DataItem.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                HtmlAnchor lnk = (HtmlAnchor)e.Item.FindControl("lnkProject");
                Literal ltrLinkName = (Literal)e.Item.FindControl("ltrLinkName");
                HtmlGenericControl li = (HtmlGenericControl)e.Item.FindControl("liItem");
                HtmlGenericControl span = (HtmlGenericControl)e.Item.FindControl("spanPercent");
                Project item = e.Item.DataItem as Project;
                decimal percent = GUI.Helpers.BusinessLogicHelper.GetProjectProgress(item.Id, _activityRepository);
                // The progress is first formatted to two decimals, parsed back and then rounded to
                // a whole number: 45.678 becomes "45.68" and then 46. Math.Round's default rounds
                // midpoints to even, so 20.50 shows as 20.
                decimal finalPercentValue = percent != decimal.Zero ? Math.Round(Convert.ToDecimal(string.Format("{0:0.00}", percent)), 0) : decimal.Zero;
                // Each row links to the project dashboard, with the project id in the pid query
                // value.
                lnk.HRef = getVirtualPath() + "/Pages/ProjectDashboard.aspx?pid=" + item.Id.ToString();
                ltrLinkName.Text = item.Name;
                span.InnerText = finalPercentValue.ToString() + "%";
                // At 20% or less the span's class is replaced with the red style. Above that it
                // keeps the class from the markup.
                if (finalPercentValue <= (decimal)20)
                {
                    span.Attributes.Remove("class");
                    span.Attributes.Add("class", "dash-pr-percent red");
                }
            }
        }



    }
}
