/*
 * Lists domain records in a Telerik grid and edits them through one form, where the hidden field
 * hdnId holds the id of the record being edited and "0" marks a new one. Saving creates or updates
 * a record through DomainRepository and then rebinds the grid through RefreshGrid, while selecting
 * a grid row loads that row into the form and sets hdnId. Deleting takes two postbacks: the first
 * Delete command registers client script and opens a confirm dialog, and a later Delete command
 * arriving with hdnDeletePitanje equal to "Pitao" removes the record.
 */
using GUI.Helpers;
using Repository;
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using ProjectManagement.Model.Constants;
using GUI.Shared;
using System.Transactions;

namespace GUI.Pages
{
    public partial class AddDomain : BasePage
    {
        /// <summary>
        /// A new page object is created for each request, so every postback works with its own
        /// repository instance; GetById, Add and Save in btnSave_Click all go through this one.
        /// </summary>
        private DomainRepository repo = new DomainRepository();
        private ProjectRepository projectRepo = new ProjectRepository();
        String Zabrisanje = "";

        /// <summary>
        /// Runs on every request, postbacks included, so button and column states are recomputed
        /// each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ManagePermissions();
        }

        /// <summary>
        /// Telerik raises this whenever the grid needs rows, for example on first load, paging or
        /// sorting; if GetAll returns null, no source is assigned here.
        /// </summary>
        protected void grdDomain_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            var domain = repo.GetAll();

