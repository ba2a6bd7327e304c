/*
 * Builds localized HTML text for notices about activities, tasks, milestones, expenses, problems,
 * alterations and risks. The entity overloads read one HTML template from the application's
 * repository folder. They fill its ##…## placeholders with resource labels, an encoded title and
 * comment, a list of detail items from a private Get…Details method, today's date, and an absolute
 * link to the entity's page. The string overloads instead choose a resource phrase from their
 * flags and pass it to GetNotificationBody or GetMessageBody, which differ only in the link's
 * target window. The template builders and GetFilePath go through HttpContext.Current, so they
 * must run inside a live web request.
 */
using System;
using System.Web;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Utilities.Net;

namespace GUI.Helpers
{
    /// <summary>
    /// Stateless holder of static builders; nothing is cached between calls, so each template
    /// builder re-reads the file and may query repositories on every call.
    /// </summary>
    public class MessageHelper
    {
        /// <summary>
        /// Single member with its value fixed at 1, so a cast to int gives 1 regardless of member
        /// order.
        /// </summary>
        public enum NotificationType { Project = 1 }

        /// <summary>
        /// Single member fixed at 2; default(NotificationPriority) is 0, which names no member.
        /// </summary>
        public enum NotificationPriority { Normal = 2 }

        /// <summary>
        /// Fills the template for an activity or milestone. The title prefix is chosen in order: a
        /// new item wins over the closed flag, and IsMilestone then picks the milestone or activity
        /// resource. For example, IsNewAct false, IsMilestone true and IsClosed true give
        /// Milestone_Closed + " - " + the encoded name.
        /// </summary>
        public static string GetActivityDetailedBody(Activity activity, string comment, bool IsClosed, bool IsNewAct, bool IsMilestone, bool IsReopened)
        {
            // The virtual root plus "/repository/message.htm" is mapped to a physical path and
            // read whole on every call; each later Replace returns a new string, so retVal must be
            // reassigned each time.
            string retVal = Utilities.Text.String.ReadFile(HttpContext.Current.Server.MapPath(URL.GetVirtualPath() + "/repository/message.htm"));

            // string.Replace swaps every occurrence of the token, and a token missing from the
            // template leaves the text unchanged without error.
            retVal = retVal.Replace("##PorukaStaticTitle##", Resources.ProjectManagementUI.Common_Message);
            retVal = retVal.Replace("##DetaljiStaticTitle##", Resources.ProjectManagementUI.Common_Details);

            // Branch order matters: both new-item cases are tested before the milestone-only case,
            // so a new milestone never gets the Milestone_Updated prefix.
            if (IsNewAct && !IsMilestone)
            {
                retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Acitivity_Aded + " - " + HttpUtility.HtmlEncode(activity.Name));
            }
            else if (IsNewAct && IsMilestone)
            {
                retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Milestone_Aded + " - " + HttpUtility.HtmlEncode(activity.Name));
            }
            else if (IsMilestone)
            {
                if (IsClosed)
                    retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Milestone_Closed + " - " + HttpUtility.HtmlEncode(activity.Name));
                else
                    retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Milestone_Updated + " - " + HttpUtility.HtmlEncode(activity.Name));
            }
            else
            {
                if(IsClosed)
                    retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Activity_Closed + " - " + HttpUtility.HtmlEncode(activity.Name));
                else
                    retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Activity_Updated + " - " + HttpUtility.HtmlEncode(activity.Name));
            }
            // Only the user's comment and the entity name are HTML-encoded; resource labels are
            // inserted as they are, so they may carry markup.
            retVal = retVal.Replace("##Message##", HttpUtility.HtmlEncode(comment));
            // The details are inserted unencoded because they are already HTML <li> items built by
            // GetActivityDetails.
            retVal = retVal.Replace("##EntityDetails##", GetActivityDetails(activity));
            // This is the server's current local date in the current culture's short format, not a
            // date taken from the activity.
            retVal = retVal.Replace("##Date##", DateTime.Now.ToShortDateString());
            // Builds an absolute link to the activity page, with the activity Id as aid and
            // Notified=true added to the query string.
            retVal = retVal.Replace("##URL##", URL.GetVirtualPathFull() + "/Pages/Activity.aspx?aid=" + activity.Id + "&Notified=true");
            return retVal;
        }

        /// <summary>
        /// Chooses the phrase for a short activity notice and wraps it via GetNotificationBody.
        /// IsReopened is checked first and overrides every other flag: IsReopened true with
        /// IsClosed true and IsMilestone false yields Activity_Reopened. Every branch assigns, so
        /// the empty start value is never returned.
        /// </summary>
        public static string GetActivityDetailedBody(string userName, string url, string ntfName, string comment, bool IsClosed, bool IsNewAct, bool IsMilestone, bool IsReopened)
        {
            string retVal = "";
            if (IsReopened)
            {
                if (!IsMilestone)
                {
                    retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Activity_Reopened, url, ntfName, comment);
                }
                else
                {
                    retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Milestone_Reopened, url, ntfName, comment);
                }
            }
            else if (IsNewAct && !IsMilestone)
            {
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Acitivity_Aded, url, ntfName, comment);
            }
            else if (IsNewAct && IsMilestone)
            {
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Milestone_Aded, url, ntfName, comment);
            }
            else if (IsMilestone)
            {
                if(IsClosed)
                    retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Milestone_Closed, url, ntfName, comment);
                else
                    retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Milestone_Updated, url, ntfName, comment);
            }
            else
            {
                if(IsClosed)
                    retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Activity_Closed, url, ntfName, comment);
                else
                    retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Activity_Updated, url, ntfName, comment);
            }
              

            return retVal;
        }

        /// <summary>
        /// Uses the same flag order as the overload above, but the added, closed and updated cases
        /// go through GetMessageBody, whose link opens in a new window.
        /// </summary>
        public static string GetActivityDetailedBodyMessage(string userName, string url, string ntfName, string comment, bool IsClosed, bool IsNewAct, bool IsMilestone, bool IsReopened)
        {
            string retVal = "";
            if (IsReopened)
            {
                if (!IsMilestone)
                {
                    retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Activity_Reopened, url, ntfName, comment);
                }
                else
                {
                    retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Milestone_Reopened, url, ntfName, comment);
                }
            }
            else if (IsNewAct && !IsMilestone)
            {
                retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Acitivity_Aded, url, ntfName, comment);
            }
            else if (IsNewAct && IsMilestone)
            {
                retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Milestone_Aded, url, ntfName, comment);
            }
            else if (IsMilestone)
            {
                if (IsClosed)
                    retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Milestone_Closed, url, ntfName, comment);
                else
                    retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Milestone_Updated, url, ntfName, comment);
            }
            else
            {
                if (IsClosed)
                    retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Activity_Closed, url, ntfName, comment);
                else
                    retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Activity_Updated, url, ntfName, comment);
            }

            return retVal;
        }



        /// <summary>
        /// Builds five &lt;li&gt; items from the activity argument as passed, without reloading it:
        /// start, finish, value, priority and progress. Price and Progress use default ToString, so
        /// a Progress of 40 renders as "40%".
        /// </summary>
        private static string GetActivityDetails(Activity activity)
        {
            string retVal = "<li>"+Resources.ProjectManagementUI.Common_Starts+": <b>" + activity.StartDate.ToShortDateString() + "</b></li>";
            retVal = retVal + "<li>"+ Resources.ProjectManagementUI.Common_Finishes + ": <b>" + activity.EndDate.ToShortDateString() + "</b></li>";
            retVal = retVal + "<li>" + Resources.ProjectManagementUI.Common_Value + ": <b>" + activity.Price + "</b></li>";
            string priority = "";
            // A null PriorityId, or an Id with no matching EnumPriority row, leaves the priority
            // item empty instead of failing.
            if (activity.PriorityId != null)
            {
                // A new repository is created for each lookup, so each activity detail build makes
                // its own query.
                EnumPriority enumPriority = new GenericRepository<EnumPriority>().GetById(activity.PriorityId.Value);
                priority = (enumPriority != null) ? enumPriority.NameLocalized : "";
            }
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Common_Priority+": <b>" + priority + "</b></li>";
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Common_Progres+": <b>" + activity.Progress + "%</b></li>";
            return retVal;
        }

        /// <summary>
        /// Unlike the activity builder, the task title is only the encoded task name, with no
        /// resource prefix for added or closed.
        /// </summary>
        public static string GetTaskDetailedBody(ProjectManagement.Model.EntityDataModel.Task entity, string comment)
        {
            string retVal = Utilities.Text.String.ReadFile(HttpContext.Current.Server.MapPath(URL.GetVirtualPath() + "/repository/message.htm"));

            retVal = retVal.Replace("##PorukaStaticTitle##", Resources.ProjectManagementUI.Common_Message);
            retVal = retVal.Replace("##DetaljiStaticTitle##", Resources.ProjectManagementUI.Common_Details);

            retVal = retVal.Replace("##Title##", HttpUtility.HtmlEncode(entity.Name));

            retVal = retVal.Replace("##Message##", HttpUtility.HtmlEncode(comment));
            retVal = retVal.Replace("##EntityDetails##", GetTaskDetails(entity));
            retVal = retVal.Replace("##Date##", DateTime.Now.ToShortDateString());
            // The link carries both the project Id (pid) and the task Id (taskId), so the target
            // page can open the task within its project.
            retVal = retVal.Replace("##URL##", URL.GetVirtualPathFull() + "/Pages/ProjectTask.aspx?pid=" + entity.ProjectId + "&taskId=" + entity.Id + "&Notified=true");
            return retVal;
        }

        /// <summary>
        /// Reads the passed task directly; a null TaskDate or ResolveUntil renders as "-" instead
        /// of throwing on .Value.
        /// </summary>
        private static string GetTaskDetails(ProjectManagement.Model.EntityDataModel.Task entity)
        {
            string retVal = "<li>"+Resources.ProjectManagementUI.Common_Date + ": <b>" + ((entity.TaskDate != null) ? entity.TaskDate.Value.ToShortDateString() : "-") + "</b></li>";
            retVal = retVal + "<li>" + Resources.ProjectManagementUI.Task_ResolveUntil+": <b>" + ((entity.ResolveUntil != null) ? entity.ResolveUntil.Value.ToShortDateString() : "-") + "</b></li>";

            retVal = retVal + "<li>" + Resources.ProjectManagementUI.Task_Finished + ": <b>" + ((entity.IsClosed) ? "Da" : "Ne") + "</b></li>";
            return retVal;
        }

        /// <summary>
        /// Same template filling as the task builder: the title is the encoded name, and the link
        /// goes to the milestone page with pid and mId.
        /// </summary>
        public static string GetMilestoneDetailedBody(ProjectManagement.Model.EntityDataModel.Milestone entity, string comment)
        {
            string retVal = Utilities.Text.String.ReadFile(HttpContext.Current.Server.MapPath(URL.GetVirtualPath() + "/repository/message.htm"));

            retVal = retVal.Replace("##PorukaStaticTitle##", Resources.ProjectManagementUI.Common_Message);
            retVal = retVal.Replace("##DetaljiStaticTitle##", Resources.ProjectManagementUI.Common_Details);

            retVal = retVal.Replace("##Title##", HttpUtility.HtmlEncode(entity.Name));

            retVal = retVal.Replace("##Message##", HttpUtility.HtmlEncode(comment));
            retVal = retVal.Replace("##EntityDetails##", GetMilestoneDetails(entity));
            retVal = retVal.Replace("##Date##", DateTime.Now.ToShortDateString());
            retVal = retVal.Replace("##URL##", URL.GetVirtualPathFull() + "/Pages/Milestone.aspx?pid=" + entity.ProjectId + "&mId=" + entity.Id + "&Notified=true");
            return retVal;
        }

        /// <summary>
        /// Reloads the milestone by Id before reading fields, so the details show what is stored,
        /// not edits held only on the argument.
        /// </summary>
        private static string GetMilestoneDetails(ProjectManagement.Model.EntityDataModel.Milestone milestone)
        {
            Milestone savedMilestone = new MilestoneRepository().GetById(milestone.Id);

            // StartDate is read directly, while the nullable EndDate falls back to "-" when it has
            // no value.
            string retVal = "<li>"+Resources.ProjectManagementUI.Common_Start+": <b>" + savedMilestone.StartDate.ToShortDateString() + "</b></li>";
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Common_End+": <b>" + ((savedMilestone.EndDate != null) ? savedMilestone.EndDate.Value.ToShortDateString() : "-") + "</b></li>";

            // Closed state renders through the localized Common_Yes and Common_No resources.
            retVal = retVal + "<li>" + Resources.ProjectManagementUI.Task_Finished + ": <b>" + ((savedMilestone.IsClosed) ? Resources.ProjectManagementUI.Common_Yes : Resources.ProjectManagementUI.Common_No) + "</b></li>";
            // The description is free text, so it is HTML-encoded, unlike the resource labels
            // beside it.
            retVal = retVal + "<li>" + Resources.ProjectManagementUI.Common_Description + ": <b>" + HttpUtility.HtmlEncode(savedMilestone.Description) + "</b></li>";
            return retVal;
        }

        /// <summary>
        /// Fills the template for an expense; the link targets the expense page with pid and
        /// expenseId.
        /// </summary>
        public static string GetExpenseDetailedBody(Expense entity, string comment)
        {
            string retVal = Utilities.Text.String.ReadFile(HttpContext.Current.Server.MapPath(URL.GetVirtualPath() + "/repository/message.htm"));

            retVal = retVal.Replace("##PorukaStaticTitle##", Resources.ProjectManagementUI.Common_Message);
            retVal = retVal.Replace("##DetaljiStaticTitle##", Resources.ProjectManagementUI.Common_Details);

            retVal = retVal.Replace("##Title##", HttpUtility.HtmlEncode(entity.Name));

            retVal = retVal.Replace("##Message##", HttpUtility.HtmlEncode(comment));
            retVal = retVal.Replace("##EntityDetails##", GetExpenseDetails(entity));
            retVal = retVal.Replace("##Date##", DateTime.Now.ToShortDateString());
            retVal = retVal.Replace("##URL##", URL.GetVirtualPathFull() + "/Pages/ProjectExpense.aspx?pid=" + entity.ProjectId + "&expenseId=" + entity.Id + "&Notified=true");
            return retVal;
        }

        /// <summary>
        /// Reloads the expense by Id and builds five items: date, a yes/no flag, type, amount and
        /// description.
        /// </summary>
        private static string GetExpenseDetails(Expense expense)
        {

            Expense savedExpense = new ExpenseRepository().GetById(expense.Id);

            // A null ExpenseDate renders as "-".
            string retVal = "<li>"+Resources.ProjectManagementUI.Common_Date+": <b>" + ((savedExpense.ExpenseDate != null) ? savedExpense.ExpenseDate.Value.ToShortDateString() : "-") + "</b></li>";
            // A null IsPlanned counts as false and renders as Common_No.
            retVal = retVal + "<li>" + Resources.ProjectManagementUI.Task_Finished + ": <b>" + ((savedExpense.IsPlanned != null && savedExpense.IsPlanned.Value) ? Resources.ProjectManagementUI.Common_Yes : Resources.ProjectManagementUI.Common_No) + "</b></li>";
            // The type name is encoded and left empty when the expense has no ExpenseType.
            string tipTrosenja = "";
            if (savedExpense.ExpenseType != null)
                tipTrosenja = ((savedExpense.ExpenseType != null) ? HttpUtility.HtmlEncode(savedExpense.ExpenseType.Name) : "");
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Common_Type+": <b>" + tipTrosenja + "</b></li>";


            // "N2" gives group separators and two decimals in the current culture, so 1234.5
            // becomes "1,234.50" under en-US; a null Price prints the literal "0" without
            // decimals.
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Common_Amount+": <b>" + ((savedExpense.Price != null) ? savedExpense.Price.Value.ToString("N2") : "0") + "</b></li>";
            retVal = retVal + "<li>" + Resources.ProjectManagementUI.Common_Description + ": <b>" + HttpUtility.HtmlEncode(savedExpense.Description) + "</b></li>";

            return retVal;
        }

        /// <summary>
        /// Fills the template for a problem. IsNewProblem takes precedence over IsClosed, so new
        /// and closed together give Problem_Aded; this overload has no reopened case.
        /// </summary>
        public static string GetProblemDetailedBody(Problem entity, string comment, bool IsClosed, bool IsNewProblem)
        {
            string retVal = Utilities.Text.String.ReadFile(HttpContext.Current.Server.MapPath(URL.GetVirtualPath() + "/repository/message.htm"));

            retVal = retVal.Replace("##PorukaStaticTitle##", Resources.ProjectManagementUI.Common_Message);
            retVal = retVal.Replace("##DetaljiStaticTitle##", Resources.ProjectManagementUI.Common_Details);

            if (IsNewProblem)
                retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Problem_Aded + " - " + HttpUtility.HtmlEncode(entity.Name));
            else if (IsClosed)
                retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Problem_Closed + " - " + HttpUtility.HtmlEncode(entity.Name));
            else
                retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Problem_Updated + " - " + HttpUtility.HtmlEncode(entity.Name));

            retVal = retVal.Replace("##Message##", HttpUtility.HtmlEncode(comment));
            retVal = retVal.Replace("##EntityDetails##", GetProblemDetails(entity));
            retVal = retVal.Replace("##Date##", DateTime.Now.ToShortDateString());
            // The link targets the problem page with pid and problemId, followed by Notified=true.
            retVal = retVal.Replace("##URL##", URL.GetVirtualPathFull() + "/Pages/ProjectProblem.aspx?pid=" + entity.ProjectId + "&problemId=" + entity.Id + "&Notified=true");
            return retVal;
        }

        /// <summary>
        /// Short problem notice. The flags are checked in the order reopened, new, closed, and any
        /// other combination falls to Problem_Updated.
        /// </summary>
        public static string GetProblemDetailedBody(string userName, string url, string ntfName, string comment, bool IsClosed, bool IsNewProblem, bool IsReopened)
        {
            string retVal = "";
            if (IsReopened)
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Problem_Reopened, url, ntfName, comment);
            else if (IsNewProblem)
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Problem_Aded, url, ntfName, comment);
            else if (IsClosed)
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Problem_Closed, url, ntfName, comment);
            else
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Problem_Updated, url, ntfName, comment);
            return retVal;
        }

        /// <summary>
        /// Uses the same flag order as the overload above; the new, closed and updated cases are
        /// built with GetMessageBody, which opens the link in a new window.
        /// </summary>
        public static string GetProblemDetailedBodyMessage(string userName, string url, string ntfName, string comment, bool IsClosed, bool IsNewProblem, bool IsReopened)
        {
            string retVal = "";
            if (IsReopened)
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Problem_Reopened, url, ntfName, comment);
            else if (IsNewProblem)
                retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Problem_Aded, url, ntfName, comment);
            else if (IsClosed)
                retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Problem_Closed, url, ntfName, comment);
            else
                retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Problem_Updated, url, ntfName, comment);
            return retVal;
        }

        /// <summary>
        /// Reloads the problem by Id and builds six items: inform date, informee, closed state,
        /// resolve-until date, influence and priority. Null dates render as "-".
        /// </summary>
        private static string GetProblemDetails(Problem problem) {
            Problem savedProblem = new ProblemRepository().GetById(problem.Id);
            
            string retVal = "<li>"+Resources.ProjectManagementUI.Common_InformDate+": <b>" + ((savedProblem.InformationDate != null) ? savedProblem.InformationDate.Value.ToShortDateString() : "-") + "</b></li>";
            // Informee is free text and is encoded before insertion.
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Problem_InformedAbout+": <b>" + HttpUtility.HtmlEncode(savedProblem.Informee) + "</b></li>";
            retVal = retVal + "<li>" + Resources.ProjectManagementUI.Task_Finished + ": <b>" + ((savedProblem.IsClosed) ? Resources.ProjectManagementUI.Common_Yes : Resources.ProjectManagementUI.Common_No) + "</b></li>";
            retVal = retVal + "<li>" + Resources.ProjectManagementUI.Task_ResolveUntil + ": <b>" + ((savedProblem.ResolveUntil != null) ? savedProblem.ResolveUntil.Value.ToShortDateString() : "-") + "</b></li>";

            string influenceText = "";
            // Influence is an optional Id. When it is null, or no EnumInfluence row matches, the
            // item stays empty.
            if (savedProblem.Influence != null)
            {
                EnumInfluence enumInflunce = new GenericRepository<EnumInfluence>().GetById(savedProblem.Influence.Value);
                influenceText = (enumInflunce != null) ? enumInflunce.Name : "";
            }
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Common_Influence+": <b>" + influenceText + "</b></li>";

            string priority = "";
            // Priority follows the same pattern, using the localized name of the matching
            // EnumPriority row.
            if (savedProblem.Priority != null)
            {
                EnumPriority enumPriority = new GenericRepository<EnumPriority>().GetById(savedProblem.Priority.Value);
                priority = (enumPriority != null) ? enumPriority.NameLocalized : "";
            }
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Common_Priority+": <b>" + priority + "</b></li>";
            return retVal;
        }

        /// <summary>
        /// Fills the template for an alteration. New takes precedence over closed, and the link
        /// targets the alteration page with pid and alterationId.
        /// </summary>
        public static string GetAlterationDetailedBody(Alteration entity, string comment, bool IsClosed, bool IsNewAlteration)
        {
            string retVal = Utilities.Text.String.ReadFile(HttpContext.Current.Server.MapPath(URL.GetVirtualPath() + "/repository/message.htm"));

            retVal = retVal.Replace("##PorukaStaticTitle##", Resources.ProjectManagementUI.Common_Message);
            retVal = retVal.Replace("##DetaljiStaticTitle##", Resources.ProjectManagementUI.Common_Details);

            if (IsNewAlteration)
                retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Alteration_Aded + " - " + HttpUtility.HtmlEncode(entity.Name));
            else if (IsClosed)
                retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Alteration_Closed + " - " + HttpUtility.HtmlEncode(entity.Name));
            else
                retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Alteration_Updated + " - " + HttpUtility.HtmlEncode(entity.Name));

            retVal = retVal.Replace("##Message##", HttpUtility.HtmlEncode(comment));
            retVal = retVal.Replace("##EntityDetails##", GetAlterationDetails(entity));
            retVal = retVal.Replace("##Date##", DateTime.Now.ToShortDateString());
            retVal = retVal.Replace("##URL##", URL.GetVirtualPathFull() + "/Pages/ProjectAlteration.aspx?pid=" + entity.ProjectId + "&alterationId=" + entity.Id + "&Notified=true");
            return retVal;
        }

        /// <summary>
        /// Short alteration notice. Reopened overrides new, new overrides closed, and otherwise
        /// Alteration_Updated is used.
        /// </summary>
        public static string GetAlterationDetailedBody(string userName, string url, string ntfName, string comment, bool IsClosed, bool IsNewAlteration, bool IsReopened)
        {
            string retVal = "";
            if (IsReopened)
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Alteration_Reopened, url, ntfName, comment);
            else if (IsNewAlteration)
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Alteration_Aded, url, ntfName, comment);
            else if (IsClosed)
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Alteration_Closed, url, ntfName, comment);
            else
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Alteration_Updated, url, ntfName, comment);
            return retVal;
        }

        /// <summary>
        /// Same flag order as the overload above, with the new, closed and updated phrases wrapped
        /// by GetMessageBody.
        /// </summary>
        public static string GetAlterationDetailedBodyMessage(string userName, string url, string ntfName, string comment, bool IsClosed, bool IsNewAlteration, bool IsReopened)
        {
            string retVal = "";
            if (IsReopened)
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Alteration_Reopened, url, ntfName, comment);
            else if (IsNewAlteration)
                retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Alteration_Aded, url, ntfName, comment);
            else if (IsClosed)
                retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Alteration_Closed, url, ntfName, comment);
            else
                retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Alteration_Updated, url, ntfName, comment);
            return retVal;
        }

        /// <summary>
        /// Reloads the alteration by Id and lists the same six items as the problem details, in the
        /// same order, with Alteration_InformedAbout as the informee label.
        /// </summary>
        private static string GetAlterationDetails(Alteration alteration)
        {
            Alteration savedalteration = new AlterationRepository().GetById(alteration.Id);

            string retVal = "<li>"+Resources.ProjectManagementUI.Common_InformDate+": <b>" + ((savedalteration.InformationDate != null) ? savedalteration.InformationDate.Value.ToShortDateString() : "-") + "</b></li>";
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Alteration_InformedAbout+": <b>" + HttpUtility.HtmlEncode(savedalteration.Informee) + "</b></li>";
            retVal = retVal + "<li>" + Resources.ProjectManagementUI.Task_Finished + ": <b>" + ((savedalteration.IsClosed) ? Resources.ProjectManagementUI.Common_Yes : Resources.ProjectManagementUI.Common_No) + "</b></li>";
            retVal = retVal + "<li>" + Resources.ProjectManagementUI.Task_ResolveUntil + ": <b>" + ((savedalteration.ResolveUntil != null) ? savedalteration.ResolveUntil.Value.ToShortDateString() : "-") + "</b></li>";

            string influenceText = "";
            // Missing influence or an unmatched Id yields an empty item; a match shows
            // NameLocalized.
            if (savedalteration.Influence != null)
            {
                EnumInfluence enumInflunce = new GenericRepository<EnumInfluence>().GetById(savedalteration.Influence.Value);
                influenceText = (enumInflunce != null) ? enumInflunce.NameLocalized : "";
            }
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Common_Influence+": <b>" + influenceText + "</b></li>";

            string priority = "";
            // The priority lookup mirrors the influence lookup: null or unmatched gives an empty
            // item.
            if (savedalteration.Priority != null)
            {
                EnumPriority enumPriority = new GenericRepository<EnumPriority>().GetById(savedalteration.Priority.Value);
                priority = (enumPriority != null) ? enumPriority.NameLocalized : "";
            }
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Common_Priority+": <b>" + priority + "</b></li>";

            return retVal;
        }

        /// <summary>
        /// Fills the template for a risk. New takes precedence over closed, and the link targets
        /// the risk page with pid and riskId.
        /// </summary>
        public static string GetRiskDetailedBody(Risk entity, string comment, bool IsClosed, bool IsNewRisk)
        {
            string retVal = Utilities.Text.String.ReadFile(HttpContext.Current.Server.MapPath(URL.GetVirtualPath() + "/repository/message.htm"));

            retVal = retVal.Replace("##PorukaStaticTitle##", Resources.ProjectManagementUI.Common_Message);
            retVal = retVal.Replace("##DetaljiStaticTitle##", Resources.ProjectManagementUI.Common_Details);

            if (IsNewRisk)
                retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Risk_Aded + " - " + HttpUtility.HtmlEncode(entity.Name));
            else if (IsClosed)
                retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Risk_Closed + " - " + HttpUtility.HtmlEncode(entity.Name));
            else
                retVal = retVal.Replace("##Title##", Resources.ProjectManagementUI.Risk_Updated + " - " + HttpUtility.HtmlEncode(entity.Name));

            retVal = retVal.Replace("##Message##", HttpUtility.HtmlEncode(comment));
            retVal = retVal.Replace("##EntityDetails##", GetRiskDetails(entity));
            retVal = retVal.Replace("##Date##", DateTime.Now.ToShortDateString());
            retVal = retVal.Replace("##URL##", URL.GetVirtualPathFull() + "/Pages/ProjectRisk.aspx?pid=" + entity.ProjectId + "&riskId=" + entity.Id + "&Notified=true");
            return retVal;
        }

        /// <summary>
        /// Short risk notice. Reopened is checked first, then new, then closed, with Risk_Updated
        /// as the fallback.
        /// </summary>
        public static string GetRiskDetailedBody(string userName, string url, string ntfName, string comment, bool IsClosed, bool IsNewRisk, bool IsReopened)
        {
            string retVal = "";
            if (IsReopened)
            {
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Risk_Reopened, url, ntfName, comment);
            }
            else if (IsNewRisk)
            {
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Risk_Aded, url, ntfName, comment);
            }
            else if (IsClosed)
            {
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Risk_Closed, url, ntfName, comment);
            }
            else
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Risk_Updated, url, ntfName, comment);
            return retVal;
        }

        /// <summary>
        /// Same flag order as the overload above, with the new, closed and updated cases going
        /// through GetMessageBody.
        /// </summary>
        public static string GetRiskDetailedBodyMessage(string userName, string url, string ntfName, string comment, bool IsClosed, bool IsNewRisk, bool IsReopened)
        {
            string retVal = "";
            if (IsReopened)
            {
                retVal = GetNotificationBody(userName, Resources.ProjectManagementUI.Risk_Reopened, url, ntfName, comment);
            }
            else if (IsNewRisk)
            {
                retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Risk_Aded, url, ntfName, comment);
            }
            else if (IsClosed)
            {
                retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Risk_Closed, url, ntfName, comment);
            }
            else
                retVal = GetMessageBody(userName, Resources.ProjectManagementUI.Risk_Updated, url, ntfName, comment);
            return retVal;
        }

        /// <summary>
        /// Reloads the risk by Id and builds inform date, informee, closed state, resolve-until,
        /// influence and priority. Null dates render as "-", and missing lookups render as empty
        /// items.
        /// </summary>
        private static string GetRiskDetails(Risk risk)
        {
            Risk savedRisk = new RiskRepository().GetById(risk.Id);

            string retVal = "<li>"+Resources.ProjectManagementUI.Common_InformDate+": <b>" + ((savedRisk.InformationDate != null) ? savedRisk.InformationDate.Value.ToShortDateString() : "-") + "</b></li>";
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Risk_InformedAbout+": <b>" + HttpUtility.HtmlEncode(savedRisk.Informee) + "</b></li>";
            retVal = retVal + "<li>" + Resources.ProjectManagementUI.Task_Finished + ": <b>" + ((savedRisk.IsClosed) ? Resources.ProjectManagementUI.Common_Yes : Resources.ProjectManagementUI.Common_No) + "</b></li>";
            retVal = retVal + "<li>" + Resources.ProjectManagementUI.Task_ResolveUntil + ": <b>" + ((savedRisk.ResolveUntil != null) ? savedRisk.ResolveUntil.Value.ToShortDateString() : "-") + "</b></li>";

            string influenceText = "";
            // Influence is resolved through the EnumInfluence table and shown by its localized
            // name.
            if (savedRisk.Influence != null)
            {
                EnumInfluence enumInflunce = new GenericRepository<EnumInfluence>().GetById(savedRisk.Influence.Value);
                influenceText = (enumInflunce != null) ? enumInflunce.NameLocalized : "";
            }
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Common_Influence+": <b>" + influenceText + "</b></li>";

            string priority = "";
            // Priority is resolved the same way through EnumPriority.
            if (savedRisk.Priority != null)
            {
                EnumPriority enumPriority = new GenericRepository<EnumPriority>().GetById(savedRisk.Priority.Value);
                priority = (enumPriority != null) ? enumPriority.NameLocalized : "";
            }
            retVal = retVal + "<li>"+Resources.ProjectManagementUI.Common_Priority+": <b>" + priority + "</b></li>";
            return retVal;
        }


             /// <summary>
             /// Concatenates the encoded user name, a space, the resource phrase unencoded, and a
             /// link opening in the same window (target _self). The phrase sits directly against
             /// the &lt;a&gt; tag, so any space before the link must come from the resource text.
             /// The url is attribute-encoded and the link text HTML-encoded. With the default empty
             /// comment, the output ends in an empty &lt;p&gt;&lt;/p&gt;.
             /// </summary>
             public static string GetNotificationBody(string userName, string text, string url, string ntfName, string comment = "")
        {
            string retVal = HttpUtility.HtmlEncode(userName) + " " + text + "<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" target=\"_self\">" + HttpUtility.HtmlEncode(ntfName) + "</a></b><br/><p>" + HttpUtility.HtmlEncode(comment) + "</p>";
            return retVal;
        }

        /// <summary>
        /// Builds the same fragment as GetNotificationBody, except that the link opens in a new
        /// window (target _blank) and the comment argument is required.
        /// </summary>
        public static string GetMessageBody(string userName, string text, string url, string ntfName, string comment)
        {
            string retVal = HttpUtility.HtmlEncode(userName) + " " + text + "<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(ntfName) + "</a></b><br/><p>" + HttpUtility.HtmlEncode(comment) + "</p>";
  
            return retVal;

        }

        /// <summary>
        /// Appends virtualPath straight onto the application's virtual root before mapping it, so
        /// it should begin with "/", as in "/repository/message.htm" used above.
        /// </summary>
        public static string GetFilePath(string virtualPath)
        {
            string retVal = "";
            try
            {
                retVal = HttpContext.Current.Server.MapPath(URL.GetVirtualPath() + virtualPath);
            }
            catch (Exception ex)
            {
                retVal = ex.ToString();
            }
            return retVal;
        }


        /// <summary>
        /// Returns the value of URL.GetVirtualPath(true) as a string for callers.
        /// </summary>
        public static string virtPath()
        {
            string retVal = "";
            try
            {
                retVal = URL.GetVirtualPath(true);
            }
            catch (Exception ex)
            {
                retVal = ex.ToString();
            }
            return retVal;
        }


    }
}
