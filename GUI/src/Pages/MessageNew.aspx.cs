/*
 * Composes a message in one of four modes, "new", "reply", "replyall" or "forward", taken from the
 * action query value. The form is prefilled from Session entries that another page sets. Sending
 * saves one Message in the Sent folder plus one MessageUser row per recipient, can mark the source
 * message as replied or forwarded, and then redirects to the list page. Saving a draft stores only
 * the Message in the Draft folder, and cancelling just redirects.
 */
using GUI.Helpers;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Web.Configuration;
using Telerik.Web.UI;

namespace GUI.Pages
{
    public partial class MessageNew : Shared.BasePage
    {
        private UserRepository repo = new UserRepository();
        private MessageRepository repoM = new MessageRepository();
        /// <summary>
        /// Read again on every request, including postbacks, so btnSend_Click sees the mode the
        /// page was opened with.
        /// </summary>
        private String action = "";
        private String checkRep = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Clears any current project selection from the session whenever this page loads.
            Session["CurrentProject"] = null;
            action = Request.QueryString["action"];
            // The fields are prefilled only on the first request. On postbacks they keep the
            // values the user entered.
            if (!this.Page.IsPostBack && !string.IsNullOrEmpty(Request.QueryString["action"]))
            {
                switch (action)
                {
                    case "new":

                        // In each mode the sender box holds the logged-in user, with their id as
                        // the entry value.
                        var local = repo.GetById(LoggedUser.Id);
                        var autoComplete = new AutoCompleteBoxEntry();
                        autoComplete.Text = local.Name.ToString();
                        autoComplete.Value = local.Id.ToString();

                        radAddUserAutocompleteFrom.Entries.Add(autoComplete);
                            
                        // ToString on this session entry throws NullReferenceException if
                        // "MessageUserIdId" was never set.
                        checkRep = Session["MessageUserIdId"].ToString();

                        break;
                    case "reply":

                        var local1 = repo.GetById(LoggedUser.Id);
                        var autoComplete1 = new AutoCompleteBoxEntry();
                        autoComplete1.Text = local1.Name.ToString();
                        autoComplete1.Value = local1.Id.ToString();

                        radAddUserAutocompleteFrom.Entries.Add(autoComplete1);

                        // In "reply" mode the session entry must hold a boxed long, because of the
                        // cast. In "replyall" mode the same key is read as a semicolon-separated
                        // string.
                        var local2 = repo.GetById((long)Session["MessageReplayToId"]);
                        var autoComplete2I = new AutoCompleteBoxEntry();
                        autoComplete2I.Text = local2.Name.ToString();
                        autoComplete2I.Value = local2.Id.ToString();

                        radAddUserAutocomplete.Entries.Add(autoComplete2I);

                        txtSubject.Text = "RE: " + Session["MessageReplayTitle"]; ;
                        Body.Content = Session["MessageReplayBody"].ToString();

                        break;
                    case "replyall":

                        var local3 = repo.GetById(LoggedUser.Id);
                        var autoComplete3 = new AutoCompleteBoxEntry();
                        autoComplete3.Text = local3.Name.ToString();
                        autoComplete3.Value = local3.Id.ToString();

                        radAddUserAutocompleteFrom.Entries.Add(autoComplete3);

                        // Each id in the list becomes a recipient, except the logged-in user and
                        // empty pieces. Example: "5;7;" for user 5 gives the pieces "5", "7" and
                        // "", and only user 7 is added.
                        string[] arr = Session["MessageReplayToId"].ToString().Split(';');
                        foreach (var s in arr)
                        {
                            if (s != LoggedUser.Id.ToString())
                            {
                                if(s != "")
                                { 
                                var local4 = repo.GetById(Convert.ToInt64(s));
                                var autoComplete4 = new AutoCompleteBoxEntry();
                                autoComplete4.Text = local4.Name.ToString();
                                autoComplete4.Value = local4.Id.ToString();

                                radAddUserAutocomplete.Entries.Add(autoComplete4);
                                }
                            }
                        }
                        
                        txtSubject.Text = "RE: " + Session["MessageReplayTitle"];;
                        Body.Content = Session["MessageReplayBody"].ToString();

                        break;
                    case "forward":

                        var local5 = repo.GetById(LoggedUser.Id);
                        var autoComplete5 = new AutoCompleteBoxEntry();
                        autoComplete5.Text = local5.Name.ToString();
                        autoComplete5.Value = local5.Id.ToString();

                        radAddUserAutocompleteFrom.Entries.Add(autoComplete5);
                        
                        // A forward keeps the original subject and body but adds no recipients, so
                        // the user has to choose them.
                        txtSubject.Text = "FW: " + Session["MessageReplayTitle"];
                        Body.Content = Session["MessageReplayBody"].ToString();

                        break;
                    default:
                        break;
                }
            }
        }

