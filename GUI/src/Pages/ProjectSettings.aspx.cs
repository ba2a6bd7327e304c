/*
 * Shows and saves per-project visibility settings, such as which project sections are shown and
 * the default activity view. Page_Load first checks that the logged user may see the current
 * project. On the first request it loads the project from the pId query value and fills the form
 * from its settings row. BtnSaveClick copies the form into that row, or into a new one, saves it
 * and redirects back to the page with the same project id.
 */
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class ProjectSettings : BasePage
    {
        /// <summary>
        /// Not kept between requests: filled on first load for SetFormData, and filled again on
        /// save from the hidden field's id.
        /// </summary>
        ProjectSetting settings;

        protected void Page_Load(object sender, EventArgs e)
        {
			
            ProjectRepository pr = new ProjectRepository();
            if (currentProject.Id > 0)
            {
                bool userBelongsProjectById = pr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!userBelongsProjectById && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!userBelongsProjectById && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }

            }

            if (!IsPostBack)
            {


                if (!string.IsNullOrEmpty(Request.QueryString["pId"]))
                {
                    currentProject = new ProjectRepository().GetById(long.Parse(Request.QueryString["pId"]));
                    settings = pr.GetSettingByUserAndProjectId(currentProject.Id, LoggedUser.Id);
                    SetFormData();
                }
                else
                {
                    currentProject = null;
                    // Passing false avoids ending the response by aborting the thread.
                    // CompleteRequest then skips the rest of the pipeline, although the rest of
                    // this method still runs.
                    Response.Redirect("/Pages/Project.aspx", false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
            
            ManagePermissions();
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            ProjectRepository prr = new ProjectRepository();
            long? settingsId = GuiHelpers.ParseToLong(txtSettingsId.Value);
            // A null or non-positive id counts as no stored row, so a new settings row is created
            // for the current project.
            if (settingsId > 0)
            {
                settings = prr.GetSettingById(settingsId.Value);
                // The id comes from a hidden field posted by the client, so a missing row, or a
                // row that belongs to another project, is refused instead of being edited.
                if (settings == null || settings.ProjectId != currentProject.Id)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                    return;
                }
            }
            else
            {
                settings = new ProjectSetting();
                settings.ProjectId = currentProject.Id;
            }

            // These two flags are always written as false, whatever the form shows.
            settings.ActivitiesVisible = false;
            settings.BudgetVisible = chkBudget.Checked;
            settings.CalendarVisible = chkCalendar.Checked;
            settings.DemographicDataVisible = chkDeographicData.Checked;
            settings.DocumentsVisible = chkDocuments.Checked;
            settings.LocationsVisible = chkLocations.Checked;
            settings.LogframeVisible = false;
            settings.ProjectAppliedVisible = chkProjectApplied.Checked;
            settings.ProjectUsersVisible = chkUsers.Checked;
            settings.TeamMembersVisible = chkTeamMembers.Checked;
            settings.DefaultActivityView = Convert.ToInt32(rbDefaultActivitiesView.SelectedValue);
            settings.ProjectOverviewVisible = chkProjectOverview.Checked;
            settings.ReportsView = chkReports.Checked;
            settings.BudgetInAnotherCurrencyVisible = chkBudgetInAC.Checked;
            settings.RecalculatedCostsVisible = chkRecalculatedCosts.Checked;
            new GenericRepository<ProjectSetting>(LoggedUser).Save(settings);



            currentProject = new ProjectRepository().GetById(currentProject.Id);
            // ASP.NET query-string lookup is case-insensitive, so "pid" here is read back as "pId"
            // on the next load.
            Response.Redirect(Request.Url.LocalPath + "?pid=" + currentProject.Id.ToString(), false);
            Context.ApplicationInstance.CompleteRequest();


        }

        void SetFormData()
        {
            if (settings != null)
            {
                // Keeps the row id in the page so a later save updates this row. With no row, the
                // field stays unset and saving inserts a new one.
                txtSettingsId.Value = settings.Id.ToString();
                chkBudget.Checked = settings.BudgetVisible.GetValueOrDefault(false);
                chkCalendar.Checked = settings.CalendarVisible.GetValueOrDefault(false);
                chkDeographicData.Checked = settings.DemographicDataVisible.GetValueOrDefault(false);
                chkDocuments.Checked = settings.DocumentsVisible.GetValueOrDefault(false);
                chkLocations.Checked = settings.LocationsVisible.GetValueOrDefault(false);
                chkProjectApplied.Checked = settings.ProjectAppliedVisible.GetValueOrDefault(false);
                chkUsers.Checked = settings.ProjectUsersVisible.GetValueOrDefault(false);
                chkTeamMembers.Checked = settings.TeamMembersVisible.GetValueOrDefault(false);
                chkProjectOverview.Checked = settings.ProjectOverviewVisible.GetValueOrDefault(false);
                rbDefaultActivitiesView.SelectedValue = settings.DefaultActivityView.ToString();
                chkReports.Checked = settings.ReportsView.GetValueOrDefault(false);
                chkBudgetInAC.Checked = settings.BudgetInAnotherCurrencyVisible.GetValueOrDefault(false);
                chkRecalculatedCosts.Checked = settings.RecalculatedCostsVisible.GetValueOrDefault(false);
            }
        }

        void ManagePermissions()
        {
        }
    }
}
