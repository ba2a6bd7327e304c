/*
 * Lists active resources in a Telerik grid and lets the user create or edit a resource, deactivate
 * an unused one, or pick one to send back to the project resources page. On the first load it
 * binds the grid, sets the hidden id field to 0 and fills the resource-type combo in the chosen
 * language. On every request it enables buttons and grid columns from the user's role permissions.
 * The hidden txtId holds the edit state: 0 means a new resource, and selecting a row loads its
 * values and id so that Save updates that row. AddRowAction, and Save when the page was opened
 * with pId and comm, redirect to ProjectResources.aspx with the resource id, URL-encoded name and
 * type id in the query string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using System.Transactions;
using Resources;
using System.Web.UI.WebControls;
using System.Web;
using ProjectManagement.Model.Constants;

namespace GUI.CodeTables
{
    /// <summary>
    /// Web page used to display and edit list of project resources.
    /// </summary>
    public partial class ProjectResourceLists : BasePage
    {
        /// <summary>
        /// Used for resource lookups by id, for the active resource list and for the localized type
        /// list.
        /// </summary>
        private ProjectRepository repo = new ProjectRepository();
        /// <summary>
        /// Used only in Save, to reload the stored resource by name and get its id.
        /// </summary>
        private ProjectResourcesRepository repoPR = new ProjectResourcesRepository();
        /// <summary>
        /// Entity context read only by ManagePermissions to find the user's project role.
        /// </summary>
        ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Loads the grid and combos on first request and applies permissions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Grid, id and combo are set only on the first request; on postbacks the controls keep
            // their posted values, and calling RefreshGrid here would clear the form through
            // ClearFields.
            if (!IsPostBack)
            {
                RefreshGrid();
                txtId.Text = 0.ToString();
                RefreshCombos();
            }
                        
            // Runs on every request, postbacks included, so button and column states are
            // recomputed each time.
            ManagePermissions();
        }

        /// <summary>
        /// Event handler for grid events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdProjectResources_ItemCommand(object sender, GridCommandEventArgs e)
        {
            var item = e.Item as GridDataItem;
            if (item != null)
            {
                // Reads the row's "Id" data key and casts it to long, so the key must be stored as
                // a long.
                var id = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                //delete record ?
                if (e.CommandName == "Delete")
                {
                    // This local repo hides the ProjectRepository field inside this branch, so the
                    // usage counts and the deactivation go to ProjectResourcesRepository.
                    ProjectResourcesRepository repo = new ProjectResourcesRepository();
                    int _inActivities = repo.GetResourceInActivities(id);
                    int _inProject = repo.GetProjectResourceByIdForDelete(id);

                    // The resource is deactivated, not removed, and only when both usage counts
                    // are zero; for example, counts of 0 and 2 show the cannot-delete popup
                    // instead.
                    if (_inActivities == 0 && _inProject == 0)
                    {
                        repo.DeactivateResource(id);
                    }
                    else
                    {
                        ShowPopup(ProjectManagementUI.Common_ResourceCannotBeDeleted, false);
                    }
                    // The grid is rebound whether or not the deactivation ran, which also clears
                    // the input fields.
                    RefreshGrid();
                    return;
                }

                else if (e.CommandName == "AddRowAction")
                {

                    var gridEditFormItem = e.Item as GridDataItem;
                    if (gridEditFormItem != null)
                    {
                        var val = gridEditFormItem.GetDataKeyValue("Id").ToString();
                        // Here repo is the ProjectRepository field again, because the local one
                        // exists only in the Delete branch.
                        Resource resource = repo.GetResourceById(Convert.ToInt64(val));

                        // The pid passed back comes from the request's pId query value, not from
                        // currentProject.
                        var returnUrl = getVirtualPath() + "/Pages/ProjectResources.aspx?pid=" + Request.QueryString["pId"] + "&addedResourceId=" + val + "&addedResourceName=" + HttpUtility.UrlEncode(resource.ResourceName) + "&addedResourceTypeId=" + resource.ResourceTypeId;
                        // Redirect with false, followed by CompleteRequest, ends the request
                        // without aborting the thread.
                        Response.Redirect(returnUrl, false);
                        Context.ApplicationInstance.CompleteRequest();
                    }
                    
                }
                else
                {
                    //Show details 
                    var resType = new GenericRepository<Resource>(LoggedUser).GetById(id);
                    // Any other command loads the row into the form; setting txtId makes the next
                    // Save update this record instead of creating one.
                    if (resType != null)
                    {
                        txtResource.Text = resType.ResourceName;
                        txtResourceDescription.Text = resType.ResourceDescription;
                        ddlResourceType.SelectedValue = resType.ResourceTypeId.ToString();
                        txtId.Text = resType.Id.ToString();
                        txtResource.Focus();
                    }
                }

            }
        }
        protected void grdProjectResources_ItemDataBound(object sender, GridItemEventArgs e)
        {
            GridDataItem item = e.Item as GridDataItem;
            if (item != null)
            {
                LinkButton hyperColumn = item["AddColumn"].Controls[0] as LinkButton;
                if (hyperColumn != null)
                {
                    //Construct add link
                    var val = item["ResourceNameColumn"].Text;
                    var val_resourcetype = item["ResourceTypeColumn"].Text;

                    var id = item.GetDataKeyValue("Id") != null ? item.GetDataKeyValue("Id").ToString() : null;
                    // An empty grid cell's Text arrives as the "&nbsp;" entity, so it is mapped
                    // back to an empty string.
                    if (val == "&nbsp;")
                    {
                        val = "";
                    }
                    if (val_resourcetype == "&nbsp;")
                    {
                        val_resourcetype = "";
                    }

                    // Of the values read above, only the tooltip is applied to the add link.
                    hyperColumn.ToolTip = ProjectManagementUI.Common_AddResdorceTollTip;
                }
            }
        }
        /// <summary>
        /// Loads the predifined values for GUI controls(drop downs, list boxes)
        /// </summary>
        private void RefreshCombos()
        {
            //adaugat limba implicita
            String lang = "";
            // A language stored in the session wins, and the language dropdown is then disabled so
            // the combo's language stays fixed.
            if (Session["lang"] != null)
            {
                DropDownList d = LanguageBox.FindControl("ddlLanguage") as DropDownList;
                lang = Session["lang"].ToString();
                d.Enabled = false;
            }
            else
            {
                DropDownList d = LanguageBox.FindControl("ddlLanguage") as DropDownList;
                // With no session language and a hidden dropdown, lang stays empty when it is
                // passed to GetAllActiveResourceType.
                if (d.Visible == true)
                {
                    lang = d.SelectedValue;
                    d.Enabled = false;
                }
            }
            List<ResourceTypeLocalized> resTypeLocalizedList = repo.GetAllActiveResourceType(lang);

            // The combo uses ParentId as the item value and Name as the text, so SelectedValue is
            // later parsed as the resource type id.
            GuiHelpers.SetTelerikComboData(ddlResourceType, resTypeLocalizedList, true, "ParentId", "Name", false, "");
        }

        /// <summary>
        /// Event handler for "Save" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // txtId is 0 for a new entry; when the lookup returns null, a new Resource is built
            // further down.
            long id = long.Parse(txtId.Text);
            Resource resourceType = repo.GetResourceById(id);

            string lang = "";
            if (Session["lang"] != null)
            {
                lang = Session["lang"].ToString();
            }
            // Unlike RefreshCombos, a visible language dropdown overrides the session language
            // here.
            DropDownList d = LanguageBox.FindControl("ddlLanguage") as DropDownList;
            if (d.Visible == true)
            {
                lang = d.SelectedValue;
            }

            // Saving is allowed when the name does not yet exist for the current project, or when
            // an existing record keeps its own name; for example, editing "Crane" and leaving the
            // name as "Crane" passes, but renaming it to another existing name shows the
            // already-added popup.
            if (!new ProjectResourcesRepository().GetResourceExists(currentProject.Id, txtResource.Text) || (resourceType != null && resourceType.ResourceName == txtResource.Text))
            {
                if (resourceType == null)
                    resourceType = new Resource();

                resourceType.ResourceName = txtResource.Text;
                resourceType.ResourceTypeId = Convert.ToInt64(ddlResourceType.SelectedValue);
                resourceType.ResourceDescription = txtResourceDescription.Text;
                // The creation date and creator are overwritten on every save, edits included, and
                // clearing DeactivationDate marks the record active.
                resourceType.DateCreated = DateTime.Now;
                resourceType.CreatedBy = LoggedUser.Id;
                resourceType.DeactivationDate = null;

                // Saving and reloading by name share one transaction, which is committed only
                // after both succeed.
                using (TransactionScope t = new TransactionScope())
                {
                    try
                    {
                        new GenericRepository<Resource>(LoggedUser).Save(resourceType);
                        //get current inserted resources
                        Resource insertedRes = repoPR.GetResourceByName(currentProject.Id, txtResource.Text, lang);
                        // The reload by project, name and language supplies the stored row's id
                        // for the redirect below.
                        t.Complete();

                        //if added for project, back to project page and populate values
                        long addedResourceId = insertedRes.Id;
                        // The page redirects only when it was opened with both pId and comm;
                        // otherwise it stays and the grid is refreshed.
                        if (!string.IsNullOrEmpty(Request.QueryString["pId"]) && !string.IsNullOrEmpty(Request.QueryString["comm"]))
                        {

                            var returnUrl = getVirtualPath() + "/Pages/ProjectResources.aspx?pid=" + Request.QueryString["pId"] +
                                "&addedResourceId=" + addedResourceId.ToString() + "&addedResourceName=" + HttpUtility.UrlEncode(resourceType.ResourceName) +
                                "&addedResourceTypeId=" + resourceType.ResourceTypeId;
                           
                            Response.Redirect(returnUrl, false);
                            Context.ApplicationInstance.CompleteRequest();


                        }

                    }
                    catch (Exception)
                    {
                        // Any exception from the save or the reload leaves the scope uncompleted,
                        // so the transaction is not committed, and an error popup is shown.
                        t.Dispose();
                        ShowPopup(ProjectManagementUI.Common_SaveError, true);
                    }
                }
            }
            else
            {
                ShowPopup(ProjectManagementUI.Error_ResourceAlreadyAdded, false);
            }

            // Still reached after a redirect, because Redirect with false does not stop execution
            // of this method.
            RefreshGrid();
        }

        /// <summary>
        /// Event handler for "New" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            txtResource.Text = string.Empty;
            txtId.Text = 0.ToString();
            txtResourceDescription.Text = string.Empty;
            // Index 0 selects the first entry of the resource type combo.
            ddlResourceType.SelectedIndex = 0;
            RefreshGrid();
        }


        protected void BtnCancelClick(object sender, EventArgs e)
        {
            // Returns to the resources page of the current project without saving the form.
            Response.Redirect(getVirtualPath() + "/Pages/ProjectResources.aspx?pid=" + currentProject.Id, false);
        }

        /// <summary>
        /// Binds grid to resources list
        /// </summary>
        private void RefreshGrid()
        {
            // If the repository returns null, the grid and the input fields are left as they were.
            List<Resource> recTypeList = repo.GetAllActiveResource();
            if (recTypeList != null)
            {
                grdProjectResources.DataSource = recTypeList;
                grdProjectResources.DataBind();

                // Clears the name, id and type, but the description field keeps its text.
                ClearFields();
            }
        }

        /// <summary>
        /// Clears contents of input fields
        /// </summary>
        private void ClearFields()
        {
            txtResource.Text = string.Empty;
            txtId.Text = 0.ToString();
            ddlResourceType.SelectedIndex = 0;
        }

        /// <summary>
        /// Sets the visibility of buttons according to user permissions 
        /// </summary>
        private void ManagePermissions()
        {
            long roleID = 0;
            //based on logged user's role, retrieve his permissions
            var userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> userPermissions = new List<Permission>();

            //aici e un SELECT DIN USERPROJECT WHERE
            if (userProject != null)
            {
                roleID = userProject.RoleId;
            }
            else
            {
                // nu e Real System Administrator ci e admin proiect
                if (LoggedUser.RoleId== 1)
                {
                    roleID = LoggedUser.RoleId;
                }
                else
                    roleID = (long)ERole.User; //last changed value from 5 - Fieldworker to 4 - User
            }

            RolePermissionRepository rolePerRepo = new RolePermissionRepository();
            userPermissions = rolePerRepo.GetRolePermissions(roleID);

            // The required permissions are passed to GuiHelpers as one comma-separated string.
            btnSave.Enabled = GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew+ ","+PermissionConstants.ProjectResourceAdd+ "," + PermissionConstants.ProjectResourceEdit);
            if (!string.IsNullOrEmpty(Request.QueryString["comm"]))
            {
                btnSave.Enabled = GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew + "," + PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit);
            }
            btnNew.Enabled = GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew + "," + PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit);
            if (!string.IsNullOrEmpty(Request.QueryString["comm"]))
            {
                btnNew.Enabled = GuiHelpers.UserHasPermissions(userPermissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew + "," + PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit);
            }
            // The permission lists differ between these two calls on DeleteColumn, and the state
            // set by the second call is the one that remains.
            GuiHelpers.SetGridColumnState(grdProjectResources.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, userPermissions, PermissionConstants.ProjectResourceDelete + "," + PermissionConstants.ProjectResourceEdit);
            GuiHelpers.SetGridColumnState(grdProjectResources.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, userPermissions, PermissionConstants.AdministrationCodeTablesDelete + "," + PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit);
            GuiHelpers.SetGridColumnState(grdProjectResources.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, userPermissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew + "," + PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit);
            // Page-level access is checked against the add, edit and code-tables view permissions.
            CheckPagePermission(userPermissions, PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit + "," + PermissionConstants.AdministrationCodeTablesView);
        }
    }
}
