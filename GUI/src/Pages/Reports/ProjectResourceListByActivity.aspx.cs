/*
 * Displays the resource list by activity in a Telerik viewer; the session's current project is
 * cleared on each load, and the report is built and bound only on the first request, not on
 * postbacks.
 */
using System;
using Telerik.Reporting;
using Model = ProjectManagement.Model;
using GUI.Shared;

namespace GUI.Pages.Reports
{
    public class ProjectResourceListByActivity : BasePage
    {
        protected Telerik.ReportViewer.WebForms.ReportViewer rptViewResourceListByActivity;

        protected void Page_Load(object sender, EventArgs e)
        {
            //Reseting session variables
            Session["CurrentProject"] = null;
            
            //First time load (Edit/View)
            if (!IsPostBack)
            {
                Telerik.Reporting.InstanceReportSource report = new InstanceReportSource();
                // An instance source wraps the created report object, so the viewer renders
                // exactly this instance.
                report.ReportDocument = new ProjectManagement.Reports.ResourceListReportByActivity();

                rptViewResourceListByActivity.ReportSource = report;

            }//first time page
        }

    }//end page
}
