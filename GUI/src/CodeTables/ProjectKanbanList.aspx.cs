/*
 * Code-behind for an admin page that assigns Kanban columns and colours to projects. Page_Load
 * fills the project, column and colour drop-downs and the settings grid on the first request, and
 * applies permissions on every request. Saving writes the project-level setting, then gives each
 * active project user a matching per-user column setting, all inside one transaction scope. The
 * hidden-style txtId field holds the id of the setting being edited, with 0 meaning a new record,
 * so grid selection, save and clearing all coordinate through it.
 */
using System;
using System.Web.UI.WebControls;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using System.Transactions;
using GUI.Helpers;
using System.Collections.Generic;
using System.Drawing;

namespace GUI.CodeTables
{
    public partial class ProjectKanbanList : BasePage
    {
        /// <summary>
        /// Used by the save handler to list the project's active users.
        /// </summary>
        private UserRepository repoUser = new UserRepository();
        /// <summary>
        /// Used in the save loop for per-user lookups; RefreshGrid declares its own local
        /// repository with the same name.
        /// </summary>
        private KanbanRepository repoKanban = new KanbanRepository();

        protected void Page_Load(
            object sender,
            EventArgs e
            )
        {
            // Combos and grid are bound only on the first request, so selections made by the user
            // survive postbacks.
            if (!IsPostBack)
            {
                RefreshCombos();
                RefreshGrid();
                txtId.Text = 0.ToString();


            }

            // Runs on every request, including postbacks, so control states are reapplied after
            // each event.
            ManagePermissions();
        }

