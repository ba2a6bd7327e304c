/*
 * Lists stored mail server settings in a grid and lets the user edit, add or delete them through
 * one form. Clicking a grid row copies that record into the form and stores its id in hdnId. Save
 * then updates that record, or inserts a new one when the id finds nothing. Deleting takes two
 * postbacks: the first shows a confirm dialog, and the second, once hdnDeletePitanje holds
 * "Pitao", removes the row. When a record is saved as active, any other active record is cleared
 * first, so at most one stays active through this page.
 */
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Collections.Generic;
using System.Transactions;
using System.Web.Configuration;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using GUI.Helpers;
using Repository;

namespace GUI.Pages
{
    public partial class MailSettings : Shared.BasePage
    {
        private MailSettingsRepository repo = new MailSettingsRepository();
        /// <summary>
        /// Holds the grid row index, as text, of the row waiting for delete confirmation. It is
        /// only used to build the client script call on the first Delete pass.
        /// </summary>
        private String Zabrisanje = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the permission checks apply to each
            // grid command and save.
            ManagePermissions();
        }

        /// <summary>
        /// RadGrid raises this event when it needs data for its own binding. After a change,
        /// RefreshGrid binds directly instead.
        /// </summary>
        protected void grdMail_NeedDataSource(object sender, GridNeedDataSourceEventArgs e)
        {
            List<Mailsetting> lstSendings = repo.GetAll();
            if (lstSendings != null)
            {
                grdMail.DataSource = lstSendings;
            }
        }

        protected void grdMail_ItemDataBound(object sender, GridItemEventArgs e)
        {
        }

