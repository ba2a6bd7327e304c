/*
 * Shows the actual resource list report: each load clears the session's current project, and the
 * first request alone wraps a new report instance and binds it to the viewer.
 */
using System;
using Telerik.Reporting;
using Model = ProjectManagement.Model;
using GUI.Shared;

namespace GUI.Pages.Reports
{
    public class ProjectResourceListActual : BasePage
    {
        protected Telerik.ReportViewer.WebForms.ReportViewer rptViewResourceListActual;

        protected void Page_Load(object sender, EventArgs e)
        {
            //Reseting session variables
            Session["CurrentProject"] = null;
            
            //First time load (Edit/View)
            if (!IsPostBack)
            {
                Telerik.Reporting.InstanceReportSource report = new InstanceReportSource();
                // The report type is ResourceListReportActual, so the page name and the report
                // name differ.
                report.ReportDocument = new ProjectManagement.Reports.ResourceListReportActual();

                rptViewResourceListActual.ReportSource = report;

            }//first time page
        }

    }//end page
}
