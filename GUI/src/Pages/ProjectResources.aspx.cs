/*
 * Manages the resources assigned to the project held in session. It lists them in a grid with
 * their real amounts, edits one through a form, saves it as a new or updated projectresource row,
 * and deletes rows that no activity uses. Page_Load reloads the project by its session id, checks
 * access, fills the form on first load, then rebinds the grid and applies permissions on every
 * request. Hidden fields carry the form's state between postbacks: hdnId holds the projectresource
 * row id (0 means new), hdnProjectResourceId the chosen resource, and hdnTipResursa its type. Grid
 * Select fills these fields, and ClearFormData and removing an autocomplete entry reset them to
 * "0".
 */
using GUI.Helpers;
using GUI.Shared;
using Newtonsoft.Json;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Transactions;
using Telerik.Web.UI;
using Utilities.IO;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class ProjectResources : BasePage
    {
        private ProjectRepository repo = new ProjectRepository();
        private ProjectResourcesRepository repoPR = new ProjectResourcesRepository();
        /// <summary>
        /// Used only by ManagePermissions, which queries UserProjects and Projects directly.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        /// <summary>
        /// Comes from Session["lang"] and stays "" when that is unset. It is passed to the
        /// localized repository queries and decides how BtnSaveClick parses numbers.
        /// </summary>
        private string language = "";

        private Project _currentProject = null;
        protected Project currentProject
        {
            // The session wins. With nothing in session, the getter returns a cached instance and
            // creates an empty Project with Id 0 on first read, so callers receive a Project
            // rather than null.
            get
            {
                if (Session["CurrentProject"] != null)
                {
                    this._currentProject = Session["CurrentProject"] as Project;
                    return this._currentProject;
                }
                else
                {
                    return _currentProject ?? (_currentProject = new Project());
                }
            }
            set
            {
                // Assigning null clears both the session and the backing field, so the next read
                // yields a fresh empty Project.
                Session["CurrentProject"] = value;
                this._currentProject = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["lang"] != null)
            {
                language = Session["lang"].ToString();
            }

            Project s = currentProject;
            // Id above 0 means a project was chosen. It is reloaded from the repository on every
            // request, so the session copy is refreshed before access is checked.
            if (s.Id > 0L)
            {
                currentProject = repo.GetById(s.Id);
                bool userBelongsProjectById = repo.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                // A non-member is refused for a private project, and an external user is refused
                // for any project they do not belong to. Other non-members may view a public
                // project.
                if (!userBelongsProjectById && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!userBelongsProjectById && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                }

            }

            if (!this.Page.IsPostBack)
            {
                if (s.Id > 0)
                {
                    currentProject = new ProjectRepository().GetById(s.Id);
                }
                else
                {
                    // Redirect with false does not stop this method, so the code below still runs.
                    // The getter then supplies an empty project, and hdnProjectId becomes "0".
                    currentProject = null;
                    Response.Redirect("/Pages/Project.aspx", false);
                    Context.ApplicationInstance.CompleteRequest();
                }

                RefreshCombos();

                hdnProjectId.Value = currentProject.Id.ToString();
                hdnProjectResourceId.Value = "0";
                hdnTipResursa.Value = "0";
                hdnId.Value = "0";
                txtCosts.Text = "0";
                txtPlanedAmount.Text = "0";
                txtPlanedAmount.ReadOnly = false;
                // When the query string carries addedResourceId, that resource is preselected the
                // same way radResourceAutocomplete_EntryAdded does. Any failure is swallowed and
                // the form keeps its zero defaults.
                if (!string.IsNullOrEmpty(Request.QueryString["addedResourceId"]) && long.TryParse(Request.QueryString["addedResourceId"], out long addedResourceIdForAutocomplete))
                {
                    try
                    {
                        var resource = repoPR.GetResourceById(addedResourceIdForAutocomplete);
                        if (resource != null && resource.Id > 0)
                        {
                            radResourceAutocomplete.Entries.Clear();
                            radResourceAutocomplete.Entries.Add(new Telerik.Web.UI.AutoCompleteBoxEntry(resource.ResourceName, resource.Id.ToString()));
                            hdnProjectResourceId.Value = resource.Id.ToString();
                            var t = repo.GetResourceTypeByIdLocalized(language, Convert.ToInt64(resource.ResourceTypeId.ToString()));
                            txtResourceType.Text = t.Name;
                            // The hidden type field takes the localized type's ParentId, not its
                            // own id.
                            hdnTipResursa.Value = t.ParentId.ToString();
                            ddlValueList.Focus();
                        }
                    }
                    catch { }
                }
            }
            // These run on postbacks too, so the grid and the button states reflect every save and
            // delete.
            RefreshGrid();
            ManagePermissions();
        }

        protected void grdProjectResourcestemCommand(object source, GridCommandEventArgs e)
        {
            GridDataItem item = e.Item as GridDataItem;

            if (item != null)
            {
                // The grid's data key "Id" is the projectresource row id, cast directly to long.
                Hashtable key = (Hashtable)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex];
                long IdResource = (long)key["Id"];
                if (e.CommandName == "Delete")
                {
                    ProjectResourcesRepository rpr = new ProjectResourcesRepository();
                    // Deletion goes ahead only when GetResourceInActivities returns 0; otherwise
                    // the user gets a popup and the row is kept.
                    if (rpr.GetResourceInActivities(IdResource) == 0)
                    {
                        rpr.DeleteProjectResource(IdResource);
                    }
                    else
                    {
                        ShowPopup(Resources.ProjectManagementUI.Common_ResourceCannotBeDeleted, false);
                    }
                    RefreshGrid();
                    return;
                }
                else if (e.CommandName == "Select")
                {
                    radResourceAutocomplete.Entries.Clear();
                    // Loads the selected row and copies it into the form. Setting hdnId to the row
                    // id makes BtnSaveClick take its update branch.
                    ProjectResourceType prt = repo.GetActiveResourceById(language, currentProject.Id, IdResource);

                    if (prt != null && prt.id > 0)
                    {
                        radResourceAutocomplete.Entries.Add(new Telerik.Web.UI.AutoCompleteBoxEntry(prt.resourcename, prt.id.ToString()));

                    }
                    hdnProjectId.Value = prt.projectid.ToString();
                    txtCosts.Value = (double?)prt.cost;
                    txtResourceType.Text = prt.resourcetypenamelocalized;

                    ddlValueList.SelectedValue = prt.value.ToString();
                    txtPlanedAmount.Value = (double?)prt.PlanedAmount;
                    // Planned amount is locked while an existing row is edited. ClearFormData
                    // unlocks it again.
                    txtPlanedAmount.ReadOnly = true;

                    hdnProjectResourceId.Value = prt.resourceid.ToString();
                    hdnTipResursa.Value = prt.resourcetypeid.ToString();
                    hdnId.Value = prt.id.ToString();
                }
            }
        }

        protected void BtnNewClick(object source, EventArgs e)
        {
            ClearFormData();
        }

        void RefreshGrid()
        {
            if (currentProject != null)
            {
                var prtes = repo.GetActiveResourceByProjectId(language, currentProject.Id);
                foreach (ProjectResourceType prtr in prtes)
                {
                   // RealAmount is not stored on the row. It is computed per row from activities,
                   // and null becomes 0.
                   prtr.RealAmount= repo.GetAllActiveResourcesForActivityAmmount(prtr.projectid, prtr.id).GetValueOrDefault();

                }
                grdProjectResources.DataSource = prtes;
                grdProjectResources.DataBind();
            }
        }

        protected void BtnExcelClick(object sender, System.EventArgs e)
        {
            ExportExcel(grdProjectResources, "Resours list for project " + currentProject.Name, true);
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            ProjectResourcesRepository repo = new ProjectResourcesRepository();
            // A cleared amount counts as 0, the value the form starts with.
            txtCosts.Value = txtCosts.Value ?? 0;
            txtPlanedAmount.Value = txtPlanedAmount.Value ?? 0;

            // The body reads only the hidden fields and controls, not the entry. With no entries
            // nothing is saved, but the form is still cleared.
            foreach (AutoCompleteBoxEntry entry in radResourceAutocomplete.Entries)
            {
                long IdPr = long.Parse(hdnId.Value);
                projectresource checkifEntityExists = repo.GetProjectResourceById(IdPr);
                bool exists = false;
                IEnumerable<projectresource> prs = repo.GetProjectResourceByProjectId(currentProject.Id);
                foreach (projectresource pr in prs)
                {
                    // exists turns true when the chosen resource is already on any row of this
                    // project.
                    if (hdnProjectResourceId.Value == pr.ResourceId.ToString())
                    {
                        exists = true;
                    }
                }
                // The new-row case needs a resource not yet on the project, no row found for
                // hdnId, and hdnId "0". The update case needs all three the other way round. Any
                // other mix, such as picking resource 42 for a new row while 42 is already on the
                // project, shows the already-added message.
                if (!exists && checkifEntityExists == null && hdnId.Value == "0")
                {
                    // A new row with planned amount 0 first asks for confirmation through
                    // RadConfirm and its client callback confirmCallBackFn. Returning here skips
                    // ClearFormData, so the form keeps its values. Saving proceeds once
                    // hdnSavePitanje holds "Moze".
                    if (hdnSavePitanje.Value != "Moze")
                    {
                        var value = txtPlanedAmount.Value;
                        if (decimal.Parse(value.ToString()) == decimal.Zero)
                        {
                            RadWindowManager1.RadConfirm(Resources.ProjectManagementUI.Common_SaveConfirm, "confirmCallBackFn", 300, 200, null, Resources.ProjectManagementUI.Common_Saving);
                            return;
                        }
                    }
                    if (hdnSavePitanje.Value == "Moze" || decimal.Parse(txtPlanedAmount.Value.ToString()) != decimal.Zero)
                    {
                        projectresource pr = new projectresource();

                        pr.ProjectId = currentProject.Id;
                        pr.ResourceId = long.Parse(hdnProjectResourceId.Value);
                        pr.ResourceTypeId = long.Parse(hdnTipResursa.Value);

                        pr.ValueProjectResource = Convert.ToInt64(ddlValueList.SelectedValue.ToString());

                        // For "en", "ena" and "de" the value text is parsed with "." as decimal
                        // separator. Other languages first turn ',' into '.', so "12,5" becomes
                        // "12.5" and parses as 12.5.
                        if (language == "en" || language == "ena" || language == "de")
                        {
                            NumberFormatInfo nfi = new NumberFormatInfo() { NumberDecimalSeparator = "." };
                            pr.Cost = decimal.Parse(txtCosts.Value.ToString(), nfi);
                            pr.PlanedAmount = decimal.Parse(txtPlanedAmount.Value.ToString(), nfi);
                        }
                        else
                        {
                            NumberFormatInfo nf = new NumberFormatInfo() { NumberDecimalSeparator = "." };
                            pr.Cost = decimal.Parse(txtCosts.Value.ToString().Replace(',', '.'), nf);
                            pr.PlanedAmount = decimal.Parse(txtPlanedAmount.Value.ToString().Replace(',', '.'), nf);
                        }

                        pr.CreatedBy = this.LoggedUser.Id;
                        pr.DateCreated = DateTime.Now;
                        // The save runs in a TransactionScope that is completed only after Save
                        // succeeds. On an exception the user sees an error popup and the exception
                        // is logged.
                        using (TransactionScope scope = new TransactionScope())
                        {
                            try
                            {
                                new GenericRepository<projectresource>(LoggedUser).Save(pr);
                                ShowPopup(ProjectManagementUI.Common_SaveSuccess, false);
                                scope.Complete();
                            }
                            catch (Exception ex)
                            {
                                scope.Dispose();
                                ShowPopup(ProjectManagementUI.Common_SaveError, true);
                                
                                Logger.LogException(ex);
                            }
                        }
                    }
                }
                else if (exists == true && checkifEntityExists != null && hdnId.Value != "0")
                {
                    checkifEntityExists.ProjectId = currentProject.Id;
                    checkifEntityExists.ResourceId = long.Parse(hdnProjectResourceId.Value);
                    checkifEntityExists.ResourceTypeId = long.Parse(hdnTipResursa.Value);

                    checkifEntityExists.ValueProjectResource = Convert.ToInt64(ddlValueList.SelectedValue.ToString());

                    if (language == "en" || language == "ena" || language == "de")
                    {
                        NumberFormatInfo nfi = new NumberFormatInfo() { NumberDecimalSeparator = "." };

                        // Here cost is parsed from the control's Text, while the new-row branch
                        // uses its Value.
                        checkifEntityExists.Cost = decimal.Parse(((RadInputControl)txtCosts).Text, nfi);
                        checkifEntityExists.PlanedAmount = decimal.Parse(txtPlanedAmount.Value.ToString(), nfi);
                    }
                    else
                    {
                        NumberFormatInfo nfi = new NumberFormatInfo() { NumberDecimalSeparator = "." };

                        checkifEntityExists.Cost = decimal.Parse(((RadInputControl)txtCosts).Text.Replace(',', '.'), nfi);
                        checkifEntityExists.PlanedAmount = decimal.Parse(txtPlanedAmount.Value.ToString().Replace(',', '.'), nfi);
                    }
                    
                    using (TransactionScope scope = new TransactionScope())
                    {
                        try
                        {
                            new GenericRepository<projectresource>(LoggedUser).Save(checkifEntityExists);
                            ShowPopup(ProjectManagementUI.Common_SaveSuccess, false);
                            scope.Complete();
                        }
                        catch (Exception ex)
                        {
                            scope.Dispose();
                            ShowPopup(ProjectManagementUI.Common_SaveError, true);
                            
                            Logger.LogException(ex);
                        }
                    }
                }
                else
                {
                    ShowPopup(ProjectManagementUI.Error_ResourceAlreadyAddedActivity, false);
                }
            }
            // The form is reset to new-row state and the grid is rebound after every path that
            // does not return early.
            ClearFormData();
            RefreshGrid();
        }

        protected void BtnAddClick(object source, EventArgs e)
        {
            // Redirect with false plus CompleteRequest ends the request without aborting the
            // thread. The target page gets the project id as pid and comm=1.
            Response.Redirect(getVirtualPath() + "/CodeTables/ProjectResourceLists.aspx?pid=" + currentProject.Id + "&comm=1", false);
            Context.ApplicationInstance.CompleteRequest();

        }

        void ClearFormData()
        {
            // These values match the defaults set on first load, so the next save is treated as a
            // new row.
            ddlValueList.SelectedIndex = 0;
            txtCosts.Value = 0.00;
            txtPlanedAmount.Value = 0.00;
            radResourceAutocomplete.Entries.Clear();
            txtResourceType.Text = string.Empty;
            hdnProjectResourceId.Value = "0";
            hdnTipResursa.Value = "0";
            hdnId.Value = "0";
            hdnProjectId.Value = currentProject.Id.ToString();
            txtPlanedAmount.ReadOnly = false;
        }

        void RefreshCombos()
        {
            string language = Session["lang"] != null ? Session["lang"].ToString() : "";
            List<ResourceMesurmentUnit> sd = repo.GetAllResourceMesurmentUnit();

            // Fills the unit dropdown with measurement units, using Id as the item value and Name
            // as its text.
            GuiHelpers.SetTelerikComboData(ddlValueList, sd, true, "Id", "Name", false, "");
        }

        void ManagePermissions()
        {
            long roleId = 0;

            UserProject planOwnToUsers = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            Project proj = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

            List<ProjectManagement.Model.EntityDataModel.Permission> permissions = new List<ProjectManagement.Model.EntityDataModel.Permission>();

            // The effective role is the user's role in this project, unless they are an admin, who
            // keeps the global admin role. Non-members who are not admins are treated as
            // ERole.User.
            if (planOwnToUsers != null && LoggedUser.RoleId != (long)ERole.Admin)
            {
                roleId = planOwnToUsers.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                roleId = LoggedUser.RoleId;
            }
            else
            {
                roleId = (long)ERole.User;
            }


            permissions = new RolePermissionRepository().GetRolePermissions(roleId);
            // Permission names are passed as a comma-joined list. Save checks add and edit, and
            // the delete column checks delete and edit.
            btnSave.Enabled =
                GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectResourceAdd + "," + PermissionConstants.ProjectResourceEdit);
            btnAddResource.Enabled =
                GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectResourceAdd);
            GridButtonColumn deleteColumn = grdProjectResources.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn;

            GuiHelpers.SetGridColumnState(deleteColumn, permissions, PermissionConstants.ProjectResourceDelete + "," + PermissionConstants.ProjectResourceEdit);

            // Page access is checked against the view permissions after the buttons are set.
            CheckPagePermission(permissions, PermissionConstants.ProjectApliedView + "," + PermissionConstants.ProjectViewAll + "," + PermissionConstants.ProjectResourceView);
        }

        protected void radResourceAutocomplete_EntryAdded(object sender, AutoCompleteEntryEventArgs e)
        {
            if (radResourceAutocomplete.Entries != null || radResourceAutocomplete.Entries.Count != 0)
            {
               

                // The entry's value is a resource id. The resource gives its type id, and the
                // localized type supplies the displayed name and the ParentId stored in
                // hdnTipResursa.
                ResourceTypeLocalized r = repo.GetResourceTypeByIdLocalized(language, Convert.ToInt64(repoPR.GetResourceById(Convert.ToInt64(e.Entry.Value)).ResourceTypeId.ToString()));
                txtResourceType.Text = r.Name;
                hdnTipResursa.Value = r.ParentId.ToString();
                ddlValueList.Focus();
                hdnProjectResourceId.Value = e.Entry.Value;
            }
        }

        protected void ddlValueList_SelectedIndexChanged(object sender, RadComboBoxSelectedIndexChangedEventArgs e)
        {
            // Cost becomes read-only only when the selected value equals one of these six strings
            // exactly; any other value makes it editable.
            if (ddlValueList.SelectedValue == "Cost" || ddlValueList.SelectedValue == "Kosten" || ddlValueList.SelectedValue == "trošak"
                || ddlValueList.SelectedValue == "Costo" || ddlValueList.SelectedValue == "Costi" || ddlValueList.SelectedValue == "strošek")
            {
                txtCosts.ReadOnly = true;
            }
            else
            {
                txtCosts.ReadOnly = false;
            }


        }

        protected void radResourceAutocomplete_EntryRemoved(object sender, AutoCompleteEntryEventArgs e)
        {
            // Resets the resource-dependent fields to the same zero state as ClearFormData, so a
            // later save is treated as a new row.
            txtResourceType.Text = string.Empty;
            txtCosts.Text = 0.ToString();
            txtPlanedAmount.Text = 0.ToString();
            ddlValueList.SelectedIndex = 0;
            hdnProjectResourceId.Value = "0";
            hdnTipResursa.Value = "0";
            hdnId.Value = "0";
        }
    }
}
