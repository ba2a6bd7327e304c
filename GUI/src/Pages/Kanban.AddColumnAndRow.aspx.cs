/*
 * Two page methods add a kanban column or row for a project, and a private helper fills the
 * currency and priority combo boxes. A column or row is looked up by its label with spaces removed
 * and created globally if absent. Localized copies are then written for every language, but only
 * when none exists for the requested language. The item is then linked to the project through
 * KanbanProjectSetting records. AddColumn returns the column's project settings as a
 * JSON-serialized DataTable, while AddRow returns only a status. Each write step runs in its own
 * TransactionScope, so earlier steps stay committed when a later one fails.
 */
using GUI.Shared;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using Utilities.IO;
using System.Transactions;
using static Repository.KanbanRepository;
using Telerik.Web.UI;
using Newtonsoft.Json;
using System.Data.Entity;
using static Repository.ContractRepository;
using System.Web.Services;
using GUI.Helpers;

namespace GUI.Pages
{
    public partial class Kanban : BasePage
    {
        /// <summary>
        /// Builds the reply table first, so every path that reaches the end returns the same
        /// six-field shape, even when no settings match.
        /// </summary>
        [WebMethod]
        public static AjaxData AddColumn(KanbanSettingDto value, string language)
        {
            KanbanRepository repository = new KanbanRepository();
            AjaxData result = new AjaxData();
            DataTable dt = new DataTable();
            dt.Columns.Add("id");
            dt.Columns.Add("label");
            dt.Columns.Add("nameId");
            dt.Columns.Add("css");
            dt.Columns.Add("ordinalnumber");
            dt.Columns.Add("colorname");

            // An unmatched hex colour gives null here, and every colour assignment below then
            // falls back to colour id 1.
            KanbanColor boja = repository.GetByColorValue(value.hexBoja);

            KanbanColumn addedColumn = new KanbanColumn();

            if (repository.GetColumnByName(Regex.Replace(value.kolona.ToString(), " ", "")) == null)
            {
                KanbanColumn columns = new KanbanColumn();
                columns.Name = Regex.Replace(value.kolona.ToString(), " ", "");
                columns.Description = value.kolona.ToString();
                if (boja != null)
                {
                    columns.ColumnColor = boja.Id;
                }
                else
                {
                    columns.ColumnColor = 1;
                }
                columns.DateCreated = DateTime.Now;
                columns.CreatedBy = Convert.ToInt64(value.user);

                // A failed save here is only logged, and execution carries on to the localization
                // and project steps.
                using (var executionScope = new TransactionScope())
                {
                    try
                    {
                        GenericRepository<KanbanColumn> kolonarepo = new GenericRepository<KanbanColumn>();
                        kolonarepo.Save(columns);
                        executionScope.Complete();
                    }
                    catch (Exception e)
                    {
                        Logger.LogException(e);
                        executionScope.Dispose();
                    }
                }

                List<Language> listOfLanguages = repository.GetAll();

                // Re-reads the column by name to obtain the id assigned on save, which becomes the
                // ParentId of the localized rows and the ColumnId of the settings.
                addedColumn = repository.GetColumnByName(Regex.Replace(value.kolona.ToString(), " ", ""));

                using (var executionScope = new TransactionScope())
                {
                    try
                    {
                        GenericRepository<KanbanColumnsLocalized> kolonarepo = new GenericRepository<KanbanColumnsLocalized>();
                        List<KanbanColumnsLocalized> list = kolonarepo.GetAll();
                        // Checks only the requested language; if that entry is missing, one
                        // localized row per language from repository.GetAll is inserted, all with
                        // the same untranslated text.
                        var existingCountry = list.Find(p => p.ParentId == columns.Id && p.LanguageCode == value.language);

                        if (existingCountry == null)
                        {
                            foreach (Language l in listOfLanguages)
                            {
                                KanbanColumnsLocalized kn = new KanbanColumnsLocalized();
                                kn.LanguageCode = l.Code;
                                kn.Name = Regex.Replace(value.kolona.ToString(), " ", "");
                                kn.Description = value.kolona.ToString();
                                kn.ParentId = addedColumn.Id;
                                kolonarepo.Save(kn);
                            }
                        }
                        executionScope.Complete();
                    }
                    catch (Exception e)
                    {
                        Logger.LogException(e);
                        executionScope.Dispose();
                    }
                }
            }
            else
            {
                // The column already exists globally, so only its localized entries are ensured,
                // using the same rule as above.
                addedColumn = repository.GetColumnByName(Regex.Replace(value.kolona.ToString(), " ", ""));

                List<Language> listOfLanguages = repository.GetAll();

                using (var executionScope = new TransactionScope())
                {
                    try
                    {
                        GenericRepository<KanbanColumnsLocalized> kolonarepo = new GenericRepository<KanbanColumnsLocalized>();
                        List<KanbanColumnsLocalized> list = kolonarepo.GetAll();
                        var existingCountry = list.Find(p => p.ParentId == addedColumn.Id && p.LanguageCode == value.language);

                        if (existingCountry == null)
                        {
                            foreach (Language l in listOfLanguages)
                            {
                                KanbanColumnsLocalized kn = new KanbanColumnsLocalized();
                                kn.LanguageCode = l.Code;
                                kn.Name = Regex.Replace(value.kolona.ToString(), " ", "");
                                kn.Description = value.kolona.ToString();
                                kn.ParentId = addedColumn.Id;
                                kolonarepo.Save(kn);
                            }
                        }
                        executionScope.Complete();
                    }
                    catch (Exception e)
                    {
                        Logger.LogException(e);
                        executionScope.Dispose();
                    }
                }
            }

            // The ordinal is fetched once and shared by the base setting and every per-row setting
            // of this column.
            int ordinalnumberToFill = repository.GetKanbanKolumnOrdinalNumberByProject(Convert.ToInt64(value.projekatId));
            // When the project already has a setting for this column, no settings are written, and
            // the method only returns the existing data.
            bool exist = repository.GetKanbanProjectSettingByColumnId(Convert.ToInt64(value.projekatId), addedColumn.Id);
            if (!exist)
            {
            KanbanProjectSetting setting = new KanbanProjectSetting();
            setting.ProjectId = Convert.ToInt64(value.projekatId);
            setting.ColumnId = addedColumn.Id;
            // The base setting carries row id 0 and row ordinal 0, separate from the per-row
            // settings created further down.
            setting.kanbanrowId = 0;

            if (boja != null)
            {
                    setting.ColumnColor = boja.Id;
            }
            else
            {
                    setting.ColumnColor = 1;
            }

            setting.DateCreated = DateTime.Now;
            setting.CreatedBy = Convert.ToInt64(value.user);
            setting.ColumnOrdinalNumber = ordinalnumberToFill;
            setting.RowOrdinalNumber = 0;
                using (var executionScope = new TransactionScope())
                {
                    try
                    {
                        GenericRepository<KanbanProjectSetting> repo = new GenericRepository<KanbanProjectSetting>();
                        repo.Save(setting);
                        executionScope.Complete();
                    }
                    catch (Exception e)
                    {
                        // Unlike the global column save, a failure here stops the method with
                        // Passed false and no table.
                        Logger.LogException(e);
                        executionScope.Dispose();
                        result.Passed = false;
                        return result;
                    }
                }
            }

            // Fetched again by name; its Id selects which project settings go into the reply.
            KanbanColumn column = repository.GetColumnByName(Regex.Replace(value.kolona.ToString(), " ", ""));

            // Lists the project's rows in the language held on the DTO; each one gets its own cell
            // setting for the new column.
            List<KanbanActivityRowsLocalized> projectRows = repository.GetKanbanProjectRowsAll(Convert.ToInt64(value.projekatId), value.language);

            // Per-row settings are added only when the base setting was just created. For example,
            // a project with rows A and B gets two settings sharing the column ordinal, each
            // taking its row's ordinal from the repository. If one save fails, the method returns
            // Passed false, and settings saved before it remain.
            if (!exist && projectRows.Count> 0) {
                foreach (KanbanActivityRowsLocalized row in projectRows)
                {
                    KanbanProjectSetting setting2 = new KanbanProjectSetting();
                    setting2.ProjectId = Convert.ToInt64(value.projekatId);
                    setting2.ColumnId = addedColumn.Id;
                    setting2.kanbanrowId = row.id;
                    setting2.ColumnOrdinalNumber = ordinalnumberToFill;
                    setting2.RowOrdinalNumber = repository.GetKanbanRowOrdinalNumberByProjectAndRow(Convert.ToInt64(value.projekatId), row.id);

                    if (boja != null)
                    {
                        setting2.ColumnColor = boja.Id;
                    }
                    else
                    {
                        setting2.ColumnColor = 1;
                    }

                    setting2.DateCreated = DateTime.Now;
                    setting2.CreatedBy = Convert.ToInt64(value.user);

                    using (var executionScope = new TransactionScope())
                    {
                        try
                        {
                            GenericRepository<KanbanProjectSetting> repo2 = new GenericRepository<KanbanProjectSetting>();
                            repo2.Save(setting2);
                            executionScope.Complete();
                        }
                        catch (Exception e)
                        {
                            Logger.LogException(e);
                            executionScope.Dispose();
                            result.Passed = false;
                            return result;
                        }
                    }
                }
            }

            // Uses the separate language parameter rather than value.language and keeps only
            // settings of the added column, so the table gets one row per matching setting.
            List<KanbanProjectSettingLocalized> svesvekanban = repository.GetAllSettingsForProject(Convert.ToInt64(value.projekatId), language, Convert.ToInt64(value.user));

            foreach (KanbanProjectSettingLocalized k in svesvekanban)
            {
                if (k.columnid == column.Id)
                {
                    DataRow dr = dt.NewRow();
                    // DataTable column lookup ignores case, so "Id" fills the "id" column; the
                    // value is the lower-cased space-free column name.
                    dr["Id"] = k.columnname.ToLower();
                    dr["label"] = k.columndescriptionlocalized;
                    dr["nameId"] = k.columnid;
                    dr["css"] = k.colorname;
                    dr["ordinalnumber"] = k.ordinalnumber;
                    dr["colorname"] = k.columncolor;
                    dt.Rows.Add(dr);
                }
            }
            result.Passed = true;
            // Newtonsoft serializes a DataTable as an array of objects keyed by the six column
            // names, and the client receives that array in Message.
            result.Message = JsonConvert.SerializeObject(dt);
            return result;
        }

