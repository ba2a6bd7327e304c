/*
 * Edits or creates one project record through a WebForms page. Page_Load takes the project held in
 * Session["CurrentProject"] and sends the user to the error page when they may not see it. On
 * first load it fills the dropdowns, then either binds that project to the form or clears the form
 * for a new one. BtnSaveClick copies the form back into the currentProject field and applies
 * licence and configured project-count limits to new projects before saving. For a new project it
 * then also creates the creator's Manager link, three Kanban columns and a ProjectSetting row.
 * ManagePermissions runs on every request and enables the buttons from the role the user has on
 * the project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using GUI.Helpers;
using GUI.Shared;
using GUI.Controls;
using LicenceValidator;
using Utilities;
using Utilities.Config;
using Utilities.IO;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class ProjectPage : BasePage
    {

        #region Properties


        /// <summary>
        /// Filled only when the form opens for a new project, to pick the default currency;
        /// RefreshCombos loads its own local list of the same name.
        /// </summary>
        private List<Currency> currencies = null;
        /// <summary>
        /// Serves the membership query in Page_Load and the active-project counts used by the limit
        /// checks in BtnSaveClick.
        /// </summary>
        private ProjectRepository repo = new ProjectRepository();
        /// <summary>
        /// Queried directly by ManagePermissions for the user's membership row on the project.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Physical root folder of the application, passed to every licence query.
        /// </summary>
        private readonly string virtpath = HttpRuntime.AppDomainAppPath;
        private readonly LicenceValidatordll validiraj = new LicenceValidatordll();
        /// <summary>
        /// A page object is built anew for each request, so this starts as an empty Project with Id
        /// 0, and Page_Load replaces it with the session project when one exists. On a postback of
        /// the new-project form it therefore stays at Id 0, which BtnSaveClick reads as a new
        /// project.
        /// </summary>
        ProjectManagement.Model.EntityDataModel.Project currentProject = new ProjectManagement.Model.EntityDataModel.Project();

        protected ProjectNavTest ProjectNavTest;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.TextBox txtId;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected System.Web.UI.WebControls.TextBox txtProjectNumber;
        protected System.Web.UI.WebControls.RequiredFieldValidator txtProjectNumberRequired;
        protected System.Web.UI.WebControls.Literal Literal3;
        protected System.Web.UI.WebControls.Literal Literal6;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.RequiredFieldValidator txtNameRequired;
        protected System.Web.UI.WebControls.Literal Literal4;
        protected System.Web.UI.WebControls.Literal Literal7;
        protected System.Web.UI.WebControls.DropDownList ddlCurrency;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblTotalValue;
        protected System.Web.UI.WebControls.Literal Literal8;
        protected Telerik.Web.UI.RadNumericTextBox txtValue;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Literal Literal19;
        protected System.Web.UI.WebControls.Literal Literal9;
        protected System.Web.UI.WebControls.DropDownList ddlProjectCategory;
        protected System.Web.UI.WebControls.Literal Literal10;
        protected System.Web.UI.WebControls.DropDownList ddlProjectPriority;
        protected System.Web.UI.WebControls.Literal Literal11;
        protected System.Web.UI.WebControls.DropDownList ddlProjectInAccordanceWith;
        protected System.Web.UI.WebControls.Literal Literal12;
        protected System.Web.UI.WebControls.DropDownList ddlProjectStatus;
        protected System.Web.UI.WebControls.RequiredFieldValidator ddlProjectStatusRequired;
        protected System.Web.UI.WebControls.Literal Literal5;
        protected System.Web.UI.WebControls.Literal Literal13;
        protected Telerik.Web.UI.RadDatePicker clnStart;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorclnStart;
        protected System.Web.UI.WebControls.Literal Literal17;
        protected System.Web.UI.WebControls.Literal Literal14;
        protected Telerik.Web.UI.RadDatePicker clnEnd;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorclnEnd;
        protected System.Web.UI.WebControls.Literal Literal18;
        protected System.Web.UI.WebControls.CompareValidator dateCompareValidator;
        protected System.Web.UI.HtmlControls.HtmlGenericControl isPrivateBox;
        protected System.Web.UI.WebControls.CheckBox chkIsPrivate;
        protected System.Web.UI.WebControls.Literal Literal20;
        protected System.Web.UI.HtmlControls.HtmlGenericControl isArchivedBox;
        protected System.Web.UI.WebControls.CheckBox chkIsArchived;
        protected System.Web.UI.WebControls.Literal Literal15;
        protected System.Web.UI.WebControls.Literal Literal16;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnNew;
        

        #endregion

        #region Events Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            // A null session entry means the form is being used to create a project.
            var currentProjectSession = (ProjectManagement.Model.EntityDataModel.Project)Session["CurrentProject"];
            if (currentProjectSession != null)
            {
                currentProject = currentProjectSession;
                // These access checks run on every request, postbacks included, before any data is
                // bound.
                var userbelongstoProject = repo.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                //projekat je privatan ako korisnik ne ucestvuje u projektu ne moze da vidi projekat
                if (currentProject.IsPrivate)
                {
                    // A private project is refused to any non-member whatever their role; a
                    // non-private project is refused only to non-members with the ExternalUser
                    // role.
                    if (!userbelongstoProject && currentProject.IsPrivate)
                    {
                        RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                    }
                }else if (!userbelongstoProject && LoggedUser.RoleId == (long)ERole.ExternalUser) // manager svih kompanija
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }
            }


            // Dropdowns and form values are set only on the first GET; on postbacks the controls
            // keep their posted state.
            if (!Page.IsPostBack)
            {
                // The combos must hold their items before SetFormData or the default-currency step
                // selects a value in them.
                RefreshCombos();

                //ukoliko je u sessiji smesten projekat, onda se ide na update projekta, u suprotnom se forma za novi projekat baca
                if (currentProjectSession != null)
                {
                    currentProject = currentProjectSession;
                    // Redirects when the user is neither on the project nor holds ProjectViewAll,
                    // or when the project has a DeactivationDate; the deactivated case appends
                    // &deac=1 to the message passed on.
                    if (LoggedUser != null && LoggedUser.Projects != null && currentProject != null
                        && (((!BusinessLogicHelper.IsUserOnProject(currentProject, LoggedUser) &&
                              !GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.ProjectViewAll)) ||
                             (currentProject.DeactivationDate != null))))
                    {
                        if (!BusinessLogicHelper.IsUserOnProject(currentProject, LoggedUser) &&
                            !GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.ProjectViewAll))
                            RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectNotAvailableForUser);
                        if (currentProject.DeactivationDate != null)
                            RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                    }else if (LoggedUser == null || LoggedUser.Projects == null || currentProject == null)
                    {
                        // Reached when the logged user or their project list is missing; the
                        // problem is logged before redirecting.
                        Logger.LogException(new Exception(Resources.ProjectManagementUI.Error_UserNotLoggedOrProjectDeactivated));
                        RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedOrProjectDeactivated);
                    }

                    SetFormData(currentProject);
                }
                else
                {
                    // Leaving this null makes ManagePermissions skip all checks on this first load
                    // of the new-project form.
                    currentProject = null;
                    ClearFormData();

                    //default currency
                    currencies = new GenericRepository<Currency>(LoggedUser).GetAllActive();

                    // SingleOrDefault gives null when no currency is flagged default, which leaves
                    // the combo on its first item, and throws when more than one is flagged.
                    Currency defaultCurrency = currencies.SingleOrDefault(c => c.IsDefault == true);
                    if (defaultCurrency != null)
                    {
                        ddlCurrency.SelectedValue = defaultCurrency.Id.ToString();
                    }
                }
            }

            // Runs on every request, after currentProject has been settled above.
            ManagePermissions();
        }

        protected void BtnNewClick(object source, EventArgs e)
        {
            // Only the controls are reset; currentProject is left alone, so whether the next save
            // creates or updates still depends on the session project.
            ClearFormData();
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
          
            //provera ukoliko je forma za novi projekat
            bool isNewProject = currentProject.Id == 0;

            //sve propertije iz forme pretovljene su u currentProject
            currentProject.Name = txtName.Text;
            // An empty currency selection leaves CurrencyId unchanged instead of failing in
            // long.Parse.
            if (!string.IsNullOrEmpty(ddlCurrency.SelectedValue))
                currentProject.CurrencyId = long.Parse(ddlCurrency.SelectedValue);
            // The numeric box yields a double?, cast straight to decimal? so an empty box stores
            // null.
            currentProject.ProjectPrice = (decimal?)txtValue.Value;
            // Optional combos go through ParseToLong; status below uses long.Parse, so a
            // non-numeric status value throws, and the required validator on the status combo is
            // what keeps it filled.
            currentProject.ProjectCategoryId = GuiHelpers.ParseToLong(ddlProjectCategory.SelectedValue);
            currentProject.PriorityId = GuiHelpers.ParseToLong(ddlProjectPriority.SelectedValue);
            currentProject.ProjectInAccordanceWithId = GuiHelpers.ParseToLong(ddlProjectInAccordanceWith.SelectedValue);
            currentProject.ProjectStatusId = long.Parse(ddlProjectStatus.SelectedValue);
            currentProject.Description = txtDescription.Text;

            //logika za novi projekat, menedjer nije dodat u Projects
            if (isNewProject)
            {

                // First licence case: AplicationSort returns "VALID" and NumberOfProjects returns
                // 0, so only the ProjectsLimit configuration setting caps the number of projects.
                if (!string.IsNullOrEmpty(validiraj.AplicationSort(virtpath)) && (validiraj.AplicationSort(virtpath) == "VALID") && (validiraj.NumberOfProjects(virtpath) == 0))
                {
                    if (!String.IsNullOrEmpty(ConfigurationReader.Get("ProjectsLimit")))
                    {
                        int? limit = null;
                        // A setting that is not an integer is logged and leaves limit null, so no
                        // cap is applied.
                        try
                        {
                            limit = int.Parse(ConfigurationReader.Get("ProjectsLimit"));
                        }
                        catch (Exception ex)
                        {
                            Logger.LogException(ex);
                        }

                        if (limit != null)
                        {
                            // Counts active projects plus the one being added: with ProjectsLimit
                            // 10 and 10 active projects, 11 > 10 shows the popup and returns
                            // before anything is saved.
                            if (repo.GetAllActive().Count + 1 > limit)
                            {
                                ShowPopup(Resources.ProjectManagementUI.UI_NumberOfProjectsExceeded, true);
                                return;
                            }
                        }
                    }

                }
                else
                {
                    // Otherwise the licence kind and its project allowance decide; an allowance of
                    // 0 lets the comparisons below pass.
                    if (!string.IsNullOrEmpty(validiraj.AplicationSort(virtpath)) && (validiraj.AplicationSort(virtpath) == "DEMO"))
                    {
                        //izbacuje gresku u slucaju demo upita i da je broj projekata veci od dozvoljenog po DEMO LICENCI
                        if (((validiraj.NumberOfProjects(virtpath) != 0) || (validiraj.NumberOfProjects(virtpath) != -1)))
                        {
                            // With an allowance of 3 and 2 active projects, 3 <= 3 passes; with 3
                            // active projects, 4 exceeds it and the DEMO popup stops the save.
                            if (((repo.GetAllActive().Count + 1) <= validiraj.NumberOfProjects(virtpath)) || (validiraj.NumberOfProjects(virtpath) == 0))
                            {

                            }
                            else
                            {
                                ShowPopup(Resources.ProjectManagementUI.UI_NumberOfProjectsExceededDEMO, true);
                                return;
                            }
                        }
                    }
                    // A VALID licence is checked the same way, and its popup shows the allowance
                    // number between the two message parts.
                    if (!string.IsNullOrEmpty(validiraj.AplicationSort(virtpath)) && (validiraj.AplicationSort(virtpath) == "VALID"))
                    {
                        //izbacuje gresku u slucaju valid licence a broj projekata veci od dozvoljenog po valid licenci
                        if (((validiraj.NumberOfProjects(virtpath) != 0) || (validiraj.NumberOfProjects(virtpath) != -1)) &&
                            (((repo.GetAllActive().Count + 1) <= validiraj.NumberOfProjects(virtpath)) || (validiraj.NumberOfProjects(virtpath) == 0)))
                        {
                            
                        }
                        else
                        {

                            ShowPopup(Resources.ProjectManagementUI.UI_NumberOfProjectsExceededLICENCE + " " + validiraj.NumberOfProjects(virtpath) + "." +
                                Resources.ProjectManagementUI.UI_NumberOfProjectsExceededLICENCE1, true);
                            return;
                        }
                    }

                     // Closing check for this branch whatever the licence kind: with an allowance
                     // of 5 and 5 active projects, 6 > 5 blocks the save, while an allowance of 0
                     // skips the check.
                     if (((repo.GetAllActive().Count + 1) > validiraj.NumberOfProjects(virtpath) && (validiraj.NumberOfProjects(virtpath) != 0)))
                     {
                        ShowPopup(Resources.ProjectManagementUI.UI_NumberOfProjectsExceeded, true);
                        return;
                     }
                }

                // The creator becomes the manager; only new projects get this, so an edit keeps
                // the stored ManagerId.
                currentProject.ManagerId = LoggedUser.Id;
            }

            // These fields are copied for both new and existing projects, after the limit checks
            // have passed.
            currentProject.ProjectNumber = txtProjectNumber.Text;
            currentProject.StartDate = clnStart.SelectedDate;
            currentProject.EndDate = clnEnd.SelectedDate;
            currentProject.IsArchived = chkIsArchived.Checked;
            currentProject.IsPrivate = chkIsPrivate.Checked;

            //snimanje projekta
            try
            {
                // The redirect URL and the records created below all read currentProject.Id after
                // this call, so for a new project they depend on Save having filled it.
                new GenericRepository<ProjectManagement.Model.EntityDataModel.Project>(LoggedUser).Save(currentProject);
                // With false the thread is not aborted and CompleteRequest only skips the rest of
                // the pipeline, so the remainder of this handler still runs in this request before
                // the browser follows the redirect to ?pid=<id>.
                Response.Redirect(Request.Url.LocalPath + "?pid=" + currentProject.Id, false);
                Context.ApplicationInstance.CompleteRequest();
            }
            catch (Exception ex)
            {
                // A failed save is only logged; no popup is shown and the handler carries on.
                Logger.LogException(ex);
            }

            // Only for a new project: link the creator as Manager, seed a default Kanban board and
            // the section visibility settings.
            if (isNewProject)
            {
                new GenericRepository<UserProject>(LoggedUser).Save(new UserProject()
                {
                    ProjectId = currentProject.Id,
                    RoleId = (long)Roles.Manager,
                    UserId = LoggedUser.Id
                });
                // Three starting Kanban columns with ids 1 to 3 in the same ordinal order, all on
                // row 0, with the colour values stored as given; these three repositories are
                // built without LoggedUser, unlike the others.
                new GenericRepository<KanbanProjectSetting>().Save(new KanbanProjectSetting()
                {
                    ProjectId = currentProject.Id,
                    ColumnId = 1,
                    ColumnColor = 1,
                    CreatedBy = LoggedUser.Id,
                    DateCreated = DateTime.Now,
                    kanbanrowId = 0,
                    ColumnOrdinalNumber = 1,
                    RowOrdinalNumber = 0
                });                
                new GenericRepository<KanbanProjectSetting>().Save(new KanbanProjectSetting()
                {
                    ProjectId = currentProject.Id,
                    ColumnId = 2,
                    ColumnColor = 3,
                    CreatedBy = LoggedUser.Id,
                    DateCreated = DateTime.Now,
                    kanbanrowId = 0,
                    ColumnOrdinalNumber = 2,
                    RowOrdinalNumber = 0
                });                
                new GenericRepository<KanbanProjectSetting>().Save(new KanbanProjectSetting()
                {
                    ProjectId = currentProject.Id,
                    ColumnId = 3,
                    ColumnColor = 11,
                    CreatedBy = LoggedUser.Id,
                    DateCreated = DateTime.Now,
                    kanbanrowId = 0,
                    ColumnOrdinalNumber = 3,
                    RowOrdinalNumber = 0
                });
                // Default set of project sections shown or hidden for a new project;
                // DefaultActivityView 1 is stored as given.
                new GenericRepository<ProjectSetting>(LoggedUser).Save(new ProjectSetting()
                {
                    ProjectId = currentProject.Id,
                    DashbordVisible = true,
                    BasicDataVisible = true,
                    ActivitiesVisible = false,
                    BudgetVisible = true,
                    CalendarVisible = false,
                    DemographicDataVisible = false,
                    DocumentsVisible = true,
                    LocationsVisible = false,
                    LogframeVisible = false,
                    ProjectAppliedVisible = false,
                    ProjectUsersVisible = true,
                    TeamMembersVisible = false,
                    DefaultActivityView = 1,
                    ProjectOverviewVisible = true,
                    ReportsView = true,
                    BudgetInAnotherCurrencyVisible = false,
                    RecalculatedCostsVisible = false
                });
                //refresh projekta
                currentProject = new ProjectRepository().GetById(currentProject.Id);
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Brisanje forme
        /// </summary>
        private void ClearFormData()
        {
            txtDescription.Text = string.Empty;
            // An Id shown as 0 marks the form as a new project.
            txtId.Text = 0.ToString();
            txtName.Text = string.Empty;
            txtProjectNumber.Text = string.Empty;
            txtValue.Text = string.Empty;

            // The default period runs from today to three months ahead.
            clnEnd.SelectedDate = DateTime.Today.AddMonths(3);
            clnStart.SelectedDate = DateTime.Today;

            chkIsArchived.Checked = false;
            chkIsPrivate.Checked = false;
            // For a new project the archived box gets the hidden class; removing before adding
            // leaves a single class attribute.
            isArchivedBox.Attributes.Remove("class");
            isArchivedBox.Attributes.Add("class", "mt-checkbox font-kendo-green bold hidden");
        }
        
        /// <summary>
        /// Vezivanje propertija objekta Project za kontrole na formi
        /// </summary>
        /// <param name="project">Projekat koji se prilikom Navigate-a iz grid-a smesta u Session i vezuje za formu</param>
        private void SetFormData(ProjectManagement.Model.EntityDataModel.Project project)
        {
            txtDescription.Text = project.Description;
            txtId.Text = project.Id.ToString();
            txtName.Text = project.Name;
            txtProjectNumber.Text = project.ProjectNumber;
            // ProjectPrice is decimal? while the box takes double?, so null stays null and any
            // value is converted.
            txtValue.Value = project.ProjectPrice != null ? (double?)project.ProjectPrice : null;
            clnEnd.SelectedDate = project.StartDate;
            clnStart.SelectedDate = project.EndDate;
            clnStart.SelectedDate = project.StartDate;
            clnEnd.SelectedDate = project.EndDate;
            ddlProjectCategory.SelectedValue = project.ProjectCategoryId.ToString();
            ddlCurrency.SelectedValue = project.CurrencyId.ToString();
            ddlProjectInAccordanceWith.SelectedValue = project.ProjectInAccordanceWithId.ToString();
            ddlProjectStatus.SelectedValue = project.ProjectStatusId.ToString();
            ddlProjectPriority.SelectedValue = project.PriorityId.ToString();
            // Archived projects get the checked styling on the archived box; otherwise its class
            // is left as it was.
            if (project.IsArchived)
            {
                isArchivedBox.Attributes.Remove("class");
                isArchivedBox.Attributes.Add("class", "mt-checkbox font-kendo-green bold isolated-box isolated-checked");
            }
            chkIsArchived.Checked = project.IsArchived;
            chkIsPrivate.Checked = project.IsPrivate;
        }

        /// <summary>
        /// Refresh comboboxa koji se koriste
        /// </summary>
        private void RefreshCombos()
        {
            //dropdowni se pune iz repository pomocu GuiHelpers metode setComboData
            var projectCategories = new GenericRepository<ProjectCategory>(LoggedUser).GetAll(false);
            // Every list here is read with GetAll(false); this local currencies hides the field of
            // the same name.
            var currencies = new GenericRepository<Currency>(LoggedUser).GetAll(false);
            var priorities = new GenericRepository<ProjectPriority>(LoggedUser).GetAll(false);
            var statusi = new GenericRepository<ProjectStatus>(LoggedUser).GetAll(false);
            var projectInAccordanceWith = new GenericRepository<ProjectInAccordanceWith>(LoggedUser).GetAll(false); 

            var userRepo = new UserRepository();

            // Each combo binds Id as its value and NameLocalized as its text, with the same true
            // flag for all five.
            GuiHelpers.SetComboData(ddlProjectCategory, projectCategories, true, "Id", "NameLocalized");
            GuiHelpers.SetComboData(ddlCurrency, currencies, true, "Id", "NameLocalized");
            GuiHelpers.SetComboData(ddlProjectPriority, priorities, true, "Id", "NameLocalized");
            GuiHelpers.SetComboData(ddlProjectStatus, statusi, true, "Id", "NameLocalized");
            GuiHelpers.SetComboData(ddlProjectInAccordanceWith, projectInAccordanceWith, true, "Id", "NameLocalized");
        }

        private void ManagePermissions()
        {
            // Null only on the first load of the new-project form, where no permission checks run.
            if (currentProject != null)
            { 
            //project role
            long roleId = 0;

            // SingleOrDefault throws if the user has more than one UserProjects row for the
            // project.
            var userproject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id)
                .SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id ==currentProject.Id)
                .SingleOrDefault();

                var activities = new List<Permission>();

                //if project exist, use his role
                if (userproject != null)
                {
                // Role order: a membership row decides first; a project still at Id 0 uses the
                // user's own role, admins keep theirs, and everyone else is treated as Guest.
                roleId = userproject.RoleId;
                }
                //if project is createt this act, but there isnt project on actuser table bc performaces
                else if (currentProject.Id == 0)
                {
                roleId = LoggedUser.RoleId;
                }
                //if project exist and user id admin
                else if (LoggedUser.RoleId == (long)Roles.Admin)
                {
                    roleId = LoggedUser.RoleId;
                }
                //else user is logged user and has rights of guest
                else
                {
                    roleId = (long)Roles.Guest;
                }
            // Permissions come from that single role, not from the page's Permissions property
            // used in Page_Load.
            activities = new RolePermissionRepository().GetRolePermissions(roleId);

            btnNew.Enabled = GuiHelpers.UserHasPermissions(activities, PermissionConstants.ProjectNew);
            // Both buttons depend on ProjectNew, so a role without it cannot save edits to an
            // existing project either.
            btnSave.Enabled = GuiHelpers.UserHasPermissions(activities, PermissionConstants.ProjectNew);


            CheckPagePermission(activities, PermissionConstants.ProjectNew + "," + PermissionConstants.ProjectView + "," + PermissionConstants.ProjectDelete + "," + PermissionConstants.ProjectViewAll + "," + PermissionConstants.ProjectEditAll);
            }

        }

        #endregion
    }
}