        protected void grdMail_ItemCommand(object sender, GridCommandEventArgs e)
        {
            GridDataItem item = e.Item as GridDataItem;
            if (item != null)
            {
                // The record id is read from the grid's data keys using the clicked row's index.
                // The Delete branch and the edit branch both depend on it.
                var id = (Int64)item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                if (e.CommandName == "Delete")
                {
                    // First pass: no confirmation has been recorded yet. The row index goes to the
                    // client function updateRowId, a RadConfirm dialog with callback
                    // confirmCallBackFn is shown, and the handler returns without deleting
                    // anything.
                    if (hdnDeletePitanje.Value != "Pitao")
                    {
                        this.Zabrisanje = e.Item.ItemIndex.ToString();
                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + this.Zabrisanje + "');", true);
                        this.RadWindowManager2.RadConfirm(Resources.ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 350, 100, null, Resources.ProjectManagementUI.Common_Deleting);
                        return;
                    }
                    else if (hdnDeletePitanje.Value == "Pitao")
                    {
                        repo.GetAll();
                        Mailsetting toRemove = repo.GetById(Convert.ToInt32(id));
                        // The delete is committed only when Complete is reached. If it throws, the
                        // scope is ended without completing and an error popup is shown, but the
                        // grid is still refreshed below.
                        using (var scope = new TransactionScope())
                        {
                            try
                            {
                                repo.Delete(toRemove);
                                scope.Complete();
                            }
                            catch (Exception ex)
                            {
                                scope.Dispose();
                                ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                            }
                        }
                    }
                    // Sends the value "Nece" to the client function updatePitanjeId. The server
                    // treats only "Pitao" as confirmed.
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updatePitanjeId('" + "Nece" + "');", true);
                    this.RefreshGrid();
                    return;
                }
                else
                {
                    // Any command other than Delete loads the row into the form for editing.
                    Mailsetting toUpdate = repo.GetById(Convert.ToInt32(id));

                    if (toUpdate != null)
                    {
                        txtHost.Text = toUpdate.mailServer;
                        txtMailUserName.Text = toUpdate.mailUsername;
                        txtPassword.Text = toUpdate.mailPassword;
                        txtMailFrom.Text = toUpdate.mailFrom;
                        txtPort.Text = toUpdate.mailPort.ToString();
                        txtDisplayName.Text = toUpdate.DisplayName;
                        chkenableSSL.Checked = toUpdate.enableSSL;
                        chkIsValidated.Checked = toUpdate.IsMailValidated;

                        // The two radio buttons stand for useWebService: button1 means true and
                        // button2 means false.
                        if (toUpdate.useWebService == true)
                        {
                            button1.Checked = true;
                            button2.Checked = false;
                        }
                        else
                        {
                            button1.Checked = false;
                            button2.Checked = true;
                        }
                        chkActive.Checked = toUpdate.IsActive;
                        // Storing the id here makes the next Save update this record instead of
                        // creating a new one.
                        hdnId.Value = id.ToString();
                    }
                }
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // hdnId must hold integer text. ResetForm leaves "0" in it, and Int64.Parse throws on
            // anything that is not a number.
            var result = Int64.Parse(hdnId.Value);

            long Id;
            Id = Convert.ToInt64(hdnId.Value);
            Mailsetting obj = repo.GetById(Id);
            // The currently active record is fetched so it can be deactivated when another record
            // is saved as active.
            Mailsetting objActive = repo.GetActive();

            // A null result means there is no stored record for the id, so a new record is built
            // from the form.
            if (obj == null)
            {
                Mailsetting m = new Mailsetting();
                m.mailServer = txtHost.Text;
                m.DateCreated = DateTime.Now;
                m.IsActive = chkActive.Checked;
                if (objActive != null)
                {
                    // A new active record replaces the old active one. The old record's flag is
                    // cleared and saved before the new record is added.
                    if (objActive.IsActive == true && chkActive.Checked == true)
                    {
                        repo.RemoveIsActive(objActive.Id);
                        repo.Save();
                    }
                }
                if (button1.Checked == true)
                {
                    m.useWebService = true;
                }
                else
                {
                    m.useWebService = false;
                }
                m.enableSSL = chkenableSSL.Checked;
                m.IsMailValidated = chkIsValidated.Checked;
                m.mailFrom = txtMailFrom.Text;
                m.mailUsername = txtMailUserName.Text;
                m.mailPassword = txtPassword.Text;
                // Convert.ToInt32 throws a FormatException when the port text is not an integer.
                // The required-field validator only checks that the box is not empty.
                m.mailPort = Convert.ToInt32(txtPort.Text);
                // protocol is always set to "SSL". The SSL choice itself is kept in enableSSL.
                m.protocol = "SSL";
                m.DisplayName = txtDisplayName.Text;
                repo.Add(m);
                repo.Save();
                ShowPopup(Resources.ProjectManagementUI.Common_SaveSuccess);
                ResetForm();
                RefreshGrid();
            }
            else
            {
                obj.mailServer = txtHost.Text;
                // DateCreated is overwritten with the current time on each save, so it holds the
                // time of the last edit, not of creation.
                obj.DateCreated = DateTime.Now;
                obj.IsActive = chkActive.Checked;
                if (chkActive.Checked == true)
                {
                    // The comparison by Id skips deactivation when the record being saved is
                    // already the active one.
                    if (objActive != null && objActive.Id != obj.Id)
                    {
                        repo.RemoveIsActive(objActive.Id);
                        repo.Save();
                    }

                    if (button1.Checked == true)
                    {
                        obj.useWebService = true;
                    }
                    else
                    {
                        obj.useWebService = false;
                    }
                    obj.enableSSL = chkenableSSL.Checked;
                    obj.IsMailValidated = chkIsValidated.Checked;
                    obj.mailFrom = txtMailFrom.Text;
                    obj.mailUsername = txtMailUserName.Text;
                    obj.mailPassword = txtPassword.Text;
                    obj.mailPort = Convert.ToInt32(txtPort.Text);
                    obj.protocol = "SSL";
                    obj.DisplayName = txtDisplayName.Text;
                    // Only Save is called, with no Add, because obj came from the repository and
                    // its changed fields are written back.
                    repo.Save();
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveSuccess);
                    ResetForm();
                    RefreshGrid();
                }
                else
                {
                    obj.mailServer = txtHost.Text;
                    obj.DateCreated = DateTime.Now;
                    obj.IsActive = chkActive.Checked;
                    if (button1.Checked == true)
                    {
                        obj.useWebService = true;
                    }
                    else
                    {
                        obj.useWebService = false;
                    }
                    obj.enableSSL = chkenableSSL.Checked;
                    obj.IsMailValidated = chkIsValidated.Checked;
                    obj.mailFrom = txtMailFrom.Text;
                    obj.mailUsername = txtMailUserName.Text;
                    obj.mailPassword = txtPassword.Text;
                    obj.mailPort = Convert.ToInt32(txtPort.Text);
                    obj.protocol = "SSL";
                    obj.DisplayName = txtDisplayName.Text;
                    repo.Save();
                    ShowPopup(Resources.ProjectManagementUI.Common_SaveSuccess);
                    ResetForm();
                    RefreshGrid();
                }
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ResetForm();
        }
        /// <summary>
        /// Setting DataSource and calling DataBind directly shows added, changed or deleted rows
        /// without waiting for NeedDataSource.
        /// </summary>
        protected void RefreshGrid()
        {
            grdMail.DataSource = null;
            List<Mailsetting> lstSendings = repo.GetAll();
            if (lstSendings != null)
            {
                grdMail.DataSource = lstSendings;
                grdMail.DataBind();
            }
        }
        protected void ResetForm()
        {
            txtHost.Text = "";
            txtMailUserName.Text = "";
            txtPassword.Text = "";
            txtMailFrom.Text = "";
            // The port is reset to "0", not to empty, so the box still holds integer text. Both
            // radio buttons are cleared, so a new record defaults to useWebService false unless
            // button1 is chosen.
            txtPort.Text = "0";
            txtDisplayName.Text = "";
            chkenableSSL.Checked = false;
            chkIsValidated.Checked = false;
            button1.Checked = false;
            button2.Checked = false;
            chkActive.Checked = false;
            // Setting "0" puts Save back into create mode.
            hdnId.Value = "0";
        }

        private void ManagePermissions()
        {
            // Save is enabled according to the comma-joined AdministrationUsersNew and
            // AdministrationUsersEdit permissions. The grid's SelectColumn state and page access
            // are checked against their own permission lists.
            btnSave.Enabled = GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.AdministrationUsersNew + "," + PermissionConstants.AdministrationUsersEdit);

            GuiHelpers.SetGridColumnState(grdMail.MasterTableView.GetColumn("SelectColumn") as GridButtonColumn, this.Permissions, PermissionConstants.AdministrationUsersEdit + "," + PermissionConstants.AdministrationUsersView);

            this.CheckPagePermission(this.Permissions, PermissionConstants.AdministrationUsersView);
        }

    }
}
