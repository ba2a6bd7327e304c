/*
 * Builds the signed-in user's dashboard. It binds the user's active projects to a repeater, and
 * rptProjects_ItemDataBound turns each row into a link with a progress badge. It counts tasks,
 * milestones, risks, issues and changes into four buckets (due today, due soon, overdue, closed)
 * and writes each count into its own literal. Before any of that, on every request, it clears the
 * current project from session and points the four back-link session keys at this page. Any
 * exception is logged and swallowed, so the page still renders with whatever literals were filled
 * before the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using ProjectManagement.Model;
using GUI.Shared;
using Utilities.Text;
using GUI.Helpers;
using GUI.Pages;
using GUI.Pages.DashboardControls;

namespace GUI
{
    /// <summary>
    /// LoggedUser and getVirtualPath are used here but not declared in this class; they come from
    /// BasePage.
    /// </summary>
    public class Default : BasePage
    {
        protected Literal Literal31;
        protected Literal ltr1;
        protected Literal Literal1;
        /// <summary>
        /// Each ltr...Today/Soon/Critical/Finished literal receives one count as text in Page_Load,
        /// in the order today, soon, overdue, closed.
        /// </summary>
        protected Literal ltrTasksToday;
        protected Literal Literal2;
        protected Literal ltrTasksSoon;
        protected Literal Literal3;
        protected Literal ltrTasksCritical;
        protected Literal Literal23;
        protected Literal ltrTasksFinished;
        protected Literal Literal19;
        protected Literal Literal4;
        protected Literal ltrRisksToday;
        protected Literal Literal5;
        protected Literal ltrRisksSoon;
        protected Literal Literal6;
        protected Literal ltrRisksCritical;
        protected Literal Literal24;
        protected Literal ltrRisksFinished;
        protected Literal Literal20;
        protected Literal Literal9;
        protected Literal ltrProblemsToday;
        protected Literal Literal8;
        protected Literal ltrProblemsSoon;
        protected Literal Literal7;
        protected Literal ltrProblemsCritical;
        protected Literal Literal25;
        protected Literal ltrProblemsFinished;
        protected Literal Literal21;
        protected Literal Literal10;
        protected Literal ltrChangesToday;
        protected Literal Literal11;
        protected Literal ltrChangesSoon;
        protected Literal Literal12;
        protected Literal ltrChangesCritical;
        protected Literal Literal26;
        protected Literal ltrChangesFinished;
        protected Literal Literal14;
        protected Literal Literal15;
        protected Literal ltrMilestonesToday;
        protected Literal Literal16;
        protected Literal ltrMilestonesSoon;
        protected Literal Literal17;
        protected Literal ltrMilestonesCritical;
        protected Literal Literal27;
        protected Literal ltrMilestonesFinished;
        protected Literal Literal13;
        protected Literal Literal22;
        protected Literal Literal28;
        protected Literal Literal29;
        protected Literal Literal30;
        protected GUI.Controls.Activities actControl;
        protected GUI.Pages.DashboardControls.MyRisks MyRisks;
        protected GUI.Pages.DashboardControls.MyIssues MyIssues;
        protected GUI.Pages.DashboardControls.MyChanges MyChanges;
        protected GUI.Pages.DashboardControls.MyMilestons MyMilestons;
        protected Literal Literal18;
        /// <summary>
        /// Bound to the user's active projects in Page_Load; rptProjects_ItemDataBound fills each
        /// row.
        /// </summary>
        protected Repeater rptProjects;

        /// <summary>
        /// One set of repositories per page instance; _activityRepository is used twice in
        /// Page_Load and also passed to BusinessLogicHelper.GetProjectProgress for every project
        /// row.
        /// </summary>
        ProjectRepository _projectRepository = new ProjectRepository();
        ActivityRepository _activityRepository = new ActivityRepository();
        RiskRepository _riskRepository = new RiskRepository();
        ProblemRepository _problemRepository = new ProblemRepository();
        AlterationRepository _alterationRepository = new AlterationRepository();

        /// <summary>
        /// There is no IsPostBack check, so the session resets and all counts are recomputed on
        /// every request, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the login check, so the current project is cleared even for anonymous
            // requests.
            Session["CurrentProject"] = null;

            // Each back-link key is set to the dashboard path, so activity, change, problem and
            // risk pages opened from here carry this page as their back link.
            Session["ActivityBackLink"] = null;
            Session["ActivityBackLink"] = "/Default.aspx";

            Session["AlterationBackLink"] = null;
            Session["AlterationBackLink"] = "/Default.aspx";

            Session["ProblemBackLink"] = null;
            Session["ProblemBackLink"] = "/Default.aspx";

            Session["RiskBackLink"] = null;
            Session["RiskBackLink"] = "/Default.aspx";

            // Everything that touches repositories is inside the try, so a failing query stops the
            // remaining counts but does not break the page.
            try
            {
                // With no logged user nothing is bound or counted, and the literals keep their
                // markup text.
                if (LoggedUser != null)
                {
                    ///////// PROJECTS ////////////////////
                    var projects = _projectRepository.GetAllActiveByUser(LoggedUser.Id);
                    // A null or empty list skips DataBind, so the repeater renders no items.
                    if (projects != null && projects.Count > 0) 
                    {
                        rptProjects.DataSource = projects;
                        rptProjects.DataBind();
                    }

                    // Tasks are the non-milestone activities only; milestones are counted from a
                    // separate fetch further down.
                    var activites = _activityRepository.GetAllActiveNonArchivedByUserId(LoggedUser.Id).Where(t => !t.IsMilestone).ToList();
                    var todaycount = 0;
                    var soonCount = 0;
                    var criticalCount = 0;
                    var finishedCount = 0;
                    foreach (Activity item in activites)
                    {
                        // The buckets are tested in order (today, then soon, then overdue), so an
                        // open task lands in at most one of them. Example with today the 10th: an
                        // end date of the 10th counts as today, the 12th as soon, and the 8th as
                        // overdue. A date beyond the seven-day bound counts in none.
                        if (item.EndDate.Date == DateTime.Now.Date && !item.IsClosed && !item.IsMilestone)
                        {
                            todaycount++;
                        }
                        else
                        {
                            // Soon means an end date strictly after today and no later than the
                            // value Date.GetFullDay returns for seven days from now.
                            if (item.EndDate.Date <= (Date.GetFullDay(DateTime.Now.AddDays(7))) && item.EndDate.Date > DateTime.Now.Date && !item.IsClosed && !item.IsMilestone)
                            {
                                soonCount++;
                            }
                            else if (item.EndDate.Date < DateTime.Now.Date && !item.IsClosed && !item.IsMilestone)
                            {
                                criticalCount++;
                            }
                        }
                        // The closed count is checked separately from the if/else above. Closed
                        // tasks are excluded from the three date buckets by their !IsClosed tests,
                        // so a closed task counts only here, whatever its end date.
                        if (item.IsClosed && !item.IsMilestone)
                        {
                            finishedCount++;
                        }
                    }

                    ltrTasksToday.Text = todaycount.ToString();
                    ltrTasksSoon.Text = soonCount.ToString();
                    ltrTasksCritical.Text = criticalCount.ToString();
                    ltrTasksFinished.Text = finishedCount.ToString();

                    ////Risk, Issues, Changes, Milestones
                    ///// RISKS  //////////
                    todaycount = 0;
                    // All four counters are reset so that the risk counts do not include task
                    // totals.
                    soonCount = 0;
                    criticalCount = 0;
                    finishedCount = 0;
                    // A null or empty result skips the loop, and all four risk literals show 0.
                    var risks = _riskRepository.GetActiveRisksByUserId(LoggedUser.Id);
                    if (risks != null && risks.Count > 0)
                    {
                        foreach (var item in risks)
                        {
                            // Open risks with no deadline (null or DateTime.MinValue) fall into no
                            // date bucket. They are still counted as finished if closed, because
                            // that test sits outside this block.
                            if (item.ResolveUntil != null && item.ResolveUntil != DateTime.MinValue && !item.IsClosed)
                            {
                                // Only the date part is compared, so any time of day on today's
                                // date counts as today.
                                if (item.ResolveUntil.Value.Date == DateTime.Now.Date)
                                {
                                    todaycount++;
                                }
                                else
                                {
                                    if (item.ResolveUntil.Value.Date <= (Date.GetFullDay(DateTime.Now.AddDays(7))) && item.ResolveUntil.Value.Date > DateTime.Now.Date && !item.IsClosed)
                                    {
                                        soonCount++;
                                    }
                                    else if (item.ResolveUntil.Value.Date < DateTime.Now.Date)
                                    {
                                        // The deadline is before today and the risk is open,
                                        // because the outer test already requires !IsClosed.
                                        criticalCount++;
                                    }
                                }
                            }
                            // Closed risks are counted whether or not they have a deadline.
                            if (item.IsClosed)
                            {
                                finishedCount++;
                            }
                        }
                    }

                    ltrRisksToday.Text = todaycount.ToString();
                    ltrRisksSoon.Text = soonCount.ToString();
                    ltrRisksCritical.Text = criticalCount.ToString();
                    ltrRisksFinished.Text = finishedCount.ToString();

                    //////// ISSUES  /////////
                    todaycount = 0;
                    soonCount = 0;
                    criticalCount = 0;
                    finishedCount = 0;
                    // Issues use the same deadline rules as risks: ResolveUntil must be set and
                    // not MinValue, and the item must be open, to enter a date bucket.
                    var issues = _problemRepository.GetAllActiveProblemsByUser(LoggedUser.Id);
                    if (issues != null && issues.Count > 0)
                    {
                        foreach (var item in issues)
                        {
                            // An open issue without a usable ResolveUntil is counted nowhere.
                            if (item.ResolveUntil != null && item.ResolveUntil != DateTime.MinValue && !item.IsClosed)
                            {
                                if (item.ResolveUntil.Value.Date == DateTime.Now.Date)
                                {
                                    todaycount++;
                                }
                                else
                                {
                                    if (item.ResolveUntil.Value.Date <= (Date.GetFullDay(DateTime.Now.AddDays(7))) && item.ResolveUntil.Value.Date > DateTime.Now.Date && !item.IsClosed)
                                    {
                                        soonCount++;
                                    }
                                    else if (item.ResolveUntil.Value.Date < DateTime.Now.Date)
                                    {
                                        criticalCount++;
                                    }
                                }
                            }
                            // The finished count includes closed issues with or without a
                            // deadline.
                            if (item.IsClosed)
                            {
                                finishedCount++;
                            }
                        }
                    }
                    ltrProblemsToday.Text = todaycount.ToString();
                    ltrProblemsSoon.Text = soonCount.ToString();
                    ltrProblemsCritical.Text = criticalCount.ToString();
                    ltrProblemsFinished.Text = finishedCount.ToString();

                    //////// CHANGES  /////////
                    todaycount = 0;
                    soonCount = 0;
                    criticalCount = 0;
                    finishedCount = 0;
                    // Changes follow the same four-bucket rules as risks and issues, using
                    // ResolveUntil.
                    var alteration = _alterationRepository.GetAllActiveAlterationsByUser(LoggedUser.Id);
                    if (alteration != null && alteration.Count > 0)
                    {
                        foreach (var item in alteration)
                        {
                            // An open change without a usable ResolveUntil is counted nowhere.
                            if (item.ResolveUntil != null && item.ResolveUntil != DateTime.MinValue && !item.IsClosed)
                            {
                                if (item.ResolveUntil.Value.Date == DateTime.Now.Date)
                                {
                                    todaycount++;
                                }
                                else
                                {
                                    if (item.ResolveUntil.Value.Date <= (Date.GetFullDay(DateTime.Now.AddDays(7))) && item.ResolveUntil.Value.Date > DateTime.Now.Date && !item.IsClosed)
                                    {
                                        soonCount++;
                                    }
                                    else if (item.ResolveUntil.Value.Date < DateTime.Now.Date)
                                    {
                                        criticalCount++;
                                    }
                                }
                            }
                            if (item.IsClosed)
                            {
                                finishedCount++;
                            }
                        }
                    }
                    ltrChangesToday.Text = todaycount.ToString();
                    ltrChangesSoon.Text = soonCount.ToString();
                    ltrChangesCritical.Text = criticalCount.ToString();
                    ltrChangesFinished.Text = finishedCount.ToString();

                    //////// MILESTONES /////////            
                    todaycount = 0;
                    soonCount = 0;
                    criticalCount = 0;
                    finishedCount = 0;
                    // The same repository call as for tasks, this time unfiltered. Every test in
                    // the loop requires IsMilestone, so ordinary tasks add nothing here.
                    var milestones = _activityRepository.GetAllActiveNonArchivedByUserId(LoggedUser.Id);
                    foreach (Activity item in milestones)
                    {
                        // Milestones are bucketed by EndDate, with the same today, soon, overdue
                        // order as tasks.
                        if (item.EndDate.Date == DateTime.Now.Date && !item.IsClosed && item.IsMilestone)
                        {
                            todaycount++;
                        }
                        else
                        {
                            if (item.EndDate.Date <= (Date.GetFullDay(DateTime.Now.AddDays(7))) && item.EndDate.Date > DateTime.Now.Date && !item.IsClosed && item.IsMilestone)
                            {
                                soonCount++;
                            }
                            else if (item.EndDate.Date < DateTime.Now.Date && !item.IsClosed && item.IsMilestone)
                            {
                                criticalCount++;
                            }
                        }
                        // Closed milestones are counted regardless of their end date.
                        if (item.IsClosed  && item.IsMilestone)
                        {
                            finishedCount++;
                        }
                    }

                    ltrMilestonesToday.Text = todaycount.ToString();
                    ltrMilestonesSoon.Text = soonCount.ToString();
                    ltrMilestonesCritical.Text = criticalCount.ToString();
                    ltrMilestonesFinished.Text = finishedCount.ToString();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. Literals already assigned keep their
                // new values; later ones are left untouched by this method.
                Utilities.IO.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Fills one project row. Header, footer and separator items are skipped by the item-type
        /// check.
        /// </summary>
        protected void rptProjects_ItemDataBound( object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item ||
                    e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // These IDs must match controls in the item template. If one is missing,
                // FindControl yields null and the first member access below throws.
                HtmlAnchor lnkProject = (HtmlAnchor)e.Item.FindControl("lnkProject");
                Literal ltrLinkname = (Literal)e.Item.FindControl("ltrLinkName");
                HtmlGenericControl liItem = (HtmlGenericControl)e.Item.FindControl("liItem");
                HtmlGenericControl spanPercent = (HtmlGenericControl)e.Item.FindControl("spanPercent");
                // DataItem is one of the Project objects from GetAllActiveByUser.
                var project = e.Item.DataItem as Project;


                decimal progress = BusinessLogicHelper.GetProjectProgress(project.Id, _activityRepository);
                // Formatting to two decimals and parsing back rounds progress to two places. A
                // zero progress skips the round trip. Example: 47.456 becomes "47.46", then 47.46.
                decimal completed = progress != 0 ? Convert.ToDecimal(string.Format("{0:0.00}", progress)) : 0;
                // Math.Round uses banker's rounding here: 47.46 gives 47, 62.50 gives 62 (to
                // even), and 63.50 gives 64.
                decimal progressValue = Math.Round(completed, 0);

                // The link targets the project dashboard under the application's virtual path,
                // with the project id in the pid query value.
                lnkProject.HRef = getVirtualPath() + "/Pages/ProjectDashboard.aspx?pid=" + project.Id.ToString();
                // The name is HTML-encoded because it is written into a Literal as raw markup.
                ltrLinkname.Text = HttpUtility.HtmlEncode(project.Name);
                spanPercent.InnerText = progressValue.ToString() + "%";

                // The badge colour follows the whole-percent value: 20 or less is danger, 21 to 60
                // warning, 61 to 99 info, and anything above 99 success. Remove before Add
                // replaces any class set in the markup.
                if (progressValue <= 20)
                {
                    spanPercent.Attributes.Remove("class");
                    spanPercent.Attributes.Add("class", "badge badge-myproject badge-danger");
                }
                else if (progressValue > 20 && progressValue <= 60)
                {
                    spanPercent.Attributes.Remove("class");
                    spanPercent.Attributes.Add("class", "badge badge-myproject badge-warning");
                }
                else if (progressValue > 60 && progressValue <= 99)
                {
                    spanPercent.Attributes.Remove("class");
                    spanPercent.Attributes.Add("class", "badge badge-myproject badge-info");
                }
                else
                {
                    spanPercent.Attributes.Remove("class");
                    spanPercent.Attributes.Add("class", "badge badge-myproject badge-success");
                }
            }
        }
    }
}
