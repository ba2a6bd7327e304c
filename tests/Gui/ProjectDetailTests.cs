/*
 * Browser-level tests of a project's detail pages: each test drives a fresh Browser through GET
 * requests, form clicks and ASP.NET post-backs, then checks the returned HTML and reads the
 * database through Db. Every test first creates its own project with NewProject, which records the
 * id so that Dispose can deactivate it afterwards. Small static helpers use regular expressions to
 * pull post-back targets, option values, toastr messages and paths out of the markup, so values
 * from one response can be fed into the next request. Several tests leave for a code-table page
 * and check the way back, and confirmation prompts are answered by posting hidden fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Tests.Site;
using Xunit;

namespace Tests.Gui
{
    /// <summary>Target users, demographic data, locations, applicants, budget, resources, documents, trees, logframe, calendar.</summary>
    [Collection("Site")]
    public class ProjectDetailTests : IDisposable
    {
        /// <summary>
        /// Ids of the projects this test instance created, filled by NewProject. xUnit builds a new
        /// class instance for each test and disposes it afterwards, so the list covers only one
        /// test.
        /// </summary>
        readonly System.Collections.Generic.List<long> projects = new System.Collections.Generic.List<long>();

        /// <summary>The test's projects are deactivated after it, so that they do not fill the project lists of other tests.</summary>
        public void Dispose()
        {
            // The rows are marked as deactivated rather than deleted, so the records a test wrote
            // stay in the database.
            foreach (long project in projects)
                Db.Exec("UPDATE `Project` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", project);
        }

        /// <summary>A project of the administrator with a price of 1000 in currency 1.</summary>
        long NewProject(Browser browser, string name, bool isPrivate = false)
        {
            // Db.Exec's return value is used as the new row's id. The name fills both Name and
            // ProjectNumber through the same @p0. The price of 1000 is the limit that
            // ABudgetOverTheProjectValueIsReported exceeds with 600 + 500.
            long id = Db.Exec("INSERT INTO `Project` (`Name`, `ProjectNumber`, `CreatedBy`, `DateCreated`, `StartDate`, `EndDate`, `IsArchived`, `IsPrivate`, `ManagerId`, `CurrencyId`, `ProjectStatusId`, `ProjectPrice`) " +
                "VALUES (@p0, @p0, 1, NOW(), CURDATE(), CURDATE() + INTERVAL 3 MONTH, 0, @p1, 1, 1, 1, 1000)", name, isPrivate);
            // Recording the id here is what lets Dispose deactivate every project the test made.
            projects.Add(id);
            return id;
        }

        /// <summary>The post-back target of the link with the text in the table row that contains the row text.</summary>
        static string RowCommand(Page page, string rowText, string linkText)
        {
            // The tempered token (?:(?!</tr>).)* keeps the match inside one row, so the row text
            // and the link must sit between the same <tr and </tr>. A start tag whose row lacks
            // the text fails, and the search moves on to the next <tr.
            Match row = Regex.Match(page.Html, @"<tr\b(?:(?!</tr>).)*" + Regex.Escape(rowText) + @"(?:(?!</tr>).)*</tr>", RegexOptions.Singleline);
            // Only a missing row fails the test. A row without the link yields an empty target
            // from the next line, because a failed Match returns "" for its groups.
            Assert.True(row.Success, rowText);
            // The quotes around the post-back target may be literal or HTML-encoded as &#39;, and
            // the link text must be followed directly by "<", so "Delete" does not match a longer
            // label.
            return Regex.Match(row.Value, @"__doPostBack\((?:'|&#39;)([^'&]*)(?:'|&#39;)[^>]*>" + Regex.Escape(linkText) + "<").Groups[1].Value;
        }

        /// <summary>The post-back target of a link button.</summary>
        static string Target(Page page, string id)
        {
            // ASP.NET unique ids end in "$" plus the control id, so a short id such as btnAddUser
            // finds its button's full target. The id goes into the pattern unescaped, and the
            // result is "" when nothing matches.
            return Regex.Match(page.Html, @"__doPostBack\((?:'|&#39;)([^'&]*\$" + id + ")").Groups[1].Value;
        }

        /// <summary>The value of the option with the text in the select list.</summary>
        static string Option(Page page, string select, string text)
        {
            // The first select whose tag contains the given name is taken, and lazy .*? stops it
            // at that list's own </select>.
            string list = Regex.Match(page.Html, @"<select[^>]*" + select + @"[^>]*>.*?</select>", RegexOptions.Singleline).Value;
            // Only options with a numeric value attribute are matched, and the text must be
            // followed directly by "<", so the whole option text has to match.
            Match m = Regex.Match(list, @"<option[^>]*value=""(\d+)""[^>]*>" + Regex.Escape(text) + "<");
            Assert.True(m.Success, text);
            return m.Groups[1].Value;
        }

        /// <summary>
        /// Returns the message of the first toastr call on the page, or "" when there is none.
        /// ABudgetOverTheProjectValueIsReported relies on that to check that no message was shown.
        /// </summary>
        static string Popup(Page page) => Regex.Match(page.Html, @"toastr\.\w+\('([^']*)'").Groups[1].Value;

        /// <summary>
        /// Tests compare against the path and query only, e.g. "/Pages/ProjectUser.aspx?pid=5", so
        /// the host does not matter.
        /// </summary>
        static string Path(Page page) => page.Uri.PathAndQuery;

        /// <summary>
        /// Converts any scalar to long, so it is also used to read single ids and version numbers,
        /// not only counts.
        /// </summary>
        static long Count(string sql, params object[] args) => Convert.ToInt64(Db.Scalar(sql, args));

        /// <summary>Posts the page's form with a file in the upload control and the Save button, in the browser's session.</summary>
        static Page Upload(Browser browser, Page page, string description, string fileName, string text)
        {
            // The page's own fields, including hidden ASP.NET state, are copied so the post-back
            // is accepted as coming from this form.
            var form = new MultipartFormDataContent();
            // The description is skipped here and added once below, so the field is not sent twice
            // with two values.
            foreach (var field in page.Form.Where(f => f.Key != page.Name("txtDescription")))
                form.Add(new StringContent(field.Value), field.Key);
            form.Add(new StringContent(description), page.Name("txtDescription"));
            // Sending the Save button's name with a value makes the server treat the request as a
            // click on that button.
            form.Add(new StringContent("Upload"), page.Name("btnSave"));
            // The file field's name is read from the first file input in the markup, and the text
            // is sent as ASCII bytes under the given file name.
            form.Add(new ByteArrayContent(Encoding.ASCII.GetBytes(text)), Regex.Match(page.Html, @"type=""file"" name=""([^""]*)""").Groups[1].Value, fileName);
            // The form's action is resolved against the current page's address, so a relative
            // action posts back to the same page.
            return browser.Send(new HttpRequestMessage(HttpMethod.Post, new Uri(page.Uri, page.Action)) { Content = form });
        }

        /// <summary>
        /// Adds a target user once, checks that a second or blank submission is refused, then
        /// deletes the row.
        /// </summary>
        [Fact]
        public void TargetUsersAreAddedOnceAndRemoved()
        {
            var browser = new Browser();
            long project = NewProject(browser, "Target users");
            // The user is inserted directly, so it appears in the drop-down without a trip through
            // its code-table page.
            Db.Exec("INSERT INTO `ProjectUser` (`Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES ('TU', 'Farmers', 1, NOW())");
            Page page = browser.Get("Pages/ProjectUser.aspx?pid=" + project);
            string farmers = Option(page, "ddlUser", "Farmers");

            page = browser.Click(page, "btnSave", "ddlUser", farmers, "txtDescription", "Small farms");
            Assert.Contains("<td>Small farms</td>", page.Html);
            Assert.Contains("<td>Farmers</td>", page.Html);
            // The same user is submitted a second time from the page that already lists it.
            Page again = browser.Click(page, "btnSave", "ddlUser", farmers, "txtDescription", "Twice");
            Assert.Equal("The user has already been added to the project.", Popup(again));
            // This reuses the earlier page and sends an empty selection, and the test expects the
            // same refusal message as for a duplicate.
            Assert.Equal("The user has already been added to the project.", Popup(browser.Click(page, "btnSave", "ddlUser", "", "txtDescription", "None")));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `ProjectProjectUser` WHERE `ProjectId` = @p0", project));

            page = browser.PostBack(again, RowCommand(again, "Small farms", "Delete"), "");
            Assert.DoesNotContain("Small farms", page.Html);
            // The delete sets DeactivationDate, so only rows where it is null are counted as still
            // on the project.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `ProjectProjectUser` WHERE `ProjectId` = @p0 AND `DeactivationDate` IS NULL", project));
        }

        /// <summary>
        /// Following the add link leaves for the user list page, with comm=1 from ProjectUser and
        /// comm=2 from ProjectDemographicData, and returns to the page that sent it there.
        /// </summary>
        [Fact]
        public void ANewTargetGroupIsMadeOnItsListAndTheUserComesBack()
        {
            var browser = new Browser();
            long project = NewProject(browser, "Target group round trip");
            Page page = browser.Get("Pages/ProjectUser.aspx?pid=" + project);

            Page list = browser.PostBack(page, Target(page, "btnAddUser"), "");
            Assert.Equal("/CodeTables/ProjectUserLists.aspx?comm=1&pid=" + project, Path(list));
            Page back = browser.Click(list, "btnSave", "txtCode", "FI", "txtName", "Fishers");
            Assert.Equal("/Pages/ProjectUser.aspx?pid=" + project, Path(back));
            // Option asserts on its own, so this line fails the test if the new group is not
            // offered on the way back.
            Option(back, "ddlUser", "Fishers");

            page = browser.Get("Pages/ProjectDemographicData.aspx?pid=" + project);
            list = browser.PostBack(page, Target(page, "btnAddUser"), "");
            Assert.Equal("/CodeTables/ProjectUserLists.aspx?comm=2&pid=" + project, Path(list));
            // Pressing New on the list page also returns to the page that opened it.
            Assert.Equal("/Pages/ProjectDemographicData.aspx?pid=" + project, Path(browser.Click(list, "btnNew")));
        }

        /// <summary>
        /// Shares are each count divided by the number of users: 3 of 8 gives 37.5% and 4 of 8
        /// gives 50%, and after the total becomes 10, 3 gives 30%.
        /// </summary>
        [Fact]
        public void DemographicDataShowsTheSharesOfTheGroups()
        {
            var browser = new Browser();
            long project = NewProject(browser, "Demographics");
            Db.Exec("INSERT INTO `ProjectUser` (`Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES ('PU', 'Pupils', 1, NOW())");
            Page page = browser.Get("Pages/ProjectDemographicData.aspx?pid=" + project);
            string pupils = Option(page, "ddlProjectUser", "Pupils");

            page = browser.Click(page, "btnSave", "ddlProjectUser", pupils, "txtNumberOfUsers", "8", "chkGenderPresence", "on",
                "txtMen", "3", "txtWomen", "4", "txtChildren", "1", "txtDescription", "School");
            Assert.Contains("<td>3 (37.5%)</td>", page.Html);
            Assert.Contains("<td>4 (50%)</td>", page.Html);
            // Clearing the hidden record id makes this save an insert rather than an update, so
            // the duplicate check for the group runs.
            Page twice = browser.Click(page, "btnSave", "ddlProjectUser", pupils, "txtNumberOfUsers", "5", "txtProjectDemographicDataId", "");
            Assert.Equal("This target group already exists on the project.", Popup(twice));

            // Edit loads the saved row, including its hidden id, into the form, so the following
            // save updates that row instead of adding one.
            Page edit = browser.PostBack(twice, RowCommand(twice, "School", "Edit"), "");
            Assert.Equal("8", edit["txtNumberOfUsers"]);
            page = browser.Click(edit, "btnSave", "txtNumberOfUsers", "10", "chkGenderPresence", "on");
            Assert.Contains("<td>3 (30%)</td>", page.Html);
            Assert.Equal(10L, Count("SELECT `NumberOfUsers` FROM `ProjectDemographicData` WHERE `ProjectId` = @p0", project));

            page = browser.PostBack(page, RowCommand(page, "School", "Delete"), "");
            Assert.DoesNotContain("School", page.Html);
        }

        [Fact]
        public void LocationsAreAddedOnceAndRemoved()
        {
            var browser = new Browser();
            long project = NewProject(browser, "Locations");
            Page page = browser.Get("Pages/ProjectLocation.aspx?pid=" + project);
            // The add-location link opens the location code table with comm=1, and saving there
            // returns to the project's location page.
            Page list = browser.PostBack(page, Target(page, "btnAddLocation"), "");
            Assert.Equal("/CodeTables/ProjectLocationLists.aspx?comm=1&pid=" + project, Path(list));
            page = browser.Click(list, "btnSave", "txtCode", "NV", "txtName", "North valley");
            Assert.Equal("/Pages/ProjectLocation.aspx?pid=" + project, Path(page));
            // C# evaluates arguments left to right, so the inner click adds North valley first,
            // and then Head office's value is read from the earlier page, whose option values are
            // the same. Head office is not created by this test.
            page = browser.Click(browser.Click(page, "btnSave", "ddlLocation", Option(page, "ddlLocation", "North valley")), "btnSave", "ddlLocation", Option(page, "ddlLocation", "Head office"));

            Assert.Contains("<td>North valley</td>", page.Html);
            Assert.Contains("<td>Head office</td>", page.Html);
            Page twice = browser.Click(page, "btnSave", "ddlLocation", Option(page, "ddlLocation", "North valley"));
            Assert.Equal("This location already exists on the project.", Popup(twice));

            // The cell markup is part of the row text, so the row found must have a cell holding
            // exactly the name, not just any row whose markup contains the words.
            page = browser.PostBack(twice, RowCommand(twice, "<td>North valley</td>", "Delete"), "");
            Assert.DoesNotContain("<td>North valley</td>", page.Html);
            Assert.Contains("<td>Head office</td>", page.Html);
        }

        [Fact]
        public void ApplicantInstitutionsAreMadeOnTheirListAddedAndRemoved()
        {
            var browser = new Browser();
            long project = NewProject(browser, "Applicants");
            Page page = browser.Get("Pages/ProjectApplied.aspx?pid=" + project);
            // The applicant list page asks for address and contact person as well, and the address
            // is later used to find the project's row.
            Page list = browser.PostBack(page, Target(page, "btnAddApplied"), "");
            Assert.Equal("/CodeTables/ProjectAppliedLists.aspx?comm=1&pid=" + project, Path(list));
            page = browser.Click(list, "btnSave", "txtCode", "AG", "txtName", "Agency", "txtAddress", "Bridge street 1", "txtcontactPerson", "Ana");
            Assert.Equal("/Pages/ProjectApplied.aspx?pid=" + project, Path(page));

            page = browser.Click(page, "btnSave", "ddlProjectApplied", Option(page, "ddlProjectApplied", "Agency"));
            Assert.Contains("<td>Bridge street 1</td>", page.Html);
            // The duplicate is submitted from the page that already lists the agency, and its
            // popup is checked without keeping the response.
            Assert.Equal("This application already exists on the project.", Popup(browser.Click(page, "btnSave", "ddlProjectApplied", Option(page, "ddlProjectApplied", "Agency"))));
            page = browser.PostBack(page, RowCommand(page, "Bridge street 1", "Delete"), "");
            Assert.DoesNotContain("Bridge street 1", page.Html);
        }

        [Fact]
        public void BudgetItemsAreKeptPerOrganisation()
        {
            var browser = new Browser();
            long project = NewProject(browser, "Budget");
            Page page = browser.Get("Pages/ProjectBudget.aspx?pid=" + project);
            Page list = browser.PostBack(page, Target(page, "btnAddOrganization"), "");
            Assert.Equal("/CodeTables/OrganizationUnitList.aspx?comm=1&pid=" + project, Path(list));
            page = browser.Click(list, "btnSave", "txtCode", "DON", "txtName", "Donor");
            Assert.Equal("/Pages/ProjectBudget.aspx?pid=" + project, Path(page));
            string donor = Option(page, "ddlOrgUnit", "Donor");

            page = browser.Click(page, "btnSave", "ddlOrgUnit", donor, "txtValue", "400");
            Assert.Contains("<td>400.00</td>", page.Html);
            Assert.Equal("A budget item already exists for the selected institution.", Popup(browser.Click(page, "btnSave", "ddlOrgUnit", donor, "txtValue", "5")));
            // An empty organisation selection is expected to get the same message as a duplicate.
            Assert.Equal("A budget item already exists for the selected institution.", Popup(browser.Click(page, "btnSave", "ddlOrgUnit", "", "txtValue", "5")));

            Page edit = browser.PostBack(page, RowCommand(page, "400.00", "Edit"), "");
            Assert.Equal("400", edit["txtValue"]);
            page = browser.Click(edit, "btnSave", "txtValue", "450");
            // The update is checked in the ProjectBudget row, not only in the rendered table.
            Assert.Equal(450m, Convert.ToDecimal(Db.Scalar("SELECT `Value` FROM `ProjectBudget` WHERE `ProjectId` = @p0", project)));
            // The delete is posted from a freshly loaded budget page, with the row's target taken
            // from the page returned after the edit.
            page = browser.PostBack(browser.Get("Pages/ProjectBudget.aspx?pid=" + project), RowCommand(page, "450.00", "Delete"), "");
            Assert.DoesNotContain("450.00", page.Html);
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `ProjectBudget` WHERE `ProjectId` = @p0 AND `DeactivationDate` IS NULL", project));
        }

        [Fact]
        public void ABudgetOverTheProjectValueIsReported()
        {
            var browser = new Browser();
            long project = NewProject(browser, "Budget over value");
            // The organisation units are inserted directly, and the ids Db.Exec returns are posted
            // as drop-down values.
            long first = Db.Exec("INSERT INTO `OrganizationUnit` (`Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES ('O1', 'Region', 1, NOW())");
            long second = Db.Exec("INSERT INTO `OrganizationUnit` (`Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES ('O2', 'Town', 1, NOW())");
            Page page = browser.Get("Pages/ProjectBudget.aspx?pid=" + project);

            page = browser.Click(page, "btnSave", "ddlOrgUnit", first.ToString(), "txtValue", "600");
            Assert.Equal("", Popup(page));
            page = browser.Click(page, "btnSave", "ddlOrgUnit", second.ToString(), "txtValue", "500");
            Assert.Equal("The total budget exceeds the project value.", Popup(page));
        }

        [Fact]
        public void ProjectResourcesArePlanned()
        {
            // without a project in the session the page leads to the project page
            Assert.Equal("/Pages/Project.aspx", Path(new Browser().Get("Pages/ProjectResources.aspx")));
            var browser = new Browser();
            long project = NewProject(browser, "Resources");
            Page page = browser.Get("Pages/ProjectResources.aspx?pid=" + project);
            Page list = browser.PostBack(page, Target(page, "btnAddResource"), "");
            // This list link puts pid before comm in its query, unlike the other code-table links.
            Assert.Equal("/CodeTables/ProjectResourceLists.aspx?pid=" + project + "&comm=1", Path(list));
            page = browser.Click(list, "btnSave", "txtResource", "Truck driver", "ddlResourceType", Option(list, "ddlResourceType", "Human resources"));
            // The resource's id is read back by name, because the redirect carries it as
            // addedResourceId.
            long driver = Convert.ToInt64(Db.Scalar("SELECT `Id` FROM `Resource` WHERE `ResourceName` = 'Truck driver'"));
            Assert.StartsWith("/Pages/ProjectResources.aspx?pid=" + project + "&addedResourceId=" + driver, Path(page));
            // Returning with addedResourceId fills in the new resource's type on the form.
            Assert.Equal("Human resources", page["txtResourceType"]);

            page = browser.Click(page, "btnSave", "ddlValueList", Option(page, "ddlValueList", "Hour"), "txtCosts", "20", "txtPlanedAmount", "100");
            Assert.Equal("Saved successfully.", Popup(page));
            Assert.Contains("<td>Truck driver</td>", page.Html);

            // a resource chosen in the box brings its own type; a cleared planned amount counts as 0, which is asked about first
            // (an id that is no resource type's id: the type is looked up through the resource)
            const long crane = 9301;
            Db.Exec("INSERT INTO `Resource` (`Id`, `ResourceName`, `ResourceTypeId`, `CreatedBy`, `DateCreated`) VALUES (@p0, 'Crane of resources', 3, 1, NOW())", crane);
            // The autocomplete's post-back uses its field name as target and posts its value as
            // the id and name separated by a tab.
            page = browser.PostBack(page, page.Name("radResourceAutocomplete"), "", "radResourceAutocomplete", crane + "\tCrane of resources");
            Assert.Equal("Equipment", page["txtResourceType"]);
            Page asked = browser.Click(page, "btnSave", "ddlValueList", Option(page, "ddlValueList", "Day"), "txtCosts", "300", "txtPlanedAmount", "");
            // An empty planned amount brings a confirmation script instead of saving, and until
            // then the project still has only the truck driver's row.
            Assert.Contains("window['confirmCallBackFn']", asked.Html);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM `projectresource` WHERE `ProjectId` = @p0", project));
            // Posting the hidden answer field with this value, together with the Save button,
            // completes the save the prompt held back.
            page = browser.Click(asked, "btnSave", "hdnSavePitanje", "Moze");
            Assert.Contains("<td>Crane of resources</td>", page.Html);
            // The stored type id is the one inserted with the resource, showing that the type came
            // from the resource.
            Assert.Equal(3L, Count("SELECT `ResourceTypeId` FROM `projectresource` WHERE `ProjectId` = @p0 AND `ResourceId` = @p1", project, crane));

            // Count reads this single id as a long and the planned row's id is passed to the web
            // service. The test expects the service's XML to carry the cost of 20 entered on the
            // form.
            long planned = Count("SELECT `Id` FROM `projectresource` WHERE `ProjectId` = @p0 AND `ResourceId` = @p1", project, driver);
            string cost = browser.Get("WebService/ResourceExchangeService.asmx/GetCostValue?id=" + planned + "&lang=2").Html;
            Assert.Contains("<Cost>20</Cost>", cost);

            // Deleting one planned resource must leave the other one listed.
            page = browser.PostBack(page, RowCommand(page, "Truck driver", "Delete"), "");
            Assert.DoesNotContain("<td>Truck driver</td>", page.Html);
            Assert.Contains("Crane of resources", page.Html);
        }

        [Fact]
        public void ProjectDocumentsAreUploadedListedDownloadedAndDeleted()
        {
            var browser = new Browser();
            long project = NewProject(browser, "Documents");
            Page page = browser.Get("Pages/ProjectDocuments.aspx?pid=" + project);

            // Each Upload posts the form of the page returned by the previous request, so hidden
            // state carries forward.
            page = Upload(browser, page, "The plan", "work plan.txt", "PLAN");
            Assert.Equal("Saved successfully.", Popup(page));
            page = Upload(browser, page, "The notes", "notes.txt", "NOTES");
            // The test expects the stored file name to have its space replaced by an underscore.
            string link = Regex.Match(page.Html, @"href=""([^""]*work_plan\.txt)""").Groups[1].Value;
            // The href is HTML-decoded, resolved against the page, and stripped of its leading
            // slash, because Browser.Get takes paths relative to the site like "Pages/...".
            Assert.Equal("PLAN", browser.Get(new Uri(page.Uri, WebUtility.HtmlDecode(link)).PathAndQuery.TrimStart('/')).Html);
            Assert.Contains("The plan", browser.Get("Pages/Files.aspx?pid=" + project).Html);

            Page asked = browser.PostBack(page, RowCommand(page, "The plan", "Delete"), "");
            // The first Delete only asks for confirmation, and the count that follows shows both
            // documents are still active.
            Assert.Contains("updateRowId('0')", asked.Html);
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM `ProjectDocument` WHERE `ProjectId` = @p0 AND `DeactivationDate` IS NULL", project));
            // Repeating the delete with the hidden answer field set performs it, and the document
            // also disappears from the Files page.
            page = browser.PostBack(asked, RowCommand(asked, "The plan", "Delete"), "", "hdnDeletePitanje", "Pitao");
            Assert.DoesNotContain("The plan", page.Html);
            Assert.Contains("The notes", page.Html);
            Assert.DoesNotContain("The plan", browser.Get("Pages/Files.aspx?pid=" + project).Html);

            // a web page kept as a document comes back as it was written, not run
            const string source = "<%@ Page Language=\"C#\" %><p><%= 6 * 7 %></p>";
            // An .aspx file is stored as a document, and the download must return the source text
            // unchanged rather than the page's output.
            page = Upload(browser, page, "The contact page", "contact.aspx", source);
            Assert.Equal("Saved successfully.", Popup(page));
            link = Regex.Match(page.Html, @"href=""([^""]*contact\.aspx)""").Groups[1].Value;
            Assert.Equal(source, browser.Get(new Uri(page.Uri, WebUtility.HtmlDecode(link)).PathAndQuery.TrimStart('/')).Html);
        }

        /// <summary>
        /// Both tree pages store uploads under /Files/Documents/{folder}/Project{id}/, keep every
        /// version in the list, and link the newest as the latest.
        /// </summary>
        [Theory]
        [InlineData("ProjectGoalsTrees", "GoalsTrees")]
        [InlineData("ProjectProblemsTree", "ProblemTrees")]
        public void TreesKeepTheirVersionsAndLinkTheLatest(string page, string folder)
        {
            var browser = new Browser();
            long project = NewProject(browser, "Tree " + page);
            Page form = browser.Get("Pages/" + page + ".aspx?pid=" + project);

            // Both uploads use the same file name, so the latest link must point to the second
            // version's content, not just the name.
            form = Upload(browser, form, "First draft", "tree.png", "VERSION 1");
            form = Upload(browser, form, "Second draft", "tree.png", "VERSION 2");
            // The page is loaded again so the list and the latest link are read fresh from the
            // server rather than from the last upload response.
            form = browser.Get("Pages/" + page + ".aspx?pid=" + project);
            Assert.Contains("First draft", form.Html);
            Assert.Contains("Second draft", form.Html);
            // The href of the element whose id ends in lnkLatest is HTML-decoded before use.
            string latest = WebUtility.HtmlDecode(Regex.Match(form.Html, @"id=""[^""]*lnkLatest""[^>]*href=""([^""]*)""").Groups[1].Value);
            Assert.StartsWith("/Files/Documents/" + folder + "/Project" + project + "/", latest);
            Assert.Equal("VERSION 2", browser.Get(latest.TrimStart('/')).Html);
        }

        [Fact]
        public void LogframeIsSavedAndGetsNewVersions()
        {
            var browser = new Browser();
            long project = NewProject(browser, "Logframe");
            Page page = browser.Get("Pages/ProjectLogframe.aspx?pid=" + project);
            // New before anything is saved leaves the empty first version on the form
            page = browser.Click(page, "btnNew");
            // The null-conditional keeps the test running even if the box is absent, and the count
            // that follows shows nothing was saved.
            Assert.Equal("", page["txtCommonGoalTitle"]?.Trim());
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM `Logframe` WHERE `ProjectId` = @p0", project));

            page = browser.Click(page, "btnSave", "txtCommonGoalTitle", "Safer roads", "txtSpecificGoalTitle", "A paved road");
            // Only one logframe exists here, so this query reads its id, which the redirect must
            // carry as logframeId.
            long first = Count("SELECT `Id` FROM `Logframe` WHERE `ProjectId` = @p0", project);
            Assert.Equal("/Pages/ProjectLogframe.aspx?pid=" + project + "&logframeId=" + first, Path(page));
            Assert.Equal("Safer roads", page["txtCommonGoalTitle"].Trim());

            // New after a save starts another version, which the next save stores as a second row.
            page = browser.Click(page, "btnNew");
            page = browser.Click(page, "btnSave", "txtCommonGoalTitle", "Safer roads, second version");
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM `Logframe` WHERE `ProjectId` = @p0", project));
            // The newest row is the one flagged IsLastVersion, and its Version is 2.
            Assert.Equal(2L, Count("SELECT `Version` FROM `Logframe` WHERE `ProjectId` = @p0 AND `IsLastVersion` = 1", project));

            // "<td>1</td>" picks the row of version 1 in the versions table.
            Page old = browser.PostBack(page, RowCommand(page, "<td>1</td>", "Open"), "");
            Assert.Equal("Safer roads", old["txtCommonGoalTitle"].Trim());
            // An older version opens without a Save button, so it cannot be saved over.
            Assert.DoesNotContain("btnSave", old.Html);
        }

        [Fact]
        public void CalendarShowsTheActivitiesAndTheirUsers()
        {
            var browser = new Browser();
            long project = NewProject(browser, "Calendar");
            // The activity runs from today for five days and is linked to user 1 through
            // ActivityUser, so it shows on the calendar with that user.
            long activity = Db.Exec("INSERT INTO `Activity` (`Name`, `Description`, `StartDate`, `EndDate`, `PriorityId`, `Progress`, `DateCreated`, `CreatedBy`, `ProjectId`, `IsClosed`, `IsMilestone`, `DateUpdated`, `UpdatedBy`) " +
                "VALUES ('Calendar survey', 'Measure the road', CURDATE(), CURDATE() + INTERVAL 5 DAY, 1, 0, NOW(), 1, @p0, 0, 0, NOW(), 1)", project);
            Db.Exec("INSERT INTO `ActivityUser` (`ActivityId`, `UserId`) VALUES (@p0, 1)", activity);
            Page page = browser.Get("Pages/ProjectCalendar.aspx?pid=" + project);
            Assert.Contains("Measure the road", page.Html);

            // The post-back target must end in "calender" with argument '0', with quotes written
            // as &#39;, and be followed by the activity's name.
            Match open = Regex.Match(page.Html, @"__doPostBack\(&#39;([^&]*calender)&#39;,&#39;0&#39;\)"">Calendar survey<");
            page = browser.PostBack(page, open.Groups[1].Value, "0");
            // The test expects user 1 to be listed as Administrator once the activity is opened.
            Assert.Contains("<li>Administrator</li>", page.Html);
        }

        [Fact]
        public void APrivateProjectsDocumentsAreRefusedToOthers()
        {
            var admin = new Browser();
            long project = NewProject(admin, "Private documents", isPrivate: true);
            // The outsider gets role 4, and Browser is given the user name so its requests are
            // made as that user.
            Db.Exec("INSERT INTO `User` (`Name`, `UserName`, `Email`, `Password`, `RoleId`, `CreatedBy`, `DateCreated`) VALUES ('outsider9', 'outsider9', 'outsider9@localhost', 'x', 4, 1, NOW())");
            Page page = new Browser("outsider9").Get("Pages/ProjectDocuments.aspx?pid=" + project);
            // A private project's documents page sends a user who is not on it to the error page.
            Assert.StartsWith("/ErrorPage.aspx", Path(page));
        }
    }
}
