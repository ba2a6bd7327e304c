/*
 * Master page for project screens. It fills the header from the project that Global stores in
 * session under "CurrentProject" when a pid is given. With no project it shows the new-project
 * title and returns early. Otherwise it shows the encoded number and name, the creation date, the
 * creator's name, the member count and the archive notice.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ProjectManagement.Model.EntityDataModel;
using Repository;

namespace GUI
{
    public partial class ProjectMaster : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["CurrentProject"] == null)
            {
                if (lblTitle != null)
                {
                    lblTitle.Text = Resources.ProjectManagementUI.UI_NewProject;
                    // Returning here skips the date, creator, count and archive fields, all of
                    // which read currentProject.
                    return;
                }
            }
            else
            {
                if (lblTitle != null)
                {
                    // HtmlEncode keeps the project number and name from being rendered as markup.
                    // Example: number "P-01" and name "Bridge" give "P-01 - Bridge".
                    lblTitle.Text = HttpUtility.HtmlEncode(((ProjectManagement.Model.EntityDataModel.Project)Session["CurrentProject"]).ProjectNumber + " - " + ((ProjectManagement.Model.EntityDataModel.Project)Session["CurrentProject"]).Name);
                }
            }

            if (ltrCreatedDate != null)
            {
                ltrCreatedDate.Text = currentProject.DateCreated.ToShortDateString();
            }
            if (currentProject != null)
            {
                // Looks up the creator by CreatedBy on every page load.
                User user = new UserRepository().GetById(currentProject.CreatedBy);
                if (ltrUser != null)
                {
                    ltrUser.Text = user.Name;
                }
            }
            if (ltrNumberOfUsers != null)
            {
                // Shows the number of UserProjects, or empty text when that collection is null.
                ltrNumberOfUsers.Text = currentProject.UserProjects != null ? currentProject.UserProjects.Count.ToString() : "";
            }

            if (divArchive != null)
            {
                if (currentProject != null && currentProject.IsArchived)
                {
                    divArchive.Visible = true;
                }
                else
                {
                    divArchive.Visible = false;
                }
            }
        }
        /// <summary>
        /// Returns the user that Login stores in session. The "as" cast yields null when the
        /// session holds another type.
        /// </summary>
        protected User LoggedUser
        {
            get
            {
                if (Session["CurrentUser"] != null)
                {
                    return Session["CurrentUser"] as User;
                }
                return null;
            }
        }

        protected ProjectManagement.Model.EntityDataModel.Project currentProject
        {
            get
            {
                if (Session["CurrentProject"] != null)
                {
                    return Session["CurrentProject"] as ProjectManagement.Model.EntityDataModel.Project;
                }
                return null;
            }
        }
    }
}
