/*
 * Handles Kanban board edits sent from the browser: moving cards between columns, rows and the
 * backlog, hiding columns, and reordering rows and columns. The static web methods parse either a
 * delimited string (split on '#' or ';') or posted DTO lists. They resolve columns, rows and card
 * placements through KanbanRepository, save KanbanProjectActivity or settings entities through
 * GenericRepository inside TransactionScope blocks, and return an AjaxData whose Passed and
 * Message the client reads. A card's place on the board is its KanbanProjectActivity record, keyed
 * by activity id, whose OrdinalNumber is a 1-based position; sending a card to the backlog deletes
 * that record. The instance loaders at the top read currentProject, LoggedUser and
 * Session["lang"], so they need a loaded page and a session that holds a language.
 */
using GUI.Helpers;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.Services;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Utilities.IO;

namespace GUI.Pages
{
    public partial class Kanban : Shared.BasePage
    {
        /// <summary>
        /// For each column setting of the current project, language and user, builds a div holding
        /// a checkbox and its label. The checkbox's change handler reports the project, the user,
        /// the column id and the new checked state.
        /// </summary>
        private void UcitajUserKolone()
        {
            var repo = new KanbanRepository();
            // Session["lang"] must be set; ToString on a missing session entry throws
            // NullReferenceException before any control is built.
            var koloneLocalized = repo.GetAllSettingsForProject(currentProject.Id, Session["lang"].ToString(), LoggedUser.Id);
            foreach (var kol in koloneLocalized)
            {
                HtmlGenericControl div = new HtmlGenericControl("DIV");
                div.ID = kol.columnname + "_showhide";
                div.Attributes.Add("class", "input-group");

                HtmlGenericControl input = new HtmlGenericControl("INPUT");
                input.ID = kol.columnname + "_input";
                input.Attributes.Add("type", "checkbox");
                input.Attributes.Add("value", kol.columnid.ToString());
                // For project 5, user 7 and column 3 this renders
                // onchange="javascript:updateBase(5,7,3,this.checked)", so the browser sends the
                // checkbox state itself as the hide flag.
                input.Attributes.Add("onchange", "javascript:updateBase(" + currentProject.Id.ToString() + "," + LoggedUser.Id.ToString() + "," + kol.columnid.ToString() + ",this.checked)");
                // The checked attribute is added only when the column is hidden, and its value is
                // the text True; browsers treat the attribute's presence as checked, so a ticked
                // box means hidden.
                if (kol.hide)
                {
                    input.Attributes.Add("checked", kol.hide.ToString());
                }
                div.Controls.Add(input);

                HtmlGenericControl lbl = new HtmlGenericControl("LABEL");
                // The localized description is assigned as inner HTML, so it is emitted as markup
                // rather than encoded text.
                lbl.InnerHtml = kol.columndescriptionlocalized;
                lbl.Attributes.Add("for", kol.columnname + "_input");
                div.Controls.Add(lbl);
            }
        }

        /// <summary>
        /// Queries the column settings for the current project, language and user and counts them
        /// by enumerating the result; the loop runs once per setting and has an empty body.
        /// </summary>
        private void UcitajPozicijeKolona()
        {
            var repo = new KanbanRepository();
            var koloneLocalized = repo.GetAllSettingsForProject(currentProject.Id, Session["lang"].ToString(), LoggedUser.Id);
            var br = koloneLocalized.Count();
            for (var i = 1; i <= br; i++)
            {
            }
        }

        private void UcitajKanbanKoloneBackLog()
        {
            var repo = new KanbanRepository();
            var koloneLocalized = repo.GetAllSettingsForProject(currentProject.Id, Session["lang"].ToString(), LoggedUser.Id);
            var br = koloneLocalized.Count();
            for (var i = 1; i <= br; i++)
            {
            }
        }

        /// <summary>
        /// Reads the active users of the current project and the session language; it needs the
        /// same session state as the other loaders.
        /// </summary>
        private void UcitajDodjeljene()
        {
            var korisnici = repoUser.GetAllActiveByProjectId(currentProject.Id);

            var repoKanban = new KanbanRepository();

            var lang = Session["lang"].ToString();
        }

        private void Ucitajkombo()
        {
        }

        private void UcitajKomboTasks()
        {
            new ActivityRepository().GetAllActiveByUserAndProjectId(LoggedUser.Id, currentProject.Id, false);
        }

