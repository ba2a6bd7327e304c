/*
 * Static page methods that rename and delete Kanban columns and rows, report a column's activity
 * count and load one activity for a dialog, plus two buttons that redirect to other pages. A
 * rename looks up the target name with spaces removed. If no column or row has that name, one is
 * created with a localized entry per language, and the project's settings and activities are moved
 * onto it. If the target already exists, the project settings are merged into it instead. A delete
 * removes project settings only while no activities remain, applies the order the client sends,
 * and removes the column or row itself once no project setting refers to it. Each batch of saves
 * runs in its own TransactionScope, and exceptions inside are caught, so the methods continue and
 * still report Passed true.
 */
using Newtonsoft.Json;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web.Services;
using System.Transactions;
using GUI.Helpers;
using System.Collections.Generic;
using GUI.Shared;
using System.Text;
using TelEntities = ProjectManagement.Model.EntityDataModel;
using Utilities.IO;

namespace GUI.Pages
{
    public partial class Kanban : BasePage
    {
        /// <summary>
        /// Renames a column for one project by moving its settings and activities to the column
        /// named newName, creating that column if it does not exist. The old column is found by
        /// name, and staraKolona must exist because its color and id are read.
        /// </summary>
        [WebMethod]
        public static AjaxData RenameColumn(KanbanRenameColumnDto value)
        {

            var rezultat = new AjaxData();

            var repo = new KanbanRepository();
            // Regex.Replace with a single-space pattern removes only spaces, not tabs. For
            // example, "In Review" becomes "InReview", and the lookups below use that key.
            var nazivKolone = Regex.Replace(value.newName.ToString(), " ", "");

            var staraKolona = repo.GetColumnByName(Regex.Replace(value.nazivkolone.ToString(), " ", ""));
            var ColumnByName = repo.GetColumnByName(nazivKolone.Replace(" ", ""));
            TelEntities.KanbanColumn ColumnByNamenew = new TelEntities.KanbanColumn();

            #region AzurirajKolonu

            // Branch for a column name not yet in use. Description also receives the
            // space-stripped name, while each localized entry below keeps the name as the user
            // typed it.
            if (ColumnByName == null)
            {
                TelEntities.KanbanColumn newRow = new TelEntities.KanbanColumn();
                newRow.Name = nazivKolone.Replace(" ", "");
                newRow.Description = nazivKolone;
                newRow.DateCreated = DateTime.Now;
                newRow.CreatedBy = Convert.ToInt64(value.user);
                newRow.ColumnColor = staraKolona.ColumnColor;

                GenericRepository<TelEntities.KanbanColumn> newKR = new GenericRepository<TelEntities.KanbanColumn>();
                newKR.Save(newRow);
               

                // The new column is read back by name after the save to get its generated Id,
                // which the localized rows, settings and activities all point to.
                var languages = repo.GetAll();
                ColumnByNamenew = repo.GetColumnByName(nazivKolone.Replace(" ", ""));

                using (TransactionScope ts = new TransactionScope())
                {
                    try
                    {
                        // One localized entry is written per language returned by GetAll, all in
                        // one scope, so a failure discards every language's entry for this column.
                        foreach (var itl in languages)
                        {
                            TelEntities.KanbanColumnsLocalized newKLoca = new TelEntities.KanbanColumnsLocalized();
                            newKLoca.LanguageCode = itl.Code;
                            newKLoca.Name = nazivKolone.Replace(" ", "");
                            newKLoca.Description = value.newName.ToString();
                            newKLoca.ParentId = ColumnByNamenew.Id;
                            GenericRepository<TelEntities.KanbanColumnsLocalized> newKRL = new GenericRepository<TelEntities.KanbanColumnsLocalized>();
                            newKRL.Save(newKLoca);
                        }
                        ts.Complete();
                    }
                    catch (Exception ex) { ts.Dispose(); }
                }

                // Here settings and activities are selected by the client's columnid rather than
                // by the old column's looked-up id.
                var projSettings = repo.GetSettingsForProjectAndColumnList(Convert.ToInt64(value.projekatId), Convert.ToInt64(value.columnid));
                using (TransactionScope ts = new TransactionScope())
                {
                    try
                    {
                        foreach (var pass in projSettings)
                        {
                            pass.ColumnId = ColumnByNamenew.Id;
                            GenericRepository<TelEntities.KanbanProjectSetting> gg = new GenericRepository<TelEntities.KanbanProjectSetting>();
                            gg.Save(pass);
                        }
                        ts.Complete();
                    }
                    catch (Exception e) { e.ToString(); ts.Dispose(); };

                }

                var activities = repo.GetAllKanbanActivitiesForColumn(Convert.ToInt64(value.columnid), Convert.ToInt64(value.projekatId));
                using (TransactionScope ts = new TransactionScope())
                {
                    try
                    {
                        foreach (var activity in activities)
                        {
                            activity.ColumnId = ColumnByNamenew.Id;
                            GenericRepository<TelEntities.KanbanProjectActivity> ga = new GenericRepository<TelEntities.KanbanProjectActivity>();
                            ga.Save(activity);
                        }
                        ts.Complete();
                    }
                    catch (Exception e) { Logger.LogException(e); e.ToString(); ts.Dispose(); }
                }

                rezultat.Passed = true;
                rezultat.Message = value.newName.ToString();
            }
            else
            {
                // Target column already exists. projSettings are the old column's settings in this
                // project and Nkolone the target's, and the count checks below choose between
                // merging, moving and creating.
                ColumnByNamenew = repo.GetColumnByName(nazivKolone.Replace(" ", ""));
                var projSettings = repo.GetSettingsForProjectAndColumnList(Convert.ToInt64(value.projekatId), staraKolona.Id);
                var Nkolone = repo.GetSettingsForProjectAndColumnList(Convert.ToInt64(value.projekatId), ColumnByName.Id);

                // If the target already has settings in this project, the old column's settings
                // are deleted instead of moved, which avoids duplicate settings for the same
                // column. The loop repeats the delete with each setting's project and column id.
                if (Nkolone.Count > 0)
                {

                    if (projSettings.Count > 0)
                    {
                        foreach (var pass in projSettings)
                        {
                            repo.DeleteColumnProjectSettings(Convert.ToInt64(pass.ProjectId), pass.ColumnId);
                        }
                    }
                }

                else
                {

                    if (projSettings.Count > 0)
                    {
                        using (TransactionScope ts = new TransactionScope())
                        {
                            try
                            {
                                foreach (var pass in projSettings)
                                {
                                    pass.ColumnId = ColumnByNamenew.Id;
                                    GenericRepository<TelEntities.KanbanProjectSetting> gg = new GenericRepository<TelEntities.KanbanProjectSetting>();
                                    gg.Save(pass);
                                }
                                ts.Complete();
                            }
                            catch (Exception e) { Logger.LogException(e); ts.Dispose(); };
                        }
                    }
                    else
                    {
                        // When neither column has settings, one setting is created for each
                        // distinct row in the project, carrying the row's index and ordinal and
                        // the target column's color.
                        var defRow = repo.GetAllRowsInProjectSettingDistinct(Convert.ToInt64(value.projekatId), value.languageCode);

                        using (TransactionScope ts = new TransactionScope())
                        {
                            try
                            {
                                foreach (var hh in defRow)
                                {
                                    TelEntities.KanbanProjectSetting newPrSett = new TelEntities.KanbanProjectSetting();
                                    newPrSett.ProjectId = Convert.ToInt64(value.projekatId);
                                    newPrSett.ColumnId = ColumnByNamenew.Id;
                                    newPrSett.ColumnColor = ColumnByNamenew.ColumnColor;
                                    newPrSett.DateCreated = DateTime.Now;
                                    newPrSett.CreatedBy = Convert.ToInt64(value.user);
                                    newPrSett.kanbanrowId = Convert.ToInt64(hh.RowIndex);
                                    // The next ordinal is fetched inside the loop, once for each
                                    // row being added.
                                    newPrSett.ColumnOrdinalNumber = repo.GetNexColumnOrdinalNumber(Convert.ToInt64(value.projekatId)) + 1;
                                    newPrSett.RowOrdinalNumber = Convert.ToInt32(hh.RowOrdinalNumber);

                                    GenericRepository<TelEntities.KanbanProjectSetting> set = new GenericRepository<TelEntities.KanbanProjectSetting>();
                                    set.Save(newPrSett);
                                }
                                ts.Complete();
                            }
                            catch (Exception e) { Logger.LogException(e); ts.Dispose(); }
                        }
                    }
                }
            }

            // Runs in both branches. It moves any activity still under the old column's looked-up
            // id, which the new-column branch touched only through the client's columnid.
            var aktivnostiStareKolone = repo.GetAllKanbanActivitiesForColumn(staraKolona.Id, Convert.ToInt64(value.projekatId));
            ColumnByNamenew = repo.GetColumnByName(nazivKolone.Replace(" ", ""));

            using (TransactionScope ts = new TransactionScope())
            {
                try
                {
                    foreach (var activity in aktivnostiStareKolone)
                    {
                        activity.ColumnId = ColumnByNamenew.Id;
                        GenericRepository<TelEntities.KanbanProjectActivity> gg = new GenericRepository<TelEntities.KanbanProjectActivity>();
                        gg.Save(activity);
                    }
                    ts.Complete();
                }
                catch (Exception e) { ts.Dispose(); }
            }

            // Passed is set to true and the new name returned whenever the method reaches here,
            // including when a transaction batch above failed and was only logged.
            rezultat.Passed = true;
            rezultat.Message = value.newName.ToString();



            #endregion AzurirajKolonu

            return rezultat;
        }