            if (domain != null)
            {
                grdDomain.DataSource = domain;
            }
        }

       /// <summary>
       /// hdnId chooses the branch. With hdnId "0" and a name that already exists, only the exists
       /// popup is shown. With hdnId "0" and a new name, GetById(0) returning null leads to an
       /// insert. With hdnId "5", record 5 is updated. Convert.ToInt32 throws FormatException on
       /// non-numeric port text.
       /// </summary>
       protected void btnSave_Click(object sender, EventArgs e)
        {
            long test = long.Parse(hdnId.Value);
            long currentId = System.Convert.ToInt64( hdnId.Value);
            var domainName = repo.GetDomainByName(txtName.Text);
            var domain = repo.GetById(currentId);

            // The duplicate-name check applies only to new records, so an edit may keep its name
            // or take one already in use.
            if (domainName != null && (hdnId.Value.ToString() == "0"))
            {
                ShowPopup(Resources.ProjectManagementUI.UI_DomainExists, false);
            }
            else if (domain == null)
            {
                Addomain addomain = new Addomain();
                addomain.DName = txtName.Text;
                addomain.DateCreated = DateTime.Now;
                addomain.IsActive = isActive.Checked;
                addomain.DPort = System.Convert.ToInt32(txtServerPort.Text);
                addomain.DServer = txtServerAdress.Text;
                repo.Add(addomain);
                repo.Save();
                ShowPopup(Resources.ProjectManagementUI.Common_SaveSuccess, false);
                ResetForm();
            }
            else
            {
                // The entity returned by GetById is modified in place, so Save alone writes the
                // changes; DateCreated is reset to the current time on every edit.
                domain.DName = txtName.Text;
                domain.DateCreated = DateTime.Now;
                domain.IsActive = isActive.Checked;
                domain.DPort = System.Convert.ToInt32(txtServerPort.Text);
                domain.DServer = txtServerAdress.Text;
                repo.Save();
                ShowPopup(Resources.ProjectManagementUI.Common_SaveSuccess, false);
                ResetForm();
            }
            // Runs after every branch, including the duplicate-name popup.
            RefreshGrid();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ResetForm();
        }

        /// <summary>
        /// Returns the form to its new-record state: hdnId "0" makes the next save an insert.
        /// </summary>
        protected void ResetForm()
        {
            txtName.Text = "";
            txtServerPort.Text = "0";
            isActive.Checked = false;
            txtServerAdress.Text = "";
            hdnId.Value = "0";
        }

        protected void grdDomain_ItemCommand(object sender, GridCommandEventArgs e)
        {
            GridDataItem dataItem = e.Item as GridDataItem;
            if (dataItem != null)
            {
                // The key comes from the grid's DataKeyValues at the clicked row's index, and it
                // is read before the command name is checked.
                var id = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
               
                if (e.CommandName == "Delete")
                {
                    // First pass: the row index is handed to the client function updateRowId, and
                    // RadConfirm opens with callback confirmCallBackFn. Returning here leaves the
                    // record untouched, and the delete happens only on a later Delete command
                    // arriving with hdnDeletePitanje equal to "Pitao".
                    if (hdnDeletePitanje.Value != "Pitao")
                    {
                        var item = e.Item;
                        Zabrisanje = e.Item.ItemIndex.ToString();
                        string toRespond = "updateRowId('" + Zabrisanje + "');";
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", toRespond, true);
                        RadWindowManager2.RadConfirm(Resources.ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 350, 100, null, Resources.ProjectManagementUI.Common_Deleting);
                        return;
                    }
                    else if (hdnDeletePitanje.Value == "Pitao")
                    {
                        var data = repo.GetAll();
                        var user = repo.GetById(System.Convert.ToInt32(id));
                        // Complete is reached only if Delete does not throw; on an exception a
                        // save-error popup is shown instead.
                        using (TransactionScope scope = new TransactionScope()) 
                        {
                            try
                            {
                                repo.Delete(user);
                                scope.Complete();
                            }
                            catch (Exception ex)
                            {
                                scope.Dispose();
                                ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                            }
                        }

                    }
                    // Registered after either delete outcome and passes 'Nece' to updatePitanjeId
                    // on the client.
                    string toRespond2 = "updatePitanjeId('Nece');";
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", toRespond2, true);

                    RefreshGrid();
                }
                else
                {
                    // Any command other than Delete loads the row into the form and stores its id
                    // in hdnId, so the next save updates it; if no record is found, the form is
                    // left as it was.
                    var item = repo.GetById(System.Convert.ToInt32(id));

                    if (item != null)
                    {
                        txtName.Text = item.DName;
                        txtServerAdress.Text = item.DServer;
                        txtServerPort.Text = item.DPort.ToString();
                        isActive.Checked = item.IsActive;
                        hdnId.Value = id.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Binds explicitly after a save or delete; when GetAll returns null, DataBind is skipped.
        /// </summary>
        private void RefreshGrid()
        {
            grdDomain.DataSource = null;
            var data = repo.GetAll();

            if (data != null)
            {
                grdDomain.DataSource = data;
                grdDomain.DataBind();
            }

        }

        protected void grdDomain_ItemDataBound(object sender, GridItemEventArgs e)
        {
            GridDataItem dataItem = e.Item as GridDataItem;
            if (e.Item is GridDataItem)
            {
                // The row with Id 1 never shows a delete link, and other rows show it only with
                // the AdministrationUsersDelete permission. For example, Id 1 stays hidden for
                // every user, while Id 2 is visible for a user holding that permission.
                if ((long)e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"] == 1)
                {

                    ((LinkButton)dataItem["DeleteColumn"].Controls[0]).Visible = false;
                }
                else
                    ((LinkButton)dataItem["DeleteColumn"].Controls[0]).Visible = GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.AdministrationUsersDelete);
            }
        }

        private void ManagePermissions()
        {
            // The new and edit permission constants are passed together as one comma-joined
            // string.
            btnSave.Enabled = GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.AdministrationUsersNew + "," + PermissionConstants.AdministrationUsersEdit);
            GuiHelpers.SetGridColumnState(grdDomain.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, Permissions, PermissionConstants.AdministrationUsersEdit + "," + PermissionConstants.AdministrationUsersView);
            this.CheckPagePermission(Permissions, PermissionConstants.AdministrationUsersView);
        }
    }
}
