/*
 * Checks ProjectRepository against rows written straight into the database: the dashboard lists
 * that sort projects into archived, done, working and late; the link between users and projects;
 * and document deactivation. Results are narrowed to the projects made in the test, because other
 * tests leave their rows in the same database.
 */
using System;
using System.Linq;
using Repository;
using Xunit;
using static Tests.RepositoryTests.RepositoryDb;

namespace Tests.RepositoryTests
{
    [Collection("Site")]
    public class ProjectRepositoryTests
    {
        [Fact]
        public void DashboardListsSplitProjectsIntoArchivedDoneWorkingAndLate()
        {
            long archived = NewProject(archived: true);
            long done = NewProject();
            NewActivity(done, progress: 100);
            long working = NewProject();
            NewActivity(working, progress: 40);
            // This project ended three days ago at 40 per cent progress, so it is counted as late
            // rather than working; the working project ends thirty days from today.
            long late = NewProject(endDate: DateTime.Today.AddDays(-3));
            NewActivity(late, progress: 40);
            var repository = new ProjectRepository();

            // Each list must hold exactly one of the four new projects.
            Assert.Equal(new[] { archived }, Ids(repository.GetAllProjectsArchived("en"), archived, done, working, late));
            Assert.Equal(new[] { done }, Ids(repository.GetAllProjectsActiveDone("en"), archived, done, working, late));
            Assert.Equal(new[] { working }, Ids(repository.GetAllWorkingProjects("en"), archived, done, working, late));
            Assert.Equal(new[] { late }, Ids(repository.GetAllLateProjects("en"), archived, done, working, late));
        }

        [Fact]
        public void UserSeesOnlyTheProjectsHeIsLinkedTo()
        {
            long user = NewUser(), role = NewRole();
            long mine = NewProject(), other = NewProject();
            Insert("UserProject", new { ProjectId = mine, UserId = user, RoleId = role });
            var repository = new ProjectRepository();

            Assert.True(repository.GetUserBelongsProjectById(user, mine));
            Assert.False(repository.GetUserBelongsProjectById(user, other));
            Assert.Equal(new[] { mine }, repository.GetAllActiveByUser(user).Select(p => p.Id).ToArray());
        }

        [Fact]
        public void DeletedDocumentIsDeactivatedNotRemoved()
        {
            long project = NewProject();
            long kept = Insert("ProjectDocument", new { ProjectId = project, DocumentName = "a.txt", FileName = "a.txt", Description = "a", CreatedBy = 1, DateCreated = DateTime.Now });
            long deleted = Insert("ProjectDocument", new { ProjectId = project, DocumentName = "b.txt", FileName = "b.txt", Description = "b", CreatedBy = 1, DateCreated = DateTime.Now });

            new ProjectRepository().DeactivateDocument(deleted);

            // The row is still in the table after deactivation, but the document list no longer
            // returns it.
            Assert.Equal(1, Count("ProjectDocument", "Id", deleted));
            Assert.Equal(new[] { kept }, new ProjectRepository().GetDocumentsById(project).Select(d => d.Id).ToArray());
        }

        static long[] Ids(System.Collections.Generic.IEnumerable<ProjectWithProgres> list, params long[] among)
        {
            // Only ids among the given projects are kept, and they are sorted, so rows from other
            // tests and the order of the list do not matter.
            return list.Select(p => p.id).Where(among.Contains).OrderBy(id => id).ToArray();
        }
    }
}
