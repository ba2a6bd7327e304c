/*
 * Lists resources from GetAllActiveResource in a grid and lets the user load one into the form,
 * save it with a type chosen from a language-specific combo, or pass it to DeactivateResource.
 * txtId holds 0 for a new resource or the loaded resource's id. Save rejects a name that
 * GetResourceExists reports for the current project, unless it is the loaded resource's own
 * unchanged name. Permissions come from the user's role on the current project. When the query
 * string carries both pId and comm, a successful save redirects to that project's resources page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Utilities;

using Telerik.Web.UI;
using GUI.Controls;

namespace GUI.CodeTables
{
    public partial class ProjectResourceList : BasePage
    {
        private ProjectRepository repo = new ProjectRepository();
        /// <summary>
        /// This context lives for the page's lifetime and is used only in ManagePermissions, for
        /// the role and project lookups.
        /// </summary>
        ProjectManagementEntities entities = new ProjectManagementEntities();

        /// <summary>
        /// The language drop-down is disabled but left visible, so btnSave_Click still reads its
        /// selected value.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                RefreshGrid();
                txtId.Text = 0.ToString();
                RefreshCombos();

                var ddlLanguage = (DropDownList)LanguageBox.FindControl("ddlLanguage");
                ddlLanguage.Enabled = false;


            }
            ManagePermissions();
        }

        #region Events
        protected void grdProjectResources_ItemCommand(object sender, GridCommandEventArgs e)
        {
            var dataItem = e.Item as GridDataItem;

            if (dataItem != null)
            {
                var resourceId = (long)(dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Id"];

                // DeactivateResource is called only when both counts are zero: the resource is in
                // no activities, and GetProjectResourceByIdForDelete reports no use. Otherwise the
                // cannot-be-deleted popup is shown. The grid rebinds in both cases.
                if (e.CommandName == "Delete")
                {
                    ProjectResourcesRepository pr = new ProjectResourcesRepository();
                    int check_resource_in_act = pr.GetResourceInActivities(resourceId);
                    int check_resource_used = pr.GetProjectResourceByIdForDelete(resourceId);
                    if (check_resource_in_act == 0 && check_resource_used==0)
                    {
                        pr.DeactivateResource(resourceId);
                    }
                    else
                    {
                        this.ShowPopup(Resources.ProjectManagementUI.Common_ResourceCannotBeDeleted, false);
                    }
                    RefreshGrid();
                    return;
                }

            
                var resource = new GenericRepository<Resource>(LoggedUser).GetById(resourceId);
                if (resource != null)
                {
                    txtResource.Text = resource.ResourceName;
                    txtResourceDescription.Text = resource.ResourceDescription;
                    // The combo's items are built in RefreshCombos with the "ParentId" field name,
                    // so ResourceTypeId is matched against those values.
                    ddlResourceType.SelectedValue = resource.ResourceTypeId.ToString();
                    txtId.Text = resource.Id.ToString();
                    txtResource.Focus();

                }
            }

          
        }

        /// <summary>
        /// Here the session language wins, and the visible drop-down is used only when the session
        /// has none. btnSave_Click does the reverse: a visible drop-down overrides the session
        /// there. If neither gives a language, an empty string is passed on.
        /// </summary>
        private void RefreshCombos()
        {
            ddlResourceType.DataSource = null;
            
            var language = "";
            if (Session["lang"] != null)
            {
                language = Session["lang"].ToString();
            }
            else
            {
                var ddlLanguage = (DropDownList)LanguageBox.FindControl("ddlLanguage");
                if (ddlLanguage.Visible)
                {
                    language = ddlLanguage.SelectedValue;
                }
            }

         

            var resourseTypes = repo.GetAllActiveResourceType(language);

            GuiHelpers.SetTelerikComboData(ddlResourceType, resourseTypes, true, "ParentId", "Name", false, "");
        }


        protected void btnSave_Click(object sender, EventArgs e)
        {
            var resourceId = long.Parse(txtId.Text);
            var resource = repo.GetResourceById(resourceId);

            var language = "";
            if (Session["lang"] != null)
            {
                language = Session["lang"].ToString();
            }

            var ddlLanguage = (DropDownList)LanguageBox.FindControl("ddlLanguage");
            if (ddlLanguage.Visible)
            {
                language = ddlLanguage.SelectedValue;
            }
            var projectRepo = new ProjectResourcesRepository();
           // The save goes ahead when GetResourceExists returns false, or when the loaded resource
           // already has exactly this name. Editing "Crane" and keeping that name passes; renaming
           // it to an existing "Truck" shows the already-added popup.
           bool exist= projectRepo.GetResourceExists(currentProject.Id, txtResource.Text);
           if (!exist || (resource != null && resource.ResourceName == txtResource.Text))
           {
               if (resource == null)
               {
                   resource = new Resource();
               }

               resource.ResourceName = txtResource.Text;
               resource.ResourceDescription = txtResourceDescription.Text;
               resource.ResourceTypeId = Convert.ToInt64(ddlResourceType.SelectedValue);
               // DateCreated and CreatedBy are overwritten on every save, edits included, and
               // DeactivationDate is set to null.
               resource.DateCreated = DateTime.Now;
               resource.CreatedBy = LoggedUser.Id;
               resource.DeactivationDate = null;


               using (var transaction = new TransactionScope())
               {
                   try
                   {

                       var resRepo = new GenericRepository<Resource>(LoggedUser);
                       resRepo.Save(resource);

                       transaction.Complete();


                       //if the redirect should happen
                       if (!string.IsNullOrEmpty(Request.QueryString["pId"]) &&
                          !string.IsNullOrEmpty(Request.QueryString["comm"]))
                       {
                           // Redirect with false does not end the response. CompleteRequest skips
                           // the remaining pipeline, but this handler still runs on, so
                           // RefreshGrid below executes before the redirect reaches the browser.
                           Response.Redirect(getVirtualPath()+ "/Pages/ProjectResources.aspx?pid=" +
                                                    Request.QueryString["pId"], false);
                           Context.ApplicationInstance.CompleteRequest();
                         
                       }

                   
                   }
                   catch (Exception ex)
                   {

                       transaction.Dispose();
                       ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                   }
               }

           }
           else
           {
               ShowPopup(Resources.ProjectManagementUI.Error_ResourceAlreadyAdded, false);
           }

            // This line is reached after success, a failed save and the duplicate-name popup
            // alike, so the form is cleared in every case.
            RefreshGrid();

        }

        protected void btnNew_Click(object sender, EventArgs e)
        {

            txtResource.Text = string.Empty;
            txtId.Text = 0.ToString();
            txtResourceDescription.Text = string.Empty;
            ddlResourceType.SelectedIndex = 0;
            RefreshGrid();

        }

        #endregion



        #region Helper
        private void RefreshGrid()
        {
            var resources = repo.GetAllActiveResource();

            if (resources != null)
            {
                grdProjectResources.DataSource = resources;
                grdProjectResources.DataBind();
                ClearFields();

            }
        }


        /// <summary>
        /// The description box is not reset here. btnNew_Click clears it itself, so after a save or
        /// delete the old description stays.
        /// </summary>
        private void ClearFields()
        {
            txtResource.Text = string.Empty;
            txtId.Text = 0.ToString();
            ddlResourceType.SelectedIndex = 0;

        }
        #endregion

        #region ComponentSettings

        /// <summary>
        /// The role comes from the user's UserProjects row for the current project. Without such a
        /// row, an administrator keeps their own role and anyone else gets the consultant role.
        /// SingleOrDefault throws if more than one row matches. The role's permissions go into a
        /// local list that hides the inherited Permissions in this method, so every control state
        /// below follows the project role.
        /// </summary>
        private void ManagePermissions()
        {

            long roleId = 0;
            var userproject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
             var pro = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> Permissions = new List<Permission>();
            if (userproject != null)
            {
                roleId = userproject.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)UserRoleType.Administrator)
                {
                    roleId = LoggedUser.RoleId;
                }
                else
                {
                    roleId = (long)UserRoleType.Consultant;

                }

            }

            Permissions = new RolePermissionRepository().GetRolePermissions(roleId);

            // Save and New are enabled from one comma-joined list of code-table edit and new and
            // project resource add and edit permissions.
            btnSave.Enabled = GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew + "," + PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit);
            if (!string.IsNullOrEmpty(Request.QueryString["comm"]))
            {
                btnSave.Enabled = GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew + "," + PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit);
            }



            btnNew.Enabled = GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew + "," + PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit);
            if (!string.IsNullOrEmpty(Request.QueryString["comm"]))
            {
                btnNew.Enabled = GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew + "," + PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit);
            }

           GuiHelpers.SetGridColumnState(grdProjectResources.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, Permissions, PermissionConstants.ProjectResourceDelete + "," + PermissionConstants.ProjectResourceEdit);

           GuiHelpers.SetGridColumnState(grdProjectResources.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesDelete + "," + PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit);

             GuiHelpers.SetGridColumnState(grdProjectResources.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew + "," + PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit);

             // The page check gets its own list: project resource add and edit plus code-table
             // view.
             CheckPagePermission(Permissions, PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit + "," + PermissionConstants.AdministrationCodeTablesView);

        }
        #endregion

        /// <summary>
        /// The project is read from the session key "CurrentProject", and the user is redirected to
        /// its resources page. If the session lacks it, currentProject1 is null and reading Id
        /// throws NullReferenceException.
        /// </summary>
        protected void BtnCancelClick(object sender,EventArgs e)
        {
            Project currentProject1=(Project)Session["CurrentProject"];
            Response.Redirect("~/Pages/ProjectResources.aspx?pid=" + currentProject1.Id.ToString());
        }


    }
}
