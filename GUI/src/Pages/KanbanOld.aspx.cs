/*
 * Builds a Kanban board for the current project. It draws a backlog of activities that are not on
 * the board, one column of cards for each visible column setting, and side lists for hiding
 * columns, choosing column positions, moving cards, and picking assignees, priorities and
 * activities. Page_Load checks that a project is selected and that the user may see it, lets
 * ManagePermissions fix the project role and whose column settings drive the board, and only then
 * builds the backlog and columns, using filtered loaders when a search word or filter value is
 * present. Every card and column is a control created in code and is rebuilt on each request,
 * postbacks included. Client-side drag-and-drop and column menus call the static web methods,
 * which take one delimited string, change column settings or card placements through
 * KanbanRepository and GenericRepository, and return an AjaxData reply.
 */
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Utilities.IO;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    /// <summary>
    /// Instance members serve a single request and build the page from currentProject and
    /// LoggedUser supplied by BasePage. The static web methods share no state with them; apart from
    /// the session user in HideColumns and DeleteColumn, each one gets everything it needs from its
    /// string argument.
    /// </summary>
    public class KanbanOld : BasePage
    {
        /// <summary>
        /// Entity context that Page_Load and ManagePermissions query directly for UserProjects and
        /// Projects rows. It lives as long as the page instance, which is one request.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Pid and Userid copy currentProject.Id and LoggedUser.Id once the access checks in
        /// Page_Load have run. The loaders below read currentProject and LoggedUser directly and do
        /// not use these copies.
        /// </summary>
        private long Pid;
        private long Userid;
        /// <summary>
        /// Session language code, read with Session["lang"].ToString(). That call throws
        /// NullReferenceException when the session has no "lang" entry. Each loader reads the same
        /// value again into a local variable of the same name, which hides this field inside those
        /// methods.
        /// </summary>
        private string jezik;
        private UserRepository repoUser = new UserRepository();
        /// <summary>
        /// Holds the five filter values joined by ';' in the order assigned, finished, priority,
        /// start date and end date. It stays empty unless at least one of the hidden filter fields
        /// has a value, and an empty value routes Page_Load to the unfiltered loaders.
        /// </summary>
        private string filteri = string.Empty;
        /// <summary>
        /// Search word from the "word" query-string key, or empty when that key is missing or
        /// blank. A non-empty value switches Page_Load to the filtered loaders, just as a non-empty
        /// filteri does.
        /// </summary>
        private string parameter = string.Empty;
        /// <summary>
        /// Id of the user whose column settings decide column order and hiding in UcitajKolone and
        /// UcitajKoloneFilter. Only ManagePermissions assigns it. It keeps its default of 0 when
        /// the branch taken there does not set it, and that 0 is passed to the repository as is.
        /// </summary>
        private long userforcolumns;
        /// <summary>
        /// Project role id of the logged user. ManagePermissions sets it first and Page_Load
        /// recomputes it afterwards with a different fallback, so the column loaders see the
        /// Page_Load value. Column menus draw their edit and delete items only when it equals 2.
        /// </summary>
        private long roleProjectId;
        /// <summary>
        /// Copied into the search box on every postback. No method here assigns it, so on postback
        /// the box receives its empty initial value.
        /// </summary>
        private string word = string.Empty;
        /// <summary>
        /// Used only to load the colour list in Page_Load; each loader and web method creates its
        /// own KanbanRepository.
        /// </summary>
        private KanbanRepository kanrepo = new KanbanRepository();

        protected HtmlGenericControl pageTitle;
        protected Literal Literal4;
        /// <summary>
        /// These hidden fields are filled in Page_Load and render into the page, so the project id,
        /// user id and view value reach the browser along with the board.
        /// </summary>
        protected HiddenField hdnProjectId;
        protected HiddenField hdnUser;
        protected HiddenField hdnView;
        protected Button btnKanban;
        protected Button btnActivity;
        /// <summary>
        /// Container for backlog cards. Its ondrop handler is given position '0', the same value
        /// each backlog card carries in its dragobj and columnid attributes.
        /// </summary>
        protected HtmlGenericControl backlogcolumn;
        protected Literal Literal2;
        protected Literal Literal3;
        protected Literal Literal5;
        protected HiddenField hdnsearchTekst;
        /// <summary>
        /// Filter values posted back from the browser in hidden fields. Page_Load joins them into
        /// filteri whenever at least one of them is non-empty.
        /// </summary>
        protected HiddenField hdnAssigned;
        protected HiddenField hdnFinished;
        protected HiddenField hdnPrioritet;
        protected HiddenField hdnStartDatum;
        protected HiddenField hdnKrajDatum;
        protected HiddenField hdnFilter;
        protected HiddenField hdnLanguage;
        /// <summary>
        /// Search text box. Page_Load fills it from the "word" query key on load and overwrites it
        /// from word on postback.
        /// </summary>
        protected RadTextBox searchBoxKanban;
        protected ImageButton PretragaKanban;
        protected Literal Literal15;
        protected HtmlAnchor newColumn;
        protected Literal Literal16;
        /// <summary>
        /// Receives one generated column div for each visible column setting, in the order the
        /// settings are returned.
        /// </summary>
        protected HtmlGenericControl kanbanboard;
        protected RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected Literal Literal8;
        /// <summary>
        /// Colour picker whose items are rebuilt from the KanbanColor table on every request; the
        /// first colour that parses becomes the selected one.
        /// </summary>
        protected RadColorPicker RadColorPicker1;
        protected Literal Literal28;
        protected Literal Literal26;
        protected Literal Literal18;
        protected Literal Literal19;
        protected Literal Literal20;
        protected Literal Literal23;
        protected Literal Literal29;
        protected Literal Literal22;
        protected Literal Literal21;
        protected Literal Literal24;
        protected Literal Literal25;
        protected Literal Literal41;
        protected Literal Literal30;
        protected Literal Literal27;
        protected Literal Literal12;
        protected Literal Literal10;
        protected Literal Literal11;
        /// <summary>
        /// Offers positions 1 to n, where n is the number of column settings of the logged user.
        /// </summary>
        protected HtmlSelect SelectNewPosition;
        protected Literal Literal14;
        protected Literal Literal32;
        protected Literal Literal13;
        protected Literal Literal42;
        protected Literal Literal43;
        /// <summary>
        /// Offers "Backlog" followed by every column of the logged user; each value is a column
        /// name, not a column id.
        /// </summary>
        protected HtmlSelect selectNewColumnForCard;
        protected Literal Literal45;
        protected Literal Literal46;
        protected Literal Literal47;
        protected RadWindowManager RadWindowManager1;
        protected RadWindow RadWindow1;
        protected HtmlGenericControl filterDiv;
        protected Literal Literal31;
        protected Literal Literal9;
        /// <summary>
        /// Assignee combo bound to the project's active users; an empty-valued choose entry is
        /// inserted at the top.
        /// </summary>
        protected RadComboBox selectAssigned;
        protected Literal Literal37;
        /// <summary>
        /// ddlFinished and ddlPriority are filter combos. Only ddlPriority is filled here, through
        /// GuiHelpers, and only on the first request.
        /// </summary>
        protected RadComboBox ddlFinished;
        protected Literal Literal39;
        protected RadComboBox ddlPriority;
        protected Literal Literal40;
        protected Literal Literal7;
        protected RadDatePicker txtFromDate;
        protected Literal Literal1;
        protected RadDatePicker txtToDate;
        protected Literal Literal33;
        protected HtmlGenericControl columnshideDiv;
        protected Literal Literal34;
        /// <summary>
        /// Holds one checkbox and label for each column setting of the logged user, built by
        /// UcitajUserKolone.
        /// </summary>
        protected HtmlGenericControl columnshideDivDiv;
        protected Literal Literal35;
        /// <summary>
        /// Hidden field declared with the page controls; no code in this class reads or writes it.
        /// </summary>
        protected HiddenField columnsToAdd;
        protected Literal Literal17;
        protected Literal Literal36;
        /// <summary>
        /// Lists the activities the repository returns for the logged user in this project, rebound
        /// on every request.
        /// </summary>
        protected HtmlSelect selectActivity;
        protected Literal Literal38;
        /// <summary>
        /// Add-card control whose UniqueID Render registers for event validation.
        /// </summary>
        protected HtmlAnchor btnAddCard;
        protected Literal Literal6;

        /// <summary>
        /// Runs on every request, postbacks included, because the board is made of controls created
        /// in code that must exist again before they can render. The order matters: project guard,
        /// colour list, ManagePermissions, membership check, hidden values and project role, filter
        /// and search values, backlog and columns, then the side lists. Moving the column build
        /// before ManagePermissions would read userforcolumns while it is still 0.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ends the method when no project is chosen or its id is 0 or less, so every later
            // step may rely on currentProject.Id. The return after RedirectToErrorPage keeps the
            // rest of the page from being built for an undefined project.
            if (this.currentProject == null || this.currentProject.Id <= 0)
            {
                Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                // The user is not allowed to enter the pages in the middle area because the current project is not defined
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                return;
            }

            //postavi boje koje mozes dohvatit
            List<KanbanColor> colors = kanrepo.GetAllColors();
            // i counts only colours that were added, so the first colour whose code parses becomes
            // the selected colour even when earlier entries were skipped. Example: codes "oops",
            // "#FF0000", "#00FF00" skip the first, add red while i is 0 and select it, then add
            // green without changing the selection.
            int i = 0;

            foreach (KanbanColor c in colors)
            {
                ColorPickerItem item = new ColorPickerItem();
                item.Title = c.Name;
                try
                {
                    // ColorTranslator.FromHtml accepts HTML forms such as "#RRGGBB" and known
                    // colour names and throws on anything else. The catch leaves that colour out
                    // of the picker and does not advance i.
                    item.Value = System.Drawing.ColorTranslator.FromHtml(c.Code);
                }
                catch (Exception)
                {
                    continue;
                }
                RadColorPicker1.Items.Add(item);
                if (i == 0)
                {
                    RadColorPicker1.SelectedColor = System.Drawing.ColorTranslator.FromHtml(c.Code);
                }
                i++;
            }

            // Must run before the backlog and columns are built. It sets userforcolumns, which
            // decides whose column settings UcitajKolone reads, and it shows or hides the
            // new-column link according to the project role.
            ManagePermissions();

            // A user without membership in the project is sent to an error page when the project
            // is private, or when their global role is ExternalUser. Other non-members, such as
            // global admins or ordinary users on a public project, continue and see the board.
            if (this.currentProject != null && this.currentProject.Id > 0)
            {
                // get if the user belong to this project
                bool get = new ProjectRepository().GetUserBelongsProjectById(this.LoggedUser.Id, this.currentProject.Id);
                // if the user not belong to the project
                if (get == false)
                {
                    // if the project is private
                    if (currentProject.IsPrivate)
                    {
                        // shows private project message
                        RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                    }
                    else
                    {
                        if (this.LoggedUser.RoleId == (long)ERole.ExternalUser)
                        {
                            // permission denied message
                            RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                        }
                    }
                }
            }
            else
            {
                // the user will be informed that he is not allowed to use the pages and that the selected project is not defined
                if (this.currentProject.Id == 0)
                {
                    Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
                    // show the user the page which informs him that the project is not selected
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                }

                // Check if project is deactivated
                if (currentProject.DeactivationDate != null)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                }

            }

            Pid = currentProject.Id;
            Userid = LoggedUser.Id;
            jezik = Session["lang"].ToString();


            // Written after the access checks, so the hidden values describe the project and user
            // the board is built for.
            hdnProjectId.Value = currentProject.Id.ToString();
            hdnUser.Value = LoggedUser.Id.ToString();

            // SingleOrDefault throws when the user has more than one UserProjects row for this
            // project. When there is no row, the result is null and the global role decides the
            // fallback below.
            UserProject up = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id &&
                                                              p.ProjectId == this.currentProject.Id).SingleOrDefault();

            // Repeats the lookup in ManagePermissions, but a non-admin non-member falls back to
            // ExternalUser here instead of User. Because this runs later, this value is the one
            // the column menus compare with 2.
            if (up != null)
            {
                this.roleProjectId = up.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin)
                {
                    this.roleProjectId = LoggedUser.RoleId;
                }
                else
                {
                    this.roleProjectId = (long)ERole.ExternalUser;
                }
            }

            // Replaces whatever ManagePermissions wrote into hdnView, so the browser receives the
            // numeric project role id.
            hdnView.Value = roleProjectId.ToString();

            // filteri za kanban
            if (hdnAssigned.Value != string.Empty || hdnFinished.Value != string.Empty || hdnPrioritet.Value != string.Empty || hdnStartDatum.Value != string.Empty || hdnKrajDatum.Value != string.Empty)
            {
                // The position of each value in the joined string is what the repository filter
                // methods rely on. Example: assigned user 12 and priority 1 with the other three
                // fields blank give "12;;1;;". Blank fields keep their slot, so the string always
                // has five fields.
                this.filteri = hdnAssigned.Value + ";" + hdnFinished.Value + ";" + hdnPrioritet.Value + ";" + hdnStartDatum.Value + ";" + hdnKrajDatum.Value;
            }

            // pretraga za kanban
            if (!string.IsNullOrEmpty(Request.QueryString["word"]))
            {
                // The query value is used unchanged as the search parameter and is also echoed
                // into the search box so the user sees the active search.
                this.parameter = Request.QueryString["word"];
                this.searchBoxKanban.Text = Request.QueryString["word"];
            }

            // A search word or any filter value switches both the backlog and the columns to the
            // filtered loaders. Both strings are passed on, and each loader picks a repository
            // query depending on which of them is non-empty.
            if (this.filteri != string.Empty || this.parameter != string.Empty)
            {
                UcitajBacklogFilter(this.parameter, this.filteri);
                UcitajKoloneFilter(this.parameter, this.filteri);
            }
            else
            {
                UcitajBacklog();
                UcitajKolone();
            }

            //ucitaj combobox
            if (!Page.IsPostBack)
            {
                // Filled only on the first request. On postbacks the priority combo keeps the
                // items it already had.
                Ucitajkombo();
            }

            //ucitaj kolone sa show/hide
            UcitajUserKolone();

            //ucitaj combobox sa taskovima
            UcitajKomboTasks();

            //ucitaj dodjeljene
            UcitajDodjeljene();

            //ucitaj pozicije
            UcitajPozicijeKolona();

            //ucitavanje kanban kolona
            UcitajKanbanKolone();

            // Runs after the side lists, so on postback the search box ends up holding word
            // regardless of what Page_Load set from the query string earlier.
            if (Page.IsPostBack)
            {
                this.searchBoxKanban.Text = this.word;
            }

        }

        /// <summary>
        /// RegisterForEventValidation may only be called while rendering. Registering btnAddCard's
        /// UniqueID lets a postback that names that control pass ASP.NET event validation;
        /// base.Render then writes the page.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            this.Page.ClientScript.RegisterForEventValidation(this.btnAddCard.UniqueID);
            base.Render(writer);
        }

        /// <summary>
        /// Draws one card for each active project activity that GetKanbanAcitivity does not report,
        /// adding the cards to backlogcolumn. It finishes with a non-draggable placeholder card.
        /// Every backlog card carries dragobj 0 and columnid 0, matching the '0' position passed to
        /// the backlog's ondrop handler.
        /// </summary>
        private void UcitajBacklog()
        {
            ActivityRepository repo = new ActivityRepository();
            KanbanRepository kanRepo = new KanbanRepository();
            // Returns the project's active activities. Whether an activity is already on the board
            // is checked below, one activity at a time, not in this query.
            List<Activity> listActivity = repo.GetAllActiveByProjectId(this.currentProject.Id, false);

            //atributi za poziciju
            this.backlogcolumn.Attributes.Add("ondrop", "handleDrop(event,this,'" + this.LoggedUser.Id.ToString() + "','0')");

            // Each activity costs one placement check. Each drawn card costs three more queries:
            // comment count, document count and assigned users. The number of database calls
            // therefore grows linearly with the number of activities.
            foreach (var item in listActivity)
            {
                // A card is drawn only when GetKanbanAcitivity returns false for the activity id.
                // Activities for which it returns true are drawn instead by the column loaders,
                // from GetAllKanbanActivitiesForColumn.
                if (!kanRepo.GetKanbanAcitivity(item.Id))
                {
                    int brojkomentara = kanRepo.GetNumberOfComments(item.Id);
                    int brojdokumenata = kanRepo.GetNumberOfDocuments(item.Id);

                    #region Kreiranje polja
                    HtmlGenericControl div = new HtmlGenericControl("DIV");
                    // The outer div's id is the bare activity id, the same value passed to the
                    // drag handlers. Every child id appends a suffix to it, so the ids inside one
                    // card do not clash.
                    div.ID = item.Id.ToString();
                    div.Attributes.Add("class", "drag-box portlet light bordered light-gray task-wrapper task-backlog");
                    // Added as an ordinary attribute. On a control created in code it is written
                    // into the markup as text and does not turn the element into a server control.
                    div.Attributes.Add("runat", "server");
                    div.Attributes.Add("draggable", "true");
                    // The drag handlers receive the activity id as a quoted string. ondragend and
                    // ondragover below use the same id, so all three events refer to the same
                    // card.
                    div.Attributes.Add("ondragstart", "handleDragStart(event,'" + item.Id.ToString() + "')");
                    div.Attributes.Add("dragobj", "0");
                    div.Attributes.Add("columnid", "0");
                    div.Attributes.Add("style", "display:block");
                    div.Attributes.Add("ondragend", "handleDragEnd(event,'" + item.Id.ToString() + "')");
                    div.Attributes.Add("ondragover", "handleDragOver(event,'" + item.Id.ToString() + "')");
                    this.backlogcolumn.Controls.Add(div);

                    HtmlGenericControl divStatus = new HtmlGenericControl("DIV");
                    divStatus.ID = item.Id.ToString() + "_status";
                    divStatus.Attributes.Add("class", "task-status");
                    div.Controls.Add(divStatus);

                    // IsClosed equal to true shows the green checked box; every other value shows
                    // the red empty box. Both spans use the class "done", and only their ids and
                    // icons differ.
                    if (item.IsClosed == true)
                    {
                        HtmlGenericControl spanStatus = new HtmlGenericControl("SPAN");
                        spanStatus.ID = item.Id.ToString() + "_status_done";
                        spanStatus.Attributes.Add("class", "done");
                        divStatus.Controls.Add(spanStatus);
                        HtmlGenericControl iPicture = new HtmlGenericControl("I");
                        iPicture.ID = item.Id.ToString() + "_status_done_image";
                        iPicture.Attributes.Add("class", "fa fa-check-square-o");
                        iPicture.Attributes.Add("style", "color:green");
                        spanStatus.Controls.Add(iPicture);
                    }
                    else
                    {
                        HtmlGenericControl spanStatus = new HtmlGenericControl("SPAN");
                        spanStatus.ID = item.Id.ToString() + "_status_open";
                        spanStatus.Attributes.Add("class", "done");
                        divStatus.Controls.Add(spanStatus);
                        HtmlGenericControl iPicture = new HtmlGenericControl("I");
                        iPicture.ID = item.Id.ToString() + "_status_open_image";
                        iPicture.Attributes.Add("class", "fa fa-square-o");
                        iPicture.Attributes.Add("style", "color:red");
                        spanStatus.Controls.Add(iPicture);
                    }

                    HtmlGenericControl divTaskEdit = new HtmlGenericControl("DIV");
                    divTaskEdit.ID = item.Id.ToString() + "_edit";
                    divTaskEdit.Attributes.Add("class", "task-edit");
                    div.Controls.Add(divTaskEdit);

                    HtmlGenericControl iTaskEdit = new HtmlGenericControl("I");
                    iTaskEdit.ID = item.Id.ToString() + "_editimage";
                    iTaskEdit.Attributes.Add("class", "fa fa-edit");
                    // The second argument of openRadWindow tells the client what was clicked on
                    // the card: 0 from this edit icon, 1 from the comment icon and 2 from the
                    // paperclip icon below.
                    iTaskEdit.Attributes.Add("onclick", "openRadWindow(" + item.Id.ToString() + ",0)");
                    iTaskEdit.Attributes.Add("onmouseover", "");
                    iTaskEdit.Attributes.Add("style", "cursor: pointer; ");
                    divTaskEdit.Controls.Add(iTaskEdit);

                    HtmlGenericControl divContentWraper = new HtmlGenericControl("DIV");
                    divContentWraper.ID = item.Id.ToString() + "_content";
                    divContentWraper.Attributes.Add("class", "taks-content-wraper");
                    div.Controls.Add(divContentWraper);

                    HtmlGenericControl divPortletTitle = new HtmlGenericControl("DIV");
                    divPortletTitle.ID = item.Id.ToString() + "_title";
                    divPortletTitle.Attributes.Add("class", "portlet-title");
                    divContentWraper.Controls.Add(divPortletTitle);

                    HtmlGenericControl divCaption = new HtmlGenericControl("DIV");
                    divCaption.ID = item.Id.ToString() + "_caption";
                    divCaption.Attributes.Add("class", "caption");
                    divPortletTitle.Controls.Add(divCaption);

                    HtmlGenericControl spanCaption = new HtmlGenericControl("SPAN");
                    spanCaption.ID = item.Id.ToString() + "_caption_span";
                    spanCaption.Attributes.Add("class", "caption-subject font-dark bold uppercase");
                    // InnerText HTML-encodes the activity name, so characters such as '<' in a
                    // name appear as text.
                    spanCaption.InnerText = item.Name;
                    divCaption.Controls.Add(spanCaption);

                    HtmlGenericControl divTaskAbout = new HtmlGenericControl("DIV");
                    divTaskAbout.ID = item.Id.ToString() + "_about_backlog";
                    divTaskAbout.Attributes.Add("class", "task-about");

                    // A null description counts as length 0 and leaves the text empty. Anything
                    // longer than 50 characters is cut to its first 50. Example: an 80-character
                    // description shows characters 1 to 50 without any ellipsis, while one of
                    // exactly 50 characters is shown whole.
                    if ((item.Description ?? "").Length <= 50)
                    {
                        divTaskAbout.InnerText = item.Description;
                    }
                    else
                    {
                        divTaskAbout.InnerText = item.Description.Substring(0, 50);
                    }

                    divContentWraper.Controls.Add(divTaskAbout);

                    HtmlGenericControl divTaskDate = new HtmlGenericControl("DIV");
                    divTaskDate.ID = item.Id.ToString() + "_dates_backlog";
                    divTaskDate.Attributes.Add("class", "task-date");
                    divContentWraper.Controls.Add(divTaskDate);

                    HtmlGenericControl iStartDate = new HtmlGenericControl("I");
                    iStartDate.ID = item.Id.ToString() + "_start_backlog";
                    iStartDate.Attributes.Add("class", "fa fa-calendar");
                    // The start and end dates come already formatted from the activity's localized
                    // properties and sit side by side, separated by the angle icon.
                    iStartDate.InnerHtml = item.StartDateLocalized;
                    divTaskDate.Controls.Add(iStartDate);

                    HtmlGenericControl iEnd = new HtmlGenericControl("I");
                    iEnd.ID = item.Id.ToString() + "_end_backlog";
                    iEnd.Attributes.Add("class", "fa fa-angle-right");
                    iEnd.InnerHtml = item.EndDateLocalized;
                    divTaskDate.Controls.Add(iEnd);

                    HtmlGenericControl divProgress = new HtmlGenericControl("DIV");
                    divProgress.ID = item.Id.ToString() + "_progress_backlog";
                    divProgress.Attributes.Add("class", "progress");
                    divContentWraper.Controls.Add(divProgress);

                    HtmlGenericControl divProgressBar = new HtmlGenericControl("DIV");
                    divProgressBar.ID = item.Id.ToString() + "_progressbar_backlog";
                    divProgressBar.Attributes.Add("class", "progress-bar bg-success");
                    divProgressBar.Attributes.Add("role", "progressbar");
                    // Progress drives the bar width, the label and aria-valuenow. Example: 40
                    // gives the style "width: 40%" and the label "40%". aria-valuemin and
                    // aria-valuemax state the range 0 to 100.
                    divProgressBar.Attributes.Add("style", "width: " + item.Progress + "%");
                    divProgressBar.Attributes.Add("aria-valuenow", item.Progress.ToString());
                    divProgressBar.Attributes.Add("aria-valuemin", "0");
                    divProgressBar.Attributes.Add("aria-valuemax", "100");
                    divProgressBar.InnerHtml = item.Progress + "%";
                    divProgress.Controls.Add(divProgressBar);

                    HtmlGenericControl divAssigned = new HtmlGenericControl("DIV");
                    divAssigned.ID = item.Id.ToString() + "_assigned_backlog";
                    divAssigned.Attributes.Add("class", "taks-asigned");
                    divContentWraper.Controls.Add(divAssigned);

                    HtmlGenericControl divAssignedUsers = new HtmlGenericControl("DIV");
                    divAssignedUsers.ID = item.Id.ToString() + "_assigned_avatar_backlog";
                    divAssignedUsers.Attributes.Add("class", "task-avatar-wrapper");
                    divAssigned.Controls.Add(divAssignedUsers);

                    // One query per card for its assigned users. Each user becomes a round
                    // 42-pixel avatar image with the user's name set as its inner text.
                    List<ActivityUser> listUsers = repo.GetAllUsersByActivityId(item.Id);

                    foreach (ActivityUser au in listUsers)
                    {
                        HtmlGenericControl divAssignedUsersAvatar = new HtmlGenericControl("IMG");
                        divAssignedUsersAvatar.ID = item.Id.ToString() + "_" + au.User.Id.ToString() + "_avatar_img_backlog";
                        divAssignedUsersAvatar.Attributes.Add("class", "img-circle task-user-avatar");
                        divAssignedUsersAvatar.Attributes.Add("alt", "");

                        // A user with an AvatarFileName gets the application's virtual path, the
                        // configured AvatarPath and the file name joined into one src. A user
                        // without one gets a fixed theme image addressed relative to the page.
                        if (au.User.AvatarFileName != null)
                            divAssignedUsersAvatar.Attributes.Add("src", this.getVirtualPath() + Utilities.Config.ConfigurationReader.Get("AvatarPath") + au.User.AvatarFileName);
                        else
                            divAssignedUsersAvatar.Attributes.Add("src", "../repository/theme/assets/layouts/layout3/img/avatar.png");

                        divAssignedUsersAvatar.Attributes.Add("height", "42");
                        divAssignedUsersAvatar.Attributes.Add("width", "42");
                        divAssignedUsersAvatar.InnerText = au.User.Name;
                        divAssignedUsers.Controls.Add(divAssignedUsersAvatar);
                    }

                    HtmlGenericControl divRow = new HtmlGenericControl("DIV");
                    divRow.ID = item.Id.ToString() + "_row_backlog";
                    divRow.Attributes.Add("class", "row");
                    div.Controls.Add(divRow);

                    HtmlGenericControl divRow1 = new HtmlGenericControl("DIV");
                    divRow1.ID = item.Id.ToString() + "_row1_backlog";
                    divRow1.Attributes.Add("class", "col-xs-6");
                    divRow.Controls.Add(divRow1);

                    HtmlGenericControl divPriority = new HtmlGenericControl("DIV");
                    divPriority.ID = item.Id.ToString() + "_priority_backlog";
                    divPriority.Attributes.Add("class", "task-priority");
                    divRow1.Controls.Add(divPriority);

                    // PriorityId 1 draws a red up arrow with the classes "high show", 2 draws a
                    // blue right arrow, and any other value draws a green down arrow.
                    if (item.PriorityId == 1)
                    {
                        HtmlGenericControl spanPriority = new HtmlGenericControl("SPAN");
                        spanPriority.ID = item.Id.ToString() + "_priority_high_backlog";
                        spanPriority.Attributes.Add("class", "high show");
                        divPriority.Controls.Add(spanPriority);
                        HtmlGenericControl iPriority = new HtmlGenericControl("I");
                        iPriority.ID = item.Id.ToString() + "_priority_high_icon_backlog";
                        iPriority.Attributes.Add("class", "fa fa-arrow-circle-o-up");
                        iPriority.Attributes.Add("style", "color:red");
                        spanPriority.Controls.Add(iPriority);
                    }
                    else if (item.PriorityId == 2)
                    {
                        HtmlGenericControl spanPriority = new HtmlGenericControl("SPAN");
                        spanPriority.ID = item.Id.ToString() + "_priority_normal_backlog";
                        spanPriority.Attributes.Add("class", "normal");
                        divPriority.Controls.Add(spanPriority);
                        HtmlGenericControl iPriority = new HtmlGenericControl("I");
                        iPriority.ID = item.Id.ToString() + "_priority_normal_icon_backlog";
                        iPriority.Attributes.Add("class", "fa fa-arrow-circle-o-right");
                        iPriority.Attributes.Add("style", "color:blue");
                        spanPriority.Controls.Add(iPriority);
                    }
                    else
                    {
                        HtmlGenericControl spanPriority = new HtmlGenericControl("SPAN");
                        spanPriority.ID = item.Id.ToString() + "_priority_low_backlog";
                        spanPriority.Attributes.Add("class", "low");
                        divPriority.Controls.Add(spanPriority);
                        HtmlGenericControl iPriority = new HtmlGenericControl("I");
                        iPriority.ID = item.Id.ToString() + "_priority_low_icon_backlog";
                        iPriority.Attributes.Add("class", "fa fa-arrow-circle-o-down");
                        iPriority.Attributes.Add("style", "color:green");
                        spanPriority.Controls.Add(iPriority);
                    }

                    // brojdana is the day figure shown as "N d": days left until EndDate for
                    // unfinished work, or days taken from start to solve for work at 100 percent
                    // progress.
                    int brojdana = 0;

                    if (item.Progress != 100)
                    {
                        // TimeSpan.Days drops the fraction and can be negative. Example: an end
                        // date 2 days and 20 hours ahead gives 2, one 10 hours in the past gives
                        // 0, and one 3 days and 1 hour in the past gives -3.
                        brojdana = (item.EndDate - DateTime.Now).Days;
                    }
                    else
                    {
                        if (item.Progress == 100)
                        {
                            // An activity at 100 percent progress with no SolveDate keeps brojdana
                            // at 0 and shows "0 d".
                            if (item.SolveDate != null)
                            {
                                // Subtracting two nullable DateTime values gives a nullable
                                // TimeSpan, hence .Value. Example: start on the 1st and solve on
                                // the 9th at the same time of day gives 8.
                                brojdana = (item.SolveDate - item.StartDate).Value.Days;
                            }
                        }
                    }

                    HtmlGenericControl spanEst = new HtmlGenericControl("SPAN");
                    spanEst.ID = item.Id.ToString() + "_est_backlog";
                    spanEst.Attributes.Add("class", "taks-hours");
                    spanEst.InnerHtml = brojdana.ToString() + " d";
                    divRow1.Controls.Add(spanEst);

                    HtmlGenericControl divRow2 = new HtmlGenericControl("DIV");
                    divRow2.ID = item.Id.ToString() + "_comments_backlog";
                    divRow2.Attributes.Add("class", "col-xs-6 text-right");
                    divRow.Controls.Add(divRow2);

                    HtmlGenericControl spanCommentContainer = new HtmlGenericControl("SPAN");
                    spanCommentContainer.ID = item.Id.ToString() + "_comments_span_backlog";
                    divRow2.Controls.Add(spanCommentContainer);
                    HtmlGenericControl spanComment = new HtmlGenericControl("I");
                    spanComment.ID = item.Id.ToString() + "_comments_span_icon_backlog";
                    spanComment.Attributes.Add("class", "fa fa-commenting-o");
                    // The comment and paperclip icons show the counts fetched earlier for this
                    // card and open the same window as the edit icon, with mode 1 and mode 2.
                    spanComment.Attributes.Add("onclick", "openRadWindow(" + item.Id.ToString() + ",1)");
                    spanComment.Attributes.Add("onmouseover", "");
                    spanComment.Attributes.Add("style", "cursor: pointer; ");
                    spanComment.InnerHtml = brojkomentara.ToString();
                    spanCommentContainer.Controls.Add(spanComment);

                    HtmlGenericControl spanDocumentsContainer = new HtmlGenericControl("SPAN");
                    spanDocumentsContainer.ID = item.Id.ToString() + "_dokument_span_backlog";
                    divRow2.Controls.Add(spanDocumentsContainer);
                    HtmlGenericControl spanDocuments = new HtmlGenericControl("I");
                    spanDocuments.ID = item.Id.ToString() + "_dokument_span_icon_backlog";
                    spanDocuments.Attributes.Add("class", "fa fa-paperclip");
                    spanDocuments.Attributes.Add("onclick", "openRadWindow(" + item.Id.ToString() + ",2)");
                    spanDocuments.Attributes.Add("onmouseover", "");
                    spanDocuments.Attributes.Add("style", "cursor: pointer;");
                    spanDocuments.InnerHtml = brojdokumenata.ToString();
                    spanDocumentsContainer.Controls.Add(spanDocuments);

                    #endregion
                }
            }

            // Placeholder that always ends the backlog, because it is added after every card. It
            // cannot be dragged but has a drag-over handler, so there is a target below the last
            // card and also when the backlog is empty.
            HtmlGenericControl div1 = new HtmlGenericControl("DIV");
            div1.ID = "Backlog_empty";
            div1.Attributes.Add("class", "drag-box portlet light bordered light-gray task-wrapper task-backlog");
            div1.Attributes.Add("draggable", "false");
            div1.Attributes.Add("dragobj", "0");
            div1.Attributes.Add("columnid", "0");
            div1.Attributes.Add("style", "display:block");
            div1.Attributes.Add("ondragover", "handleDragOver(event,'Backlog_empty')");
            this.backlogcolumn.Controls.Add(div1);
        }

        /// <summary>
        /// Uses the same backlog layout as UcitajBacklog. The activity list comes instead from one
        /// of three repository queries, chosen by which of the search text and the joined filter
        /// string are non-empty. When both are empty no query runs and only the placeholder card is
        /// drawn; Page_Load does not call this method in that case.
        /// </summary>
        private void UcitajBacklogFilter(string searchFilter, string filter)
        {
            //ucitavanje backloga ULOGA 1
            ActivityRepository repo = new ActivityRepository();
            KanbanRepository kanRepo = new KanbanRepository();
            // pretraga
            List<Activity> listActivity = new List<Activity>();

            // Example: search "login" with no filters uses only the text query; filters "12;;1;;"
            // with no search use only the field query; both present use the combined query.
            if (searchFilter != string.Empty && filter == string.Empty)
            {
                listActivity = repo.GetAllActiveByProjectIdFilter(this.currentProject.Id, searchFilter, false);
            }
            else if (searchFilter == string.Empty && filter != string.Empty)
            {
                listActivity = repo.GetAllActiveByProjectIdFieldFilter(this.currentProject.Id, filter, false);
            }
            else if (searchFilter != string.Empty && filter != string.Empty)
            {
                listActivity = repo.GetAllActiveByProjectIdSearchAndFieldFilter(this.currentProject.Id, searchFilter, filter, false);
            }

            //atributi za poziciju
            this.backlogcolumn.Attributes.Add("ondrop", "handleDrop(event,this,'" + this.LoggedUser.Id.ToString() + "','0')");

            // The list is already narrowed by the search and filters. The placement check below
            // still keeps cards that belong on the board out of the backlog.
            foreach (var item in listActivity)
            {
                if (!kanRepo.GetKanbanAcitivity(item.Id))
                {

                    int brojkomentara = kanRepo.GetNumberOfComments(item.Id);
                    int brojdokumenata = kanRepo.GetNumberOfDocuments(item.Id);

                    #region Kreiranje polja
                    HtmlGenericControl div = new HtmlGenericControl("DIV");
                    div.ID = item.Id.ToString();
                    div.Attributes.Add("class", "drag-box portlet light bordered light-gray task-wrapper task-backlog");
                    div.Attributes.Add("runat", "server");
                    div.Attributes.Add("draggable", "true");
                    div.Attributes.Add("dragobj", "0");
                    div.Attributes.Add("columnid", "0");
                    // Unlike the unfiltered backlog, ondragstart gets a third argument '0' here,
                    // and it is set after the dragobj and columnid attributes.
                    div.Attributes.Add("ondragstart", "handleDragStart(event,'" + item.Id.ToString() + "','0')");
                    div.Attributes.Add("style", "display:block");
                    div.Attributes.Add("ondragend", "handleDragEnd(event,'" + item.Id.ToString() + "')");
                    div.Attributes.Add("ondragover", "handleDragOver(event,'" + item.Id.ToString() + "')");
                    this.backlogcolumn.Controls.Add(div);

                    HtmlGenericControl divStatus = new HtmlGenericControl("DIV");
                    divStatus.ID = item.Id.ToString() + "_status";
                    divStatus.Attributes.Add("class", "task-status");
                    div.Controls.Add(divStatus);

                    // Status, edit icon, title, description, dates, progress, avatars, priority,
                    // day figure and counters follow UcitajBacklog; only the source of the
                    // activity list differs.
                    if (item.IsClosed == true)
                    {
                        HtmlGenericControl spanStatus = new HtmlGenericControl("SPAN");
                        spanStatus.ID = item.Id.ToString() + "_status_done";
                        spanStatus.Attributes.Add("class", "done");
                        divStatus.Controls.Add(spanStatus);
                        HtmlGenericControl iPicture = new HtmlGenericControl("I");
                        iPicture.ID = item.Id.ToString() + "_status_done_image";
                        iPicture.Attributes.Add("class", "fa fa-check-square-o");
                        iPicture.Attributes.Add("style", "color:green");
                        spanStatus.Controls.Add(iPicture);
                    }
                    else
                    {
                        HtmlGenericControl spanStatus = new HtmlGenericControl("SPAN");
                        spanStatus.ID = item.Id.ToString() + "_status_open";
                        spanStatus.Attributes.Add("class", "done");
                        divStatus.Controls.Add(spanStatus);
                        HtmlGenericControl iPicture = new HtmlGenericControl("I");
                        iPicture.ID = item.Id.ToString() + "_status_open_image";
                        iPicture.Attributes.Add("class", "fa fa-square-o");
                        iPicture.Attributes.Add("style", "color:red");
                        spanStatus.Controls.Add(iPicture);
                    }

                    HtmlGenericControl divTaskEdit = new HtmlGenericControl("DIV");
                    divTaskEdit.ID = item.Id.ToString() + "_edit";
                    divTaskEdit.Attributes.Add("class", "task-edit");
                    div.Controls.Add(divTaskEdit);

                    HtmlGenericControl iTaskEdit = new HtmlGenericControl("I");
                    iTaskEdit.ID = item.Id.ToString() + "_editimage";
                    iTaskEdit.Attributes.Add("class", "fa fa-edit");
                    iTaskEdit.Attributes.Add("onclick", "openRadWindow(" + item.Id.ToString() + ",0)");
                    iTaskEdit.Attributes.Add("onmouseover", "");
                    iTaskEdit.Attributes.Add("style", "cursor: pointer; ");
                    divTaskEdit.Controls.Add(iTaskEdit);

                    HtmlGenericControl divContentWraper = new HtmlGenericControl("DIV");
                    divContentWraper.ID = item.Id.ToString() + "_content";
                    divContentWraper.Attributes.Add("class", "taks-content-wraper");
                    div.Controls.Add(divContentWraper);

                    HtmlGenericControl divPortletTitle = new HtmlGenericControl("DIV");
                    divPortletTitle.ID = item.Id.ToString() + "_title";
                    divPortletTitle.Attributes.Add("class", "portlet-title");
                    divContentWraper.Controls.Add(divPortletTitle);

                    HtmlGenericControl divCaption = new HtmlGenericControl("DIV");
                    divCaption.ID = item.Id.ToString() + "_caption";
                    divCaption.Attributes.Add("class", "caption");
                    divPortletTitle.Controls.Add(divCaption);

                    HtmlGenericControl spanCaption = new HtmlGenericControl("SPAN");
                    spanCaption.ID = item.Id.ToString() + "_caption_span";
                    spanCaption.Attributes.Add("class", "caption-subject font-dark bold uppercase");
                    spanCaption.InnerText = item.Name;
                    divCaption.Controls.Add(spanCaption);

                    HtmlGenericControl divTaskAbout = new HtmlGenericControl("DIV");
                    divTaskAbout.ID = item.Id.ToString() + "_about_backlog";
                    divTaskAbout.Attributes.Add("class", "task-about");
                    if ((item.Description ?? "").Length <= 50)
                    {
                        divTaskAbout.InnerText = item.Description;
                    }
                    else
                    {
                        divTaskAbout.InnerText = item.Description.Substring(0, 50);
                    }
                    divContentWraper.Controls.Add(divTaskAbout);

                    HtmlGenericControl divTaskDate = new HtmlGenericControl("DIV");
                    divTaskDate.ID = item.Id.ToString() + "_dates_backlog";
                    divTaskDate.Attributes.Add("class", "task-date");
                    divContentWraper.Controls.Add(divTaskDate);

                    HtmlGenericControl iStartDate = new HtmlGenericControl("I");
                    iStartDate.ID = item.Id.ToString() + "_start_backlog";
                    iStartDate.Attributes.Add("class", "fa fa-calendar");
                    iStartDate.InnerHtml = item.StartDateLocalized;
                    divTaskDate.Controls.Add(iStartDate);

                    HtmlGenericControl iEnd = new HtmlGenericControl("I");
                    iEnd.ID = item.Id.ToString() + "_end_backlog";
                    iEnd.Attributes.Add("class", "fa fa-angle-right");
                    iEnd.InnerHtml = item.EndDateLocalized;
                    divTaskDate.Controls.Add(iEnd);

                    HtmlGenericControl divProgress = new HtmlGenericControl("DIV");
                    divProgress.ID = item.Id.ToString() + "_progress_backlog";
                    divProgress.Attributes.Add("class", "progress");
                    divContentWraper.Controls.Add(divProgress);

                    HtmlGenericControl divProgressBar = new HtmlGenericControl("DIV");
                    divProgressBar.ID = item.Id.ToString() + "_progressbar_backlog";
                    divProgressBar.Attributes.Add("class", "progress-bar bg-success");
                    divProgressBar.Attributes.Add("role", "progressbar");
                    divProgressBar.Attributes.Add("style", "width: " + item.Progress + "%");
                    divProgressBar.Attributes.Add("aria-valuenow", item.Progress.ToString());
                    divProgressBar.Attributes.Add("aria-valuemin", "0");
                    divProgressBar.Attributes.Add("aria-valuemax", "100");
                    divProgressBar.InnerHtml = item.Progress + "%";
                    divProgress.Controls.Add(divProgressBar);

                    HtmlGenericControl divAssigned = new HtmlGenericControl("DIV");
                    divAssigned.ID = item.Id.ToString() + "_assigned_backlog";
                    divAssigned.Attributes.Add("class", "taks-asigned");
                    divContentWraper.Controls.Add(divAssigned);

                    HtmlGenericControl divAssignedUsers = new HtmlGenericControl("DIV");
                    divAssignedUsers.ID = item.Id.ToString() + "_assigned_avatar_backlog";
                    divAssignedUsers.Attributes.Add("class", "task-avatar-wrapper");
                    divAssigned.Controls.Add(divAssignedUsers);

                    List<ActivityUser> listUsers = repo.GetAllUsersByActivityId(item.Id);

                    foreach (ActivityUser au in listUsers)
                    {
                        HtmlGenericControl divAssignedUsersAvatar = new HtmlGenericControl("IMG");
                        divAssignedUsersAvatar.ID = item.Id.ToString() + "_" + au.User.Id.ToString() + "_avatar_img_backlog";
                        divAssignedUsersAvatar.Attributes.Add("class", "img-circle task-user-avatar");
                        divAssignedUsersAvatar.Attributes.Add("alt", "");

                        if (au.User.AvatarFileName != null)
                            divAssignedUsersAvatar.Attributes.Add("src", this.getVirtualPath() + Utilities.Config.ConfigurationReader.Get("AvatarPath") + au.User.AvatarFileName);
                        else
                            divAssignedUsersAvatar.Attributes.Add("src", "../repository/theme/assets/layouts/layout3/img/avatar.png");

                        // The avatar size is given as "42px" here, while the other three card
                        // builders use "42".
                        divAssignedUsersAvatar.Attributes.Add("height", "42px");
                        divAssignedUsersAvatar.Attributes.Add("width", "42px");
                        divAssignedUsersAvatar.InnerText = au.User.Name;
                        divAssignedUsers.Controls.Add(divAssignedUsersAvatar);
                    }

                    HtmlGenericControl divRow = new HtmlGenericControl("DIV");
                    divRow.ID = item.Id.ToString() + "_row_backlog";
                    divRow.Attributes.Add("class", "row");
                    div.Controls.Add(divRow);

                    HtmlGenericControl divRow1 = new HtmlGenericControl("DIV");
                    divRow1.ID = item.Id.ToString() + "_row1_backlog";
                    divRow1.Attributes.Add("class", "col-xs-6");
                    divRow.Controls.Add(divRow1);

                    HtmlGenericControl divPriority = new HtmlGenericControl("DIV");
                    divPriority.ID = item.Id.ToString() + "_priority_backlog";
                    divPriority.Attributes.Add("class", "task-priority");
                    divRow1.Controls.Add(divPriority);

                    if (item.PriorityId == 1)
                    {
                        HtmlGenericControl spanPriority = new HtmlGenericControl("SPAN");
                        spanPriority.ID = item.Id.ToString() + "_priority_high_backlog";
                        spanPriority.Attributes.Add("class", "high show");
                        divPriority.Controls.Add(spanPriority);
                        HtmlGenericControl iPriority = new HtmlGenericControl("I");
                        iPriority.ID = item.Id.ToString() + "_priority_high_icon_backlog";
                        iPriority.Attributes.Add("class", "fa fa-arrow-circle-o-up");
                        iPriority.Attributes.Add("style", "color:red");
                        spanPriority.Controls.Add(iPriority);
                    }
                    else if (item.PriorityId == 2)
                    {
                        HtmlGenericControl spanPriority = new HtmlGenericControl("SPAN");
                        spanPriority.ID = item.Id.ToString() + "_priority_normal_backlog";
                        spanPriority.Attributes.Add("class", "normal");
                        divPriority.Controls.Add(spanPriority);
                        HtmlGenericControl iPriority = new HtmlGenericControl("I");
                        iPriority.ID = item.Id.ToString() + "_priority_normal_icon_backlog";
                        iPriority.Attributes.Add("class", "fa fa-arrow-circle-o-right");
                        iPriority.Attributes.Add("style", "color:blue");
                        spanPriority.Controls.Add(iPriority);
                    }
                    else
                    {
                        HtmlGenericControl spanPriority = new HtmlGenericControl("SPAN");
                        spanPriority.ID = item.Id.ToString() + "_priority_low_backlog";
                        spanPriority.Attributes.Add("class", "low");
                        divPriority.Controls.Add(spanPriority);
                        HtmlGenericControl iPriority = new HtmlGenericControl("I");
                        iPriority.ID = item.Id.ToString() + "_priority_low_icon_backlog";
                        iPriority.Attributes.Add("class", "fa fa-arrow-circle-o-down");
                        iPriority.Attributes.Add("style", "color:green");
                        spanPriority.Controls.Add(iPriority);
                    }

                    // Same day-figure rules as in UcitajBacklog: days to EndDate while unfinished,
                    // start-to-solve days once at 100 percent, otherwise 0.
                    int brojdana = 0;
                    if (item.Progress != 100)
                    {
                        brojdana = (item.EndDate - DateTime.Now).Days;
                    }
                    else
                    {
                        if (item.Progress == 100)
                        {
                            if (item.SolveDate != null)
                            {
                                brojdana = (item.SolveDate - item.StartDate).Value.Days;
                            }
                        }
                    }

                    HtmlGenericControl spanEst = new HtmlGenericControl("SPAN");
                    spanEst.ID = item.Id.ToString() + "_est_backlog";
                    spanEst.Attributes.Add("class", "taks-hours");
                    spanEst.InnerHtml = brojdana.ToString() + " d";
                    divRow1.Controls.Add(spanEst);

                    HtmlGenericControl divRow2 = new HtmlGenericControl("DIV");
                    divRow2.ID = item.Id.ToString() + "_comments_backlog";
                    divRow2.Attributes.Add("class", "col-xs-6 text-right");
                    divRow.Controls.Add(divRow2);

                    HtmlGenericControl spanCommentContainer = new HtmlGenericControl("SPAN");
                    spanCommentContainer.ID = item.Id.ToString() + "_comments_span_backlog";
                    divRow2.Controls.Add(spanCommentContainer);
                    HtmlGenericControl spanComment = new HtmlGenericControl("I");
                    spanComment.ID = item.Id.ToString() + "_comments_span_icon_backlog";
                    spanComment.Attributes.Add("class", "fa fa-commenting-o");
                    spanComment.Attributes.Add("onclick", "openRadWindow(" + item.Id.ToString() + ",1)");
                    spanComment.Attributes.Add("onmouseover", "");
                    spanComment.Attributes.Add("style", "cursor: pointer; ");
                    spanComment.InnerHtml = brojkomentara.ToString();
                    spanCommentContainer.Controls.Add(spanComment);

                    HtmlGenericControl spanDocumentsContainer = new HtmlGenericControl("SPAN");
                    spanDocumentsContainer.ID = item.Id.ToString() + "_dokument_span_backlog";
                    divRow2.Controls.Add(spanDocumentsContainer);
                    HtmlGenericControl spanDocuments = new HtmlGenericControl("I");
                    spanDocuments.ID = item.Id.ToString() + "_dokument_span_icon_backlog";
                    spanDocuments.Attributes.Add("class", "fa fa-paperclip");
                    spanDocuments.Attributes.Add("onclick", "openRadWindow(" + item.Id.ToString() + ",2)");
                    spanDocuments.Attributes.Add("onmouseover", "");
                    spanDocuments.Attributes.Add("style", "cursor: pointer;");
                    spanDocuments.InnerHtml = brojdokumenata.ToString();
                    spanDocumentsContainer.Controls.Add(spanDocuments);
                    #endregion
                }
            }

            // Same bottom placeholder as in UcitajBacklog, with the same fixed id "Backlog_empty".
            HtmlGenericControl div1 = new HtmlGenericControl("DIV");
            div1.ID = "Backlog_empty";
            div1.Attributes.Add("class", "drag-box portlet light bordered light-gray task-wrapper task-backlog");
            div1.Attributes.Add("draggable", "false");
            div1.Attributes.Add("dragobj", "0");
            div1.Attributes.Add("columnid", "0");
            div1.Attributes.Add("style", "display:block");
            div1.Attributes.Add("ondragover", "handleDragOver(event,'Backlog_empty')");
            this.backlogcolumn.Controls.Add(div1);
        }

        /// <summary>
        /// Builds one column div for each visible setting in kanbanboard, in the order
        /// GetAllSettingsForProject returns them. Each column is filled with its cards and ends
        /// with an add-card footer. Settings are read for userforcolumns, so which columns appear
        /// and which are hidden follow that user's settings, which need not be the logged user's.
        /// </summary>
        private void UcitajKolone()
        {
            // A local copy that hides the jezik field. The language decides which localized column
            // description appears in the caption.
            string jezik = Session["lang"].ToString();

            ActivityRepository repo = new ActivityRepository();
            KanbanRepository kanRepo = new KanbanRepository();

            // userforcolumns is whatever ManagePermissions left. A 0 from an unset value reaches
            // the repository unchanged.
            List<KanbanProjectSettingLocalized> settingsForProject = kanRepo.GetAllSettingsForProject(this.currentProject.Id, jezik, (long)this.userforcolumns);
            int brojKolona = settingsForProject.Count;
            // pozicija counts every setting, hidden ones included, so a column's drop position and
            // dragobj reflect its place in the full list. Example: with four settings and the
            // third hidden, the visible columns get positions 1, 2 and 4.
            int pozicija = 0;

            foreach (KanbanProjectSettingLocalized s in settingsForProject)
            {
                pozicija = pozicija + 1;

                if (s.hide == false)
                {

                    #region Kreiranje kolona i aktivnosti

                    HtmlGenericControl divKolona = new HtmlGenericControl("DIV");
                    // The column div's id is the column name. The caption, menu, badge and
                    // add-card ids append suffixes to it, and the card child ids append it too, so
                    // two cards of one activity in different columns would still get distinct ids.
                    divKolona.ID = s.columnname;
                    divKolona.Attributes.Add("class", "drag-container col-lg-3 col-md-3 col-sm-12 col-xs-12 board-wrapper");
                    divKolona.Attributes.Add("runat", "server");
                    divKolona.Attributes.Add("columnid", s.columnid + "");
                    divKolona.Attributes.Add("dragcont", pozicija.ToString());
                    // The drop handler receives the logged user id and this column's position as
                    // quoted strings; the backlog uses position '0' for the same handler.
                    divKolona.Attributes.Add("ondrop", "handleDrop(event,this,'" + this.LoggedUser.Id.ToString() + "','" + pozicija.ToString() + "')");
                    // Every column floats left except the one whose position equals the total
                    // setting count. Example: with four settings, position 4 floats right; if that
                    // setting is hidden, no column floats right.
                    if (pozicija < brojKolona)
                    {
                        divKolona.Attributes.Add("style", "float:left");
                    }
                    else
                    {
                        divKolona.Attributes.Add("style", "float:right");
                    }

                    kanbanboard.Controls.Add(divKolona);

                    HtmlGenericControl divCaption = new HtmlGenericControl("DIV");
                    divCaption.ID = s.columnname + "_caption";
                    divCaption.Attributes.Add("class", "caption light bordered");
                    // columncolor is written straight into the CSS border-top-color with
                    // !important, so it must hold a CSS colour string. The same value colours each
                    // card's top border below.
                    divCaption.Attributes.Add("style", "border-top-color:" + s.columncolor + "!important");
                    divKolona.Controls.Add(divCaption);

                    HtmlGenericControl divCaptionSpan = new HtmlGenericControl("SPAN");
                    divCaptionSpan.ID = s.columnname + "_captionspan";
                    divCaptionSpan.Attributes.Add("class", "caption-subject font-dark bold uppercase");
                    divCaptionSpan.InnerText = s.columndescriptionlocalized;
                    divCaption.Controls.Add(divCaptionSpan);

                    HtmlGenericControl divCaptionSpanBadge = new HtmlGenericControl("SPAN");
                    divCaptionSpanBadge.ID = s.columnname + "_captionspannumber";
                    divCaptionSpanBadge.Attributes.Add("class", "badge badge-default task-number");
                    // Starts at "0" and is replaced after the card loop with the number of cards
                    // actually drawn.
                    divCaptionSpanBadge.InnerHtml = "0";
                    divCaption.Controls.Add(divCaptionSpanBadge);

                    HtmlGenericControl divMenu = new HtmlGenericControl("DIV");
                    divMenu.ID = s.columnname + "_column_menu";
                    divMenu.Attributes.Add("class", "column-menu");
                    divCaption.Controls.Add(divMenu);

                    HtmlGenericControl divMenuStrelica = new HtmlGenericControl("I");
                    divMenuStrelica.ID = s.columnname + "_strelica";
                    divMenuStrelica.Attributes.Add("class", "fa fa-chevron-down");
                    divMenuStrelica.Attributes.Add("aria-hidden", "true");
                    divMenu.Controls.Add(divMenuStrelica);

                    HtmlGenericControl ulMenuList = new HtmlGenericControl("UL");
                    ulMenuList.ID = s.columnname + "_menulist";
                    divMenu.Controls.Add(ulMenuList);

                    // Only project role id 2 gets the edit and delete menu items; every role gets
                    // the move item.
                    if (this.roleProjectId == 2)
                    {
                        HtmlGenericControl liMenuListItemFilter = new HtmlGenericControl("LI");
                        liMenuListItemFilter.ID = s.columnname + "_menulistitemfilter";
                        liMenuListItemFilter.Attributes.Add("class", "column-menu-filter");
                        liMenuListItemFilter.Attributes.Add("data-toggle", "modal");
                        liMenuListItemFilter.Attributes.Add("data-target", "#columnrenameID");
                        // The data- attributes carry the column name and id into the modal named
                        // by data-target, so the dialog knows which column to rename or delete.
                        liMenuListItemFilter.Attributes.Add("data-myvaluerename", s.columnname);
                        liMenuListItemFilter.Attributes.Add("data-myvaluerenameId", s.columnid + "");
                        ulMenuList.Controls.Add(liMenuListItemFilter);

                        HtmlGenericControl iMenuListItemFilter = new HtmlGenericControl("I");
                        iMenuListItemFilter.ID = s.columnname + "_filterimmage";
                        iMenuListItemFilter.Attributes.Add("class", "fa fa-pencil-square-o");
                        iMenuListItemFilter.Attributes.Add("aria-hidden", "true");
                        iMenuListItemFilter.InnerHtml = Resources.ProjectManagementUI.Kanban_Edit;
                        liMenuListItemFilter.Controls.Add(iMenuListItemFilter);

                        HtmlGenericControl liMenuListItemDelete = new HtmlGenericControl("LI");
                        liMenuListItemDelete.ID = s.columnname + "_menulistitemdelete";
                        liMenuListItemDelete.Attributes.Add("class", "column-menu-delete");
                        liMenuListItemDelete.Attributes.Add("data-toggle", "modal");
                        liMenuListItemDelete.Attributes.Add("data-target", "#columndeleteID");
                        liMenuListItemDelete.Attributes.Add("data-myvaluedelete", s.columnname);
                        liMenuListItemDelete.Attributes.Add("data-myvaluedeleteId", s.columnid + "");
                        ulMenuList.Controls.Add(liMenuListItemDelete);

                        HtmlGenericControl iMenuListItemDelete = new HtmlGenericControl("I");
                        iMenuListItemDelete.ID = s.columnname + "_deleteimmage";
                        iMenuListItemDelete.Attributes.Add("class", "fa fa-trash");
                        iMenuListItemDelete.Attributes.Add("aria-hidden", "true");
                        iMenuListItemDelete.InnerHtml = Resources.ProjectManagementUI.UI_DeleteColumn;
                        liMenuListItemDelete.Controls.Add(iMenuListItemDelete);
                    }

                    HtmlGenericControl liMenuListItemMove = new HtmlGenericControl("LI");
                    liMenuListItemMove.ID = s.columnname + "_menulistitemmove";
                    liMenuListItemMove.Attributes.Add("class", "column-menu-move");
                    liMenuListItemMove.Attributes.Add("data-toggle", "modal");
                    liMenuListItemMove.Attributes.Add("data-target", "#columnmoveID");
                    liMenuListItemMove.Attributes.Add("data-myvalue", s.columnname);
                    // The move item carries the setting's current ordinalnumber, the value a
                    // reorder request can send back as the old position.
                    liMenuListItemMove.Attributes.Add("data-myposition", s.ordinalnumber.ToString());
                    ulMenuList.Controls.Add(liMenuListItemMove);

                    HtmlGenericControl iMenuListItemMove = new HtmlGenericControl("I");
                    iMenuListItemMove.ID = s.columnname + "_moveimmage";
                    iMenuListItemMove.Attributes.Add("class", "fa fa-arrows");
                    iMenuListItemMove.Attributes.Add("aria-hidden", "true");
                    iMenuListItemMove.InnerText = Resources.ProjectManagementUI.UI_MoveColumn;
                    liMenuListItemMove.Controls.Add(iMenuListItemMove);


                    //////AKTIVNOSTI NA KOLONE

                    List<KanbanProjectActivity> listActivity = kanRepo.GetAllKanbanActivitiesForColumn(s.columnid, this.currentProject.Id);
                    // brojac counts only cards that were drawn, which is the number shown in the
                    // badge, not the number of placement rows.
                    int brojac = 0;

                    foreach (KanbanProjectActivity kpa in listActivity)
                    {
                        // A placement whose activity GetById cannot find is skipped and not
                        // counted, so the badge can be lower than the number of placement rows for
                        // the column.
                        Activity item = repo.GetById(kpa.ActivityId);
                        if (item != null)
                        {
                            brojac++;
                            int brojkomentara = kanRepo.GetNumberOfComments(item.Id);
                            int brojdokumenata = kanRepo.GetNumberOfDocuments(item.Id);

                            #region Kreiranje aktivnosti
                            HtmlGenericControl div = new HtmlGenericControl("DIV");
                            div.ID = item.Id.ToString();
                            div.Attributes.Add("class", "drag-box portlet light bordered light-yellow activity");
                            div.Attributes.Add("runat", "server");
                            div.Attributes.Add("draggable", "true");
                            // dragobj holds the column's position and columnId its id, so a
                            // dragged card tells the drop handler where it came from. The backlog
                            // uses 0 for both.
                            div.Attributes.Add("dragobj", pozicija.ToString());
                            div.Attributes.Add("columnId", s.columnid + "");
                            div.Attributes.Add("ondragstart", "handleDragStart(event,'" + item.Id.ToString() + "')");

                            div.Attributes.Add("style", "display:block");
                            div.Attributes.Add("ondragend", "handleDragEnd(event,'" + item.Id.ToString() + "')");
                            div.Attributes.Add("ondragover", "handleDragOver(event,'" + item.Id.ToString() + "')");
                            // AttributeCollection.Add replaces an existing key, so this second
                            // "style" value overwrites "display:block". The card ends up with only
                            // the coloured top border.
                            div.Attributes.Add("style", "border-top-color:" + s.columncolor + "!important");
                            divKolona.Controls.Add(div);

                            HtmlGenericControl divStatus = new HtmlGenericControl("DIV");
                            divStatus.ID = item.Id.ToString() + "_status";
                            divStatus.Attributes.Add("class", "task-status");
                            div.Controls.Add(divStatus);

                            if (item.IsClosed == true)
                            {
                                HtmlGenericControl spanStatus = new HtmlGenericControl("SPAN");
                                spanStatus.ID = item.Id.ToString() + "_status_done";
                                spanStatus.Attributes.Add("class", "done");
                                divStatus.Controls.Add(spanStatus);
                                HtmlGenericControl iPicture = new HtmlGenericControl("I");
                                iPicture.ID = item.Id.ToString() + "_status_done_image";
                                iPicture.Attributes.Add("class", "fa fa-check-square-o");
                                iPicture.Attributes.Add("style", "color:green");
                                spanStatus.Controls.Add(iPicture);
                            }
                            else
                            {
                                HtmlGenericControl spanStatus = new HtmlGenericControl("SPAN");
                                spanStatus.ID = item.Id.ToString() + "_status_open";
                                spanStatus.Attributes.Add("class", "done");
                                divStatus.Controls.Add(spanStatus);
                                HtmlGenericControl iPicture = new HtmlGenericControl("I");
                                iPicture.ID = item.Id.ToString() + "_status_open_image";
                                iPicture.Attributes.Add("class", "fa fa-square-o");
                                iPicture.Attributes.Add("style", "color:red");
                                spanStatus.Controls.Add(iPicture);
                            }

                            HtmlGenericControl divTaskEdit = new HtmlGenericControl("DIV");
                            // From here on the child ids append "_" plus the column name in place
                            // of the backlog suffix.
                            divTaskEdit.ID = item.Id.ToString() + "_edit_" + s.columnname;
                            divTaskEdit.Attributes.Add("class", "task-edit");
                            div.Controls.Add(divTaskEdit);

                            HtmlGenericControl iTaskEdit = new HtmlGenericControl("I");
                            iTaskEdit.ID = item.Id.ToString() + "_editimage_" + s.columnname;
                            iTaskEdit.Attributes.Add("class", "fa fa-edit");
                            iTaskEdit.Attributes.Add("onclick", "openRadWindow(" + item.Id.ToString() + ",0)");
                            iTaskEdit.Attributes.Add("onmouseover", "");
                            iTaskEdit.Attributes.Add("style", "cursor: pointer; ");
                            divTaskEdit.Controls.Add(iTaskEdit);

                            HtmlGenericControl divContentWraper = new HtmlGenericControl("DIV");
                            divContentWraper.ID = item.Id.ToString() + "_content_" + s.columnname;
                            divContentWraper.Attributes.Add("class", "taks-content-wraper");
                            div.Controls.Add(divContentWraper);

                            HtmlGenericControl divPortletTitle = new HtmlGenericControl("DIV");
                            divPortletTitle.ID = item.Id.ToString() + "_title_" + s.columnname;
                            divPortletTitle.Attributes.Add("class", "portlet-title");
                            divContentWraper.Controls.Add(divPortletTitle);

                            HtmlGenericControl divCaptionTask = new HtmlGenericControl("DIV");
                            divCaptionTask.ID = item.Id.ToString() + "_caption_" + s.columnname;
                            divCaptionTask.Attributes.Add("class", "caption");
                            divPortletTitle.Controls.Add(divCaptionTask);

                            HtmlGenericControl spanCaptionTask = new HtmlGenericControl("SPAN");
                            spanCaptionTask.ID = item.Id.ToString() + "_caption_span_" + s.columnname;
                            spanCaptionTask.Attributes.Add("class", "caption-subject font-dark bold uppercase");
                            spanCaptionTask.InnerText = item.Name;
                            divCaptionTask.Controls.Add(spanCaptionTask);

                            // Same 50-character cut as in the backlog: a null description leaves
                            // the text empty, and a longer one shows only its first 50 characters.
                            HtmlGenericControl divTaskAbout = new HtmlGenericControl("DIV");
                            divTaskAbout.ID = item.Id.ToString() + "_about_" + s.columnname;
                            divTaskAbout.Attributes.Add("class", "task-about");

                            if ((item.Description ?? "").Length <= 50)
                            {
                                divTaskAbout.InnerText = item.Description;
                            }
                            else
                            {
                                divTaskAbout.InnerText = item.Description.Substring(0, 50);
                            }

                            divContentWraper.Controls.Add(divTaskAbout);

                            HtmlGenericControl divTaskDate = new HtmlGenericControl("DIV");
                            divTaskDate.ID = item.Id.ToString() + "_dates_" + s.columnname;
                            divTaskDate.Attributes.Add("class", "task-date");
                            divContentWraper.Controls.Add(divTaskDate);

                            HtmlGenericControl iStartDate = new HtmlGenericControl("I");
                            iStartDate.ID = item.Id.ToString() + "_start_" + s.columnname;
                            iStartDate.Attributes.Add("class", "fa fa-calendar");
                            iStartDate.InnerHtml = item.StartDateLocalized;
                            divTaskDate.Controls.Add(iStartDate);

                            HtmlGenericControl iEnd = new HtmlGenericControl("I");
                            iEnd.ID = item.Id.ToString() + "_end_" + s.columnname;
                            iEnd.Attributes.Add("class", "fa fa-angle-right");
                            iEnd.InnerHtml = item.EndDateLocalized;
                            divTaskDate.Controls.Add(iEnd);

                            HtmlGenericControl divProgress = new HtmlGenericControl("DIV");
                            divProgress.ID = item.Id.ToString() + "_progress_" + s.columnname;
                            divProgress.Attributes.Add("class", "progress");
                            divContentWraper.Controls.Add(divProgress);

                            HtmlGenericControl divProgressBar = new HtmlGenericControl("DIV");
                            divProgressBar.ID = item.Id.ToString() + "_progressbar_" + s.columnname;
                            divProgressBar.Attributes.Add("class", "progress-bar bg-success");
                            divProgressBar.Attributes.Add("role", "progressbar");
                            divProgressBar.Attributes.Add("style", "width: " + item.Progress + "%");
                            divProgressBar.Attributes.Add("aria-valuenow", item.Progress.ToString());
                            divProgressBar.Attributes.Add("aria-valuemin", "0");
                            divProgressBar.Attributes.Add("aria-valuemax", "100");
                            divProgressBar.InnerHtml = item.Progress + "%";
                            divProgress.Controls.Add(divProgressBar);

                            HtmlGenericControl divAssigned = new HtmlGenericControl("DIV");
                            divAssigned.ID = item.Id.ToString() + "_assigned_" + s.columnname;
                            divAssigned.Attributes.Add("class", "taks-asigned");
                            divContentWraper.Controls.Add(divAssigned);

                            HtmlGenericControl divAssignedUsers = new HtmlGenericControl("DIV");
                            divAssignedUsers.ID = item.Id.ToString() + "_assigned_avatar_" + s.columnname;
                            divAssignedUsers.Attributes.Add("class", "task-avatar-wrapper");
                            divAssigned.Controls.Add(divAssignedUsers);

                            List<ActivityUser> listUsers = repo.GetAllUsersByActivityId(item.Id);

                            foreach (ActivityUser au in listUsers)
                            {
                                HtmlGenericControl divAssignedUsersAvatar = new HtmlGenericControl("IMG");
                                divAssignedUsersAvatar.ID = item.Id.ToString() + "_" + au.User.Id.ToString() + "_avatar_img_backlog";
                                divAssignedUsersAvatar.Attributes.Add("class", "img-circle task-user-avatar");
                                divAssignedUsersAvatar.Attributes.Add("alt", "");

                                if (au.User.AvatarFileName != null)
                                    divAssignedUsersAvatar.Attributes.Add("src", this.getVirtualPath() + Utilities.Config.ConfigurationReader.Get("AvatarPath") + au.User.AvatarFileName);
                                else
                                    divAssignedUsersAvatar.Attributes.Add("src", "../repository/theme/assets/layouts/layout3/img/avatar.png");

                                divAssignedUsersAvatar.Attributes.Add("height", "42");
                                divAssignedUsersAvatar.Attributes.Add("width", "42");
                                divAssignedUsersAvatar.InnerText = au.User.Name;
                                divAssignedUsers.Controls.Add(divAssignedUsersAvatar);
                            }

                            HtmlGenericControl divRow = new HtmlGenericControl("DIV");
                            divRow.ID = item.Id.ToString() + "_row_" + s.columnname;
                            divRow.Attributes.Add("class", "row");
                            div.Controls.Add(divRow);

                            HtmlGenericControl divRow1 = new HtmlGenericControl("DIV");
                            divRow1.ID = item.Id.ToString() + "_row1_" + s.columnname;
                            divRow1.Attributes.Add("class", "col-xs-6");
                            divRow.Controls.Add(divRow1);

                            HtmlGenericControl divPriority = new HtmlGenericControl("DIV");
                            divPriority.ID = item.Id.ToString() + "_priority_" + s.columnname;
                            divPriority.Attributes.Add("class", "task-priority");
                            divRow1.Controls.Add(divPriority);

                            // Same mapping as in the backlog: 1 is high in red, 2 is normal in
                            // blue, anything else is low in green.
                            if (item.PriorityId == 1)
                            {
                                HtmlGenericControl spanPriority = new HtmlGenericControl("SPAN");
                                spanPriority.ID = item.Id.ToString() + "_priority_high_" + s.columnname;
                                spanPriority.Attributes.Add("class", "high show");
                                divPriority.Controls.Add(spanPriority);
                                HtmlGenericControl iPriority = new HtmlGenericControl("I");
                                iPriority.ID = item.Id.ToString() + "_priority_high_icon_" + s.columnname;
                                iPriority.Attributes.Add("class", "fa fa-arrow-circle-o-up");
                                iPriority.Attributes.Add("style", "color:red");
                                spanPriority.Controls.Add(iPriority);
                            }
                            else if (item.PriorityId == 2)
                            {
                                HtmlGenericControl spanPriority = new HtmlGenericControl("SPAN");
                                spanPriority.ID = item.Id.ToString() + "_priority_normal_" + s.columnname;
                                spanPriority.Attributes.Add("class", "normal");
                                divPriority.Controls.Add(spanPriority);
                                HtmlGenericControl iPriority = new HtmlGenericControl("I");
                                iPriority.ID = item.Id.ToString() + "_priority_normal_icon_" + s.columnname;
                                iPriority.Attributes.Add("class", "fa fa-arrow-circle-o-right");
                                iPriority.Attributes.Add("style", "color:blue");
                                spanPriority.Controls.Add(iPriority);
                            }
                            else
                            {
                                HtmlGenericControl spanPriority = new HtmlGenericControl("SPAN");
                                spanPriority.ID = item.Id.ToString() + "_priority_low_" + s.columnname;
                                spanPriority.Attributes.Add("class", "low");
                                divPriority.Controls.Add(spanPriority);
                                HtmlGenericControl iPriority = new HtmlGenericControl("I");
                                iPriority.ID = item.Id.ToString() + "_priority_low_icon_" + s.columnname;
                                iPriority.Attributes.Add("class", "fa fa-arrow-circle-o-down");
                                iPriority.Attributes.Add("style", "color:green");
                                spanPriority.Controls.Add(iPriority);
                            }

                            // Same day-figure rules as in the backlog; for example, an unfinished
                            // card due in 5.9 days shows "5 d".
                            int brojdana = 0;
                            if (item.Progress != 100)
                            {
                                brojdana = (item.EndDate - DateTime.Now).Days;
                            }
                            else
                            {
                                if (item.Progress == 100)
                                {
                                    if (item.SolveDate != null)
                                    {
                                        brojdana = (item.SolveDate - item.StartDate).Value.Days;
                                    }
                                }
                            }

                            HtmlGenericControl spanEst = new HtmlGenericControl("SPAN");
                            spanEst.ID = item.Id.ToString() + "_est_" + s.columnname;
                            spanEst.Attributes.Add("class", "taks-hours");
                            spanEst.InnerHtml = brojdana.ToString() + " d";
                            divRow1.Controls.Add(spanEst);

                            HtmlGenericControl divRow2 = new HtmlGenericControl("DIV");
                            divRow2.ID = item.Id.ToString() + "_comments_" + s.columnname;
                            divRow2.Attributes.Add("class", "col-xs-6 text-right");
                            divRow.Controls.Add(divRow2);

                            HtmlGenericControl spanCommentContainer = new HtmlGenericControl("SPAN");
                            spanCommentContainer.ID = item.Id.ToString() + "_comments_span_" + s.columnname;
                            divRow2.Controls.Add(spanCommentContainer);
                            HtmlGenericControl spanComment = new HtmlGenericControl("I");
                            spanComment.ID = item.Id.ToString() + "_comments_span_icon_" + s.columnname;
                            spanComment.Attributes.Add("class", "fa fa-commenting-o");
                            spanComment.Attributes.Add("onclick", "openRadWindow(" + item.Id.ToString() + ",1)");
                            spanComment.Attributes.Add("onmouseover", "");
                            spanComment.Attributes.Add("style", "cursor: pointer; ");
                            spanComment.InnerHtml = brojkomentara.ToString();
                            spanCommentContainer.Controls.Add(spanComment);

                            HtmlGenericControl spanDocumentsContainer = new HtmlGenericControl("SPAN");
                            spanDocumentsContainer.ID = item.Id.ToString() + "_dokument_span_" + s.columnname;
                            divRow2.Controls.Add(spanDocumentsContainer);
                            HtmlGenericControl spanDocuments = new HtmlGenericControl("I");
                            spanDocuments.ID = item.Id.ToString() + "_dokument_span_icon_" + s.columnname;
                            spanDocuments.Attributes.Add("class", "fa fa-paperclip");
                            spanDocuments.Attributes.Add("onclick", "openRadWindow(" + item.Id.ToString() + ",2)");
                            spanDocuments.Attributes.Add("onmouseover", "");
                            spanDocuments.Attributes.Add("style", "cursor: pointer;");
                            spanDocuments.InnerHtml = brojdokumenata.ToString();
                            spanDocumentsContainer.Controls.Add(spanDocuments);
                            #endregion
                        }
                    }
                    #endregion

                    // Sets the badge once the card loop has run, so it shows brojac, the number of
                    // cards drawn in this column.
                    divCaptionSpanBadge.InnerHtml = brojac.ToString();

                    HtmlGenericControl divNewCardAdd = new HtmlGenericControl("DIV");
                    divNewCardAdd.ID = s.columnname + "_add";
                    divNewCardAdd.Attributes.Add("class", "drag-box written-add-card");
                    // The footer repeats the column's position, id and colour. It accepts
                    // drag-over like a card, so a card can be dropped after the last one.
                    divNewCardAdd.Attributes.Add("dragobj", pozicija.ToString());
                    divNewCardAdd.Attributes.Add("columnId", s.columnid + "");
                    divNewCardAdd.Attributes.Add("colorid", (s.columncolor).ToString());
                    // JavaScriptStringEncode escapes quotes and backslashes in the column name so
                    // it cannot break out of the quoted handler argument.
                    divNewCardAdd.Attributes.Add("ondragover", "handleDragOver(event,'" + HttpUtility.JavaScriptStringEncode(s.columnname + "_add") + "')");
                    divKolona.Controls.Add(divNewCardAdd);

                    HtmlGenericControl iNewCardAdd = new HtmlGenericControl("I");
                    iNewCardAdd.ID = s.columnname + "_add_img";
                    iNewCardAdd.Attributes.Add("class", "fa fa-plus-circle");
                    iNewCardAdd.Attributes.Add("aria-hidden", "true");
                    // The three ids are joined by ';' into one argument. Example: column 5,
                    // project 12, user 7 give fnaddCard('5;12;7').
                    iNewCardAdd.Attributes.Add("onclick", "fnaddCard('" + s.columnid + ";" + this.currentProject.Id + ";" + this.LoggedUser.Id + "')");
                    iNewCardAdd.Attributes.Add("onmouseover", "");
                    iNewCardAdd.Attributes.Add("style", "cursor: pointer;");
                    iNewCardAdd.Attributes.Add("data-reveal-id", "addCard");
                    divNewCardAdd.Controls.Add(iNewCardAdd);

                    HtmlGenericControl spanNewCardAdd = new HtmlGenericControl("SPAN");
                    spanNewCardAdd.ID = s.columnname + "_add_card";
                    spanNewCardAdd.InnerHtml = Resources.ProjectManagementUI.UI_Add_Card;
                    // The localized add-card label is nested inside the plus icon, so clicking the
                    // label also triggers the icon's handler.
                    iNewCardAdd.Controls.Add(spanNewCardAdd);
                }
            }
        }

        /// <summary>
        /// Uses the same column layout as UcitajKolone, and every setting and column menu is drawn
        /// as usual. Each placed activity, however, is re-read through a filtered lookup; only
        /// activities the lookup returns become cards and count toward the badge.
        /// </summary>
        private void UcitajKoloneFilter(string searchFilter, string filter)
        {
            //ucitaSvihKolona po ULOZI 1
            string jezik = Session["lang"].ToString();

            ActivityRepository repo = new ActivityRepository();
            KanbanRepository kanRepo = new KanbanRepository();
            // The columns come from the same setting list as in the unfiltered build, so search
            // and filters never remove a column, only cards.
            List<KanbanProjectSettingLocalized> settingsForProject = kanRepo.GetAllSettingsForProject(this.currentProject.Id, jezik, (long)this.userforcolumns);
            int brojKolona = settingsForProject.Count;
            int pozicija = 0;

            foreach (KanbanProjectSettingLocalized s in settingsForProject)
            {
                pozicija = pozicija + 1;

                if (s.hide == false)
                {
                    #region Kreiranje Kolona i aktivnosti
                    HtmlGenericControl divKolona = new HtmlGenericControl("DIV");
                    divKolona.ID = s.columnname;
                    divKolona.Attributes.Add("class", "drag-container col-lg-3 col-md-3 col-sm-12 col-xs-12 board-wrapper");
                    divKolona.Attributes.Add("runat", "server");
                    divKolona.Attributes.Add("columnid", s.columnid + "");
                    divKolona.Attributes.Add("dragcont", pozicija.ToString());

                    if (pozicija < brojKolona)
                    {
                        divKolona.Attributes.Add("style", "float:left");
                    }
                    else
                    {
                        divKolona.Attributes.Add("style", "float:right");
                    }

                    kanbanboard.Controls.Add(divKolona);

                    HtmlGenericControl divCaption = new HtmlGenericControl("DIV");
                    divCaption.ID = s.columnname + "_caption";
                    divCaption.Attributes.Add("class", "caption light bordered");
                    divCaption.Attributes.Add("style", "border-top-color:" + s.columncolor + "!important");
                    divKolona.Controls.Add(divCaption);

                    HtmlGenericControl divCaptionSpan = new HtmlGenericControl("SPAN");
                    divCaptionSpan.ID = s.columnname + "_captionspan";
                    divCaptionSpan.Attributes.Add("class", "caption-subject font-dark bold uppercase");
                    divCaptionSpan.InnerText = s.columndescriptionlocalized;
                    divCaption.Controls.Add(divCaptionSpan);

                    HtmlGenericControl divCaptionSpanBadge = new HtmlGenericControl("SPAN");
                    divCaptionSpanBadge.ID = s.columnname + "_captionspannumber";
                    divCaptionSpanBadge.Attributes.Add("class", "badge badge-default task-number");
                    divCaptionSpanBadge.InnerHtml = "0";
                    divCaption.Controls.Add(divCaptionSpanBadge);

                    HtmlGenericControl divMenu = new HtmlGenericControl("DIV");
                    divMenu.ID = s.columnname + "_column_menu";
                    divMenu.Attributes.Add("class", "column-menu");
                    divCaption.Controls.Add(divMenu);

                    HtmlGenericControl divMenuStrelica = new HtmlGenericControl("I");
                    divMenuStrelica.ID = s.columnname + "_strelica";
                    divMenuStrelica.Attributes.Add("class", "fa fa-chevron-down");
                    divMenuStrelica.Attributes.Add("aria-hidden", "true");
                    divMenu.Controls.Add(divMenuStrelica);

                    HtmlGenericControl ulMenuList = new HtmlGenericControl("UL");
                    ulMenuList.ID = s.columnname + "_menulist";
                    divMenu.Controls.Add(ulMenuList);

                    if (this.roleProjectId == 2)
                    {
                        HtmlGenericControl liMenuListItemFilter = new HtmlGenericControl("LI");
                        liMenuListItemFilter.ID = s.columnname + "_menulistitemfilter";
                        liMenuListItemFilter.Attributes.Add("class", "column-menu-filter");
                        liMenuListItemFilter.Attributes.Add("data-toggle", "modal");
                        liMenuListItemFilter.Attributes.Add("data-target", "#columnrenameID");
                        liMenuListItemFilter.Attributes.Add("data-myvaluerename", s.columnname);
                        liMenuListItemFilter.Attributes.Add("data-myvaluerenameId", s.columnid + "");
                        ulMenuList.Controls.Add(liMenuListItemFilter);

                        HtmlGenericControl iMenuListItemFilter = new HtmlGenericControl("I");
                        iMenuListItemFilter.ID = s.columnname + "_filterimmage";
                        iMenuListItemFilter.Attributes.Add("class", "fa fa-pencil-square-o");
                        iMenuListItemFilter.Attributes.Add("aria-hidden", "true");
                        iMenuListItemFilter.InnerHtml = Resources.ProjectManagementUI.Kanban_Edit;
                        liMenuListItemFilter.Controls.Add(iMenuListItemFilter);

                        HtmlGenericControl liMenuListItemDelete = new HtmlGenericControl("LI");
                        liMenuListItemDelete.ID = s.columnname + "_menulistitemdelete";
                        liMenuListItemDelete.Attributes.Add("class", "column-menu-delete");
                        liMenuListItemDelete.Attributes.Add("data-toggle", "modal");
                        liMenuListItemDelete.Attributes.Add("data-target", "#columndeleteID");
                        liMenuListItemDelete.Attributes.Add("data-myvaluedelete", s.columnname);
                        liMenuListItemDelete.Attributes.Add("data-myvaluedeleteId", s.columnid + "");
                        ulMenuList.Controls.Add(liMenuListItemDelete);

                        HtmlGenericControl iMenuListItemDelete = new HtmlGenericControl("I");
                        iMenuListItemDelete.ID = s.columnname + "_deleteimmage";
                        iMenuListItemDelete.Attributes.Add("class", "fa fa-trash");
                        iMenuListItemDelete.Attributes.Add("aria-hidden", "true");
                        iMenuListItemDelete.InnerHtml = Resources.ProjectManagementUI.UI_DeleteColumn;
                        liMenuListItemDelete.Controls.Add(iMenuListItemDelete);
                    }

                    HtmlGenericControl liMenuListItemMove = new HtmlGenericControl("LI");
                    liMenuListItemMove.ID = s.columnname + "_menulistitemmove";
                    liMenuListItemMove.Attributes.Add("class", "column-menu-move");
                    liMenuListItemMove.Attributes.Add("data-toggle", "modal");
                    liMenuListItemMove.Attributes.Add("data-target", "#columnmoveID");
                    liMenuListItemMove.Attributes.Add("data-myvalue", s.columnname);
                    liMenuListItemMove.Attributes.Add("data-myposition", s.ordinalnumber.ToString());
                    ulMenuList.Controls.Add(liMenuListItemMove);

                    HtmlGenericControl iMenuListItemMove = new HtmlGenericControl("I");
                    iMenuListItemMove.ID = s.columnname + "_moveimmage";
                    iMenuListItemMove.Attributes.Add("class", "fa fa-arrows");
                    iMenuListItemMove.Attributes.Add("aria-hidden", "true");
                    iMenuListItemMove.InnerText = Resources.ProjectManagementUI.UI_MoveColumn;
                    liMenuListItemMove.Controls.Add(iMenuListItemMove);


                    //////AKTIVNOSTI NA KOLONE

                    List<KanbanProjectActivity> listActivity = kanRepo.GetAllKanbanActivitiesForColumn(s.columnid, this.currentProject.Id);
                    int brojac = 0;

                    foreach (KanbanProjectActivity kpa in listActivity)
                    {
                        Activity item = null;

                        // The lookup is chosen the same way as in UcitajBacklogFilter. With both
                        // strings empty none runs and item stays null, so the column stays empty.
                        if (searchFilter != string.Empty && filter == string.Empty)
                        {
                            item = repo.GetByIdFilter(kpa.ActivityId, searchFilter);
                        }
                        else if (searchFilter == string.Empty && filter != string.Empty)
                        {
                            item = repo.GetByIdFieldFilter(kpa.ActivityId, filter);
                        }
                        else if (searchFilter != string.Empty && filter != string.Empty)
                        {
                            item = repo.GetByIdSearchAndFieldFilter(kpa.ActivityId, searchFilter, filter);
                        }
                        // A null item means the activity does not match the search or filters; it
                        // is skipped and the badge does not count it.
                        if (item != null)
                        {
                            brojac++;
                            int brojkomentara = kanRepo.GetNumberOfComments(item.Id);
                            int brojdokumenata = kanRepo.GetNumberOfDocuments(item.Id);

                            #region Kreiranje Aktivnosti
                            HtmlGenericControl div = new HtmlGenericControl("DIV");
                            div.ID = item.Id.ToString();
                            div.Attributes.Add("class", "drag-box portlet light bordered light-yellow activity");
                            div.Attributes.Add("runat", "server");
                            div.Attributes.Add("draggable", "true");
                            div.Attributes.Add("dragobj", pozicija.ToString());
                            div.Attributes.Add("columnId", s.columnid + "");
                            div.Attributes.Add("ondragstart", "handleDragStart(event,'" + item.Id.ToString() + "')");

                            div.Attributes.Add("style", "display:block");
                            div.Attributes.Add("ondragend", "handleDragEnd(event,'" + item.Id.ToString() + "')");
                            div.Attributes.Add("ondragover", "handleDragOver(event,'" + item.Id.ToString() + "')");
                            div.Attributes.Add("style", "border-top-color:" + s.columncolor + "!important");
                            divKolona.Controls.Add(div);

                            HtmlGenericControl divStatus = new HtmlGenericControl("DIV");
                            divStatus.ID = item.Id.ToString() + "_status";
                            divStatus.Attributes.Add("class", "task-status");
                            div.Controls.Add(divStatus);

                            if (item.IsClosed == true)
                            {
                                HtmlGenericControl spanStatus = new HtmlGenericControl("SPAN");
                                spanStatus.ID = item.Id.ToString() + "_status_done";
                                spanStatus.Attributes.Add("class", "done");
                                divStatus.Controls.Add(spanStatus);
                                HtmlGenericControl iPicture = new HtmlGenericControl("I");
                                iPicture.ID = item.Id.ToString() + "_status_done_image";
                                iPicture.Attributes.Add("class", "fa fa-check-square-o");
                                iPicture.Attributes.Add("style", "color:green");
                                spanStatus.Controls.Add(iPicture);
                            }
                            else
                            {
                                HtmlGenericControl spanStatus = new HtmlGenericControl("SPAN");
                                spanStatus.ID = item.Id.ToString() + "_status_open";
                                spanStatus.Attributes.Add("class", "done");
                                divStatus.Controls.Add(spanStatus);
                                HtmlGenericControl iPicture = new HtmlGenericControl("I");
                                iPicture.ID = item.Id.ToString() + "_status_open_image";
                                iPicture.Attributes.Add("class", "fa fa-square-o");
                                iPicture.Attributes.Add("style", "color:red");
                                spanStatus.Controls.Add(iPicture);
                            }

                            HtmlGenericControl divTaskEdit = new HtmlGenericControl("DIV");
                            divTaskEdit.ID = item.Id.ToString() + "_edit_" + s.columnname;
                            divTaskEdit.Attributes.Add("class", "task-edit");
                            div.Controls.Add(divTaskEdit);

                            HtmlGenericControl iTaskEdit = new HtmlGenericControl("I");
                            iTaskEdit.ID = item.Id.ToString() + "_editimage_" + s.columnname;
                            iTaskEdit.Attributes.Add("class", "fa fa-edit");
                            iTaskEdit.Attributes.Add("onclick", "openRadWindow(" + item.Id.ToString() + ",0)");
                            iTaskEdit.Attributes.Add("onmouseover", "");
                            iTaskEdit.Attributes.Add("style", "cursor: pointer; ");
                            divTaskEdit.Controls.Add(iTaskEdit);

                            HtmlGenericControl divContentWraper = new HtmlGenericControl("DIV");
                            divContentWraper.ID = item.Id.ToString() + "_content_" + s.columnname;
                            divContentWraper.Attributes.Add("class", "taks-content-wraper");
                            div.Controls.Add(divContentWraper);

                            HtmlGenericControl divPortletTitle = new HtmlGenericControl("DIV");
                            divPortletTitle.ID = item.Id.ToString() + "_title_" + s.columnname;
                            divPortletTitle.Attributes.Add("class", "portlet-title");
                            divContentWraper.Controls.Add(divPortletTitle);

                            HtmlGenericControl divCaptionTask = new HtmlGenericControl("DIV");
                            divCaptionTask.ID = item.Id.ToString() + "_caption_" + s.columnname;
                            divCaptionTask.Attributes.Add("class", "caption");
                            divPortletTitle.Controls.Add(divCaptionTask);

                            HtmlGenericControl spanCaptionTask = new HtmlGenericControl("SPAN");
                            spanCaptionTask.ID = item.Id.ToString() + "_caption_span_" + s.columnname;
                            spanCaptionTask.Attributes.Add("class", "caption-subject font-dark bold uppercase");
                            spanCaptionTask.InnerText = item.Name;
                            divCaptionTask.Controls.Add(spanCaptionTask);

                            HtmlGenericControl divTaskAbout = new HtmlGenericControl("DIV");
                            divTaskAbout.ID = item.Id.ToString() + "_about_" + s.columnname;
                            divTaskAbout.Attributes.Add("class", "task-about");

                            if ((item.Description ?? "").Length <= 50)
                            {
                                divTaskAbout.InnerText = item.Description;
                            }
                            else
                            {
                                divTaskAbout.InnerText = item.Description.Substring(0, 50);
                            }

                            divContentWraper.Controls.Add(divTaskAbout);

                            HtmlGenericControl divTaskDate = new HtmlGenericControl("DIV");
                            divTaskDate.ID = item.Id.ToString() + "_dates_" + s.columnname;
                            divTaskDate.Attributes.Add("class", "task-date");
                            divContentWraper.Controls.Add(divTaskDate);

                            HtmlGenericControl iStartDate = new HtmlGenericControl("I");
                            iStartDate.ID = item.Id.ToString() + "_start_" + s.columnname;
                            iStartDate.Attributes.Add("class", "fa fa-calendar");
                            iStartDate.InnerHtml = item.StartDateLocalized;
                            divTaskDate.Controls.Add(iStartDate);

                            HtmlGenericControl iEnd = new HtmlGenericControl("I");
                            iEnd.ID = item.Id.ToString() + "_end_" + s.columnname;
                            iEnd.Attributes.Add("class", "fa fa-angle-right");
                            iEnd.InnerHtml = item.EndDateLocalized;
                            divTaskDate.Controls.Add(iEnd);

                            HtmlGenericControl divProgress = new HtmlGenericControl("DIV");
                            divProgress.ID = item.Id.ToString() + "_progress_" + s.columnname;
                            divProgress.Attributes.Add("class", "progress");
                            divContentWraper.Controls.Add(divProgress);

                            HtmlGenericControl divProgressBar = new HtmlGenericControl("DIV");
                            divProgressBar.ID = item.Id.ToString() + "_progressbar_" + s.columnname;
                            divProgressBar.Attributes.Add("class", "progress-bar bg-success");
                            divProgressBar.Attributes.Add("role", "progressbar");
                            divProgressBar.Attributes.Add("style", "width: " + item.Progress + "%");
                            divProgressBar.Attributes.Add("aria-valuenow", item.Progress.ToString());
                            divProgressBar.Attributes.Add("aria-valuemin", "0");
                            divProgressBar.Attributes.Add("aria-valuemax", "100");
                            divProgressBar.InnerHtml = item.Progress + "%";
                            divProgress.Controls.Add(divProgressBar);

                            HtmlGenericControl divAssigned = new HtmlGenericControl("DIV");
                            divAssigned.ID = item.Id.ToString() + "_assigned_" + s.columnname;
                            divAssigned.Attributes.Add("class", "taks-asigned");
                            divContentWraper.Controls.Add(divAssigned);

                            HtmlGenericControl divAssignedUsers = new HtmlGenericControl("DIV");
                            divAssignedUsers.ID = item.Id.ToString() + "_assigned_avatar_" + s.columnname;
                            divAssignedUsers.Attributes.Add("class", "task-avatar-wrapper");
                            divAssigned.Controls.Add(divAssignedUsers);

                            List<ActivityUser> listUsers = repo.GetAllUsersByActivityId(item.Id);

                            foreach (ActivityUser au in listUsers)
                            {

                                HtmlGenericControl divAssignedUsersAvatar = new HtmlGenericControl("IMG");
                                divAssignedUsersAvatar.ID = item.Id.ToString() + "_" + au.User.Id.ToString() + "_avatar_img_backlog";
                                divAssignedUsersAvatar.Attributes.Add("class", "img-circle task-user-avatar");
                                divAssignedUsersAvatar.Attributes.Add("alt", "");

                                if (au.User.AvatarFileName != null)
                                    divAssignedUsersAvatar.Attributes.Add("src", this.getVirtualPath() + Utilities.Config.ConfigurationReader.Get("AvatarPath") + au.User.AvatarFileName);
                                else
                                    divAssignedUsersAvatar.Attributes.Add("src", "../repository/theme/assets/layouts/layout3/img/avatar.png");

                                divAssignedUsersAvatar.Attributes.Add("height", "42");
                                divAssignedUsersAvatar.Attributes.Add("width", "42");
                                divAssignedUsersAvatar.InnerText = au.User.Name;
                                divAssignedUsers.Controls.Add(divAssignedUsersAvatar);
                            }

                            HtmlGenericControl divRow = new HtmlGenericControl("DIV");
                            divRow.ID = item.Id.ToString() + "_row_" + s.columnname;
                            divRow.Attributes.Add("class", "row");
                            div.Controls.Add(divRow);

                            HtmlGenericControl divRow1 = new HtmlGenericControl("DIV");
                            divRow1.ID = item.Id.ToString() + "_row1_" + s.columnname;
                            divRow1.Attributes.Add("class", "col-xs-6");
                            divRow.Controls.Add(divRow1);

                            HtmlGenericControl divPriority = new HtmlGenericControl("DIV");
                            divPriority.ID = item.Id.ToString() + "_priority_" + s.columnname;
                            divPriority.Attributes.Add("class", "task-priority");
                            divRow1.Controls.Add(divPriority);

                            if (item.PriorityId == 1)
                            {
                                HtmlGenericControl spanPriority = new HtmlGenericControl("SPAN");
                                spanPriority.ID = item.Id.ToString() + "_priority_high_" + s.columnname;
                                spanPriority.Attributes.Add("class", "high show");
                                divPriority.Controls.Add(spanPriority);
                                HtmlGenericControl iPriority = new HtmlGenericControl("I");
                                iPriority.ID = item.Id.ToString() + "_priority_high_icon_" + s.columnname;
                                iPriority.Attributes.Add("class", "fa fa-arrow-circle-o-up");
                                iPriority.Attributes.Add("style", "color:red");
                                spanPriority.Controls.Add(iPriority);
                            }
                            else if (item.PriorityId == 2)
                            {
                                HtmlGenericControl spanPriority = new HtmlGenericControl("SPAN");
                                spanPriority.ID = item.Id.ToString() + "_priority_normal_" + s.columnname;
                                spanPriority.Attributes.Add("class", "normal");
                                divPriority.Controls.Add(spanPriority);
                                HtmlGenericControl iPriority = new HtmlGenericControl("I");
                                iPriority.ID = item.Id.ToString() + "_priority_normal_icon_" + s.columnname;
                                iPriority.Attributes.Add("class", "fa fa-arrow-circle-o-right");
                                iPriority.Attributes.Add("style", "color:blue");
                                spanPriority.Controls.Add(iPriority);
                            }
                            else
                            {
                                HtmlGenericControl spanPriority = new HtmlGenericControl("SPAN");
                                spanPriority.ID = item.Id.ToString() + "_priority_low_" + s.columnname;
                                spanPriority.Attributes.Add("class", "low");
                                divPriority.Controls.Add(spanPriority);
                                HtmlGenericControl iPriority = new HtmlGenericControl("I");
                                iPriority.ID = item.Id.ToString() + "_priority_low_icon_" + s.columnname;
                                iPriority.Attributes.Add("class", "fa fa-arrow-circle-o-down");
                                iPriority.Attributes.Add("style", "color:green");
                                spanPriority.Controls.Add(iPriority);
                            }

                            int brojdana = 0;
                            if (item.Progress != 100)
                            {
                                brojdana = (item.EndDate - DateTime.Now).Days;
                            }
                            else
                            {
                                if (item.Progress == 100)
                                {
                                    if (item.SolveDate != null)
                                    {
                                        brojdana = (item.SolveDate - item.StartDate).Value.Days;
                                    }
                                }
                            }

                            HtmlGenericControl spanEst = new HtmlGenericControl("SPAN");
                            spanEst.ID = item.Id.ToString() + "_est_" + s.columnname;
                            spanEst.Attributes.Add("class", "taks-hours");
                            spanEst.InnerHtml = brojdana.ToString() + " d";
                            divRow1.Controls.Add(spanEst);

                            HtmlGenericControl divRow2 = new HtmlGenericControl("DIV");
                            divRow2.ID = item.Id.ToString() + "_comments_" + s.columnname;
                            divRow2.Attributes.Add("class", "col-xs-6 text-right");
                            divRow.Controls.Add(divRow2);

                            HtmlGenericControl spanCommentContainer = new HtmlGenericControl("SPAN");
                            spanCommentContainer.ID = item.Id.ToString() + "_comments_span_" + s.columnname;
                            divRow2.Controls.Add(spanCommentContainer);
                            HtmlGenericControl spanComment = new HtmlGenericControl("I");
                            spanComment.ID = item.Id.ToString() + "_comments_span_icon_" + s.columnname;
                            spanComment.Attributes.Add("class", "fa fa-commenting-o");
                            spanComment.Attributes.Add("onclick", "openRadWindow(" + item.Id.ToString() + ",1)");
                            spanComment.Attributes.Add("onmouseover", "");
                            spanComment.Attributes.Add("style", "cursor: pointer; ");
                            spanComment.InnerHtml = brojkomentara.ToString();
                            spanCommentContainer.Controls.Add(spanComment);

                            HtmlGenericControl spanDocumentsContainer = new HtmlGenericControl("SPAN");
                            spanDocumentsContainer.ID = item.Id.ToString() + "_dokument_span_" + s.columnname;
                            divRow2.Controls.Add(spanDocumentsContainer);
                            HtmlGenericControl spanDocuments = new HtmlGenericControl("I");
                            spanDocuments.ID = item.Id.ToString() + "_dokument_span_icon_" + s.columnname;
                            spanDocuments.Attributes.Add("class", "fa fa-paperclip");
                            spanDocuments.Attributes.Add("onclick", "openRadWindow(" + item.Id.ToString() + ",2)");
                            spanDocuments.Attributes.Add("onmouseover", "");
                            spanDocuments.Attributes.Add("style", "cursor: pointer;");
                            spanDocuments.InnerHtml = brojdokumenata.ToString();
                            spanDocumentsContainer.Controls.Add(spanDocuments);
                            #endregion
                        }
                    }
                    #endregion

                    // Shows the number of matching cards. Example: a column with 6 placements of
                    // which 2 match the search shows 2.
                    divCaptionSpanBadge.InnerHtml = brojac.ToString();

                    HtmlGenericControl divNewCardAdd = new HtmlGenericControl("DIV");
                    divNewCardAdd.ID = s.columnname + "_add";
                    divNewCardAdd.Attributes.Add("class", "drag-box written-add-card");
                    divNewCardAdd.Attributes.Add("dragobj", pozicija.ToString());
                    divNewCardAdd.Attributes.Add("columnId", s.columnid + "");
                    divNewCardAdd.Attributes.Add("colorid", (s.columncolor).ToString());
                    // Same footer as in UcitajKolone, with the column name encoded for use inside
                    // the JavaScript string argument.
                    divNewCardAdd.Attributes.Add("ondragover", "handleDragOver(event,'" + HttpUtility.JavaScriptStringEncode(s.columnname + "_add") + "')");
                    divKolona.Controls.Add(divNewCardAdd);

                    HtmlGenericControl iNewCardAdd = new HtmlGenericControl("I");
                    iNewCardAdd.ID = s.columnname + "_add_img";
                    iNewCardAdd.Attributes.Add("class", "fa fa-plus-circle");
                    iNewCardAdd.Attributes.Add("aria-hidden", "true");
                    iNewCardAdd.Attributes.Add("onclick", "fnaddCard('" + s.columnid + ";" + this.currentProject.Id + ";" + this.LoggedUser.Id + "')");
                    iNewCardAdd.Attributes.Add("onmouseover", "");
                    iNewCardAdd.Attributes.Add("style", "cursor: pointer;");
                    iNewCardAdd.Attributes.Add("data-reveal-id", "addCard");
                    divNewCardAdd.Controls.Add(iNewCardAdd);

                    HtmlGenericControl spanNewCardAdd = new HtmlGenericControl("SPAN");
                    spanNewCardAdd.ID = s.columnname + "_add_card";
                    spanNewCardAdd.InnerHtml = Resources.ProjectManagementUI.UI_Add_Card;
                    iNewCardAdd.Controls.Add(spanNewCardAdd);
                }
            }
        }

        /// <summary>
        /// Lists every column setting of the logged user, hidden ones included, as a checkbox with
        /// its localized label in columnshideDivDiv; a checked box means the column is hidden.
        /// Unlike the board, this list always uses LoggedUser.Id, not userforcolumns.
        /// </summary>
        private void UcitajUserKolone()
        {
            KanbanRepository kanRepo = new KanbanRepository();
            string jezik = Session["lang"].ToString();

            foreach (KanbanProjectSettingLocalized s in kanRepo.GetAllSettingsForProject(this.currentProject.Id, jezik, this.LoggedUser.Id))
            {

                HtmlGenericControl myDiv = new HtmlGenericControl("DIV");
                myDiv.ID = s.columnname + "_showhide";
                myDiv.Attributes.Add("class", "input-group");
                columnshideDivDiv.Controls.Add(myDiv);

                HtmlGenericControl myCheckBox = new HtmlGenericControl("INPUT");
                myCheckBox.ID = s.columnname + "_input";
                myCheckBox.Attributes.Add("type", "checkbox");
                myCheckBox.Attributes.Add("value", (s.columnid).ToString());
                // The checkbox's state is sent on change. Example: project 12, user 7, column 5
                // and an unchecked box call updateBase(12,7,5,false), where this.checked is
                // evaluated in the browser.
                myCheckBox.Attributes.Add("onchange", "javascript:updateBase(" + this.currentProject.Id.ToString() + "," + this.LoggedUser.Id.ToString() + "," + (s.columnid).ToString() + ",this.checked)");

                if (s.hide == true)
                {
                    // Browsers treat the presence of the checked attribute as checked. Its value,
                    // "True", does not matter, and unhidden columns get no attribute at all.
                    myCheckBox.Attributes.Add("checked", s.hide.ToString());
                }

                myDiv.Controls.Add(myCheckBox);

                HtmlGenericControl myLabel = new HtmlGenericControl("LABEL");
                myLabel.InnerText = s.columndescriptionlocalized;
                // Links the label to its checkbox by the id given to the input, so clicking the
                // column name toggles the box.
                myLabel.Attributes.Add("for", s.columnname + "_input");
                myDiv.Controls.Add(myLabel);
            }

        }

        /// <summary>
        /// Offers one position for each column setting of the logged user, counted from 1. Example:
        /// 5 settings give the options "1" to "5".
        /// </summary>
        private void UcitajPozicijeKolona()
        {
            //ucitava pozicije kolona
            string jezik = Session["lang"].ToString();
            KanbanRepository kanRepo = new KanbanRepository();
            List<KanbanProjectSettingLocalized> settingsForProject = kanRepo.GetAllSettingsForProject(this.currentProject.Id, jezik, this.LoggedUser.Id);

            // Cleared first because Page_Load runs on every request and would otherwise append the
            // positions again.
            SelectNewPosition.Items.Clear();

            for (int i = 1; i <= settingsForProject.Count; i++)
            {
                SelectNewPosition.Items.Add(i + "");
            }
        }

        /// <summary>
        /// Fills the move-card list with a fixed "Backlog" entry followed by every column of the
        /// logged user. Each entry shows the localized description and uses the column name as its
        /// value. MoveCardsToColumns compares those names with "Backlog" and looks the others up
        /// with GetColumnByName.
        /// </summary>
        private void UcitajKanbanKolone()
        {
            string jezik = Session["lang"].ToString();
            KanbanRepository kanRepo = new KanbanRepository();
            List<KanbanProjectSettingLocalized> settingsForProject = kanRepo.GetAllSettingsForProject(this.currentProject.Id, jezik, this.LoggedUser.Id);

            selectNewColumnForCard.Items.Clear();

            ListItemCollection itemList = new ListItemCollection();

            // "Backlog" serves as both text and value. MoveCardsToColumns checks for this exact
            // string, so a column actually named "Backlog" would be treated as the backlog by that
            // method.
            itemList.Add(new ListItem("Backlog", "Backlog"));

            for (int i = 0; i < settingsForProject.Count; i++)
            {
                itemList.Add(new ListItem(settingsForProject[i].columndescriptionlocalized.ToString(), settingsForProject[i].columnname.ToString()));
            }

            foreach (ListItem item in itemList)
            {
                selectNewColumnForCard.Items.Add(item);
            }

        }

        /// <summary>
        /// Fills selectNewColumnForCard with bare column names, which serve as both text and value,
        /// and adds no Backlog entry.
        /// </summary>
        private void UcitajKanbanKoloneBackLog()
        {
            string jezik = Session["lang"].ToString();
            KanbanRepository kanRepo = new KanbanRepository();
            List<KanbanProjectSettingLocalized> settingsForProject = kanRepo.GetAllSettingsForProject(this.currentProject.Id, jezik, this.LoggedUser.Id);

            selectNewColumnForCard.Items.Clear();

            for (int i = 1; i <= settingsForProject.Count; i++)
            {
                selectNewColumnForCard.Items.Add(settingsForProject[i].columnname.ToString());
            }
        }

        /// <summary>
        /// Binds the project's active users to the assignee combo, with Id as value and Name as
        /// text, on every request.
        /// </summary>
        private void UcitajDodjeljene()
        {
            List<User> users = this.repoUser.GetAllActiveByProjectId(this.currentProject.Id);

            selectAssigned.DataSource = users;
            selectAssigned.DataValueField = "Id";
            selectAssigned.DataTextField = "Name";
            selectAssigned.DataBind();

            // Inserted after DataBind, so the empty-valued choose entry stays first and is not
            // removed by the binding.
            selectAssigned.Items.Insert(0, new RadComboBoxItem(Resources.ProjectManagementUI.Common_Choose, string.Empty));
        }

        /// <summary>
        /// Runs only on the first request, from Page_Load. Clearing DataSource before the helper
        /// fills the combo keeps an earlier data source from being bound.
        /// </summary>
        private void Ucitajkombo()
        {
            //Ucitava combobox sa prioritetima
            ddlPriority.DataSource = null;
            GuiHelpers.SetPriorityComboBox(this.ddlPriority);
        }

        /// <summary>
        /// Binds the activities the repository returns for the logged user and project to
        /// selectActivity, with Name as text and Id as value, on every request. The false argument
        /// is passed through to the repository unchanged.
        /// </summary>
        private void UcitajKomboTasks()
        {
            //ucitava combobox sa taskovima
            ActivityRepository repo = new ActivityRepository();
            selectActivity.DataSource = repo.GetAllActiveByUserAndProjectId(this.LoggedUser.Id, this.currentProject.Id, false);
            selectActivity.DataTextField = "Name";
            selectActivity.DataValueField = "Id";
            selectActivity.DataBind();
        }

        /// <summary>
        /// Reads the search text from a hidden field, not from the text box, and redirects to
        /// Kanban.aspx with it URL-encoded in the "word" key. Example: "bug fix" becomes
        /// "word=bug+fix".
        /// </summary>
        protected void PretragaKanban_Click(object sender, ImageClickEventArgs e)
        {
            string value = this.hdnsearchTekst.Value.ToString();

            if (string.IsNullOrEmpty(value))
            {
                // An empty search redirects without a query string, which leaves the target page
                // unfiltered. Redirect with false followed by CompleteRequest ends the request
                // without the ThreadAbortException that Redirect(url) throws.
                Response.Redirect(this.getVirtualPath() +  "/Pages/Kanban.aspx", false);
                this.Context.ApplicationInstance.CompleteRequest();
            }
            else
            {
                Response.Redirect(this.getVirtualPath() +  "/Pages/Kanban.aspx?word=" + HttpUtility.UrlEncode(value), false);
                this.Context.ApplicationInstance.CompleteRequest();
            }
        }

        /// <summary>
        /// Navigates to the Gantt page, ending the request the same way as the search redirect.
        /// </summary>
        protected void btnGantt_Click(object sender, EventArgs e)
        {
            Response.Redirect(this.getVirtualPath() +  "/Pages/Gantt.aspx", false);
            this.Context.ApplicationInstance.CompleteRequest();
        }
        /// <summary>
        /// Navigates to the activity list page, ending the request the same way as the search
        /// redirect.
        /// </summary>
        protected void btnActivity_Click(object sender, EventArgs e)
        {
            Response.Redirect(this.getVirtualPath() +  "/Pages/ActivityList.aspx", false);
            this.Context.ApplicationInstance.CompleteRequest();
        }
        #region WebMethods
        /// <summary>
        /// Shows or hides a column for the session user. value is '#'-separated: setting id, an
        /// ignored field, column id and "true"/"false". Example: "4#7#12#true" hides column 12
        /// under setting 4, whatever the second field holds, and replies "&lt;column
        /// name&gt;;hide". EnableSession is needed because the user id comes from GetSessionUser.
        /// </summary>
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static AjaxData HideColumns(string value)
        {
            AjaxData data = new AjaxData();

            // Needs at least four fields; fewer throw IndexOutOfRangeException. Non-numeric ids
            // throw FormatException from Convert.
            string[] result = value.Split('#');
            string kanbanSettingId = result[0];
            // The user comes from the session, not from the message, so a caller can change only
            // their own column setting.
            string userId = GetSessionUser().Id.ToString();
            string columnId = result[2];
            string hide = result[3];

            KanbanRepository repoColumn = new KanbanRepository();
            KanbanColumn kc = repoColumn.GetColumnById(Convert.ToInt64(columnId));
            KanbanUserProjectSetting settings = repoColumn.GetUserSettingsForProjectColumn(Convert.ToInt64(kanbanSettingId), Convert.ToInt64(userId), Convert.ToInt64(columnId));

            // An existing setting is updated in place. When none exists, NewUserSettingForColumn
            // creates one, and the same save below then stores either case.
            if (settings != null)
            {
                // Convert.ToBoolean accepts "true" and "false" in any letter case and throws
                // FormatException on anything else.
                settings.Hide = Convert.ToBoolean(hide);
            }
            else
            {
                settings = repoColumn.NewUserSettingForColumn(Convert.ToInt64(kanbanSettingId), Convert.ToInt64(userId), Convert.ToInt64(columnId), Convert.ToBoolean(hide));
            }

            bool final = false;

            // Complete is reached only when Save returns. An exception is logged instead, and
            // final stays false, so the reply reports the failure.
            using (TransactionScope transaction = new TransactionScope())
            {
                try
                {
                    final = new GenericRepository<KanbanUserProjectSetting>().Save(settings);
                    transaction.Complete();
                }
                catch (Exception e)
                {
                    transaction.Dispose();
                    Logger.LogException(e);
                }
            }

            data.Passed = final;

            // The reply names the column and the action, separated by ';', for example
            // "Done;unhide".
            if (Convert.ToBoolean(hide))
            {
                data.Message = kc.Name + ";hide";
            }
            else
            {
                data.Message = kc.Name + ";unhide";
            }

            return data;
        }

        /// <summary>
        /// Handles a card drop from the board script. The message has seven ';'-separated fields,
        /// and the branch depends on whether oldcolumnId and newcolumnId are zero or equal:
        /// removing the card from the board, moving it between columns, placing it from the
        /// backlog, or moving it within one column. Each branch sets Passed and returns a
        /// seven-field ';'-joined summary, with single spaces in fields that do not apply.
        /// </summary>
        [WebMethod]
        public static AjaxData UpdateKanbanColumn(string value)
        {
            AjaxData data = new AjaxData();

            // Needs at least seven fields, all numeric; fewer fields throw
            // IndexOutOfRangeException and non-numbers throw FormatException from Convert.
            string[] column = value.Split(';');
            string activityId = column[0];
            string newordinalnumber = column[1];
            string oldcolumnid = column[2];
            string newcolumnid = column[3];
            string newcolumnNewPosition = column[4];
            string oldcolumnid1 = column[5];
            string newcolumnid1 = column[6];

            long activityidtouppdate = Convert.ToInt64(activityId);
            long oldcolumnId = Convert.ToInt64(newcolumnid);
            long newcolumnId = Convert.ToInt64(oldcolumnid);
            // The branches add 1 to positionTouppdate to get the ordinal they store. Example: a
            // drop value of 2 becomes ordinal 3.
            int positionTouppdate = Convert.ToInt32(newcolumnNewPosition);
            int newpositiontoupdate = Convert.ToInt32(newordinalnumber);
            // columnId comes from the seventh field and columnId1 from the sixth. The branches
            // insert into columnId and renumber columnId1.
            long columnId = Convert.ToInt64(newcolumnid1);
            long columnId1 = Convert.ToInt64(oldcolumnid1);


            KanbanRepository repoKanban = new KanbanRepository();

            // Removal from the board. The placement is read first, so its ordinal and project are
            // known before DeleteActivity removes it. ReorderActivities then renumbers columnId1
            // from that ordinal and returns the count used in the reply.
            if (oldcolumnId != 0 && newcolumnId == 0 && oldcolumnId != newcolumnId)
            {
                //activity to backlog
                KanbanProjectActivity kpa = repoKanban.GetKanbanActivityForColumn(activityidtouppdate);

                if (kpa != null)
                {
                    int ordinalNumberTouppdate = kpa.OrdinalNumber;
                    long projectId = kpa.ProjectId;

                    //reset ordinal number for item being moved
                    repoKanban.DeleteActivity(activityidtouppdate);

                    //update rest
                    int brojac = repoKanban.ReorderActivities(columnId1, projectId, ordinalNumberTouppdate);
                    string oldColumnName = repoKanban.GetColumnById(columnId1).Name;

                    data.Passed = true;
                    // Example reply: "4;Done;3; ; ; ;88" for a card 88 taken off a column whose
                    // name is "Done" and which is left with a count of 3.
                    data.Message = oldcolumnId.ToString() + ";" + oldColumnName + ";" + brojac.ToString() + "; ; ; ;" + activityidtouppdate.ToString();
                }
            }
            else if (oldcolumnId != 0 && newcolumnId != 0 && oldcolumnId != newcolumnId)
            {
                //activity in different column
                Activity item = new ActivityRepository().GetById(activityidtouppdate);

                // Move between two board columns. MoveActivityToColumn places the card in columnId
                // at the new ordinal; OpenSlotInColumn then works on the target column around that
                // ordinal, and CloseFirstGapInColumn works on columnId1. Both return counts for
                // the reply.
                if (item != null)
                {
                    int ordinalNumber = positionTouppdate + 1;
                    long projectId = item.ProjectId;
                    long columnToUpdate = columnId;

                    //change colomnid for item dragged
                    repoKanban.MoveActivityToColumn(item.Id, projectId, ordinalNumber, columnToUpdate, newpositiontoupdate);

                    //update rest that i cant reset
                    int brojac1 = repoKanban.OpenSlotInColumn(columnId, item.Id, projectId, ordinalNumber);
                    int brojac2 = repoKanban.CloseFirstGapInColumn(columnId1, projectId);

                    string columnName1 = repoKanban.GetColumnById(columnId).Name;
                    string oldColumnName = repoKanban.GetColumnById(columnId1).Name;

                    data.Passed = true;
                    // The reply carries both column ids, both names and both counts, followed by
                    // the card id.
                    data.Message = oldcolumnId.ToString() + ";" + oldColumnName + ";" + brojac2.ToString() + ";" + newcolumnId.ToString() + ";" + columnName1 + ";" + brojac1.ToString() + ";" + item.Id.ToString();
                }
            }
            else if (oldcolumnId == 0 && newcolumnId != 0 && oldcolumnId != newcolumnId)
            {
                //from backlog to activity
                Activity item = new ActivityRepository().GetById(activityidtouppdate);

                // Placement from the backlog. SaveActivityToColumn places the card in columnId,
                // and only the target column is renumbered, since the backlog has no ordinals.
                if (item != null)
                {
                    int ordinalNumber = positionTouppdate + 1;
                    long projectId = item.ProjectId;
                    long columnToUpdate = columnId;

                    //change colomnid for item dragged
                    repoKanban.SaveActivityToColumn(item.Id, projectId, ordinalNumber, columnToUpdate, newpositiontoupdate);

                    //update rest
                    int brojac1 = repoKanban.OpenSlotInColumn(columnId, item.Id, projectId, ordinalNumber);
                    string columnName1 = repoKanban.GetColumnById(columnId).Name;

                    data.Passed = true;
                    // The old-column name and count fields are blank because the card came from
                    // the backlog.
                    data.Message = oldcolumnId.ToString() + "; ; ;" + newcolumnId.ToString() + ";" + columnName1 + ";" + brojac1.ToString() + ";" + item.Id.ToString();
                }
            }
            else if (oldcolumnId == newcolumnId && oldcolumnId != 0 && newcolumnId != 0)
            {
                //activity in same column
                Activity item = new ActivityRepository().GetById(activityidtouppdate);
                // Move within one column. The card's current ordinal comes from its placement row,
                // and positionTouppdate1 is the target ordinal.
                KanbanProjectActivity kba = repoKanban.GetKanbanActivityForColumn(activityidtouppdate);

                int positionTouppdate1 = positionTouppdate + 1;

                // Both the activity and its placement must exist. Otherwise nothing is changed and
                // the reply is left as constructed.
                if (item != null && kba != null)
                {
                    int oldordinalNumber = kba.OrdinalNumber;
                    long projectId = item.ProjectId;
                    long columnToUpdate = columnId;

                    //change colomnid for item dragged
                    repoKanban.UpdateActivityPlacementAudit(item.Id, projectId, oldordinalNumber, columnToUpdate, newpositiontoupdate);

                    //update rest 
                    repoKanban.MoveActivityWithinColumn(columnId, item.Id, projectId, oldordinalNumber, positionTouppdate1);

                    data.Passed = true;
                    data.Message = oldcolumnId.ToString() + "; ; ;" + newcolumnId.ToString() + "; ; ; ";
                }
            }
            // When none of the four conditions holds, for instance both column values 0, data is
            // returned as constructed.
            return data;
        }

        /// <summary>
        /// Moves an existing placement to the end of a column found by name. value is
        /// ';'-separated: column name, activity id and the id of the updating user.
        /// </summary>
        [WebMethod]
        public static AjaxData AddCard(string value)
        {
            AjaxData data = new AjaxData();

            string[] column = value.Split(';');
            // Strips the "MainContentPlaceHolder_Content_" prefix so that element ids taken from
            // the page become the bare column name and activity id.
            string colId = column[0].Replace("MainContentPlaceHolder_Content_", "");
            long activityid = Convert.ToInt64(column[1].Replace("MainContentPlaceHolder_Content_", ""));

            KanbanRepository repoKanban = new KanbanRepository();
            KanbanColumn kc = repoKanban.GetColumnByName(colId);
            KanbanProjectActivity kpa = repoKanban.GetKanbanActivityForColumn(activityid);

            // The card goes after the highest ordinal in the target column. Example: a current
            // maximum of 4 gives the card ordinal 5.
            int ordinalNumber = repoKanban.GetKanbanMaxColumnOrdinalNumber(kc.Id);

            if (kc != null && kpa != null)
            {
                kpa.ColumnId = kc.Id;
                kpa.LastUpdatedDate = DateTime.Now;
                kpa.LastUpdatedBy = Convert.ToInt64(column[2].ToString());
                // Only the column, audit fields and ordinal change. The cards left behind in the
                // old column are not renumbered here.
                kpa.OrdinalNumber = ordinalNumber + 1;

                bool final = false;

                using (TransactionScope transaction = new TransactionScope())
                {
                    try
                    {
                        final = new GenericRepository<KanbanProjectActivity>().Save(kpa);
                        transaction.Complete();
                    }
                    catch (Exception e)
                    {
                        transaction.Dispose();
                        Logger.LogException(e);
                    }
                }

                // Passed reflects whether Save returned true. The message is the target column's
                // name.
                data.Passed = final;
                data.Message = kc.Name;
            }
            return data;
        }

        /// <summary>
        /// Puts an activity at the end of a column and renumbers the column it left. value is
        /// ';'-separated: activity id, target column id, project id and user id. A placement that
        /// already exists is moved; otherwise a new one is created.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static AjaxData AddCardToColumn(string value)
        {
            AjaxData data = new AjaxData();

            string[] add = value.Split(';');

            KanbanRepository repoKanban = new KanbanRepository();
            KanbanProjectActivity kpa = new KanbanProjectActivity();

            KanbanProjectActivity item = repoKanban.GetKanbanActivityForColumn(Convert.ToInt64(add[0]));

            // Stays 0 when the activity had no placement. In that case the renumbering below runs
            // for column id 0 in the given project.
            long oldColumn = 0;

            if (item != null)
            {
                oldColumn = item.ColumnId;
            }


            // The target's current maximum ordinal is read before any change, so the card lands
            // after the last existing card. Example: maximum 6 gives ordinal 7.
            int ordinalNumber = repoKanban.GetKanbanMaxColumnOrdinalNumber(Convert.ToInt64(add[1]));
            bool final = false;

            if (item != null)
            {
                item.ColumnId = Convert.ToInt64(add[1]);
                item.LastUpdatedDate = DateTime.Now;
                item.LastUpdatedBy = Convert.ToInt64(add[3]);
                item.OrdinalNumber = ordinalNumber + 1;

                using (TransactionScope transaction = new TransactionScope())
                {
                    try
                    {
                        final = new GenericRepository<KanbanProjectActivity>().Save(item);
                        transaction.Complete();
                    }
                    catch (Exception e)
                    {
                        transaction.Dispose();
                        Logger.LogException(e);
                    }
                }
            }
            else
            {
                // A new placement also records its creator, creation time and project, which an
                // existing placement already has.
                kpa.ActivityId = Convert.ToInt64(add[0]);
                kpa.ColumnId = Convert.ToInt64(add[1]);
                kpa.LastUpdatedDate = DateTime.Now;
                kpa.LastUpdatedBy = Convert.ToInt64(add[3]);
                kpa.OrdinalNumber = ordinalNumber + 1;
                kpa.CreatedBy = Convert.ToInt64(add[3]);
                kpa.DateCreated = DateTime.Now;
                kpa.ProjectId = Convert.ToInt64(add[2]);

                using (TransactionScope transaction = new TransactionScope())
                {
                    try
                    {
                        final = new GenericRepository<KanbanProjectActivity>().Save(kpa);
                        transaction.Complete();
                    }
                    catch (Exception e)
                    {
                        transaction.Dispose();
                        Logger.LogException(e);
                    }
                }
            }

            // Renumbers the old column's remaining cards to 1..n in the order the repository
            // returns them. Example: ordinals 1, 3 and 4 become 1, 2 and 3.
            List<KanbanProjectActivity> listActivity = repoKanban.GetAllKanbanActivitiesForColumn(oldColumn, Convert.ToInt64(add[2]));
            int brojac = 0;

            foreach (KanbanProjectActivity kpaOld in listActivity)
            {
                brojac = brojac + 1;
                // Each card is saved in its own transaction. A failure is logged and the loop
                // continues, so earlier cards keep their new numbers.
                kpaOld.OrdinalNumber = brojac;

                using (TransactionScope transaction = new TransactionScope())
                {
                    try
                    {
                        new GenericRepository<KanbanProjectActivity>().Save(kpaOld);
                        transaction.Complete();
                    }
                    catch (Exception e)
                    {
                        transaction.Dispose();
                        Logger.LogException(e);
                    }
                }
            }
            // Passed reflects only the save of the moved card. The message echoes the target
            // column id.
            data.Passed = final;
            data.Message = add[1].ToString();

            return data;
        }

        /// <summary>
        /// Moves a card chosen in the move dialog. value is ';'-separated: project id, user id,
        /// activity id, source column name and target column name, where the name "Backlog" stands
        /// for the backlog. Equal source and target names change nothing, and Passed stays false.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static AjaxData MoveCardsToColumns(string value)
        {
            AjaxData data = new AjaxData();

            string[] param = value.Split(';');

            KanbanRepository repoKanban = new KanbanRepository();
            KanbanProjectActivity item = new KanbanProjectActivity();

            bool final = false;

            if (param[3] != param[4])
            {
                // From the backlog, a new placement is created at the end of the target column.
                // GetKanbanMaxColumnOrdinalNumberInProject scopes the maximum to this project.
                if (param[3] == "Backlog" && param[4] != "Backlog")
                {
                    KanbanColumn kcNew = repoKanban.GetColumnByName(param[4]);
                    // Example: if the target column's highest ordinal in this project is 3, the
                    // card gets 4.
                    int ordinalNumber = repoKanban.GetKanbanMaxColumnOrdinalNumberInProject(kcNew.Id, Convert.ToInt64(param[0]));

                    KanbanProjectActivity kpa = new KanbanProjectActivity();
                    kpa.ActivityId = Convert.ToInt64(param[2]);
                    kpa.ColumnId = kcNew.Id;
                    kpa.LastUpdatedDate = DateTime.Now;
                    kpa.LastUpdatedBy = Convert.ToInt64(param[1]);
                    kpa.OrdinalNumber = ordinalNumber + 1;
                    kpa.CreatedBy = Convert.ToInt64(param[1]);
                    kpa.DateCreated = DateTime.Now;
                    kpa.ProjectId = Convert.ToInt64(param[0]);

                    using (TransactionScope transaction = new TransactionScope())
                    {
                        try
                        {
                            final = new GenericRepository<KanbanProjectActivity>().Save(kpa);
                            transaction.Complete();
                        }
                        catch (Exception e)
                        {
                            transaction.Dispose();
                            Logger.LogException(e);
                        }
                    }
                }
                else if (param[3] != "Backlog" && param[4] == "Backlog")
                {
                    //delete it in projectActivity
                    repoKanban.DeleteActivity(Convert.ToInt64(param[2]));
                }
                else
                {
                    // Between two board columns, the existing placement is moved to the end of the
                    // target column. When the card has no placement, one is created there instead.
                    item = repoKanban.GetKanbanActivityForColumn(Convert.ToInt64(param[2]));

                    KanbanColumn kcOld = repoKanban.GetColumnByName(param[3]);
                    KanbanColumn kcNew = repoKanban.GetColumnByName(param[4]);
                    int ordinalNumber = repoKanban.GetKanbanMaxColumnOrdinalNumberInProject(kcNew.Id, Convert.ToInt64(param[0]));

                    if (item != null)
                    {
                        item.ColumnId = kcNew.Id;
                        item.LastUpdatedDate = DateTime.Now;
                        item.LastUpdatedBy = Convert.ToInt64(param[1]);
                        item.OrdinalNumber = ordinalNumber + 1;

                        using (TransactionScope transaction = new TransactionScope())
                        {
                            try
                            {
                                final = new GenericRepository<KanbanProjectActivity>().Save(item);
                                transaction.Complete();
                            }
                            catch (Exception e)
                            {
                                transaction.Dispose();
                                Logger.LogException(e);
                            }
                        }
                    }
                    else
                    {
                        KanbanProjectActivity kpa = new KanbanProjectActivity();
                        kpa.ActivityId = Convert.ToInt64(param[2]);
                        kpa.ColumnId = kcNew.Id;
                        kpa.LastUpdatedDate = DateTime.Now;
                        kpa.LastUpdatedBy = Convert.ToInt64(param[1]);
                        kpa.OrdinalNumber = ordinalNumber + 1;
                        kpa.CreatedBy = Convert.ToInt64(param[1]);
                        kpa.DateCreated = DateTime.Now;
                        kpa.ProjectId = Convert.ToInt64(param[0]);


                        using (TransactionScope transaction = new TransactionScope())
                        {
                            try
                            {
                                final = new GenericRepository<KanbanProjectActivity>().Save(kpa);
                                transaction.Complete();
                            }
                            catch (Exception e)
                            {
                                transaction.Dispose();
                                Logger.LogException(e);
                            }
                        }
                    }
                }
            }

            data.Passed = final;
            // The message echoes the user id field, not a column.
            data.Message = param[1].ToString();

            return data;
        }

        /// <summary>
        /// Moves one column of a user to a new position and shifts the columns in between. value is
        /// ';'-separated: project id, user id, column name, old ordinal and new ordinal. The
        /// column's own setting is left out of both shift ranges, because its ordinal equals the
        /// old value.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static AjaxData ReorderColumns(string value)
        {
            AjaxData data = new AjaxData();
            string[] param = value.Split(';');
            KanbanRepository repoKanban = new KanbanRepository();
            KanbanUserProjectSetting item = new KanbanUserProjectSetting();

            // All of the user's column settings come from repoKanban. The single Save below
            // persists every ordinal changed on them, so these entities must stay tracked by that
            // repository.
            List<KanbanUserProjectSetting> userprojectsettings = repoKanban.GetUserSettingsForProject(Convert.ToInt64(param[0]), Convert.ToInt64(param[1]));
            KanbanColumn kc = repoKanban.GetColumnByName(param[2]);
            item = repoKanban.GetUserSettingsForProjectAndColumn(Convert.ToInt64(param[0]), Convert.ToInt64(param[1]), kc.Id);

            int oldordninalnumber = Convert.ToInt32(param[3]);
            int newordnialnumber = Convert.ToInt32(param[4]);

            if (item != null)
            {
                // Moving left shifts the settings in [new, old) up by one. Example: old 4 and new
                // 2 turn ordinals 2 and 3 into 3 and 4, and the moved column becomes 2.
                if (oldordninalnumber > newordnialnumber)
                {
                    foreach (KanbanUserProjectSetting kupsOld in userprojectsettings)
                    {
                        if ((kupsOld.OrdinalNumber < oldordninalnumber) && (kupsOld.OrdinalNumber >= newordnialnumber))
                        {
                            kupsOld.OrdinalNumber = kupsOld.OrdinalNumber + 1;
                        }
                    }

                    item.OrdinalNumber = Convert.ToInt32(param[4]);
                }
                else if (oldordninalnumber < newordnialnumber)
                {
                    // Moving right shifts the settings in (old, new] down by one. Example: old 1
                    // and new 3 turn ordinals 2 and 3 into 1 and 2, and the moved column becomes
                    // 3.
                    foreach (KanbanUserProjectSetting kupsOld in userprojectsettings)
                    {
                        if ((kupsOld.OrdinalNumber <= newordnialnumber) && (kupsOld.OrdinalNumber > oldordninalnumber))
                        {
                            kupsOld.OrdinalNumber = kupsOld.OrdinalNumber - 1;
                        }
                    }

                    item.OrdinalNumber = Convert.ToInt32(param[4]);
                }

                 // A single save after all the changes. Equal ordinals change nothing, but the
                 // save still runs and Passed is set to true.
                 repoKanban.Save();

                data.Passed = true;
                data.Message = "Uspjesno";
            }
            return data;
        }

        /// <summary>
        /// Adds a column to a project and gives every project member a visible setting for it.
        /// value is ';'-separated: project id, user id, column name, an unused field, colour value
        /// and language code. Columns are shared by name across projects, so an existing column of
        /// that name is reused rather than created. Each save runs in its own transaction, and a
        /// failed save is rolled back without logging while the method continues. Passed is set to
        /// true at the end whatever happened.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static AjaxData AddColumn(string value)
        {
            AjaxData data = new AjaxData();

            string[] param = value.Split(';');

            KanbanRepository repoSett = new KanbanRepository();
            // An unknown colour value falls back to colour id 1 for the column, the project
            // setting and every user setting.
            KanbanColor kanClor = repoSett.GetByColorValue(param[4]);

            KanbanColumn newcolumns = new KanbanColumn();

            // A new column uses the given name as both Name and Description.
            if (repoSett.GetColumnByName(param[2].ToString()) == null)
            {
                KanbanColumn columns = new KanbanColumn();
                columns.Name = param[2].ToString();
                columns.Description = param[2].ToString();

                if (kanClor != null)
                {
                    columns.ColumnColor = kanClor.Id;
                }
                else
                {
                    columns.ColumnColor = 1;
                }

                columns.DateCreated = DateTime.Now;
                columns.CreatedBy = Convert.ToInt64(param[1]);

                using (TransactionScope transaction = new TransactionScope())
                {
                    try
                    {
                        new GenericRepository<KanbanColumn>().Save(columns);
                        transaction.Complete();
                    }
                    catch (Exception)
                    {
                        transaction.Dispose();
                    }
                }

                List<Language> lang = repoSett.GetAll();

                // The column is read back by name to get its stored id for the localized rows and
                // settings.
                newcolumns = repoSett.GetColumnByName(param[2].ToString());

                using (TransactionScope transaction = new TransactionScope())
                {
                    try
                    {
                        // The check looks only at the language code given in the message. When no
                        // row exists for it, one localized row is added for every language
                        // returned by GetAll, each with the same name and description.
                        if (new GenericRepository<KanbanColumnsLocalized>().GetAll().Find(p => p.ParentId == columns.Id
                                                                                        && p.LanguageCode == param[5])
                                                                                        == null)
                        {
                            foreach (Language l in lang)
                            {
                                KanbanColumnsLocalized KanSetLoc = new KanbanColumnsLocalized();
                                KanSetLoc.LanguageCode = l.Code;
                                KanSetLoc.Name = param[2].ToString();
                                KanSetLoc.Description =param[2].ToString();
                                KanSetLoc.ParentId = newcolumns.Id;

                                new Repository.GenericRepository<KanbanColumnsLocalized>().Save(KanSetLoc);
                            }
                        }
                        transaction.Complete();
                    }
                    catch (Exception)
                    {
                        transaction.Dispose();
                    }

                }
            }
            else
            {
                newcolumns = repoSett.GetColumnByName(param[2].ToString());
            }

            // Links the column to the project, whether the column was just created or reused.
            KanbanProjectSetting kanProjSettings = new KanbanProjectSetting();
            kanProjSettings.ProjectId = Convert.ToInt64(param[0]);
            kanProjSettings.ColumnId = newcolumns.Id;
            if (kanClor != null)
            {
                kanProjSettings.ColumnColor = kanClor.Id;
            }
            else
            {
                kanProjSettings.ColumnColor = 1;
            }

            kanProjSettings.DateCreated = DateTime.Now;
            kanProjSettings.CreatedBy = Convert.ToInt64(param[1]);

            using (TransactionScope transaction = new TransactionScope())
            {
                try
                {
                    new GenericRepository<KanbanProjectSetting>().Save(kanProjSettings);
                    transaction.Complete();
                }
                catch (Exception)
                {
                    transaction.Dispose();
                }
            }

            //find the biggest orderid of column in kanbanUserProjectSettings
            int maxordinalnumber = repoSett.GetNexColumnOrdinalNumber(Convert.ToInt64(param[0]));

            // GetNexColumnOrdinalNumber is called once before the loop, so every member's new
            // setting gets the same next ordinal. Example: if the largest ordinal is 5, every
            // member gets 6.
            List<UserInProjectSettings> listUsers = repoSett.GetUserInProjectSettings(Convert.ToInt64(param[0]));

            foreach (UserInProjectSettings lu in listUsers)
            {
                KanbanUserProjectSetting kanUserProSettings = new KanbanUserProjectSetting();
                kanUserProSettings.ProjectId = Convert.ToInt64(param[0]);
                kanUserProSettings.ColumnId = newcolumns.Id;
                kanUserProSettings.UserId = lu.userid;
                kanUserProSettings.DateCreated = DateTime.Now;
                kanUserProSettings.CreatedBy = Convert.ToInt64(param[1]);
                kanUserProSettings.DeactivationDate = null;

                if (kanClor != null)
                {
                    kanUserProSettings.ColumnColor = kanClor.Id;
                }
                else
                {
                    kanUserProSettings.ColumnColor = 1;
                }

                kanUserProSettings.Hide = false;
                // New settings start unhidden at the end of each member's column order.
                kanUserProSettings.OrdinalNumber = maxordinalnumber + 1;

                using (TransactionScope transaction = new TransactionScope())
                {
                    try
                    {
                        new GenericRepository<KanbanUserProjectSetting>().Save(kanUserProSettings);
                        transaction.Complete();
                    }
                    catch (Exception)
                    {
                        transaction.Dispose();
                    }
                }
            }

            data.Passed = true;
            data.Message = param[2].ToString();

            return data;
        }

        /// <summary>
        /// Renames a project's column by pointing it at a column named after the new text. value is
        /// ';'-separated: project id, user id, old column name, old column id and the new display
        /// text. The new Name is the text without spaces, so "In Review" is looked up and stored as
        /// "InReview" with the description "In Review". The old column row itself is kept.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static AjaxData RenameColumn(string value)
        {
            AjaxData data = new AjaxData();

            string[] param = value.Split(';');

            KanbanRepository repoSett = new KanbanRepository();

            KanbanColor kanClor = repoSett.GetByColorValue(param[4]);

            string opisnaziv = param[4].ToString();

            KanbanColumn oldcolumn = repoSett.GetColumnByName(param[2].ToString());
            KanbanColumn newcolumn = repoSett.GetColumnByName(opisnaziv.Replace(" ", ""));

            // No column has that name yet. A column is created with the old column's colour,
            // localized rows are added for every language, and the project setting, user settings
            // and cards that reference the old column id from the fourth field are repointed.
            if (newcolumn == null)
            {
                KanbanColumn columns = new KanbanColumn();
                columns.Name = opisnaziv.Replace(" ", "");
                columns.Description = opisnaziv;
                columns.DateCreated = DateTime.Now;
                columns.CreatedBy = Convert.ToInt64(param[1]);
                columns.ColumnColor = oldcolumn.ColumnColor;

                // Saved outside any transaction, before the localized rows. The new column is then
                // read back by name to get its id.
                new GenericRepository<KanbanColumn>().Save(columns);

                List<Language> lang = repoSett.GetAll();

                KanbanColumn newcolumns = repoSett.GetColumnByName(opisnaziv.Replace(" ", ""));


                using (TransactionScope transaction = new TransactionScope())
                {
                    try
                    {
                        foreach (Language l in lang)
                        {
                            KanbanColumnsLocalized KanSetLoc = new KanbanColumnsLocalized();
                            KanSetLoc.LanguageCode = l.Code;
                            KanSetLoc.Name = opisnaziv.Replace(" ", "");
                            KanSetLoc.Description = param[4].ToString();
                            KanSetLoc.ParentId = newcolumns.Id;

                            new Repository.GenericRepository<KanbanColumnsLocalized>().Save(KanSetLoc);
                        }
                        transaction.Complete();
                    }
                    catch (Exception)
                    {
                        transaction.Dispose();
                    }
                }

                // Looked up by the old column id from the message; a failure while repointing it
                // is rolled back and the method continues.
                KanbanProjectSetting kanSetting = repoSett.GetSettingsForProjectAndColumn(Convert.ToInt64(param[0]), Convert.ToInt64(param[3]));

                using (TransactionScope transaction = new TransactionScope())
                {
                    try
                    {
                        kanSetting.ColumnId = newcolumns.Id;
                        new GenericRepository<KanbanProjectSetting>().Save(kanSetting);
                        transaction.Complete();
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        transaction.Dispose();
                    }
                }

                // Every user's setting for the old column is moved to the new column and unhidden,
                // all in one transaction.
                List<KanbanUserProjectSetting> userProSettings = repoSett.GetUserSettingsForProjectColumn(Convert.ToInt64(param[0]), Convert.ToInt64(param[3]));
                using (TransactionScope transaction = new TransactionScope())
                {
                    try
                    {
                        foreach (KanbanUserProjectSetting prosett in userProSettings)
                        {
                            prosett.ColumnId = newcolumns.Id;
                            prosett.Hide = false;
                            new GenericRepository<KanbanUserProjectSetting>().Save(prosett);
                        }
                        transaction.Complete();
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        transaction.Dispose();
                    }
                }

                // Placement rows follow the column, so the cards stay visible under the new name.
                List<KanbanProjectActivity> listactivities = repoSett.GetAllKanbanActivitiesForColumn(Convert.ToInt64(param[3]), Convert.ToInt64(param[0]));
                using (TransactionScope transaction = new TransactionScope())
                {
                    try
                    {
                        foreach (KanbanProjectActivity actset in listactivities)
                        {
                            actset.ColumnId = newcolumns.Id;
                            new GenericRepository<KanbanProjectActivity>().Save(actset);
                        }
                        transaction.Complete();
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        transaction.Dispose();
                    }
                }
                data.Passed = true;
                data.Message = param[4].ToString();
            }
            else
            {
                // A column with that name already exists, so the old column is merged into it.
                // Here the old column is identified by the id from its name lookup, not by the
                // fourth field.
                KanbanProjectSetting kanSettingNewColumn = repoSett.GetSettingsForProjectAndColumn(Convert.ToInt64(param[0]), oldcolumn.Id);

                // If the project already shows the target column, the old column's project setting
                // is deleted. Otherwise it is repointed, or a new setting is created with the
                // target column's colour.
                if (repoSett.GetSettingsForProjectAndColumn(Convert.ToInt64(param[0]), newcolumn.Id) != null)
                {
                    if (kanSettingNewColumn != null)
                    {
                        repoSett.DeleteColumnProjectSettings(Convert.ToInt64(param[0]), oldcolumn.Id);
                    }
                }
                else
                {
                    if (kanSettingNewColumn != null)
                    {
                        using (TransactionScope transaction = new TransactionScope())
                        {
                            try
                            {
                                kanSettingNewColumn.ColumnId = newcolumn.Id;
                                new GenericRepository<KanbanProjectSetting>().Save(kanSettingNewColumn);
                                transaction.Complete();
                            }
                            catch (Exception)
                            {
                                transaction.Dispose();
                            }
                        }
                    }
                    else
                    {
                        KanbanProjectSetting kanProjSettings = new KanbanProjectSetting();
                        kanProjSettings.ProjectId = Convert.ToInt64(param[0]);
                        kanProjSettings.ColumnId = newcolumn.Id;
                        kanProjSettings.ColumnColor = newcolumn.ColumnColor;
                        kanProjSettings.DateCreated = DateTime.Now;
                        kanProjSettings.CreatedBy = Convert.ToInt64(param[1]);

                        using (TransactionScope transaction = new TransactionScope())
                        {
                            try
                            {
                                new GenericRepository<KanbanProjectSetting>().Save(kanProjSettings);
                                transaction.Complete();
                            }
                            catch (Exception)
                            {
                                transaction.Dispose();
                            }
                        }
                    }
                }

                List<KanbanUserProjectSetting> userSettNewColumn = repoSett.GetUserSettingsForProjectColumn(Convert.ToInt64(param[0]), oldcolumn.Id);

                // The same rule applies to user settings. Existing settings for the target column
                // mean the old ones are deleted; otherwise the old ones are repointed and
                // unhidden, or, if there are none, each project member gets a new setting at the
                // next ordinal.
                if (repoSett.GetUserSettingsForProjectColumn(Convert.ToInt64(param[0]), newcolumn.Id).Count > 0)
                {
                    if (userSettNewColumn.Count > 0)
                    {
                        repoSett.DeleteColumnUserProjectSettings(Convert.ToInt64(param[0]), oldcolumn.Id);
                    }
                }
                else
                {
                    if (userSettNewColumn.Count > 0)
                    {
                        using (TransactionScope transaction = new TransactionScope())
                        {
                            try
                            {
                                foreach (KanbanUserProjectSetting p in userSettNewColumn)
                                {
                                    p.ColumnId = newcolumn.Id;
                                    p.Hide = false;
                                    new GenericRepository<KanbanUserProjectSetting>().Save(p);
                                }
                                transaction.Complete();
                            }
                            catch (Exception)
                            {
                                transaction.Dispose();
                            }
                        }
                    }
                    else
                    {
                        List<UserInProjectSettings> listUsers = repoSett.GetUserInProjectSettings(Convert.ToInt64(param[0]));
                        //find the biggest orderid of column in kanbanUserProjectSettings
                        int maxordinalnumber = repoSett.GetNexColumnOrdinalNumber(Convert.ToInt64(param[0]));

                        foreach (UserInProjectSettings lu in listUsers)
                        {
                            KanbanUserProjectSetting kanUserProSettings = new KanbanUserProjectSetting();
                            kanUserProSettings.ProjectId = Convert.ToInt64(param[0]);
                            kanUserProSettings.ColumnId = newcolumn.Id;
                            kanUserProSettings.UserId = lu.userid;
                            kanUserProSettings.DateCreated = DateTime.Now;
                            kanUserProSettings.CreatedBy = Convert.ToInt64(param[1]);
                            kanUserProSettings.DeactivationDate = null;
                            kanUserProSettings.ColumnColor = newcolumn.ColumnColor;
                            kanUserProSettings.Hide = false;
                            kanUserProSettings.OrdinalNumber = maxordinalnumber + 1;

                            using (TransactionScope transaction = new TransactionScope())
                            {
                                try
                                {
                                    new GenericRepository<KanbanUserProjectSetting>().Save(kanUserProSettings);
                                    transaction.Complete();
                                }
                                catch (Exception)
                                {
                                    transaction.Dispose();
                                }
                            }
                        }
                    }
                }

                // Cards of the old column move to the target column in one transaction, whichever
                // of the setting branches ran.
                List<KanbanProjectActivity> listActivities = repoSett.GetAllKanbanActivitiesForColumn(oldcolumn.Id, Convert.ToInt64(param[0]));

                using (TransactionScope transaction = new TransactionScope())
                {
                    try
                    {
                        foreach (KanbanProjectActivity p in listActivities)
                        {
                            p.ColumnId = newcolumn.Id;
                            new GenericRepository<KanbanProjectActivity>().Save(p);
                        }
                        transaction.Complete();
                    }
                    catch (Exception)
                    {
                        transaction.Dispose();
                    }
                }

                data.Passed = true;
                // Passed is true on both branches, and the message echoes the new display text.
                data.Message = param[4].ToString();
            }

            return data;
        }

        /// <summary>
        /// Removes a column from a project for a user with the KanbanColumnDelete permission. value
        /// is ';'-separated with the project id in the first field and the column id in the fourth.
        /// The reply always has Passed true and echoes the column id. EnableSession is needed for
        /// the permission check against the session user.
        /// </summary>
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static AjaxData DeleteColumn(string value)
        {
            AjaxData data = new AjaxData();

            string[] param = value.Split(';');
            KanbanRepository repoKanban = new KanbanRepository();

            // An empty project or column field, or a missing permission, skips every change.
            if (param[0] != string.Empty && param[3] != string.Empty && SessionUserHasPermission(Convert.ToInt64(param[0]), PermissionConstants.KanbanColumnDelete))
            {
                // Settings are removed only when the column holds no cards in this project. A
                // column that still holds cards keeps its project and user settings.
                if (repoKanban.GetActivitiesinColumn(Convert.ToInt64(param[0]), Convert.ToInt64(param[3])) == 0)
                {
                    repoKanban.DeleteColumnProjectSettings(Convert.ToInt64(param[0]), Convert.ToInt64(param[3]));

                    List<UserInProjectSettings> listUP = repoKanban.GetUserInProjectSettings(Convert.ToInt64(param[0]));

                    foreach (UserInProjectSettings up in listUP)
                    {
                        // Reads each member's ordinal for the doomed column before deleting
                        // anything. Every setting above it then moves down by one, with a save
                        // after each change. Example: columns at 1 to 5 with 3 deleted leave 1, 2,
                        // 4→3 and 5→4.
                        int orderNumberOld = repoKanban.GetUserSettingsForProjectColumn(Convert.ToInt64(param[0]), up.userid, Convert.ToInt64(param[3])).OrdinalNumber;
                        List<KanbanUserProjectSetting> listUps = repoKanban.GetUserSettingsForProject(Convert.ToInt64(param[0]), up.userid);

                        foreach (KanbanUserProjectSetting ups in listUps)
                        {
                            if (ups.OrdinalNumber > orderNumberOld)
                            {
                                ups.OrdinalNumber = ups.OrdinalNumber - 1;
                                repoKanban.Save();
                            }
                        }
                    }
                    // The user settings for the column are deleted only after the ordinals have
                    // been closed up, because the loop above needs the column's own ordinal.
                    repoKanban.DeleteColumnUserProjectSettings(Convert.ToInt64(param[0]), Convert.ToInt64(param[3]));
                }
                // The shared column and its localized rows are deleted only when no project
                // setting references the column anymore.
                if (repoKanban.GetColumnsInProjectSetting(Convert.ToInt64(param[3])) == 0)
                {
                    // Column ids of 3 or less are never deleted from the shared tables, even when
                    // no project uses them.
                    if (Convert.ToInt64(param[3]) > 3)
                    {
                        repoKanban.DeleteColumnsLoc(Convert.ToInt64(param[3]));
                        repoKanban.DeleteColumns(Convert.ToInt64(param[3]));
                    }
                }
            }

            data.Passed = true;
            data.Message = param[3].ToString();
            return data;
        }

        /// <summary>
        /// Reports how many activities a column holds, found by its name. The reply is "count;"
        /// when the column is empty, or "count;" followed by a localized notice otherwise. Example:
        /// an empty column gives "0;". Passed is always true.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static AjaxData CheckColumn(string value)
        {
            AjaxData data = new AjaxData();

            KanbanRepository repoKanban = new KanbanRepository();
            KanbanColumn kc = repoKanban.GetColumnByName(value);

            // Counts with the column id alone, so the number is not limited to one project.
            int final = repoKanban.GetActivitiesinColumn(kc.Id);

            data.Passed = true;

            if (final == 0)
            {
                data.Message = final.ToString() + ";";
            }
            else
            {
                data.Message = final.ToString() + ";" + Resources.ProjectManagementUI.Kanban_DeleteNotPosible ;
            }

            return data;
        }
        #endregion WebMethods
        /// <summary>
        /// Sets the project role, the visibility of the new-column link, userforcolumns and
        /// hdnView. Page_Load later recomputes roleProjectId and overwrites hdnView, so here those
        /// values only drive userforcolumns and the link.
        /// </summary>
        private void ManagePermissions()
        {
            // SingleOrDefault throws when the user has more than one UserProjects row for the
            // project. When there is none, the global role decides below.
            UserProject Up = this.entities.UserProjects.Where(p =>
                                                              p.UserId == LoggedUser.Id &&
                                                              p.ProjectId == currentProject.Id).SingleOrDefault();
            Project proj = this.entities.Projects.Where(pr =>
                                                        pr.Id == this.currentProject.Id).SingleOrDefault();
            List<Permission> rolepermission = new List<Permission>();

            // Picks the first project member with role id 2. Its user id becomes userforcolumns in
            // two of the branches below, so those users see that member's column settings.
            UserProject up = entities.UserProjects.Where(p => p.RoleId == 2 &&
                                                              p.ProjectId == currentProject.Id).FirstOrDefault();
            // A non-admin without membership falls back to ERole.User here, whereas Page_Load
            // falls back to ExternalUser.
            if (Up != null)
            {
                this.roleProjectId = Up.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin)
                {
                    this.roleProjectId = LoggedUser.RoleId;
                }
                else
                {
                    this.roleProjectId = (long)ERole.User;
                }
            }
            // The permissions of the project role, checked below with a comma-joined list of
            // permission constants.
            rolepermission = new RolePermissionRepository().GetRolePermissions(this.roleProjectId);

            // Only project role id 2 sees the new-column link.
            if (roleProjectId == 2)
            {
                newColumn.Visible = true;
            }
            else
            {
                newColumn.Visible = false;
            }

            // Roles 1 and 4 get hdnView "0" either way. The board follows the role-2 member's
            // settings only when the permission check passes; otherwise userforcolumns stays 0.
            if (roleProjectId == 1 || roleProjectId == 4)
            {
                if (GuiHelpers.UserHasPermissions(rolepermission,
                                  PermissionConstants.ProjectView + "," +
                                  PermissionConstants.ProjectViewAll))
                {
                    this.userforcolumns = up.UserId;
                    hdnView.Value = "0";
                }
                else
                {
                    hdnView.Value = "0";
                }
            }
            else
			{
                // Role ids above 4 follow the same rule, with ActivityView added to the permission
                // list.
                if (roleProjectId > 4)
                {
                    if (GuiHelpers.UserHasPermissions(rolepermission,
                                      PermissionConstants.ProjectView + "," +
                                      PermissionConstants.ProjectViewAll + "," +
                                      PermissionConstants.ActivityView))
                    {
                        this.userforcolumns = up.UserId;
                        hdnView.Value = "0";
                    }
                    else
                    {
                        hdnView.Value = "0";
                    }
                }
                else
                {
                    // Roles 2 and 3, and any role id of 0 or less, see their own column settings,
                    // with hdnView "1".
                    this.userforcolumns = LoggedUser.Id;
                    hdnView.Value = "1";
                }
            }
        }
       
    }
}
