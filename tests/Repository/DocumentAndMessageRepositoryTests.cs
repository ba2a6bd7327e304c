/*
 * Writes rows straight into the test database with the RepositoryDb helpers, calls one repository
 * method, and compares names or ids. Each test makes its own project, users and records with
 * unique names, and it sorts or filters the results so that the order of rows does not matter. It
 * covers the document list that joins project and risk documents, the notification queries and
 * counts, message deletion and the Gantt activity list.
 */
using System;
using System.Data;
using System.Linq;
using Repository;
using Xunit;
using static Tests.RepositoryTests.RepositoryDb;

namespace Tests.RepositoryTests
{
    [Collection("Site")]
    public class DocumentAndMessageRepositoryTests
    {
        [Fact]
        public void ProjectDocumentListUnitesTheDocumentsOfEveryKindOfRecord()
        {
            long project = NewProject(), author = NewUser();
            Insert("ProjectDocument", new { ProjectId = project, DocumentName = "plan.pdf", FileName = "p1.pdf", Description = "plan", CreatedBy = author, DateCreated = DateTime.Now });
            // This document has a DeactivationDate, and the assertion below expects it to stay out
            // of the list.
            Insert("ProjectDocument", new { ProjectId = project, DocumentName = "old.pdf", FileName = "p0.pdf", Description = "old", CreatedBy = author, DateCreated = DateTime.Now, DeactivationDate = DateTime.Now });
            Insert("RiskDocument", new { RiskId = NewRisk(project), DocumentName = "risk.doc", FileName = "r1.doc", Description = "r", CreatedBy = author, DateCreated = DateTime.Now });

            var documents = DocumentRepository.GetByProject(project.ToString());

            Assert.Equal(new[] { "ProjectDocument:plan.pdf", "RiskDocument:risk.doc" },
                documents.Select(d => d.EntityType + ":" + d.DocumentName).OrderBy(s => s).ToArray());
            // Risk documents carry the risk folder as their path.
            Assert.Equal("/Files/Documents/Risk/", documents.Single(d => d.EntityType == "RiskDocument").FilePath);
        }

        [Fact]
        public void NotificationsAreTheUsersTypeOneMessagesNewestFirst()
        {
            long user = NewUser(), other = NewUser();
            long notification = Insert("Message", new { Title = Unique("notice"), Body = "b", Type = 1, Folder = 1, MessagePriority = 2, IsRead = false, CreatedBy = other, DateCreated = DateTime.Now });
            // A read notification dated a day earlier; newest first puts it after notification.
            long older = Insert("Message", new { Title = Unique("notice"), Body = "b", Type = 1, Folder = 1, MessagePriority = 2, IsRead = true, CreatedBy = other, DateCreated = DateTime.Now.AddDays(-1) });
            long message = Insert("Message", new { Title = Unique("mail"), Body = "b", Type = 2, Folder = 2, MessagePriority = 2, IsRead = false, CreatedBy = other, DateCreated = DateTime.Now });
            Insert("MessageUser", new { MessageId = notification, UserId = user, IsRead = false });
            Insert("MessageUser", new { MessageId = message, UserId = user, IsRead = false });
            // Each MessageUser row repeats the IsRead of its Message, so the counts below hold
            // whichever of the two columns is read.
            Insert("MessageUser", new { MessageId = older, UserId = user, IsRead = true });
            var repository = new MessageRepository();

            Assert.Equal(new[] { notification, older }, repository.GetAllActiveNotificationsByUserId(user).Select(m => m.Id).ToArray());
            Assert.Equal(1, repository.GetNumberOfUnreadNotificationsByUserId(user));
            // The one unread type 2 message is counted as a message, not as a notification.
            Assert.Equal(1, repository.GetNumberOfUnreadMessagesByUserId(user));
        }

        [Fact]
        public void DeleteMessageRemovesTheMessageAndItsRecipientRows()
        {
            long user = NewUser();
            long message = Insert("Message", new { Title = Unique("mail"), Body = "b", Type = 2, Folder = 2, MessagePriority = 2, IsRead = false, CreatedBy = user, DateCreated = DateTime.Now });
            Insert("MessageUser", new { MessageId = message, UserId = user, IsRead = false });

            MessageRepository.DeleteMessage(message);

            // The recipient rows are gone along with the message itself.
            Assert.Equal(0, Count("MessageUser", "MessageId", message));
            Assert.Equal(0, Count("Message", "Id", message));
        }

        [Fact]
        public void GanttProcedureListsTheActiveActivitiesOfTheProjectOrOfOneUser()
        {
            long project = NewProject(), user = NewUser();
            long first = NewActivity(project), second = NewActivity(project);
            NewActivity(project, deactivated: DateTime.Now);
            Insert("ActivityUser", new { ActivityId = second, UserId = user });

            // With "0" as the last argument, every active activity of the project is listed, and
            // the deactivated third one is left out.
            Assert.Equal(new[] { first, second }, GanttIds(GanttActivities.GetGanttActivities(project, "en", "0")));
            // A user id in its place keeps only the activities linked to that user through
            // ActivityUser.
            Assert.Equal(new[] { second }, GanttIds(GanttActivities.GetGanttActivities(project, "en", user.ToString())));
        }

        static long[] GanttIds(DataTable table)
        {
            // Ids go through Convert.ToInt64 so that any integer column type compares, and they
            // are sorted so that the expected arrays are written in ascending order.
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r["Id"])).OrderBy(id => id).ToArray();
        }
    }
}
