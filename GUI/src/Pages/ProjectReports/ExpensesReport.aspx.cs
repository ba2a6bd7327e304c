/*
 * Shows the ProjectExpenses Telerik report for the session's current project. The report source is
 * built only on the first request, so postbacks do not rebuild it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Telerik.Reporting;
using ProjectManagement.Reports;
using ProjectManagement.Model.EntityDataModel;

namespace GUI.Pages.ProjectReports
{
    // Inherit from GUI.Shared.BasePage
    public partial class ExpensesReport : GUI.Shared.BasePage
    {
        /// <summary>
        /// Page_Load event handler.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The page expects a Project under CurrentProject in the session. Only its Id
                // reaches the report, together with false.
                Project proj = (Project)Session["CurrentProject"];

                Telerik.Reporting.InstanceReportSource rs = new Telerik.Reporting.InstanceReportSource();

                rs.ReportDocument = new ProjectExpenses(proj.Id,false);

                rptViewProjectsOverview.ReportSource = rs;
            }
        }
    }
}
