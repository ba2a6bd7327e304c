/*
 * Shows the current project's active activities in a Telerik scheduler and enforces project access
 * rules when the page loads. Page_Load takes the project from session and redirects private or
 * external-user access by non-members to the error page. It then binds the activities to the
 * scheduler and finishes with ManagePermissions, which works out the user's role for the project
 * and checks the page's view permissions. When the scheduler's edit form is created, the
 * activity's assigned users are bound to a repeater in that form, and each repeater row shows one
 * user's name.
 */
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using GUI.Shared;
using MySql.Data.MySqlClient;
using ProjectManagement.Model.EntityDataModel;
using Telerik.Web.UI;
using ProjectManagement.Model.Constants;


namespace GUI.Pages
{
    using Resources = global::Resources.ProjectManagementUI;
    public partial class ProjectCalendar : BasePage
    {
        /// <summary>
        /// Both data-access objects are created per page instance, so every request gets fresh
        /// ones.
        /// </summary>
        private ActivityRepository repo = new ActivityRepository();
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        protected void Page_Load(object sender, EventArgs e)
        {
            Project project = (Project)Session["CurrentProject"];

            if (project != null)
            {
                //Validate Private Project 
                currentProject = project;
                // Membership decides both checks below: a non-member is refused if the project is
                // private, or if the user's global role is ExternalUser.
                bool userIsAssigned = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!userIsAssigned && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(Resources.Error_ProjectIsPrivate);
                }
                else if (!userIsAssigned && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(Resources.error_invalid_permission);
                }
            }
            // This tests currentProject rather than the session value.
            if (currentProject == null)
            {
                Utilities.IO.Logger.LogException(new Exception(Resources.error_project_pages_unavailable));
                RedirectToErrorPage(Resources.Error_ProjectMustBeSelected);
            }

            // The scheduler maps its appointment fields onto these Activity property names, so
            // renaming a property on Activity breaks the binding.
            List<Activity> proj = repo.GetAllActiveByProjectId(currentProject.Id);

            if (proj != null && proj.Count > 0)
            {
                calender.DataSource = proj;
                calender.DataDescriptionField = "Description";
                calender.DataKeyField = "Id";
                calender.DataStartField = "StartDate";
                calender.DataEndField = "EndDate";
                calender.DataSubjectField = "Name";
                calender.DataBind();
            }
            else
            {
                // With no activities, the field names are set but DataBind is not called.
                calender.DataKeyField = "a";
                calender.DataSubjectField = "a";
                calender.DataStartField = "a";
                calender.DataEndField = "a";
                calender.DataDescriptionField = "a";
            }
            // The permission check runs after binding, on every load.
            ManagePermissions();
        }

        protected void calender_AppointmentCommand(object sender, AppointmentCommandEventArgs e)
        {
        }

        protected void calender_AppointmentCancelingEdit(object sender, AppointmentCancelingEditEventArgs e)
        {

        }

        protected void calender_AppointmentDataBound(object sender, SchedulerEventArgs e)
        {
        }

        protected void calender_AppointmentDelete(object sender, AppointmentDeleteEventArgs e)
        {

        }

        protected void calender_AppointmentInsert(object sender, AppointmentInsertEventArgs e)
        {

        }

        protected void calender_AppointmentUpdate(object sender, AppointmentUpdateEventArgs e)
        {

        }

        protected void calender_AppointmentClick(object sender, SchedulerEventArgs e)
        {
        }

        protected void calender_FormCreating1(object sender, SchedulerFormCreatingEventArgs e)
        {
        }

        protected void calender_FormCreated(object sender, SchedulerFormCreatedEventArgs e)
        {

            Repeater rptUsers = e.Container.FindControl("rptUsers") as Repeater;
            Literal ltrActivity = e.Container.FindControl("ltrActivity") as Literal;
            // An appointment with no ID gives a null activity, so the repeater is left unbound.
            Activity activity = e.Appointment.ID != null ? repo.GetById((long)e.Appointment.ID) : null;

            if (activity != null && activity.ActivityUsers != null && activity.ActivityUsers.Count > 0)
            {
                var users = repo.GetAllUsersByActivityId(activity.Id);
                rptUsers.DataSource = users;
                rptUsers.DataBind();
            }
        }

        protected void rptUsers_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows are handled, because header, footer and separator rows have no
            // DataItem.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Literal ltrUserName = (Literal)e.Item.FindControl("ltrUserName");
                ActivityUser user = e.Item.DataItem as ActivityUser;

                // A user entry with no linked User shows an empty name.
                ltrUserName.Text = user.User != null ? user.User.Name : "";
            }
        }
        private void ManagePermissions()
        {
            long RoleID = 0;
            // SingleOrDefault returns null when the user has no entry for this project, and throws
            // if there is more than one entry.
            UserProject user = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            Project pro = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

            List<Permission> perm = new List<Permission>();

            // The role comes from the project membership first. A non-member who is a global Admin
            // keeps that role, and anyone else is treated as ERole.User. For example, a non-member
            // ExternalUser is checked against User permissions.
            if (user != null)
            {
                RoleID = user.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin) // global admin
                {
                    RoleID = LoggedUser.RoleId;
                }
                else
                {
                    RoleID = (long)ERole.User; // Member
                }
            }
            perm = new RolePermissionRepository().GetRolePermissions(RoleID);
            // Both permission constants are passed as one comma-joined string.
            CheckPagePermission(perm, GUI.Helpers.PermissionConstants.CalendarView + "," + GUI.Helpers.PermissionConstants.ProjectViewAll);

        }
    }
}
