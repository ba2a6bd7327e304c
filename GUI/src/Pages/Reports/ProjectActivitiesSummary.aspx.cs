/*
 * Displays the project activities summary report, clearing the session's current project on each
 * load and binding the report to the viewer only when the page is first requested, not on
 * postbacks.
 */
using System;
using Telerik.Reporting;
using Model = ProjectManagement.Model;
using GUI.Shared;

namespace GUI.Pages.Reports
{
    public class ProjectActivities : BasePage
    {
        protected Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectActivities;

        protected void Page_Load(object sender, EventArgs e)
        {
            //Reseting session variables
            Session["CurrentProject"] = null;
            
            //First time load (Edit/View)
            if (!IsPostBack)
            {
                Telerik.Reporting.InstanceReportSource report = new InstanceReportSource();
                report.ReportDocument = new ProjectManagement.Reports.ProjectActivitiesSummary();

                // The viewer for this page is rptViewProjectActivities, so a new report page must
                // bind its own viewer field here.
                rptViewProjectActivities.ReportSource = report;

            }//first time page
        }

    }//end page
}
