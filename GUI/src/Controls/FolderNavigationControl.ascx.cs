/*
 * Fills a tree view with the logged-in user's message folders on every load. The node list is
 * cleared, the folders come from MessageRepository for LoggedUser.Id, and each folder becomes a
 * node whose text is its description and whose value is its folder id. For the four standard
 * folder ids, the English word in the description is first replaced by the localized resource
 * text.
 */
using GUI.Helpers;
using GUI.Shared;
using Repository;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;

namespace GUI.Controls
{
    public class FolderNavigationControl : BaseUserControl
    {
        #region Controls

        protected RadTreeView rtvFolders;
        protected RadTextBox rtbFolder;

        #endregion

        #region Protected

        MessageRepository repo = new MessageRepository();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Cleared first because the nodes are rebuilt on every request, postbacks included,
            // and would otherwise be added next to any already present.
            rtvFolders.Nodes.Clear();
            var folders = repo.GetMessageFolders(LoggedUser.Id);
            foreach (var mf in folders)
            {
                string description = "";
                switch (mf.FolderId)
                {
                    case (long)Enumerators.FoldersMessage.Inbox:
                        // Replace swaps every occurrence of the word, and the result is written
                        // back onto the folder object so the node built below uses it. Ids outside
                        // the four cases keep their description unchanged.
                        description = mf.Description.Replace("Inbox", GUI.Resources.ProjectManagementUI.Common_FolderInbox);
                        mf.Description = description;
                        break;

                    case (long)Enumerators.FoldersMessage.Sent:
                        description = mf.Description.Replace("Sent", GUI.Resources.ProjectManagementUI.Common_FolderSent);
                        mf.Description = description;
                        break;

                    case (long)Enumerators.FoldersMessage.Draft:
                        description = mf.Description.Replace("Draft", GUI.Resources.ProjectManagementUI.Common_FolderDraft);
                        mf.Description = description;
                        break;

                    case (long)Enumerators.FoldersMessage.Deleted:
                        description = mf.Description.Replace("Deleted", GUI.Resources.ProjectManagementUI.Common_FolderDeleted);
                        mf.Description = description;
                        break;

                    default:
                        break;
                }

                RadTreeNode rtn = new RadTreeNode(mf.Description);
                rtn.Value = mf.FolderId.ToString();
                rtvFolders.Nodes.Add(rtn);
            }
        }

        #endregion

        #region Public
        public string Category { get; set; }

        public bool ReadOnly { get; set; }

        #endregion
    }
}