        /// <summary>
        /// Resets the form to "new record" mode; RefreshGrid then rebinds the grid and, through
        /// ClearFields, rebinds the combos again.
        /// </summary>
        protected void BtnNewClick(
            object source, EventArgs e)
        {
            ddlProject.SelectedIndex = 0;
            txtId.Text = 0.ToString();
            ddlColumns.SelectedIndex = 0;
            ddlColors.SelectedIndex = 0;
            RefreshGrid();
            RefreshCombos();

        }
        protected void BtnSaveClick(
            object source,
            EventArgs e
        )
        {

            var repositoryKanbanSettings = new KanbanRepository();
            // txtId is 0 for a new record or the id loaded by the grid's select command.
            var id = long.Parse(txtId.Text);
            var objKanbanSetting = repositoryKanbanSettings.GetSettingById(id);
            var language = "";
            if (Session["lang"] != null)
            {
                language = Session["lang"].ToString();

            }

            var ddlLanguage = LanguageBox.FindControl("ddlLanguage") as DropDownList;
            if (ddlLanguage.Visible)
            {
                language = ddlLanguage.SelectedValue;
            }
            // When the id lookup finds nothing, as for id 0, a fresh entity is created so Save
            // inserts instead of updating.
            if (objKanbanSetting == null)
            {
                objKanbanSetting = new KanbanProjectSetting();
            }

            // Convert.ToInt64 on the empty "Choose" value at index 0 throws a FormatException
            // here, before the transaction starts.
            objKanbanSetting.ProjectId = Convert.ToInt64(ddlProject.SelectedValue); ;
            objKanbanSetting.ColumnId = Convert.ToInt64(ddlColumns.SelectedValue);
            objKanbanSetting.ColumnColor = Convert.ToInt64(ddlColors.SelectedValue);
            objKanbanSetting.DateCreated = DateTime.Now;
            objKanbanSetting.CreatedBy = LoggedUser.Id;

            // The scope is completed only after the project setting and every user setting are
            // saved; if anything throws, Complete is skipped and enlisted work is rolled back.
            using (var scope = new TransactionScope())
            {
                try
                {
                    new GenericRepository<KanbanProjectSetting>(LoggedUser).Save(objKanbanSetting);
                    var projectUsers = repoUser.GetAllActiveByProjectId(Convert.ToInt64(ddlProject.SelectedValue));

                    if (projectUsers != null)
                    {
                        foreach (var user in projectUsers)
                        {
                            // A per-user row is added only when the user has none yet for this
                            // project and column, so saving the same assignment twice does not
                            // duplicate user rows.
                            var userKanbanSettings = repoKanban.GetUserSettingsForProjectColumn(Convert.ToInt64(ddlProject.SelectedValue), user.Id, Convert.ToInt64(ddlColumns.SelectedValue));
                            // The new column goes after the user's current highest position: if
                            // this returns 3, the new row gets OrdinalNumber 4.
                            var ordinalNumber = repoKanban.GetUserSettingsForProjectOrdinalNumber(Convert.ToInt64(ddlProject.SelectedValue), user.Id);
                            if (userKanbanSettings == null)
                            {
                                new GenericRepository<KanbanUserProjectSetting>().Save(new KanbanUserProjectSetting()
                                {
                                    ProjectId = Convert.ToInt64(ddlProject.SelectedValue),
                                    ColumnId = Convert.ToInt64(ddlColumns.SelectedValue),
                                    ColumnColor = Convert.ToInt64(ddlColors.SelectedValue),
                                    UserId = user.Id,
                                    DateCreated = DateTime.Now,
                                    CreatedBy = LoggedUser.Id,
                                    DeactivationDate = null,
                                    Hide = false,
                                    OrdinalNumber = ordinalNumber + 1
                                });
                            }

                        }
                    }

                    scope.Complete();
                }
                catch (Exception)
                {
                    scope.Dispose();
                    // Any failure in the project save or the user loop ends up here with the
                    // generic save-error popup.
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                }
            }
            // The grid is rebound whether or not the save succeeded, which also clears the form
            // through ClearFields.
            RefreshGrid();

        }
        /// <summary>
        /// Each list is bound by Id and Name, then gets a "Choose" item with an empty value at
        /// index 0, which is left selected.
        /// </summary>
        private void RefreshCombos()
        {
            var repo = new KanbanRepository();
            var colors = new List<KanbanColor>();
            colors = repo.GetAllColors();
            ddlColors.DataSource = colors;
            ddlColors.DataValueField = "Id";
            ddlColors.DataTextField = "Name";
            ddlColors.DataBind();
            ddlColors.Items.Insert(0, new ListItem(Resources.ProjectManagementUI.Common_Choose, string.Empty));
            ddlColors.SelectedIndex = 0;

            var columns = new List<KanbanColumn>();
            columns = repo.GetAllColumns();
            ddlColumns.DataSource = columns;
            ddlColumns.DataValueField = "Id";
            ddlColumns.DataTextField = "Name";
            ddlColumns.DataBind();
            ddlColumns.Items.Insert(0, new ListItem(Resources.ProjectManagementUI.Common_Choose, string.Empty));
            ddlColumns.SelectedIndex = 0;


            var projectRepo = new ProjectRepository();
            var projectListAll = projectRepo.GetAllActive();

            ddlProject.DataSource = projectListAll;
            ddlProject.DataValueField = "Id";
            ddlProject.DataTextField = "Name";
            ddlProject.DataBind();
            ddlProject.Items.Insert(0, new ListItem(Resources.ProjectManagementUI.Common_Choose, string.Empty));
            ddlProject.SelectedIndex = 0;
        }

        /// <summary>
        /// Binding is done here by hand; the grid's NeedDataSource handler does nothing.
        /// </summary>
        private void RefreshGrid()
        {
            var repoKanban = new KanbanRepository();
            var projectKanbanSettingsList = repoKanban.GetAllSettings();

            // When the repository returns null, neither the grid nor the form is touched.
            if (projectKanbanSettingsList != null)
            {
                grdProjectKanbanSettings.DataSource = projectKanbanSettingsList;
                grdProjectKanbanSettings.DataBind();
                ddlProject.Focus();
                ClearFields();
            }
        }