        /// <summary>
        /// Row counterpart of RenameColumn. Names are lowercased and stripped of spaces, so "Urgent
        /// Items" and "urgentitems" name the same row.
        /// </summary>
        [WebMethod]
        public static AjaxData RenameRow(KanbanRenameRowDto value)
        {

            var rezultat = new AjaxData();
            var repo = new KanbanRepository();
            var nazivReda = Regex.Replace(value.newRowName.ToString().ToLower(), " ", "");

            var staraKolonaRed = repo.GetRowByName(Regex.Replace(value.oldRowName.ToString().ToLower(), " ", ""));
            var RowByNameNovi = repo.GetRowByName(Regex.Replace(value.newRowName.ToString().ToLower(), " ", ""));

            if (RowByNameNovi == null)
            {
                // Branch for a row name not yet in use. Each localized entry's Name is the new
                // name lowercased without spaces, and its Description is the name as typed.
                TelEntities.KanbanRow newRow = new TelEntities.KanbanRow();
                newRow.Name = nazivReda.Replace(" ", "");
                newRow.Description = value.newRowName;
                newRow.DateCreated = DateTime.Now;
                newRow.CreatedBy = Convert.ToInt64(value.user);
                newRow.RowColor = staraKolonaRed.RowColor;

                GenericRepository<TelEntities.KanbanRow> newKR = new GenericRepository<TelEntities.KanbanRow>();
                newKR.Save(newRow);

                var languages = repo.GetAll();
                var RowByNamenew = repo.GetRowByName(nazivReda.Replace(" ", ""));

                using (TransactionScope ts = new TransactionScope())
                {
                    try
                    {
                        foreach (var itl in languages)
                        {
                            TelEntities.KanbanRowsLocalized newKLoca = new TelEntities.KanbanRowsLocalized();
                            newKLoca.LanguageCode = itl.Code;
                            newKLoca.Name = value.newRowName.Replace(" ", "").ToLower();
                            newKLoca.Description = value.newRowName.ToString();
                            newKLoca.ParentId = RowByNamenew.Id;
                            GenericRepository<TelEntities.KanbanRowsLocalized> newKRL = new GenericRepository<TelEntities.KanbanRowsLocalized>();
                            newKRL.Save(newKLoca);
                        }
                        ts.Complete();
                    }
                    catch (Exception ex) { ts.Dispose(); }
                }

                // Unlike RenameColumn, settings and activities here are selected by the old row's
                // looked-up id.
                var projSettings = repo.GetSettingsForProjectAndRows(Convert.ToInt64(value.projekatId), staraKolonaRed.Id);
                using (TransactionScope ts = new TransactionScope())
                {
                    try
                    {
                        foreach (var pass in projSettings)
                        {
                            pass.kanbanrowId = RowByNamenew.Id;
                            GenericRepository<TelEntities.KanbanProjectSetting> gg = new GenericRepository<TelEntities.KanbanProjectSetting>();
                            gg.Save(pass);
                        }
                        ts.Complete();
                    }
                    catch (Exception e) { e.ToString(); ts.Dispose(); };

                }

                var activities = repo.GetAllKanbanActivitiesForRows(Convert.ToInt64(staraKolonaRed.Id), Convert.ToInt64(value.projekatId));
                using (TransactionScope ts = new TransactionScope())
                {
                    try
                    {
                        foreach (var activity in activities)
                        {
                            activity.RowId = RowByNamenew.Id;
                            GenericRepository<TelEntities.KanbanProjectActivity> ga = new GenericRepository<TelEntities.KanbanProjectActivity>();
                            ga.Save(activity);
                        }
                        ts.Complete();
                    }
                    catch (Exception e) { Logger.LogException(e); e.ToString(); ts.Dispose(); }
                }

                rezultat.Passed = true;
                rezultat.Message = value.newRowName.ToString();
            }
            else
            {
                var projSettings = repo.GetSettingsForProjectAndRows(Convert.ToInt64(value.projekatId), staraKolonaRed.Id);
                var Nkolone = repo.GetSettingsForProjectAndRows(Convert.ToInt64(value.projekatId), RowByNameNovi.Id);

                // If the target row already has settings in this project, the old row's settings
                // are deleted in one call rather than moved.
                if (Nkolone.Count > 0)
                {
                    if (projSettings.Count > 0)
                    {
                        repo.DeleteRowProjectSettings(Convert.ToInt64(value.projekatId), staraKolonaRed.Id);
                    }

                }
                else
                {
                    if (projSettings.Count > 0)
                    {
                        using (TransactionScope ts = new TransactionScope())
                        {
                            try
                            {
                                foreach (var pass in projSettings)
                                {
                                    pass.kanbanrowId = RowByNameNovi.Id;
                                    GenericRepository<TelEntities.KanbanProjectSetting> gg = new GenericRepository<TelEntities.KanbanProjectSetting>();
                                    gg.Save(pass);
                                }
                                ts.Complete();
                            }
                            catch (Exception ex) { ts.Dispose(); }

                        }
                    }
                    else
                    {
                        // With no settings on either row, the new row copies each default-row
                        // setting's column, color and column ordinal. Every copy gets the same
                        // RowOrdinalNumber from GetKanbanRowOrdinalNumberByProject.
                        var defRow = repo.GetAllSettingsForProjectDeafultRow(Convert.ToInt64(value.projekatId), value.language, Convert.ToInt64(value.user));
                        var maxOrdinalnumber = repo.GetKanbanRowOrdinalNumberByProject(Convert.ToInt64(value.projekatId));
                        var Row = repo.GetRowById(RowByNameNovi.Id);

                        if (defRow.Count > 0)
                        {
                            foreach (var def in defRow)
                            {
                                TelEntities.KanbanProjectSetting newPrSett = new TelEntities.KanbanProjectSetting();
                                newPrSett.ProjectId = Convert.ToInt64(value.projekatId);
                                newPrSett.kanbanrowId = Row.Id;
                                newPrSett.ColumnId = def.columnid;
                                newPrSett.ColumnColor = def.colorid;
                                newPrSett.DateCreated = DateTime.Now;
                                newPrSett.CreatedBy = Convert.ToInt64(value.user);
                                newPrSett.ColumnOrdinalNumber = def.ordinalnumber;
                                newPrSett.RowOrdinalNumber = maxOrdinalnumber;

                                // Each copied setting is saved in its own scope, so one failed
                                // save does not undo the others.
                                using (TransactionScope ts = new TransactionScope())
                                {
                                    try
                                    {

                                        GenericRepository<TelEntities.KanbanProjectSetting> set = new GenericRepository<TelEntities.KanbanProjectSetting>();
                                        set.Save(newPrSett);
                                        ts.Complete();
                                    }
                                    catch (Exception e) { Logger.LogException(e); ts.Dispose(); }
                                }
                            }
                        }
                    }
                }

                // Activities on the old row are moved to the existing target row whichever
                // settings case ran above.
                var activities = repo.GetAllKanbanActivitiesForRows(staraKolonaRed.Id, Convert.ToInt64(value.projekatId));
                using (TransactionScope ts = new TransactionScope())
                {
                    try
                    {
                        foreach (var activity in activities)
                        {
                            activity.RowId = RowByNameNovi.Id;
                            GenericRepository<TelEntities.KanbanProjectActivity> gg = new GenericRepository<TelEntities.KanbanProjectActivity>();
                            gg.Save(activity);
                        }
                        ts.Complete();
                    }
                    catch (Exception ex) { ts.Dispose(); }

                }

                rezultat.Passed = true;
                rezultat.Message = value.newRowName.ToString();

            }

            return rezultat;
        }