        //Hide View
        [WebMethod(EnableSession = true)]
        public static AjaxData HideColumns(string value)
        {
            // Expects value as project#user#column#flag, for example 5#7#3#true; parts[1] is
            // skipped, and fewer than four fields throws IndexOutOfRangeException. EnableSession
            // lets GetSessionUser read the logged-in user.
            AjaxData response = new AjaxData();
            string[] parts = value.Split(new char[] { '#' });
            string projectId = parts[0];
            // The user id comes from the session rather than from the request string, so a caller
            // can change only its own column settings.
            string user = GetSessionUser().Id.ToString();
            string columnId = parts[2];
            string HideorShow = parts[3];

            //Load repositories
            KanbanRepository repoKanban = new KanbanRepository();

            //Find table in database
            KanbanColumn tasks = repoKanban.GetColumnById(Convert.ToInt64(columnId));
            // Upsert: an existing per-user setting has its Hide flag overwritten, otherwise a new
            // setting is built with the flag. Convert.ToBoolean accepts only true or false in any
            // letter case and throws FormatException on other text.
            KanbanUserProjectSetting model = repoKanban.GetUserSettingsForProjectColumn(Convert.ToInt64(projectId), Convert.ToInt64(user), Convert.ToInt64(columnId));
            if(model != null)
            {
                model.Hide = Convert.ToBoolean(HideorShow);
            }
            else
            {
                model = repoKanban.NewUserSettingForColumn(Convert.ToInt64(projectId), Convert.ToInt64(user), Convert.ToInt64(columnId), Convert.ToBoolean(HideorShow));
            }

            //CrudObject
            bool isSaved = false;
            // The save counts only if Complete runs; an exception skips Complete, so disposing the
            // scope rolls the transaction back, and the error is logged instead of thrown to the
            // client.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    var repo = new GenericRepository<KanbanUserProjectSetting>();
                    isSaved = repo.Save(model);
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    scope.Dispose();
                    Logger.LogException(ex);
                }
            }
            // Passed is false when Save returned false or threw.
            response.Passed = isSaved;
            // The message is the column name plus an action, e.g. Done;hide or Done;unhide. The
            // column looked up from the request must exist, because its Name is read here without
            // a null check.
            if (Convert.ToBoolean(HideorShow))
            {
                response.Message = tasks.Name + ";" + "hide";
            }
            else
            {
                response.Message = tasks.Name + ";" + "unhide";
            }