        /// <summary>
        /// Resets the form to new-record mode; because it rebinds the combos, every call reloads
        /// colours, columns and projects from the repository.
        /// </summary>
        private void ClearFields()
        {
            ddlProject.SelectedIndex = 0;
            txtId.Text = 0.ToString();
            ddlColumns.SelectedIndex = 0;
            ddlColors.SelectedIndex = 0;
            RefreshCombos();
        }


        /// <summary>
        /// Save, New and the Select column need edit or new rights, passed as a comma-separated
        /// list, while the Delete column needs delete rights.
        /// </summary>
        private void ManagePermissions()
        {
            //radGrid
            GuiHelpers.SetControlState(btnSave, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetControlState(btnNew, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            GuiHelpers.SetGridColumnState(grdProjectKanbanSettings.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesDelete);
            GuiHelpers.SetGridColumnState(grdProjectKanbanSettings.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationCodeTablesEdit + "," + PermissionConstants.AdministrationCodeTablesNew);
            // Checks access to the page itself against project-location edit or code-table view
            // rights.
            CheckPagePermission(Permissions, PermissionConstants.ProjectLocationEdit + "," + PermissionConstants.AdministrationCodeTablesView);
        }

        protected void grdProjectKanbanSettings_ItemCommand(object sender, Telerik.Web.UI.GridCommandEventArgs e)
        {

            var item = e.Item as GridDataItem;
            if (item != null)
            {
                // The key is read by row index from DataKeyValues, so the grid must declare Id as
                // a data key of type long.
                var id = (long)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                // Delete removes the record and refreshes the grid; every other command loads the
                // row into the edit form.
                if (e.CommandName == "Delete")
                {
                    var repo = new GenericRepository<KanbanProjectSetting>(LoggedUser);
                    repo.Delete(id);
                    RefreshGrid();
                    return;
                }

                var repositoryProjectKanbanSettings = new GenericRepository<KanbanProjectSetting>(LoggedUser);
                var objProjectKanbanSettings = repositoryProjectKanbanSettings.GetById(id);

                if (objProjectKanbanSettings != null)
                {
                    // Setting SelectedValue relies on the combos holding these ids; a project,
                    // column or colour missing from the bound lists would not be selectable.
                    ddlProject.SelectedValue = objProjectKanbanSettings.ProjectId.ToString();
                    ddlColumns.SelectedValue = objProjectKanbanSettings.ColumnId.ToString();
                    ddlColors.SelectedValue = objProjectKanbanSettings.ColumnColor.ToString();
                    // Storing the id switches the next save from insert to update of this record.
                    txtId.Text = objProjectKanbanSettings.Id.ToString();
                    ddlProject.Focus();
                }
            }
        }

        /// <summary>
        /// The cell shows a colour id; it is looked up to get an HTML colour code, which becomes
        /// the cell's background.
        /// </summary>
        protected void grdProjectKanbanSettings_ItemDataBound(object sender, GridItemEventArgs e)
        {
            if (e.Item is GridDataItem)
            {
                GridDataItem dataBoundItem = e.Item as GridDataItem;
                if (dataBoundItem["ColumnColor"] != null)
                {
                    string colorCode = dataBoundItem["ColumnColor"].Text;
                    // A non-numeric cell text, an empty lookup result or an unparsable code is
                    // swallowed, leaving the cell with its default background.
                    try
                    {
                        Color color = System.Drawing.ColorTranslator.FromHtml(new KanbanRepository().GetColorById(Convert.ToInt64(colorCode))[0].Code);
                        dataBoundItem["ColumnColor"].BackColor = color;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Left empty because RefreshGrid assigns the grid's DataSource and calls DataBind
        /// directly.
        /// </summary>
        protected void grdProjectKanbanSettings_NeedDataSource(object sender, GridNeedDataSourceEventArgs e)
        {
        }
    }
}