        /// <summary>
        /// Requires a non-empty columnIndex and the session user's KanbanColumnDelete permission in
        /// the project; otherwise nothing is changed, but Passed is still true.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static AjaxData DeleteColumn(KanbanDeleteColumnDto value, List<KanbanReorderColumnDto> columnIndexList)
        {
            var result = new AjaxData();
            KanbanRepository repo = new KanbanRepository();

            if (value.projekatId.ToString() != string.Empty && value.columnIndex != string.Empty && SessionUserHasPermission(Convert.ToInt64(value.projekatId), PermissionConstants.KanbanColumnDelete))
            {
                // Project settings are removed only when the column holds no activities in this
                // project. The client's list then gives each remaining column its new
                // ColumnOrdinalNumber.
                if (repo.GetActivitiesinColumn(Convert.ToInt64(value.projekatId), Convert.ToInt64(value.columnIndex)) == 0)
                {
                    repo.DeleteColumnProjectSettings(Convert.ToInt64(value.projekatId), Convert.ToInt64(value.columnIndex));

                    foreach (var prNo in columnIndexList)
                    {
                        if (prNo.id != "backlog")
                        {
                            var kolona = repo.GetColumnByName(prNo.id);
                            // Every setting of the named column in the project gets the same
                            // index. For example, an entry with id "Done" and index 2 sets
                            // ColumnOrdinalNumber to 2 on each of that column's row settings.
                            var newOrder = repo.GetSettingsForProjectAndColumnAll(Convert.ToInt64(prNo.projekatId), kolona.Id);
                            foreach (var item in newOrder)
                            {
                                if (item.ColumnId == kolona.Id)
                                {
                                    item.ColumnOrdinalNumber = prNo.index;
                                    SaveWithTransactionRowsOrd(item);
                                }
                            }

                        }
                    }
                }

                // The global column and its localized names are removed only when no project
                // setting refers to it. Ids 1 to 3 are never removed here.
                if (repo.GetColumnsInProjectSetting(Convert.ToInt64(value.columnIndex)) == 0 && Convert.ToInt64(value.columnIndex) > 3)
                {
                    repo.DeleteColumnsLoc(Convert.ToInt64(value.columnIndex));
                    repo.DeleteColumns(Convert.ToInt64(value.columnIndex));
                }
            }
            result.Passed = true;
            result.Message = value.label.ToString();
            return result;
        }

