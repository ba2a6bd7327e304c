/*
 * Kanban page members that log errors from the project user, resource and document grids, attach a
 * client-side delete handler to each project user row, and expose a static page method that
 * reparents an activity and then renumbers it through ActivityRepository. ManagePermissions works
 * out the logged user's role in the current project, loads that role's permissions and sets
 * roleProjectId and userforcolumns from them. The remaining types have only properties and carry
 * data for cards, columns, rows, settings and board edits; several are the parameter types of the
 * rename and delete page methods. Static members are shared by every request, while the
 * repositories and the data context belong to a single page instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProjectManagement.Model.EntityDataModel;
using Utilities.IO;
using System.Web.Services;
using Telerik.Web.UI;
using Repository;
using Utilities;
using GUI.Helpers;
using System.Web.UI.WebControls;
using System.Web;
using System.Net.Mail;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class Kanban : Shared.BasePage
    {
        /// <summary>
        /// Data context owned by this page instance. ManagePermissions reads user-project
        /// memberships and projects through it, so it must be usable before that method runs.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        UserRepository repoUser = new UserRepository();

        private string filteri = String.Empty;
        private string parameter = String.Empty;
        private string word = String.Empty;

        /// <summary>
        /// These repositories are instance fields, so the static web methods cannot reach them and
        /// create their own repositories on each call.
        /// </summary>
        KanbanRepository kanrepo = new KanbanRepository();
        ProjectRepository repo = new ProjectRepository();
        ActivityRepository actrepo = new ActivityRepository();
        MailSettingsRepository repoMail = new MailSettingsRepository();

        /// <summary>
        /// GetActivitiesById copies one of the first three strings into its Prioritet column,
        /// chosen by PriorityId 1, 2 or 3. Because they are static, each value is shared by every
        /// request and user in the application domain.
        /// </summary>
        public static string visokprioritet = String.Empty;
        public static string nizakprioritet = String.Empty;
        public static string srednjiprioritet = String.Empty;
        public static string nerasporedjen = String.Empty;

        #region Grid Events

        /// <summary>
        /// Runs for every item the grid creates, but only data rows pass the type check, so header,
        /// footer and pager items are left alone. Only GridException is caught and logged; any
        /// other exception propagates to the page.
        /// </summary>
        protected void grdProjectUsers_ItemCreated(object sender, GridItemEventArgs e)
        {
            try
            {
                if (e.Item is GridDataItem)
                {
                    GridDataItem dataBoundItem = (GridDataItem)e.Item;
                    // Expects the first control in the UserDeleteColumn cell to be a LinkButton.
                    // Any other control type throws InvalidCastException, which the catch below
                    // does not handle.
                    LinkButton btnDel = (LinkButton)((GridEditableItem)dataBoundItem)["UserDeleteColumn"].Controls[0];

                    if (btnDel != null)
                    {
                        // The onclick returns the result of deleteUserFromActivity, so that
                        // function can stop the link's postback by returning false. The row's Id
                        // data key is passed to it as a quoted string.
                        btnDel.Attributes.Add("onclick", "return deleteUserFromActivity('" + ((GridEditableItem)dataBoundItem).GetDataKeyValue("Id") + "')");
                    }
                }
            }
            catch (GridException exception)
            {
                Logger.LogException(exception);
            }
        }

        /// <summary>
        /// The grid exception handlers only log the exception. Nothing is rethrown or reported to
        /// the user.
        /// </summary>
        protected void grdProjectUsers_GridException(object sender, GridException e)
        {
            Logger.LogException(e);
        }
        protected void grdResources_GridException(object sender, GridException e)
        {
            Logger.LogException(e);
        }
        protected void grdDocuments_GridException(object sender, GridException e)
        {
            Logger.LogException(e);
        }
        #endregion

        /// <summary>
        /// Expects a semicolon-separated string with at least four fields: the moved activity id,
        /// the target activity id, the new parent id (used only when field four lacks "project"),
        /// and a kind marker. Convert.ToInt64 throws on a non-numeric id. On success the activity
        /// is saved with its new ParentId and then moved to the computed ordinal.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxInfo ReorderActivities(string parametar)
        {
            AjaxInfo ajax = new AjaxInfo();

            ActivityRepository repo = new ActivityRepository();
            string[] param = parametar.Split(new char[] { ';' });
            long? activityId = GuiHelpers.ParseToLong(param[0]);
            long myvarActivityId = Convert.ToInt64(param[0]);
            Activity moved = repo.GetById(myvarActivityId);
            // Returns "Not Saved" without any change when the activity does not exist or the
            // session user lacks ActivityEdit on that activity's project.
            if (moved == null || !SessionUserHasPermission(moved.ProjectId, PermissionConstants.ActivityEdit))
                return new AjaxInfo { Passed = false, Message = "Not Saved" };
            long activityParentId;
            String newOrdinalNumber;
            Activity activity = new Activity();
            Activity parentActivity = new Activity();
            int? novi;

            // In the project case both branches of the ternary give the target's ordinal plus one.
            // For example, a target with OrdinalNumber 5 gives "6". A missing target gives "1".
            if (param[3].ToString().Contains("project"))
            {
                activityParentId = Convert.ToInt64(param[1]);
                activity = repo.GetById(myvarActivityId);
                parentActivity = repo.GetById(activityParentId);
                if (parentActivity != null && activity.OrdinalNumber < parentActivity.OrdinalNumber)
                    newOrdinalNumber = parentActivity != null ? (parentActivity.OrdinalNumber + 1).ToString() : "1";
                else
                    newOrdinalNumber = parentActivity != null ? (parentActivity.OrdinalNumber + 1).ToString() : "1";

                // The moved activity takes the target's own parent, which makes it a sibling of
                // the target. With no target, ParentId becomes null.
                activity.ParentId =  parentActivity != null ? parentActivity.ParentId : (long?)null;

            }
            else
            {
                // Moving forward past the target takes the target's ordinal; otherwise the
                // activity lands just after it. For example, an activity at 3 dropped on a target
                // at 7 gets "7", and an activity at 9 dropped on the same target gets "8".
                long activityEnd = Convert.ToInt64(param[2]);
                activityParentId = Convert.ToInt64(param[1]);
                activity = repo.GetById(myvarActivityId);
                parentActivity = repo.GetById(activityParentId);
                if (parentActivity != null && activity.OrdinalNumber < parentActivity.OrdinalNumber)
                    newOrdinalNumber = parentActivity != null ? parentActivity.OrdinalNumber.ToString() : "1";
                else
                    newOrdinalNumber = parentActivity != null ? (parentActivity.OrdinalNumber + 1).ToString() : "1";

                // Here the new parent comes from the third field and not from the target activity.
                activity.ParentId = activityEnd;
            }
            // Persists the ParentId change before ReorderActivities renumbers the activity.
            repo.Save();

            novi = (GuiHelpers.ParseToInt(newOrdinalNumber));
            // When the computed position is past the activity's current one, it drops by one.
            // Continuing the example above, 7 becomes 6 for the activity at 3, while 8 stays 8 for
            // the activity at 9 because 8 is not greater than 9.
            if (novi > activity.OrdinalNumber)
                novi = novi - 1;
            // activityId comes from the tolerant ParseToLong and novi from ParseToInt. If either
            // is null, the generic failure message is returned, but by then the ParentId change
            // has already been saved.
            if (activityId.HasValue && novi.HasValue)
            {
                if (repo.ReorderActivities(activity.Id, novi.Value, false))
                {
                    ajax.Passed = true;
                    ajax.Message = "Saved";
                }
                else
                {
                    ajax.Passed = false;
                    ajax.Message = "Not Saved";
                }
            }
            else
            {
                return new AjaxInfo()
                {
                    Passed = false,
                    Message = "Unknown activity id or ordinal number passed through the pipeline!"
                };
            }

            return ajax;


        }
        /// <summary>
        /// Nested activity shape with lower-case members. Dates are plain strings, and parent and
        /// user are int while projectId is long.
        /// </summary>
        public class activity
        {
            public int id { get; set; }
            public string name { get; set; }
            public string startdate { get; set; }
            public string enddate { get; set; }
            public string solveddate { get; set; }

            public int duration { get; set; }
            public int parent { get; set; }
            public decimal progress { get; set; }
            public int priority { get; set; }
            public bool chkmilestone { get; set; }
            public string description { get; set; }
            public long projectId { get; set; }
            public string currency { get; set; }
            public bool closed { get; set; }
            public int workingfund { get; set; }
            public decimal price { get; set; }
            public int user { get; set; }
        }

        /// <summary>
        /// Needs LoggedUser and currentProject set before it is called. The role comes from the
        /// user's membership in the project; without one, a global Admin keeps the Admin role and
        /// anyone else falls back to ERole.User. Role ids 1 and 4 that hold ProjectView or
        /// ProjectViewAll, and ids above 4 that also hold ActivityView, get the manager's user id
        /// in userforcolumns. Every other role gets the logged user's own id.
        /// </summary>
        private void ManagePermissions()
        {
            // SingleOrDefault throws InvalidOperationException if more than one membership row
            // matches this user and project.
            var userProject = entities.UserProjects.Where(p => p.UserId == this.LoggedUser.Id && p.ProjectId == this.currentProject.Id).SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id == this.currentProject.Id).SingleOrDefault();
            List<Permission> Permissiones = new List<Permission>();
            // Takes the first membership with RoleId 2 in the project. There is no ordering, so
            // with several such members the chosen row depends on the query.
            var Managers = entities.UserProjects.Where(p => p.RoleId == 2 && p.ProjectId == currentProject.Id).FirstOrDefault();
            if (userProject != null)
            {
                roleProjectId = userProject.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                roleProjectId = LoggedUser.RoleId;
            }
            else
            {
                roleProjectId = (long)ERole.User;
            }
            RolePermissionRepository repo = new RolePermissionRepository();
            Permissiones = repo.GetRolePermissions(roleProjectId);
            // The permission names are joined with commas into a single string for
            // UserHasPermissions.
            if (roleProjectId == 1 || roleProjectId == 4)
            {
                if (GuiHelpers.UserHasPermissions(Permissiones, PermissionConstants.ProjectView + "," + PermissionConstants.ProjectViewAll))
                {
                    userforcolumns = Managers.UserId;
                }
            }
            else if (roleProjectId > 4)
            {
                if (GuiHelpers.UserHasPermissions(Permissiones, PermissionConstants.ProjectView + "," + PermissionConstants.ProjectViewAll + "," + PermissionConstants.ActivityView))
                {
                    userforcolumns = Managers.UserId;
                }
            }
            else
            {
                // Role ids 2 and 3, as well as zero or negative ids, always use the logged user's
                // own id.
                userforcolumns = LoggedUser.Id;
            }
        }
    }

    //Klase:
    #region Klase za kanban

    public class Aktivnost
    {
        public long id { get; set; }
        public string name { get; set; }
        public DateTime startDate { get; set; }
        public int Duration { get; set; }
        public long Parent { get; set; }
        public string Progres { get; set; }
        public long Assigned { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Flattened activity document record. It adds the creator's user name and a web link to the
    /// stored file fields, and its nullable members allow a missing origin, upload type or
    /// deactivation.
    /// </summary>
    public class AktivnostDokument
    {
        public long Id { get; set; }
        public string DocumentName { get; set; }
        public long ActivityId { get; set; }
        public long? OriginId { get; set; }
        public int? UploadType { get; set; }
        public DateTime DateCreated { get; set; }
        public long CreatedBy { get; set; }
        public DateTime? DeactivationDate { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string userNameCreated { get; set; }
        public string WebLink { get; set; }
    }
    #endregion

    #region Kanban

    /// <summary>
    /// Card shape with an int id, a string column key and a list of assigned user ids.
    /// </summary>
    public class KanbanCard
    {
        public int id { get; set; }
        public string label { get; set; }
        public string column { get; set; }
        public int sprint { get; set; }
        public int priority { get; set; }
        public int progress { get; set; }
        public List<int> users { get; set; }
        public DateTime start_date { get; set; }
        public DateTime end_date { get; set; }
    }

    /// <summary>
    /// Column shape: id is a string key, while nameId and ordinalnumber are ints.
    /// </summary>
    public class KanbanColumns
    {
        public string id { get; set; }
        public string label { get; set; }
        public int ordinalnumber { get; set; }
        public string css { get; set; }
        public int nameId { get; set; }
        public string colorname { get; set; }
    }
    #endregion

    #region KanbanSettings
    public class KanbanSettingDto
    {
        public string kolona { get; set; }
        public string pozicija { get; set; }
        public string hexBoja { get; set; }
        public string language { get; set; }
        public int projekatId { get; set; }
        public int user { get; set; }
    }

    public class RowSettingDto
    {
        public string row { get; set; }
        public string label { get; set; }
        public string hexBoja { get; set; }
        public string language { get; set; }
        public string before { get; set; }
        public int projekatId { get; set; }
        public int user { get; set; }
    }
    #endregion KanbanSettings

    #region Rename
    /// <summary>
    /// RenameColumn reads nazivkolone as the current name and newName as the target name, stripping
    /// spaces from both. columnid selects the settings and activities to repoint when a new column
    /// is created. languageCode picks the project's rows when the target column has no settings
    /// yet.
    /// </summary>
    public class KanbanRenameColumnDto
    {
        public int projekatId { get; set; }
        public int user { get; set; }
        public string nazivkolone { get; set; }
        public int columnid { get; set; }
        public string newName { get; set; }
        public string languageCode { get; set; }
    }

    /// <summary>
    /// RenameRow lowercases both row names and strips their spaces. language is passed to the
    /// default-row settings lookup.
    /// </summary>
    public class KanbanRenameRowDto
    {
        public int projekatId { get; set; }
        public int user { get; set; }
        public string oldRowName { get; set; }
        public string newRowName { get; set; }
        public string language { get; set; }
    }
    #endregion Rename

    #region Remove
    /// <summary>
    /// In DeleteColumn, id is a column name resolved by GetColumnByName, entries whose id is
    /// "backlog" are skipped, and index becomes the column's ColumnOrdinalNumber.
    /// </summary>
    public class KanbanReorderColumnDto
    {
        public int projekatId { get; set; }
        public int user { get; set; }

        public string id { get; set; }
        public int index { get; set; }


    }


    /// <summary>
    /// columnIndex holds a numeric column id as text and is parsed with Convert.ToInt64. label is
    /// echoed back as the response message.
    /// </summary>
    public class KanbanDeleteColumnDto
    {
        public int projekatId { get; set; }
        public int user { get; set; }

        public string id { get; set; }
        public string columnIndex { get; set; }
        public string columnOldName { get; set; }
        public string label { get; set; }
        public string ordinal_number { get; set; }
    }

    /// <summary>
    /// rowid is a row name, resolved through GetRowByName.
    /// </summary>
    public class KanbanDeleteRowDto
    {
        public int projekatId { get; set; }
        public int user { get; set; }
        public string rowid { get; set; }
    }
    #endregion Remove

    #region Reorder
    /// <summary>
    /// One entry of DeleteRow's new order: the row name and the RowOrdinalNumber it should take.
    /// </summary>
    public class KanbanNewOrderDto
    {
        public string rowid { get; set; }
        public int index { get; set; }
    }



    #endregion Reorder

    #region Move
    public class ColumnReorderedDto
    {
        public string columnId { get; set; }
        public int id { get; set; }
        public int index { get; set; }
        public int projekatId { get; set; }
        public string rowId { get; set; }
        public int user { get; set; }
    }

    public class MovedColumnsDto
    {
        public string before { get; set; }
        public string columnId { get; set; }
        public int id { get; set; }
        public int projekatId { get; set; }
        public string rowId { get; set; }
        /// <summary>
        /// Nullable, so a request that omits the flag can be told apart from one that sends false.
        /// </summary>
        public bool? skipProvider { get; set; }
        public string staraKolona { get; set; }
        public int stariOrdinalNumber { get; set; }
        public string stariRowId { get; set; }
        public int user { get; set; }
    }

    public class MovedRowsDto
    {
        public string rowId { get; set; }
        public int index { get; set; }
        public int projekatId { get; set; }
        public int user { get; set; }
    }
    #endregion Move
}
