/*
 * Builds the backlog column of the Kanban page from the current project's active activities. Each
 * activity for which the kanban repository's check returns false becomes a draggable card made of
 * nested HtmlGenericControl elements, which is appended to backlogcolumn. A card shows a status
 * icon, an edit icon, the title, a shortened description, dates, a progress bar, assignee avatars,
 * a priority icon, a day count, and clickable comment and document counts. The edit, comment and
 * document icons all call openRadWindow with a mode number. After the loop, a fixed
 * "Backlog_empty" element is always appended, so the column has a drop target even when it has no
 * cards.
 */
using Newtonsoft.Json;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Transactions;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Utilities;
using Utilities.Config;
using GUI.Shared;
using System.Web.UI.WebControls;
using System.Drawing;

namespace GUI.Pages
{
    public partial class Kanban : BasePage
    {
        /// <summary>
        /// Reads currentProject, so that must already be set when this runs. It only adds controls
        /// to backlogcolumn and returns nothing. Each activity that gets a card costs four
        /// repository queries: the kanban check, the comment count, the document count and the
        /// assignee list. Activities that fail the kanban check cost one query.
        /// </summary>
        private void UcitajBacklog()
        {
            ActivityRepository activityRepo = new ActivityRepository();
            KanbanRepository kanbanRepo = new KanbanRepository();
            // Passes false as the second argument. Cards are added in the order this list is
            // returned.
            List<Activity> activities = activityRepo.GetAllActiveByProjectId(currentProject.Id, false);
            foreach (Activity activity in activities)
            {
                // Activities for which this returns true get no backlog card at all. Only the
                // false case continues to the markup below.
                bool kanban = kanbanRepo.GetKanbanAcitivity(activity.Id);
                if (kanban == false)
                {
                    // Both counts are fetched before any markup is built. They are written near
                    // the end as the inner text of the comment and paperclip icons.
                    int numberOfComments = kanbanRepo.GetNumberOfComments(activity.Id);
                    int numberOfDocuments = kanbanRepo.GetNumberOfDocuments(activity.Id);

                    //Div1
                    HtmlGenericControl activityDiv = new HtmlGenericControl("DIV");
                    // Every child element's ID is built by prefixing this activity id. Without the
                    // prefix, two cards would produce clashing IDs. The drag handlers are given
                    // the id directly as a quoted string argument instead of reading it from the
                    // element.
                    activityDiv.ID = activity.Id.ToString();
                    activityDiv.Attributes.Add("class", "drag-box portlet light bordered light-gray task-wrapper task-backlog");
                    
                    activityDiv.Attributes.Add("runat", "server");
                    activityDiv.Attributes.Add("draggable", "true");
                    activityDiv.Attributes.Add("ondragstart", "handleDragStart(event,'" + activity.Id + "')");
                    // dragobj and columnid are both "0", the same values given to the
                    // Backlog_empty element at the end. In the markup, every element in this
                    // column is therefore tagged as column 0.
                    activityDiv.Attributes.Add("dragobj", "0");
                    activityDiv.Attributes.Add("columnid", 0.ToString());
                    activityDiv.Attributes.Add("style", "display:block");
                    // Cards get dragstart, dragend and dragover handlers. The Backlog_empty
                    // element at the end gets only dragover, so it can receive a drop but cannot
                    // be dragged.
                    activityDiv.Attributes.Add("ondragend", "handleDragEnd(event,'" + activity.Id + "')");
                    activityDiv.Attributes.Add("ondragover", "handleDragOver(event,'" + activity.Id + "')");

                    HtmlGenericControl taskstatusDiv = new HtmlGenericControl("DIV");
                    taskstatusDiv.ID = activity.Id + "_status";
                    taskstatusDiv.Attributes.Add("class", "task-status");
                    activityDiv.Controls.Add(taskstatusDiv);

                    // Closed activities get a green checked-square icon and open ones a red empty
                    // square. Neither branch runs if IsClosed is neither true nor false, and the
                    // status div is then left empty.
                    if (activity.IsClosed == true)
                    {
                        //Div za task status SPAN2
                        HtmlGenericControl statusDivSpan = new HtmlGenericControl("SPAN");
                        statusDivSpan.ID = activity.Id + "_status_done";
                        statusDivSpan.Attributes.Add("class", "done");
                        taskstatusDiv.Controls.Add(statusDivSpan);

                        //Image 3
                        HtmlGenericControl statusImage = new HtmlGenericControl("I");
                        statusImage.ID = activity.Id + "_status_done_image";
                        statusImage.Attributes.Add("class", "fa fa-check-square-o");
                        statusImage.Attributes.Add("style", "color:green");
                        statusDivSpan.Controls.Add(statusImage);
                    }
                    else if (activity.IsClosed == false)
                    {
                        //Div za task status SPAN2
                        HtmlGenericControl statusDivSpan = new HtmlGenericControl("SPAN");
                        // Both branches use the class "done" on the span. The open and closed
                        // states differ only in the ID suffix, the icon class and the colour.
                        statusDivSpan.ID = activity.Id + "_status_open";
                        statusDivSpan.Attributes.Add("class", "done");
                        taskstatusDiv.Controls.Add(statusDivSpan);

                        //Image 3
                        HtmlGenericControl statusImage = new HtmlGenericControl("I");
                        statusImage.ID = activity.Id + "_status_open_image";
                        statusImage.Attributes.Add("class", "fa fa-square-o");
                        statusImage.Attributes.Add("style", "color:red");
                        statusDivSpan.Controls.Add(statusImage);
                    }

                    //Izmjena
                    //Div za edit 1
                    HtmlGenericControl editActivityDiv = new HtmlGenericControl("DIV");
                    editActivityDiv.ID = activity.Id + "_edit";
                    editActivityDiv.Attributes.Add("class", "task-edit");
                    activityDiv.Controls.Add(editActivityDiv);

                    HtmlGenericControl editActivityImage = new HtmlGenericControl("I");
                    editActivityImage.ID = activity.Id + "_editimage";
                    editActivityImage.Attributes.Add("class", "fa fa-edit");
                    // The second argument of openRadWindow selects the mode: this edit icon passes
                    // 0, the comment icon passes 1 and the paperclip icon passes 2. The activity
                    // id is written unquoted here, unlike in the drag handlers.
                    editActivityImage.Attributes.Add("onclick", "openRadWindow(" + activity.Id + ",0)");
                    editActivityImage.Attributes.Add("onmouseover", "");
                    editActivityImage.Attributes.Add("style", "cursor: pointer; ");
                    editActivityDiv.Controls.Add(editActivityImage);


                    //Div imedogadjaja 1
                    HtmlGenericControl itemcontentDiv = new HtmlGenericControl("DIV");
                    itemcontentDiv.ID = activity.Id + "_content";
                    itemcontentDiv.Attributes.Add("class", "taks-content-wraper");
                    activityDiv.Controls.Add(itemcontentDiv);


                    //Div taski 1
                    HtmlGenericControl taskTitileDiv = new HtmlGenericControl("DIV");
                    taskTitileDiv.ID = activity.Id + "_title";
                    taskTitileDiv.Attributes.Add("class", "portlet-title");
                    itemcontentDiv.Controls.Add(taskTitileDiv);

                    //Div id naziv 1
                    HtmlGenericControl itemnameDiv = new HtmlGenericControl("DIV");
                    itemnameDiv.ID = activity.Id + "_caption";
                    itemnameDiv.Attributes.Add("class", "caption");
                    taskTitileDiv.Controls.Add(itemnameDiv);

                    //Span1
                    HtmlGenericControl itemnameSpan = new HtmlGenericControl("SPAN");
                    itemnameSpan.ID = activity.Id + "_caption_span";
                    itemnameSpan.Attributes.Add("class", "caption-subject font-dark bold uppercase");
                    // InnerText HTML-encodes the name, so markup characters in an activity name
                    // show as text. The date and progress values further down are set through
                    // InnerHtml, which writes them unencoded.
                    itemnameSpan.InnerText = activity.Name;
                    itemnameDiv.Controls.Add(itemnameSpan);

                    HtmlGenericControl itemaboutDiv = new HtmlGenericControl("DIV");
                    itemaboutDiv.ID = activity.Id + "_about_backlog";
                    itemaboutDiv.Attributes.Add("class", "task-about");

                    // Descriptions of 50 characters or fewer are shown whole. Longer ones are cut
                    // to their first 50 characters with no ellipsis added. For example, a
                    // 120-character description shows only characters 0 to 49.
                    if (activity.Description.Length<=50)
                    {
                        itemaboutDiv.InnerText = activity.Description;
                    }
                    else
                    {
                        itemaboutDiv.InnerText = activity.Description.Substring(0, 50);
                    }
                    
                    itemcontentDiv.Controls.Add(itemaboutDiv);

                    //Div dates 1
                    HtmlGenericControl itemdatesDiv = new HtmlGenericControl("DIV");
                    itemdatesDiv.ID = activity.Id + "_dates_backlog";
                    itemdatesDiv.Attributes.Add("class", "task-date");
                    itemcontentDiv.Controls.Add(itemdatesDiv);

                    HtmlGenericControl itemdateStartSpan = new HtmlGenericControl("I");
                    itemdateStartSpan.ID = activity.Id + "_start_backlog";
                    itemdateStartSpan.Attributes.Add("class", "fa fa-calendar");
                    itemdateStartSpan.InnerHtml = activity.StartDateLocalized;
                    itemdatesDiv.Controls.Add(itemdateStartSpan);

                    //Icon 1
                    HtmlGenericControl itemdateendSpan = new HtmlGenericControl("I");
                    itemdateendSpan.ID = activity.Id + "_end_backlog";
                    itemdateendSpan.Attributes.Add("class", "fa fa-angle-right");
                    itemdateendSpan.InnerHtml = activity.EndDateLocalized;
                    itemdatesDiv.Controls.Add(itemdateendSpan);

                    HtmlGenericControl progressDiv = new HtmlGenericControl("DIV");
                    progressDiv.ID = activity.Id + "_progress_backlog";
                    progressDiv.Attributes.Add("class", "progress");
                    itemcontentDiv.Controls.Add(progressDiv);

                    //Div 1.1
                    HtmlGenericControl progressSpan = new HtmlGenericControl("DIV");
                    progressSpan.ID = activity.Id + "_progressbar_backlog";
                    progressSpan.Attributes.Add("class", "progress-bar bg-success");
                    progressSpan.Attributes.Add("role", "progressbar");
                    // The same Progress value drives the bar width, aria-valuenow and the visible
                    // label. For Progress 40 the style becomes "width: 40%" and the text "40%".
                    // The aria range is fixed at 0 to 100.
                    progressSpan.Attributes.Add("style", "width: " + activity.Progress + "%");
                    progressSpan.Attributes.Add("aria-valuenow", activity.Progress.ToString());
                    progressSpan.Attributes.Add("aria-valuemin", 0.ToString());
                    progressSpan.Attributes.Add("aria-valuemax", 100.ToString());
                    progressSpan.InnerHtml = activity.Progress + "%";
                    progressDiv.Controls.Add(progressSpan);

                    HtmlGenericControl itemUsersDiv = new HtmlGenericControl("DIV");
                    itemUsersDiv.ID = activity.Id + "_assigned_backlog";
                    itemUsersDiv.Attributes.Add("class", "taks-asigned");
                    itemcontentDiv.Controls.Add(itemUsersDiv);

                    //Div assigned 1
                    HtmlGenericControl itemUsersDivAssigned = new HtmlGenericControl("DIV");
                    itemUsersDivAssigned.ID = activity.Id + "_assigned_avatar_backlog";
                    itemUsersDivAssigned.Attributes.Add("class", "task-avatar-wrapper");
                    itemUsersDiv.Controls.Add(itemUsersDivAssigned);
                    // Assignees are queried separately for each card. An empty list leaves the
                    // avatar wrapper present but with no images inside.
                    List<ActivityUser> activityUsers = activityRepo.GetAllUsersByActivityId(activity.Id);
                    foreach (var activityUser in activityUsers)
                    {
                        HtmlGenericControl itemUsersImageSpan = new HtmlGenericControl("IMG");
                        itemUsersImageSpan.ID = activity.Id + "_" + activityUser.User.Id + "_avatar_img_backlog";
                        itemUsersImageSpan.Attributes.Add("class", "img-circle task-user-avatar");
                        itemUsersImageSpan.Attributes.Add("alt", "");
                        if (activityUser.User.AvatarFileName != null)
                        {                            
                            // The avatar URL is a plain concatenation of the virtual path, the
                            // AvatarPath config value and the file name, with no separators
                            // inserted. Any slashes must already be in those values. Users with a
                            // null AvatarFileName get the default theme avatar from the relative
                            // path below.
                            itemUsersImageSpan.Attributes.Add("src", this.getVirtualPath() + ConfigurationReader.Get("AvatarPath") + activityUser.User.AvatarFileName);
                        }
                        else
                            itemUsersImageSpan.Attributes.Add("src", "../repository/theme/assets/layouts/layout3/img/avatar.png");


                        // Every avatar is forced to 42 by 42 pixels, whatever size the stored
                        // image has.
                        itemUsersImageSpan.Attributes.Add("height", "42");
                        itemUsersImageSpan.Attributes.Add("width", "42");
                        itemUsersImageSpan.InnerText = activityUser.User.Name;
                        itemUsersDivAssigned.Controls.Add(itemUsersImageSpan);
                    }


                    //Red1
                    HtmlGenericControl taskrowDiv = new HtmlGenericControl("DIV");
                    taskrowDiv.ID = activity.Id + "_row_backlog";
                    taskrowDiv.Attributes.Add("class", "row");
                    activityDiv.Controls.Add(taskrowDiv);

                    //Col6
                    HtmlGenericControl taskrowcol6 = new HtmlGenericControl("DIV");
                    taskrowcol6.ID = activity.Id + "_row1_backlog";
                    taskrowcol6.Attributes.Add("class", "col-xs-6");
                    taskrowDiv.Controls.Add(taskrowcol6);

                    //Div with image priority
                    HtmlGenericControl taskPriority = new HtmlGenericControl("DIV");
                    taskPriority.ID = activity.Id + "_priority_backlog";
                    taskPriority.Attributes.Add("class", "task-priority");
                    taskrowcol6.Controls.Add(taskPriority);

                    // Priority 1 shows a red up arrow with the classes "high show". Priority 2
                    // shows a blue right arrow with the class "normal". Any other value, including
                    // ones above 2, falls into the green down-arrow "low" branch.
                    if (activity.PriorityId == 1L)
                    {
                        HtmlGenericControl taskHighDiv = new HtmlGenericControl("SPAN");
                        taskHighDiv.ID = activity.Id + "_priority_high_backlog";
                        taskHighDiv.Attributes.Add("class", "high show");
                        taskPriority.Controls.Add(taskHighDiv);
                        HtmlGenericControl taskHighIcon = new HtmlGenericControl("I");
                        taskHighIcon.ID = activity.Id + "_priority_high_icon_backlog";
                        taskHighIcon.Attributes.Add("class", "fa fa-arrow-circle-o-up");
                        taskHighIcon.Attributes.Add("style", "color:red");
                        taskHighDiv.Controls.Add(taskHighIcon);
                    }
                    else if (activity.PriorityId == 2L)
                    {
                        HtmlGenericControl taskNormalDiv = new HtmlGenericControl("SPAN");
                        taskNormalDiv.ID = activity.Id + "_priority_normal_backlog";
                        taskNormalDiv.Attributes.Add("class", "normal");
                        taskPriority.Controls.Add(taskNormalDiv);
                        HtmlGenericControl taskNormalIcon = new HtmlGenericControl("I");
                        taskNormalIcon.ID = activity.Id + "_priority_normal_icon_backlog";
                        taskNormalIcon.Attributes.Add("class", "fa fa-arrow-circle-o-right");
                        taskNormalIcon.Attributes.Add("style", "color:blue");
                        taskNormalDiv.Controls.Add(taskNormalIcon);
                    }
                    else
                    {
                        HtmlGenericControl taskLowDiv = new HtmlGenericControl("SPAN");
                        taskLowDiv.ID = activity.Id + "_priority_low_backlog";
                        taskLowDiv.Attributes.Add("class", "low");
                        taskPriority.Controls.Add(taskLowDiv);
                        HtmlGenericControl taskLowIcon = new HtmlGenericControl("I");
                        taskLowIcon.ID = activity.Id + "_priority_low_icon_backlog";
                        taskLowIcon.Attributes.Add("class", "fa fa-arrow-circle-o-down");
                        taskLowIcon.Attributes.Add("style", "color:green");
                        taskLowDiv.Controls.Add(taskLowIcon);
                    }

                    //Div with time est
                    int timeEstimate = 0;

                    // For unfinished work the count is the whole days from now until EndDate.
                    // TimeSpan.Days truncates toward zero and goes negative once the end date has
                    // passed. For example, 3.5 days ahead gives 3, and 2.5 days overdue gives -2.
                    if (activity.Progress != 100)
                    {
                        timeEstimate = (activity.EndDate - DateTime.Now).Days;
                    }
                    else if (activity.Progress == 100)
                    {
                        // At 100% progress the count becomes the whole days from StartDate to
                        // SolveDate. For example, a start at 09:00 on one day and a solve at 08:00
                        // ten days later is 9 days 23 hours, which shows 9. With no SolveDate the
                        // value stays at its initial 0.
                        if (activity.SolveDate != null)
                        {
                            timeEstimate = (int)(activity.SolveDate - activity.StartDate).Value.Days;
                        }
                    }
                    HtmlGenericControl taskTimeEstimate = new HtmlGenericControl("SPAN");
                    taskTimeEstimate.ID = activity.Id + "_est_backlog";
                    taskTimeEstimate.Attributes.Add("class", "taks-hours");
                    // The day count is rendered with a trailing " d", so the values above show as
                    // "3 d", "-2 d" or "0 d".
                    taskTimeEstimate.InnerHtml = timeEstimate + " d";
                    taskrowcol6.Controls.Add(taskTimeEstimate);

                    //Col6 drugi
                    HtmlGenericControl taskrowCol6 = new HtmlGenericControl("DIV");
                    taskrowCol6.ID = activity.Id + "_comments_backlog";
                    taskrowCol6.Attributes.Add("class", "col-xs-6 text-right");
                    taskrowDiv.Controls.Add(taskrowCol6);

                    //Span comments
                    HtmlGenericControl taskcommentsSpan = new HtmlGenericControl("SPAN");
                    taskcommentsSpan.ID = activity.Id + "_comments_span_backlog";
                    taskrowCol6.Controls.Add(taskcommentsSpan);

                    HtmlGenericControl taskcommentsIcon = new HtmlGenericControl("I");
                    taskcommentsIcon.ID = activity.Id + "_comments_span_icon_backlog";
                    taskcommentsIcon.Attributes.Add("class", "fa fa-commenting-o");
                    // Mode 1 of openRadWindow is the comment view. The icon's inner text is the
                    // comment count fetched at the top of the loop, so the number itself is the
                    // clickable element.
                    taskcommentsIcon.Attributes.Add("onclick", "openRadWindow(" + activity.Id + ",1)");
                    taskcommentsIcon.Attributes.Add("onmouseover", "");
                    taskcommentsIcon.Attributes.Add("style", "cursor: pointer; ");
                    taskcommentsIcon.InnerHtml = numberOfComments.ToString();
                    taskcommentsSpan.Controls.Add(taskcommentsIcon);

                    HtmlGenericControl taskFilesSpan = new HtmlGenericControl("SPAN");
                    taskFilesSpan.ID = activity.Id + "_dokument_span_backlog";
                    taskrowCol6.Controls.Add(taskFilesSpan);

                    HtmlGenericControl taskFilesIcon = new HtmlGenericControl("I");
                    taskFilesIcon.ID = activity.Id + "_dokument_span_icon_backlog";
                    taskFilesIcon.Attributes.Add("class", "fa fa-paperclip");
                    // Mode 2 of openRadWindow is the document view. It shows the document count
                    // fetched alongside the comment count.
                    taskFilesIcon.Attributes.Add("onclick", "openRadWindow(" + activity.Id + ",2)");
                    taskFilesIcon.Attributes.Add("onmouseover", "");
                    taskFilesIcon.Attributes.Add("style", "cursor: pointer;");
                    taskFilesIcon.InnerHtml = numberOfDocuments.ToString();
                    taskFilesSpan.Controls.Add(taskFilesIcon);
                    // The card is attached to the column only after its whole subtree has been
                    // built. It is skipped entirely for activities that fail the kanban check.
                    backlogcolumn.Controls.Add(activityDiv);
                }
            }

            // This element is added after the loop whether or not any cards were created. Because
            // it is appended last, it always ends up after every card in backlogcolumn. Its fixed
            // ID "Backlog_empty" can occur only once on the page.
            HtmlGenericControl backlog_empty = new HtmlGenericControl("DIV");
            backlog_empty.ID = "Backlog_empty";
            backlog_empty.Attributes.Add("class", "drag-box portlet light bordered light-gray task-wrapper task-backlog");
            // draggable is false and there are no dragstart or dragend handlers. Only dragover is
            // wired, passing the literal id 'Backlog_empty' instead of an activity id, so the
            // element acts purely as a target at the end of the column.
            backlog_empty.Attributes.Add("draggable", "false");
            backlog_empty.Attributes.Add("dragobj", "0");
            // columnid "0" matches the value on every backlog card. This lets the drop target
            // belong to the same column as the cards above it.
            backlog_empty.Attributes.Add("columnid", "0");
            backlog_empty.Attributes.Add("style", "display:block");
            backlog_empty.Attributes.Add("ondragover", "handleDragOver(event,'Backlog_empty')");
            backlogcolumn.Controls.Add(backlog_empty);
        }

    }
}
