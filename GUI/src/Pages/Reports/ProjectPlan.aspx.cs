/*
 * Shows the project plan report in a Telerik viewer, creating it only on the first request, while
 * the session's current project is cleared on every load.
 */
using System;
using Telerik.Reporting;
using Model = ProjectManagement.Model;
using GUI.Shared;

namespace GUI.Pages.Reports
{
    public class ProjectPlanReport : BasePage
    {
        protected Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectsOverview;

        protected void Page_Load(object sender, EventArgs e)
        {
            //Reseting session variables
            Session["CurrentProject"] = null;
            
            //First time load (Edit/View)
            if (!IsPostBack)
            {
                // The class here is ProjectPlanReport but the report it wraps is ProjectPlan, so
                // renaming either does not change the other.
                Telerik.Reporting.InstanceReportSource report = new InstanceReportSource();
                report.ReportDocument = new ProjectManagement.Reports.ProjectPlan();

                rptViewProjectsOverview.ReportSource = report;

            }//first time page
        }

    }//end page
}
