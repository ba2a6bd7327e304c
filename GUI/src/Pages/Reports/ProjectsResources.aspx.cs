/*
 * Clears the session's current project on every request. On first load it shows the
 * ProjectsResources Telerik report, built without a project id.
 */
using System;
using System.Data.SqlClient;
using Telerik.Reporting;
using ProjectManagement.Reports;

namespace GUI.Pages.Reports
{
    // Inherit from GUI.Shared.BasePage
    public partial class ProjectsResources : GUI.Shared.BasePage
    {
        /// <summary>
        /// Page_Load event handler.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Session["CurrentProject"] = null;
                if (!IsPostBack)
            {
            Telerik.Reporting.InstanceReportSource rs = new Telerik.Reporting.InstanceReportSource();

            // The name is fully qualified because the bare name would resolve to this page class.
            rs.ReportDocument = new ProjectManagement.Reports.ProjectsResources();

            rptViewProjectResources.ReportSource = rs;
            }
        }
    }
}
