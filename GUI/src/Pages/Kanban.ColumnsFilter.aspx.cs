/*
 * Builds the server-side markup for a Kanban board, keeping only the activities that match a
 * search text, a field filter or both. The single method reads the current project's column
 * settings in the session language. For each column that is not hidden, it assembles a container
 * div with a caption, a task-count badge and a column menu, then one card per matching activity,
 * then an add-card box. Each card draws on several repository calls: filtered activity lookup,
 * comment and document counts, and assigned users. Cards are wired to client-side script functions
 * by name and by element IDs built from the column name and activity id. The method reads page
 * members (currentProject, userforcolumns, roleProjectId, LoggedUser), so these must be populated
 * before it is called.
 */
using Repository;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ProjectManagement.Model.EntityDataModel;
using Utilities.Config;
using System.Web.Security;
using System.Security.Cryptography;
using GUI.Shared;
using LicenceValidator;

namespace GUI.Pages
{
    public partial class Kanban : BasePage
    {

        /// <summary>
        /// Walks the column settings in list order and builds the div tree for each visible column;
        /// searchFilter and filter together choose which activity lookup is used. When both are
        /// empty, none of the lookup branches runs, so every column gets its caption, menu and add
        /// box but no cards, and its badge shows 0.
        /// </summary>
        private void UcitajKoloneFilter(string searchFilter, string filter)
        {
            // Session["lang"] must already be set, because ToString on a missing entry throws; the
            // value picks the language of the localized column descriptions.
            var lang = Session["lang"].ToString();

            ActivityRepository ar = new ActivityRepository();
            KanbanRepository kr = new KanbanRepository();

            // Column settings are fetched once for the whole board. The list order drives the
            // counter below and decides which column counts as last.
            List<Repository.KanbanProjectSettingLocalized> kanbanLocalized = kr.GetAllSettingsForProject(currentProject.Id, lang, userforcolumns);
            // The total counts hidden settings too, so it is compared against counter rather than
            // against the number of rendered columns.
            int numberofcolumns = kanbanLocalized.Count;
            // counter is 1-based and goes up for every setting, hidden ones included. With
            // settings A, B(hidden), C, the dragcont values come out as 1 and 3, leaving a gap
            // where B would be.
            var counter = 0;
            foreach (KanbanProjectSettingLocalized columnSetting in kanbanLocalized)
            {
                counter++;


                // hide is compared with true rather than tested directly, so both false and a
                // missing (null) value count as visible.
                if (columnSetting.hide != true)
                {
                    HtmlGenericControl childDiv = new HtmlGenericControl("DIV");
                    // The column name becomes the root of every child control ID in this column,
                    // so the names must be distinct for the IDs to stay distinct.
                    childDiv.ID = columnSetting.columnname;
                    childDiv.Attributes.Add("class", "drag-container col-lg-3 col-md-3 col-sm-12 col-xs-12 board-wrapper");
                    childDiv.Attributes.Add("runat", "server");
                    // dragcont on the column and dragobj on its cards and add box carry the same
                    // counter value. This lets client code match a draggable item to its column
                    // container.
                    childDiv.Attributes.Add("dragcont", counter.ToString());
                    childDiv.Attributes.Add("columnid", columnSetting.columnid.ToString() );

                    // Only the setting at the last position of the full list gets float:right. If
                    // that setting is hidden, it is skipped before this point, and every rendered
                    // column floats left.
                    if (counter < numberofcolumns)
                    {
                        childDiv.Attributes.Add("style", "float:left");
                    }
                    else
                    {
                        childDiv.Attributes.Add("style", "float:right");
                    }

                    HtmlGenericControl innerChildDiv = new HtmlGenericControl("DIV");
                    innerChildDiv.ID = columnSetting.columnname + "_caption";
                    innerChildDiv.Attributes.Add("class", "caption light bordered");
                    // The column colour is concatenated straight into the inline style. The same
                    // colour is reused below for each card's top border and for the add box's
                    // colorid attribute.
                    innerChildDiv.Attributes.Add("style", "border-top-color:" + columnSetting.columncolor + "!important");
                    childDiv.Controls.Add(innerChildDiv);

                    HtmlGenericControl column_title = new HtmlGenericControl("SPAN");
                    column_title.ID = columnSetting.columnname + "_captionspan";
                    column_title.Attributes.Add("class", "caption-subject font-dark bold uppercase");
                    // InnerText HTML-encodes the localized description, so markup characters in a
                    // column name are shown as text rather than parsed.
                    column_title.InnerText = columnSetting.columndescriptionlocalized;
                    innerChildDiv.Controls.Add(column_title);

                    HtmlGenericControl column_number = new HtmlGenericControl("SPAN");
                    column_number.ID = columnSetting.columnname + "_captionspannumber";
                    column_number.Attributes.Add("class", "badge badge-default task-number");
                    // The badge starts at "0" and is overwritten after the activity loop, when the
                    // number of cards that passed the filter is known.
                    column_number.InnerHtml = "0";
                    innerChildDiv.Controls.Add(column_number);

                    // The menu is a div holding a chevron icon and a UL. Edit and delete items are
                    // added only for one role value, and the move item is always added.
                    HtmlGenericControl column_menu = new HtmlGenericControl("DIV");
                    column_menu.ID = columnSetting.columnname + "_column_menu";
                    column_menu.Attributes.Add("class", "column-menu");
                    innerChildDiv.Controls.Add(column_menu);

                    HtmlGenericControl column_menu_arrow = new HtmlGenericControl("I");
                    column_menu_arrow.ID = columnSetting.columnname + "_strelica";
                    column_menu_arrow.Attributes.Add("class", "fa fa-chevron-down");
                    column_menu_arrow.Attributes.Add("aria-hidden", "true");
                    column_menu.Controls.Add(column_menu_arrow);

                    HtmlGenericControl column_menu_list = new HtmlGenericControl("UL");
                    column_menu_list.ID = columnSetting.columnname + "_menulist";
                    column_menu.Controls.Add(column_menu_list);




                    // Edit and delete entries appear only when roleProjectId equals 2; for any
                    // other value the menu holds just the move entry.
                    if (roleProjectId == 2)
                    {
                        HtmlGenericControl column_menu_list_item_filter = new HtmlGenericControl("LI");
                        column_menu_list_item_filter.ID = columnSetting.columnname + "_menulistitemfilter";
                        column_menu_list_item_filter.Attributes.Add("class", "column-menu-filter");
                        column_menu_list_item_filter.Attributes.Add("data-toggle", "modal");
                        column_menu_list_item_filter.Attributes.Add("data-target", "#columnrenameID");
                        // The data-myvaluerename and data-myvaluerenameId attributes pass the
                        // column name and id to the modal opened through data-target
                        // #columnrenameID.
                        column_menu_list_item_filter.Attributes.Add("data-myvaluerename", columnSetting.columnname);
                        column_menu_list_item_filter.Attributes.Add("data-myvaluerenameId", columnSetting.columnid.ToString());
                        column_menu_list.Controls.Add(column_menu_list_item_filter);

                        HtmlGenericControl column_menu_list_item_filter_ima = new HtmlGenericControl("I");
                        column_menu_list_item_filter_ima.ID = columnSetting.columnname + "_filterimmage";
                        column_menu_list_item_filter_ima.Attributes.Add("class", "fa fa-pencil-square-o");
                        column_menu_list_item_filter_ima.Attributes.Add("aria-hidden", "true");
                        // The label is set through InnerHtml, so the resource text is emitted
                        // without encoding.
                        column_menu_list_item_filter_ima.InnerHtml = Resources.ProjectManagementUI.Kanban_Edit;
                        column_menu_list_item_filter.Controls.Add(column_menu_list_item_filter_ima);

                        HtmlGenericControl column_menu_list_item_delete = new HtmlGenericControl("LI");
                        column_menu_list_item_delete.ID = columnSetting.columnname + "_menulistitemdelete";
                        column_menu_list_item_delete.Attributes.Add("class", "column-menu-delete");
                        column_menu_list_item_delete.Attributes.Add("data-toggle", "modal");
                        column_menu_list_item_delete.Attributes.Add("data-target", "#columndeleteID");
                        column_menu_list_item_delete.Attributes.Add("data-myvaluedelete", columnSetting.columnname);
                        column_menu_list_item_delete.Attributes.Add("data-myvaluedeleteId", columnSetting.columnid.ToString());
                        column_menu_list.Controls.Add(column_menu_list_item_delete);

                        HtmlGenericControl column_menu_list_item_delete_img = new HtmlGenericControl("I");
                        column_menu_list_item_delete_img.ID = columnSetting.columnname + "_deleteimmage";
                        column_menu_list_item_delete_img.Attributes.Add("class", "fa fa-trash");
                        column_menu_list_item_delete_img.Attributes.Add("aria-hidden", "true");
                        column_menu_list_item_delete_img.InnerHtml = Resources.ProjectManagementUI.UI_DeleteColumn;
                        column_menu_list_item_delete.Controls.Add(column_menu_list_item_delete_img);

                    }


                    // The move entry is built for every visible column regardless of role and
                    // opens the #columnmoveID modal.
                    HtmlGenericControl column_menu_list_item_move = new HtmlGenericControl("LI");
                    column_menu_list_item_move.ID = columnSetting.columnname + "_menulistitemmove";
                    column_menu_list_item_move.Attributes.Add("class", "column-menu-move");
                    column_menu_list_item_move.Attributes.Add("data-toggle", "modal");
                    column_menu_list_item_move.Attributes.Add("data-target", "#columnmoveID");
                    column_menu_list_item_move.Attributes.Add("data-myvalue", columnSetting.columnname);
                    // data-myposition carries the column's stored ordinal number, not the counter,
                    // so the two can differ when settings are hidden or ordinals have gaps.
                    column_menu_list_item_move.Attributes.Add("data-myposition", columnSetting.ordinalnumber.ToString());
                    column_menu_list.Controls.Add(column_menu_list_item_move);

                    HtmlGenericControl column_menu_list_item_move_img = new HtmlGenericControl("I");
                    column_menu_list_item_move_img.ID = columnSetting.columnname + "_moveimmage";
                    column_menu_list_item_move_img.Attributes.Add("class", "fa fa-arrows");
                    column_menu_list_item_move_img.Attributes.Add("aria-hidden", "true");
                    column_menu_list_item_move_img.InnerText = Resources.ProjectManagementUI.UI_MoveColumn;
                    column_menu_list_item_move.Controls.Add(column_menu_list_item_move_img);

                    // All activity links for this column and project are loaded first; each link
                    // is then resolved to an Activity through a filtered lookup.
                    List<ProjectManagement.Model.EntityDataModel.KanbanProjectActivity> lista = kr.GetAllKanbanActivitiesForColumn(columnSetting.columnid, currentProject.Id);

                    // Counts only the activities whose filtered lookup returned non-null, which
                    // makes it the number of cards actually rendered in this column.
                    int number_of_activities = 0;
                    foreach (ProjectManagement.Model.EntityDataModel.KanbanProjectActivity kpa in lista)
                    {
                        Activity activityK =null;
                        
                        // The branch is chosen by which of the two filters is non-empty: search
                        // only, field only, or both. A null argument is treated as non-empty here,
                        // because the comparisons are against string.Empty.
                        if (searchFilter != string.Empty && filter==string.Empty)
                        {
                             activityK = ar.GetByIdFilter(kpa.ActivityId,searchFilter);
                        }
                        else if (searchFilter == string.Empty && filter!=string.Empty)
                        {
                             activityK = ar.GetByIdFieldFilter(kpa.ActivityId,filter);
                           
                        }
                        else if (searchFilter != string.Empty && filter != string.Empty)
                        {
                             activityK = ar.GetByIdSearchAndFieldFilter(kpa.ActivityId,searchFilter,filter);

                           
                        }

                        // A null result means the activity failed the filter (or no branch ran),
                        // and the activity produces no card and is not counted.
                        if (activityK != null)
                        {
                            number_of_activities++;

                            // These two counts are fetched per card, so a column with n matching
                            // activities issues 2n extra count queries in addition to the user
                            // lookup further down.
                            int number_of_comments = kr.GetNumberOfComments(activityK.Id);
                            int number_of_documents = kr.GetNumberOfDocuments(activityK.Id);

                            HtmlGenericControl task = new HtmlGenericControl("DIV");
                            // The card's ID is the bare activity id, and the drag handlers below
                            // receive the same id as a quoted string argument.
                            task.ID = activityK.Id.ToString();
                            task.Attributes.Add("class", "drag-box portlet light bordered light-yellow activity");
                            task.Attributes.Add("runat", "server");
                            task.Attributes.Add("draggable", "true");
                            task.Attributes.Add("dragobj", counter.ToString());
                            task.Attributes.Add("columnId", columnSetting.columnid.ToString());
                            // The three drag handlers are attached inline by function name and
                            // must exist in the page's script; each receives the event and the
                            // activity id.
                            task.Attributes.Add("ondragstart", "handleDragStart(event,'" + activityK.Id.ToString() + "')");
                            task.Attributes.Add("style", "display:block");
                            task.Attributes.Add("ondragend", "handleDragEnd(event,'" + activityK.Id.ToString() + "')");
                            task.Attributes.Add("ondragover", "handleDragOver(event,'" + activityK.Id.ToString() + "')");
                            // This second style entry for the same key replaces the display:block
                            // value set a few lines above, so the rendered style holds only the
                            // border colour.
                            task.Attributes.Add("style", "border-top-color:" + columnSetting.columncolor + "!important");
                            childDiv.Controls.Add(task);

                            HtmlGenericControl div_describer = new HtmlGenericControl("DIV");
                            // The status element IDs use only the activity id, unlike most card
                            // children, which also append the column name.
                            div_describer.ID = activityK.Id.ToString() + "_status";
                            div_describer.Attributes.Add("class", "task-status");
                            task.Controls.Add(div_describer);
                            
                            // A closed activity shows a green checked-box icon; any other value of
                            // IsClosed, including null, shows a red empty box. Both spans carry
                            // the class "done".
                            if (activityK.IsClosed == true)
                            {
                                //status is done
                                HtmlGenericControl statusdone_span = new HtmlGenericControl("SPAN");
                                statusdone_span.ID = activityK.Id.ToString() + "_status_done";
                                statusdone_span.Attributes.Add("class", "done");
                                div_describer.Controls.Add(statusdone_span);

                                HtmlGenericControl statusdone_span_icon = new HtmlGenericControl("I");
                                statusdone_span_icon.ID = activityK.Id.ToString() + "_status_done_image";
                                statusdone_span_icon.Attributes.Add("class", "fa fa-check-square-o");
                                statusdone_span_icon.Attributes.Add("style", "color:green");
                                statusdone_span.Controls.Add(statusdone_span_icon);

                            }
                            else
                            {
                                //no
                                HtmlGenericControl statusopen_span = new HtmlGenericControl("SPAN");
                                statusopen_span.ID = activityK.Id.ToString() + "_status_open";
                                statusopen_span.Attributes.Add("class", "done");
                                div_describer.Controls.Add(statusopen_span);

                                HtmlGenericControl statusopen_span_icon = new HtmlGenericControl("I");
                                statusopen_span_icon.ID = activityK.Id.ToString() + "_status_open_image";
                                statusopen_span_icon.Attributes.Add("class", "fa fa-square-o");
                                statusopen_span_icon.Attributes.Add("style", "color:red");
                                statusopen_span.Controls.Add(statusopen_span_icon);
                            }

                            //OVER HOVER
                            HtmlGenericControl div_overHover = new HtmlGenericControl("DIV");
                            div_overHover.ID = activityK.Id.ToString() + "_edit_" + columnSetting.columnname;
                            div_overHover.Attributes.Add("class", "task-edit");
                            task.Controls.Add(div_overHover);

                            HtmlGenericControl div_overHover_img = new HtmlGenericControl("I");
                            div_overHover_img.ID = activityK.Id.ToString() + "_editimage_" + columnSetting.columnname;
                            div_overHover_img.Attributes.Add("class", "fa fa-edit");
                            // openRadWindow gets the activity id and a mode number: 0 for this
                            // edit icon, 1 for the comments icon and 2 for the documents icon
                            // further down.
                            div_overHover_img.Attributes.Add("onclick", "openRadWindow(" + activityK.Id.ToString() + ",0)");
                            div_overHover_img.Attributes.Add("onmouseover", "");
                            div_overHover_img.Attributes.Add("style", "cursor: pointer; ");
                            div_overHover.Controls.Add(div_overHover_img);

                            //CONTENT
                            HtmlGenericControl div_content = new HtmlGenericControl("DIV");
                            div_content.ID = activityK.Id.ToString() + "_content_" + columnSetting.columnname;
                            div_content.Attributes.Add("class", "taks-content-wraper");
                            task.Controls.Add(div_content);

                            HtmlGenericControl div_content_div_portlet = new HtmlGenericControl("DIV");
                            div_content_div_portlet.ID = activityK.Id.ToString() + "_title_" + columnSetting.columnname;
                            div_content_div_portlet.Attributes.Add("class", "portlet-title");
                            div_content.Controls.Add(div_content_div_portlet);

                            HtmlGenericControl div_content_div_caption = new HtmlGenericControl("DIV");
                            div_content_div_caption.ID = activityK.Id + "_caption_" + columnSetting.columnname;
                            div_content_div_caption.Attributes.Add("class", "caption");
                            div_content_div_portlet.Controls.Add(div_content_div_caption);

                            HtmlGenericControl div_content_div_caption_span = new HtmlGenericControl("SPAN");
                            div_content_div_caption_span.ID = activityK.Id + "_caption_span_" + columnSetting.columnname;
                            div_content_div_caption_span.Attributes.Add("class", "caption-subject font-dark bold uppercase");
                            // The activity name goes through InnerText and is therefore
                            // HTML-encoded.
                            div_content_div_caption_span.InnerText = activityK.Name;
                            div_content_div_caption.Controls.Add(div_content_div_caption_span);


                            HtmlGenericControl div_content_div_caption_nav = new HtmlGenericControl("DIV");
                            div_content_div_caption_nav.ID = activityK.Id + "_about_" + columnSetting.columnname;
                            div_content_div_caption_nav.Attributes.Add("class", "task-about");

                            // Description must be non-null here. Anything longer than 50
                            // characters is cut to its first 50 with no ellipsis added; a
                            // 120-character description shows characters 0–49.
                            if (activityK.Description.Length <= 50)
                            {
                                div_content_div_caption_nav.InnerText = activityK.Description;
                            }
                            else
                            {
                                div_content_div_caption_nav.InnerText = activityK.Description.Substring(0, 50);
                            }

                            div_content.Controls.Add(div_content_div_caption_nav);

                        
                            HtmlGenericControl div_content_div_date = new HtmlGenericControl("DIV");
                            div_content_div_date.ID = activityK.Id + "_dates_" + columnSetting.columnname;
                            div_content_div_date.Attributes.Add("class", "task-date");
                            div_content.Controls.Add(div_content_div_date);

                            HtmlGenericControl div_content_div_date_start = new HtmlGenericControl("I");
                            div_content_div_date_start.ID = activityK.Id + "_start_" + columnSetting.columnname;
                            div_content_div_date_start.Attributes.Add("class", "fa fa-calendar");
                            // The start and end dates are written as pre-localized strings through
                            // InnerHtml, without encoding.
                            div_content_div_date_start.InnerHtml = activityK.StartDateLocalized;
                            div_content_div_date.Controls.Add(div_content_div_date_start);

                            HtmlGenericControl div_content_div_date_end = new HtmlGenericControl("I");
                            div_content_div_date_end.ID = activityK.Id + "_end_" + columnSetting.columnname;
                            div_content_div_date_end.Attributes.Add("class", "fa fa-angle-right");
                            div_content_div_date_end.InnerHtml = activityK.EndDateLocalized;
                            div_content_div_date.Controls.Add(div_content_div_date_end);

                            HtmlGenericControl div_content_div_progress = new HtmlGenericControl("DIV");
                            div_content_div_progress.ID = activityK.Id + "_progress_" + columnSetting.columnname;
                            div_content_div_progress.Attributes.Add("class", "progress");
                            div_content.Controls.Add(div_content_div_progress);

                            HtmlGenericControl div_content_div_progress_bar = new HtmlGenericControl("DIV");
                            div_content_div_progress_bar.ID = activityK.Id + "_progressbar_" + columnSetting.columnname;
                            div_content_div_progress_bar.Attributes.Add("class", "progress-bar bg-success");
                            div_content_div_progress_bar.Attributes.Add("role", "progressbar");
                            // Progress drives the bar width, the aria value and the label. For
                            // Progress 40, that renders "width: 40%", aria-valuenow 40 and the
                            // text "40%".
                            div_content_div_progress_bar.Attributes.Add("style", "width: " + activityK.Progress + "%");
                            div_content_div_progress_bar.Attributes.Add("aria-valuenow", activityK.Progress.ToString());
                            div_content_div_progress_bar.Attributes.Add("aria-valuemin", "0");
                            div_content_div_progress_bar.Attributes.Add("aria-valuemax", "100");
                            div_content_div_progress_bar.InnerHtml = activityK.Progress + "%";
                            div_content_div_progress.Controls.Add(div_content_div_progress_bar);

                            //ASSIGN
                            HtmlGenericControl div_content_div_assign = new HtmlGenericControl("DIV");
                            div_content_div_assign.ID = activityK.Id + "_assigned_" + columnSetting.columnname;
                            div_content_div_assign.Attributes.Add("class", "taks-asigned");
                            div_content.Controls.Add(div_content_div_assign);

                            HtmlGenericControl div_content_div_assign_avatar = new HtmlGenericControl("DIV");
                            div_content_div_assign_avatar.ID = activityK.Id + "_assigned_avatar_" + columnSetting.columnname;
                            div_content_div_assign_avatar.Attributes.Add("class", "task-avatar-wrapper");
                            div_content_div_assign.Controls.Add(div_content_div_assign_avatar);

                            // Each assigned user becomes one 42×42 round avatar image in the
                            // card's avatar wrapper.
                            List<ActivityUser> assigned = ar.GetAllUsersByActivityId(activityK.Id);

                            foreach (ActivityUser au in assigned)
                            {

                                HtmlGenericControl img_content_div_assign_background = new HtmlGenericControl("IMG");
                                img_content_div_assign_background.ID = activityK.Id + "_" + au.User.Id + "_avatar_img_backlog";
                                img_content_div_assign_background.Attributes.Add("class", "img-circle task-user-avatar");
                                img_content_div_assign_background.Attributes.Add("alt", "");

                                // With a file name, the src is the virtual path plus the
                                // configured AvatarPath plus the file name; without one, a fixed
                                // relative default image is used.
                                if (au.User.AvatarFileName != null)
                                {
                                    img_content_div_assign_background.Attributes.Add("src", getVirtualPath() + ConfigurationReader.Get("AvatarPath") + au.User.AvatarFileName);
                                }
                                else
                                {
                                    img_content_div_assign_background.Attributes.Add("src", "../repository/theme/assets/layouts/layout3/img/avatar.png");
                                }

                                img_content_div_assign_background.Attributes.Add("height", "42");
                                img_content_div_assign_background.Attributes.Add("width", "42");
                                // InnerText on an IMG is written as content between the img tags,
                                // not as alt or title text; the alt attribute above stays empty.
                                img_content_div_assign_background.InnerText = au.User.Name;

                                div_content_div_assign_avatar.Controls.Add(img_content_div_assign_background);

                            }

                            //ROW
                            HtmlGenericControl div_content_div_row = new HtmlGenericControl("DIV");
                            // The row sits directly under the card, after the content wrapper. Its
                            // left half holds priority and days and its right half holds the
                            // comment and document counters.
                            div_content_div_row.ID = activityK.Id + "_row_" + columnSetting.columnname;
                            div_content_div_row.Attributes.Add("class", "row");
                            task.Controls.Add(div_content_div_row);

                            HtmlGenericControl div_content_div_row_div1 = new HtmlGenericControl("DIV");
                            div_content_div_row_div1.ID = activityK.Id + "_row1_" + columnSetting.columnname;
                            div_content_div_row_div1.Attributes.Add("class", "col-xs-6");
                            div_content_div_row.Controls.Add(div_content_div_row_div1);

                            HtmlGenericControl div_content_div_row_div1_prior = new HtmlGenericControl("DIV");
                            div_content_div_row_div1_prior.ID = activityK.Id + "_priority_" + columnSetting.columnname;
                            div_content_div_row_div1_prior.Attributes.Add("class", "task-priority");
                            div_content_div_row_div1.Controls.Add(div_content_div_row_div1_prior);

                            // PriorityId 1 gets the red up arrow and 2 the blue right arrow. Every
                            // other value, including unexpected ones, falls to the default green
                            // down arrow.
                            switch (activityK.PriorityId)
                            {
                                case (1):
                                    //high
                                    HtmlGenericControl div_content_div_row_div1_prior_high = new HtmlGenericControl("SPAN");
                                    div_content_div_row_div1_prior_high.ID = activityK.Id + "_priority_high_" + columnSetting.columnname;
                                    div_content_div_row_div1_prior_high.Attributes.Add("class", "high show");
                                    div_content_div_row_div1_prior.Controls.Add(div_content_div_row_div1_prior_high);

                                    HtmlGenericControl div_content_div_row_div1_prior_high_ico = new HtmlGenericControl("I");
                                    div_content_div_row_div1_prior_high_ico.ID = activityK.Id + "_priority_high_icon_" + columnSetting.columnname;
                                    div_content_div_row_div1_prior_high_ico.Attributes.Add("class", "fa fa-arrow-circle-o-up");
                                    div_content_div_row_div1_prior_high_ico.Attributes.Add("style", "color:red");
                                    div_content_div_row_div1_prior_high.Controls.Add(div_content_div_row_div1_prior_high_ico);

                                    break;
                                case (2):
                                    //normal
                                    HtmlGenericControl div_content_div_row_div1_prior_normal = new HtmlGenericControl("SPAN");
                                    div_content_div_row_div1_prior_normal.ID = activityK.Id + "_priority_normal_" + columnSetting.columnname;
                                    div_content_div_row_div1_prior_normal.Attributes.Add("class", "normal");
                                    div_content_div_row_div1_prior.Controls.Add(div_content_div_row_div1_prior_normal);

                                    HtmlGenericControl div_content_div_row_div1_prior_normal_ico = new HtmlGenericControl("I");
                                    div_content_div_row_div1_prior_normal_ico.ID = activityK.Id + "_priority_normal_icon_" + columnSetting.columnname;
                                    div_content_div_row_div1_prior_normal_ico.Attributes.Add("class", "fa fa-arrow-circle-o-right");
                                    div_content_div_row_div1_prior_normal_ico.Attributes.Add("style", "color:blue");
                                    div_content_div_row_div1_prior_normal.Controls.Add(div_content_div_row_div1_prior_normal_ico);

                                    break;
                                // The default branch also covers any PriorityId outside 1 and 2,
                                // so an unknown priority is displayed as low.
                                default:
                                    //low
                                    HtmlGenericControl div_content_div_row_div1_prior_low = new HtmlGenericControl("SPAN");
                                    div_content_div_row_div1_prior_low.ID = activityK.Id + "_priority_low_" + columnSetting.columnname;
                                    div_content_div_row_div1_prior_low.Attributes.Add("class", "low");
                                    div_content_div_row_div1_prior.Controls.Add(div_content_div_row_div1_prior_low);

                                    HtmlGenericControl div_content_div_row_div1_prior_low_ico = new HtmlGenericControl("I");
                                    div_content_div_row_div1_prior_low_ico.ID = activityK.Id + "_priority_low_icon_" + columnSetting.columnname;
                                    div_content_div_row_div1_prior_low_ico.Attributes.Add("class", "fa fa-arrow-circle-o-down");
                                    div_content_div_row_div1_prior_low_ico.Attributes.Add("style", "color:green");
                                    div_content_div_row_div1_prior_low.Controls.Add(div_content_div_row_div1_prior_low_ico);

                                    break;
                            }



                            //KALENDAR
                            int numberOfDays = 0;

                            // While progress is below or above 100, the figure is whole days from
                            // now until EndDate. TimeSpan.Days truncates toward zero, so an
                            // EndDate 3.5 days ahead shows 3, and one 2.5 days past shows -2.
                            if (activityK.Progress != 100)
                            {
                                numberOfDays = (activityK.EndDate - DateTime.Now).Days;
                            }
                            else if (activityK.Progress == 100)
                            {
                                if (activityK.SolveDate != null)
                                {
                                    // At exactly 100 progress, the figure becomes the span from
                                    // StartDate to SolveDate, which is 0 if SolveDate is null. The
                                    // difference is turned to text and parsed back to read Days; a
                                    // solve 10 days 6 hours after start shows 10.
                                    numberOfDays = (TimeSpan.Parse((activityK.SolveDate - activityK.StartDate).ToString())).Days;
                                }
                            }

                            HtmlGenericControl est_span = new HtmlGenericControl("SPAN");
                            est_span.ID = activityK.Id.ToString() + "_est_" + columnSetting.columnname;
                            est_span.Attributes.Add("class", "taks-hours");
                            // The figure is shown with a " d" suffix, e.g. "3 d", and can be
                            // negative for an open activity past its end date.
                            est_span.InnerHtml = (numberOfDays).ToString() + " d";
                            div_content_div_row_div1.Controls.Add(est_span);


                            HtmlGenericControl div_content_div_row_div2 = new HtmlGenericControl("DIV");
                            div_content_div_row_div2.ID = activityK.Id + "_comments_" + columnSetting.columnname;
                            div_content_div_row_div2.Attributes.Add("class", "col-xs-6 text-right");
                            div_content_div_row.Controls.Add(div_content_div_row_div2);

                            HtmlGenericControl div_content_div_row_div2_span = new HtmlGenericControl("SPAN");
                            div_content_div_row_div2_span.ID = activityK.Id + "_comments_span_" + columnSetting.columnname;
                            div_content_div_row_div2.Controls.Add(div_content_div_row_div2_span);


                            HtmlGenericControl div_content_div_row_div2_span_icon = new HtmlGenericControl("I");
                            div_content_div_row_div2_span_icon.ID = activityK.Id + "_comments_span_icon_" + columnSetting.columnname;
                            div_content_div_row_div2_span_icon.Attributes.Add("class", "fa fa-commenting-o");
                            // The comment count is the icon's inner content, so the number sits
                            // inside the clickable icon that opens mode 1.
                            div_content_div_row_div2_span_icon.Attributes.Add("onclick", "openRadWindow(" + activityK.Id.ToString() + ",1)");
                            div_content_div_row_div2_span_icon.Attributes.Add("onmouseover", "");
                            div_content_div_row_div2_span_icon.Attributes.Add("style", "cursor: pointer; ");

                            div_content_div_row_div2_span_icon.InnerHtml = number_of_comments.ToString();
                            div_content_div_row_div2_span.Controls.Add(div_content_div_row_div2_span_icon);


                            HtmlGenericControl div_content_div_row_div3_span = new HtmlGenericControl("SPAN");
                            div_content_div_row_div3_span.ID = activityK.Id + "_dokument_span_" + columnSetting.columnname;
                            div_content_div_row_div2.Controls.Add(div_content_div_row_div3_span);


                            HtmlGenericControl div_content_div_row_div3_span_icon = new HtmlGenericControl("I");
                            div_content_div_row_div3_span_icon.ID = activityK.Id + "_dokument_span_icon_" + columnSetting.columnname;
                            div_content_div_row_div3_span_icon.Attributes.Add("class", "fa fa-paperclip");
                            // The document count is placed and wired the same way as the comment
                            // count but opens mode 2. The ID uses "_dokument_" as it stands.
                            div_content_div_row_div3_span_icon.Attributes.Add("onclick", "openRadWindow(" + activityK.Id.ToString() + ",2)");
                            div_content_div_row_div3_span_icon.Attributes.Add("onmouseover", "");
                            div_content_div_row_div3_span_icon.Attributes.Add("style", "cursor: pointer;");
                            div_content_div_row_div3_span_icon.InnerHtml = number_of_documents.ToString();
                            div_content_div_row_div3_span.Controls.Add(div_content_div_row_div3_span_icon);
                            


                        }
                     }

                    // The badge now replaces its placeholder with the number of cards that passed
                    // the filter. For example, 5 linked activities of which 2 match give "2".
                    column_number.InnerHtml = number_of_activities.ToString();

                    //Dodati option da se doda novi task
                    HtmlGenericControl AddDiv = new HtmlGenericControl("DIV");
                    AddDiv.ID = columnSetting.columnname + "_add";
                    AddDiv.Attributes.Add("class", "drag-box written-add-card");
                    AddDiv.Attributes.Add("dragobj", counter.ToString());
                    AddDiv.Attributes.Add("columnId", columnSetting.columnid.ToString());
                    AddDiv.Attributes.Add("colorid", columnSetting.columncolor);
                    // The add box's ID is passed through JavaScriptStringEncode, so quotes or
                    // backslashes in the column name cannot end the quoted script argument early.
                    AddDiv.Attributes.Add("ondragover", "handleDragOver(event,'" + HttpUtility.JavaScriptStringEncode(columnSetting.columnname + "_add") + "')");
                    childDiv.Controls.Add(AddDiv);

                    HtmlGenericControl AddIconI = new HtmlGenericControl("I");
                    AddIconI.ID = columnSetting.columnname + "_add_img";
                    AddIconI.Attributes.Add("class", "fa fa-plus-circle");
                    AddIconI.Attributes.Add("aria-hidden", "true");
                    AddIconI.Attributes.Add("onmouseover", "");
                    AddIconI.Attributes.Add("style", "cursor: pointer;");
                    AddIconI.Attributes.Add("data-reveal-id", "addCard");
                    // The add handler receives one semicolon-joined string of column id, project
                    // id and logged-in user id. For example, column 5, project 12 and user 3 give
                    // "5;12;3".
                    AddIconI.Attributes.Add("onclick", "fnaddCard('" + columnSetting.columnid.ToString() + ";" + currentProject.Id.ToString() +";" + LoggedUser.Id.ToString() + "')");
                    AddDiv.Controls.Add(AddIconI);

                    HtmlGenericControl AddSpan = new HtmlGenericControl("SPAN");
                    AddSpan.ID = columnSetting.columnname + "_add_card";
                    // The add-card label is nested inside the plus icon and set with InnerHtml, so
                    // the resource text is emitted unencoded.
                    AddSpan.InnerHtml = Resources.ProjectManagementUI.UI_Add_Card;
                    AddIconI.Controls.Add(AddSpan);
                }
            }
        }

    }



}
