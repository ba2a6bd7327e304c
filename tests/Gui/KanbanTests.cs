/*
 * Tests the new Kanban board and the old one against the running site and its database. Each test
 * seeds data directly: NewProject adds a project and records it for Dispose to deactivate,
 * NewActivity adds activities, and OnBoard puts an activity on the board as a card. The test then
 * loads pages through a Browser or posts JSON to the pages' web methods through Call, and checks
 * the outcome by reading tables back through Scalar, Count and Placement. Administrator calls
 * share one session created on first use. Tests that need another user open their own Browser.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Tests.Site;
using Xunit;

namespace Tests.Gui
{
    /// <summary>The Kanban board (page and web methods) and the old board.</summary>
    [Collection("Site")]
    public class KanbanTests : IDisposable
    {
        /// <summary>
        /// Holds the ids of the projects NewProject creates. xUnit builds a new instance for each
        /// test, so the list only ever holds the current test's projects.
        /// </summary>
        readonly System.Collections.Generic.List<long> projects = new System.Collections.Generic.List<long>();

        /// <summary>The test's projects are deactivated after it, so that they do not fill the project lists of other tests.</summary>
        public void Dispose()
        {
            // Only DeactivationDate is set; the project's activities, members and board settings
            // stay in the database.
            foreach (long project in projects)
                Db.Exec("UPDATE `Project` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", project);
        }


        /// <summary>A project with its creator as project manager and the three seeded columns on its board, as a new project gets them.</summary>
        long NewProject(string name, long user, bool isPrivate = false)
        {
            // Db.Exec's result is used as the new project's id by every insert below. The name is
            // also stored as ProjectNumber (@p0 twice), and user @p1 is both creator and manager.
            // The date range runs from ten days ago to three months ahead, so today always falls
            // inside it.
            long id = Db.Exec("INSERT INTO `Project` (`Name`, `ProjectNumber`, `CreatedBy`, `DateCreated`, `StartDate`, `EndDate`, `IsArchived`, `IsPrivate`, `ManagerId`, `CurrencyId`, `ProjectStatusId`, `ProjectPrice`) " +
                "VALUES (@p0, @p0, @p1, NOW(), CURDATE() - INTERVAL 10 DAY, CURDATE() + INTERVAL 3 MONTH, 0, @p2, @p1, 1, 1, 1000)", name, user, isPrivate);
            // Role 2 is the membership that GetUserPermissions answers with KanbanColumnAdd True
            // in the first test; the role 4 member in the second test gets False.
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 2, @p1)", id, user);
            for (int column = 1; column <= 3; column++)
                Db.Exec("INSERT INTO `KanbanProjectSetting` (`ProjectId`, `ColumnId`, `ColumnColor`, `CreatedBy`, `DateCreated`, `kanbanrowId`, `ColumnOrdinalNumber`, `RowOrdinalNumber`) " +
                    "VALUES (@p0, @p1, @p1, 1, NOW(), 0, @p1, 0)", id, column);
            // The id is recorded before returning, so Dispose still deactivates the project if a
            // later assertion fails.
            projects.Add(id);
            return id;
        }

        /// <summary>
        /// Adds an open, non-milestone activity created by user 1. It runs from today for five days
        /// and uses its name as its description. The ordinal is its place in the project's activity
        /// order, which ReorderActivities changes. Returns the new id.
        /// </summary>
        static long NewActivity(long project, string name, int ordinal)
        {
            return Db.Exec("INSERT INTO `Activity` (`Name`, `Description`, `StartDate`, `EndDate`, `Progress`, `DateCreated`, `CreatedBy`, `ProjectId`, `IsClosed`, `IsMilestone`, `DateUpdated`, `UpdatedBy`, `OrdinalNumber`, `CurrencyId`, `PriorityId`) " +
                "VALUES (@p0, @p0, CURDATE(), CURDATE() + INTERVAL 5 DAY, 0, NOW(), 1, @p1, 0, 0, NOW(), 1, @p2, 1, 3)", name, project, ordinal);
        }

        /// <summary>
        /// Puts an activity on the board in the given column and row; row 0 is the default row that
        /// NewProject's settings use. The ordinal is the card's position within that cell. An
        /// activity left off this table is shown in the backlog.
        /// </summary>
        static long OnBoard(long project, long activity, long column, long row, int ordinal)
        {
            return Db.Exec("INSERT INTO `KanbanProjectActivity` (`ProjectId`, `ActivityId`, `ColumnId`, `RowId`, `CreatedBy`, `DateCreated`, `LastUpdatedBy`, `LastUpdatedDate`, `OrdinalNumber`) " +
                "VALUES (@p0, @p1, @p2, @p3, 1, NOW(), 1, NOW(), @p4)", project, activity, column, row, ordinal);
        }

        /// <summary>A session of the seeded administrator, opened by a page as the board's own is.</summary>
        static readonly Lazy<Browser> Admin = new Lazy<Browser>(() => Opened(new Browser()));

        /// <summary>
        /// Loads the project list once so the browser holds a session before any web method is
        /// posted to it. Returns the same browser so the call can be chained. The shared
        /// administrator Lazy runs this on the first Call only, and every test after that reuses
        /// it.
        /// </summary>
        static Browser Opened(Browser browser)
        {
            browser.Get("Pages/ProjectList.aspx");
            return browser;
        }

        /// <summary>Calls a web method of the page with a JSON body as the administrator; returns the JSON answer ({"d": ...}).</summary>
        static string Call(string page, string method, string json) => Call(Admin.Value, page, method, json);

        /// <summary>Calls a web method as the user of the browser's session (the methods that record who acted).</summary>
        static string Call(Browser browser, string page, string method, string json)
        {
            // Builds the page-method address, e.g. Call("Kanban", "GetColumns", …) posts to
            // Pages/Kanban.aspx/GetColumns. The JSON body carries the method's arguments by
            // parameter name.
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(Browser.Site, "Pages/" + page + ".aspx/" + method)) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
            // Html holds the raw JSON answer. Most methods return a string inside "d", so their
            // payload appears with escaped quotes, which is why assertions look for \"Passed\" or
            // \"KanbanColumnAdd\".
            return browser.Send(request).Html;
        }

        /// <summary>
        /// A missing row and a NULL column both come out of `as DateTime?` as null, which several
        /// assertions rely on.
        /// </summary>
        static object Scalar(string sql, params object[] args) => Db.Scalar(sql, args);

        /// <summary>
        /// Converts COUNT(*) to long so it compares equal to literals such as 1L and 0L.
        /// </summary>
        static long Count(string sql, params object[] args) => Convert.ToInt64(Db.Scalar(sql, args));

        [Fact]
        public void BoardOpensWithItsColumnsRowsAndCards()
        {
            // The first activity stays off the board, so it belongs in the backlog; the second is
            // placed in column 2.
            long project = NewProject("Board opened", 1);
            long todo = NewActivity(project, "Paint the fence", 1), doing = NewActivity(project, "Fix the gate", 2);
            OnBoard(project, doing, 2, 0, 1);

            var browser = new Browser();
            Page page = browser.Get("Pages/Kanban.aspx?pid=" + project);
            // Checking the path confirms the page was served and not redirected to the error page,
            // as it is at the end of this test.
            Assert.Equal("/Pages/Kanban.aspx", page.Uri.AbsolutePath);
            Assert.Equal(project.ToString(), page["hdnProjectId"]);
            Assert.Contains("kanbanBoard", page.Html);
            // The board's btnKanban button leads to the Gantt chart page.
            Assert.Equal("/Pages/Gantt.aspx", browser.Click(page, "btnKanban").Uri.AbsolutePath);

            string columns = Call("Kanban", "GetColumns", "{\"language\":\"en-US\",\"prid\":" + project + ",\"usid\":1}");
            // The ".*" between ids requires the backlog first and then the three seeded columns in
            // their ordinal order.
            Assert.Matches("\"id\":\"backlog\".*\"id\":\"todo\".*\"id\":\"inprogress\".*\"id\":\"done\"", columns);

            string data = Call("Kanban", "GetDataForKanban", "{\"prid\":" + project + ",\"usid\":1,\"language\":\"en-US\"}");
            // The answer embeds the card list as an escaped JSON string. The activity without a
            // placement reports column backlog, and the placed one reports inprogress, the id of
            // column 2.
            Assert.Matches(@"Paint the fence\\"",.*KanbanKolona\\"":\\""backlog\\""", data);
            Assert.Matches(@"Fix the gate\\"",.*KanbanKolona\\"":\\""inprogress\\""", data);

            // parametaR is the user id and the project id joined by ';'.
            string rights = Call("Kanban", "GetUserPermissions", "{\"parametaR\":\"1;" + project + "\"}");
            Assert.Contains(@"\""KanbanColumnAdd\"":\""True\""", rights);

            // a column the user has no setting for yet is hidden, on either board
            string hidden = "SELECT `Hide` FROM `KanbanUserProjectSetting` WHERE `ProjectId` = @p0 AND `UserId` = 1 AND `ColumnId` = @p1";
            // HideColumns takes project#user#column#flag. Neither board has a user setting for
            // these columns beforehand, and the call leaves a setting with Hide true.
            Assert.Contains("\"Passed\":true", Call("Kanban", "HideColumns", "{\"value\":\"" + project + "#1#1#true\"}"));
            Assert.True(Convert.ToBoolean(Scalar(hidden, project, 1)));
            Assert.Contains("\"Passed\":true", Call("KanbanOld", "HideColumns", "{\"value\":\"" + project + "#1#2#true\"}"));
            Assert.True(Convert.ToBoolean(Scalar(hidden, project, 2)));

            // a deactivated project's board is refused
            Db.Exec("UPDATE `Project` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", project);
            // The deactivation is done here directly, so the board must refuse the project from
            // this point on.
            Assert.Equal("/ErrorPage.aspx", browser.Get("Pages/Kanban.aspx?pid=" + project).Uri.AbsolutePath);
        }

        /// <summary>A member who is no project manager gets the board without the column and row rights; a private project is closed to others.</summary>
        [Fact]
        public void ViewerHasNoColumnRightsAndPrivateBoardIsRefused()
        {
            // Only the viewer joins the project; the outsider stays outside it and is used against
            // a private project below.
            long project = NewProject("Board watched", 1), viewer = Db.NewUser("boardviewer", 4), outsider = Db.NewUser("boardoutsider", 4);
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 4, @p1)", project, viewer);
            string rights = Call("Kanban", "GetUserPermissions", "{\"parametaR\":\"" + viewer + ";" + project + "\"}");
            Assert.Contains(@"\""KanbanColumnAdd\"":\""False\""", rights);
            Assert.Contains(@"\""ViewTask\"":\""True\""", rights);

            // the viewer's own session neither deletes, moves nor unlinks a card
            long card = NewActivity(project, "Watched card", 1), next = NewActivity(project, "Next card", 2);
            // Links the card to the next activity, type 1. The id is kept so the unlink attempt
            // can be checked.
            long link = Db.Exec("INSERT INTO `ActivityPreprocess` (`ActivityId`, `CreatedBy`, `DateCreated`, `PreprocessType`, `ReferingActivityId`) VALUES (@p0, 1, NOW(), 1, @p1)", card, next);
            Browser watcher = Opened(new Browser("boardviewer"));
            // The data fields are joined by ';', with the card first and the project and the
            // viewer further along. The assertions below show that the viewer's session leaves the
            // card undeleted.
            Call(watcher, "Kanban", "DeleteAktivityModal", "{\"data\":\"" + card + ";;;;;;;;;;;" + project + ";;;;;" + viewer + "\"}");
            // The literal word "project" closes the parameter, after the card and the activity it
            // goes next to.
            Assert.Contains("\"Passed\":false", Call(watcher, "Kanban", "ReorderActivities", "{\"parametar\":\"" + card + ";" + next + ";" + next + ";project\"}"));
            Call(watcher, "Kanban", "DeleteLink", "{\"linkId\":" + link + "}");
            // The card, its ordinal and the link are all unchanged after the three attempts.
            Assert.Null(Scalar("SELECT `DeactivationDate` FROM `Activity` WHERE `Id` = @p0", card) as DateTime?);
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT `OrdinalNumber` FROM `Activity` WHERE `Id` = @p0", card)));
            Assert.Null(Scalar("SELECT `DeactivationDate` FROM `ActivityPreprocess` WHERE `Id` = @p0", link) as DateTime?);
            // hiding a column changes the viewer's own setting, not the one of the user the call names
            string setting = "INSERT INTO `KanbanUserProjectSetting` (`ProjectId`, `ColumnId`, `ColumnColor`, `CreatedBy`, `DateCreated`, `UserId`, `Hide`, `OrdinalNumber`) VALUES (@p0, 1, 1, 1, NOW(), @p1, 0, 1)";
            // Two settings for column 1 with Hide 0: one belongs to user 1 and one to the viewer.
            long adminColumn = Db.Exec(setting, project, 1), viewerColumn = Db.Exec(setting, project, viewer);
            // The value names user 1, but the session belongs to the viewer. Only the viewer's
            // setting becomes hidden.
            Call(watcher, "Kanban", "HideColumns", "{\"value\":\"" + project + "#1#1#true\"}");
            Assert.False(Convert.ToBoolean(Scalar("SELECT `Hide` FROM `KanbanUserProjectSetting` WHERE `Id` = @p0", adminColumn)));
            Assert.True(Convert.ToBoolean(Scalar("SELECT `Hide` FROM `KanbanUserProjectSetting` WHERE `Id` = @p0", viewerColumn)));
            // nor deletes a column, on either board
            string doneColumn = "SELECT COUNT(*) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `ColumnId` = 3";
            // The old board's value puts the column id in the fourth ';' field; the new board
            // takes an object naming column "done" with index 3.
            Call(watcher, "KanbanOld", "DeleteColumn", "{\"value\":\"" + project + ";;;3\"}");
            Assert.Equal(1L, Count(doneColumn, project));
            Call(watcher, "Kanban", "DeleteColumn", "{\"value\":{\"projekatId\":" + project + ",\"user\":1,\"id\":\"done\",\"columnIndex\":\"3\",\"columnOldName\":\"done\",\"label\":\"done\",\"ordinal_number\":\"1\"},\"columnIndexList\":[]}");
            Assert.Equal(1L, Count(doneColumn, project));

            // A private project owned by user 1; the outsider is not a member of it.
            long hidden = NewProject("Board kept private", 1, true);
            Page refused = new Browser("boardoutsider").Get("Pages/Kanban.aspx?pid=" + hidden);
            Assert.Equal("/ErrorPage.aspx", refused.Uri.AbsolutePath);
            // The body names usid 1, yet the outsider's session is refused with Passed false, so
            // access follows the session and not the body.
            Assert.Contains("\"Passed\":false", Call(Opened(new Browser("boardoutsider")), "Kanban", "GetDataForKanban", "{\"prid\":" + hidden + ",\"usid\":1,\"language\":\"en-US\"}"));
            // A plain member still opens a board that is not private.
            Assert.Equal("/Pages/Kanban.aspx", new Browser("boardviewer").Get("Pages/Kanban.aspx?pid=" + project).Uri.AbsolutePath);
        }

        static string Moved(long project, long card, string from, string fromRow, string to, string toRow, string before, string oldOrder, string newOrder)
        {
            return Call("Kanban", "MoveCardsToColumns", "{\"value\":{\"before\":" + (before == null ? "null" : "\"" + before + "\"") + ",\"columnId\":\"" + to + "\",\"id\":" + card
                + ",\"projekatId\":" + project + ",\"rowId\":\"" + toRow + "\",\"staraKolona\":\"" + from + "\",\"stariOrdinalNumber\":1,\"stariRowId\":\"" + fromRow + "\",\"user\":1},"
                + "\"ValueOrderedOld\":[" + oldOrder + "],\"ValueOrderedNew\":[" + newOrder + "]}");
        }

        /// <summary>
        /// Indexes are zero-based, while stored ordinals start at one: index 0 becomes
        /// OrdinalNumber 1 and index 1 becomes 2, as the first move in the next test shows.
        /// </summary>
        static string Place(long card, int index) => "{\"id\":" + card + ",\"index\":" + index + "}";

        /// <summary>
        /// Reads one field of the card's board placement. The result is null once the card is off
        /// the board. The field name is written into the SQL text.
        /// </summary>
        static object Placement(long card, string column) => Scalar("SELECT `" + column + "` FROM `KanbanProjectActivity` WHERE `ActivityId` = @p0", card);

        [Fact]
        public void CardMovesBetweenColumnsAndRowsAndKeepsItsOrder()
        {
            long project = NewProject("Board moved", 1);
            long first = NewActivity(project, "Order bricks", 1), second = NewActivity(project, "Mix mortar", 2);
            OnBoard(project, second, 1, 0, 1);

            // from the backlog to the first column, in front of the card there
            Moved(project, first, "backlog", "default", "todo", "default", second.ToString(), "", Place(first, 0) + "," + Place(second, 1));
            Assert.Equal(1L, Convert.ToInt64(Placement(first, "ColumnId")));
            Assert.Equal(1, Convert.ToInt32(Placement(first, "OrdinalNumber")));
            Assert.Equal(2, Convert.ToInt32(Placement(second, "OrdinalNumber")));

            // to another column and, with a row of its own, into that row
            Call("Kanban", "AddRow", "{\"value\":{\"row\":\"Blocked\",\"label\":\"Blocked\",\"hexBoja\":\"#E74C3C\",\"language\":\"en-US\",\"before\":\"\",\"projekatId\":" + project + ",\"user\":1},\"language\":\"en-US\"}");
            long blocked = Convert.ToInt64(Scalar("SELECT `Id` FROM `KanbanRow` WHERE `Name` = 'Blocked'"));
            Moved(project, first, "todo", "default", "inprogress", "blocked", null, Place(second, 0), Place(first, 0));
            Assert.Equal(2L, Convert.ToInt64(Placement(first, "ColumnId")));
            Assert.Equal(blocked, Convert.ToInt64(Placement(first, "RowId")));
            Assert.Equal(1, Convert.ToInt32(Placement(second, "OrdinalNumber")));
            // The board data reports the card under inprogress, with column 2's colour, KolonaId 2
            // and the new row's id.
            Assert.Contains(@"KanbanKolona\"":\""inprogress\"",\""Subtask\"":false,\""SubtaskOf\"":null,\""Boja\"":\""#F39C12\"",\""KolonaId\"":\""2\"",\""RowsId\"":" + blocked,
                Call("Kanban", "GetDataForKanban", "{\"prid\":" + project + ",\"usid\":1,\"language\":\"en-US\"}"));

            // the card dialog's column list puts it at the end of another column; back to the backlog takes it off the board
            Call("Kanban", "AddCardToColumn", "{\"value\":\"" + first + ";3;" + project + ";1\"}");
            Assert.Equal(3L, Convert.ToInt64(Placement(first, "ColumnId")));
            // Moving to the backlog deletes the placement row, so even its Id reads null.
            Moved(project, first, "done", "blocked", "backlog", "default", null, "", "");
            Assert.Null(Placement(first, "Id"));

            // placed after the other activity in the activity order
            Call("Kanban", "ReorderActivities", "{\"parametar\":\"" + first + ";" + second + ";" + second + ";project\"}");
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT `OrdinalNumber` FROM `Activity` WHERE `Id` = @p0", first)));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT `OrdinalNumber` FROM `Activity` WHERE `Id` = @p0", second)));
        }

        [Fact]
        public void ColumnsAndRowsAreAddedRenamedOrderedAndDeleted()
        {
            long project = NewProject("Board arranged", 1);
            // An empty pozicija is sent. Two calls to the same payload near the end of the test
            // show how a repeated name is handled.
            string hold = "{\"value\":{\"kolona\":\"On hold\",\"pozicija\":\"\",\"hexBoja\":\"#E74C3C\",\"language\":\"en-US\",\"projekatId\":" + project + ",\"user\":1},\"language\":\"en-US\"}";
            string add = Call("Kanban", "AddColumn", hold);
            // The answer's id is the name lowercased without spaces, and the label keeps the typed
            // text.
            Assert.Contains(@"\""id\"":\""onhold\"",\""label\"":\""On hold\""", add);
            // The column record stores the name without its space, in its typed case.
            long held = Convert.ToInt64(Scalar("SELECT `Id` FROM `KanbanColumn` WHERE `Name` = 'Onhold'"));
            // The new setting comes after the three seeded ones with ordinal 4. Its stored
            // ColumnColor is 4 as well, not the hex colour sent.
            Assert.Equal(4, Convert.ToInt32(Scalar("SELECT `ColumnOrdinalNumber` FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `ColumnId` = @p1", project, held)));
            Assert.Equal(4L, Convert.ToInt64(Scalar("SELECT `ColumnColor` FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `ColumnId` = @p1", project, held)));

            // renamed: the project's setting and its cards go to the column of the new name
            long card = NewActivity(project, "Wait for permit", 1);
            OnBoard(project, card, held, 0, 1);
            // The column is named by its board id "onhold" and by its record id. The new name
            // "Shelved" gets a column record of its own, and the card moves to it.
            Call("Kanban", "RenameColumn", "{\"value\":{\"projekatId\":" + project + ",\"user\":1,\"nazivkolone\":\"onhold\",\"columnid\":" + held + ",\"newName\":\"Shelved\",\"languageCode\":\"en-US\"}}");
            long shelved = Convert.ToInt64(Scalar("SELECT `Id` FROM `KanbanColumn` WHERE `Name` = 'Shelved'"));
            Assert.Equal(shelved, Convert.ToInt64(Placement(card, "ColumnId")));
            Assert.Contains("\"id\":\"shelved\",\"label\":\"Shelved\"", Call("Kanban", "GetColumns", "{\"language\":\"en-US\",\"prid\":" + project + ",\"usid\":1}"));

            // reordered: the new column first
            string order = "";
            // The new column first, then the seeded ones. Each item gets a one-based index.
            string[] ids = { "shelved", "todo", "inprogress", "done" };
            for (int i = 0; i < ids.Length; i++)
                order += (i > 0 ? "," : "") + "{\"projekatId\":" + project + ",\"user\":1,\"id\":\"" + ids[i] + "\",\"index\":" + (i + 1) + "}";
            Call("Kanban", "ReorderColumns", "{\"columnIndexList\":[" + order + "]}");
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT `ColumnOrdinalNumber` FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `ColumnId` = @p1", project, shelved)));

            // a column that holds a card is not deleted; an empty one leaves the board
            Assert.Contains("1;The column cannot be deleted", Call("Kanban", "CheckColumn", "{\"value\":\"shelved\"}"));
            // {0} and {1} are filled with string.Replace rather than string.Format, because the
            // JSON's own braces are not format items.
            string delete = "{\"value\":{\"projekatId\":" + project + ",\"user\":1,\"id\":\"{0}\",\"columnIndex\":\"{1}\",\"columnOldName\":\"{0}\",\"label\":\"{0}\",\"ordinal_number\":\"1\"},\"columnIndexList\":[]}";
            Call("Kanban", "DeleteColumn", delete.Replace("{0}", "shelved").Replace("{1}", shelved.ToString()));
            // The delete is refused while the card is in the column, so its setting stays.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `ColumnId` = @p1", project, shelved));
            // The empty done column leaves the project's settings, while its KanbanColumn record
            // is still there.
            Call("Kanban", "DeleteColumn", delete.Replace("{0}", "done").Replace("{1}", "3"));
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `ColumnId` = 3", project));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `KanbanColumn` WHERE `Id` = 3"));

            // rows: added for each column, renamed, moved and deleted
            string row = "{\"value\":{\"row\":\"{0}\",\"label\":\"{0}\",\"hexBoja\":\"#2ECC71\",\"language\":\"en-US\",\"before\":\"\",\"projekatId\":" + project + ",\"user\":1},\"language\":\"en-US\"}";
            Call("Kanban", "AddRow", row.Replace("{0}", "Team A"));
            Call("Kanban", "AddRow", row.Replace("{0}", "Team B"));
            // Row names are stored without spaces, e.g. "Team A" becomes 'TeamA'.
            long teamA = Convert.ToInt64(Scalar("SELECT `Id` FROM `KanbanRow` WHERE `Name` = 'TeamA'")), teamB = Convert.ToInt64(Scalar("SELECT `Id` FROM `KanbanRow` WHERE `Name` = 'TeamB'"));
            Assert.Equal(3L, Count("SELECT COUNT(*) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `kanbanrowId` = @p1", project, teamA));
            // The old row is named by its lowercase id, "teama". Its three settings move to the
            // record for the new name.
            Call("Kanban", "RenameRow", "{\"value\":{\"projekatId\":" + project + ",\"user\":1,\"oldRowName\":\"teama\",\"newRowName\":\"Crew\",\"language\":\"en-US\"}}");
            long crew = Convert.ToInt64(Scalar("SELECT `Id` FROM `KanbanRow` WHERE `Name` = 'crew'"));
            Assert.Equal(3L, Count("SELECT COUNT(*) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `kanbanrowId` = @p1", project, crew));
            // teamb goes to index 1 and crew to index 2, so every teamB setting ends with
            // RowOrdinalNumber 1.
            Call("Kanban", "MoveRow", "{\"rowIndexList\":[{\"rowId\":\"teamb\",\"index\":1,\"projekatId\":" + project + ",\"user\":1},{\"rowId\":\"crew\",\"index\":2,\"projekatId\":" + project + ",\"user\":1}]}");
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT MAX(`RowOrdinalNumber`) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `kanbanrowId` = @p1", project, teamB)));
            // Removing the backslashes lets the regex match the escaped inner JSON. teamb must now
            // be listed before crew.
            Assert.Matches("NameLocalized.*teamb.*NameLocalized.*crew", Call("Kanban", "GetDataForKanban", "{\"prid\":" + project + ",\"usid\":1,\"language\":\"en-US\"}").Replace("\\", ""));
            // noviRaspored gives the rows that remain their new one-based indexes.
            Call("Kanban", "DeleteRow", "{\"value\":{\"projekatId\":" + project + ",\"user\":1,\"rowid\":\"teamb\"},\"noviRaspored\":[{\"rowid\":\"crew\",\"index\":1}]}");
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `kanbanrowId` = @p1", project, teamB));
            // Unlike a deleted column, a deleted row loses its KanbanRow record too.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `KanbanRow` WHERE `Id` = @p0", teamB));
            // the remaining row takes its new place and keeps the order of its columns
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT MAX(`RowOrdinalNumber`) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `kanbanrowId` = @p1", project, crew)));
            // Three distinct column ordinals in crew's settings show that its columns were not
            // renumbered onto each other.
            Assert.Equal(3L, Count("SELECT COUNT(DISTINCT `ColumnOrdinalNumber`) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `kanbanrowId` = @p1", project, crew));

            // a column added twice under the same name has one setting for the default row and one for the remaining row
            Call("Kanban", "AddColumn", hold);
            Call("Kanban", "AddColumn", hold);
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `ColumnId` = @p1", project, held));
        }

        /// <summary>A row renamed to the name of another row of the board joins that row: its own settings go, its cards move over.</summary>
        [Fact]
        public void RowRenamedToAnotherRowsNameJoinsThatRow()
        {
            long project = NewProject("Board with joined rows", 1);
            string row = "{\"value\":{\"row\":\"{0}\",\"label\":\"{0}\",\"hexBoja\":\"#2ECC71\",\"language\":\"en-US\",\"before\":\"\",\"projekatId\":" + project + ",\"user\":1},\"language\":\"en-US\"}";
            Call("Kanban", "AddRow", row.Replace("{0}", "Night shift"));
            Call("Kanban", "AddRow", row.Replace("{0}", "Day shift"));
            // Names without spaces, as stored: 'Nightshift' and 'Dayshift'.
            long night = Convert.ToInt64(Scalar("SELECT `Id` FROM `KanbanRow` WHERE `Name` = 'Nightshift'")), day = Convert.ToInt64(Scalar("SELECT `Id` FROM `KanbanRow` WHERE `Name` = 'Dayshift'"));
            long card = NewActivity(project, "Check the pumps", 1);
            // The card sits in column 1 of the night row, which is about to be renamed.
            OnBoard(project, card, 1, night, 1);

            // The new name matches the existing day row, so the night row merges into it rather
            // than taking a new record.
            Assert.Contains("\"Passed\":true", Call("Kanban", "RenameRow", "{\"value\":{\"projekatId\":" + project + ",\"user\":1,\"oldRowName\":\"nightshift\",\"newRowName\":\"Day shift\",\"language\":\"en-US\"}}"));
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `kanbanrowId` = @p1", project, night));
            // Day keeps three settings, not six: the merged row's settings are dropped, not added
            // to it.
            Assert.Equal(3L, Count("SELECT COUNT(*) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `kanbanrowId` = @p1", project, day));
            // The card follows its row into the day row.
            Assert.Equal(day, Convert.ToInt64(Placement(card, "RowId")));
        }

        /// <summary>A seeded column keeps the name the board sends (the typed name without spaces), so it is renamed like any other.</summary>
        [Fact]
        public void SeededColumnIsRenamed()
        {
            long project = NewProject("Board with a renamed column", 1);
            long card = NewActivity(project, "Order tiles", 1);
            OnBoard(project, card, 1, 0, 1);
            Assert.Contains("\"Passed\":true", Call("Kanban", "RenameColumn", "{\"value\":{\"projekatId\":" + project + ",\"user\":1,\"nazivkolone\":\"todo\",\"columnid\":1,\"newName\":\"Up next\",\"languageCode\":\"en-US\"}}"));
            // The card now points at the record stored for the new name without its space,
            // 'Upnext'.
            Assert.Equal(Convert.ToInt64(Scalar("SELECT `Id` FROM `KanbanColumn` WHERE `Name` = 'Upnext'")), Convert.ToInt64(Placement(card, "ColumnId")));
        }

        /// <summary>
        /// Sends the card dialog. Card 0 makes a new card, placed in the given column and row. With
        /// dated false the start date is sent as null. The end date is four days ahead and progress
        /// "25". notified, when above 0, is the single id in usersDto.
        /// </summary>
        static string SaveCard(long project, long card, string name, string column, string row, bool dated = true, long notified = 0)
        {
            return Call("Kanban", "SaveActivityModal", "{\"activity\":{\"actId\":" + card + ",\"name\":\"" + name + "\",\"startDate\":" + (dated ? "\"" + DateTime.Today.ToString("yyyy-MM-dd") + "\"" : "null")
                + ",\"endDate\":\"" + DateTime.Today.AddDays(4).ToString("yyyy-MM-dd") + "\",\"cString\":\"\",\"estimatedHours\":6,\"autoValue\":\"0\",\"progress\":\"25\",\"priority\":1,"
                + "\"isMilestone\":false,\"description\":\"From the board\",\"projectId\":" + project + ",\"currency\":\"1\",\"closed\":false,\"workingHours\":2,\"price\":10,\"user\":1,"
                + "\"hdField\":\"false\",\"notificationDto\":{\"usersDto\":[" + (notified > 0 ? notified.ToString() : "") + "],\"message\":\"\"}},\"column\":\"" + column + "\",\"row\":\"" + row + "\"}");
        }

        [Fact]
        public void CardDialogSavesDetailsMembersCommentsDocumentsAndDeletes()
        {
            // Points the active mail setting at the fixture's SMTP port, so MailArrived can see
            // the notification later.
            Db.Exec("UPDATE `Mailsetting` SET `mailPort` = @p0, `mailUsername` = 'pm' WHERE `IsActive` = 1", SiteFixture.SmtpPort);
            long project = NewProject("Board cards", 1), member = Db.NewUser("boardmember12", 4);
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 4, @p1)", project, member);

            // a new card in a column of the default row, then edited
            Assert.Contains("\"Passed\":true", SaveCard(project, 0, "Pour concrete", "inprogress", "default"));
            long card = Convert.ToInt64(Scalar("SELECT `Id` FROM `Activity` WHERE `Name` = 'Pour concrete' AND `ProjectId` = @p0", project));
            // The new card lands in inprogress (column 2) of the default row.
            Assert.Equal(2L, Convert.ToInt64(Placement(card, "ColumnId")));
            // Creating the card records one message for the project's member, although usersDto is
            // empty.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `MessageUser` mu JOIN `Message` m ON m.`Id` = mu.`MessageId` WHERE mu.`UserId` = @p0 AND m.`ProjectId` = @p1", member, project));
            // Empty column and row are sent with the edit; only the name, progress and
            // notification are checked after it.
            SaveCard(project, card, "Pour the slab", "", "", notified: member);
            Assert.Equal("Pour the slab", Scalar("SELECT `Name` FROM `Activity` WHERE `Id` = @p0", card));
            Assert.Equal(25, Convert.ToInt32(Scalar("SELECT `Progress` FROM `Activity` WHERE `Id` = @p0", card)));
            Assert.Contains("Pour the slab", Call("Kanban", "GetActivitiesById", "{\"taskId\":\"" + card + "\"}"));
            // The member named in usersDto gets a mail at the address the test user is given.
            Assert.True(SiteFixture.MailArrived("boardmember12@localhost"));

            // a card without a start date starts today
            Assert.Contains("\"Passed\":true", SaveCard(project, 0, "Cure the slab", "todo", "default", dated: false));
            // A null start date is stored as today's date.
            Assert.Equal(DateTime.Today, Convert.ToDateTime(Scalar("SELECT `StartDate` FROM `Activity` WHERE `Name` = 'Cure the slab' AND `ProjectId` = @p0", project)).Date);

            // a team member added and removed
            var board = new Browser();
            // This browser gets its session from the board page itself. The member removal and the
            // comment are sent through it.
            board.Get("Pages/Kanban.aspx?pid=" + project);
            // The member id with a trailing '-', then 1 and the card, joined by ';'.
            Call("Kanban", "AddUserActivityModal", "{\"useri\":\"" + member + "-;1;" + card + "\"}");
            Assert.Contains("boardmember12", Call("Kanban", "GetGridUsersData", "{\"task\":" + card + "}"));
            // Parameters are the member, the card, the project and 1, joined by ';'. No
            // ActivityUser row is left for the card.
            Call(board, "Kanban", "DeleteUserFromActivity", "{\"parametri\":\"" + member + ";" + card + ";" + project + ";1\"}");
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `ActivityUser` WHERE `ActivityId` = @p0", card));

            // a comment with a file sent ahead, listed with its file and deleted
            var client = new HttpClient();
            var upload = new MultipartFormDataContent();
            upload.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("slab plan")), "file", "slab.txt");
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(Browser.Site, "Telerik.Web.UI.WebResource.axd?type=rau")) { Content = upload };
            // The upload is made as admin through the cookie. Its answer names the file, which the
            // comment below then refers to by name.
            request.Headers.Add("Cookie", "TestUser=admin");
            Assert.Contains("slab.txt", client.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
            // filenamesDto attaches the uploaded slab.txt under the description "Plan".
            Call(board, "Kanban", "SaveActivityComments", "{\"comments\":{\"actId\":" + card + ",\"user\":1,\"komentar\":\"Formwork is ready\",\"notificationDto\":{\"usersDto\":[],\"message\":\"Formwork is ready\"},"
                + "\"language\":\"2\",\"languageCode\":\"en-US\",\"filenamesDto\":[{\"fileName\":\"slab.txt\",\"fileDesc\":\"Plan\"}],\"virthPath\":\"\"}}");
            // The comment is stored as the card's ActivityUpdate row.
            long comment = Convert.ToInt64(Scalar("SELECT `Id` FROM `ActivityUpdate` WHERE `ActivityId` = @p0", card));
            string comments = Call("Kanban", "GetCommentsData", "{\"parametar\":\"" + card + ";1\"}");
            Assert.Contains("Formwork is ready", comments);
            Assert.Contains("slab.txt", comments);
            Call("Kanban", "DeleteCommentsFromActivity", "{\"parameter\":\"" + comment + "\"}");
            // Deleting a comment only sets its DeactivationDate.
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `ActivityUpdate` WHERE `Id` = @p0", comment) as DateTime?);

            // a document sent ahead and saved to the card
            upload = new MultipartFormDataContent();
            upload.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("permit scan")), "file", "permit.txt");
            request = new HttpRequestMessage(HttpMethod.Post, new Uri(Browser.Site, "Telerik.Web.UI.WebResource.axd?type=rau")) { Content = upload };
            request.Headers.Add("Cookie", "TestUser=admin");
            // This upload's answer is not checked; the saved file's content is checked below
            // instead.
            client.SendAsync(request).Wait();
            // The ';'-joined data gives the card and 1, leaves several fields empty, then gives
            // the uploaded name, the description and "docs".
            Call("Kanban", "SaveActivityDocument", "{\"data\":\"" + card + ";1;;;;;;permit.txt;Building permit;docs\"}");
            // The stored FileName differs from the uploaded name, so it is read back from the
            // table to find the file under the site's activity documents folder.
            string stored = (string)Scalar("SELECT `FileName` FROM `ActivityDocument` WHERE `ActivityId` = @p0 AND `DocumentName` = 'permit.txt'", card);
            Assert.Equal("permit scan", System.IO.File.ReadAllText(System.IO.Path.Combine(SiteFixture.Run, "site/Files/Documents/Activity", stored)));
            Assert.Contains("Building permit", Call("Kanban", "GetGridDocumentData", "{\"task\":" + card + "}"));

            // deleted from the dialog: off the board as well
            string data = card + ";;;;;;;;;;;" + project + ";;;;;1";
            Call("Kanban", "DeleteAktivityModal", "{\"data\":\"" + data + "\"}");
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `Activity` WHERE `Id` = @p0", card) as DateTime?);
            // Deleting the card also removes its board placement.
            Assert.Null(Placement(card, "Id"));
        }

        /// <summary>The old board draws the columns and cards on the server; its web methods take the values joined by ';'.</summary>
        [Fact]
        public void OldBoardShowsCardsMovesThemAndAddsAColumn()
        {
            long project = NewProject("Old board", 1);
            // The second name holds angle brackets, which must never appear raw in the rendered
            // page.
            long card = NewActivity(project, "Sand the floor", 1), waiting = NewActivity(project, "Varnish the floor <oak>", 2);
            OnBoard(project, card, 1, 0, 1);

            var browser = new Browser();
            // The old board is reached through the chart's btnKanbanOld button.
            Page page = browser.Click(browser.Get("Pages/Gantt.aspx?pid=" + project), "btnKanbanOld");
            Assert.Equal("/Pages/KanbanOld.aspx", page.Uri.AbsolutePath);
            // The raw name with "<oak>" is absent, while its plain part is found in the backlog
            // below.
            Assert.DoesNotContain("Varnish the floor <oak>", page.Html);
            Assert.Matches("_Content_ToDo\"[^>]*columnid=\"1\"(?:(?!_Content_InProgress\").)*Sand the floor", page.Html);
            Assert.Matches("_Content_backlogcolumn\"(?:(?!_Content_kanbanboard).)*Varnish the floor", page.Html);

            Call("KanbanOld", "MoveCardsToColumns", "{\"value\":\"" + project + ";1;" + card + ";ToDo;Done\"}");
            Assert.Equal(3L, Convert.ToInt64(Placement(card, "ColumnId")));
            // A backlog card gets a new placement row in column 2.
            Call("KanbanOld", "MoveCardsToColumns", "{\"value\":\"" + project + ";1;" + waiting + ";Backlog;InProgress\"}");
            Assert.Equal(2L, Convert.ToInt64(Placement(waiting, "ColumnId")));
            // Moving to Backlog removes the placement row.
            Call("KanbanOld", "MoveCardsToColumns", "{\"value\":\"" + project + ";1;" + card + ";Done;Backlog\"}");
            Assert.Null(Placement(card, "Id"));

            // Fields are the project, 1, the new name, an empty field, the colour and the
            // language. The page then renders a container for the column named after it.
            Call("KanbanOld", "AddColumn", "{\"value\":\"" + project + ";1;Inspected;;#E74C3C;en-US\"}");
            long inspection = Convert.ToInt64(Scalar("SELECT `Id` FROM `KanbanColumn` WHERE `Name` = 'Inspected'"));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `ColumnId` = @p1", project, inspection));
            Assert.Contains("_Content_Inspected\"", new Browser().Get("Pages/KanbanOld.aspx?pid=" + project).Html);
        }

        /// <summary>The old board draws activities without a description (as the chart and the board add them) and renames a column by the id its page sends.</summary>
        [Fact]
        public void OldBoardShowsActivitiesWithoutDescriptionAndRenamesAColumn()
        {
            long project = NewProject("Old board renamed", 1);
            long card = NewActivity(project, "Plaster the wall", 1), waiting = NewActivity(project, "Paint the wall", 2);
            // Removes both descriptions; the assertions below check that the board still draws
            // both activities.
            Db.Exec("UPDATE `Activity` SET `Description` = NULL WHERE `Id` IN (@p0, @p1)", card, waiting);
            OnBoard(project, card, 1, 0, 1);

            Page page = new Browser().Get("Pages/KanbanOld.aspx?pid=" + project);
            Assert.Matches("_Content_ToDo\"[^>]*columnid=\"1\"(?:(?!_Content_InProgress\").)*Plaster the wall", page.Html);
            Assert.Matches("_Content_backlogcolumn\"(?:(?!_Content_kanbanboard).)*Paint the wall", page.Html);

            Assert.Contains("\"Passed\":true", Call("KanbanOld", "RenameColumn", "{\"value\":\"" + project + ";1;ToDo;1;Plastered;en-US\"}"));
            long plastered = Convert.ToInt64(Scalar("SELECT `Id` FROM `KanbanColumn` WHERE `Name` = 'Plastered'"));
            Assert.Equal(plastered, Convert.ToInt64(Placement(card, "ColumnId")));
            // The project ends with exactly one setting for the renamed column.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0 AND `ColumnId` = @p1", project, plastered));
        }
    }
}
