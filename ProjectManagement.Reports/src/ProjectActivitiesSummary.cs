/*
 * Builds a report of the activities of active projects, each with an outline number, such as 1,
 * 1.2 or 2.1.3, worked out in SQL. The CTE act numbers the siblings under each parent by
 * OrdinalNumber and then Id. The CTE tree walks down from the top-level activities and builds both
 * the dotted number and a sort key. The outer query adds the activity's users and the sums of its
 * resource costs, time use and expenses. The currency is the activity's own, falling back to the
 * project's.
 */
namespace ProjectManagement.Reports
{
    using Telerik.Reporting;

    /// <summary>
    /// Activities of a project (or of all projects) in outline order (1, 1.1, 1.2, 2, ...): dates, progress, users,
    /// price and the costs of resources, time use and expenses booked on them.
    /// </summary>
    public partial class ProjectActivitiesSummary : Telerik.Reporting.Report
    {
        public ProjectActivitiesSummary()
        {
            // No fixed id, so the parameter lists the active projects and may stay null, which the
            // query's "@Project IS NULL" test turns into all projects.
            ReportParameters.Add(ReportParts.Project(null, true));
            // Roots are activities whose ParentId is null or 0. Each level's number is padded to
            // six digits in SortKey so that text order matches number order: "1.10" sorts before
            // "1.2" as text, but "000001.000010" sorts after "000001.000002". Children of a
            // deactivated activity are not in act's parent chain, so they never join tree and are
            // left out.
            DataSource = ReportParts.Source(this, "ActivitiesDS",
                @"WITH RECURSIVE act AS (
                    SELECT a.Id, a.ParentId, ROW_NUMBER() OVER (PARTITION BY a.ProjectId, IFNULL(a.ParentId, 0) ORDER BY a.OrdinalNumber, a.Id) AS rn
                    FROM Activity a JOIN Project p ON p.Id = a.ProjectId
                    WHERE a.DeactivationDate IS NULL AND p.DeactivationDate IS NULL AND (@Project IS NULL OR a.ProjectId = @Project)
                  ), tree AS (
                    SELECT act.Id, CAST(act.rn AS CHAR(255)) AS Nr, CAST(LPAD(act.rn, 6, '0') AS CHAR(1000)) AS SortKey
                    FROM act WHERE IFNULL(act.ParentId, 0) = 0
                    UNION ALL
                    SELECT c.Id, CONCAT(t.Nr, '.', c.rn), CONCAT(t.SortKey, '.', LPAD(c.rn, 6, '0')) FROM act c JOIN tree t ON c.ParentId = t.Id
                  )
                  SELECT p.Name AS Project, t.Nr AS `No.`, a.Name AS Activity, a.StartDate AS `Start`, a.EndDate AS `End`, a.Progress,
                         (SELECT GROUP_CONCAT(u.Name ORDER BY u.Name SEPARATOR ', ') FROM ActivityUser au JOIN `User` u ON u.Id = au.UserId
                           WHERE au.ActivityId = a.Id) AS Users,
                         a.Price,
                         (SELECT SUM(ar.Cost) FROM ActivityResource ar WHERE ar.ActivityId = a.Id AND ar.DeactivationDate IS NULL) AS `Resource costs`,
                         (SELECT SUM(tu.Amount) FROM TimeUse tu WHERE tu.ActivityId = a.Id AND tu.DeactivationDate IS NULL) AS `Time costs`,
                         (SELECT SUM(e.Price) FROM Expense e WHERE e.ActivityId = a.Id AND e.DeactivationDate IS NULL) AS Expenses,
                         c.Symbol AS Currency
                  FROM tree t JOIN Activity a ON a.Id = t.Id JOIN Project p ON p.Id = a.ProjectId
                  LEFT JOIN Currency c ON c.Id = IFNULL(a.CurrencyId, p.CurrencyId)
                  ORDER BY p.Name, p.Id, t.SortKey");
        }
    }
}
