using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ProjectManagement.Model.EntityDataModel;
using Resources;
using Utilities.IO;
using System.Drawing;
using Telerik.Web.UI;
using GUI.Shared;
using System.Net.Mail;
using Repository;
using ProjectManagement.Model.Constants;
namespace GUI.Pages
{
    public partial class Kanban : BasePage
    {
        long Pid;
        long Userid;
        string jezik;
        private long userforcolumns;
        public static User LogKorisnik;
        private long roleProjectId;

        protected HtmlGenericControl pageTitle;
        protected Literal Literal4;
        protected HiddenField hdnProjectId;
        protected HiddenField hdnUser;
        protected HiddenField hdnUserId;
        protected HiddenField hdnOrdNum;
        protected HiddenField hdnTaskdata;
        protected HiddenField hdnLanguage;
        protected HiddenField hdnLanguageId;
        protected HiddenField hdnRoles;
        protected HiddenField hdnDefaultCurr;
        protected HiddenField hdnselectedAct;
        protected HiddenField hdnView;
        protected HtmlGenericControl backlogcolumn;
        protected HiddenField hdnAddCardColumn;
        protected HiddenField hdnAddCardRow;
        protected System.Web.UI.WebControls.Button btnKanban;
        protected System.Web.UI.WebControls.Button btnActivity;
        protected HiddenField hdntaskId;
        protected HiddenField hdnPravaDelAct;
        protected HiddenField hdnPravaEditAct;
        protected HiddenField hdnPravaAddAct;
        protected HiddenField hdnAddUser;
        protected HiddenField hdnDeleteUser;
        protected HiddenField hdnFieldState;
        protected HiddenField hdnAddComent;
        protected HiddenField hdnTaskLevel;
        protected HiddenField hdnGanttTaskId;
        protected HiddenField HiddenField1;
        protected HiddenField HiddenField2;
        protected HiddenField hdnChange;
        protected Literal Literal2;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected RequiredFieldValidator txtNameRequired;
        protected Literal Literal3;
        protected Literal Literal19;
        protected RadComboBox ddlPriority;
        protected Literal Literal20;
        protected Literal Literal6;
        protected HtmlInputCheckBox chkMilestone;
        protected Literal Literal17;
        protected RadAutoCompleteBox radActivityAutocomplete;
        protected Literal Literal13;
        protected RadNumericTextBox txtValue;
        protected RequiredFieldValidator RequiredFieldValidatorValue;
        protected Literal Literal14;
        protected Literal Literal15;
        protected RadComboBox ddlCurrency;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected Literal Literal27;
        protected Literal Literal5;
        protected HiddenField hdnId;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected RequiredFieldValidator txtDescriptionRequired;
        protected Literal Literal1;
        protected Literal Literal7;
        protected RadDateTimePicker txtStartDate;
        protected RequiredFieldValidator RequiredFieldValidatorStartDate;
        protected Literal Literal8;
        protected Literal Literal10;
        protected RadDateTimePicker txtEndDate;
        protected RequiredFieldValidator RequiredFieldValidatorEndDate;
        protected Literal Literal9;
        protected CustomValidator CustomValidator1;
        protected Literal Literal18;
        protected RadDateTimePicker dtpDateSolved;
        protected CustomValidator CustomValidator2;
        protected Literal Literal12;
        protected System.Web.UI.WebControls.CheckBox chkIsClosed;
        protected Literal Literal11;
        protected RadNumericTextBox txtEstHours;
        protected RequiredFieldValidator ddlCurrencyRequired;
        protected Literal Literal16;
        protected Literal Literal23;
        protected RadNumericTextBox txtWorkingHours;
        protected RequiredFieldValidator RequiredFieldValidatorWorkingHours;
        protected Literal Literal24;
        protected Literal Literal21;
        protected RadNumericTextBox txtProgres;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected Literal Literal22;
        protected Literal Literal28;
        protected RadTextBox txtUpdatedBy;
        protected Literal Literal30;
        protected RadTextBox txtDateUpdated;
        protected RadPanelBar RadPanelBarAct;
        protected Literal Literal54;
        protected DataList chkUsersAct;
        protected Literal Literal55;
        protected System.Web.UI.WebControls.TextBox TextBox5;
        protected Literal Literal25;
        protected Literal Literal26;
        protected RadAutoCompleteBox radAddUserAutocomplete;
        protected CustomValidator radAddUserValidator;
        protected RadGrid grdProjectUsers;
        protected Literal Literal36;
        protected HiddenField hdnIdres;
        protected HiddenField hdnProjectCost;
        protected HiddenField hdnProjectResourceId;
        protected HiddenField hdnValue;
        protected HiddenField hdnValueCostM;
        protected Literal Literal37;
        protected RadAutoCompleteBox radAddResourceAutocomplete;
        protected CustomValidator radAddResourceValidator;
        protected Literal Literal38;
        protected Literal Literal39;
        protected RadNumericTextBox txtAmount;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected Literal Literal40;
        protected Literal Literal41;
        protected RadTextBox ddlValueList;
        protected Literal Literal42;
        protected RadNumericTextBox txtCosts;
        protected Literal Literal43;
        protected RadTextBox RadTextBox3;
        protected Literal Literal44;
        protected RadTextBox RadTextBox1;
        protected Literal Literal45;
        protected RadTextBox RadTextBox2;
        protected RadPanelBar RadPanelBarRes;
        protected Literal Literal46;
        protected DataList chkUsersRes;
        protected Literal Literal47;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected RadGrid grdResources;
        protected Literal Literal32;
        protected Literal Literal33;
        protected RadEditor txtUpdateRich;
        protected RadAsyncUpload radAsyncUpload;
        protected RadPanelBar RadPanelBarCom;
        protected Literal Literal34;
        protected DataList chkUsersCom;
        protected Literal Literal35;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected Repeater rptUpdates;
        protected Literal Literal48;
        protected RadProgressManager RadProgressManager1;
        protected RadAsyncUpload docUpload;
        protected RadProgressArea RadProgressArea1;
        protected Literal Literal49;
        protected System.Web.UI.WebControls.TextBox TextBox3;
        protected RadPanelBar RadPanelBarDoc;
        protected Literal Literal50;
        protected DataList chkUsersDoc;
        protected Literal Literal51;
        protected System.Web.UI.WebControls.TextBox TextBox4;
        protected RadGrid grdDocuments;
        protected Literal Literal61;
        protected Literal Literal56;
        protected Literal Literal63;
        protected Literal Literal62;
        protected Literal Literal64;
        protected Literal Literal57;
        protected Literal Literal65;
        protected Literal Literal66;
        protected Literal Literal67;
        protected Literal Literal60;
        protected Literal Literal68;
        protected Literal Literal69;
        protected Literal Literal70;
        protected Literal Literal58;
        protected Literal Literal71;
        protected Literal Literal72;
        protected Literal Literal73;
        protected Literal Literal59;
        protected Literal Literal74;
        protected Literal Literal75;
        protected RadColorPicker RadColorPicker1;
        protected RadColorPicker RadColorPicker2;
        protected Literal Literal29;
        protected Literal Literal31;
        protected Literal Literal52;
        protected Literal Literal53;
        protected Literal Literal76;
        protected Literal Literal77;
        protected Literal Literal78;
        protected Literal Literal79;
        protected Literal Literal80;
        protected Literal Literal81;
        protected Literal Literal82;
        protected Literal Literal83;
        protected Literal Literal84;
        protected Literal Literal85;
        protected Literal Literal86;
        protected HtmlSelect SelectNewPosition;
        protected Literal Literal87;
        protected Literal Literal88;
        protected Literal Literal89;

