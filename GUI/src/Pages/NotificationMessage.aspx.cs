/*
 * Shows one notification to the logged-in user, chosen by the MessageUserId request value, and
 * marks it read. It clears the current project from session and loads the recipient entry with its
 * message. It then fills the short or the detailed panel by message type, titles the page with the
 * sender's name, and saves the read flag only when it was unset.
 */
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using Telerik.Web.UI;

namespace GUI.Pages
{
    public partial class NotificationMessage : Shared.BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Cleared on every load, even when no message id is given.
            Session["CurrentProject"] = null;
            MessageUser notificationMessage = new MessageUser();
            if (Request["MessageUserId"] != null)
            {
                MessageRepository repoMessage = new MessageRepository();
                // A value that is not a valid long makes long.Parse throw; if the repository
                // returns null, nothing is shown.
                notificationMessage = repoMessage.GetNotificationUserByMessageUserId(long.Parse(Request["MessageUserId"]));

                // Entries belonging to another user are ignored, so nothing renders and nothing is
                // marked read.
                if (notificationMessage != null && notificationMessage.UserId == LoggedUser.Id)
                {
                    if (notificationMessage.Message != null)
                    {
                        if (notificationMessage.Message.Type.HasValue)
                        {
                            if (notificationMessage.Message.Type.Value == 1)
                            {
                                // For type 1, the title is HTML-encoded and linked to the message
                                // URL.
                                pnlShort.Visible = true;
                                ltrTitle.Text = Server.HtmlEncode(notificationMessage.Message.Title);
                                lnkTitle.HRef = notificationMessage.Message.Url;
                                ltrBody.Text = notificationMessage.Message.Body;
                                ltrDate.Text = notificationMessage.Message.DateCreated.ToShortDateString();
                            }
                        }
                        if (notificationMessage.Message.Type.HasValue)
                        {
                            if (notificationMessage.Message.Type.Value == 2)
                            {
                                pnlDetailed.Visible = true;
                                ltrDetailedContent.Text = notificationMessage.Message.Body;
                            }
                        }
                        // Runs for every message type, including types that show neither panel.
                        User messageSender = new UserRepository().GetById(notificationMessage.Message.CreatedBy);
                        if (messageSender != null)
                        {
                            this.Page.Title = Resources.ProjectManagementUI.Message_From + ": " + messageSender.Name;
                        }

                        // Saving only on the first view avoids a write on every reload; the save
                        // goes through the same repository that loaded the entry.
                        if (notificationMessage.IsRead == false)
                        {
                            notificationMessage.IsRead = true;
                            repoMessage.Save();
                        }
                    }
                }
            }
        }
    }
}
