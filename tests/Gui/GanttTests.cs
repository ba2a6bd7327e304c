/*
 * Drives the project Gantt chart through a browser session and checks both sides of each action.
 * Each test seeds a project and its activities straight into the database, opens the chart page,
 * and then either posts JSON to the page's web methods or submits its pop-up forms. It then checks
 * the JSON answer and the rows the server wrote. Every project made through NewProject is recorded
 * in a per-instance list that Dispose deactivates after the test. Tasks, links and most other
 * payloads travel as semicolon-separated strings wrapped in one JSON property, and the answers
 * carry a Passed flag that is checked before the database.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Tests.Site;
using Xunit;

namespace Tests.Gui
{
    /// <summary>The Gantt chart's web methods and the pop-up activity editor.</summary>
    [Collection("Site")]
    public class GanttTests : IDisposable
    {
        /// <summary>
        /// Ids of the projects made through NewProject. xUnit builds a new class instance for each
        /// test, so when Dispose runs the list holds only the current test's projects.
        /// </summary>
        readonly System.Collections.Generic.List<long> projects = new System.Collections.Generic.List<long>();

        /// <summary>The test's projects are deactivated after it, so that they do not fill the project lists of other tests.</summary>
        public void Dispose()
        {
            // Projects are deactivated by stamping DeactivationDate rather than deleted, so their
            // activities, links and other rows stay in the database. Activities and users made in
            // the tests are not tracked here.
            foreach (long project in projects)
                Db.Exec("UPDATE `Project` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", project);
        }

        /// <summary>
        /// Adds a project managed by user 1, makes user 1 a member with role 2, and registers its
        /// id for Dispose. isPrivate goes straight into the IsPrivate column.
        /// </summary>
        long NewProject(string name, bool isPrivate = false)
        {
            // The project runs from ten days before today to three months after it. Activities
            // dated from today fall inside it, and a start of today minus 20 days falls before it.
            // The name is stored as both Name and ProjectNumber.
            long id = Db.Exec("INSERT INTO `Project` (`Name`, `ProjectNumber`, `CreatedBy`, `DateCreated`, `StartDate`, `EndDate`, `IsArchived`, `IsPrivate`, `ManagerId`, `CurrencyId`, `ProjectStatusId`, `ProjectPrice`) " +
                "VALUES (@p0, @p0, 1, NOW(), CURDATE() - INTERVAL 10 DAY, CURDATE() + INTERVAL 3 MONTH, 0, @p1, 1, 1, 1, 1000)", name, isPrivate);
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 2, 1)", id);
            projects.Add(id);
            return id;
        }

        /// <summary>
        /// Inserts an open, non-milestone activity at progress 0 that spans today to five days
        /// later, with the given OrdinalNumber and parent, and returns its new id.
        /// </summary>
        static long NewActivity(long project, string name, int ordinal, long? parent = null)
        {
            return Db.Exec("INSERT INTO `Activity` (`Name`, `StartDate`, `EndDate`, `Progress`, `DateCreated`, `CreatedBy`, `ProjectId`, `IsClosed`, `IsMilestone`, `DateUpdated`, `UpdatedBy`, `OrdinalNumber`, `ParentId`, `CurrencyId`, `Price`) " +
                "VALUES (@p0, CURDATE(), CURDATE() + INTERVAL 5 DAY, 0, NOW(), 1, @p1, 0, 0, NOW(), 1, @p2, @p3, 1, 0)", name, project, ordinal, parent);
        }

        /// <summary>Opens the chart of the project (the page keeps the user its web methods save as).</summary>
        static Browser OpenChart(long project)
        {
            var browser = new Browser();
            Page chart = browser.Get("Pages/Gantt.aspx?pid=" + project);
            // The chart container's id appears only when the chart itself was rendered; the
            // private-project test relies on its absence for a refused user.
            Assert.Contains("gantt_here", chart.Html);
            return browser;
        }

        /// <summary>Calls a web method of the chart page; the answer's JSON.</summary>
        static string Call(Browser browser, string method, string json)
        {
            // A page method is addressed as the page path followed by the method name. It takes a
            // JSON body whose property names must match the method's parameters, such as project,
            // task or linkId.
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(Browser.Site, "Pages/Gantt.aspx/" + method))
            {
                Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json")
            };
            // The answer's body comes back through Page.Html. The chart data is embedded in it as
            // a JSON string, so inner quotes arrive as backslash-quote, and the assertions below
            // spell them that way.
            return browser.Send(request).Html;
        }

        /// <summary>
        /// Builds the key;value string the insert and update methods take for a task, sending the
        /// id again as tempid. For example, Task(5, "A", "2030-01-02 00:00", 3, 9) gives
        /// id;5;text;A;start_date;2030-01-02
        /// 00:00;duration;3;parent;;progress;0.5;priority;;user;;;;project;9;tempid;5. A null
        /// parent concatenates as an empty value, and a name holding ';' would shift the fields
        /// after it.
        /// </summary>
        static string Task(long id, string name, string start, int duration, long project, long? parent = null)
        {
            // Progress goes out as the fraction 0.5, while priority and user stay empty.
            return "id;" + id + ";text;" + name + ";start_date;" + start + ";duration;" + duration + ";parent;" + parent + ";progress;0.5;priority;;user;;;;project;" + project + ";tempid;" + id;
        }


        static object Scalar(string sql, params object[] args) => Db.Scalar(sql, args);

        [Fact]
        public void ChartLoadsTheProjectsActivitiesAndLinks()
        {
            // Two top-level activities, a child under the second one, and a link from the first to
            // the second give GetActivities a task, a parent reference and a link to list.
            long project = NewProject("Charted project");
            long first = NewActivity(project, "Survey the site", 1);
            long second = NewActivity(project, "Pour the slab", 2);
            NewActivity(project, "Order concrete", 1, second);
            // ActivityId becomes the link's source and ReferingActivityId its target, as the JSON
            // check below expects.
            long link = Db.Exec("INSERT INTO `ActivityPreprocess` (`ActivityId`, `ReferingActivityId`, `PreprocessType`, `CreatedBy`, `DateCreated`) VALUES (@p0, @p1, 0, 1, NOW())", first, second);
            var browser = OpenChart(project);

            string json = Call(browser, "GetActivities", "{\"project\":\"" + project + "\"}");
            Assert.Contains("\"Passed\":true", json);
            Assert.Contains("Charted project", json);
            Assert.Contains("Survey the site", json);
            // [^}]* keeps the match inside the Order concrete task's own JSON object, so the
            // parent it finds is that task's, the second activity's id.
            Assert.Matches("Order concrete[^}]*\\\\\"parent\\\\\":\\\\\"" + second + "\\\\\"", json);
            // The link is listed with its row id, the first activity as source, the second as
            // target, and PreprocessType 0 as its type.
            Assert.Contains("\\\"id\\\":\\\"" + link + "\\\",\\\"source\\\":\\\"" + first + "\\\",\\\"target\\\":\\\"" + second + "\\\",\\\"type\\\":\\\"0\\\"", json);

            // the chart's web service lists the same activities
            string service = browser.Get("WebService/Dhtmlx_gantt_service.asmx/GetActivities?projectId=" + project).Html;
            // This service is read with a GET and a projectId query value, not through Call.
            Assert.Contains("Pour the slab", service);
        }

        [Fact]
        public void MovingATaskSavesItsDatesAndProgress()
        {
            long project = NewProject("Moved task project");
            long task = NewActivity(project, "Move me", 1);
            var browser = OpenChart(project);
            // The start is a date at 00:00. With duration 4 the stored end is today + 7 + 4 =
            // today + 11, as checked below.
            string start = DateTime.Today.AddDays(7).ToString("yyyy-MM-dd") + " 00:00";

            string json = Call(browser, "UpdateActivities", "{\"task\":\"" + Task(task, "Move me", start, 4, project) + "\"}");
            Assert.Contains("\"Passed\":true", json);
            Assert.Equal(DateTime.Today.AddDays(7), (DateTime)Scalar("SELECT `StartDate` FROM `Activity` WHERE `Id` = @p0", task));
            Assert.Equal(DateTime.Today.AddDays(11), (DateTime)Scalar("SELECT `EndDate` FROM `Activity` WHERE `Id` = @p0", task));
            // The fraction 0.5 from the task string is stored as the percentage 50.
            Assert.Equal(50, Convert.ToInt32(Scalar("SELECT `Progress` FROM `Activity` WHERE `Id` = @p0", task)));
        }

        [Fact]
        public void LinkIsAddedAndDeleted()
        {
            long project = NewProject("Linked task project");
            long first = NewActivity(project, "Dig", 1), second = NewActivity(project, "Fill", 2);
            var browser = OpenChart(project);

            // The link string carries a client-side temporary id as both id and tempid. The answer
            // pairs the stored row id with it as id;tempid, which is checked once the row is found
            // by its two ends and type 1.
            string json = Call(browser, "InsertLink", "{\"link\":\"id;1700000000001;source;" + first + ";target;" + second + ";type;1;tempid;1700000000001\"}");
            Assert.Contains("\"Passed\":true", json);
            long link = Convert.ToInt64(Scalar("SELECT `Id` FROM `ActivityPreprocess` WHERE `ActivityId` = @p0 AND `ReferingActivityId` = @p1 AND `PreprocessType` = 1", first, second));
            Assert.Contains(link + ";1700000000001", json);

            json = Call(browser, "DeleteLink", "{\"linkId\":" + link + "}");
            Assert.Contains("\"Passed\":true", json);
            // DeleteLink stamps DeactivationDate instead of removing the row. The cast 'as
            // DateTime?' yields null for anything that is not a DateTime, so the check fails while
            // the column is empty.
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `ActivityPreprocess` WHERE `Id` = @p0", link) as DateTime?);
            // A deactivated link has to drop out of the chart's link list.
            Assert.DoesNotContain("\\\"id\\\":\\\"" + link + "\\\"", Call(browser, "GetActivities", "{\"project\":\"" + project + "\"}"));
        }

        [Fact]
        public void TaskIsAddedAndDeletedButNotAParentWithChildren()
        {
            long project = NewProject("Added task project");
            long parent = NewActivity(project, "Phase one", 1);
            NewActivity(project, "Step one", 1, parent);
            var browser = OpenChart(project);
            string start = DateTime.Today.ToString("yyyy-MM-dd") + " 00:00";

            // The new task goes under the parent, which already holds Step one at ordinal 1, so
            // the next ordinal under that parent, 2, is expected.
            string json = Call(browser, "InsertActivities", "{\"task\":\"" + Task(1700000000002, "New step", start, 3, project, parent) + "\"}");
            Assert.Contains("\"Passed\":true", json);
            // The stored id is looked up by name, because the answer holds it only paired with the
            // temporary id.
            long task = Convert.ToInt64(Scalar("SELECT `Id` FROM `Activity` WHERE `ProjectId` = @p0 AND `Name` = 'New step'", project));
            Assert.Contains(task + ";1700000000002", json);
            Assert.Equal(parent, Convert.ToInt64(Scalar("SELECT `ParentId` FROM `Activity` WHERE `Id` = @p0", task)));
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT `OrdinalNumber` FROM `Activity` WHERE `Id` = @p0", task)));

            // the card and the pop-up editor open a task added on the chart (it has no description or price yet)
            Assert.Contains("New step", Call(browser, "GetActivitiesById", "{\"taskId\":\"" + task + "\"}"));
            // The pop-up editor takes the activity id in its ordnumb parameter.
            Assert.Equal("New step", browser.Get("Pages/GanttActivity.aspx?ordnumb=" + task)["txtName"]);

            json = Call(browser, "DeleteActivities", "{\"taskId\":" + task + "}");
            Assert.Contains("\"Passed\":true", json);
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `Activity` WHERE `Id` = @p0", task) as DateTime?);

            // The parent still has Step one active under it, so this delete answers Passed false
            // and its DeactivationDate stays empty.
            json = Call(browser, "DeleteActivities", "{\"taskId\":" + parent + "}");
            Assert.Contains("\"Passed\":false", json);
            Assert.Null(Scalar("SELECT `DeactivationDate` FROM `Activity` WHERE `Id` = @p0", parent) as DateTime?);
        }

        [Fact]
        public void PopupEditorSavesTheActivityButNotBeforeTheProjectStarts()
        {
            long project = NewProject("Pop-up project");
            long task = NewActivity(project, "Edit me", 1);
            var browser = OpenChart(project);

            // The pop-up is opened in the browser that loaded the chart, and is saved by posting
            // its form with new field values.
            Page popup = browser.Get("Pages/GanttActivity.aspx?ordnumb=" + task);
            Assert.Equal("Edit me", popup["txtName"]);
            // Today + 2 lies inside the project's range of today − 10 to today + 3 months, so this
            // save goes through.
            string start = DateTime.Today.AddDays(2).ToString("yyyy-MM-dd") + " 00:00";
            Page saved = browser.Click(popup, "btnSave", "txtName", "Edited in the pop-up", "txtDescription", "From the chart", "txtStartDate", start, "txtProgres", "40");
            Assert.Equal("Edited in the pop-up", Scalar("SELECT `Name` FROM `Activity` WHERE `Id` = @p0", task));
            Assert.Equal(40, Convert.ToInt32(Scalar("SELECT `Progress` FROM `Activity` WHERE `Id` = @p0", task)));
            Assert.Equal(DateTime.Today.AddDays(2), (DateTime)Scalar("SELECT `StartDate` FROM `Activity` WHERE `Id` = @p0", task));

            // Today − 20 is before the project start of today − 10, so the save is refused with a
            // message and the name from the first save stays.
            string early = DateTime.Today.AddDays(-20).ToString("yyyy-MM-dd") + " 00:00";
            Page refused = browser.Click(saved, "btnSave", "txtName", "Too early", "txtStartDate", early);
            Assert.Contains("The activity cannot start before the project start date", refused.Html);
            Assert.Equal("Edited in the pop-up", Scalar("SELECT `Name` FROM `Activity` WHERE `Id` = @p0", task));
        }
    
        [Fact]
        public void ListAndChartSwitchToEachOther()
        {
            long project = NewProject("Switched views project");
            NewActivity(project, "Seen both ways", 1);
            var browser = new Browser();

            // btnGanttView on the list page leads to the chart, and btnActivity on the chart leads
            // back. AbsolutePath leaves out the query string, so only the page paths are compared.
            Page chart = browser.Click(browser.Get("Pages/ActivityList.aspx?pid=" + project), "btnGanttView");
            Assert.EndsWith("/Pages/Gantt.aspx", chart.Uri.AbsolutePath);
            Assert.Contains("gantt_here", chart.Html);
            Page list = browser.Click(chart, "btnActivity");
            Assert.EndsWith("/Pages/ActivityList.aspx", list.Uri.AbsolutePath);
            Assert.Contains("Seen both ways", list.Html);
        }

        [Fact]
        public void PrivateProjectsChartAndAnotherMembersActivityAreRefused()
        {
            long project = NewProject("Private chart project", true);
            long task = NewActivity(project, "Members only", 1);
            Db.NewUser("gantt outsider", 4);
            // The outsider is not a member of the private project, so he gets the private-project
            // notice instead of the chart container.
            Page refused = new Browser("gantt outsider").Get("Pages/Gantt.aspx?pid=" + project);
            Assert.DoesNotContain("gantt_here", refused.Html);
            Assert.Contains("The project is private.", refused.Html);

            // a member who may only view cannot save an activity he is not on in the pop-up
            long viewer = Db.NewUser("gantt viewer", 4);
            // The viewer is made a project member with role 4, so the chart and the pop-up open
            // for him; only the save is refused.
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 4, @p1)", project, viewer);
            var browser = new Browser("gantt viewer");
            browser.Get("Pages/Gantt.aspx?pid=" + project);
            Page popup = browser.Get("Pages/GanttActivity.aspx?ordnumb=" + task);
            Page denied = browser.Click(popup, "btnSave", "txtName", "Taken over");
            Assert.Contains("You do not have permission to edit this activity.", denied.Html);
            // The unchanged name shows the refused save wrote nothing.
            Assert.Equal("Members only", Scalar("SELECT `Name` FROM `Activity` WHERE `Id` = @p0", task));
        }
    
        [Fact]
        public void TaskCardSavesTheDetailsAndAddsAndRemovesAUser()
        {
            long project = NewProject("Card project");
            long task = NewActivity(project, "Card task", 1);
            long member = Db.NewUser("card member", 4);
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 4, @p1)", project, member);
            var browser = OpenChart(project);
            string day = DateTime.Today.ToString("yyyy-MM-dd"), end = DateTime.Today.AddDays(9).ToString("yyyy-MM-dd");

            // The card sends its fields as a nested activity object rather than a semicolon
            // string. Its dates are plain yyyy-MM-dd days, and the end moves to today + 9.
            string json = Call(browser, "SaveActivityModal", "{\"activity\":{\"actId\":" + task + ",\"name\":\"Card task renamed\",\"startDate\":\"" + day + "\",\"endDate\":\"" + end +
                "\",\"cString\":\"\",\"estimatedHours\":6,\"autoValue\":\"0\",\"progress\":\"30\",\"priority\":1,\"isMilestone\":false,\"description\":\"From the card\",\"projectId\":" + project +
                ",\"currency\":\"1\",\"closed\":false,\"workingHours\":2,\"price\":15,\"user\":1,\"notificationDto\":{\"usersDto\":[],\"message\":\"\"},\"hdField\":\"true\"}}");
            Assert.Contains("\"Passed\":true", json);
            Assert.Equal("Card task renamed", Scalar("SELECT `Name` FROM `Activity` WHERE `Id` = @p0", task));
            Assert.Equal(DateTime.Today.AddDays(9), (DateTime)Scalar("SELECT `EndDate` FROM `Activity` WHERE `Id` = @p0", task));
            Assert.Equal(30, Convert.ToInt32(Scalar("SELECT `Progress` FROM `Activity` WHERE `Id` = @p0", task)));
            // Saving the card keeps the OrdinalNumber the activity was created with.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT `OrdinalNumber` FROM `Activity` WHERE `Id` = @p0", task)));

            // The useri string starts with the member's id and ends with the task's id.
            json = Call(browser, "AddUserActivityModal", "{\"useri\":\"" + member + ";1;" + task + "\"}");
            Assert.Contains("\"Passed\":true", json);
            Assert.Contains("card member", Call(browser, "GetGridUsersData", "{\"task\":" + task + "}"));

            // The string carries member, task, project and a trailing 1. Unlike links and
            // activities, the ActivityUser row is removed outright, so the count drops to zero.
            json = Call(browser, "DeleteUserFromActivity", "{\"parametri\":\"" + member + ";" + task + ";" + project + ";1\"}");
            Assert.Contains("\"Passed\":true", json);
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM `ActivityUser` WHERE `ActivityId` = @p0", task)));

            json = Call(browser, "SaveActivityComments", "{\"comments\":{\"actId\":" + task + ",\"user\":1,\"komentar\":\"Poured on time\",\"language\":\"en-US\",\"notificationDto\":{\"usersDto\":[],\"message\":\"\"},\"filenamesDto\":[],\"virthPath\":\"\"}}");
            Assert.Contains("\"Passed\":true", json);
            // Comments are read back with a task;language string in the same en-US they were saved
            // with.
            Assert.Contains("Poured on time", Call(browser, "GetCommentsData", "{\"parametar\":\"" + task + ";en-US\"}"));
        }

        /// <summary>The task's pop-up removes a user after asking; the notice he gets links the task.</summary>
        [Fact]
        public void PopupRemovesATaskUserAndHisNoticeLinksTheTask()
        {
            long project = NewProject("Pop-up users project");
            long task = NewActivity(project, "Wire the lights", 1);
            long member = Db.NewUser("popup member", 4);
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `RoleId`, `UserId`) VALUES (@p0, 4, @p1)", project, member);
            // The member is put on the task directly, so the pop-up's grid has a row to remove.
            Db.Exec("INSERT INTO `ActivityUser` (`ActivityId`, `UserId`) VALUES (@p0, @p1)", task, member);
            var browser = new Browser();

            Page users = browser.Get("Pages/GanttActivityUsers.aspx?aid=" + task + "&pid=" + project);
            // Pulls the postback target of the Remove link in the grdProjectUsers grid out of the
            // HTML, where &#39; is the encoded apostrophe around the target. If no such link
            // exists, the target is an empty string.
            string remove = Regex.Match(users.Html, @"__doPostBack\(&#39;([^&]*grdProjectUsers[^&]*)&#39;[^>]*>Remove<").Groups[1].Value;
            // The first postback only asks: its answer carries a window.confirm prompt and the row
            // stays.
            Page asked = browser.PostBack(users, remove, "");
            Assert.Contains("window.confirm", asked.Html);
            // The same target is posted again with hdnDeletePitanje set to Pitao, and only this
            // second postback removes the row.
            browser.PostBack(asked, remove, "", "hdnDeletePitanje", "Pitao");
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM `ActivityUser` WHERE `ActivityId` = @p0", task)));
            // The notice sent to the removed member points at the project page with the task in
            // aid and the project in pId.
            Assert.EndsWith("/Pages/Project.aspx?aid=" + task + "&pId=" + project,
                (string)Scalar("SELECT m.`Url` FROM `Message` m JOIN `MessageUser` mu ON mu.`MessageId` = m.`Id` WHERE mu.`UserId` = @p0", member));
        }

        [Fact]
        public void TaskCardAddsAProjectResourceAndRemovesIt()
        {
            long project = NewProject("Card resources project");
            long task = NewActivity(project, "Lift the beams", 1);
            // The resource is planned on the project through a projectresource row before the card
            // picks it by id.
            long crane = Db.Exec("INSERT INTO `Resource` (`ResourceName`, `CreatedBy`, `DateCreated`, `ResourceTypeId`) VALUES ('Gantt crane', 1, NOW(), 3)");
            Db.Exec("INSERT INTO `projectresource` (`ProjectId`, `ResourceId`, `ResourceTypeId`, `ValueProjectResource`, `Cost`, `PlanedAmount`, `CreatedBy`, `DateCreated`) VALUES (@p0, @p1, 3, 1, 40, 10, 1, NOW())", project, crane);
            var browser = OpenChart(project);

            // The card picks resources through the resourceId array of resourceAuto, and sends
            // amount and costs as strings.
            string json = Call(browser, "SaveActivityResourceModal", "{\"resource\":{\"resourceAuto\":{\"resourceId\":[" + crane + "]},\"userId\":1,\"activityId\":" + task + ",\"projectId\":" + project +
                ",\"notificationDto\":{\"usersDto\":[],\"message\":\"\"},\"amount\":\"3\",\"costs\":\"120\",\"ddlValueList\":\"\",\"description\":\"For the roof\",\"language\":\"2\",\"languageCode\":\"en-US\",\"activityResourceId\":0,\"projectResourceId\":0}}");
            Assert.Contains("\"Passed\":true", json);
            string listed = Call(browser, "GetGridResourceData", "{\"task\":" + task + ",\"language\":\"en-US\"}");
            Assert.Contains("\"resourcename\":\"Gantt crane\"", listed);
            // The grid lists the resource under its localized type name for the en-US language
            // requested.
            Assert.Contains("\"resourcetypenamelocalized\":\"Equipment\"", listed);
            long used = Convert.ToInt64(Scalar("SELECT `Id` FROM `ActivityResource` WHERE `ActivityId` = @p0", task));
            // The amount string "3" is stored as the decimal 3.
            Assert.Equal(3m, (decimal)Scalar("SELECT `Amount` FROM `ActivityResource` WHERE `Id` = @p0", used));

            // The data string is the ActivityResource id and the task id. The row is deactivated,
            // not removed, and it leaves the grid.
            json = Call(browser, "DeleteResourceFromActivity", "{\"data\":\"" + used + ";" + task + "\"}");
            Assert.Contains("\"Passed\":true", json);
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `ActivityResource` WHERE `Id` = @p0", used) as DateTime?);
            Assert.DoesNotContain("Gantt crane", Call(browser, "GetGridResourceData", "{\"task\":" + task + ",\"language\":\"en-US\"}"));
        }

        [Fact]
        public void TaskCardSavesAnUploadedDocumentAndDeletesIt()
        {
            long project = NewProject("Card documents project");
            long task = NewActivity(project, "Draw the plans", 1);
            var browser = OpenChart(project);

            // the upload's handler keeps the file in App_Data/RadUploadTemp, where SaveActivityDocument finds it by name
            var upload = new MultipartFormDataContent();
            upload.Add(new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes("floor plan")), "file", "ganttplan.txt");
            // The file goes to the upload handler first, and the handler's answer has to name it
            // before SaveActivityDocument can pick it up.
            Assert.Contains("ganttplan.txt", browser.Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Browser.Site, "Telerik.Web.UI.WebResource.axd?type=rau")) { Content = upload }).Html);
            // The semicolon string carries the task id, the uploaded file's name ganttplan.txt,
            // and the Ground floor text that the document grid shows later.
            string json = Call(browser, "SaveActivityDocument", "{\"data\":\"" + task + ";1;;;;;;ganttplan.txt;Ground floor;docs\"}");
            Assert.Contains("\"Passed\":true", json);
            long document = Convert.ToInt64(Scalar("SELECT `Id` FROM `ActivityDocument` WHERE `ActivityId` = @p0 AND `DocumentName` = 'ganttplan.txt'", task));
            // The stored FileName is read from the row because it can differ from DocumentName.
            // The file under site/Files/Documents/Activity must hold the uploaded bytes unchanged.
            string stored = (string)Scalar("SELECT `FileName` FROM `ActivityDocument` WHERE `Id` = @p0", document);
            Assert.Equal("floor plan", System.IO.File.ReadAllText(System.IO.Path.Combine(SiteFixture.Run, "site/Files/Documents/Activity", stored)));
            Assert.Contains("Ground floor", Call(browser, "GetGridDocumentData", "{\"task\":" + task + "}"));

            // The parameter is the document id and the task id. The row is deactivated, and the
            // document leaves the grid.
            json = Call(browser, "DeleteDocumentsFromActivity", "{\"parameter\":\"" + document + ";" + task + "\"}");
            Assert.Contains("\"Passed\":true", json);
            Assert.NotNull(Scalar("SELECT `DeactivationDate` FROM `ActivityDocument` WHERE `Id` = @p0", document) as DateTime?);
            Assert.DoesNotContain("ganttplan.txt", Call(browser, "GetGridDocumentData", "{\"task\":" + task + "}"));
        }
    }
}
