/*
 * Reads and changes kanban board data through one ProjectManagementEntities context that lives as
 * long as the repository instance. It covers colours, columns and rows with their localized texts,
 * per-project column/row settings, per-user column settings, and where each activity card sits
 * (column, row, ordinal number). Changes made on the context reach the database only when Save
 * calls SaveChanges; every delete method calls Save itself, while card inserts and moves are
 * written through a separate GenericRepository inside a TransactionScope. The ordinal methods
 * shift the numbers of the other cards in a column to free or fill a slot. The localizing methods
 * load whole tables and join them in memory, falling back to base texts when a translation is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProjectManagement.Model.EntityDataModel;
using Utilities.IO;
using System.Transactions;

namespace Repository
{
    /// <summary>
    /// This repository is responsible for settings
    /// </summary>
    public class KanbanRepository
    {
        /// <summary>
        /// Entities that will be used
        /// </summary>
        readonly ProjectManagementEntities entities = new ProjectManagementEntities();
        List<KanbanColor> sortedColors = new List<KanbanColor>();
        /// <summary>
        /// Gets kanban color by id
        /// </summary>
        /// <returns>KanbanColor</returns>
        public KanbanColor GetById(long colorId)
        {
            // Only active colours (no DeactivationDate) match, so a deactivated or unknown id
            // gives null. ToList loads every match before FirstOrDefault picks the first.
            return entities.KanbanColors.Where(u => u.DeactivationDate == null && u.Id == colorId)
                .ToList().FirstOrDefault();
        }

        /// <summary>
        /// Gets all languages
        /// </summary>
        /// <returns>List of Languages</returns>
        public List<Language> GetAll()
        {
            // No deactivation filter here: every language row is returned.
            return entities.Languages.ToList();
        }

        /// <summary>
        /// Gets kanban color by HEX value
        /// </summary>
        public KanbanColor GetByColorValue(string hexcolor)
        {
            // Exact, case-sensitive match on Code among active colours; null when none has it.
            return entities.KanbanColors.Where(u => u.DeactivationDate == null && u.Code == hexcolor)
                .ToList().FirstOrDefault();
        }

        /// <summary>
        /// Gets kanban colors by id
        /// </summary>
        /// <returns>List of KanbanColors</returns>
        public List<KanbanColor> GetColorById(long colorId)
        {
            // Same filter as GetById, but the result is a list: empty rather than null when
            // nothing matches.
            return entities.KanbanColors.Where(u => u.DeactivationDate == null && u.Id == colorId)
                .ToList();
        }

        /// <summary>
        /// Gets all Colors
        /// </summary>
        /// <returns>List of KanbanColors</returns>
        public List<KanbanColor> GetAllColors()
        {
           // Deactivated colours are left out.
           return entities.KanbanColors.Where(u => u.DeactivationDate == null).ToList();
        }
        public List<KanbanColumn> GetAllColumns()
        {
            // Deactivated columns are left out.
            return entities.KanbanColumns.Where(u => u.DeactivationDate == null).ToList();
        }
        public List<KanbanColumnsLocalized> GetAllColumnsByParent(long parentid)
        {
            // Every language's text for one column, with no deactivation filter; DeleteColumnsLoc
            // deletes exactly this set.
            return entities.KanbanColumnsLocalizeds.Where(u => u.ParentId== parentid).ToList();
        }
        public List<KanbanRowsLocalized> GetAllRowsByParent(long parentid)
        {
            // Every language's text for one row; DeleteRowsLoc deletes exactly this set.
            return entities.KanbanRowsLocalizeds.Where(u => u.ParentId == parentid).ToList();
        }
        /// <summary>
        /// Deactivate selected Kanban Color
        /// </summary>
        public void Deactivate(long id)
        {
            // A soft delete: only the date is set, and the row stays. Because GetById skips
            // deactivated colours, calling this again leaves the first deactivation date
            // unchanged.
            KanbanColor kc = GetById(id);
            if (kc != null)
            {
                kc.DeactivationDate = DateTime.Now;
            }
            // Save runs even when nothing was found, so it also writes any other change pending in
            // the shared context.
            Save();
        }
        /// <summary>
        /// Creates a new card for the activity in column Dkolona at ordinal OrdNum, with both audit
        /// pairs set to Uid and now. RowId is not assigned here. The other cards' ordinals are not
        /// shifted.
        /// </summary>
        public bool SaveActivityToColumn(long actId, long projid, int OrdNum, long Dkolona, long Uid)
        {
            bool result = false;
            KanbanProjectActivity kpa = new KanbanProjectActivity();
            kpa.ActivityId = actId;
            kpa.ProjectId = projid;
            kpa.ColumnId = Dkolona;
            kpa.CreatedBy = Uid;
            kpa.DateCreated = DateTime.Now;
            kpa.LastUpdatedBy = Uid;
            kpa.LastUpdatedDate = DateTime.Now;
            kpa.OrdinalNumber = OrdNum;
            // The insert goes through a new GenericRepository, not this instance's context, so
            // Save on this class is neither needed nor involved. result is whatever that
            // repository's Save returns.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    GenericRepository<KanbanProjectActivity> kpaRepo = new GenericRepository<KanbanProjectActivity>();
                    result = kpaRepo.Save(kpa);
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    // Disposing without Complete ends the scope so that the work inside it is
                    // rolled back. The exception is then logged rather than rethrown, and result
                    // keeps its last value.
                    scope.Dispose();
                    Logger.LogException(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Precondition: the activity must already have a card. GetKanbanActivityForColumn returns
        /// null otherwise, and the property writes below throw before the transaction starts. Only
        /// this card's column, ordinal and audit fields change; the other cards are renumbered by
        /// ReorderActivities and OpenSlotInColumn.
        /// </summary>
        public bool MoveActivityToColumn(long actId, long projid, int OrdNum, long Dkolona, long Uid)
        {
            bool result = false;
            KanbanProjectActivity kpa = GetKanbanActivityForColumn(actId);
            kpa.ColumnId = Dkolona;
            kpa.LastUpdatedBy = Uid;
            kpa.LastUpdatedDate = DateTime.Now;
            kpa.OrdinalNumber = OrdNum;
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    GenericRepository<KanbanProjectActivity> kpaRepo = new GenericRepository<KanbanProjectActivity>();
                    result = kpaRepo.Save(kpa);
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    // Rolled back and logged as in SaveActivityToColumn; the caller sees only the
                    // returned flag.
                    scope.Dispose();
                    Logger.LogException(ex);
                }
            }
            return result;
        }
        /// <summary>
        /// Only LastUpdatedBy and LastUpdatedDate change. Column and ordinal stay as stored, and
        /// the card is saved through GenericRepository like the other card writes. A missing card
        /// throws before the scope opens.
        /// </summary>
        public bool UpdateActivityPlacementAudit( long actId, long projid, int? OrdNum, long Dkolona, long Uid)
        {
            bool result = false;
            KanbanProjectActivity kpa = GetKanbanActivityForColumn(actId);
            kpa.LastUpdatedBy = Uid;
            kpa.LastUpdatedDate = DateTime.Now;
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    GenericRepository<KanbanProjectActivity> kpaRepo = new GenericRepository<KanbanProjectActivity>();
                    result = kpaRepo.Save(kpa);
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    scope.Dispose();
                    Logger.LogException(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets kanban column by id
        /// </summary>
        /// <returns>KanbanColumn</returns>
        public KanbanColumn GetColumnById(long columnId)
        {
            // Active columns only; null for a deactivated or unknown id, which DeleteColumns then
            // treats as nothing to delete.
            return entities.KanbanColumns.Where(u => u.DeactivationDate == null && u.Id == columnId)
                .ToList().FirstOrDefault();
        }
        /// <summary>
        /// Gets kanban row by id
        /// </summary>
        /// <returns>KanbanRow</returns>
        public KanbanRow GetRowById(long rowId)
        {
            // Active rows only; null for a deactivated or unknown id.
            return entities.KanbanRows.Where(u => u.DeactivationDate == null && u.Id == rowId)
                .ToList().FirstOrDefault();
        }
        public bool GetKanbanProjectSettingByColumnId(long projectId, long columnId)
        {
            bool result = false;
            // True when at least one active setting ties this column to the project, in any row.
            // The matches are loaded with ToList only to be counted.
            if (entities.KanbanProjectSettings.Where(u => u.DeactivationDate == null && u.ProjectId == projectId && u.ColumnId == columnId).ToList().Count() > 0)
            {
                result = true;
            }
            return result;
        }

        public bool GetKanbanProjectSettingByRowId(long projectId, long rowId)
        {
            bool result = false;
            // Same test as for columns, but matching the setting's kanbanrowId.
            if (entities.KanbanProjectSettings.Where(u => u.DeactivationDate == null && u.ProjectId == projectId && u.kanbanrowId == rowId).ToList().Count() > 0)
            {
                result = true;
            }
            return result;
        }
        public KanbanColumn GetColumnByName(string columnname)
        {
           // Exact name match; when several active columns share a name, the first returned wins.
           return entities.KanbanColumns.Where(u => u.DeactivationDate == null && u.Name == columnname)
                .ToList().FirstOrDefault();
        }
        public KanbanRow GetRowByName(string rowname)
        {
            // Exact name match among active rows, first one returned.
            return entities.KanbanRows.Where(u => u.DeactivationDate == null && u.Name == rowname)
                 .ToList().FirstOrDefault();
        }
        public KanbanProjectSetting GetSettingById(long settingsId)
        {
            // Active setting by id, or null.
            return entities.KanbanProjectSettings.Where(u => u.DeactivationDate == null && u.Id == settingsId)
                .ToList().FirstOrDefault();
        }
        public KanbanProjectSetting GetSettingsForProjectAndColumn(long projectid, long columnid)
        {
            // No deactivation filter, and a column can have a setting per board row, so this
            // returns whichever matching setting comes first. NewUserSettingForColumn copies its
            // colour and position from it.
            return entities.KanbanProjectSettings.Where(u => u.ColumnId == columnid && u.ProjectId == projectid).FirstOrDefault();
        }
        public List<KanbanProjectSetting> GetSettingsForProjectAndColumnList(long projectid, long columnid)
        {
            // Every setting of the column in the project, across all rows and including
            // deactivated ones; DeleteColumnProjectSettings(projectid, columnid) deletes this
            // list.
            return entities.KanbanProjectSettings.Where(u => u.ColumnId == columnid && u.ProjectId == projectid).ToList();
        }

        public List<KanbanProjectSetting> GetSettingsForProjectAndColumnAll(long projectid, long columnid)
        {
            // Same result set as GetSettingsForProjectAndColumnList.
            return entities.KanbanProjectSettings.Where(u => u.ColumnId == columnid && u.ProjectId == projectid).ToList();
        }
        public List<KanbanProjectSetting> GetSettingsForProjectAndColumn(long columnid)
        {
            // Filters on the column only, so it spans every project and includes deactivated
            // settings. ToList gives an empty list, never null.
            return entities.KanbanProjectSettings.Where(u => u.ColumnId == columnid).ToList();
        }

        public List<KanbanProjectSetting> GetSettingsForProjectAndRows(long projekatId,long rowId)
        {
            // All of the project's settings for one row, including deactivated ones;
            // DeleteRowProjectSettings deletes this set.
            return entities.KanbanProjectSettings.Where(u => u.ProjectId== projekatId && u.kanbanrowId == rowId).ToList();
        }
        public List<KanbanProjectSetting> GetAllSettings()
        {
            return entities.KanbanProjectSettings.Where(u => u.DeactivationDate == null).ToList();
        }
        public List<KanbanProjectSetting> GetAllSettingsForProject(long projectid)
        {
            return entities.KanbanProjectSettings.Where(u => u.DeactivationDate == null && u.ProjectId==projectid).ToList();
        }
        public List<KanbanProjectSetting> GetAllSettingsForProjectColumns(long projectid, string langCode, long userId)
        {
            // The project's active settings of the default row (kanbanrowId 0), not localized.
            return entities.KanbanProjectSettings.Where(u => u.DeactivationDate == null && u.ProjectId == projectid && u.kanbanrowId==0).ToList();
        }
         
        public List<UserInProjectSettings> GetUserInProjectSettings(long pid)
        {
            // User column settings of the project, including deactivated ones; the query runs when
            // the loop below enumerates it.
            var kpUsers = entities.KanbanUserProjectSettings.Where(a => a.ProjectId == pid);

            List<UserInProjectSettings> up = new List<UserInProjectSettings>();
            List<long> users = new List<long>();
            List<long> disthtusers = new List<long>();

            foreach (var u in kpUsers)
            {
                users.Add(u.UserId);
            }
            // Each user is kept once, however many columns they have settings for; for example,
            // settings owned by users 5, 5 and 7 give 5 and 7.
            List<long> distrubutedUserlist = users.Distinct().ToList();

            foreach (var u in distrubutedUserlist)
            {
                // Only userid is filled; the entry carries no column data.
                UserInProjectSettings uips = new UserInProjectSettings();
                uips.userid = u;
               up.Add(uips);
            }



            return up.ToList();
        }

        public List<KanbanUserProjectSetting> GetUserSettingsForProject(long pid, long userId)
        {
            // Every column setting of this user in the project, deactivated included.
            return entities.KanbanUserProjectSettings.Where(u => u.ProjectId == pid && u.UserId == userId).ToList();
        }
        public KanbanUserProjectSetting GetUserSettingsForProjectColumn(long pid, long userId, long columnId)
        {
            // One user's setting for one column, or null when the user has none.
            return entities.KanbanUserProjectSettings.Where(u => u.ProjectId == pid && u.UserId == userId && u.ColumnId == columnId).FirstOrDefault();
        }
        /// <summary>
        /// A user's first setting of a column (not yet saved), in the place and colour the column has on the project's board.
        /// </summary>
        public KanbanUserProjectSetting NewUserSettingForColumn(long pid, long userId, long columnId, bool hide)
        {
            // Precondition: the project must have a setting for the column, or column is null and
            // the next line throws. The new entity is not added to the context, so the caller must
            // add it before Save stores it.
            KanbanProjectSetting column = GetSettingsForProjectAndColumn(pid, columnId);
            return new KanbanUserProjectSetting() { ProjectId = pid, ColumnId = columnId, ColumnColor = column.ColumnColor, UserId = userId, CreatedBy = userId, DateCreated = DateTime.Now, Hide = hide, OrdinalNumber = column.ColumnOrdinalNumber };
        }
        public List<KanbanUserProjectSetting> GetUserSettingsForProjectColumn(long pid, long columnId)
        {
            // Every user's setting for this column in the project.
            return entities.KanbanUserProjectSettings.Where(u => u.ProjectId == pid && u.ColumnId == columnId).ToList();
        }
        public List<KanbanUserProjectSetting> GetUserSettingsForProjectColumnAndUser(long pid, long userId)
        {
            // Every column setting of this user in the project;
            // DeleteColumnUserProjectSettingsUser deletes this set.
            return entities.KanbanUserProjectSettings.Where(u => u.ProjectId == pid && u.UserId == userId).ToList();
        }
        public List<KanbanUserProjectSetting> GetUserSettingsForProjectColumn(long columnId)
        {
            // Spans all projects: every user setting of the column.
            return entities.KanbanUserProjectSettings.Where(u => u.ColumnId == columnId).ToList();
        }
        public int GetUserSettingsForProjectOrdinalNumber(long pid, long userId)
        {
            int ordNumber = 0;
            // The Count guard matters because Max over an empty set of non-nullable ints throws.
            // The guard tests this user's settings, but the Max below covers every user's settings
            // in the project. For example, user 3 at ordinal 2 and user 4 at ordinal 6 gives 6 for
            // user 3, and a user with no settings gets 0.
            if (entities.KanbanUserProjectSettings.Where(u => u.ProjectId == pid && u.UserId == userId).Count() > 0)
            {
                ordNumber = entities.KanbanUserProjectSettings.Where(u => u.ProjectId == pid).Select(u => u.OrdinalNumber).Max();
            }
            return ordNumber;
        }
        public bool DeleteActivity(long activityId)
        {
            bool result = false;
            // DeleteObject only marks the card as deleted. The delete reaches the database in
            // Save, which runs after the scope has ended.
            using (TransactionScope trans = new TransactionScope())
            {
                try
                {
                   KanbanProjectActivity kpa = GetKanbanActivityForColumn(activityId);
                    if (kpa != null)
                    {
                        // Only the card is removed; the other cards in its column keep their
                        // ordinals until ReorderActivities or CloseFirstGapInColumn renumbers
                        // them.
                        entities.KanbanProjectActivities.DeleteObject(kpa);
                        result = true;
                        trans.Complete();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception makes the method return false.
                    result = false;
                    trans.Dispose();
                }
            }
            Save();
            return result;
        }
        public bool DeleteRowProjectSettings(long projectid, long rowid)
        {
            bool result = false;
            using (TransactionScope trans = new TransactionScope())
            {
                try
                {
                    // Marks every setting of the project row, deactivated ones included. result
                    // turns true only if at least one matched.
                    foreach (var sett in GetSettingsForProjectAndRows(projectid, rowid))
                    {
                        entities.KanbanProjectSettings.DeleteObject(sett);
                        result = true;
                    }
                   
                }
                catch (Exception ex)
                {
                    result = false;
                    trans.Dispose();
                }
            }
            Save();
            return result;
        }
        public bool DeleteColumnProjectSettings(long projectid, long columnid)
        {
            bool result = false;
            using (TransactionScope trans = new TransactionScope())
            {
                try
                {
                    // Covers all rows of the column in the project. An empty list leaves result
                    // false.
                    var sett = GetSettingsForProjectAndColumnList(projectid, columnid);
                    if (sett.Count > 0)
                    {
                        foreach (var s in sett)
                        {
                            entities.KanbanProjectSettings.DeleteObject(s);
                            result = true;
                        }
                        trans.Complete();
                    }

                }
                catch (Exception ex)
                {
                    result = false;
                    trans.Dispose();
                }
            }
            Save();
            return result;
        }
        public bool DeleteColumnProjectSettings ( long columnid)
        {
            bool result = false;
            using (TransactionScope trans = new TransactionScope())
            {
                try
                {
                    // Spans every project. The list is never null, so result is true whenever no
                    // exception occurs, even when no setting matched.
                    var sett = GetSettingsForProjectAndColumn(columnid);
                    if (sett != null)
                    {
                        foreach (var s in sett)
                        {
                            entities.KanbanProjectSettings.DeleteObject(s);
                        }
                        result = true;

                        trans.Complete();
                    }
                   
                }
                catch (Exception ex)
                {
                    result = false;
                    trans.Dispose();
                }
            }
            Save();
            return result;
        }
        public bool DeleteColumnUserProjectSettingsUser(long projectid, long userId)
        {
            bool result = false;
            using (TransactionScope trans = new TransactionScope())
            {
                try
                {
                    // All of the user's column settings in the project. result is true whenever no
                    // exception occurs, even if the user had none.
                    var sett = GetUserSettingsForProjectColumnAndUser(projectid, userId);
                    if (sett != null)
                    {
                        foreach (var s in sett)
                        {
                            entities.KanbanUserProjectSettings.DeleteObject(s);
                        }
                        result = true;
                        trans.Complete();
                    }

                }
                catch (Exception ex)
                {
                    result = false;
                    trans.Dispose();
                }
            }
            Save();
            return result;
        }
        public bool DeleteColumnUserProjectSettings(long projectid, long columnid)
        {
            bool result = false;
            using (TransactionScope trans = new TransactionScope())
            {
                try
                {
                    // Every user's setting for this column in the project; true even when there
                    // were none.
                    var sett = GetUserSettingsForProjectColumn(projectid, columnid);
                    if (sett != null)
                    {
                        foreach (var s in sett)
                        {
                            entities.KanbanUserProjectSettings.DeleteObject(s);
                        }
                        result = true;
                        trans.Complete();
                    }
                   
                }
                catch (Exception ex)
                {
                    result = false;
                    trans.Dispose();
                }
            }
            Save();
            return result;
        }
        public bool DeleteColumnUserProjectSettings ( long columnid)
        {
            bool result = false;
            using (TransactionScope trans = new TransactionScope())
            {
                try
                {
                    // Every user's setting for the column in all projects; true even when there
                    // were none.
                    var sett = GetUserSettingsForProjectColumn(columnid);
                    if (sett != null)
                    {
                        foreach (var s in sett)
                        {
                            entities.KanbanUserProjectSettings.DeleteObject(s);
                        }
                        result = true;
                        trans.Complete();
                    }
                    
                }
                catch (Exception ex)
                {
                    result = false;
                    trans.Dispose();
                }
            }
            Save();
            return result;
        }
        public bool DeleteColumns(long columnid)
        {
            bool result = false;
            using (TransactionScope trans = new TransactionScope())
            {
                try
                {
                    // A hard delete of the column row itself; a deactivated column is not found
                    // and gives false. Its localized texts, project settings and user settings are
                    // removed by their own delete methods, not here.
                    var sett =GetColumnById(columnid);
                    if (sett != null)
                    {
                        entities.KanbanColumns.DeleteObject(sett);
                        result = true;

                        trans.Complete();
                    }
                }
                catch (Exception ex)
                {
                    result = false;
                    trans.Dispose();
                }
            }
            Save();
            return result;
        }
        public bool DeleteRows(long rowid)
        {
            bool result = false;
            using (TransactionScope trans = new TransactionScope())
            {
                try
                {
                    // Hard delete of an active row; a deactivated or unknown one gives false.
                    var sett = GetRowById(rowid);
                    if (sett != null)
                    {
                        entities.KanbanRows.DeleteObject(sett);
                        result = true;

                        trans.Complete();
                    }
                }
                catch (Exception ex)
                {
                    result = false;
                    trans.Dispose();
                }
            }
            Save();
            return result;
        }
        public bool DeleteColumnsLoc(long columnid)
        {
            bool result = false;
            using (TransactionScope trans = new TransactionScope())
            {
                try
                {
                    // Removes the column's texts in every language; true even when it had none.
                    var sett = GetAllColumnsByParent( columnid);
                    if (sett != null)
                    {
                        foreach(var c in sett)
                        {
                            entities.KanbanColumnsLocalizeds.DeleteObject(c);
                        }
                        
                        result = true;

                        trans.Complete();
                    }
                }
                catch (Exception ex)
                {
                    result = false;
                    trans.Dispose();
                }
            }
            Save();
            return result;
        }
        public bool DeleteRowsLoc(long rowid)
        {
            bool result = false;
            using (TransactionScope trans = new TransactionScope())
            {
                try
                {
                    // Removes the row's texts in every language; true even when it had none.
                    var sett = GetAllRowsByParent(rowid);
                    if (sett != null)
                    {
                        foreach (var c in sett)
                        {
                            entities.KanbanRowsLocalizeds.DeleteObject(c);
                        }

                        result = true;

                        trans.Complete();
                    }
                }
                catch (Exception ex)
                {
                    result = false;
                    trans.Dispose();
                }
            }
            Save();
            return result;
        }
        public int GetNumberOfComments(long activityId)
        {
            // Counts ActivityUpdates rows for the activity.
            return entities.ActivityUpdates.Where(u => u.ActivityId == activityId).Count();
        }
        public int GetKanbanMaxColumnOrdinalNumber(long columnId)
        {
            int maxOrdinalNumber = 0;
            // Counts across every project. The Count guard keeps Max from throwing on an empty
            // column, which instead yields 0.
            if (entities.KanbanProjectActivities.Where(u => u.ColumnId == columnId).Count() > 0)
            {
                maxOrdinalNumber = entities.KanbanProjectActivities.Where(u => u.ColumnId == columnId).Select(u => u.OrdinalNumber).Max();
            }
            return maxOrdinalNumber;
        }
        public int GetKanbanMaxColumnOrdinalNumberInProject(long columnId, long projectId)
        {
            int maxOrdinalNumber = 0;
            // Same as GetKanbanMaxColumnOrdinalNumber, limited to one project's cards. Example:
            // ordinals 1, 2, 5 give 5.
            if (entities.KanbanProjectActivities.Where(u => u.ColumnId == columnId && u.ProjectId == projectId).Count() > 0)
            {
                maxOrdinalNumber = entities.KanbanProjectActivities.Where(u => u.ColumnId == columnId && u.ProjectId == projectId).Select(u => u.OrdinalNumber).Max();
            }
            return maxOrdinalNumber;
        }
        public int GetActivitiesinColumn(long projectid, long columnId)
        {
            int maxOrdinalNumber = 0;
            // This is a count, not a maximum: ordinals 1, 2, 5 give 3. The if below changes
            // nothing, so 0 comes back for an empty column.
            int numberofob=entities.KanbanProjectActivities.Where(u => u.ColumnId == columnId && u.ProjectId==projectid).Count();
            if (numberofob >0)
            {
                maxOrdinalNumber = numberofob;
            }
            return maxOrdinalNumber;
        }
        public int GetActivitiesinColumn( long columnId)
        {
            int maxOrdinalNumber = 0;
            // Count of the column's cards in all projects.
            int numberofob = entities.KanbanProjectActivities.Where(u => u.ColumnId == columnId).Count();
            if (numberofob > 0)
            {
                maxOrdinalNumber = numberofob;
            }
            return maxOrdinalNumber;
        }
        public int GetActivitiesinRows(long projekatId, long rowId)
        {
            int maxOrdinalNumber = 0;
            // Count of the project's cards in one row.
            int numberofob = entities.KanbanProjectActivities.Where(u => u.ProjectId == projekatId && u.RowId==rowId).Count();
            if (numberofob > 0)
            {
                maxOrdinalNumber = numberofob;
            }
            return maxOrdinalNumber;
        }
        public List<KanbanProjectActivity> GetAllKanbanActivitiesForProjectColumnRows(long projectId,long columnId,long rowId)
        {
            // Cards at one column and row crossing of the project, unordered.
            return entities.KanbanProjectActivities.Where(u => u.ProjectId == projectId && u.ColumnId == columnId && u.RowId==rowId).ToList();
        }

        public int GetColumnsInProjectSetting(long columnId)
        {
            int maxOrdinalNumber = 0;
            // How many settings use the column, across all projects and including deactivated
            // ones; nonzero means some project still refers to it.
            int numberofob = entities.KanbanProjectSettings.Where(u => u.ColumnId == columnId).Count();
            if (numberofob > 0)
            {
                maxOrdinalNumber = numberofob;
            }
            return maxOrdinalNumber;
        }

        public int GetRowsInProjectSetting(long rowid)
        {
            int maxOrdinalNumber = 0;
            // How many settings use the row, across all projects and including deactivated ones.
            int numberofob = entities.KanbanProjectSettings.Where(u => u.kanbanrowId == rowid).Count();
            if (numberofob > 0)
            {
                maxOrdinalNumber = numberofob;
            }
            return maxOrdinalNumber;
        }
        public List<KanbanProjectSetting> GetColumnsByIdInProjectSetting(long projektId,long columnId)
        {
            // The project's settings for the column in every row, deactivated included.
            return entities.KanbanProjectSettings.Where(u => u.ProjectId == projektId && u.ColumnId == columnId).ToList();
        }

        public int GetNexColumnOrdinalNumber(long pid)
        {
            int ordNumber = 0;
            // Returns the current highest user-setting ordinal in the project over all users, not
            // that value plus one; ordinals 1 and 3 give 3, and none gives 0.
            if (entities.KanbanUserProjectSettings.Where(u => u.ProjectId == pid).Count() > 0)
            {
                ordNumber = entities.KanbanUserProjectSettings.Where(u => u.ProjectId == pid).Select(u => u.OrdinalNumber).Max();
            }
            return ordNumber;
        }
        public int GetNumberOfDocuments(long activityId)
        {
            // Counts ActivityDocuments rows for the activity.
            return entities.ActivityDocuments.Where(u => u.ActivityId == activityId).Count();
        }
        public KanbanUserProjectSetting GetUserSettingsForProjectAndColumn(long pid, long userId, long columnId)
        {
            // Same lookup as GetUserSettingsForProjectColumn(pid, userId, columnId): null when the
            // user has no setting there.
            return entities.KanbanUserProjectSettings.Where(u => u.ProjectId == pid && u.UserId == userId && u.ColumnId == columnId).FirstOrDefault();
        }
        public List<KanbanProjectActivity> GetAllKanbanActivitiesForColumn(long status, long pid)
        {
            // status is a column id. The cards come back in ascending ordinal order, and every
            // reorder method below works on this list.
            return entities.KanbanProjectActivities.Where(u => u.ProjectId == pid && u.ColumnId == status).OrderBy(u => u.OrdinalNumber).ToList();
        }

        public List<KanbanProjectActivity> GetAllKanbanActivitiesForRows(long status, long pid)
        {
            // status is a row id here; cards are sorted by ordinal.
            return entities.KanbanProjectActivities.Where(u => u.ProjectId == pid && u.RowId == status).OrderBy(u => u.OrdinalNumber).ToList();
        }


        public KanbanProjectActivity GetKanbanActivityForColumn(long activity)
        {
            // Looks up the card by activity id alone, in any project or column; null when the
            // activity has no card.
            return entities.KanbanProjectActivities.Where(u => u.ActivityId == activity).FirstOrDefault();
        }
        public List<KanbanProjectSetting> GetAllColumnsInProjectSetting(long projectId)
        {
            // Active settings sorted by column position; with several rows, each column appears
            // once per row.
            return entities.KanbanProjectSettings.Where(u => u.ProjectId == projectId && u.DeactivationDate==null).OrderBy(u=>u.ColumnOrdinalNumber).ToList();
        }
        public List<KanbanProjectSetting> GetAllRowsInProjectSetting(long projectId)
        {
            // The same active settings sorted by row position instead.
            return entities.KanbanProjectSettings.Where(u => u.ProjectId == projectId && u.DeactivationDate == null).OrderBy(u => u.RowOrdinalNumber).ToList();
        }

        public List<KanbanProjectSetting> GetAllRowsInProjectSetting(long projectId,long rowid)
        {
            // The project's active settings of one row, unordered.
            return entities.KanbanProjectSettings.Where(u => u.ProjectId == projectId && u.DeactivationDate == null && u.kanbanrowId == rowid).ToList();
        }
        
     public int ReorderActivities(long Scolumn,long projid, int originalOrdNum)
        {
            // Closes the slot left at originalOrdNum: every card at or above it moves down by one.
            // For example, when the card at 2 has left a column of 1,2,3,4, the remaining 1,3,4
            // become 1,2,3. The card that left must no longer be in this column, or it is shifted
            // too.
            var listForReorder = GetAllKanbanActivitiesForColumn(Scolumn,projid);
            if (listForReorder != null && listForReorder.Count > 0)
            {
                foreach (var kpa in listForReorder)
                {
                    if (kpa.OrdinalNumber >= originalOrdNum)
                        kpa.OrdinalNumber = kpa.OrdinalNumber -1;
                }
            }
            Save();
            // Returns how many cards the column holds after the shift.
            return listForReorder.Count;
        }
        public int OpenSlotInColumn(long Dcolumn, long actid, long projid, int originalOrdNum)
        {
            // Opens a slot at originalOrdNum in the column: every card at or above it moves up by
            // one, except card actid when it already sits exactly there. Example: in 1,2,3 where
            // card X has been given ordinal 2, the old 2 and 3 become 3 and 4 and X keeps 2.
            var listForReorder = GetAllKanbanActivitiesForColumn(Dcolumn, projid);
            if (listForReorder != null && listForReorder.Count > 0)
            {
                foreach (var kpa in listForReorder)
                {
                    if (kpa.OrdinalNumber >= originalOrdNum)
                    {
                        if (kpa.OrdinalNumber == originalOrdNum)
                        {
                            if (kpa.ActivityId != actid)
                                kpa.OrdinalNumber = kpa.OrdinalNumber + 1;
                        }
                        else kpa.OrdinalNumber = kpa.OrdinalNumber + 1;
                    }
                }
            }
            Save();
            return listForReorder.Count;
        }
        public int CloseFirstGapInColumn(long Scolumn, long projid )
        {
            var listForReorder = GetAllKanbanActivitiesForColumn(Scolumn, projid);
            if (listForReorder != null && listForReorder.Count > 0)
            {
                // maxNum ends as the highest number in 1..Count that no card holds, not the first
                // such number. Ordinals 1,3,5 (Count 3) give 2; ordinals 2,4,5 give 3, so only 4
                // and 5 shift, and the gap at 1 stays.
                int maxNum = 0;
                bool exists = false;
                
                for (int i = 0; i < listForReorder.Count; i++)
                {
                    exists = false;
                    for (int j = 0; j < listForReorder.Count; j++)
                    {
                        if (listForReorder[j].OrdinalNumber == i + 1)
                            exists = true;
                    }
                    if (!exists)
                        maxNum = i + 1;
                }

                // With no missing number maxNum stays 0 and nothing changes; otherwise every card
                // at or above maxNum moves down by one, so 1,3,5 becomes 1,2,4.
                foreach (var kpa in listForReorder)
                {
                    if (maxNum > 0 && kpa.OrdinalNumber >= maxNum)
                    {
                        kpa.OrdinalNumber = kpa.OrdinalNumber - 1;
                    }

                }
            }
            Save();
            return  listForReorder.Count;
        }
        public void MoveActivityWithinColumn(long Dcolumn, long actid, long projid,int? originalOrdNum, int requestedOrdNum)
        {
            // Moves card actid from originalOrdNum to requestedOrdNum in the same column and
            // shifts the cards in between by one. When originalOrdNum is null, every comparison
            // with it is false, and nothing changes; when the two numbers are equal, nothing
            // changes either.
            var listForReorder = GetAllKanbanActivitiesForColumn(Dcolumn, projid);
            if (listForReorder != null && listForReorder.Count > 0)
            {
                foreach (var kpa in listForReorder)
                {
                    // Moving down the column: the card jumps to requested, cards strictly between
                    // move up one place (ordinal minus one), and so does the card that held
                    // requested. Example: 1,2,3,4 with the card at 2 moved to 4 gives old 3 to 2,
                    // old 4 to 3 and the moved card 4.
                    if (originalOrdNum < requestedOrdNum)
                    {
                        if (kpa.OrdinalNumber >= originalOrdNum)
                        {
                            if (kpa.OrdinalNumber == originalOrdNum)
                            {
                                if (kpa.ActivityId == actid)
                                {
                                    kpa.OrdinalNumber = requestedOrdNum;
                                }
                            }
                            else
                            {
                                if (originalOrdNum < kpa.OrdinalNumber && kpa.OrdinalNumber < requestedOrdNum)
                                {
                                    kpa.OrdinalNumber = kpa.OrdinalNumber - 1;
                                }
                                else if (kpa.OrdinalNumber == requestedOrdNum)
                                {
                                    if (kpa.ActivityId == actid)
                                    {
                                        kpa.OrdinalNumber = requestedOrdNum;
                                    }
                                    else kpa.OrdinalNumber = kpa.OrdinalNumber - 1;

                                }
                            }
                        }
                    }
                    else
                    {
                        // Moving up the column: the card at requested and those strictly between
                        // get plus one, and the moved card takes requested. Example: 1,2,3,4 with
                        // the card at 4 moved to 2 gives old 2 to 3, old 3 to 4 and the moved card
                        // 2.
                        if (requestedOrdNum < originalOrdNum && kpa.OrdinalNumber >= requestedOrdNum)
                        {
                            if (kpa.OrdinalNumber == requestedOrdNum)
                            {
                                if (kpa.ActivityId != actid)
                                    kpa.OrdinalNumber = kpa.OrdinalNumber + 1;
                            }
                            else
                            {
                                if (requestedOrdNum < kpa.OrdinalNumber && kpa.OrdinalNumber < originalOrdNum)
                                {
                                    kpa.OrdinalNumber = kpa.OrdinalNumber + 1;
                                }
                                else if(kpa.OrdinalNumber==originalOrdNum)
								{
                                    // A different card that shares originalOrdNum with the moved
                                    // one is pushed down with the rest.
                                    if (kpa.ActivityId == actid)
                                    {
                                        kpa.OrdinalNumber = requestedOrdNum;
                                    }
                                    else kpa.OrdinalNumber = kpa.OrdinalNumber + 1;
                                }
                            }
                        }
                    }
                }
                // Save runs only when the column has cards, so on an empty column no pending
                // change is written.
                Save();      
            }
        }

        public string GetKanbanAcitivityColumn(long aktivityid)
        {
            // Joins the card to its column and keeps only active columns, so a deactivated column
            // reads as no column.
            string status = entities.KanbanProjectActivities
                .Join(entities.KanbanColumns,
                    kpa => kpa.ColumnId,
                    kc => kc.Id,
                    (kpa, kc) => new { kpa,kc })
                .Where(kpa => kpa.kpa.ActivityId == aktivityid && kpa.kc.DeactivationDate==null)
                .Select(kpa => kpa.kc.Name)
                .FirstOrDefault();
            // The name comes back lower-cased, such as "in progress" for "In Progress"; no card, a
            // deactivated column or an empty name all give an empty string.
            if (!string.IsNullOrEmpty(status))
            {
                return status.ToLowerInvariant();
            }
            return string.Empty;
        }
        public long GetKanbanAcitivityColumnId(long aktivityid)
        {
            // 0 when the activity has no card, since FirstOrDefault of a long yields 0.
            long status = entities.KanbanProjectActivities.Where(kpa => kpa.ActivityId == aktivityid).Select(kpa => kpa.ColumnId).FirstOrDefault();
            return status;
        }
        public long GetKanbanAcitivityRowId(long aktivityid)
        {
            // 0 both for a card in the default row and for an activity without a card;
            // GetKanbanAcitivity tells these apart.
            long rowid = entities.KanbanProjectActivities.Where(kpa => kpa.ActivityId == aktivityid).Select(kpa => kpa.RowId).FirstOrDefault();
            return rowid;
        }
        public int GetKanbanAcitivityOrdinalNumber(long aktivityid)
        {
            // 0 when the activity has no card.
            int status = entities.KanbanProjectActivities.Where(kpa => kpa.ActivityId == aktivityid).Select(kpa => kpa.OrdinalNumber).FirstOrDefault();
            return status;
        }
        public string GetKanbanAcitivityRowIdType(long aktivityid,string lang)
        {
            // Looks up the row's name in the given language through the localized texts, keyed by
            // the card's RowId.
            string rowitem = entities.KanbanProjectActivities
                .Join(entities.KanbanRowsLocalizeds,
                    kpa => kpa.RowId,
                    krl => krl.ParentId,
                    (kpa, krl) => new { kpa, krl })
                .Where(kpa => kpa.kpa.ActivityId == aktivityid && kpa.krl.LanguageCode == lang)
                .Select(kpa => kpa.krl.Name.ToLower().Trim())
                .FirstOrDefault();
            // Blank or missing names, no card, or no text in that language all yield "default",
            // the same fallback Type gets in GetRowsInProjectSetting.
            if (!string.IsNullOrWhiteSpace(rowitem))
            {
                return rowitem.Trim().ToLower();
            }
            return "default";
        }
        public List<KanbanActivityRowsLocalized> GetKanbanAcitivityRowsAll(long projectId, string lang)
        {
           // One entry per row the project's cards use, with trimmed lower-case description and
           // name. Distinct drops the repeats that come from several cards in the same row; rows
           // without text in lang are left out.
           return entities.KanbanProjectActivities
                .Join(entities.KanbanRowsLocalizeds,
                    kpa => kpa.RowId,
                    krl => krl.ParentId,
                    (kpa, krl) => new { kpa, krl })
                .Where(kpa => kpa.kpa.ProjectId == projectId && kpa.krl.LanguageCode == lang)

                .Select(kpa => new KanbanActivityRowsLocalized() { id=kpa.krl.ParentId,row=kpa.krl.Description.Trim().ToLower(),  type = kpa.krl.Name.Trim().ToLower() })
                .Distinct()
                .ToList();
        }
        public List<KanbanActivityRowsLocalized> GetKanbanProjectRowsAll(long projectId, string lang)
        {
            // Like GetKanbanAcitivityRowsAll, but from the project's active settings instead of
            // its cards, so empty rows appear too; the default row 0 is excluded.
            return entities.KanbanProjectSettings
                 .Join(entities.KanbanRowsLocalizeds,
                     kps => kps.kanbanrowId,
                    krl => krl.ParentId,
                    (kps, krl) => new { kps, krl })
                .Where(kps => kps.kps.ProjectId == projectId && kps.krl.LanguageCode == lang && kps.kps.DeactivationDate==null && kps.kps.kanbanrowId !=0)
                .Select(kps => new KanbanActivityRowsLocalized() { id = kps.krl.ParentId,
                     row = kps.krl.Description.Trim().ToLower(),
                    type = kps.krl.Name.Trim().ToLower() })
                .Distinct()
                .ToList();
        }
        public int GetKanbanKolumnOrdinalNumberByProject(long projectId)
        {
            // Next free column position: the highest active ordinal plus one, so 1,2,3 give 4.
            // Precondition: the project needs an active setting, since Max over none throws.
            int status = entities.KanbanProjectSettings.Where(kp => kp.ProjectId == projectId && kp.DeactivationDate == null).Select(kp => kp.ColumnOrdinalNumber).Max() +1;
            return status;
        }
        public int GetKanbanRowOrdinalNumberByProject(long projectId)
        {
            // Next free row position, the highest active row ordinal plus one; it throws when the
            // project has no active setting.
            int status = entities.KanbanProjectSettings.Where(kp => kp.ProjectId == projectId && kp.DeactivationDate == null).Select(kp => kp.RowOrdinalNumber).Max()+1;
            return status;
        }
        public int GetKanbanRowOrdinalNumberByProjectAndRow(long projectId, long rowid)
        {
            // No plus one here: the row's current position, which throws when the row has no
            // active setting in the project.
            int status = entities.KanbanProjectSettings.Where(kp => kp.ProjectId == projectId && kp.DeactivationDate == null && kp.kanbanrowId==rowid).Select(kp => kp.RowOrdinalNumber).Max();
            return status;
        }
        public bool GetKanbanAcitivity(long aktivityid)
        {
            bool returnResult = false;
            // True when the activity has a card anywhere; this separates "no card" from the 0 that
            // the id getters return.
            if (entities.KanbanProjectActivities.Where(kpa => kpa.ActivityId == aktivityid).Count() > 0)
            {
                returnResult = true;
                return returnResult;
            }
            else returnResult= false;
            return returnResult;
        }
        /// <summary>
        /// Save
        /// </summary>
        public void Save()
        {
            // Writes every change pending in the shared context, including marks made by earlier
            // calls on this instance.
            entities.SaveChanges();
        }

        /// <summary>
        /// The project's board columns for one user, localized: one entry per column (a column has
        /// a setting for each board row), with its colour, and hide and position taken from the
        /// user's own column settings where he has them.
        /// </summary>
        public List<KanbanProjectSettingLocalized> GetAllSettingsForProject(long projectid, string langCode, long userId)
        {
            // Sorting by kanbanrowId makes the per-column First in LocalizeSettings pick the
            // lowest row, which is row 0 when present. For example, column 7 with settings in rows
            // 0 and 3 takes row 0's id and colour.
            var settings = entities.KanbanProjectSettings.Where(u => u.DeactivationDate == null && u.ProjectId == projectid).OrderBy(u => u.kanbanrowId).ToList();
            return LocalizeSettings(projectid, settings, langCode, userId);
        }

        /// <summary>
        /// Same as GetAllSettingsForProject, for the settings of the default row (kanbanrowId 0) only.
        /// </summary>
        public List<KanbanProjectSettingLocalized> GetAllSettingsForProjectDeafultRow(long projectid, string langCode, long userId)
        {
            // Every setting here is in row 0, so which one of a column's duplicates comes first
            // does not matter.
            var settings = entities.KanbanProjectSettings.Where(u => u.DeactivationDate == null && u.ProjectId == projectid && u.kanbanrowId == 0).ToList();
            return LocalizeSettings(projectid, settings, langCode, userId);
        }

        List<KanbanProjectSettingLocalized> LocalizeSettings(long projectid, List<KanbanProjectSetting> settings, string langCode, long userId)
        {
            // The lookup tables are loaded whole, once, and matched in memory, which avoids a
            // query per column.
            var columns = entities.KanbanColumns.ToList();
            // Only texts in langCode are kept; a column without one falls back to its own
            // Description.
            var localized = entities.KanbanColumnsLocalizeds.Where(u => u.LanguageCode == langCode).ToList();
            // Deactivated colours are kept, so a setting still shows a colour that has since been
            // deactivated.
            var colors = entities.KanbanColors.ToList();
            // The user's active column settings in this project supply hide and position
            // overrides.
            var userSettings = entities.KanbanUserProjectSettings.Where(u => u.ProjectId == projectid && u.UserId == userId && u.DeactivationDate == null).ToList();

            List<KanbanProjectSettingLocalized> list = new List<KanbanProjectSettingLocalized>();
            // One entry per column: the first setting of each column group in the order given.
            foreach (KanbanProjectSetting setting in settings.GroupBy(s => s.ColumnId).Select(g => g.First()))
            {
                var column = columns.FirstOrDefault(c => c.Id == setting.ColumnId);
                // Settings whose column is missing or deactivated are skipped.
                if (column == null || column.DeactivationDate != null)
                {
                    continue;
                }
                var local = localized.FirstOrDefault(l => l.ParentId == column.Id);
                // Missing colours give empty code and name strings, while colorid still carries
                // the stored id.
                var color = colors.FirstOrDefault(c => c.Id == setting.ColumnColor);
                // Without a user setting the column is shown (hide false) at the project's
                // position.
                var userSetting = userSettings.FirstOrDefault(u => u.ColumnId == column.Id);
                list.Add(new KanbanProjectSettingLocalized
                {
                    id = setting.Id,
                    columnid = column.Id,
                    columnname = column.Name,
                    columndescriptionlocalized = local != null ? local.Description : column.Description,
                    projectid = setting.ProjectId,
                    columncolor = color != null ? color.Code : "",
                    colorname = color != null ? color.Name : "",
                    colorid = setting.ColumnColor,
                    hide = userSetting != null && userSetting.Hide,
                    ordinalnumber = userSetting != null ? userSetting.OrdinalNumber : setting.ColumnOrdinalNumber
                });
            }
            // Sorted by the effective position, the user's own where set; OrderBy keeps equal
            // positions in group order.
            return list.OrderBy(s => s.ordinalnumber).ToList();
        }

        /// <summary>
        /// Hex colour of the column the activity's card is in (the project's setting of the
        /// column, else the column's own colour); empty when the card is in no column.
        /// </summary>
        public string GetKanbanAcitivityColumnColor(long activityId)
        {
            var card = entities.KanbanProjectActivities.Where(kpa => kpa.ActivityId == activityId).FirstOrDefault();
            if (card == null)
            {
                return string.Empty;
            }
            // A card's column may have a setting in several rows; with no ordering, whichever
            // matching setting comes first supplies the colour.
            var setting = entities.KanbanProjectSettings.Where(s => s.ProjectId == card.ProjectId && s.ColumnId == card.ColumnId && s.DeactivationDate == null).FirstOrDefault();
            long colorId;
            if (setting != null)
            {
                colorId = setting.ColumnColor;
            }
            else
            {
                // With no active project setting, the column's own colour is used; a deactivated
                // column gives an empty string.
                var column = GetColumnById(card.ColumnId);
                if (column == null)
                {
                    return string.Empty;
                }
                colorId = column.ColumnColor;
            }
            // The colour lookup ignores DeactivationDate, so a deactivated colour still yields its
            // Code.
            var color = entities.KanbanColors.Where(c => c.Id == colorId).FirstOrDefault();
            return color != null ? color.Code : string.Empty;
        }

        /// <summary>
        /// The project's board rows (swimlanes; the default row 0 left out), localized, in row order.
        /// </summary>
        public List<KanbanRowLocalizedDto> GetKanbanProjectRowsAllRows(long projectId, string lang)
        {
            // RowIndex equals the row id, so this drops exactly the default row 0.
            return GetRowsInProjectSetting(projectId, lang).Where(r => r.RowIndex != 0).ToList();
        }

        /// <summary>
        /// Every row the project's settings use, the default row 0 included, once each.
        /// </summary>
        public List<KanbanRowLocalizedDto> GetAllRowsInProjectSettingDistinct(long projectId, string languageCode)
        {
            return GetRowsInProjectSetting(projectId, languageCode);
        }

        List<KanbanRowLocalizedDto> GetRowsInProjectSetting(long projectId, string lang)
        {
            // Active settings of the project in every row; each column contributes one setting per
            // row.
            var settings = entities.KanbanProjectSettings.Where(kp => kp.ProjectId == projectId && kp.DeactivationDate == null).ToList();
            // Texts in the requested language only; rows without one fall back to KanbanRows, then
            // to "".
            var localized = entities.KanbanRowsLocalizeds.Where(krl => krl.LanguageCode == lang).ToList();
            var colors = entities.KanbanColors.ToList();

            List<KanbanRowLocalizedDto> rows = new List<KanbanRowLocalizedDto>();
            // One entry per distinct kanbanrowId, so a row with many column settings appears once.
            foreach (var group in settings.GroupBy(s => s.kanbanrowId))
            {
                var local = localized.FirstOrDefault(l => l.ParentId == group.Key);
                // Row 0 is not looked up in KanbanRows; without a localized text it gets empty
                // Name and Description.
                var row = group.Key != 0 ? GetRowById(group.Key) : null;
                // Boja gets the Code of the row's RowColor, or "" when the row has no colour, the
                // colour is missing, or the row is 0.
                var color = row != null && row.RowColor.HasValue ? colors.FirstOrDefault(c => c.Id == row.RowColor.Value) : null;
                // RowOrdinalNumber is the lowest position among the row's settings; settings at 2,
                // 2 and 4 give 2. Type is the trimmed lower-case localized name, or "default"
                // without one.
                rows.Add(new KanbanRowLocalizedDto
                {
                    ParentId = group.Key,
                    Name = local != null ? local.Name : (row != null ? row.Name : ""),
                    Description = local != null ? local.Description : (row != null ? row.Description : ""),
                    RowIndex = (int)group.Key,
                    RowOrdinalNumber = group.Min(s => s.RowOrdinalNumber),
                    Type = local != null && local.Name != null ? local.Name.Trim().ToLower() : "default",
                    Boja = color != null ? color.Code : ""
                });
            }
            // Rows come back in position order.
            return rows.OrderBy(r => r.RowOrdinalNumber).ToList();
        }
    }
}
