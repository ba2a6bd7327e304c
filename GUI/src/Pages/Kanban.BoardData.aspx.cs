/*
 * Serves the Kanban board's whole initial load in one AJAX call, after checking that the caller
 * may access the project. It gathers the project's columns, its active activities and where each
 * sits on the board, project members, board rows, each activity's assignees and comments,
 * priorities, and the caller's rights. Each kind of data is first written into its own DataTable
 * with a fixed schema. Each table is then projected into anonymous objects whose property names
 * become the JSON keys the client reads. The activity loops must fill the assignee and comment
 * tables before the two lookup dictionaries are built, and those dictionaries must exist before
 * the activity projection that attaches them. Everything is held in locals of the one static
 * method.
 */
using System;
using Repository;
using System.Data;
using ProjectManagement.Model.EntityDataModel;
using System.Web.Services;
using GUI.Helpers;
using GUI.Shared;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using System.Security.Cryptography;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class Kanban : BasePage
    {

        /// <summary>
        /// Exposed as a page method with session state enabled. The usid argument is replaced by
        /// the session user's Id before it is used. Whatever the client sends for usid therefore
        /// has no effect, while prid and language drive every query.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxData GetDataForKanban(long prid, long usid, string language)
        {
            // This object is returned as-is when the access check fails. Passed is never set to
            // true and Message is not assigned, so the client gets no board data.
            AjaxData ajaxData = new AjaxData();
            if (!CanAccessProject(prid))
                return ajaxData;
            // From here on usid is the session user. The settings query, the UserProject lookup
            // and the role fallback all depend on that.
            usid = GetSessionUser().Id;
            ActivityRepository activityReposity = new ActivityRepository();
            KanbanRepository kanbanRepository = new KanbanRepository();
            ProjectRepository projectRepository = new ProjectRepository();
            UserRepository userRepository = new UserRepository();

            // The DataSet only groups the eight tables so they can be named by index below. The
            // JSON is built from the tables themselves, not from the DataSet.
            DataSet dataSet = new DataSet();

            DataTable dataKanban = new DataTable();
            DataTable projectUsersKanban = new DataTable();
            DataTable kanbanColumnsKanban = new DataTable();
            DataTable prioritiesKanban = new DataTable();
            DataTable actUsersKanban = new DataTable();
            DataTable actCommentsKanban = new DataTable();
            DataTable kanbanUserRights = new DataTable();

            DataTable kanbanRowsKanban = new DataTable();

            // The order of these Add calls fixes the indexes 0–7 used in the TableName
            // assignments. Adding or reordering a table here must be mirrored there.
            dataSet.Tables.Add(dataKanban);
            dataSet.Tables.Add(projectUsersKanban);
            dataSet.Tables.Add(kanbanColumnsKanban);
            dataSet.Tables.Add(prioritiesKanban);
            dataSet.Tables.Add(actUsersKanban);
            dataSet.Tables.Add(actCommentsKanban);
            dataSet.Tables.Add(kanbanUserRights);
            dataSet.Tables.Add(kanbanRowsKanban);

            #region dataKanban scheme


            // Schema for one row per active activity. Many numeric and date-like fields are typed
            // String, so DataRow stores the assigned values in string form. OrdinalNumber is Int32
            // because the later sort and projection read it with Field<int>.
            dataKanban.Columns.Add("Id", typeof(System.Int64));
            dataKanban.Columns.Add("Name", typeof(System.String));
            dataKanban.Columns.Add("Description", typeof(System.String));
            dataKanban.Columns.Add("StartDate", typeof(System.DateTime));
            dataKanban.Columns.Add("EndDate", typeof(System.DateTime));
            dataKanban.Columns.Add("Duration", typeof(System.String));
            dataKanban.Columns.Add("WorkingFund", typeof(System.String));
            dataKanban.Columns.Add("Price", typeof(System.String));
            dataKanban.Columns.Add("ParentId", typeof(System.String));
            dataKanban.Columns.Add("PriorityId", typeof(System.Int64));
            dataKanban.Columns.Add("Progress", typeof(System.String));
            dataKanban.Columns.Add("EstimatedTimeHours", typeof(System.String));
            dataKanban.Columns.Add("EstimatedTimeMinutes", typeof(System.String));
            dataKanban.Columns.Add("Activated", typeof(System.String));
            dataKanban.Columns.Add("DateCreated", typeof(System.String));
            dataKanban.Columns.Add("CreatedBy", typeof(System.String));
            dataKanban.Columns.Add("DeactivationDate", typeof(System.String));
            dataKanban.Columns.Add("ProjectId", typeof(System.Int64));
            dataKanban.Columns.Add("CurrencyId", typeof(System.String));
            dataKanban.Columns.Add("OrdinalNumber", typeof(System.Int32));
            dataKanban.Columns.Add("IsClosed", typeof(System.Boolean));
            dataKanban.Columns.Add("IsMilestone", typeof(System.String));
            dataKanban.Columns.Add("SolveDate", typeof(System.String));
            dataKanban.Columns.Add("DateUpdated", typeof(System.String));
            dataKanban.Columns.Add("UpdatedBy", typeof(System.String));
            dataKanban.Columns.Add("Prioritet", typeof(System.String));
            dataKanban.Columns.Add("CreatedByName", typeof(System.String));
            dataKanban.Columns.Add("CurrencyName", typeof(System.String));
            dataKanban.Columns.Add("UpdatedByName", typeof(System.String));
            dataKanban.Columns.Add("KanbanKolona", typeof(System.String));
            dataKanban.Columns.Add("Subtask", typeof(System.Boolean));
            dataKanban.Columns.Add("SubtaskOf", typeof(System.String));
            dataKanban.Columns.Add("Boja", typeof(System.String));
            dataKanban.Columns.Add("KolonaId", typeof(System.String));
            dataKanban.Columns.Add("RowsId", typeof(System.Int64));
            dataKanban.Columns.Add("Type", typeof(System.String));
            #endregion





            #region actUsersKanban
            // One row per assignee per activity. Only Id and ActivityId reach the JSON, through
            // the grouping near the end.
            actUsersKanban.Columns.Add("Id", typeof(System.Int64));
            actUsersKanban.Columns.Add("ActivityId", typeof(System.Int64));
            actUsersKanban.Columns.Add("UserId", typeof(System.Int64));
            actUsersKanban.Columns.Add("IdRole", typeof(System.Int64));
            actUsersKanban.Columns.Add("Role", typeof(System.String));
            actUsersKanban.Columns.Add("Name", typeof(System.String));
            #endregion

            #region actCommentsKanban
            // One row per comment. ActivityId links it back to its activity for the later
            // grouping.
            actCommentsKanban.Columns.Add("Id", typeof(System.Int64));
            actCommentsKanban.Columns.Add("ActivityUpdate", typeof(System.String));
            actCommentsKanban.Columns.Add("ActivityId", typeof(System.Int64));
            actCommentsKanban.Columns.Add("CreatedBy", typeof(System.Int64));
            actCommentsKanban.Columns.Add("CreatedByName", typeof(System.String));
            #endregion


            #region projectUsersKanban
            // Columns added without a type default to String, so UserName, RoleName and
            // AvatarFileName hold text.
            projectUsersKanban.Columns.Add("Id", typeof(System.Int64));
            projectUsersKanban.Columns.Add("ProjectId", typeof(System.Int64));
            projectUsersKanban.Columns.Add("RoleId", typeof(System.Int64));
            projectUsersKanban.Columns.Add("UserName");
            projectUsersKanban.Columns.Add("RoleName");
            projectUsersKanban.Columns.Add("AvatarFileName");
            #endregion

            #region kanbanColumnsKanban
            // These columns are untyped, so the integer nameId and ordinalnumber values are stored
            // as strings; the backlog column's nameId 0 is sent as "0". The column is named "id"
            // while rows and the projection use "Id". Name lookup falls back to a case-insensitive
            // match when only one column fits, so both refer to this column.
            kanbanColumnsKanban.Columns.Add("id");
            kanbanColumnsKanban.Columns.Add("label");
            kanbanColumnsKanban.Columns.Add("nameId");
            kanbanColumnsKanban.Columns.Add("css");
            kanbanColumnsKanban.Columns.Add("ordinalnumber");
            kanbanColumnsKanban.Columns.Add("colorname");
            #endregion

            #region prioritiesKanban
            // Code and Boja do not come from the repository. They are filled by the switch on the
            // priority Id further down.
            prioritiesKanban.Columns.Add("Id", typeof(System.Int64));
            prioritiesKanban.Columns.Add("Code");
            prioritiesKanban.Columns.Add("Name");
            prioritiesKanban.Columns.Add("NameLocalaized");
            prioritiesKanban.Columns.Add("Boja");

            #endregion

            #region kanbanUserRights
            // This table holds at most one row. The row is added only when the resolved role has
            // at least one permission; otherwise the table, and so resultUserRights, stays empty.
            kanbanUserRights.Columns.Add("ViewTask", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("ViewTaskDocuments", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("ViewTaskTeamMembers", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("ViewTaskResources", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("ViewTaskComments", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("ViewReordering", typeof(System.Boolean));

            kanbanUserRights.Columns.Add("TaskEdit", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("TaskNew", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("TaskDelete", typeof(System.Boolean));

            kanbanUserRights.Columns.Add("DocumentsNew", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("DocumentsDelete", typeof(System.Boolean));

            kanbanUserRights.Columns.Add("TeamMembersNew", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("TeamMembersDelete", typeof(System.Boolean));

            kanbanUserRights.Columns.Add("ResourcesNew", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("ResourcesEdit", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("ResourcesDelete", typeof(System.Boolean));

            kanbanUserRights.Columns.Add("CommentsDelete", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("CommentsEdit", typeof(System.Boolean));

            kanbanUserRights.Columns.Add("KanbanColumnAdd", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("KanbanColumnDelete", typeof(System.Boolean));

            kanbanUserRights.Columns.Add("KanbanRowAdd", typeof(System.Boolean));
            kanbanUserRights.Columns.Add("KanbanRowDelete", typeof(System.Boolean));
            #endregion

            #region kanbanRowsKanban
            // Id and RowsId are strings holding the row's ParentId. The final projection replaces
            // both with Type.
            kanbanRowsKanban.Columns.Add("Id");
            kanbanRowsKanban.Columns.Add("NameLocalized");
            kanbanRowsKanban.Columns.Add("RowsId");
            kanbanRowsKanban.Columns.Add("RowIndex", typeof(System.Int32));
            kanbanRowsKanban.Columns.Add("KanbanRowsOrdinal", typeof(System.Int32));
            kanbanRowsKanban.Columns.Add("Type");
            kanbanRowsKanban.Columns.Add("Boja");
            #endregion




            // Names are assigned by position, so they depend on the Add order above.
            dataSet.Tables[0].TableName = "dataKanban";
            dataSet.Tables[1].TableName = "projectUsersKanban";
            dataSet.Tables[2].TableName = "kanbanColumnsKanban";
            dataSet.Tables[3].TableName = "prioritiesKanban";
            dataSet.Tables[4].TableName = "actUsersKanban";
            dataSet.Tables[5].TableName = "actCommentsKanban";
            dataSet.Tables[6].TableName = "kanbanUserRights";
            dataSet.Tables[7].TableName = "kanbanRowsKanban";

            // Fetches the project's configured columns, localized into the requested language and
            // called with the session user's id. Each one becomes a column placed after the fixed
            // backlog column.
            List<KanbanProjectSettingLocalized> kanbanSettings = kanbanRepository.GetAllSettingsForProjectDeafultRow(prid, language, usid);
            #region kanbanColumnsKanban

            // A backlog column is always added first, with nameId 0 and ordinalnumber 0.
            // Activities that have no stored Kanban column get KanbanKolona "backlog" and KolonaId
            // 0 below, which ties them to this entry.
            var r0 = kanbanColumnsKanban.NewRow();

            r0["Id"] = "backlog";
            r0["label"] = "Back Log";
            r0["nameId"] = 0;
            r0["css"] = "White";
            r0["ordinalnumber"] = 0;
            r0["colorname"] = "#ffffff";
            kanbanColumnsKanban.Rows.Add(r0);

            for (int i = 0; i < kanbanSettings.Count; i++)
            {
                var r = kanbanColumnsKanban.NewRow();

                // The id is the lowercased column name. css receives the setting's colorname,
                // while colorname receives its columncolor value.
                r["Id"] = kanbanSettings[i].columnname.ToLower();
                r["label"] = kanbanSettings[i].columndescriptionlocalized;
                r["nameId"] = kanbanSettings[i].columnid;
                r["css"] = kanbanSettings[i].colorname;
                r["ordinalnumber"] = kanbanSettings[i].ordinalnumber;
                r["colorname"] = kanbanSettings[i].columncolor;


                kanbanColumnsKanban.Rows.Add(r);

            }




            #endregion

            #region dataKanban

            // The activities list is reused in the later assignee and comment loop, so both passes
            // work over the same set of activities.
            List<Activity> activities = activityReposity.GetAllActiveByProjectId(prid, false);
            for (int i = 0; i < activities.Count; i++)
            {
                var r = dataKanban.NewRow();

                r["Id"] = activities[i].Id;
                r["Name"] = activities[i].Name;
                r["Description"] = activities[i].Description;
                r["StartDate"] = activities[i].StartDate;
                r["EndDate"] = activities[i].EndDate;
                r["Duration"] = activities[i].Duration;
                r["WorkingFund"] = activities[i].WorkingFund;
                r["Price"] = activities[i].Price;
                r["ParentId"] = activities[i].ParentId;
                r["PriorityId"] = activities[i].PriorityId;
                r["Progress"] = activities[i].Progress;
                r["EstimatedTimeHours"] = activities[i].EstimatedTimeHours;
                r["EstimatedTimeMinutes"] = activities[i].EstimatedTimeMinutes;
                r["Activated"] = activities[i].Activated;
                r["DateCreated"] = activities[i].DateCreated;
                r["CreatedBy"] = activities[i].CreatedBy;
                r["DeactivationDate"] = activities[i].DeactivationDate;
                r["ProjectId"] = activities[i].ProjectId;
                r["CurrencyId"] = activities[i].CurrencyId;
                r["IsClosed"] = activities[i].IsClosed;
                r["IsMilestone"] = activities[i].IsMilestone;
                r["SolveDate"] = activities[i].SolveDate;
                r["DateUpdated"] = activities[i].DateUpdated;
                r["UpdatedBy"] = activities[i].UpdatedBy;
                // CreatedByName costs one user lookup per activity.
                r["CreatedByName"] = userRepository.GetUserName(activities[i].CreatedBy);
                r["CurrencyName"] = activities[i].Currency.Name;
                // An activity counts as a subtask exactly when ParentId has a value; SubtaskOf
                // then holds that id as text. For example, ParentId 42 gives Subtask true and
                // SubtaskOf "42".
                r["Subtask"] = activities[i].ParentId.HasValue == true ? true : false;
                r["SubtaskOf"] = activities[i].ParentId.HasValue == true ? activities[i].ParentId.ToString() : null;
                // A non-empty stored column means the activity is placed on the board. Its column
                // name, column id, color, row id, localized row type and ordinal then all come
                // from the Kanban placement.
                if (!String.IsNullOrEmpty(kanbanRepository.GetKanbanAcitivityColumn(activities[i].Id)))
                {
                    r["KanbanKolona"] = kanbanRepository.GetKanbanAcitivityColumn(activities[i].Id);
                    r["KolonaId"] = kanbanRepository.GetKanbanAcitivityColumnId(activities[i].Id);
                    r["Boja"] = kanbanRepository.GetKanbanAcitivityColumnColor(activities[i].Id);
                    r["RowsId"] = kanbanRepository.GetKanbanAcitivityRowId(activities[i].Id);
                    r["Type"] = kanbanRepository.GetKanbanAcitivityRowIdType(activities[i].Id, language);
                    r["OrdinalNumber"] = kanbanRepository.GetKanbanAcitivityOrdinalNumber(activities[i].Id);

                }
                else
                {
                    // Without a stored column the activity goes to the backlog with KolonaId 0 and
                    // keeps the activity's own OrdinalNumber. Color, row and type are still asked
                    // of the repository, as for placed activities.
                    r["KanbanKolona"] = "backlog";
                    r["KolonaId"] = 0;
                    r["Boja"] = kanbanRepository.GetKanbanAcitivityColumnColor(activities[i].Id);
                    r["RowsId"] = kanbanRepository.GetKanbanAcitivityRowId(activities[i].Id);
                    r["Type"] = kanbanRepository.GetKanbanAcitivityRowIdType(activities[i].Id, language);
                    r["OrdinalNumber"] = activities[i].OrdinalNumber;

                }
                dataKanban.Rows.Add(r);
            }
            #endregion

            #region projectUsersKanban

            // Each active project member becomes a row, with ProjectId set to the requested prid.
            List<User> users = userRepository.GetAllActiveByProjectId(prid);
            for (int i = 0; i < users.Count; i++)
            {
                var r = projectUsersKanban.NewRow();

                r["Id"] = users[i].Id;
                r["ProjectId"] = prid;
                r["RoleId"] = users[i].RoleId;
                r["RoleName"] = users[i].Role.NameLocalized;
                r["UserName"] = users[i].Name;
                // Avatar paths are site-relative under /Files/UserAvatars/ and fall back to
                // no-avatar.png. A user with a null or empty file name gets
                // "/Files/UserAvatars/no-avatar.png".
                r["AvatarFileName"] = "/Files/UserAvatars/" + (String.IsNullOrEmpty(users[i].AvatarFileName) ? "no-avatar.png" : users[i].AvatarFileName);

                projectUsersKanban.Rows.Add(r);
            }
            #endregion
            #region kanbanRowsKanban

            // All Kanban rows of the project, with names localized by language.
            List<KanbanRowLocalizedDto> kanbanKanbanRows = kanbanRepository.GetKanbanProjectRowsAllRows(prid,language);
            foreach (KanbanRowLocalizedDto kri in kanbanKanbanRows)
            {
                var r = kanbanRowsKanban.NewRow();

                r["Id"] = kri.ParentId.ToString();
                r["NameLocalized"] = kri.Name;
                r["RowsId"] = kri.ParentId.ToString();
                r["KanbanRowsOrdinal"] = kri.RowOrdinalNumber;
                r["RowIndex"] = kri.RowIndex;
                r["Type"] = kri.Type.ToString();
                r["Boja"] = kri.Boja;

                kanbanRowsKanban.Rows.Add(r);
            }
            #endregion



            #region actUsersKanban & actCommentsKanban

            // Second pass over the same activities: each one's assignees and comments are loaded
            // with one query each. The number of repository calls therefore grows with the
            // activity count.
            foreach (Activity activitie in activities)
            {

                List<ActivityUser> actUsers = activityReposity.GetAllUsersByActivityId(activitie.Id);
                for (int k = 0; k < actUsers.Count; k++)
                {
                    var r = actUsersKanban.NewRow();

                    // Id repeats UserId, and this Id is what becomes Name_Id in the assignee
                    // lists.
                    r["Id"] = actUsers[k].UserId;
                    r["ActivityId"] = activitie.Id;
                    r["UserId"] = actUsers[k].UserId;
                    // Role data comes from the assignee's user record through User.Role, not from
                    // a project-specific role.
                    r["IdRole"] = actUsers[k].User.RoleId;
                    r["Role"] = actUsers[k].User.Role.NameLocalized;
                    r["Name"] = actUsers[k].User.Name;

                    actUsersKanban.Rows.Add(r);

                }

                List<ActivityUpdate> actUpdates = activityReposity.GetUpdatesById(activitie.Id);
                for (int k = 0; k < actUpdates.Count; k++)
                {
                    var r = actCommentsKanban.NewRow();

                    r["Id"] = actUpdates[k].Id;
                    r["ActivityUpdate"] = actUpdates[k].ActivityUpdate1;
                    r["ActivityId"] = activitie.Id;
                    r["CreatedBy"] = actUpdates[k].CreatedBy;
                    // Each comment's author name is looked up individually.
                    r["CreatedByName"] = userRepository.GetUserName(actUpdates[k].CreatedBy);

                    actCommentsKanban.Rows.Add(r);

                }

            }

            #endregion

            #region prioritiesKanban

            // Priorities are read through the generic repository, with a null constructor argument
            // and GetAll(true).
            GenericRepository<EnumPriority> priorityRepository = new GenericRepository<EnumPriority>(null);
            List<EnumPriority> priorities = priorityRepository.GetAll(true);
            for (int i = 0; i < priorities.Count; i++)
            {
                var r = prioritiesKanban.NewRow();

                r["Id"] = priorities[i].Id;
                r["Name"] = priorities[i].Name;
                r["NameLocalaized"] = priorities[i].NameLocalized;
                // Code and color depend only on the Id: 1 maps to High, 2 to Low, and 3 or any
                // other Id to Normal, each with a fixed hex color. An unlisted Id such as 7 is
                // sent as Normal with the same color as 3.
                switch (priorities[i].Id)
                {
                    case 1:
                        r["Code"] = "High";
                        r["Boja"] = "#d9534f";
                        break;
                    case 2:
                        r["Code"] = "Low";
                        r["Boja"] = "#5cb85c";
                        break;
                    case 3:
                        r["Code"] = "Normal";
                        r["Boja"] = "#f0ad4e";
                        break;
                    default:
                        r["Code"] = "Normal";
                        r["Boja"] = "#f0ad4e";
                        break;


                }


                prioritiesKanban.Rows.Add(r);
            }
            #endregion

            #region permission call
            // The role id is resolved in order: the user's role on this project if a UserProject
            // link exists, then the global role when it equals ERole.Admin, else the fixed role id
            // 4. Only this single id is used for the permission lookup.
            long projectRoleId = 0;
            UserProject userProject = projectRepository.GetUserProjectById(usid, prid);
            Project project = projectRepository.GetById(prid);
            User user = userRepository.GetById(usid);
            List<Permission> permissions = new List<Permission>();
            if (userProject != null)
            {
                projectRoleId = userProject.RoleId;
            }
            else if (user.RoleId == (long)ERole.Admin)
            {
                projectRoleId = user.RoleId;
            }
            else
            {
                projectRoleId = 4;
            }

            RolePermissionRepository rolePermissionRepository = new RolePermissionRepository();
            // Returns the permissions of that one role. An empty list leaves kanbanUserRights
            // without a row.
            permissions = rolePermissionRepository.GetRolePermissions(projectRoleId);


            #endregion


            #region User permission for kanban
            // Each flag below is true when any of its listed permissions is present. View flags
            // accept broader grants such as ProjectViewAll or the matching edit or delete rights.
            if (permissions.Count > 0)
            {

                var r = kanbanUserRights.NewRow();
                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityView)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectViewAll)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityEdit)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityDelete))
                    r["ViewTask"] = true;
                else
                    r["ViewTask"] = false;

                // Document viewing is granted by ProjectDocumentsView, ProjectViewAll or
                // ProjectDocumentsEdit.
                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectDocumentsView)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectViewAll)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectDocumentsEdit)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectDocumentsView))
                    r["ViewTaskDocuments"] = true;
                else
                    r["ViewTaskDocuments"] = false;

                // Team-member viewing also accepts ActivityUserView, which is an activity-level
                // right.
                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.TeamMembersView)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectViewAll)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.TeamMembersEdit)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityUserView))
                    r["ViewTaskTeamMembers"] = true;
                else
                    r["ViewTaskTeamMembers"] = false;

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityResourcesView)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectViewAll))
                    r["ViewTaskResources"] = true;
                else
                    r["ViewTaskResources"] = false;

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityUpdateView)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectViewAll))
                    r["ViewTaskComments"] = true;
                else
                    r["ViewTaskComments"] = false;

                // Reordering accepts the same grants as ViewTask except ActivityDelete.
                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityView)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectViewAll)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityEdit))
                    r["ViewReordering"] = true;
                else
                    r["ViewReordering"] = false;

                // From here most flags mirror exactly one permission. CommentsEdit and
                // CommentsDelete below are the exceptions.
                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityEdit))
                    r["TaskEdit"] = true;
                else
                    r["TaskEdit"] = false;

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityNew))
                    r["TaskNew"] = true;
                else
                    r["TaskNew"] = false;

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityDelete))
                    r["TaskDelete"] = true;
                else
                    r["TaskDelete"] = false;


                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityDocumentNew))
                    r["DocumentsNew"] = true;
                else
                    r["DocumentsNew"] = false;

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityDocumentDelete))
                    r["DocumentsDelete"] = true;
                else
                    r["DocumentsDelete"] = false;



                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityUserNew))
                    r["TeamMembersNew"] = true;
                else
                    r["TeamMembersNew"] = false;

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityUserDelete))
                    r["TeamMembersDelete"] = true;
                else
                    r["TeamMembersDelete"] = false;

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityResourcesNew))
                    r["ResourcesNew"] = true;
                else
                    r["ResourcesNew"] = false;

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityResourcesEdit))
                    r["ResourcesEdit"] = true;
                else
                    r["ResourcesEdit"] = false;

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityResourcesDelete))
                    r["ResourcesDelete"] = true;
                else
                    r["ResourcesDelete"] = false;

                // CommentsEdit is also granted by ActivityNew or ActivityEdit, not only by
                // ActivityUpdateNew.
                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityUpdateNew)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityNew)
                    || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityEdit))
                    r["CommentsEdit"] = true;
                else
                    r["CommentsEdit"] = false;

                // Deleting comments is tied to ActivityEdit rather than to a comment-specific
                // permission.
                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ActivityEdit))
                    r["CommentsDelete"] = true;
                else
                    r["CommentsDelete"] = false;


                // The rights to add and delete board columns and rows each map to their own Kanban
                // permission.
                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.KanbanColumnAdd))
                    r["KanbanColumnAdd"] = true;
                else
                    r["KanbanColumnAdd"] = false;

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.KanbanColumnDelete))
                    r["KanbanColumnDelete"] = true;
                else
                    r["KanbanColumnDelete"] = false;

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.KanbanRowAdd))
                    r["KanbanRowAdd"] = true;
                else
                    r["KanbanRowAdd"] = false;

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.KanbanRowDelete))
                    r["KanbanRowDelete"] = true;
                else
                    r["KanbanRowDelete"] = false;

                kanbanUserRights.Rows.Add(r);
            }

            // Groups assignee rows by ActivityId into lists of { Name_Id } objects, with the user
            // id as text. For example, users 5 and 9 on activity 12 give 12 →
            // [{Name_Id:"5"},{Name_Id:"9"}]. Activities without assignees get no key here and
            // receive an empty list in the projection.
            var usersByActivity = actUsersKanban.AsEnumerable().GroupBy(r => r.Field<long>("ActivityId")).ToDictionary(g => g.Key, g => g.Select(r => new
            {
                Name_Id = r.Field<long>("Id").ToString()
            }).ToList());
           
            // Same grouping for comments, keeping each comment's id, text, author id and author
            // name in insertion order per activity.
            var commentsByActivity = actCommentsKanban.AsEnumerable().GroupBy(r => r.Field<long>("ActivityId")).ToDictionary(g => g.Key, g => g.Select(r => new
            {
                Id = r.Field<long>("Id"),
                ActivityUpdate = r.Field<string>("ActivityUpdate"),
                CreatedBy = r.Field<long>("CreatedBy"),
                CreatedByName = r.Field<string>("CreatedByName")
            }).ToList());



            dataKanban.AsEnumerable().Where(r => r.Field<string>("KanbanKolona") == "backlog").OrderByDescending(r =>
            {
                var value = r["OrdinalNumber"]?.ToString();
                return int.TryParse(value, out int number) ? number : 0;
            }).ToList();
            // CopyToDataTable throws when the source has no rows, hence the count check. All
            // activities sort in one ascending sequence: placed items by their Kanban ordinal,
            // backlog items by their own OrdinalNumber. Field<int> needs a value in every row's
            // OrdinalNumber.
            if (dataKanban.Rows.Count>0)
            {
                dataKanban = dataKanban.AsEnumerable().OrderBy(r => r.Field<int>("OrdinalNumber")).CopyToDataTable();
            }


            // Builds one object per activity, in sorted order. Dates, priority, progress, column
            // and row ids are passed as raw cell values. asigned and commentsActivity attach the
            // grouped lists found by activity Id.
            var resultUsersKanban = dataKanban.AsEnumerable().Select(r => new
            {
                Id = r.Field<long>("Id"),
                Name = r.Field<string>("Name"),
                Description = r.Field<string>("Description"),
                StartDate = r["StartDate"],
                EndDate = r["EndDate"],
                PriorityId = r["PriorityId"],
                Progress = r["Progress"],
                ProjectId = r.Field<long>("ProjectId"),
                CreatedByName = r.Field<string>("CreatedByName"),
                CurrencyName = r.Field<string>("CurrencyName"),
                KanbanKolona = r.Field<string>("KanbanKolona"),
                Subtask = r.Field<bool>("Subtask"),
                SubtaskOf = r["SubtaskOf"],
                Boja = r["Boja"],
                KolonaId = r["KolonaId"],
                RowsId = r["RowsId"],
                OrdinalNumber = r.Field<int>("OrdinalNumber"),
                Type = r.Field<string>("Type"),
                IsClosed = r["IsClosed"],
                asigned = usersByActivity.TryGetValue(r.Field<long>("Id"), out var assigned) ? (object)assigned : new List<object>(),
                commentsActivity = commentsByActivity.TryGetValue(r.Field<long>("Id"), out var comments) ? (object)comments : new List<object>()
            }).ToList();

            // nameId and ordinalnumber are read as object but hold strings, because the table is
            // untyped.
            var resultKanbanColumns = kanbanColumnsKanban.AsEnumerable().Select(r => new
            {
                id = r.Field<string>("Id"),
                label = r.Field<string>("label"),
                nameId = r.Field<object>("nameId"),
                css = r.Field<string>("css"),
                ordinalnumber = r.Field<object>("ordinalnumber"),
                colorname = r.Field<string>("colorname")
            }).ToList();

            // Id is sent as text, while ProjectId and RoleId stay numeric.
            var resultUsersP = projectUsersKanban.AsEnumerable().Select(r => new
            {
                Id = r.Field<long>("Id").ToString(),
                ProjectId = r.Field<long>("ProjectId"),
                RoleId = r.Field<long>("RoleId"),
                UserName = r.Field<string>("UserName"),
                RoleName = r.Field<string>("RoleName"),
                AvatarFileName = r.Field<string>("AvatarFileName")
            }).ToList();

            // Code and Boja carry the values chosen by the priority switch above.
            var resultPriorities = prioritiesKanban.AsEnumerable().Select(r => new
            {
                Id = r.Field<long>("Id"),
                Code = r.Field<string>("Code"),
                Name = r.Field<string>("Name"),
                NameLocalaized = r.Field<string>("NameLocalaized"),
                Boja = r.Field<string>("Boja")
            }).ToList();

            // Yields zero or one element, matching the rows added to kanbanUserRights.
            var resultUserRights = kanbanUserRights.AsEnumerable().Select(r => new
            {
                ViewTask = r.Field<bool>("ViewTask"),
                ViewTaskDocuments = r.Field<bool>("ViewTaskDocuments"),
                ViewTaskTeamMembers = r.Field<bool>("ViewTaskTeamMembers"),
                ViewTaskResources = r.Field<bool>("ViewTaskResources"),
                ViewTaskComments = r.Field<bool>("ViewTaskComments"),
                ViewReordering = r.Field<bool>("ViewReordering"),

                TaskEdit = r.Field<bool>("TaskEdit"),
                TaskNew = r.Field<bool>("TaskNew"),
                TaskDelete = r.Field<bool>("TaskDelete"),

                DocumentsNew = r.Field<bool>("DocumentsNew"),
                DocumentsDelete = r.Field<bool>("DocumentsDelete"),

                TeamMembersNew = r.Field<bool>("TeamMembersNew"),
                TeamMembersDelete = r.Field<bool>("TeamMembersDelete"),

                ResourcesNew = r.Field<bool>("ResourcesNew"),
                ResourcesEdit = r.Field<bool>("ResourcesEdit"),
                ResourcesDelete = r.Field<bool>("ResourcesDelete"),

                CommentsDelete = r.Field<bool>("CommentsDelete"),
                CommentsEdit = r.Field<bool>("CommentsEdit"),

                KanbanColumnAdd = r.Field<bool>("KanbanColumnAdd"),
                KanbanColumnDelete = r.Field<bool>("KanbanColumnDelete"),
                KanbanRowAdd = r.Field<bool>("KanbanRowAdd"),
                KanbanRowDelete = r.Field<bool>("KanbanRowDelete"),
            }).ToList();

            // KanbanRowsOrdinal and RowIndex are crossed on output: the JSON KanbanRowsOrdinal
            // holds the table's RowIndex, and the JSON RowIndex holds KanbanRowsOrdinal. A row
            // with RowIndex 2 and ordinal 5 is sent as KanbanRowsOrdinal 2 and RowIndex 5.
            var resultKanbanRows = kanbanRowsKanban.AsEnumerable().Select(r => new
            {
                Id = r.Field<string>("Type"),//zbog biga vraca se rowstype
                NameLocalized = r.Field<string>("NameLocalized"),
                RowsId = r.Field<string>("Type"),//zbog biga
                KanbanRowsOrdinal = r.Field<int>("RowIndex"),
                RowIndex = r.Field<int>("KanbanRowsOrdinal"),
                Boja = r.Field<string>("Boja")
            }).ToList();

            #endregion


            // Passed is set only after every table has been built. The six local names become the
            // top-level JSON keys, so renaming any of them changes what the client receives.
            ajaxData.Passed = true;
            ajaxData.Message = JsonConvert.SerializeObject(new { resultUsersKanban, resultKanbanColumns, resultUsersP, resultPriorities, resultUserRights, resultKanbanRows });

            return ajaxData;
        }



    }
}