        /// <summary>
        /// Row counterpart of DeleteColumn, identifying the row by name. It has no session
        /// permission check, and a name that resolves to no row throws when its Id is read.
        /// </summary>
        [WebMethod]
        public static AjaxData DeleteRow(KanbanDeleteRowDto value, List<KanbanNewOrderDto> noviRaspored)
        {
            var result = new AjaxData();
            KanbanRepository repo = new KanbanRepository();
            if (value.projekatId.ToString() != string.Empty && value.rowid != string.Empty)
            {
                var deleteRowId = repo.GetRowByName(value.rowid);
                if (repo.GetActivitiesinRows(Convert.ToInt64(value.projekatId), Convert.ToInt64(deleteRowId.Id)) == 0)
                {
                    try
                    {
                        // A failed settings delete is logged, and the reorder below still runs.
                        repo.DeleteRowProjectSettings(Convert.ToInt64(value.projekatId), Convert.ToInt64(deleteRowId.Id));
                    }
                    catch (Exception ex) { Logger.LogException(ex); }

                    //NOVI RASPORED
                    foreach (var prNo in noviRaspored)
                    {
                        // Each entry's row is resolved by name, and its settings in the project
                        // take the entry's index as RowOrdinalNumber, saved one item at a time.
                        var row = repo.GetRowByName(prNo.rowid);
                        var prSettings = repo.GetAllRowsInProjectSetting(Convert.ToInt64(value.projekatId), row.Id);

                        foreach (var item in prSettings)
                        {
                            if (item.kanbanrowId == row.Id && row.Id > 0)
                            {
                                item.RowOrdinalNumber = prNo.index;
                                repo.Save();
                            }
                        }
                    }
                }

                // The row record and its localized names are removed only when no project setting
                // refers to the row and its id is positive.
                if (repo.GetRowsInProjectSetting(Convert.ToInt64(deleteRowId.Id)) == 0 && Convert.ToInt64(deleteRowId.Id) > 0)
                {
                    repo.DeleteRowsLoc(Convert.ToInt64(deleteRowId.Id));
                    repo.DeleteRows(Convert.ToInt64(deleteRowId.Id));
                }
            }
            result.Passed = true;
            result.Message = value.rowid.ToString();
            return result;
        }

