/*
 * Shows project counts by year and price in a Telerik viewer; the session's current project is
 * cleared on each load, and the report is created only on the first request.
 */
using System;
using Telerik.Reporting;
using Model = ProjectManagement.Model;
using GUI.Shared;

namespace GUI.Pages.Reports
{
    public class NumberOfProjectsByYearAndPrice : BasePage
    {
        protected Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectsOverview;

        protected void Page_Load(object sender, EventArgs e)
        {
            //Reseting session variables
            Session["CurrentProject"] = null;
            
            //First time load (Edit/View)
            if (!IsPostBack)
            {
                // An instance source wraps the report object built on the next line, rather than
                // naming a report type for the viewer to create.
                Telerik.Reporting.InstanceReportSource report = new InstanceReportSource();
                report.ReportDocument = new ProjectManagement.Reports.NumberOfProjectsByYearAndPrice();

                rptViewProjectsOverview.ReportSource = report;

            }//first time page
        }

    }//end page
}