        protected void Page_Load( object sender, EventArgs e )
        {
            string kultura = "";
            if ( currentProject == null || currentProject.Id <= 0 )
            {
                Logger.LogException( new Exception( ProjectManagementUI.error_project_pages_unavailable ) );
                RedirectToErrorPage( ProjectManagementUI.Error_ProjectMustBeSelected );
                return;
            }
            List<KanbanColor> colors = kanrepo.GetAllColors();
            int i = 0;
            foreach (var item in colors)
            {
                ColorPickerItem colorname = new ColorPickerItem();
                colorname.Title = item.Name;
                try
                {
                    colorname.Value = ColorTranslator.FromHtml( item.Code );
                }
                catch (Exception)
                {
                    continue;
                }
                RadColorPicker1.Items.Add( colorname );
                RadColorPicker2.Items.Add( colorname );
                if (i ==0)
                {
                    RadColorPicker1.SelectedColor = ColorTranslator.FromHtml( item.Code );
                    RadColorPicker2.SelectedColor = ColorTranslator.FromHtml( item.Code );
                }
                i++;

            }
            ManagePermissions();

            if ( currentProject != null && currentProject.Id > 0 )
            {
                bool joined = new ProjectRepository().GetUserBelongsProjectById( LoggedUser.Id, currentProject.Id );

                if ( !joined && currentProject.IsPrivate )
                {
                    RedirectToErrorPage( ProjectManagementUI.Error_ProjectIsPrivate );
                }
                else if ( !joined && LoggedUser.RoleId == (long)ERole.ExternalUser )
                {
                    RedirectToErrorPage( ProjectManagementUI.error_invalid_permission );
                }
                else if ( currentProject.DeactivationDate != null )
                {
                    RedirectToErrorPage( ProjectManagementUI.Error_ProjectDeactivated + "&deac=1" );
                }

            }
            else
            {
                if ( currentProject.Id == 0 )
                {
                    Logger.LogException( new Exception( ProjectManagementUI.error_project_pages_unavailable ) );
                    RedirectToErrorPage( ProjectManagementUI.Error_ProjectMustBeSelected );
                }
                if ( currentProject.DeactivationDate != null )
                {
                    RedirectToErrorPage( ProjectManagementUI.Error_ProjectDeactivated + "&deac=1" );
                }
            }
            if ( Session["lang"] != null )
            {
                kultura = Session["lang"].ToString();
            }
            else
            {
                kultura = Utilities.Config.ConfigurationReader.Get("DefaultCulture");
            }


            Pid = currentProject.Id;
            Userid = LoggedUser.Id;
            jezik = kultura;
            hdnProjectId.Value = currentProject.Id.ToString();
            hdnUser.Value = LoggedUser.Id.ToString();
            hdnLanguage.Value = jezik;
            Language lang = repo.GetLanguageCode( kultura );
            hdnProjectId.Value = currentProject.Id.ToString();
            LogKorisnik = Session["CurrentUser"] as User;
            hdnUserId.Value = ( Session["CurrentUser"] as User ).Id.ToString();
            hdnLanguage.Value = jezik;
            hdnLanguageId.Value = lang.Id.ToString();
            hdnDefaultCurr.Value = currentProject.CurrencyId.ToString();
            UserProject project = entities.UserProjects.Where( p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id ).SingleOrDefault();

            if ( project != null )
            {
                roleProjectId = project.RoleId;
            }
            else if ( LoggedUser.RoleId == (long)ERole.Admin )
            {
                roleProjectId = LoggedUser.RoleId;
            }
            else
            {
                roleProjectId = (long)ERole.ExternalUser;
            }
            hdnView.Value = roleProjectId.ToString();
            if ( kultura == "en-US" )
            {

                txtStartDate.DateInput.DisplayDateFormat = "MM/dd/yyyy";
                txtEndDate.DateInput.DisplayDateFormat = "MM/dd/yyyy";
                dtpDateSolved.DateInput.DisplayDateFormat = "MM/dd/yyyy";
            }
            else if ( kultura == "es-ES" || kultura == "de-DE" || kultura == "it-IT")
            {

                txtStartDate.DateInput.DisplayDateFormat = "dd.MM.yyyy";
                txtEndDate.DateInput.DisplayDateFormat = "dd.MM.yyyy";
                dtpDateSolved.DateInput.DisplayDateFormat = "dd.MM.yyyy";
            }         
            else if ( kultura == "en-AU"  )
            {

                txtStartDate.DateInput.DisplayDateFormat = "dd/MM/yyyy";
                txtEndDate.DateInput.DisplayDateFormat = "dd/MM/yyyy";
                dtpDateSolved.DateInput.DisplayDateFormat = "dd/MM/yyyy";
            }
            else if ( kultura == "sr-Latn-RS" || kultura == "hr-HR" || kultura == "bs-BA" || kultura == "sl-SI" )
            {

                txtStartDate.DateInput.DisplayDateFormat = "dd.MM.yyyy";
                txtEndDate.DateInput.DisplayDateFormat = "dd.MM.yyyy";
                dtpDateSolved.DateInput.DisplayDateFormat = "dd.MM.yyyy";
            }
            RefreshCombos();

            chkUsersAct.DataSource = repoUser.GetAllActiveByProject( currentProject.Id );
            chkUsersAct.DataBind();


            chkUsersRes.DataSource = repoUser.GetAllActiveByProject( currentProject.Id );
            chkUsersRes.DataBind();

            chkUsersDoc.DataSource = repoUser.GetAllActiveByProject( currentProject.Id );
            chkUsersDoc.DataBind();

            chkUsersCom.DataSource = repoUser.GetAllActiveByProject( currentProject.Id );
            chkUsersCom.DataBind();



        }
        [System.Web.Services.WebMethod(EnableSession = true)] 
        public static List<KanbanColumns> GetColumns(string language,long prid,long usid)
        {
            var col = new List<KanbanColumns>();
            if (!CanAccessProject(prid))
                return col;
            usid = GetSessionUser().Id;
            ActivityRepository activityRepo = new ActivityRepository();
            KanbanRepository kanrepo = new KanbanRepository();
            ProjectRepository prepo = new ProjectRepository();
            UserRepository userRepo = new UserRepository();
            var list = kanrepo.GetAllSettingsForProject(prid, language, usid);
            int i = 0;

            var add = new KanbanColumns();
            add.id = "backlog";
            add.label = "Back Log";
            add.nameId = 0;
            add.css = "White";
            add.ordinalnumber = 0;
            add.colorname = "#ffffff";
            col.Add(add);
            foreach (var item in list)
            {
                i++;
                var proj_task = new KanbanColumns();
                proj_task.id = item.columnname.ToLower();
                proj_task.label = item.columndescriptionlocalized;
                proj_task.nameId = (int)item.id;
                proj_task.css = item.colorname;
                proj_task.ordinalnumber = item.ordinalnumber;
                proj_task.colorname = item.columncolor;
                col.Add(proj_task);
            }

            return col;
        }
    }
}