            return response;
        }

        /// <summary>
        /// Applies a single card drag. Value needs seven ';'-separated fields read by position:
        /// activity id; an int passed on as last; the new-side column id (0 means backlog); the
        /// old-side column id (0 means backlog); the 0-based drop index; the source column id used
        /// for closing gaps; and the target column id. Which of four paths runs depends on whether
        /// each side is 0 and whether the two are equal. When both sides are 0, or a needed record
        /// is missing, the new AjaxData is returned untouched.
        /// </summary>
        [WebMethod]
        public static AjaxData UpdateKanbanColumn(string value)
        {
            AjaxData response = new AjaxData();
            // Splitting on ';' means any field containing a semicolon shifts every later field.
            string[] parts = value.Split(new char[] { ';' });
            string columndescriptionlocalized = parts[0].ToString();
            string description = parts[1].ToString();
            string lastupdatedby = parts[2].ToString();
            string oldcolumnId = parts[3].ToString();
            string ordinalnumber = parts[4].ToString();
            string newcolumnId = parts[5].ToString();
            string dragnew = parts[6].ToString();


            //convert options
            long draggedActivityId = Convert.ToInt64(columndescriptionlocalized);
            // The fields go by position, not by the local names: parts[2] becomes noviid (the new
            // side) and parts[1] becomes last.
            long stariid = Convert.ToInt64(oldcolumnId);
            long noviid = Convert.ToInt64(lastupdatedby);
            int ordinalnum = Convert.ToInt32(ordinalnumber);
            int last = Convert.ToInt32(description);
            long backlogid = Convert.ToInt64(newcolumnId);
            long targetcolumnid = Convert.ToInt64(dragnew);


            string newcolumnname;
            string oldcolumnname;

            KanbanRepository repoKanban = new KanbanRepository();
            ActivityRepository repoActivities = new ActivityRepository();


            //drag from column to backlog
            if (stariid != 0 && noviid == 0 && stariid != noviid)
            {
                // Column to backlog: the placement record is deleted rather than moved, then
                // ReorderActivities closes the gap in the source column at the card's old ordinal.
                // With no placement nothing changes.
                KanbanProjectActivity placement = repoKanban.GetKanbanActivityForColumn(draggedActivityId);
                int oldcolordnum;
                long Projid;
                if (placement != null)
                {
                    oldcolordnum = placement.OrdinalNumber;
                    Projid = placement.ProjectId;

                    repoKanban.DeleteActivity(draggedActivityId);

                    var repomin1 = repoKanban.ReorderActivities(backlogid, Projid, oldcolordnum);

                    oldcolumnname = repoKanban.GetColumnById(backlogid).Name;

                    response.Passed = true;
                    // Message fields are old side, old column name, reorder result, three blank
                    // fields and the card id, e.g. 4;Doing;…; ; ; ;123.
                    response.Message = stariid.ToString() + ";" + oldcolumnname + ";" + repomin1.ToString() + "; ; ; ;" + draggedActivityId.ToString();
                }
            }
            //from colum to other colum
            else if (noviid != 0 && stariid != 0 && stariid != noviid)
            {
                // Column to column: the card is moved to the target at the new ordinal, a slot is
                // opened there, and then the first gap in the source column is closed, in that
                // order.
                var draggedActivity = repoActivities.GetById(draggedActivityId);

                if (draggedActivity != null)
                {
                    // The client index is 0-based and ordinals are 1-based, so a drop at index 2
                    // stores ordinal 3.
                    int colnum = ordinalnum + 1;

                    long ProjetId = draggedActivity.ProjectId;
                    long datacolumn = targetcolumnid;
                    repoKanban.MoveActivityToColumn(draggedActivity.Id, ProjetId, colnum, datacolumn, last);

                    long activityId = draggedActivity.Id;

                    //PREMETA U OVU KOLONU
                    var repomin = repoKanban.OpenSlotInColumn(targetcolumnid, activityId, ProjetId, colnum);


                    //ovo je vezano za stariColumn
                    var repomin2 = repoKanban.CloseFirstGapInColumn(backlogid, ProjetId);


                    // Both column ids must resolve to columns, since their names are read without
                    // null checks.
                    newcolumnname = repoKanban.GetColumnById(targetcolumnid).Name;
                    oldcolumnname = repoKanban.GetColumnById(backlogid).Name;

                    response.Passed = true;
                    // Seven fields: old side, old name, source reorder result, new side, new name,
                    // target reorder result and card id.
                    response.Message = stariid.ToString() + ";" + oldcolumnname + ";" + repomin2.ToString() + ";" + noviid.ToString() + ";" + newcolumnname + ";" + repomin.ToString() + ";" + draggedActivity.Id.ToString();
                }
            }
            //samo drag from backlog
            else if (stariid == 0 && noviid != 0 && stariid != noviid)
            {
                // Backlog to column: the card is saved into the target column and a slot is opened
                // at the drop position. Only the target column is adjusted, so the old-column
                // fields of the message stay blank.
                var draggedActivity = repoActivities.GetById(draggedActivityId);

                if (draggedActivity != null)
                {
                    int colnum = ordinalnum + 1;

                    long ProjetId = draggedActivity.ProjectId;
                    long columnId = targetcolumnid;
                    repoKanban.SaveActivityToColumn(draggedActivity.Id, ProjetId, colnum, columnId, last);

                    long activityId = draggedActivity.Id;

                    //PREMETA U OVU KOLONU
                    var repomin = repoKanban.OpenSlotInColumn(targetcolumnid, activityId, ProjetId, colnum);

                    newcolumnname = repoKanban.GetColumnById(targetcolumnid).Name;

                    response.Passed = true;
                    response.Message = stariid.ToString() + "; ; ;" + noviid.ToString() + ";" + newcolumnname + ";" + repomin.ToString() + ";" + draggedActivity.Id.ToString();
                }
            }
            //samo drag unutar kolone

            else if (stariid == noviid && stariid != 0 && noviid != 0)
            {
                // Move within one column: both the activity and its placement must exist. The old
                // ordinal is read before any update, because MoveActivityWithinColumn needs the
                // start and end positions.
                var draggedActivity = repoActivities.GetById(draggedActivityId);

                var placement = repoKanban.GetKanbanActivityForColumn(draggedActivityId);
                // For example, a card at ordinal 2 dropped at index 4 is moved from 2 to 5.
                int colnum = ordinalnum + 1;
                if (draggedActivity != null && placement != null)
                {
                    int oldcolumnnumber = placement.OrdinalNumber;

                    long ProjetId = draggedActivity.ProjectId;
                    long columnId = targetcolumnid;
                    repoKanban.UpdateActivityPlacementAudit(draggedActivity.Id, ProjetId, oldcolumnnumber, columnId, last);

                    repoKanban.MoveActivityWithinColumn(targetcolumnid, draggedActivity.Id, ProjetId, oldcolumnnumber, colnum);

                    response.Passed = true;
                    // Only the side markers are sent back, because no column names or counts
                    // change.
                    response.Message = stariid.ToString() + "; ; ;" + noviid.ToString() + "; ; ; ";
                }
            }


            // Paths that found no record, and the case where both sides are 0, return the AjaxData
            // as constructed.
            return response;
        }

        [WebMethod]
        public static AjaxData AddCard(string value)
        {
            // Expects column name;activity id;user id. The first two may carry the
            // MainContentPlaceHolder_Content_ prefix of the rendered control IDs, which is
            // stripped before lookup.
            AjaxData response = new AjaxData();
            string[] parts = value.Split(new char[] { ';' });
            string nodeId = parts[0].Replace("MainContentPlaceHolder_Content_", "");
            // After the prefix is stripped, the id must be numeric, or Convert.ToInt64 throws
            // FormatException.
            long elementId = Convert.ToInt64(parts[1].Replace("MainContentPlaceHolder_Content_", ""));

            //Load repositories
            KanbanRepository repo = new KanbanRepository();
            KanbanColumn moved = repo.GetColumnByName(nodeId);
            KanbanProjectActivity tasks = repo.GetKanbanActivityForColumn(elementId);
            // The card goes after the current last card: a column whose highest ordinal is 4 gets
            // the card at 5. Without a matching column the 0 fallback is never used, because
            // nothing is saved.
            int ColLocationOptions = moved != null ? repo.GetKanbanMaxColumnOrdinalNumber(moved.Id) : 0;
            // Only an existing placement is moved; an unknown column name or an activity without a
            // placement returns the default response.
            if (moved != null && tasks != null)
            {
                tasks.ColumnId = moved.Id;
                tasks.LastUpdatedDate = DateTime.Now;
                tasks.LastUpdatedBy = Convert.ToInt64(parts[2].ToString());
                tasks.OrdinalNumber = ColLocationOptions + 1;

                //CrudObject
                bool isSaved = false;
                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        var repo1 = new GenericRepository<KanbanProjectActivity>();
                        isSaved = repo1.Save(tasks);
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        scope.Dispose();
                        Logger.LogException(ex);
                    }
                }
                response.Passed = isSaved;
                // On success the message is the target column's name.
                response.Message = moved.Name;
            }
            return response;
        }


        [WebMethod]
        public static AjaxData AddCardToColumn(string value)
        {
            // Expects activity id;target column id;project id;user id. Either the existing
            // placement is moved to the end of the target column or a new one is created there,
            // and then the source column is renumbered.
            AjaxData response = new AjaxData();
            string[] parts = value.Split(new char[] { ';' });

            //Load repositories
            KanbanRepository repo = new KanbanRepository();
            KanbanProjectActivity MainColumn = new KanbanProjectActivity();
            // The source column id is captured before the placement is changed, because the
            // renumbering at the end needs it; it stays 0 when the card had no placement.
            KanbanProjectActivity tasks = repo.GetKanbanActivityForColumn(Convert.ToInt64(parts[0]));
            long stariColumnId = 0;
            if (tasks != null)
            {
                stariColumnId = tasks.ColumnId;
            }
            // The end position is read before the move. A card already in the target column counts
            // toward the maximum, so it lands one past its own previous end slot.
            int ColLocationOptions = repo.GetKanbanMaxColumnOrdinalNumber(Convert.ToInt64(parts[1]));
            bool isSaved = false;


            // Updating an existing placement keeps its project and creator; only the new-record
            // branch takes the project id from parts[2].
            if (tasks != null)
            {
                tasks.ColumnId = Convert.ToInt64(parts[1]);
                tasks.LastUpdatedDate = DateTime.Now;
                tasks.LastUpdatedBy = Convert.ToInt64(parts[3].ToString());
                tasks.OrdinalNumber = ColLocationOptions + 1;

                //CrudObject
                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        var repo1 = new GenericRepository<KanbanProjectActivity>();
                        isSaved = repo1.Save(tasks);
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        scope.Dispose();
                        Logger.LogException(ex);
                    }
                }
            }
            else
            {
                MainColumn.ActivityId = Convert.ToInt64(parts[0]);
                MainColumn.ColumnId = Convert.ToInt64(parts[1]);
                MainColumn.LastUpdatedDate = DateTime.Now;
                MainColumn.LastUpdatedBy = Convert.ToInt64(parts[3].ToString());
                MainColumn.OrdinalNumber = ColLocationOptions + 1;
                MainColumn.CreatedBy = Convert.ToInt64(parts[3].ToString());
                MainColumn.DateCreated = DateTime.Now;
                MainColumn.ProjectId = Convert.ToInt64(parts[2].ToString());

                //CrudObject
                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        var repo1 = new GenericRepository<KanbanProjectActivity>();
                        isSaved = repo1.Save(MainColumn);
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        scope.Dispose();
                        Logger.LogException(ex);
                    }
                }
            }

            // Renumbers what is left in the source column from 1 upward, in the order the
            // repository returns it. For example, ordinals 1,3,4 become 1,2,3. When the card had
            // no placement, the call is made with column id 0.
            var repored = repo.GetAllKanbanActivitiesForColumn(stariColumnId, Convert.ToInt64(parts[2]));
            for (int i = 0; i < repored.Count; i++)
            {
                var reorderActivities = repored[i];
                //sledecem reordujemo redosled
                reorderActivities.OrdinalNumber = i + 1;

                // Each renumbered card is saved in its own transaction, so one failure is logged
                // and the loop goes on, leaving a partially renumbered column.
                using (TransactionScope scope = new TransactionScope())
                {
                    try
                    {
                        var repo1 = new GenericRepository<KanbanProjectActivity>();
                        repo1.Save(reorderActivities);
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        scope.Dispose();
                        Logger.LogException(ex);
                    }
                }
            }
            // Passed reflects only the main save, not the renumbering saves; the message echoes
            // the target column id.
            response.Passed = isSaved;
            response.Message = parts[1].ToString();

            return response;
        }



        [WebMethod]
        public static AjaxData MoveCardsToColumns(MovedColumnsDto value, List<ColumnReorderedDto> ValueOrderedOld, List<ColumnReorderedDto> ValueOrderedNew)

        //moved value.id, value.before ValueOrderedNew
        {
            // Classifies a drag by comparing lower-cased column and row names on both sides, then
            // applies it. Existing placements are updated or new ones created with ordinal 0, and
            // the client-sent index lists set the final ordinals. The message is id;before;0;, for
            // example 42;17;0;.
            int status = 0;
            string content = "";
            AjaxData response = new AjaxData();

            KanbanRepository repo = new KanbanRepository();
            KanbanProjectActivity ReorderDraging = new KanbanProjectActivity();
            KanbanProjectActivity ReorderLeaving = new KanbanProjectActivity();


            //vraca naziv kolone
            string oldColumnId = "backlog";
            // The old side becomes the column's lower-cased name, or backlog. Any other name must
            // exist in the repository, or reading Name throws.
            if (value.staraKolona == "backlog")
            {
                oldColumnId = "backlog";
            }
            else
            {
                oldColumnId = repo.GetColumnByName(value.staraKolona).Name.ToLower();

            }

            //vraca naziv kolone
            string newColumnId = "";
            // A null new column leaves newColumnId empty, so the row-change tests below treat the
            // card as changing column.
            if (value.columnId != null)
            {
                if (value.columnId == "backlog")
                {
                    newColumnId = "backlog";
                }
                else
                {
                    newColumnId = repo.GetColumnByName(value.columnId).Name.ToLower();
                }

            }

            string rowoldcolumnname;
            string rownewcolumnname;


            // Old row id 0 stands for the default row and maps to the name default. Otherwise the
            // row must exist, and its name is lower-cased.
            if (value.stariRowId == "0")
            {
                var RowBools = repo.GetRowByName(value.stariRowId);
                rowoldcolumnname = "default";
            }
            else
            {

                rowoldcolumnname = repo.GetRowByName(value.stariRowId).Name.ToLower();
            }


            // A null new row gives an empty name, which differs from any old row name and so sends
            // the move into the row-change tests.
            if (value.rowId == null)
            {
                rownewcolumnname = "";
            }
            else
            {

                rownewcolumnname = repo.GetRowByName(value.rowId).Name.ToLower();
            }


            if (value.before != null)
            {
                var ReorderBefore1 = repo.GetKanbanActivityForColumn(Convert.ToInt64(value.before));
            }

            bool isSaved = false;
            string movecase = "";
            // The same-row tests compare the lower-cased old column name with the raw
            // value.columnId, so a same-column drop is recognised only when the client sends the
            // name in lower case.
            var ReorderMoved = repo.GetKanbanActivityForColumn(Convert.ToInt64(value.id));

            //ISTE KOLONE
            if (oldColumnId == value.columnId && rowoldcolumnname == rownewcolumnname)
            {
                //Za isti red I isti csrum
                if (oldColumnId != "backlog")
                {
                    // Backlog-to-backlog within one row leaves movecase empty, and the switch then
                    // does nothing.
                    movecase = "ReoredringToColumn";
                }
            }

            //ISTI RED DRUGA KOLONA
            else if (oldColumnId != value.columnId && rowoldcolumnname == rownewcolumnname)
            {
                if (oldColumnId == "backlog" && value.columnId != "backlog")
                {
                    movecase = "BacklogToColumn";
                }
                else if (oldColumnId != "backlog" && value.columnId == "backlog")
                {
                    movecase = "ColumnToBacklog";
                }
                else
                {
                    movecase = "ColumnToColumn";
                }

                //Za isti red A Druga kolona
                //kad predje u drugu kolonu za backlog handleaj posebno, dropuje and fetch
            }

            //PROMENA REDA ISTA KOLONA
            if (oldColumnId == newColumnId && rowoldcolumnname != rownewcolumnname)
            {
                // The row-change tests compare against the lower-cased newColumnId. They apply
                // only when the row names differ, so they never overwrite a case set by the
                // same-row tests; a backlog card changing row in the backlog gets no case.
                if (oldColumnId != "backlog")
                {
                    movecase = "SameColumnChangeRow";
                }
            }
            //PROMENA REDA DRUGA KOLONA
            else if (oldColumnId != newColumnId && rowoldcolumnname != rownewcolumnname)
            {
                if (oldColumnId == "backlog" && value.columnId != "backlog")
                {
                    movecase = "ChangeColumnFromBacklogChangeRow";
                }
                else if (oldColumnId != "backlog" && value.columnId == "backlog")
                {
                    movecase = "ChangeColumnToBacklogChangeRow";
                }
                else
                {
                    movecase = "ChangeColumnChangeRow";
                }
            }


            // An unmatched movecase (empty string) falls through the switch without writing
            // anything.
            switch (movecase)
            {
                case "ReoredringToColumn":
                    ReorderActivitiesInColumn(ValueOrderedNew);
                    break;

                //BACKLOG TO PARENT
                case "BacklogToColumn":

                    // The target column and row names must resolve, since their Id is read
                    // directly.
                    var isbacklogid = repo.GetColumnByName(value.columnId);
                    var isrowid = repo.GetRowByName(value.rowId);
                    // The new placement starts at ordinal 0 and must be saved before the
                    // renumbering: ReorderActivitiesInColumn skips ids that have no placement, so
                    // the card would keep 0.
                    SaveWithTransaction(new KanbanProjectActivity()
                    {
                        ActivityId = Convert.ToInt64(value.id),
                        ColumnId = isbacklogid.Id,
                        LastUpdatedDate = DateTime.Now,
                        LastUpdatedBy = Convert.ToInt64(value.user),
                        OrdinalNumber = 0,
                        CreatedBy = Convert.ToInt64(value.user),
                        DateCreated = DateTime.Now,
                        ProjectId = Convert.ToInt64(value.projekatId),
                        RowId = isrowid.Id
                    });


                    // ValueOrderedNew should list the target column's cards in their new order,
                    // including the moved card.
                    ReorderActivitiesInColumn(ValueOrderedNew);

                    break;
                //FROM COLUMN TO BACKLOG

                case "ColumnToBacklog":

                    // Only an existing placement is deleted; afterwards the cards left in the old
                    // column are renumbered from the client's list.
                    var oldcolumnIdToBacklog = repo.GetColumnByName(oldColumnId);
                    var oldActivity = repo.GetKanbanActivityForColumn(Convert.ToInt64(value.id));
                    if (oldActivity != null)
                    {
                        repo.DeleteActivity(Convert.ToInt64(value.id));

                        ReorderActivitiesInColumn(ValueOrderedOld);

                    }


                    break;
                //FROM COLUMN TO COLUMN

                case "ColumnToColumn":

                    // An existing placement is moved to the new column and row. Without one, a new
                    // placement is created. In both cases the ordinal is set to 0 and then
                    // corrected by renumbering both columns.
                    KanbanProjectActivity newoldActivity = repo.GetKanbanActivityForColumn(Convert.ToInt64(value.id));
                    var ColumnBool = repo.GetColumnByName(value.staraKolona);
                    var newColBoolold = repo.GetColumnByName(value.columnId);

                    var RowBool = repo.GetRowByName(value.stariRowId);
                    var newRowBoolold = repo.GetRowByName(value.rowId);

                    if (newoldActivity != null)
                    {
                        newoldActivity.ColumnId = newColBoolold.Id;
                        newoldActivity.LastUpdatedDate = DateTime.Now;
                        newoldActivity.LastUpdatedBy = Convert.ToInt64(value.user);
                        newoldActivity.OrdinalNumber = 0;
                        newoldActivity.RowId = newRowBoolold.Id;
                        // The save runs before the renumbering, so the moved card is found in the
                        // new column when its index from ValueOrderedNew is applied.
                        SaveWithTransaction(newoldActivity);


                        ReorderActivitiesInColumn(ValueOrderedOld);
                        ReorderActivitiesInColumn(ValueOrderedNew);
                    }
                    else
                    {
                        SaveWithTransaction(
                            new KanbanProjectActivity()
                            {
                                ActivityId = Convert.ToInt64(value.id),
                                ColumnId = newColBoolold.Id,
                                LastUpdatedDate = DateTime.Now,
                                LastUpdatedBy = Convert.ToInt64(value.user),
                                OrdinalNumber = 0,
                                CreatedBy = Convert.ToInt64(value.user),
                                DateCreated = DateTime.Now,
                                ProjectId = Convert.ToInt64(value.projekatId),
                                RowId = newRowBoolold.Id
                            }
                        );

                        ReorderActivitiesInColumn(ValueOrderedOld);
                        ReorderActivitiesInColumn(ValueOrderedNew);
                    }
                    break;

                case "ChangeColumnChangeRow":
                    // Same handling as ColumnToColumn; the row here also differs, and the new
                    // row's Id is stored on the placement.
                    KanbanProjectActivity newoldActivity1 = repo.GetKanbanActivityForColumn(Convert.ToInt64(value.id));
                    var ColumnBool1 = repo.GetColumnByName(value.staraKolona);
                    var newColBoolold1 = repo.GetColumnByName(value.columnId);

                    var RowBool1 = repo.GetRowByName(value.stariRowId);
                    var rowingbool = repo.GetRowByName(value.rowId);

                    if (newoldActivity1 != null)
                    {
                        newoldActivity1.ColumnId = newColBoolold1.Id;
                        newoldActivity1.LastUpdatedDate = DateTime.Now;
                        newoldActivity1.LastUpdatedBy = Convert.ToInt64(value.user);
                        newoldActivity1.OrdinalNumber = 0;
                        newoldActivity1.RowId = rowingbool.Id;

                        SaveWithTransaction(newoldActivity1);


                        ReorderActivitiesInColumn(ValueOrderedOld);
                        ReorderActivitiesInColumn(ValueOrderedNew);
                    }
                    else
                    {
                        SaveWithTransaction(
                            new KanbanProjectActivity()
                            {
                                ActivityId = Convert.ToInt64(value.id),
                                ColumnId = newColBoolold1.Id,
                                LastUpdatedDate = DateTime.Now,
                                LastUpdatedBy = Convert.ToInt64(value.user),
                                OrdinalNumber = 0,
                                CreatedBy = Convert.ToInt64(value.user),
                                DateCreated = DateTime.Now,
                                ProjectId = Convert.ToInt64(value.projekatId),
                                RowId = rowingbool.Id
                            }
                        );

                        ReorderActivitiesInColumn(ValueOrderedOld);
                        ReorderActivitiesInColumn(ValueOrderedNew);
                    }

                    break;

                case "SameColumnChangeRow":

                    // The column stays the same and only RowId changes; both lists are still
                    // renumbered because the card leaves one row's list and joins another.
                    KanbanProjectActivity newoldActivity2 = repo.GetKanbanActivityForColumn(Convert.ToInt64(value.id));
                    var ColumnBool2 = repo.GetColumnByName(value.staraKolona);
                    var newColBoolold2 = repo.GetColumnByName(value.columnId);

                    var RowBool2 = repo.GetRowByName(value.stariRowId);
                    var newRowBoolold2 = repo.GetRowByName(value.rowId);

                    if (newoldActivity2 != null)
                    {
                        newoldActivity2.ColumnId = newColBoolold2.Id;
                        newoldActivity2.LastUpdatedDate = DateTime.Now;
                        newoldActivity2.LastUpdatedBy = Convert.ToInt64(value.user);
                        newoldActivity2.OrdinalNumber = 0;
                        newoldActivity2.RowId = newRowBoolold2.Id;

                        SaveWithTransaction(newoldActivity2);


                        ReorderActivitiesInColumn(ValueOrderedOld);
                        ReorderActivitiesInColumn(ValueOrderedNew);
                    }
                    else
                    {
                        SaveWithTransaction(
                            new KanbanProjectActivity()
                            {
                                ActivityId = Convert.ToInt64(value.id),
                                ColumnId = newColBoolold2.Id,
                                LastUpdatedDate = DateTime.Now,
                                LastUpdatedBy = Convert.ToInt64(value.user),
                                OrdinalNumber = 0,
                                CreatedBy = Convert.ToInt64(value.user),
                                DateCreated = DateTime.Now,
                                ProjectId = Convert.ToInt64(value.projekatId),
                                RowId = newRowBoolold2.Id
                            }
                        );

                        ReorderActivitiesInColumn(ValueOrderedOld);
                        ReorderActivitiesInColumn(ValueOrderedNew);
                    }
                    break;

                case "ChangeColumnFromBacklogChangeRow":

                    // From the backlog into a column on another row. A placement is normally
                    // absent here, so the else branch creates one before the renumbering.
                    KanbanProjectActivity newoldActivity3 = repo.GetKanbanActivityForColumn(Convert.ToInt64(value.id));
                    var ColumnBool3 = repo.GetColumnByName(value.staraKolona);
                    var newColBoolold3 = repo.GetColumnByName(value.columnId);

                    var RowBool3 = repo.GetRowByName(value.stariRowId);
                    var newRowBoolold3 = repo.GetRowByName(value.rowId);

                    if (newoldActivity3 != null)
                    {
                        newoldActivity3.ColumnId = newColBoolold3.Id;
                        newoldActivity3.LastUpdatedDate = DateTime.Now;
                        newoldActivity3.LastUpdatedBy = Convert.ToInt64(value.user);
                        newoldActivity3.OrdinalNumber = 0;
                        newoldActivity3.RowId = newRowBoolold3.Id;

                        SaveWithTransaction(newoldActivity3);


                        ReorderActivitiesInColumn(ValueOrderedOld);
                        ReorderActivitiesInColumn(ValueOrderedNew);
                    }
                    else
                    {
                        SaveWithTransaction(
                            new KanbanProjectActivity()
                            {
                                ActivityId = Convert.ToInt64(value.id),
                                ColumnId = newColBoolold3.Id,
                                LastUpdatedDate = DateTime.Now,
                                LastUpdatedBy = Convert.ToInt64(value.user),
                                OrdinalNumber = 0,
                                CreatedBy = Convert.ToInt64(value.user),
                                DateCreated = DateTime.Now,
                                ProjectId = Convert.ToInt64(value.projekatId),
                                RowId = newRowBoolold3.Id
                            }
                        );

                        ReorderActivitiesInColumn(ValueOrderedOld);
                        ReorderActivitiesInColumn(ValueOrderedNew);
                    }
                    break;

                case "ChangeColumnToBacklogChangeRow":
                    // To the backlog from another row: as with ColumnToBacklog, the placement is
                    // deleted and only the old list is renumbered.
                    KanbanProjectActivity newoldActivity4 = repo.GetKanbanActivityForColumn(Convert.ToInt64(value.id));
                    var ColumnBool4 = repo.GetColumnByName(value.staraKolona);
                    var newColBoolold4 = repo.GetColumnByName(value.columnId);

                    var RowBool4 = repo.GetRowByName(value.stariRowId);
                    var newRowBoolold4 = repo.GetRowByName(value.rowId);

                    if (newoldActivity4 != null)
                    {
                        repo.DeleteActivity(Convert.ToInt64(value.id));

                        ReorderActivitiesInColumn(ValueOrderedOld);
                    }
                    break;
            }


            // Passed reports isSaved, which this method does not assign after its initial value.
            response.Passed = isSaved;
            content = value.id + ";" + value.before + ";" + status + ";" + content;
            response.Message = content.ToString();

            return response;
        }

        [WebMethod]
        public static AjaxData MoveRow(List<MovedRowsDto> rowIndexList)
        {
            // For each posted row, finds that row's settings in the project and stores the row's
            // new position. Each setting is saved in its own transaction.
            AjaxData response = new AjaxData();
            KanbanRepository repo = new KanbanRepository();
            KanbanProjectActivity ReorderDraging = new KanbanProjectActivity();
            KanbanProjectActivity ReorderLeaving = new KanbanProjectActivity();


            bool isSaved = false;
            foreach (MovedRowsDto pr in rowIndexList)

            {
                // Rows are found by name, and an unknown name throws when Id is read.
                var rowId = repo.GetRowByName(pr.rowId);

                var KolChange = repo.GetSettingsForProjectAndRows(Convert.ToInt64(pr.projekatId), rowId.Id);

                foreach (var newrowAll in KolChange)
                {
                    // Only settings whose row id matches are changed, even though the query was
                    // already filtered by row.
                    if (newrowAll.kanbanrowId == rowId.Id)
                    {
                        // The index is stored exactly as sent, with no +1 applied as card ordinals
                        // get.
                        newrowAll.RowOrdinalNumber = pr.index;
                        SaveWithTransactionRowsOrd(newrowAll);
                    }
                }
            }


            response.Passed = isSaved;
            response.Message = "Reordered by new index";

            return response;
        }


        /// <summary>
        /// Saves one placement in its own transaction. An exception is logged and swallowed, and
        /// the scope is disposed without Complete, which rolls back that save; callers carry on
        /// without knowing it failed, and Save's result is ignored.
        /// </summary>
        private static void SaveWithTransaction(KanbanProjectActivity entity)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    var repo = new GenericRepository<KanbanProjectActivity>();
                    repo.Save(entity);
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }

        }

        /// <summary>
        /// The same save pattern for KanbanProjectSetting, used for both row and column order.
        /// </summary>
        private static void SaveWithTransactionRowsOrd(KanbanProjectSetting entity)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    var repo = new GenericRepository<KanbanProjectSetting>();
                    repo.Save(entity);
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }

        }

        /// <summary>
        /// Turns the client's 0-based order into 1-based ordinals. For example, [{id 9, index 0},
        /// {id 4, index 1}] stores 1 on card 9 and 2 on card 4. Ids without a placement, such as a
        /// card just sent to the backlog, are skipped. Each card is saved on its own, so a failure
        /// leaves the rest renumbered. A null list throws and an empty list does nothing.
        /// </summary>
        private static void ReorderActivitiesInColumn(List<ColumnReorderedDto> reorderedColumns)
        {
            var repo = new KanbanRepository();
            foreach (ColumnReorderedDto activityInList in reorderedColumns)
            {
                var dataForReordering = repo.GetKanbanActivityForColumn(Convert.ToInt64(activityInList.id));
                if (dataForReordering != null)
                {
                    dataForReordering.OrdinalNumber = activityInList.index + 1;
                    SaveWithTransaction(dataForReordering);
                }
            }
        }

        [WebMethod]
        public static AjaxData ReorderColumns(List<KanbanReorderColumnDto> columnIndexList)
        {
            // Stores each posted column's index on the project's settings for that column. Each
            // setting is saved in its own transaction.
            AjaxData response = new AjaxData();
            KanbanRepository repo = new KanbanRepository();
            KanbanProjectActivity ReorderDraging = new KanbanProjectActivity();
            KanbanProjectActivity ReorderLeaving = new KanbanProjectActivity();

            bool isSaved = false;
            foreach (KanbanReorderColumnDto col in columnIndexList)
            {
                //exept backlog
                if (col.id != "backlog")

                {

                    //vraca naziv kolone
                    var ColId = repo.GetColumnByName(col.id);

                    // The column name must exist, or reading Id throws.
                    var KolChange = repo.GetSettingsForProjectAndColumnAll(Convert.ToInt64(col.projekatId), ColId.Id);

                    foreach (var newColumnAll in KolChange)
                    {
                        if (newColumnAll.ColumnId == ColId.Id)
                        {
                            // As with rows, the index is stored exactly as sent, with no +1.
                            newColumnAll.ColumnOrdinalNumber = col.index;
                            SaveWithTransactionRowsOrd(newColumnAll);
                        }
                    }

                }
            }


            // The message is fixed text whichever columns changed.
            response.Passed = isSaved;
            response.Message = "Reordered by new index";

            return response;
        }

    }
}
