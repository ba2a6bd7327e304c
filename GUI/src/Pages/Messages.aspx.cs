using GUI.Helpers;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using Telerik.Web.UI;

namespace GUI.Pages
{
    /// <summary>
    /// The signed-in user's messages in one folder (?fId=1 inbox, 2 sent, 3 draft, 4 deleted; MessageNew returns
    /// here). Reply, reply all and forward hand the message to MessageNew through the Session keys it reads.
    /// </summary>
    public partial class Messages : Shared.BasePage
    {
        private MessageRepository repo = new MessageRepository();

        private long FolderId
        {
            get { return GuiHelpers.ParseToLong(Request.QueryString["fId"]) ?? 1; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Session["CurrentProject"] = null;
            if (!IsPostBack)
            {
                // a message written from here replies to nothing
                Session["MessageUserIdId"] = 0;
            }
        }

        protected void grdMessages_NeedDataSource(object sender, GridNeedDataSourceEventArgs e)
        {
            grdMessages.DataSource = repo.GetAllActiveByUserId(LoggedUser.Id, FolderId);
        }

        protected void grdMessages_ItemCommand(object sender, GridCommandEventArgs e)
        {
            GridDataItem item = e.Item as GridDataItem;
            if (item == null)
            {
                return;
            }
            long id = (long)item.OwnerTableView.DataKeyValues[item.ItemIndex]["Id"];
            long messageUserId = (long)item.OwnerTableView.DataKeyValues[item.ItemIndex]["MessageUserId"];

            if (e.CommandName == "Delete")
            {
                // the folder number is the delete mode of DeleteMessageUsers
                repo.DeleteMessageUsers(messageUserId, FolderId.ToString(), id);
                grdMessages.Rebind();
                return;
            }

            Message message = repo.GetById(id);
            Session["MessageUserIdId"] = messageUserId;
            Session["MessageReplayTitle"] = message.Title;
            Session["MessageReplayBody"] = message.Body ?? "";
            if (e.CommandName == "ReplyAll")
            {
                Session["MessageReplayToId"] = message.CreatedBy + ";" + repo.GetUsersIdForMessage(id);
            }
            else
            {
                Session["MessageReplayToId"] = message.CreatedBy;
            }
            Response.Redirect("MessageNew.aspx?action=" + e.CommandName.ToLowerInvariant(), false);
            Context.ApplicationInstance.CompleteRequest();
        }
    }
}
