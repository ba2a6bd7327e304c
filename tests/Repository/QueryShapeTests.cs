/*
 * Runs repository queries of several shapes against the test database. The shapes are left joins
 * with intersected criteria, Include of collections and references, projections into DTOs and
 * anonymous types, a max over a filtered set, and a name filter given LIKE wildcards as input.
 * Each test inserts its own rows through RepositoryDb and compares only the ids it made.
 */
using System;
using System.Linq;
using Repository;
using Tests.Site;
using Xunit;
using static Tests.RepositoryTests.RepositoryDb;

namespace Tests.RepositoryTests
{
    /// <summary>The first commit's own queries of each shape the EF4 provider translates, run against MariaDB.</summary>
    [Collection("Site")]
    public class QueryShapeTests
    {
        [Fact]
        public void ActivityListsLeftJoinTheUsersAndIntersectTheCriteria()
        {
            long project = NewProject(), user = NewUser(), colleague = NewUser();
            long created = NewActivity(project), shared = NewActivity(project), others = NewActivity(project), later = NewActivity(project);
            // created is linked to user only through CreatedBy and shared only through
            // ActivityUser; later starts two years out, beyond the date range used below.
            Db.Exec("UPDATE `Activity` SET `CreatedBy` = @p0 WHERE `Id` = @p1", user, created);
            Db.Exec("UPDATE `Activity` SET `StartDate` = @p0 WHERE `Id` = @p1", DateTime.Today.AddYears(2), later);
            Insert("ActivityUser", new { ActivityId = shared, UserId = user });
            Insert("ActivityUser", new { ActivityId = others, UserId = colleague });
            // Two dates in yyyy-MM-dd form, joined by a semicolon, running from yesterday to a
            // year ahead.
            string dates = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") + ";" + DateTime.Today.AddYears(1).ToString("yyyy-MM-dd");
            var repository = new ActivityRepository();

            // Activities the user created and activities the user is assigned to both come back;
            // others, assigned only to the colleague, does not.
            Assert.Equal(new[] { created, shared }, repository.GetAllActiveByUserAndProjectId(user, project).Select(a => a.Id).OrderBy(id => id).ToArray());
            // The filter string is three empty fields followed by the two dates; later starts
            // outside the range and is the only activity left out.
            Assert.Equal(new[] { created, shared, others }, repository.GetAllActiveByProjectIdFieldFilter(project, ";;;" + dates).Select(a => a.Id).OrderBy(id => id).ToArray());
        }

        [Fact]
        public void IncludeLoadsCollectionsAndReferencesWithTheFirstRow()
        {
            long project = NewProject(), risk = NewRisk(project);
            Insert("RiskUser", new { RiskId = risk, UserId = NewUser() });
            Insert("RiskUser", new { RiskId = risk, UserId = NewUser() });
            Insert("RiskActivity", new { RiskId = risk, ActivityId = NewActivity(project) });

            var loaded = new RiskRepository().GetById(risk);
            var user = new UserRepository().GetById(NewUser());

            // IsLoaded shows that the related rows came with the query itself.
            Assert.True(loaded.RiskUsers.IsLoaded && loaded.RiskActivities.IsLoaded && user.RoleReference.IsLoaded);
            Assert.Equal(2, loaded.RiskUsers.Count);
            Assert.Single(loaded.RiskActivities);
        }

        [Fact]
        public void ProjectionsIntoDtosAndAnonymousTypesKeepTheirJoinsAndFilters()
        {
            long project = NewProject(), user = NewUser();
            long row = Insert("KanbanRow", new { Name = "Lane", Description = "Lane", CreatedBy = 1, DateCreated = DateTime.Now });
            Insert("KanbanRowsLocalized", new { LanguageCode = "en-US", ParentId = row, Name = " Urgent ", Description = " Fast Lane " });
            foreach (long column in new long[] { 1, 2 })
                Insert("KanbanProjectSetting", new { ProjectId = project, ColumnId = column, ColumnColor = 1, CreatedBy = 1, DateCreated = DateTime.Now, kanbanrowId = row, ColumnOrdinalNumber = column, RowOrdinalNumber = 1 });
            Insert("RiskUser", new { RiskId = NewRisk(project, new DateTime(2031, 1, 2)), UserId = user });
            // This risk belongs to an archived project and must not be among the user's active
            // risks.
            Insert("RiskUser", new { RiskId = NewRisk(NewProject(archived: true), new DateTime(2032, 1, 2)), UserId = user });

            KanbanActivityRowsLocalized dto = Assert.Single(new KanbanRepository().GetKanbanProjectRowsAll(project, "en-US"));
            // The result is an anonymous type, so ResolveUntil is read by reflection below.
            object deadline = Assert.Single(new RiskRepository().GetAllActiveByUserId(user));

            // Both localized strings come back trimmed and in lower case: row comes from the
            // description and type from the name.
            Assert.Equal((row, "fast lane", "urgent"), (dto.id, dto.row, dto.type));
            Assert.Equal(new DateTime(2031, 1, 2), deadline.GetType().GetProperty("ResolveUntil").GetValue(deadline));
        }

        [Fact]
        public void KanbanCardOrdinalIsCountedThenTakenAsTheProjectsMax()
        {
            long project = NewProject(), other = NewProject();
            var repository = new KanbanRepository();
            // With no card in column 2 of the project, the result is 0.
            Assert.Equal(0, repository.GetKanbanMaxColumnOrdinalNumberInProject(2, project));

            foreach (var card in new[] { (project, 3), (project, 7), (other, 9) })
                Insert("KanbanProjectActivity", new { ProjectId = card.Item1, ActivityId = NewActivity(card.Item1), ColumnId = 2, RowId = 0, CreatedBy = 1, DateCreated = DateTime.Now, LastUpdatedBy = 1, LastUpdatedDate = DateTime.Now, OrdinalNumber = card.Item2 });

            Assert.Equal(7, repository.GetKanbanMaxColumnOrdinalNumberInProject(2, project));
        }

        [Fact]
        public void NameFilterMatchesPartsOfTheNameAndTakesWildcardsLiterally()
        {
            string tag = Unique("filter");
            // The second name is what the pattern 50%_off would match if % and _ were wildcards: %
            // would take ab and _ would take c.
            long literal = NewUser(name: tag + "50%_off"), lookalike = NewUser(name: tag + "50abcoff");

            Assert.Equal(new[] { literal, lookalike }, new UserRepository().GetByFilter(tag).Select(u => u.Id).OrderBy(id => id).ToArray());
            // Only the literal name matches, so % and _ in the filter are matched as themselves;
            // the results are narrowed to this test's tag.
            Assert.Equal(new[] { literal }, new UserRepository().GetByFilter("50%_off").Where(u => u.Name.StartsWith(tag)).Select(u => u.Id).ToArray());
        }
    }
}
