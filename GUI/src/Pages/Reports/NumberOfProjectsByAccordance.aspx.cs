/*
 * Clears the session's current project on every load, then on the first request only gives the
 * page's Telerik viewer a new report of project counts by accordance.
 */
using System;
using Telerik.Reporting;
using Model = ProjectManagement.Model;
using GUI.Shared;

namespace GUI.Pages.Reports
{
    public class NumberOfProjectsByAccordance : BasePage
    {
        protected Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectsOverview;

        protected void Page_Load(object sender, EventArgs e)
        {
            //Reseting session variables
            Session["CurrentProject"] = null;
            
            //First time load (Edit/View)
            if (!IsPostBack)
            {
                // The wrapper holds an already built report object, so the viewer renders this
                // exact instance; postbacks skip this block and build no new report.
                Telerik.Reporting.InstanceReportSource report = new InstanceReportSource();
                report.ReportDocument = new ProjectManagement.Reports.NumberOfProjectsByAccordance();

                // Assigning the source is what makes the viewer show a report; postbacks leave it
                // unassigned here and build no new report object.
                rptViewProjectsOverview.ReportSource = report;

            }//first time page
        }

    }//end page
}