        /// <summary>
        /// Message is the column's activity count followed by a semicolon. When the count is above
        /// zero, the resource text saying deletion is not possible follows, for example "3;" plus
        /// that text, while zero gives "0;". Passed is always true.
        /// </summary>
        [WebMethod]
        public static AjaxData CheckColumn(string value)
        {
            var result = new AjaxData();
            KanbanRepository repo = new KanbanRepository();
            var columnByName = repo.GetColumnByName(value);
            var count = repo.GetActivitiesinColumn(columnByName.Id);
            result.Passed = true;
            if (count == 0)
            {
                result.Message = count.ToString() + ";";
            }
            else
            {
                result.Message = count.ToString() + ";" + Resources.ProjectManagementUI.Kanban_DeleteNotPosible;
            }
            return result;
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            base.Render(writer);
        }

        protected void PretragaKanban_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

        }

        /// <summary>
        /// Passing false to Redirect and then calling CompleteRequest skips the rest of the
        /// pipeline without the ThreadAbortException that a redirect which ends the response
        /// raises.
        /// </summary>
        protected void btnGantt_Click(object sender, EventArgs e)
        {

            Response.Redirect(getVirtualPath() + "/Pages/Gantt.aspx", false);
            Context.ApplicationInstance.CompleteRequest();
        }

