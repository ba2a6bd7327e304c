/*
 * Binds the project finances report to the page's Telerik viewer on the first request, after
 * clearing the session's current project, which happens on every load including postbacks.
 */
using System;
using Telerik.Reporting;
using Model = ProjectManagement.Model;
using GUI.Shared;

namespace GUI.Pages.Reports
{
    public class ProjectFinances : BasePage
    {
        protected Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectResources;

        protected void Page_Load(object sender, EventArgs e)
        {
            //Reseting session variables
            Session["CurrentProject"] = null;
            
            //First time load (Edit/View)
            if (!IsPostBack)
            {
                Telerik.Reporting.InstanceReportSource report = new InstanceReportSource();
                report.ReportDocument = new ProjectManagement.Reports.ProjectFinances();

                // The finances report goes to the viewer field rptViewProjectResources; nothing is
                // assigned on postbacks, so no second report object is built.
                rptViewProjectResources.ReportSource = report;

            }//first time page
        }

    }//end page
}
