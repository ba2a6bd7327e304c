/*
 * Shows the logged-in user's active notifications in a Telerik RadGrid, marks messages as read
 * when rows are expanded, and lets the user delete their own copy of a message. Deleting takes two
 * postbacks. The first Delete command sends the row index to client script and opens a RadConfirm
 * dialog. The delete only runs on a later Delete command that arrives while hdnDeletePitanje holds
 * "Pitao". Page_Load copies the user's id into hdnUser. The two static web methods take a user id
 * string and answer with an AjaxInfo holding a Passed flag and a message.
 */
using Repository;
using ProjectManagement.Model.EntityDataModel;
using Resources;
using System;
using System.Collections.Generic;
using GUI.Helpers;
using GUI.Shared;
using System.Transactions;
using Utilities.Config;
using Utilities.Text;
using Telerik.Web.UI;
using GUI.Controls;
using Utilities.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Web;

namespace GUI.Pages
{
    public partial class Notifications : BasePage
    {

        /// <summary>
        /// Shared by the instance handlers; a delete is only persisted once Save is called on it,
        /// while MarkAsRead and the static methods create their own MessageRepository.
        /// </summary>
        private MessageRepository repo = new MessageRepository();
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Row index, as text, handed to the client function updateRowId; set to empty after a
        /// delete.
        /// </summary>
        private string Zabrisanje = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the current project is cleared from
            // session whenever this page is used.
            Session["CurrentProject"] = null;
            hdnUser.Value = LoggedUser.Id.ToString();
        }

