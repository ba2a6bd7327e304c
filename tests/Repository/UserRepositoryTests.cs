/*
 * Tests user lookup, login, deactivation, project membership and the CreatedBy column against a
 * shared database. Each test seeds rows through the RepositoryDb helpers, then reads them back
 * through new repository instances. The Site collection keeps these tests from running in parallel
 * with other tests in that collection.
 */
using System;
using System.Linq;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Tests.Site;
using Xunit;
using static Tests.RepositoryTests.RepositoryDb;

namespace Tests.RepositoryTests
{
    [Collection("Site")]
    public class UserRepositoryTests
    {
        [Fact]
        public void AuthenticationTakesTheUserNameAndTheAesPassword()
        {
            long id = NewUser("s3cret");
            string userName = new UserRepository().GetUserName(id);
            // The overload taking a loaded User must return the same name as the one taking the
            // id.
            Assert.Equal(userName, new UserRepository().GetUserName(new UserRepository().GetById(id)));

            Assert.Equal(id, new UserRepository().GetForAuthentication(userName, "s3cret").Id);
            // Both a wrong password and a near-miss user name give null rather than an exception.
            Assert.Null(new UserRepository().GetForAuthentication(userName, "wrong"));
            Assert.Null(new UserRepository().GetForAuthentication(userName + "x", "s3cret"));
        }

        [Fact]
        public void DeactivatedUserCannotLogIn()
        {
            // The deactivation date is a day in the past, so the correct password alone must not
            // be enough.
            long id = NewUser("s3cret", DateTime.Now.AddDays(-1));
            string userName = new UserRepository().GetUserName(id);

            Assert.Null(new UserRepository().GetForAuthentication(userName, "s3cret"));
        }

        [Fact]
        public void DeactivateKeepsTheRowButDropsTheUserFromActiveLists()
        {
            long id = NewUser();
            var repository = new UserRepository();

            repository.Deactivate(id);

            // A count of 1 shows the row is still there, so deactivation only stamps
            // DeactivationDate and filters the user out.
            Assert.Equal(1, Count("User", "Id", id));
            Assert.NotNull(new UserRepository().GetById(id).DeactivationDate);
            Assert.DoesNotContain(new UserRepository().GetAllActive(), u => u.Id == id);
        }

        [Fact]
        public void ProjectUsersAreTheActiveUsersLinkedToTheProject()
        {
            long project = NewProject();
            // Only member should come back: gone is linked but deactivated, and outsider is never
            // linked.
            long member = NewUser(), gone = NewUser(deactivated: DateTime.Now), outsider = NewUser();
            long role = NewRole();
            Insert("UserProject", new { ProjectId = project, UserId = member, RoleId = role });
            Insert("UserProject", new { ProjectId = project, UserId = gone, RoleId = role });

            var users = new UserRepository().GetAllActiveByProjectId(project).Select(u => u.Id).ToList();

            Assert.Equal(new[] { member }, users);
        }

        [Fact]
        public void ANewRowRecordsTheUserOfTheRepositoryThatSavedIt()
        {
            User first = new UserRepository().GetById(NewUser()), second = new UserRepository().GetById(NewUser());
            // Each repository holds a different user, so each row's CreatedBy must match the
            // repository that saved it.
            var firstRepository = new GenericRepository<ExpenseType>(first);
            var secondRepository = new GenericRepository<ExpenseType>(second);
            var firstType = new ExpenseType { Code = Unique("T"), Name = Unique("type") };
            var secondType = new ExpenseType { Code = Unique("T"), Name = Unique("type") };

            firstRepository.Save(firstType);
            secondRepository.Save(secondType);

            // CreatedBy is read with raw SQL so the check doesn't depend on the entity mapping.
            Assert.Equal(first.Id, Convert.ToInt64(Db.Scalar("SELECT `CreatedBy` FROM `ExpenseType` WHERE `Id` = @p0", firstType.Id)));
            Assert.Equal(second.Id, Convert.ToInt64(Db.Scalar("SELECT `CreatedBy` FROM `ExpenseType` WHERE `Id` = @p0", secondType.Id)));
        }
    }
}
