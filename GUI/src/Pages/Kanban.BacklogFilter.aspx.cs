/*
 * Builds the backlog column of the Kanban page from the current project's active activities that
 * match a free-text search, a field filter or both. UcitajBacklogFilter picks one of three
 * repository queries based on which of its two strings are non-empty. For each returned activity
 * for which GetKanbanAcitivity gives false, it builds a nested tree of HtmlGenericControl elements
 * as a draggable card and appends it to backlogcolumn. Each card also pulls comment and document
 * counts and its assigned users from the repositories. A non-draggable placeholder card is always
 * appended last, after whatever activity cards were built.
 */
using LicenceValidator;
using ProjectManagement.Model;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GUI.Pages
{
    public partial class Kanban : GUI.Shared.BasePage
    {
        /// <summary>
        /// Needs currentProject to be set on the page before the call, since every query is scoped
        /// by currentProject.Id. An unused filter is marked by the empty string, not by null. The
        /// tests compare against string.Empty, so a null argument counts as non-empty and selects
        /// the branch for a given value.
        /// </summary>
        private void UcitajBacklogFilter(string searchFilter, string filter)
        {
            // Both repositories serve the initial list and the per-card lookups inside the loop,
            // so one call makes several queries per rendered card.
            ActivityRepository activityRepository = new ActivityRepository();
            KanbanRepository kanbanRepository = new KanbanRepository();

            List<Activity> activity = null;

            // Only search text is given. For example, searchFilter "login" with filter "" takes
            // this branch.
            if (searchFilter != string.Empty && filter == string.Empty)
            {
                activity = activityRepository.GetAllActiveByProjectIdFilter(currentProject.Id, searchFilter, false);
            }
            else if (searchFilter == string.Empty && filter != string.Empty)
            {
                // Only the field filter is given, so the search text plays no part in the query.
                activity = activityRepository.GetAllActiveByProjectIdFieldFilter(currentProject.Id, filter, false);
            }
            else if (searchFilter != string.Empty && filter != string.Empty)
            {
                // Both values are non-empty, so a combined query receives the search text and the
                // field filter together.
                activity = activityRepository.GetAllActiveByProjectIdSearchAndFieldFilter(currentProject.Id, searchFilter, filter, false);
            }


            // Cards are appended in the order the repository returns the activities, so that order
            // is the order shown in the column.
            foreach (Activity act in activity)
            {
                // A card is built only when GetKanbanAcitivity returns false for the activity id.
                // Activities for which it returns true add nothing to the backlog.
                if (!kanbanRepository.GetKanbanAcitivity(act.Id))
                {
                    // The counts are read before building so they can be written into the comment
                    // and paperclip icons near the end of the card.
                    int Commetscnt = kanbanRepository.GetNumberOfComments(act.Id);
                    int Documentscnt = kanbanRepository.GetNumberOfDocuments(act.Id);

                    HtmlGenericControl divTaskWrapper = new HtmlGenericControl("DIV");
                    // The wrapper's ID is the bare activity id, and every child ID is that id plus
                    // a fixed suffix. For example, activity 17 yields "17", "17_status" and
                    // "17_edit", so IDs stay distinct between cards.
                    divTaskWrapper.ID = act.Id.ToString();
                    divTaskWrapper.Attributes.Add("class", "drag-box portlet light bordered light-gray task-wrapper task-backlog");
                    
                    divTaskWrapper.Attributes.Add("runat", "server");
                    divTaskWrapper.Attributes.Add("draggable", "true");
                    // dragobj and columnid are both "0", and handleDragStart receives '0' as its
                    // third argument. The placeholder at the end carries the same columnid, so
                    // backlog cards and the placeholder share one column marker.
                    divTaskWrapper.Attributes.Add("dragobj", "0");
                    divTaskWrapper.Attributes.Add("columnid", "0");
                    // The activity id is spliced into each inline handler string as a quoted
                    // JavaScript argument, so the client handlers receive the id of the card
                    // involved.
                    divTaskWrapper.Attributes.Add("ondragstart", "handleDragStart(event,'" + act.Id.ToString() + "','0')");
                    divTaskWrapper.Attributes.Add("style", "display:block");
                    divTaskWrapper.Attributes.Add("ondragend", "handleDragEnd(event,'" + act.Id.ToString() + "')");
                    divTaskWrapper.Attributes.Add("ondragover", "handleDragOver(event,'" + act.Id.ToString() + "')");

                    HtmlGenericControl StatusDiv = new HtmlGenericControl("DIV");
                    StatusDiv.ID = act.Id.ToString() + "_status";
                    StatusDiv.Attributes.Add("class", "task-status");
                    // The order of Controls.Add calls on the wrapper sets the render order:
                    // status, edit icon, content, then the bottom row.
                    divTaskWrapper.Controls.Add(StatusDiv);
                    // A closed activity gets a green checked box and an open one a red empty box.
                    // Both spans use the class "done", so only the IDs and icon classes differ
                    // between the two states.
                    if(act.IsClosed)
                    {
                        HtmlGenericControl Status_done = new HtmlGenericControl("SPAN");
                        Status_done.ID = act.Id.ToString() + "_status_done";
                        Status_done.Attributes.Add("class", "done");
                        StatusDiv.Controls.Add(Status_done);

                        HtmlGenericControl Status_done_icon = new HtmlGenericControl("I");
                        Status_done_icon.ID = act.Id.ToString() + "_status_done_image";
                        Status_done_icon.Attributes.Add("class", "fa fa-check-square-o");
                        Status_done_icon.Attributes.Add("style", "color:green");
                        Status_done.Controls.Add(Status_done_icon);
                    }
                    else
                    {
                        HtmlGenericControl Status_open = new HtmlGenericControl("SPAN");
                        Status_open.ID = act.Id.ToString() + "_status_open";
                        Status_open.Attributes.Add("class", "done");
                        StatusDiv.Controls.Add(Status_open);

                        HtmlGenericControl Status_open_icon = new HtmlGenericControl("I");
                        Status_open_icon.ID = act.Id.ToString() + "_status_open_image";
                        Status_open_icon.Attributes.Add("class", "fa fa-square-o");
                        Status_open_icon.Attributes.Add("style", "color:red");
                        Status_open.Controls.Add(Status_open_icon);
                    }

                    HtmlGenericControl editDiv = new HtmlGenericControl("DIV");
                    editDiv.ID = act.Id.ToString() + "_edit";
                    editDiv.Attributes.Add("class", "task-edit");
                    divTaskWrapper.Controls.Add(editDiv);

                    HtmlGenericControl editSpan = new HtmlGenericControl("I");
                    editSpan.ID = act.Id.ToString() + "_editimage";
                    editSpan.Attributes.Add("class", "fa fa-edit");
                    // openRadWindow gets the activity id and 0 here. The comment icon passes 1 and
                    // the paperclip passes 2, so the second argument is what tells the three
                    // clickable icons apart.
                    editSpan.Attributes.Add("onclick", "openRadWindow(" + act.Id.ToString() + ",0)");
                    editSpan.Attributes.Add("onmouseover", "");
                    editSpan.Attributes.Add("style", "cursor: pointer; ");
                    editDiv.Controls.Add(editSpan);

                    HtmlGenericControl divContentWrapper = new HtmlGenericControl("DIV");
                    divContentWrapper.ID = act.Id.ToString() + "_content";
                    divContentWrapper.Attributes.Add("class", "taks-content-wraper");
                    divTaskWrapper.Controls.Add(divContentWrapper);

                    HtmlGenericControl divTitle = new HtmlGenericControl("DIV");
                    divTitle.ID = act.Id.ToString() + "_title";
                    divTitle.Attributes.Add("class", "portlet-title");
                    divContentWrapper.Controls.Add(divTitle);


                    HtmlGenericControl divCaption = new HtmlGenericControl("DIV");
                    divCaption.ID = act.Id.ToString() + "_caption";
                    divCaption.Attributes.Add("class", "caption");
                    divTitle.Controls.Add(divCaption);

                    HtmlGenericControl SpanCaption = new HtmlGenericControl("SPAN");
                    SpanCaption.ID = act.Id.ToString() + "_caption_span";
                    SpanCaption.Attributes.Add("class", "caption-subject font-dark bold uppercase");
                    // The name is set through InnerText, so it is rendered as text rather than
                    // parsed as markup.
                    SpanCaption.InnerText = act.Name;
                    divCaption.Controls.Add(SpanCaption);

                    HtmlGenericControl DivAbout = new HtmlGenericControl("DIV");
                    DivAbout.ID = act.Id.ToString() + "_about_backlog";
                    DivAbout.Attributes.Add("class", "task-about");
                    // The description is cut to its first 50 characters with no marker added. A
                    // 73-character description shows characters 0 to 49, while one of 50
                    // characters or fewer is shown whole.
                    if (act.Description.Length <= 50)
                    {
                        DivAbout.InnerText = act.Description;
                    }
                    else
                    {
                        DivAbout.InnerText = act.Description.Substring(0, 50);
                    }
                    divContentWrapper.Controls.Add(DivAbout);

                    HtmlGenericControl divtaskdate = new HtmlGenericControl("DIV");
                    divtaskdate.ID = act.Id.ToString() + "_dates_backlog";
                    divtaskdate.Attributes.Add("class", "task-date");
                    divContentWrapper.Controls.Add(divtaskdate);

                    HtmlGenericControl startSpan = new HtmlGenericControl("I");
                    startSpan.ID = act.Id.ToString() + "_start_backlog";
                    startSpan.Attributes.Add("class", "fa fa-calendar");
                    // Both dates are set through InnerHtml, unlike the name and description, so
                    // their strings are emitted as markup inside the calendar and arrow icons.
                    startSpan.InnerHtml = act.StartDateLocalized;
                    divtaskdate.Controls.Add(startSpan);

                    HtmlGenericControl endSpan = new HtmlGenericControl("I");
                    endSpan.ID = act.Id.ToString() + "_end_backlog";
                    endSpan.Attributes.Add("class", "fa fa-angle-right");
                    endSpan.InnerHtml = act.EndDateLocalized;
                    divtaskdate.Controls.Add(endSpan);

                    HtmlGenericControl DivProgress = new HtmlGenericControl("DIV");
                    DivProgress.ID = act.Id.ToString() + "_progress_backlog";
                    DivProgress.Attributes.Add("class", "progress");
                    divContentWrapper.Controls.Add(DivProgress);

                    HtmlGenericControl DivProgressBar = new HtmlGenericControl("DIV");
                    DivProgressBar.ID = act.Id.ToString() + "_progressbar_backlog";
                    DivProgressBar.Attributes.Add("class", "progress-bar bg-success");
                    DivProgressBar.Attributes.Add("role", "progressbar");
                    // Progress drives both the bar width and its label. A value of 65 gives
                    // "width: 65%", aria-valuenow "65" and the text "65%", while the aria bounds
                    // stay fixed at 0 and 100.
                    DivProgressBar.Attributes.Add("style", "width: " + act.Progress + "%");
                    DivProgressBar.Attributes.Add("aria-valuenow", act.Progress.ToString());
                    DivProgressBar.Attributes.Add("aria-valuemin", "0");
                    DivProgressBar.Attributes.Add("aria-valuemax", "100");
                    DivProgressBar.InnerHtml = act.Progress.ToString() + "%";
                    DivProgress.Controls.Add(DivProgressBar);

                    HtmlGenericControl divAsignedUsers = new HtmlGenericControl("DIV");
                    divAsignedUsers.ID = act.Id.ToString() + "_assigned_backlog";
                    divAsignedUsers.Attributes.Add("class", "taks-asigned");
                    divContentWrapper.Controls.Add(divAsignedUsers);

                    HtmlGenericControl divUsers = new HtmlGenericControl("DIV");
                    divUsers.ID = act.Id.ToString() + "_assigned_avatar_backlog";
                    divUsers.Attributes.Add("class", "task-avatar-wrapper");
                    divAsignedUsers.Controls.Add(divUsers);

                    // This is a further repository query per card. An activity with no users
                    // leaves the avatar wrapper empty.
                    List<ActivityUser> activityUsers = activityRepository.GetAllUsersByActivityId(act.Id);
                    foreach (ActivityUser user in activityUsers)
                    {
                        HtmlGenericControl divUser = new HtmlGenericControl("IMG");
                        // The image ID joins the activity id and the user id, so the same user on
                        // two cards still gets two distinct IDs.
                        divUser.ID = act.Id.ToString() + "_" + user.User.Id.ToString() + "_avatar_img_backlog";
                        divUser.Attributes.Add("class", "img-circle task-user-avatar");
                        divUser.Attributes.Add("alt", "");
                        // With a file name, the src is the virtual path, the configured AvatarPath
                        // and the file name joined with nothing in between, so the configured
                        // value must carry its own separators. Without one, a fixed relative theme
                        // image is used instead.
                        if (user.User.AvatarFileName != null)
                        {
                            divUser.Attributes.Add("src", getVirtualPath() + Utilities.Config.ConfigurationReader.Get("AvatarPath") + user.User.AvatarFileName);
                        }
                        else
                        {
                            divUser.Attributes.Add("src", "../repository/theme/assets/layouts/layout3/img/avatar.png");
                        }
                        divUser.Attributes.Add("height", "42px");
                        divUser.Attributes.Add("width", "42px");
                        divUser.InnerText = user.User.Name;
                        divUsers.Controls.Add(divUser);
                    }

                    HtmlGenericControl RowDiv = new HtmlGenericControl("DIV");
                    RowDiv.ID = act.Id.ToString() + "_row_backlog";
                    RowDiv.Attributes.Add("class", "row");
                    divTaskWrapper.Controls.Add(RowDiv);

                    HtmlGenericControl RowDiv1 = new HtmlGenericControl("DIV");
                    RowDiv1.ID = act.Id.ToString() + "_row1_backlog";
                    RowDiv1.Attributes.Add("class", "col-xs-6");
                    RowDiv.Controls.Add(RowDiv1);

                    HtmlGenericControl priority = new HtmlGenericControl("DIV");
                    priority.ID = act.Id.ToString() + "_priority_backlog";
                    priority.Attributes.Add("class", "task-priority");
                    RowDiv1.Controls.Add(priority);
                    // Priority 1 shows a red up arrow and 2 a blue right arrow. Any other value,
                    // such as 0 or 3, falls through to the green down arrow, and only the high
                    // span gets the extra "show" class.
                    if (act.PriorityId == 1)
                    {
                        HtmlGenericControl highSpan = new HtmlGenericControl("SPAN");
                        highSpan.ID = act.Id.ToString() + "_priority_high_backlog";
                        highSpan.Attributes.Add("class", "high show");
                        priority.Controls.Add(highSpan);

                        HtmlGenericControl highSpanImg = new HtmlGenericControl("I");
                        highSpanImg.ID = act.Id.ToString() + "_priority_high_icon_backlog";
                        highSpanImg.Attributes.Add("class", "fa fa-arrow-circle-o-up");
                        highSpanImg.Attributes.Add("style", "color:red");
                        highSpan.Controls.Add(highSpanImg);
                    }
                    else if (act.PriorityId == 2)
                    {
                        HtmlGenericControl normalSpan = new HtmlGenericControl("SPAN");
                        normalSpan.ID = act.Id.ToString() + "_priority_normal_backlog";
                        normalSpan.Attributes.Add("class", "normal");
                        priority.Controls.Add(normalSpan);

                        HtmlGenericControl normalSpanImg = new HtmlGenericControl("I");
                        normalSpanImg.ID = act.Id.ToString() + "_priority_normal_icon_backlog";
                        normalSpanImg.Attributes.Add("class", "fa fa-arrow-circle-o-right");
                        normalSpanImg.Attributes.Add("style", "color:blue");
                        normalSpan.Controls.Add(normalSpanImg);
                    }
                    else
                    {
                        HtmlGenericControl lowSpan = new HtmlGenericControl("SPAN");
                        lowSpan.ID = act.Id.ToString() + "_priority_low_backlog";
                        lowSpan.Attributes.Add("class", "low");
                        priority.Controls.Add(lowSpan);

                        HtmlGenericControl lowSpanImg = new HtmlGenericControl("I");
                        lowSpanImg.ID = act.Id.ToString() + "_priority_low_icon_backlog";
                        lowSpanImg.Attributes.Add("class", "fa fa-arrow-circle-o-down");
                        lowSpanImg.Attributes.Add("style", "color:green");
                        lowSpan.Controls.Add(lowSpanImg);
                    }

                    // The day count defaults to 0 and is then chosen by completion. For an
                    // unfinished activity it is the whole days from now until EndDate, truncated
                    // toward zero. An end 3.5 days ahead shows "3 d", and an end already passed
                    // gives a negative number.
                    int timespan=0;
                    if (act.Progress != 100)
                    {
                        timespan = (act.EndDate - DateTime.Now).Days;
                    }
                    else if (act.Progress == 100)
                    {
                        // For a finished activity the count is the whole days from StartDate to
                        // SolveDate. When SolveDate is null the count stays at 0 and the card
                        // shows "0 d".
                        if (act.SolveDate != null)
                            timespan = ((DateTime)act.SolveDate - act.StartDate).Days;
                    }

                    HtmlGenericControl esthours = new HtmlGenericControl("SPAN");
                    esthours.ID = act.Id.ToString() + "_est_backlog";
                    esthours.Attributes.Add("class", "taks-hours");
                    esthours.InnerHtml = timespan.ToString() + " d";
                    RowDiv1.Controls.Add(esthours);

                    HtmlGenericControl RowDiv2 = new HtmlGenericControl("DIV");
                    RowDiv2.ID = act.Id.ToString() + "_comments_backlog";
                    RowDiv2.Attributes.Add("class", "col-xs-6 text-right");
                    RowDiv.Controls.Add(RowDiv2);

                    HtmlGenericControl RowDiv2Span = new HtmlGenericControl("SPAN");
                    RowDiv2Span.ID = act.Id.ToString() + "_comments_span_backlog";
                    RowDiv2.Controls.Add(RowDiv2Span);

                    HtmlGenericControl RowDiv2SpanImg = new HtmlGenericControl("I");
                    RowDiv2SpanImg.ID = act.Id.ToString() + "_comments_span_icon_backlog";
                    RowDiv2SpanImg.Attributes.Add("class", "fa fa-commenting-o");
                    RowDiv2SpanImg.Attributes.Add("onclick", "openRadWindow(" + act.Id.ToString() + ",1)");
                    RowDiv2SpanImg.Attributes.Add("onmouseover", "");
                    RowDiv2SpanImg.Attributes.Add("style", "cursor: pointer; ");
                    // The comment count is written as the inner content of the icon element, so
                    // the number renders next to the icon glyph.
                    RowDiv2SpanImg.InnerHtml = Commetscnt.ToString() ;
                    RowDiv2Span.Controls.Add(RowDiv2SpanImg);

                    HtmlGenericControl RowDiv3Span = new HtmlGenericControl("SPAN");
                    RowDiv3Span.ID = act.Id.ToString() + "_dokument_span_backlog";
                    RowDiv2.Controls.Add(RowDiv3Span);

                    HtmlGenericControl RowDiv3SpanImg = new HtmlGenericControl("I");
                    RowDiv3SpanImg.ID = act.Id.ToString() + "_dokument_span_icon_backlog";
                    RowDiv3SpanImg.Attributes.Add("class", "fa fa-paperclip");
                    RowDiv3SpanImg.Attributes.Add("onclick", "openRadWindow(" + act.Id.ToString() + ",2)");
                    RowDiv3SpanImg.Attributes.Add("onmouseover", "");
                    RowDiv3SpanImg.Attributes.Add("style", "cursor: pointer;");
                    // The document count goes into the paperclip icon the same way, placed in a
                    // second span inside the same right-aligned column as the comments.
                    RowDiv3SpanImg.InnerHtml = Documentscnt.ToString();
                    RowDiv3Span.Controls.Add(RowDiv3SpanImg);
                    // The card is attached to backlogcolumn only after its whole subtree is built,
                    // and only inside the branch above, so skipped activities leave no trace in
                    // the column.
                    backlogcolumn.Controls.Add(divTaskWrapper);
                }
            }

            // The placeholder is added after the loop whatever the number of cards built,
            // including none. Its fixed ID "Backlog_empty" means one per render. It is not
            // draggable and has no dragstart or dragend handlers, only ondragover with its own ID,
            // so drag-over events get an element below the last card.
            HtmlGenericControl EmptyDiv = new HtmlGenericControl("DIV");
            EmptyDiv.ID = "Backlog_empty" ;
            EmptyDiv.Attributes.Add("class", "drag-box portlet light bordered light-gray task-wrapper task-backlog");
            EmptyDiv.Attributes.Add("draggable", "false");
            EmptyDiv.Attributes.Add("dragobj", "0");
            EmptyDiv.Attributes.Add("columnid", "0");
            EmptyDiv.Attributes.Add("style", "display:block");
            EmptyDiv.Attributes.Add("ondragover", "handleDragOver(event,'Backlog_empty')");
            backlogcolumn.Controls.Add(EmptyDiv);
        }
    }
}