        protected void btnSend_Click(object sender, EventArgs e)
        {
            // Nothing is saved or redirected unless at least one recipient was entered.
            if (radAddUserAutocomplete.Entries.Count > 0)
            {
                Message message = new Message();
                // Type and MessagePriority are both stored as 2 for every message written here,
                // including drafts.
                message.Type = 2;
                message.Title = txtSubject.Text;
                message.Body = Body.Content;
                message.Folder = (int)Enumerators.FoldersMessage.Sent;

                message.DateSentReceived = DateTime.Now;

                message.MessagePriority = 2;

                GenericRepository<Message> repoMess = new GenericRepository<Message>(LoggedUser);
                // The message is saved before its recipient rows because each MessageUser row
                // takes message.Id.
                repoMess.Save(message);

                foreach (AutoCompleteBoxEntry i in radAddUserAutocomplete.Entries)
                {
                    GenericRepository<MessageUser> repoMessUser = new GenericRepository<MessageUser>(LoggedUser);

                    MessageUser messageUser = new MessageUser
                    {
                        IsRead = false,
                        MessageId = message.Id,
                        UserId = Convert.ToInt64(i.Value)
                    };
                    repoMessUser.Save(messageUser);
                }

                if (checkRep != "0")
                {
                    // The source message's MessageUser id comes from the session. Its mark depends
                    // on the mode, and "new" leaves it unmarked.
                    long idMU = Convert.ToInt64(Session["MessageUserIdId"]);
                    switch (action)
                    {
                        case "reply":
                            repoM.MarkAsMessageRepFor(idMU, "reply");
                            break;
                        case "replyall":
                            repoM.MarkAsMessageRepFor(idMU,"replyall");
                            break;
                        case "forward":
                            repoM.MarkAsMessageRepFor(idMU, "forward");
                            break;
                        default:
                            break;
                    }
                }

                // Replace changes every "New" in the path to "s". For example,
                // "/Pages/MessageNew.aspx" becomes "/Pages/Messages.aspx".
                string path = Request.Url.LocalPath.Replace("New", "s");

                    // Passing false with CompleteRequest ends the request without the
                    // ThreadAbortException that Redirect(url) would throw.
                    Response.Redirect(path + "?fId=1", false);
                Context.ApplicationInstance.CompleteRequest();
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // A draft gets no recipients and no DateSentReceived.
            Message message = new Message();
            message.Type = 2;
            message.Title = txtSubject.Text;
            message.Body = Body.Content;
            message.Folder = (int)Enumerators.FoldersMessage.Draft;

            message.MessagePriority = 2;

            GenericRepository<Message> repoMess = new GenericRepository<Message>(LoggedUser);
            repoMess.Save(message);

            string path = Request.Url.LocalPath.Replace("New", "s");
            Response.Redirect(path + "?fId=3",false);
            Context.ApplicationInstance.CompleteRequest();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            string path = Request.Url.LocalPath.Replace("New", "s");

            Response.Redirect((path + "?fId=1"),false);
            Context.ApplicationInstance.CompleteRequest();
        }
    }
}