        protected void btnActivity_Click(object sender, EventArgs e)
        {
            Response.Redirect(getVirtualPath() + "/Pages/ActivityList.aspx", false);
            Context.ApplicationInstance.CompleteRequest();
        }

        // method for get activity to view activity dialog
        [WebMethod]
        public static AjaxData GetActivitiesById(string taskId)
        {
            // Builds a DataSet of six named tables and returns it as Json.NET text in Message.
            // Only the "data" table receives a row; the other tables are sent with their columns
            // but no rows, and projUsers has no columns.
            var result = new AjaxData();
            ActivityRepository actRepo = new ActivityRepository();
            ProjectRepository projRepo = new ProjectRepository();
            UserRepository userRepo = new UserRepository();
            DataSet taskData = new DataSet();

            DataTable dataTable = new DataTable();
            DataTable userActivity = new DataTable();
            DataTable resourceActivity = new DataTable();
            DataTable documentsActivity = new DataTable();
            DataTable subActivity = new DataTable();
            DataTable projUserActivity = new DataTable();

            taskData.Tables.Add(dataTable);
            taskData.Tables.Add(userActivity);
            taskData.Tables.Add(resourceActivity);
            taskData.Tables.Add(documentsActivity);
            taskData.Tables.Add(subActivity);
            taskData.Tables.Add(projUserActivity);

            dataTable.Columns.Add("Id");
            dataTable.Columns.Add("Name");
            dataTable.Columns.Add("Description");
            dataTable.Columns.Add("StartDate");
            dataTable.Columns.Add("EndDate");
            dataTable.Columns.Add("Duration");
            dataTable.Columns.Add("WorkingFund");
            dataTable.Columns.Add("Price");
            dataTable.Columns.Add("ParentId");
            dataTable.Columns.Add("PriorityId");
            dataTable.Columns.Add("Progress");
            dataTable.Columns.Add("EstimatedTimeHours");
            dataTable.Columns.Add("EstimatedTimeMinutes");
            dataTable.Columns.Add("Activated");
            dataTable.Columns.Add("DateCreated");
            dataTable.Columns.Add("CreatedBy");
            dataTable.Columns.Add("DeactivationDate");
            dataTable.Columns.Add("ProjectId");
            dataTable.Columns.Add("CurrencyId");
            dataTable.Columns.Add("OrdinalNumber");
            dataTable.Columns.Add("IsClosed");
            dataTable.Columns.Add("IsMilestone");
            dataTable.Columns.Add("SolveDate");
            dataTable.Columns.Add("DateUpdated");
            dataTable.Columns.Add("UpdatedBy");
            dataTable.Columns.Add("Prioritet");
            dataTable.Columns.Add("CreatedByName");
            dataTable.Columns.Add("CurrencyName");
            dataTable.Columns.Add("UpdatedByName");
            userActivity.Columns.Add("Id");
            userActivity.Columns.Add("ActivityId");
            userActivity.Columns.Add("UserId");
            userActivity.Columns.Add("IdRole");
            userActivity.Columns.Add("Role");
            userActivity.Columns.Add("Name");
            resourceActivity.Columns.Add("Id");
            resourceActivity.Columns.Add("Name");
            resourceActivity.Columns.Add("ProjectResourceId");
            resourceActivity.Columns.Add("ResourceDescription");
            resourceActivity.Columns.Add("ActivityId");
            resourceActivity.Columns.Add("DateCreated");
            resourceActivity.Columns.Add("CreatedBy");
            resourceActivity.Columns.Add("DeactivationDate");
            resourceActivity.Columns.Add("Allocation");
            resourceActivity.Columns.Add("Amount");
            resourceActivity.Columns.Add("ValueResource");
            resourceActivity.Columns.Add("Cost");
            resourceActivity.Columns.Add("DateUpdated");
            resourceActivity.Columns.Add("UpdatedBy");
            resourceActivity.Columns.Add("UnitPrice");
            subActivity.Columns.Add("Id");
            subActivity.Columns.Add("Name");
            subActivity.Columns.Add("Description");
            subActivity.Columns.Add("StartDate");
            subActivity.Columns.Add("EndDate");
            subActivity.Columns.Add("Duration");
            subActivity.Columns.Add("WorkingFund");
            subActivity.Columns.Add("Price");
            subActivity.Columns.Add("ParentId");
            subActivity.Columns.Add("PriorityId");
            subActivity.Columns.Add("Progress");
            subActivity.Columns.Add("EstimatedTimeHours");
            subActivity.Columns.Add("EstimatedTimeMinutes");
            subActivity.Columns.Add("Activated");
            subActivity.Columns.Add("DateCreated");
            subActivity.Columns.Add("CreatedBy");
            subActivity.Columns.Add("DeactivationDate");
            subActivity.Columns.Add("ProjectId");
            subActivity.Columns.Add("CurrencyId");
            subActivity.Columns.Add("OrdinalNumber");
            subActivity.Columns.Add("IsClosed");
            subActivity.Columns.Add("IsMilestone");
            subActivity.Columns.Add("SolveDate");
            subActivity.Columns.Add("DateUpdated");
            subActivity.Columns.Add("UpdatedBy");
            documentsActivity.Columns.Add("Id");
            documentsActivity.Columns.Add("DocumentName");
            documentsActivity.Columns.Add("ActivityId");
            documentsActivity.Columns.Add("OriginId");
            documentsActivity.Columns.Add("UploadType");
            documentsActivity.Columns.Add("DateCreated");
            documentsActivity.Columns.Add("CreatedBy");
            documentsActivity.Columns.Add("DeactivationDate");
            documentsActivity.Columns.Add("Description");
            documentsActivity.Columns.Add("FileName");
            documentsActivity.Columns.Add("FilePath");
            taskData.Tables[0].TableName = "data";
            taskData.Tables[1].TableName = "actUsers";
            taskData.Tables[2].TableName = "actResorces";
            taskData.Tables[3].TableName = "actdocuments";
            taskData.Tables[4].TableName = "actSubact";
            taskData.Tables[5].TableName = "projUsers";


            // A null id converts to 0 and a non-numeric id throws and is caught as 0. Both lead to
            // Passed false with "Error".
            long parsedTaskId = 0;
            try
            {
                parsedTaskId = Convert.ToInt64(taskId);
            }
            catch { parsedTaskId = 0; }
            if (parsedTaskId > 0)
            {

                Activity act = actRepo.GetById(parsedTaskId);
                var project = projRepo.GetById(act.ProjectId);

                StringBuilder ssb = new StringBuilder();

                string selectedTaskStartDate = act.StartDate.Year.ToString() + "-" + act.StartDate.Month.ToString().PadLeft(2, '0') + "-" + act.StartDate.Day.ToString().PadLeft(2, '0');
                DateTime datumEnd = act.EndDate;
                string selectedTaskLength = "";
                string selectedTaskEndDate = "";
                string selectedTaskSolveDate = "";
                DateTime datumStart = act.StartDate;
                TimeSpan duzinaSata = datumEnd.Subtract(datumStart);
                // Duration is the number of whole days between start and end, with at least "1".
                // For example, a start on day 3 and an end on day 7 give "4", and a same-day task
                // gives "1".
                if (duzinaSata.Days > 0)
                {
                    selectedTaskLength = (act.EndDate - act.StartDate).Days.ToString();
                }
                else
                {
                    selectedTaskLength = "1";
                }

                DateTime endDate = act.EndDate;
                // Dates are written as year-month-day with zero-padded month and day, so month 3
                // and day 5 become "03" and "05".
                selectedTaskEndDate = endDate.Year.ToString() + "-" + endDate.Month.ToString().PadLeft(2, '0') + "-" + endDate.Day.ToString().PadLeft(2, '0');
                if (act.SolveDate.HasValue)
                {
                    selectedTaskSolveDate = act.SolveDate.Value.Year.ToString() + "-" + act.SolveDate.Value.Month.ToString().PadLeft(2, '0') + "-" + act.SolveDate.Value.Day.ToString().PadLeft(2, '0');
                }
                else
                {
                    selectedTaskSolveDate = "";
                }

                // Dividing by 100 and multiplying by 100 gives back the original progress.
                // Convert.ToInt32 then rounds to even, so 37.6 gives 38 and 42.5 gives 42.
                var progressValue = Convert.ToDecimal(act.Progress, System.Globalization.CultureInfo.InvariantCulture);
                var hundred = Convert.ToDecimal(100, System.Globalization.CultureInfo.InvariantCulture);
                var ratio = progressValue != 0 ? progressValue / hundred : 0;
                var percent = ratio * 100;
                var percentInt = Convert.ToInt32(percent);
                var progressText = percentInt.ToString().Replace(",", ".");

                DataRow newData = dataTable.NewRow();
                // DataRow lookup falls back to a case-insensitive match, so "id" fills the "Id"
                // column.
                newData["id"] = act.Id;
                newData["Name"] = act.Name.ToString();
                newData["Description"] = act.Description.ToString();
                newData["StartDate"] = selectedTaskStartDate;
                newData["EndDate"] = selectedTaskEndDate;
                newData["Duration"] = selectedTaskLength;
                newData["WorkingFund"] = act.WorkingFund;
                newData["Price"] = act.Price;
                newData["ParentId"] = act.ParentId;
                newData["PriorityId"] = act.PriorityId;
                newData["Progress"] = progressText;
                newData["EstimatedTimeHours"] = act.EstimatedTimeHours;
                newData["EstimatedTimeMinutes"] = act.EstimatedTimeMinutes;
                newData["Activated"] = act.Activated;
                newData["DateCreated"] = act.DateCreated;
                newData["CreatedBy"] = act.CreatedBy;
                newData["ProjectId"] = act.ProjectId;
                newData["CurrencyId"] = act.CurrencyId;
                newData["OrdinalNumber"] = act.OrdinalNumber;
                newData["IsClosed"] = act.IsClosed;
                newData["IsMilestone"] = act.IsMilestone;
                newData["SolveDate"] = selectedTaskSolveDate;
                // Formatting and reparsing drops the fractional seconds from DateUpdated.
                newData["DateUpdated"] = Convert.ToDateTime(act.DateUpdated.ToString("yyyy-MM-dd HH:mm:ss"));
                newData["UpdatedBy"] = act.UpdatedBy;

                // A PriorityId other than 1, 2 or 3 leaves Prioritet as DBNull.
                switch (act.PriorityId)
                {
                    case 1:
                        newData["Prioritet"] = visokprioritet;
                        break;
                    case 2:
                        newData["Prioritet"] = nizakprioritet;
                        break;
                    case 3:
                        newData["Prioritet"] = srednjiprioritet;
                        break;
                    default:
                        break;

                }


                // (04.10.2018.) Dodati dva podatka za modal:
                // 1. korisnik koji je izvrsio promenu
                // 2. datum kada je izvrsena promena
                var UpdatedBy = userRepo.GetById(act.UpdatedBy);
                // The updater and creator names fall back to an empty string when the user lookup
                // returns null.
                if (UpdatedBy != null)
                {
                    newData["UpdatedByName"] = UpdatedBy.Name;
                }
                else
                {
                    newData["UpdatedByName"] = string.Empty;
                }
                var CreatedBy = userRepo.GetById(act.CreatedBy);
                if (CreatedBy != null)
                {
                    newData["CreatedByName"] = CreatedBy.Name;
                }
                else
                {
                    newData["CreatedByName"] = string.Empty;
                }
                newData["CurrencyName"] = act.Currency.Code;

                dataTable.Rows.Add(newData);

                result.Passed = true;
                result.Message = JsonConvert.SerializeObject(taskData);

            }
            else
            {
                result.Passed = false;
                result.Message = "Error";
            }
            return result;
        }


    }
}