        protected void grdList_OnItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.CommandName == "RowClick" || e.CommandName == "ExpandCollapse")
            {
                // Expanded state captured before anything changes. On a RowClick over a collapsed
                // row the value is false, so nothing is marked, every row collapses and the row
                // ends expanded. On ExpandCollapse the captured value is flipped first, so the row
                // ends with the Expanded value it had when the command arrived, and its message is
                // marked read.
                bool itemIsExpanded = e.Item.Expanded;
                if (e.Item.Expanded)
                {
                   // The Id data key must be boxed as a long, or the cast throws
                   // InvalidCastException.
                   long id = (long)e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                   MarkAsRead(id);
                }
                if (e.CommandName == "ExpandCollapse")
                {
                    long id = (long)e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];
                    itemIsExpanded = !itemIsExpanded;
                    MarkAsRead(id);
                }               
                // Collapsing everything first leaves at most this row expanded among the master
                // table's items.
                CollapseAllRows();
                e.Item.Expanded = !itemIsExpanded;
            }


            if (e.CommandName == "Delete")
            {
                // First pass: ask before deleting.
                if (hdnDeletePitanje.Value != "Pitao")
                {
                    var item = e.Item;
                    Zabrisanje = e.Item.ItemIndex.ToString();
                    ScriptManager.RegisterClientScriptBlock(Page, GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);

                    // Returning right after the dialog means nothing is deleted on this pass;
                    // confirmCallBackFn is the client function the dialog reports to.
                    RadWindowManager1.RadConfirm(ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, ProjectManagementUI.Common_Deleting);
                    return;
                }

                if (hdnDeletePitanje.Value == "Pitao")
                {
                    
                    // Items that are not data rows give null and are ignored.
                    var item = e.Item as GridDataItem;
                    if (item != null)
                    {
                        //record ID
                        long id = (long)e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

                        if (e.CommandName == "Delete")
                        {
                            // Removes the link between this message and the logged user, keyed by
                            // message id; Save commits it.
                            repo.DeleteMessageUserById(id, LoggedUser.Id);
                            repo.Save();
                            Zabrisanje = string.Empty;
                            ScriptManager.RegisterClientScriptBlock(Page, GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
                            // A different script key from the block above, so both script blocks
                            // are emitted; the client gets an empty row id and the value 'Nece'.
                            ScriptManager.RegisterClientScriptBlock(Page, GetType(), "Myscript1", "updatePitanjeId('Nece');", true);
                            // Reloads the grid's data source directly, passing null event args.
                            grdList_OnNeedDataSource(this, null);
                            GetNumberOfNotifications(LoggedUser.Id.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the master table's items are touched.
        /// </summary>
        public void CollapseAllRows()
        {
            foreach (GridItem item in grdList.MasterTableView.Items)
            {
                item.Expanded = false;
            }
        }

        public void ExpandAllRows()
        {
            foreach (GridItem item in grdList.MasterTableView.Items)
            {
                item.Expanded = true;
                long id = (long)item.OwnerTableView.DataKeyValues[item.ItemIndex]["Id"];
                MarkAsRead(id);
            }
        }

        /// <summary>
        /// Each call opens its own repository; exceptions are logged and swallowed, so one failing
        /// row does not stop the loop that called it.
        /// </summary>
        private void MarkAsRead(long Id)
        {
            try
            {
                
                new MessageRepository().MarkAsReadByMsgId(LoggedUser.Id, Id);
            }
            catch (Exception exc)
            {
                Logger.LogException(exc);
            }
        }

        protected void grdList_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // A null result leaves the grid's DataSource unchanged.
            List<ViewMessage> list = repo.GetAllActiveNotificationsByUserId(LoggedUser.Id);

            if (list != null)
            {
                grdList.DataSource = list;
            }
        }

        protected void grdList_OnItemDataBound(object sender, GridItemEventArgs e)
        {
            // Header, footer and other non-data items are skipped.
            if (e.Item is GridDataItem)
            {
                //Get the instance of the right type
                GridDataItem dataBoundItem = (GridDataItem)e.Item;

                //Check the formatting condition
                if (dataBoundItem["ReadColumn"].Text == Resources.ProjectManagementUI.Common_No)
                {
                    // The ReadColumn cell is compared with the localized "No" text, so the match
                    // follows the current resource culture.
                    dataBoundItem.CssClass = "unread";
                }
            }
        }

        /// <summary>
        /// Static page method: it has no page instance or LoggedUser, so the caller must pass the
        /// user id as a string.
        /// </summary>
        [WebMethod]
        public static AjaxInfo GetNumberOfNotifications(string userId)
        {
            AjaxInfo info = new AjaxInfo();
            long? nUserId = GuiHelpers.ParseToLong(userId);
            // An id that cannot be parsed returns a failure with Error_UniqueIdMissing and never
            // touches the repository.
            if (!nUserId.HasValue)
            {
                return new AjaxInfo { Passed = false, Message = ProjectManagementUI.Error_UniqueIdMissing };
            }

            try
            {
                int count = new MessageRepository().GetNumberOfUnreadNotificationsByUserId(nUserId.Value);
                info.Passed = true;
                info.Message = count.ToString();
            }
            catch (Exception exc)
            {
                Logger.LogException(exc);

                info.Passed = false;
                // On an error, Message is still a number, "0", even though Passed is false.
                info.Message = "0";
            }
            return info;
        }

        [WebMethod]
        public static AjaxInfo MarkAllAsRead(string userId)
        {
            AjaxInfo info = new AjaxInfo();
            long? nUserId = GuiHelpers.ParseToLong(userId);
            if (!nUserId.HasValue)
            {
                return new AjaxInfo { Passed = false, Message = ProjectManagementUI.Error_UniqueIdMissing };
            }

            try
            {
                // Marks every message of the user read in one call; the message is "OK" on success
                // and "NO" on failure.
                new MessageRepository().MarkAsRead(nUserId.Value);
                info.Passed = true;
                info.Message = "OK";
            }
            catch (Exception exc)
            {
                Logger.LogException(exc);

                info.Passed = false;
                info.Message = "NO";
            }
            return info;
        }

        /// <summary>
        /// Expands every row and marks each row's message read, one repository call per row.
        /// </summary>
        protected void expand_Click(object sender, EventArgs e)
        {
            foreach (GridItem item in grdList.MasterTableView.Items)
            {
                item.Expanded = true;
                long id = (long)item.OwnerTableView.DataKeyValues[item.ItemIndex]["Id"];
                MarkAsRead(id);
            }
        }

        /// <summary>
        /// Collapses all rows without changing read state.
        /// </summary>
        protected void collapse_Click(object sender, EventArgs e)
        {
            foreach (GridItem item in grdList.MasterTableView.Items)
            {
                item.Expanded = false;
            }
        }
    }
}
