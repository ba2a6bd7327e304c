/*
 * Builds the Kanban board as a tree of HtmlGenericControl objects. Each visible column setting of
 * the current project gets a column DIV with a caption, a card-count badge and a menu. The column
 * is then filled with one card per activity linked to it and ends with an add-card tile.
 * KanbanRepository supplies the column settings, the column-activity links and the comment and
 * document counts. ActivityRepository supplies the activity details and the assigned users. The
 * emitted attributes name client-side JavaScript functions (handleDrop, handleDragStart,
 * openRadWindow, fnaddCard), and the method reads the session language, currentProject,
 * userforcolumns, LoggedUser and roleProjectId, so these must hold values when it runs.
 */
using System;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GUI.Shared;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class Kanban : BasePage
    {
        /// <summary>
        /// Walks the column settings in the order the repository returns them. It makes one
        /// settings query, then one activity-link query per visible column, then per card a lookup
        /// for the activity, its comment count, its document count and its assigned users. Database
        /// calls therefore grow with the number of cards on the board.
        /// </summary>
        private void UcitajKolone()
        {
            // Session["lang"] must be present, because calling ToString on a missing entry throws
            // NullReferenceException before any control is built. The value selects the language
            // of the column descriptions.
            string lang = Session["lang"].ToString();

            // ActivityRepository provides activity rows and assignees, and KanbanRepository
            // provides settings, links and counts.
            ActivityRepository actRepo = new ActivityRepository();
            KanbanRepository kanbanRepo = new KanbanRepository();
            ProjectRepository projRepo = new ProjectRepository();
            UserRepository userRepo = new UserRepository();

            // Settings are requested for the current project, the session language and
            // userforcolumns. Hidden settings are still in this list, so they count toward total
            // and toward the position numbers below.
            List<KanbanProjectSettingLocalized> kanbanProjectSettingsList = kanbanRepo.GetAllSettingsForProject(currentProject.Id, lang, userforcolumns);

            //Dodavanje sekcija u Kanban
            int total = kanbanProjectSettingsList.Count;
            // count is the 1-based position of a setting in the full list, hidden ones included,
            // so visible columns can show gaps. For example, with settings A (hidden), B and C,
            // the columns get dragcont 2 and 3.
            int count = 0;

            
            foreach (KanbanProjectSettingLocalized kanban in kanbanProjectSettingsList)
            {
                // Incremented before the hide check so that a hidden setting still uses up a
                // position number.
                count++;

                if (!kanban.hide)
                {

                    //COLUMN 
                    HtmlGenericControl column = new HtmlGenericControl("DIV");

                    // The column name becomes the DIV ID and the prefix of every column-level
                    // child ID below. Names must therefore differ across visible columns to keep
                    // the IDs unique.
                    column.ID = kanban.columnname;
                    // The Bootstrap grid classes make each column a quarter width (3 of 12) on
                    // medium and large screens and full width on small and extra-small screens.
                    column.Attributes.Add("class", "drag-container col-lg-3 col-md-3 col-sm-12 col-xs-12 board-wrapper");
                    column.Attributes.Add("runat", "server");
                    // dragcont gives client script the column's position, and columnid gives its
                    // database id.
                    column.Attributes.Add("dragcont",count.ToString());
                    column.Attributes.Add("columnid", kanban.columnid.ToString());
                    // The drop handler gets the logged user's id and the position, both embedded
                    // as quoted JavaScript string arguments.
                    column.Attributes.Add("ondrop", "handleDrop(event,this,'" + LoggedUser.Id + "','" + count + "')");
                    // Only the setting that is last in the full list floats right. With total 4,
                    // positions 1 to 3 get float:left and position 4 gets float:right. If the last
                    // setting is hidden, every visible column floats left.
                    if (count < total)
                    {
                        column.Attributes.Add("style", "float:left");
                    }
                    else
                    {
                        column.Attributes.Add("style", "float:right");
                    }

                    //CAPTION
                    HtmlGenericControl caption = new HtmlGenericControl("DIV");
                    caption.ID = kanban.columnname + "_caption";
                    caption.Attributes.Add("class", "caption light bordered");
                    // The column colour is placed as-is into inline CSS as the caption's top
                    // border colour, with !important so it wins over the stylesheet.
                    caption.Attributes.Add("style", "border-top-color:"+kanban.columncolor+"!important"); //boja prema izboru korisnika!!
                    column.Controls.Add(caption);

                    //CAPTION SPAN
                    HtmlGenericControl captionSpan = new HtmlGenericControl("SPAN");
                    captionSpan.ID = kanban.columnname + "_captionspan";
                    captionSpan.Attributes.Add("class", "caption-subject font-dark bold uppercase");
                    // The localized description is the visible heading and is HTML-encoded by
                    // InnerText. columnname appears only in IDs and data attributes.
                    captionSpan.InnerText = kanban.columndescriptionlocalized;
                    caption.Controls.Add(captionSpan);

                    //CAPTION SPAN NUMBER
                    HtmlGenericControl captionSpanNumber = new HtmlGenericControl("SPAN");
                    captionSpanNumber.ID = kanban.columnname + "_captionspannumber";
                    captionSpanNumber.Attributes.Add("class", "badge badge-default task-number");
                    // Placeholder value; the badge is overwritten with the real card count once
                    // the activity loop ends.
                    captionSpanNumber.InnerHtml = "0";
                    caption.Controls.Add(captionSpanNumber);

                    //COLUMN MENU
                    HtmlGenericControl columnMenu = new HtmlGenericControl("DIV");
                    columnMenu.ID = kanban.columnname + "_column_menu";
                    columnMenu.Attributes.Add("class", "column-menu");
                    caption.Controls.Add(columnMenu);

                    //STRELICA ZA FILTER I MOVE
                    HtmlGenericControl strelica = new HtmlGenericControl("I");
                    // The chevron icon and the list after it make up the column menu. Entries are
                    // appended to the list in the order edit, delete, move.
                    strelica.ID = kanban.columnname + "_strelica";
                    strelica.Attributes.Add("class", "fa fa-chevron-down");
                    strelica.Attributes.Add("aria-hidden", "true");
                    columnMenu.Controls.Add(strelica);

                    //LISTA MENU
                    HtmlGenericControl columnMenuList = new HtmlGenericControl("UL");
                    columnMenuList.ID = kanban.columnname + "_menulist";
                    columnMenu.Controls.Add(columnMenuList);

                    // Only a project role equal to SUPERADMIN adds the edit and delete entries;
                    // every user gets the move entry.
                    if (roleProjectId == (long)RoleProjectIDs.SUPERADMIN)
                    {
                        //FILTER RENAME
                        HtmlGenericControl columnMenuListItemFilter = new HtmlGenericControl("LI");
                        columnMenuListItemFilter.ID = kanban.columnname + "_menulistitemfilter";
                        columnMenuListItemFilter.Attributes.Add("class", "column-menu-filter");
                        // rename modal
                        columnMenuListItemFilter.Attributes.Add("data-toggle", "modal");
                        // data-target aims the Bootstrap modal trigger at the rename dialog, and
                        // the two data-myvaluerename attributes hand that dialog the column name
                        // and id.
                        columnMenuListItemFilter.Attributes.Add("data-target", "#columnrenameID");
                        columnMenuListItemFilter.Attributes.Add("data-myvaluerename", kanban.columnname);
                        columnMenuListItemFilter.Attributes.Add("data-myvaluerenameId", kanban.columnid.ToString());
                        columnMenuList.Controls.Add(columnMenuListItemFilter);
                        HtmlGenericControl columnMenuListItemFilterImg = new HtmlGenericControl("I");
                        columnMenuListItemFilterImg.ID = kanban.columnname + "_filterimmage";
                        columnMenuListItemFilterImg.Attributes.Add("class", "fa fa-pencil-square-o");
                        columnMenuListItemFilterImg.Attributes.Add("aria-hidden", "true");
                        // InnerHtml inserts the resource text as markup. The move entry below uses
                        // InnerText instead, which HTML-encodes it.
                        columnMenuListItemFilterImg.InnerHtml = Resources.ProjectManagementUI.Kanban_Edit;
                        columnMenuListItemFilter.Controls.Add(columnMenuListItemFilterImg);

                        //DELETE RENAME

                        HtmlGenericControl columnMenuListItemDelete = new HtmlGenericControl("LI");
                        columnMenuListItemDelete.ID = kanban.columnname + "_menulistitemdelete";
                        columnMenuListItemDelete.Attributes.Add("class", "column-menu-delete");
                        // delete modal
                        columnMenuListItemDelete.Attributes.Add("data-toggle", "modal");
                        // The delete dialog gets the column name and id through its own pair of
                        // data attributes, mirroring the rename entry.
                        columnMenuListItemDelete.Attributes.Add("data-target", "#columndeleteID");
                        columnMenuListItemDelete.Attributes.Add("data-myvaluedelete", kanban.columnname);
                        columnMenuListItemDelete.Attributes.Add("data-myvaluedeleteId", kanban.columnid.ToString());

                        columnMenuList.Controls.Add(columnMenuListItemDelete);
                        HtmlGenericControl columnMenuListItemDeleteImg = new HtmlGenericControl("I");
                        columnMenuListItemDeleteImg.ID = kanban.columnname + "_deleteimmage";
                        columnMenuListItemDeleteImg.Attributes.Add("class", "fa fa-trash");
                        columnMenuListItemDeleteImg.Attributes.Add("aria-hidden", "true");
                        columnMenuListItemDeleteImg.InnerHtml = Resources.ProjectManagementUI.UI_DeleteColumn;
                        columnMenuListItemDelete.Controls.Add(columnMenuListItemDeleteImg);
                    }
                    //MOVE RENAME
                    HtmlGenericControl columnMenuListItemMove = new HtmlGenericControl("LI");
                    columnMenuListItemMove.ID = kanban.columnname + "_menulistitemmove";
                    columnMenuListItemMove.Attributes.Add("class", "column-menu-move");
                    columnMenuListItemMove.Attributes.Add("data-toggle", "modal"); // modal
                    columnMenuListItemMove.Attributes.Add("data-target", "#columnmoveID"); // modal
                    columnMenuListItemMove.Attributes.Add("data-myvalue", kanban.columnname); // modal
                    // The move dialog gets the stored ordinalnumber, which is the column's saved
                    // position and need not equal count.
                    columnMenuListItemMove.Attributes.Add("data-myposition", kanban.ordinalnumber.ToString());
                    columnMenuList.Controls.Add(columnMenuListItemMove);
                    HtmlGenericControl columnMenuListItemMoveImg = new HtmlGenericControl("I");
                    columnMenuListItemMoveImg.ID = kanban.columnname + "_moveimmage";
                    columnMenuListItemMoveImg.Attributes.Add("class", "fa fa-arrows");
                    columnMenuListItemMoveImg.Attributes.Add("aria-hidden", "true");
                    columnMenuListItemMoveImg.InnerText = Resources.ProjectManagementUI.UI_MoveColumn;
                    columnMenuListItemMove.Controls.Add(columnMenuListItemMoveImg);

               
                    //KOLON
                    //ISPUNJAVANJE KARTICA IZ POSTOJECE BAZE ZA KOLONE KOJE NISU RENAME  NUDIMO AKTIVNOSTI
                    List<KanbanProjectActivity> columnActivities = kanbanRepo.GetAllKanbanActivitiesForColumn(kanban.columnid, currentProject.Id);

                    // count1 counts only links whose activity is found. A link whose GetById
                    // returns null adds no card and is left out of the badge number.
                    int count1 = 0;

                    foreach (KanbanProjectActivity kanbanActivities in columnActivities) {
                        // One activity lookup per link; the null check below is what skips links
                        // without a matching activity.
                        Activity activity = actRepo.GetById(kanbanActivities.ActivityId);

                        if (activity != null) {
                            count1++;
                            // Both counts are fetched up front because they become the numbers
                            // shown next to the comment and paperclip icons in the card footer.
                            int commentsNumber = kanbanRepo.GetNumberOfComments(activity.Id); 
                            int documentNumber = kanbanRepo.GetNumberOfDocuments(activity.Id);

                            ////DRAG BOX
                            //ULAZNE AKTIVNOSTI
                            HtmlGenericControl dragBox = new HtmlGenericControl("DIV");
                            // The card DIV ID is the bare activity id, while its inner elements
                            // append the column name. The same activity id appearing in two
                            // columns would therefore give two cards the same ID.
                            dragBox.ID = activity.Id.ToString();
                            dragBox.Attributes.Add("class", "drag-box portlet light bordered light-yellow activity");
                            dragBox.Attributes.Add("runat", "server");
                            dragBox.Attributes.Add("draggable", "true");
                            // dragobj holds the column's position, not the card's, so every card
                            // in a column shares the value with that column's add tile.
                            dragBox.Attributes.Add("dragobj", count.ToString());
                            dragBox.Attributes.Add("columnId", kanban.columnid.ToString());
                            // The drag start, end and over handlers each receive the activity id
                            // so client script knows which card is being moved.
                            dragBox.Attributes.Add("ondragstart", "handleDragStart(event,'" + activity.Id + "')");
                            dragBox.Attributes.Add("style", "display:block");
                            dragBox.Attributes.Add("ondragend", "handleDragEnd(event,'" + activity.Id + "')");
                            dragBox.Attributes.Add("ondragover", "handleDragOver(event,'" + activity.Id + "')");

                            dragBox.Attributes.Add("style", "border-top-color:" + kanban.columncolor + "!important");
                            column.Controls.Add(dragBox);

                            //DIV FOR STATUS
                            HtmlGenericControl status = new HtmlGenericControl("DIV");
                            status.ID = activity.Id + "_status";
                            status.Attributes.Add("class", "task-status");
                            dragBox.Controls.Add(status);

                            // Closed activities get a green checked-box icon and open ones a red
                            // empty-box icon. Both spans carry class done, so only the icon and
                            // colour differ.
                            if (activity.IsClosed)
                            {
                                HtmlGenericControl statusDone = new HtmlGenericControl("SPAN");
                                statusDone.ID = activity.Id + "_status_done";
                                statusDone.Attributes.Add("class", "done");
                                status.Controls.Add(statusDone);
                                HtmlGenericControl statusDoneImg = new HtmlGenericControl("I");
                                statusDoneImg.ID = activity.Id + "_status_done_image";
                                statusDoneImg.Attributes.Add("class", "fa fa-check-square-o");
                                statusDoneImg.Attributes.Add("style", "color:green");
                                statusDone.Controls.Add(statusDoneImg);
                            }
                            else
                            {
                                HtmlGenericControl statusOpen = new HtmlGenericControl("SPAN");
                                statusOpen.ID = activity.Id + "_status_open";
                                statusOpen.Attributes.Add("class", "done");
                                status.Controls.Add(statusOpen);
                                HtmlGenericControl statusOpenImg = new HtmlGenericControl("I");
                                statusOpenImg.ID = activity.Id + "_status_open_image";
                                statusOpenImg.Attributes.Add("class", "fa fa-square-o");
                                statusOpenImg.Attributes.Add("style", "color:red");
                                statusOpen.Controls.Add(statusOpenImg);
                            }

                            //DIV FOR EDIT
                            HtmlGenericControl taskEdit = new HtmlGenericControl("DIV");
                            taskEdit.ID = activity.Id + "_edit_" + kanban.columnname;
                            taskEdit.Attributes.Add("class", "task-edit");
                            dragBox.Controls.Add(taskEdit);

                            //SPAN FOR EDIT IMAGE
                            HtmlGenericControl editImage = new HtmlGenericControl("I");
                            editImage.ID = activity.Id + "_editimage_" + kanban.columnname;
                            editImage.Attributes.Add("class", "fa fa-edit");
                            // openRadWindow gets the activity id and a number that depends on the
                            // icon: 0 from this edit icon, 1 from the comments icon and 2 from the
                            // documents icon.
                            editImage.Attributes.Add("onclick", "openRadWindow(" + activity.Id + ",0)");
                            editImage.Attributes.Add("onmouseover", "");
                            editImage.Attributes.Add("style", "cursor: pointer; ");
                            taskEdit.Controls.Add(editImage);

                            //CONTENT
                            HtmlGenericControl content = new HtmlGenericControl("DIV");
                            content.ID = activity.Id + "_content_" + kanban.columnname;
                            content.Attributes.Add("class", "taks-content-wraper");
                            dragBox.Controls.Add(content);

                            //TITlE
                            HtmlGenericControl title = new HtmlGenericControl("DIV");
                            title.ID = activity.Id + "_title_" + kanban.columnname;
                            title.Attributes.Add("class", "portlet-title");
                            content.Controls.Add(title);

                            //TITlE - CAPTION
                            HtmlGenericControl titleCaption = new HtmlGenericControl("DIV");
                            titleCaption.ID = activity.Id + "_caption_" + kanban.columnname;
                            titleCaption.Attributes.Add("class", "caption");
                            title.Controls.Add(titleCaption);

                            //TITlE - CAPTION-SPAN
                            HtmlGenericControl titleCaptionSpan = new HtmlGenericControl("SPAN");
                            titleCaptionSpan.ID = activity.Id + "_caption_span_" + kanban.columnname;
                            titleCaptionSpan.Attributes.Add("class", "caption-subject font-dark bold uppercase");
                            // InnerText HTML-encodes the activity name before it is shown.
                            titleCaptionSpan.InnerText = activity.Name;
                            titleCaption.Controls.Add(titleCaptionSpan);


                            //ABOUT
                            HtmlGenericControl about = new HtmlGenericControl("DIV");
                            about.ID = activity.Id + "_about_" + kanban.columnname;
                            about.Attributes.Add("class", "task-about");
                            // Descriptions longer than 50 characters are cut to their first 50
                            // with no ellipsis, so a 72-character description shows characters 0
                            // to 49. Description must be non-null, because Length is read before
                            // any check.
                            if (activity.Description.Length <= 50)
                            {
                                about.InnerText = activity.Description;
                            }
                            else {
                                about.InnerText = activity.Description.Substring(0, 50);
                            }
                            content.Controls.Add(about);

                            //DATE
                            HtmlGenericControl dates = new HtmlGenericControl("DIV");
                            dates.ID = activity.Id + "_dates_" + kanban.columnname;
                            dates.Attributes.Add("class", "task-date");
                            content.Controls.Add(dates);

                            //SPAN FOR DATE START
                            HtmlGenericControl startDate = new HtmlGenericControl("I");
                            startDate.ID = activity.Id + "_start_" + kanban.columnname;
                            startDate.Attributes.Add("class", "fa fa-calendar");
                            // The start date and end date are set through InnerHtml as separate
                            // icon elements, with the end date after a right-angle glyph.
                            startDate.InnerHtml = activity.StartDateLocalized;
                            dates.Controls.Add(startDate);

                            //SPAN FOR DATE END                     
                            HtmlGenericControl endDate = new HtmlGenericControl("I");
                            endDate.ID = activity.Id + "_end_" + kanban.columnname;
                            endDate.Attributes.Add("class", "fa fa-angle-right");
                            endDate.InnerHtml = activity.EndDateLocalized;
                            dates.Controls.Add(endDate);

                            //PROGRESS
                            HtmlGenericControl progress = new HtmlGenericControl("DIV");
                            progress.ID = activity.Id + "_progress_" + kanban.columnname;
                            progress.Attributes.Add("class", "progress");
                            content.Controls.Add(progress);

                            //PROGRESS-BAR
                            HtmlGenericControl progressBar = new HtmlGenericControl("DIV");
                            progressBar.ID = activity.Id + "_progressbar_" + kanban.columnname;
                            progressBar.Attributes.Add("class", "progress-bar bg-success");
                            progressBar.Attributes.Add("role", "progressbar");
                            // Progress drives both the bar width and its label; a value of 40
                            // gives width: 40% and text 40%. The aria range is fixed at 0 to 100.
                            progressBar.Attributes.Add("style", "width: " + activity.Progress + "%");
                            progressBar.Attributes.Add("aria-valuenow", activity.Progress.ToString());
                            progressBar.Attributes.Add("aria-valuemin", "0");
                            progressBar.Attributes.Add("aria-valuemax", "100");
                            progressBar.InnerHtml = activity.Progress + "%";
                            progress.Controls.Add(progressBar);

                            //ASSIGNED
                            HtmlGenericControl assigned = new HtmlGenericControl("DIV");
                            assigned.ID = activity.Id + "_assigned_" + kanban.columnname;
                            assigned.Attributes.Add("class", "taks-asigned");
                            content.Controls.Add(assigned);


                            //ASSIGNED-AVATAR
                            HtmlGenericControl assignedAvatar = new HtmlGenericControl("DIV");
                            assignedAvatar.ID = activity.Id + "_assigned_avatar_" + kanban.columnname;
                            assignedAvatar.Attributes.Add("class", "task-avatar-wrapper");
                            assigned.Controls.Add(assignedAvatar);

                            // Each assigned user becomes a 42 by 42 round avatar image. An
                            // activity with no users leaves the wrapper empty.
                            List<ActivityUser> users = actRepo.GetAllUsersByActivityId(activity.Id);

                            foreach (ActivityUser user in users)
                            {

                                HtmlGenericControl assignedAvatarImage = new HtmlGenericControl("IMG");
                                // The avatar ID combines the activity id and the user id with a
                                // fixed suffix and leaves out the column name.
                                assignedAvatarImage.ID = activity.Id + "_" + user.User.Id + "_avatar_img_backlog";
                                assignedAvatarImage.Attributes.Add("class", "img-circle task-user-avatar");
                                assignedAvatarImage.Attributes.Add("alt", "");
                                if (user.User.AvatarFileName != null)
                                {
                                    // The image URL is the virtual path, the configured AvatarPath
                                    // and the stored file name joined with no separators added, so
                                    // the configured parts must supply the slashes.
                                    assignedAvatarImage.Attributes.Add("src", getVirtualPath() + Utilities.Config.ConfigurationReader.Get("AvatarPath") + user.User.AvatarFileName);
                                }
                                else
                                {
                                    // Users with no avatar file get a shared default image through
                                    // a relative path.
                                    assignedAvatarImage.Attributes.Add("src", "../repository/theme/assets/layouts/layout3/img/avatar.png");
                                }
                                assignedAvatarImage.Attributes.Add("height", "42");
                                assignedAvatarImage.Attributes.Add("width", "42");
                                assignedAvatarImage.InnerText = user.User.Name;

                                assignedAvatar.Controls.Add(assignedAvatarImage);
                            }
                            //ROW FOR DATES Est i Comments
                            HtmlGenericControl row = new HtmlGenericControl("DIV");
                            row.ID = activity.Id + "_row_" + kanban.columnname;
                            row.Attributes.Add("class", "row");
                            dragBox.Controls.Add(row);

                            //ROW 1 FOR ESTIMATION
                            HtmlGenericControl row1 = new HtmlGenericControl("DIV");
                            // The footer row is split into two half-width cells. The left cell
                            // holds priority and the day figure; the right cell holds the comment
                            // and document icons, right-aligned.
                            row1.ID = activity.Id + "_row1_" + kanban.columnname;
                            row1.Attributes.Add("class", "col-xs-6");
                            row.Controls.Add(row1);

                            //DIV FOR PRIORITY
                            HtmlGenericControl priority = new HtmlGenericControl("DIV");
                            priority.ID = activity.Id + "_priority_" + kanban.columnname;
                            priority.Attributes.Add("class", "task-priority");
                            row1.Controls.Add(priority);

                            // High priority shows a red up arrow and Normal a blue right arrow.
                            // Any other PriorityId value falls through to the green down arrow
                            // with class low.
                            if (activity.PriorityId == (long)(Enums.PriorityIDs.High))
                            {

                                //FALGICA ZA HIGH PRIORITET
                                HtmlGenericControl priorityHigh = new HtmlGenericControl("SPAN");
                                priorityHigh.ID = activity.Id + "_priority_high_" + kanban.columnname;
                                priorityHigh.Attributes.Add("class", "high show");
                                priority.Controls.Add(priorityHigh);
                                HtmlGenericControl priorityHighImg = new HtmlGenericControl("I");
                                priorityHighImg.ID = activity.Id + "_priority_high_icon_" + kanban.columnname;
                                priorityHighImg.Attributes.Add("class", "fa fa-arrow-circle-o-up");
                                priorityHighImg.Attributes.Add("style", "color:red");
                                priorityHigh.Controls.Add(priorityHighImg);
                            }
                            else if (activity.PriorityId ==  (long)(Enums.PriorityIDs.Normal))
                            {
                                HtmlGenericControl priorityNormal = new HtmlGenericControl("SPAN");
                                priorityNormal.ID = activity.Id + "_priority_normal_" + kanban.columnname;
                                priorityNormal.Attributes.Add("class", "normal");
                                priority.Controls.Add(priorityNormal);
                                HtmlGenericControl priorityNormalImg = new HtmlGenericControl("I");
                                priorityNormalImg.ID = activity.Id + "_priority_normal_icon_" + kanban.columnname;
                                priorityNormalImg.Attributes.Add("class", "fa fa-arrow-circle-o-right");
                                priorityNormalImg.Attributes.Add("style", "color:blue");
                                priorityNormal.Controls.Add(priorityNormalImg);
                            }
                            else
                            {
                                HtmlGenericControl priorityLow = new HtmlGenericControl("SPAN");
                                priorityLow.ID = activity.Id + "_priority_low_" + kanban.columnname;
                                priorityLow.Attributes.Add("class", "low");
                                priority.Controls.Add(priorityLow);
                                HtmlGenericControl priorityLowImg = new HtmlGenericControl("I");
                                priorityLowImg.ID = activity.Id + "_priority_low_icon_" + kanban.columnname;
                                priorityLowImg.Attributes.Add("class", "fa fa-arrow-circle-o-down");
                                priorityLowImg.Attributes.Add("style", "color:green");
                                priorityLow.Controls.Add(priorityLowImg);
                            }


                            //DIV FOR ESTIMATED HOURS
                            HtmlGenericControl est = new HtmlGenericControl("SPAN");
                            // The day figure means different things by case. For progress other
                            // than 100 it is the days from now until EndDate, which turns negative
                            // once overdue. At 100 it is the days from StartDate to SolveDate, or
                            // 0 when SolveDate is null. TimeSpan.Days truncates toward zero, so an
                            // EndDate 3 days 20 hours ahead gives 3, and one 10 hours past gives
                            // 0.
                            int hours = 0;
                            if (activity.Progress != 100)
                            {
                                hours = (activity.EndDate - DateTime.Now).Days;
                            }
                            else
                            {
                                if (activity.Progress == 100)
                                {
                                    if (activity.SolveDate != null)
                                    {
                                        hours = ((DateTime)activity.SolveDate - activity.StartDate).Days;
                                    }
                                }
                            }
                            est.ID = activity.Id + "_est_" + kanban.columnname;
                            est.Attributes.Add("class", "taks-hours");
                            // Rendered with a d suffix, for example 3 d or -2 d.
                            est.InnerHtml = (hours.ToString() + " d");
                            row1.Controls.Add(est);


                            //ROW 2 FOR COMMENTS
                            HtmlGenericControl row2 = new HtmlGenericControl("DIV");
                            row2.ID = activity.Id + "_comments_" + kanban.columnname;
                            row2.Attributes.Add("class", "col-xs-6 text-right");
                            row.Controls.Add(row2);

                            //SPAN FOR COMMENTS
                            HtmlGenericControl comments = new HtmlGenericControl("SPAN");
                            comments.ID = activity.Id + "_comments_span_" + kanban.columnname;
                            row2.Controls.Add(comments);
                            HtmlGenericControl commentsImage = new HtmlGenericControl("I");
                            commentsImage.ID = activity.Id + "_comments_span_icon_" + kanban.columnname;
                            commentsImage.Attributes.Add("class", "fa fa-commenting-o");
                            // The comments icon opens the window with mode 1 and shows the comment
                            // count fetched before the card was built.
                            commentsImage.Attributes.Add("onclick", "openRadWindow(" + activity.Id + ",1)");
                            commentsImage.Attributes.Add("onmouseover", "");
                            commentsImage.Attributes.Add("style", "cursor: pointer; ");
                            commentsImage.InnerHtml = commentsNumber.ToString();
                            comments.Controls.Add(commentsImage);

                            //SPAN FOR DOCUMENTS
                            HtmlGenericControl documents = new HtmlGenericControl("SPAN");
                            documents.ID = activity.Id + "_dokument_span_" + kanban.columnname;
                            row2.Controls.Add(documents);
                            HtmlGenericControl documentsImage = new HtmlGenericControl("I");
                            documentsImage.ID = activity.Id + "_dokument_span_icon_" + kanban.columnname;
                            documentsImage.Attributes.Add("class", "fa fa-paperclip");
                            // The paperclip icon opens the window with mode 2 and shows the
                            // document count.
                            documentsImage.Attributes.Add("onclick", "openRadWindow(" + activity.Id + ",2)");
                            documentsImage.Attributes.Add("onmouseover", "");
                            documentsImage.Attributes.Add("style", "cursor: pointer;");
                            documentsImage.InnerHtml = documentNumber.ToString();
                            documents.Controls.Add(documentsImage);
                        }
                    }

                    //Prebroji koliko ih ima!
                    captionSpanNumber.InnerHtml = count1.ToString();

                    //DODAVANJE KARTICE
                    HtmlGenericControl kanbanAdd = new HtmlGenericControl("DIV");
                    // The add-card tile is appended after all cards so it is always the last child
                    // of the column.
                    kanbanAdd.ID = kanban.columnname + "_add";
                    kanbanAdd.Attributes.Add("class", "drag-box written-add-card");
                    // It repeats the column's dragobj and columnId so a card dragged over the tile
                    // can be matched to this column.
                    kanbanAdd.Attributes.Add("dragobj", count.ToString());
                    kanbanAdd.Attributes.Add("columnId", kanban.columnid.ToString());
                    // colorid exposes the column colour to client script.
                    kanbanAdd.Attributes.Add("colorid", kanban.columncolor);
                    // Only this handler argument goes through JavaScriptStringEncode, so quotes or
                    // backslashes in the column name stay inside the quoted argument.
                    kanbanAdd.Attributes.Add("ondragover", "handleDragOver(event,'" + System.Web.HttpUtility.JavaScriptStringEncode(kanban.columnname + "_add") + "')");
                    column.Controls.Add(kanbanAdd);

                    HtmlGenericControl kanbanAddImg = new HtmlGenericControl("I");
                    kanbanAddImg.ID = kanban.columnname + "_add_img";
                    kanbanAddImg.Attributes.Add("class", "fa fa-plus-circle");
                    kanbanAddImg.Attributes.Add("aria-hidden", "true");
                    kanbanAddImg.Attributes.Add("onmouseover", "");
                    kanbanAddImg.Attributes.Add("style", "cursor: pointer;");
                    kanbanAddImg.Attributes.Add("data-reveal-id", "addCard");
                    // fnaddCard gets one string of column id, project id and user id joined by
                    // semicolons, such as '12;5;7', which the client side must split.
                    kanbanAddImg.Attributes.Add("onclick", "fnaddCard('" + kanban.columnid + ";" + currentProject.Id + ";" + LoggedUser.Id + "')");
                    kanbanAdd.Controls.Add(kanbanAddImg);
                   
                    HtmlGenericControl kanbanAddChanged = new HtmlGenericControl("SPAN");
                    kanbanAddChanged.ID = kanban.columnname + "_add_card";
                    kanbanAddChanged.InnerHtml = Resources.ProjectManagementUI.UI_Add_Card;
                    // The label span is nested inside the plus icon element, not placed beside it,
                    // so it is inside the element the onclick is attached to.
                    kanbanAddImg.Controls.Add(kanbanAddChanged);

                }





            }
        }
    }
}
