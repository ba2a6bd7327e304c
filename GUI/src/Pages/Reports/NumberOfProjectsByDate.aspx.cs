/*
 * Hosts the report of project counts by date: every load clears the session's current project, and
 * only the first request builds the report and binds it to the viewer.
 */
using System;
using Telerik.Reporting;
using Model = ProjectManagement.Model;
using GUI.Shared;

namespace GUI.Pages.Reports
{
    public class NumberOfProjectsByDate : BasePage
    {
        protected Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectsOverview;

        protected void Page_Load(object sender, EventArgs e)
        {
            //Reseting session variables
            Session["CurrentProject"] = null;
            
            //First time load (Edit/View)
            if (!IsPostBack)
            {
                Telerik.Reporting.InstanceReportSource report = new InstanceReportSource();
                report.ReportDocument = new ProjectManagement.Reports.NumberOfProjectsByDate();

                rptViewProjectsOverview.ReportSource = report;

            }//first time page
        }

    }//end page
}
