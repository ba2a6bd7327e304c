/*
 * Tests the risk and problem repositories against the database shared by the "Site" collection.
 * Each test creates its own projects, users, risks and problems, so it asserts only on the ids it
 * made. It checks three things: risks of archived projects are excluded, a user's lists follow
 * only link rows without a DeactivationDate, and DeleteFilesByRiskId clears one risk's files but
 * keeps the risk and other risks' documents.
 */
using System;
using System.Linq;
using Repository;
using Xunit;
using static Tests.RepositoryTests.RepositoryDb;

namespace Tests.RepositoryTests
{
    /// <summary>
    /// Joins the collection defined by SiteCollection, so one SiteFixture is built before these
    /// tests and they do not run in parallel with other classes in that collection.
    /// </summary>
    [Collection("Site")]
    public class RiskAndProblemRepositoryTests
    {
        [Fact]
        public void RisksOfArchivedProjectsAreLeftOut()
        {
            long active = NewRisk(NewProject()), archived = NewRisk(NewProject(archived: true));

            var ids = new RiskRepository().GetAllRisks().Select(r => r.Id).ToList();

            // Contains and DoesNotContain are used instead of an exact list, because rows made by
            // other tests are also in GetAllRisks.
            Assert.Contains(active, ids);
            Assert.DoesNotContain(archived, ids);
        }

        [Fact]
        public void UserRiskListFollowsActiveRiskUserLinksOncePerRisk()
        {
            long user = NewUser(), project = NewProject();
            long assigned = NewRisk(project), unassigned = NewRisk(project);
            Insert("RiskUser", new { RiskId = assigned, UserId = user });
            // The second identical active link checks that a risk linked twice still appears once
            // in the active list asserted below.
            Insert("RiskUser", new { RiskId = assigned, UserId = user });
            // A set DeactivationDate removes this link from GetActiveRisksByUserId, but
            // GetRisksByUserId below still returns the risk.
            Insert("RiskUser", new { RiskId = unassigned, UserId = user, DeactivationDate = DateTime.Now });

            Assert.Equal(new[] { assigned }, new RiskRepository().GetActiveRisksByUserId(user).Select(r => r.Id).ToArray());
            // The ids are sorted first because the repository's order is not part of the
            // expectation.
            Assert.Equal(new[] { assigned, unassigned }, new RiskRepository().GetRisksByUserId(user).Select(r => r.Id).OrderBy(id => id).ToArray());
        }

        [Fact]
        public void UserProblemListFollowsActiveProblemUserLinks()
        {
            long user = NewUser(), project = NewProject();
            long assigned = Insert("Problem", new { ProjectId = project, Name = Unique("issue"), CreatedBy = 1, DateCreated = DateTime.Now, UpdatedBy = 1, IsClosed = false });
            long unlinked = Insert("Problem", new { ProjectId = project, Name = Unique("issue"), CreatedBy = 1, DateCreated = DateTime.Now, UpdatedBy = 1, IsClosed = false });
            Insert("ProblemUser", new { ProblemId = assigned, UserId = user });
            // The only link to unlinked is deactivated, so the active list must leave it out.
            Insert("ProblemUser", new { ProblemId = unlinked, UserId = user, DeactivationDate = DateTime.Now });

            Assert.Equal(new[] { assigned }, new ProblemRepository().GetAllActiveProblemsByUser(user).Select(p => p.Id).ToArray());
        }

        [Fact]
        public void DeletingRiskFilesRemovesItsUpdatesNotesAndDocumentsOnly()
        {
            long project = NewProject();
            long risk = NewRisk(project), other = NewRisk(project);
            long update = Insert("RiskUpdate", new { RiskId = risk, RiskUpdate = "note", CreatedBy = 1, DateCreated = DateTime.Now });
            // This note points at the update, not at the risk, so the delete must reach notes
            // through the risk's updates.
            Insert("RiskDocumentNote", new { RiskUpdateId = update, DocumentName = "n.txt", FileName = "n.txt", CreatedBy = 1, DateCreated = DateTime.Now });
            Insert("RiskDocument", new { RiskId = risk, DocumentName = "d.txt", FileName = "d.txt", CreatedBy = 1, DateCreated = DateTime.Now });
            Insert("RiskDocument", new { RiskId = other, DocumentName = "o.txt", FileName = "o.txt", CreatedBy = 1, DateCreated = DateTime.Now });

            RiskRepository.DeleteFilesByRiskId(risk);

            Assert.Equal(0, Count("RiskDocumentNote", "RiskUpdateId", update));
            Assert.Equal(0, Count("RiskUpdate", "RiskId", risk));
            Assert.Equal(0, Count("RiskDocument", "RiskId", risk));
            // The other risk's document survives, and the next assertion keeps the Risk row
            // itself, so only files are removed.
            Assert.Equal(1, Count("RiskDocument", "RiskId", other));
            Assert.Equal(1, Count("Risk", "Id", risk));
        }
    }
}
