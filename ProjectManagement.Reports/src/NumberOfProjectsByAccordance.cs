/*
 * Sets the report's DataSource from one grouped SQL query via ReportParts.Source.
 */
namespace ProjectManagement.Reports
{
    using Telerik.Reporting;

    /// <summary>
    /// Number of active projects by what they are in accordance with.
    /// </summary>
    public partial class NumberOfProjectsByAccordance : Telerik.Reporting.Report
    {
        public NumberOfProjectsByAccordance()
        {
            // The LEFT JOIN keeps unmatched projects as one '-' row. For example, three active
            // projects, two linked to A, give '-' 1 and A 2.
            DataSource = ReportParts.Source(this, "AccordanceDS",
                @"SELECT IFNULL(w.Name, '-') AS `In accordance with`, COUNT(*) AS `Number of projects`
                  FROM Project p LEFT JOIN ProjectInAccordanceWith w ON w.Id = p.ProjectInAccordanceWithId
                  WHERE p.DeactivationDate IS NULL
                  GROUP BY w.Id, w.Name
                  ORDER BY w.Name");
        }
    }
}
