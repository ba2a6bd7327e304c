namespace Repository
{
    /// <summary>
    /// One mailbox folder: Inbox, Sent, Draft or Deleted, with the message count in Description.
    /// </summary>
    public class MessageFolders
    {
        public long FolderId { get; set; }
        public string FolderName { get; set; }
        public string Description { get; set; }
    }
}
