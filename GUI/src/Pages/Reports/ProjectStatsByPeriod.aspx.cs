/*
 * Shows the project statistics by period report; each load clears the session's current project,
 * and only the first request creates the report and hands it to the viewer.
 */
using System;
using Telerik.Reporting;
using Model = ProjectManagement.Model;
using GUI.Shared;

namespace GUI.Pages.Reports
{
    /// <summary>
    /// This class is named ProjectsCalculated, while its file and the report it shows are named
    /// ProjectStatsByPeriod.
    /// </summary>
    public class ProjectsCalculated : BasePage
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
                report.ReportDocument = new ProjectManagement.Reports.ProjectStatsByPeriod();

                rptViewProjectsOverview.ReportSource = report;

            }//first time page
        }

    }//end page
}