        /// <summary>
        /// Mirrors AddColumn for rows. It attaches the row to the project by creating one cell
        /// setting per column of the project's default row.
        /// </summary>
        [WebMethod]
        public static AjaxData AddRow(RowSettingDto value, string language)
        {
            KanbanRepository repository = new KanbanRepository();
            AjaxData result = new AjaxData();

            KanbanColor boja = repository.GetByColorValue(value.hexBoja);

            KanbanRow addedRow = new KanbanRow();

            // The same space-stripping rule is applied, so "High Priority" is stored and looked up
            // as "HighPriority".
            if (repository.GetRowByName(Regex.Replace(value.row.ToString(), " ", "")) == null)
            {
                KanbanRow row = new KanbanRow();
                row.Name = Regex.Replace(value.row.ToString(), " ", "");
                row.Description = value.row.ToString();
                if (boja != null)
                {
                    row.RowColor = boja.Id;
                }
                else
                {
                    row.RowColor = 1;
                }
                row.DateCreated = DateTime.Now;
                row.CreatedBy = Convert.ToInt64(value.user);

                using (var executionScope = new TransactionScope())
                {
                    try
                    {
                        GenericRepository<KanbanRow> repo = new GenericRepository<KanbanRow>();
                        repo.Save(row);
                        executionScope.Complete();
                    }
                    catch (Exception e)
                    {
                        // The failure is logged without ending the call, so the row lookup below
                        // runs anyway.
                        Logger.LogException(e);
                        executionScope.Dispose();
                    }
                }

                List<Language> listOfLanguages = repository.GetAll();

                addedRow = repository.GetRowByName(Regex.Replace(value.row.ToString(), " ", ""));

                using (var executionScope = new TransactionScope())
                {
                    try
                    {
                        GenericRepository<KanbanRowsLocalized> kolonarepo = new GenericRepository<KanbanRowsLocalized>();
                        List<KanbanRowsLocalized> list = kolonarepo.GetAll();
                        // Localized rows are created for all languages only when none exists for
                        // the requested language on this row id.
                        var existingCountry = list.Find(p => p.ParentId == addedRow.Id && p.LanguageCode == value.language);

                        if (existingCountry == null)
                        {
                            foreach (Language l in listOfLanguages)
                            {
                                KanbanRowsLocalized kn = new KanbanRowsLocalized();
                                kn.LanguageCode = l.Code;
                                kn.Name = Regex.Replace(value.row.ToString(), " ", "");
                                kn.Description = value.row.ToString();
                                kn.ParentId = addedRow.Id;
                                kolonarepo.Save(kn);
                            }
                        }
                        executionScope.Complete();
                    }
                    catch (Exception e)
                    {
                        Logger.LogException(e);
                        executionScope.Dispose();
                    }
                }
            }
            else
            {
                // The row already exists globally, so only its localized entries are ensured.
                addedRow = repository.GetRowByName(Regex.Replace(value.row.ToString(), " ", ""));

                List<Language> listOfLanguages = repository.GetAll();

                using (var executionScope = new TransactionScope())
                {
                    try
                    {
                        GenericRepository<KanbanRowsLocalized> kolonarepo = new GenericRepository<KanbanRowsLocalized>();
                        List<KanbanRowsLocalized> list = kolonarepo.GetAll();
                        var existingCountry = list.Find(p => p.ParentId == addedRow.Id && p.LanguageCode == value.language);

                        if (existingCountry == null)
                        {
                            foreach (Language l in listOfLanguages)
                            {
                                KanbanRowsLocalized kn = new KanbanRowsLocalized();
                                kn.LanguageCode = l.Code;
                                kn.Name = Regex.Replace(value.row.ToString(), " ", "");
                                kn.Description = value.row.ToString();
                                kn.ParentId = addedRow.Id;
                                kolonarepo.Save(kn);
                            }
                        }
                        executionScope.Complete();
                    }
                    catch (Exception e)
                    {
                        Logger.LogException(e);
                        executionScope.Dispose();
                    }
                }
            }

            // Checks whether the project already links this row; the row is re-read by name on the
            // next line before its Id is used again.
            bool exist = repository.GetKanbanProjectSettingByRowId(Convert.ToInt64(value.projekatId), addedRow.Id);
            addedRow = repository.GetRowByName(Regex.Replace(value.row.ToString(), " ", ""));
            if (!exist)
            {

            // The project's default-row settings supply the columns. Each new setting copies that
            // setting's column id, colour id and column ordinal, and all of them share one new row
            // ordinal.
            List<KanbanProjectSettingLocalized> allSettings = repository.GetAllSettingsForProjectDeafultRow(Convert.ToInt64(value.projekatId), language, Convert.ToInt64(value.user));

                int ordinalnumbertofill = repository.GetKanbanRowOrdinalNumberByProject(Convert.ToInt64(value.projekatId));

                // With no default-row settings, nothing is linked, yet the call still reports
                // Passed true.
                if (allSettings.Count > 0)
                {
                    foreach (KanbanProjectSettingLocalized k in allSettings)
                    {
                        KanbanProjectSetting setting = new KanbanProjectSetting();
                        setting.ProjectId = Convert.ToInt64(value.projekatId);
                        setting.kanbanrowId = addedRow.Id;
                        setting.ColumnId = k.columnid;
                        setting.ColumnColor = k.colorid;
                        setting.DateCreated = DateTime.Now;
                        setting.CreatedBy = Convert.ToInt64(value.user);
                        setting.ColumnOrdinalNumber = k.ordinalnumber;
                        setting.RowOrdinalNumber = ordinalnumbertofill;
                        using (var executionScope = new TransactionScope())
                        {
                            try
                            {
                                GenericRepository<KanbanProjectSetting> repo2 = new GenericRepository<KanbanProjectSetting>();
                                repo2.Save(setting);
                                executionScope.Complete();
                            }
                            catch (Exception e)
                            {
                                // Failures in this loop are only logged; the remaining columns are
                                // still attempted, and the result stays Passed true.
                                Logger.LogException(e);
                                executionScope.Dispose();
                            }
                        }
                    }
                }
            }
            result.Passed = true;
            // Returns a fixed message and no layout data, unlike AddColumn, which returns its
            // settings table.
            result.Message = "Novi red";
            return result;
        }

        /// <summary>
        /// Fills the currency and priority drop-downs through GuiHelpers; the repository's currency
        /// list is read with GetAll(false) before the combos are set.
        /// </summary>
        private void RefreshCombos()
        {
            GenericRepository<Currency> repoCurrency = new GenericRepository<Currency>(LoggedUser);
            List<Currency> lstCurrency = repoCurrency.GetAll(false);
            GuiHelpers.SetCurrencyComboBox(ddlCurrency);

            GuiHelpers.SetPriorityComboBox(ddlPriority);
        }

    }
}
