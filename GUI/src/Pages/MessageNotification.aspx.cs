/*
 * Shows one message addressed to the logged-in user, picked by the MessageUserId request value,
 * and marks it read. The message's Type chooses the layout: 1 fills the short panel with title,
 * link, body and date, and 2 fills the detailed panel with the body alone. The page title names
 * the sender when that user is found. The session's current project is cleared on every load.
 */
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;

using Resources;
using GUI.Shared;

namespace GUI.Pages
{
    public partial class MessageNotification : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Clearing this means a page that reads "CurrentProject" next, such as
            // ProjectResources, starts with no project chosen.
            Session["CurrentProject"] = null;
            
            MessageUser message = new MessageUser();
            if (Request["MessageUserId"] != null)
            {
                MessageRepository mRepo = new MessageRepository();
                message = mRepo.GetMessageUserByMessageUserId(long.Parse(Request["MessageUserId"]));
                // Only a message whose UserId matches the logged-in user is shown or marked read,
                // so changing the id in the request cannot open another user's message.
                if (message != null && message.Message != null && message.UserId == LoggedUser.Id)
                {
                    // A message with no type, or a type other than 1 or 2, fills no panel but
                    // still gets the sender title and is marked read.
                    if (message.Message.Type != null && message.Message.Type.Value == 1)
                    {
                        pnlShort.Visible = true;
                        ltrTitle.Text = Server.HtmlEncode(message.Message.Title);
                        lnkTitle.HRef = message.Message.Url;
                        // Only the title is HTML-encoded, so any markup in the body is rendered as
                        // markup.
                        ltrBody.Text = message.Message.Body;
                        ltrDate.Text = message.Message.DateCreated.ToShortDateString();
                    }
                    else if (message.Message.Type != null && message.Message.Type.Value == 2)
                    {
                        pnlDetailed.Visible = true;
                        ltrDetailedContent.Text = message.Message.Body;
                    }

                    User messageSender = new UserRepository().GetById(message.Message.CreatedBy);
                    if (messageSender != null)
                    {
                        Page.Title = ProjectManagementUI.Message_From + ": " + messageSender.Name;
                    }

                    // Save is called on the same repository that loaded the message, so the IsRead
                    // change is persisted only on the first view.
                    if (message.IsRead == false)
                    {
                        message.IsRead = true;
                        mRepo.Save();
                    }
                }
            }
        }
    }
}
