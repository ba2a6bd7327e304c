/*
 * Drives the Administration code-table pages through a browser session and checks each result
 * twice: once in the returned HTML and once by querying the database through Db. Each test first
 * creates its own rows through the page's form, using codes and names built from the page name. It
 * then works on those rows through grid commands that Row finds by their visible text, and reads
 * the outcome back with Id, Active and direct SQL. Most deletes are checked as soft deletes, where
 * the row stays and gets a DeactivationDate. The tests share the "Site" collection, so they run
 * one after another against the same site and database.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Tests.Site;
using Xunit;

namespace Tests.Gui
{
    /// <summary>The code tables under Administration, as the seeded administrator.</summary>
    [Collection("Site")]
    public class CodeTableTests
    {
        /// <summary>
        /// Number of rows each localized table is expected to hold per parent row; tests compare
        /// COUNT(*) of the localized table against it.
        /// </summary>
        const int Languages = 8;

        /// <summary>Raises the grid row command whose link reads <paramref name="label"/> in the row that shows <paramref name="text"/>.</summary>
        static Page Row(Browser browser, Page page, string grid, string text, string label)
        {
            // Matches each grid row whose id contains the grid name followed by "_ctl00_i" and
            // digits. The lazy .*? stops at the first </tr>, and Singleline lets it span line
            // breaks. The row text is HTML-decoded before the Contains check, so callers can
            // include markup in text; for example ">Done<" or "</td><td>Done</td>" pins the match
            // to a whole cell. The first matching row that has the wanted link wins.
            foreach (Match row in Regex.Matches(page.Html, "<tr id=\"[^\"]*" + grid + "_ctl00_i\\d+\".*?</tr>", RegexOptions.Singleline))
                if (WebUtility.HtmlDecode(row.Value).Contains(text))
                    foreach (Match link in Regex.Matches(row.Value, "__doPostBack\\(&#39;([^&]*)&#39;[^>]*>([^<]*)</a>"))
                        if (link.Groups[2].Value == label)
                            return browser.PostBack(page, link.Groups[1].Value, "");
            // Thrown when no row or link matches. Tests rely on this exception in Assert.Throws to
            // prove that a command is not offered.
            throw new Exception($"no '{label}' in the row of '{text}'");
        }

        /// <summary>
        /// Takes the highest id with that code, so if the code exists more than once, the newest
        /// row is returned.
        /// </summary>
        static long Id(string table, string code)
        {
            return Convert.ToInt64(Db.Scalar($"SELECT MAX(`Id`) FROM `{table}` WHERE `Code` = @p0", code));
        }

        /// <summary>
        /// A row counts as active only when its DeactivationDate reads back as DBNull.
        /// </summary>
        static bool Active(string table, long id)
        {
            return Db.Scalar($"SELECT `DeactivationDate` FROM `{table}` WHERE `Id` = @p0", id) is DBNull;
        }


        /// <summary>
        /// Inserts the project directly, unarchived, not private and created by user 1, priced in
        /// the given currency. The value Db.Exec returns is used as the new project's id.
        /// </summary>
        static long NewProject(string name, long currencyId)
        {
            return Db.Exec("INSERT INTO `Project` (`Name`, `CurrencyId`, `IsArchived`, `IsPrivate`, `CreatedBy`, `DateCreated`) VALUES (@p0, @p1, 0, 0, 1, NOW())", name, currencyId);
        }

        /// <summary>A simple code table: add two rows, edit one, delete the other.</summary>
        [Theory]
        [InlineData("ProjectPriorityList", "grdProjectStatuses", "ProjectPriority", "ProjectPriorityLocalized", "PriorityId")]
        [InlineData("ProjectStatusList", "grdProjectStatuses", "ProjectStatus", "ProjectStatusLocalized", "ParentId")]
        [InlineData("ProjectCategoryList", "grdProjectCategoryes", "ProjectCategory", "ProjectCategoryLocalized", "ParentId")]
        [InlineData("ProjectInAccordanceWithList", "grdProjectInAccordanceWithes", "ProjectInAccordanceWith", "ProjectInAccordanceWithLocalized", "ParentId")]
        [InlineData("ProjectLocationList", "grdProjectLocations", "ProjectLocation", "ProjectLocationLocalized", "ParentId")]
        [InlineData("ProjectUserList", "grdProjectUsers", "ProjectUser", "ProjectUserLocalized", "ParentId")]
        [InlineData("ResourceTypeList", "grdResourceTypes", "ResourceType", "ResourceTypeLocalized", "ParentId")]
        [InlineData("ExpenseTypeList", "grdExpenseTypes", "ExpenseType", "ExpenseTypeLocalized", "ParentId")]
        [InlineData("InstitutionTypeList", "grdInstitutionTypes", "InstitutionType", "InstitutionTypeLocalized", "ParentId")]
        [InlineData("MesurmentUnits", "grdResourceUnits", "ResourceMesurmentUnit", "ResourceMesurmentUnitLocalized", "ParentId")]
        [InlineData("ExpenseNoteList", "grdExpenseNotes", "ExpenseNote", null, null)]
        public void ManageACodeTable(string page, string grid, string table, string localized, string parent)
        {
            // The parameterless Browser is the seeded administrator's session, which has full edit
            // rights on these pages.
            var browser = new Browser();
            Page list = browser.Get("CodeTables/" + page + ".aspx");
            // Takes the page name's first six letters, upper-cased, so "MesurmentUnits" gives
            // "MESURM" and the rows get codes "MESURM1" and "MESURM2". Several pages share the
            // same prefix ("PROJEC"), but each writes to its own table, and Id always filters by
            // table.
            string code = page.Substring(0, 6).ToUpperInvariant();

            list = browser.Click(list, "btnSave", "txtCode", code + "1", "txtName", page + " one");
            list = browser.Click(list, "btnSave", "txtCode", code + "2", "txtName", page + " two");
            // Opening the row in edit mode must load its name into txtName. The next save sends
            // only a new name.
            list = Row(browser, list, grid, page + " two", "Edit");
            Assert.Equal(page + " two", list["txtName"]);
            list = browser.Click(list, "btnSave", "txtName", page + " second");
            // Deletes the first row while the second stays, so the checks below can tell the two
            // outcomes apart.
            list = Row(browser, list, grid, page + " one", "Delete");

            long first = Id(table, code + "1"), second = Id(table, code + "2");
            // Delete on a code table is a soft delete: the row is still found by code, only with a
            // DeactivationDate set.
            Assert.False(Active(table, first));
            Assert.True(Active(table, second));
            Assert.Equal(page + " second", Db.Scalar($"SELECT `Name` FROM `{table}` WHERE `Id` = @p0", second));
            // Deactivated rows drop out of the list, while the renamed row is shown under its new
            // name.
            Assert.DoesNotContain(page + " one", list.Html);
            Assert.Contains(page + " second", list.Html);
            // The deleted row keeps all its translations, one per language. ExpenseNote has no
            // localized table and skips this check.
            if (localized != null)
                Assert.Equal((long)Languages, Convert.ToInt64(Db.Scalar($"SELECT COUNT(*) FROM `{localized}` WHERE `{parent}` = @p0", first)));
            // a translation keeps the name stored in the default culture (the units write one name to every language)
            if (localized != null && page != "MesurmentUnits")
            {
                list = Row(browser, list, grid, page + " second", "Edit");
                // The page returned by this save is not kept; only the base table's Name is
                // checked.
                browser.Click(list, "btnSave", "txtName", page + " zwei", "ddlLanguage", "de-DE");
                Assert.Equal(page + " second", Db.Scalar($"SELECT `Name` FROM `{table}` WHERE `Id` = @p0", second));
            }
        }

        /// <summary>
        /// Saving with a language picked in ddlLanguage updates only that language's localized row;
        /// the other languages and the row count stay as they were.
        /// </summary>
        [Fact]
        public void EditingALocalizedRowWritesTheLanguageChosenInTheLanguageBox()
        {
            var browser = new Browser();
            // A fresh status with code "LOCST", created in the session's language, en-US.
            Page list = browser.Click(browser.Get("CodeTables/ProjectStatusList.aspx"), "btnSave", "txtCode", "LOCST", "txtName", "On hold");
            long id = Id("ProjectStatus", "LOCST");

            list = Row(browser, list, "grdProjectStatuses", "On hold", "Edit");
            list = browser.Click(list, "btnSave", "txtName", "Angehalten", "ddlLanguage", "de-DE");

            Assert.Equal("Angehalten", Db.Scalar("SELECT `Name` FROM `ProjectStatusLocalized` WHERE `ParentId` = @p0 AND `LanguageCode` = 'de-DE'", id));
            // The en-US translation keeps the name given when the row was created.
            Assert.Equal("On hold", Db.Scalar("SELECT `Name` FROM `ProjectStatusLocalized` WHERE `ParentId` = @p0 AND `LanguageCode` = 'en-US'", id));
            // Still one row per language, so the edit updated the de-DE row instead of adding
            // another.
            Assert.Equal((long)Languages, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM `ProjectStatusLocalized` WHERE `ParentId` = @p0", id)));
            // the list shows the name in the session's language (en-US)
            Assert.Contains(">On hold<", list.Html);
            Assert.DoesNotContain("Angehalten", list.Html);
        }

        /// <summary>A new currency, then it becomes the default; the old default's active projects follow it.</summary>
        [Fact]
        public void ManageCurrenciesAndSetTheDefault()
        {
            var browser = new Browser();
            // Adds a currency at rate 0.95 with its own code, symbol and display text.
            Page list = browser.Click(browser.Get("CodeTables/CurrencyList.aspx"), "btnSave",
                "txtCode", "CHF", "txtName", "Swiss franc", "txtRate", "0.95", "txtSymbol", "Fr", "txtDisplay", "CHF");
            // The default currency is read before the switch. The query assumes exactly one row
            // carries IsDefault = 1.
            long franc = Id("Currency", "CHF"), old = Convert.ToInt64(Db.Scalar("SELECT `Id` FROM `Currency` WHERE `IsDefault` = 1"));
            // An active project priced in the old default, used to see whether it follows the new
            // default.
            long project = NewProject("Priced in the old default", old);
            // The rate is stored as typed before the currency becomes the default.
            Assert.Equal(0.95m, Convert.ToDecimal(Db.Scalar("SELECT `Rate` FROM `Currency` WHERE `Id` = @p0", franc)));

            list = Row(browser, list, "grdCurrencies", "Swiss franc", "Set default");

            // Only the new currency is the default now.
            Assert.Equal(franc, Convert.ToInt64(Db.Scalar("SELECT `Id` FROM `Currency` WHERE `IsDefault` = 1")));
            // Becoming the default resets the rate from 0.95 to 1.
            Assert.Equal(1m, Convert.ToDecimal(Db.Scalar("SELECT `Rate` FROM `Currency` WHERE `Id` = @p0", franc)));
            // The unarchived project moved from the old default to the new one.
            Assert.Equal(franc, Convert.ToInt64(Db.Scalar("SELECT `CurrencyId` FROM `Project` WHERE `Id` = @p0", project)));
            // the default currency's row offers no "Set default"
            Assert.Throws<Exception>(() => Row(browser, list, "grdCurrencies", "Swiss franc", "Set default"));
            // Row throws when the link is missing, so this call alone proves the Edit command
            // stays on the default's row.
            Row(browser, list, "grdCurrencies", "Swiss franc", "Edit");
        }

        /// <summary>The colour picker fills code and name; the colour is saved and painted in the list.</summary>
        [Fact]
        public void ManageKanbanColours()
        {
            var browser = new Browser();
            Page list = browser.Get("CodeTables/KanbanColorList.aspx");
            // The picker's form field name is read from the page, since the postback needs it both
            // as event target and as posted field.
            string picker = list.Name("RadColorPicker1");

            // Posts the picker's change event with the colour as its value. The page answers by
            // filling the code field from it.
            list = browser.PostBack(list, picker, "", picker, "#123456");
            // Lower-cased before comparing, so the colour's hex letters may come back in either
            // case.
            Assert.Equal("#123456", list["txtCode"].ToLowerInvariant());
            // Only the name is sent; the code filled in by the picker is kept from the page.
            list = browser.Click(list, "btnSave", "txtName", "Night blue");

            long id = Convert.ToInt64(Db.Scalar("SELECT `Id` FROM `KanbanColor` WHERE `Name` = 'Night blue'"));
            // The saved colour code is written into the list as an inline background colour,
            // compared without regard to case.
            Assert.Contains("background-color:#123456", list.Html, StringComparison.OrdinalIgnoreCase);
            // The colour list's grid id is grdProjectStatuses, and Row must be given that name.
            Row(browser, list, "grdProjectStatuses", "Night blue", "Delete");
            // As on the other code tables, deleting a colour only sets its DeactivationDate.
            Assert.False(Active("KanbanColor", id));
        }

        /// <summary>
        /// A colour code typed by hand as "dark" is stored as is and must not break the colour
        /// list, the board settings or either Kanban board page.
        /// </summary>
        [Fact]
        public void AColourWithAHandTypedCodeThatIsNoColourStillListsAndOpensTheBoard()
        {
            var browser = new Browser();
            browser.Click(browser.Get("CodeTables/KanbanColorList.aspx"), "btnSave", "txtCode", "dark", "txtName", "Dark");
            long dark = Convert.ToInt64(Db.Scalar("SELECT `Id` FROM `KanbanColor` WHERE `Name` = 'Dark'"));
            // The finally block deactivates the colour even when an assertion fails, so it is not
            // left active after the test.
            try
            {
                Page list = browser.Get("CodeTables/KanbanColorList.aspx");
                Assert.Contains(">Dark<", list.Html);
                list = Row(browser, list, "grdProjectStatuses", "Dark", "Edit");
                Assert.Equal("dark", list["txtCode"]);
                Assert.Equal("Dark", list["txtName"]);

                long project = NewProject("Board with a dark colour", 1);
                // Links the administrator, user 1, to the new project with role 2.
                Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `UserId`, `RoleId`) VALUES (@p0, 1, 2)", project);
                // Puts column 2 on the project's board with the hand-typed colour.
                Page settings = browser.Click(browser.Get("CodeTables/ProjectKanbanList.aspx"), "btnSave",
                    "ddlProject", project.ToString(), "ddlColumns", "2", "ddlColors", dark.ToString());
                // The settings grid lists the project id next to the column name; column 2 is
                // shown as "In progress".
                Assert.Contains("<td>" + project + "</td><td>In progress</td>", settings.Html);
                // The new board must load for this project, carrying its id in the hidden field
                // hdnProjectId.
                Assert.Equal(project.ToString(), browser.Get("Pages/Kanban.aspx?pid=" + project)["hdnProjectId"]);
                Assert.Contains("_Content_kanbanboard", browser.Get("Pages/KanbanOld.aspx?pid=" + project).Html);
            }
            finally
            {
                Db.Exec("UPDATE `KanbanColor` SET `DeactivationDate` = NOW() WHERE `Id` = @p0", dark);
            }
        }

        /// <summary>A new column gets a row per language; the three seeded columns cannot be deleted; a column that
        /// holds activities of a project's board stays.</summary>
        [Fact]
        public void ManageKanbanColumns()
        {
            var browser = new Browser();
            Page list = browser.Get("CodeTables/KanbanColumnList.aspx");
            // Wrapping each name in ">" and "<" matches only a cell holding exactly that name.
            // Each seeded column must offer no Delete link.
            foreach (string seeded in new[] { "To do", "In progress", "Done" })
                Assert.Throws<Exception>(() => Row(browser, list, "grdKanbanColumns", ">" + seeded + "<", "Delete"));

            // The colour box starts with no choice. Saving that way must show the error, and no
            // column may be stored.
            Assert.Equal("", list["ddlColors"]);
            list = browser.Click(list, "btnSave", "txtName", "Unpainted", "txtDescription", "No colour chosen");
            Assert.Contains("An error occurred while saving.", list.Html);
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM `KanbanColumn` WHERE `Name` = 'Unpainted'")));

            // Two columns with colours 4 and 2. Only "Parked" gets board data below, so each
            // delete can be told apart.
            list = browser.Click(list, "btnSave", "txtName", "Testing", "txtDescription", "Being tested", "ddlColors", "4");
            list = browser.Click(list, "btnSave", "txtName", "Parked", "txtDescription", "Parked work", "ddlColors", "2");
            long testing = Convert.ToInt64(Db.Scalar("SELECT `Id` FROM `KanbanColumn` WHERE `Name` = 'Testing'"));
            long parked = Convert.ToInt64(Db.Scalar("SELECT `Id` FROM `KanbanColumn` WHERE `Name` = 'Parked'"));
            // A new column gets one localized row per language.
            Assert.Equal((long)Languages, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM `KanbanColumnsLocalized` WHERE `ParentId` = @p0", testing)));
            long project = NewProject("Board with a parked card", 1);
            // The activity is placed on the Parked column through KanbanProjectActivity, and the
            // project's board gets a setting for that column.
            long activity = Db.Exec("INSERT INTO `Activity` (`Name`, `ProjectId`, `StartDate`, `EndDate`, `IsClosed`, `IsMilestone`, `CreatedBy`, `DateCreated`, `UpdatedBy`, `DateUpdated`) VALUES ('Card', @p0, NOW(), NOW(), 0, 0, 1, NOW(), 1, NOW())", project);
            Db.Exec("INSERT INTO `KanbanProjectActivity` (`ProjectId`, `ActivityId`, `ColumnId`, `RowId`, `CreatedBy`, `DateCreated`, `LastUpdatedBy`, `LastUpdatedDate`, `OrdinalNumber`) VALUES (@p0, @p1, @p2, 0, 1, NOW(), 1, NOW(), 1)", project, activity, parked);
            Db.Exec("INSERT INTO `KanbanProjectSetting` (`ProjectId`, `ColumnId`, `ColumnColor`, `CreatedBy`, `DateCreated`, `kanbanrowId`, `ColumnOrdinalNumber`, `RowOrdinalNumber`) VALUES (@p0, @p1, 2, 1, NOW(), 0, 1, 0)", project, parked);

            list = Row(browser, list, "grdKanbanColumns", "Parked", "Delete");
            list = Row(browser, list, "grdKanbanColumns", "Testing", "Delete");

            // A column that nothing uses is removed outright, not deactivated.
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM `KanbanColumn` WHERE `Id` = @p0", testing)));
            // A column that holds a card and a board setting is kept, and it is still listed.
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM `KanbanColumn` WHERE `Id` = @p0", parked)));
            Assert.Contains("Parked work", list.Html);
        }

        /// <summary>A column on a project's board, with the member's own setting made for it.</summary>
        [Fact]
        public void SetAProjectsKanbanColumn()
        {
            long project = NewProject("Board settings", 1);
            // Role 4 member of the project. The board setting saved by the administrator must also
            // produce this member's own setting row.
            long member = Db.NewUser("boardmember", 4);
            Db.Exec("INSERT INTO `UserProject` (`ProjectId`, `UserId`, `RoleId`) VALUES (@p0, @p1, 4)", project, member);
            var browser = new Browser();

            Page list = browser.Click(browser.Get("CodeTables/ProjectKanbanList.aspx"), "btnSave",
                "ddlProject", project.ToString(), "ddlColumns", "2", "ddlColors", "3");

            // The project is new, so its single setting row carries the chosen column 2.
            Assert.Equal(2L, Convert.ToInt64(Db.Scalar("SELECT `ColumnId` FROM `KanbanProjectSetting` WHERE `ProjectId` = @p0", project)));
            // The member's own setting for column 2 carries the chosen colour 3.
            Assert.Equal(3L, Convert.ToInt64(Db.Scalar("SELECT `ColumnColor` FROM `KanbanUserProjectSetting` WHERE `ProjectId` = @p0 AND `UserId` = @p1 AND `ColumnId` = 2", project, member)));
            Assert.Contains("In progress", list.Html);
        }

        /// <summary>The list opens with a project's board as a new project gets it (colours 1, 3 and 11); a column's delete deactivates it.</summary>
        [Fact]
        public void ListAProjectsBoardAndDeleteAColumn()
        {
            long project = NewProject("Board as saved", 1);
            long done = 0;
            // Each pair is a column id and its colour. The column id is also sent as
            // ColumnOrdinalNumber, since @p1 appears twice. After the loop, done holds the id of
            // the column 3 row.
            foreach (var column in new[] { new[] { 1, 1 }, new[] { 2, 3 }, new[] { 3, 11 } })
                done = Db.Exec("INSERT INTO `KanbanProjectSetting` (`ProjectId`, `ColumnId`, `ColumnColor`, `CreatedBy`, `DateCreated`, `kanbanrowId`, `ColumnOrdinalNumber`, `RowOrdinalNumber`) VALUES (@p0, @p1, @p2, 1, NOW(), 0, @p1, 0)",
                    project, column[0], column[1]);
            var browser = new Browser();
            Page list = browser.Get("CodeTables/ProjectKanbanList.aspx");

            // The text ties the row to this project id and the Done column, as the row's cells are
            // adjacent in the decoded HTML.
            list = Row(browser, list, "grdProjectKanbanSettings", project + "</td><td>Done</td>", "Delete");

            // The delete only sets a DeactivationDate on the setting row, and the row then leaves
            // the list.
            Assert.False(Db.Scalar("SELECT `DeactivationDate` FROM `KanbanProjectSetting` WHERE `Id` = @p0", done) is DBNull);
            Assert.DoesNotContain(project + "</td><td>Done</td>", list.Html);
        }

        /// <summary>Organisation units and applicant institutions carry an institution type and are deactivated.</summary>
        [Theory]
        [InlineData("OrganizationUnitList", "grdOrganizationUnits", "OrganizationUnit")]
        [InlineData("ProjectAppliedList", "grdProjectApplied", "ProjectApplied")]
        public void ManageInstitutions(string page, string grid, string table)
        {
            var browser = new Browser();
            // The code is the page name's first five letters plus "X", for example "OrganX" and
            // "ProjeX", so the two pages use different codes.
            Page list = browser.Click(browser.Get("CodeTables/" + page + ".aspx"), "btnSave", "txtCode", page.Substring(0, 5) + "X",
                "txtName", page + " unit", "ddlInstitutionType", "2", "txtAddress", "Main street 1", "txtEmail", "unit@localhost");
            long id = Id(table, page.Substring(0, 5) + "X");
            // Institution type 2 is stored and shown in the list as "Private company".
            Assert.Equal(2L, Convert.ToInt64(Db.Scalar($"SELECT `InstitutionTypeId` FROM `{table}` WHERE `Id` = @p0", id)));
            Assert.Contains("Private company", list.Html);

            // These pages offer Deactivate instead of Delete. The row is still found by its code
            // afterwards.
            Row(browser, list, grid, page + " unit", "Deactivate");

            Assert.False(Active(table, id));
        }

        /// <summary>The resource catalogue; a second resource of the same name is refused, one in use is kept.</summary>
        [Fact]
        public void ManageTheResourceCatalogue()
        {
            var browser = new Browser();
            // Resource type 3 is shown in the list as "Equipment".
            Page list = browser.Click(browser.Get("CodeTables/ProjectResourceList.aspx"), "btnSave",
                "txtResource", "Crane", "ddlResourceType", "3", "txtResourceDescription", "Tower crane");
            long crane = Convert.ToInt64(Db.Scalar("SELECT `Id` FROM `Resource` WHERE `ResourceName` = 'Crane'"));
            Assert.Equal(3L, Convert.ToInt64(Db.Scalar("SELECT `ResourceTypeId` FROM `Resource` WHERE `Id` = @p0", crane)));
            Assert.Contains("Equipment", list.Html);

            list = Row(browser, list, "grdProjectResources", "Crane", "Edit");
            // Edit mode loads the stored type into the dropdown.
            Assert.Equal("3", list["ddlResourceType"]);
            // Saving the row under its own unchanged name must not count as a duplicate of itself.
            list = browser.Click(list, "btnSave", "txtResourceDescription", "Crane on rails");
            Assert.DoesNotContain("The resource has already been added.", list.Html);
            Assert.Equal("Crane on rails", Db.Scalar("SELECT `ResourceDescription` FROM `Resource` WHERE `Id` = @p0", crane));

            list = Row(browser, list, "grdProjectResources", "Crane", "Edit");
            // Renaming keeps the same row id.
            list = browser.Click(list, "btnSave", "txtResource", "Mobile crane");
            Assert.Equal("Mobile crane", Db.Scalar("SELECT `ResourceName` FROM `Resource` WHERE `Id` = @p0", crane));

            // This save comes after the edit was stored, so it adds a new resource. It has the
            // same name and type as an existing one, so it is refused and the count stays at one.
            list = browser.Click(list, "btnSave", "txtResource", "Mobile crane", "ddlResourceType", "3");
            Assert.Contains("The resource has already been added.", list.Html);
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM `Resource` WHERE `ResourceName` = 'Mobile crane'")));

            // A project resource that points to the crane makes it in use.
            Db.Exec("INSERT INTO `projectresource` (`ProjectId`, `ResourceId`, `ResourceTypeId`, `ValueProjectResource`, `Cost`, `PlanedAmount`, `CreatedBy`, `DateCreated`) VALUES (@p0, @p1, 3, 1, 1, 1, 1, NOW())", NewProject("Uses the crane", 1), crane);
            list = Row(browser, list, "grdProjectResources", "Mobile crane", "Delete");
            // Deleting a resource in use is refused with a message, and the resource stays active.
            Assert.Contains("The resource cannot be deleted because it is in use.", list.Html);
            Assert.True(Active("Resource", crane));
        }

        /// <summary>The code tables open only for a role with the code tables view or the location edit permission.</summary>
        [Fact]
        public void AUserWithoutTheCodeTablesPermissionIsSentToTheErrorPage()
        {
            // A role 4 user, who lacks both permissions named in the summary, is redirected to the
            // error page.
            Db.NewUser("codeviewer", 4);

            Page page = new Browser("codeviewer").Get("CodeTables/ProjectLocationList.aspx");

            Assert.Equal("/ErrorPage.aspx", page.Uri.AbsolutePath);
            Assert.Contains("You do not have permission for this page.", page.Html);
            // No list data reaches this user.
            Assert.DoesNotContain("Head office", page.Html);
        }

        [Fact]
        public void AProjectManagerSeesTheCodeTablesReadOnly()
        {
            // A role 2 user may open the list, but only to view it.
            Db.NewUser("codemanager", 2);

            Page page = new Browser("codemanager").Get("CodeTables/ProjectLocationList.aspx");

            Assert.Equal("/CodeTables/ProjectLocationList.aspx", page.Uri.AbsolutePath);
            Assert.Contains("Head office", page.Html);
            // The save button is rendered disabled, and no Edit or Delete links appear.
            Assert.Matches("<input[^>]*btnSave\"[^>]*disabled=\"disabled\"", page.Html);
            Assert.DoesNotContain(">Delete</a>", page.Html);
            Assert.DoesNotContain(">Edit</a>", page.Html);
            // The menu does not link to the currency list.
            Assert.DoesNotContain("CurrencyList.aspx", page.Html);
        }
    }
}
