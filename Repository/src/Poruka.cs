using System;

namespace Repository
{
    /// <summary>
    /// One message as the mailbox lists it (poruka = message): the message, its folder, sender,
    /// recipients and the reading user's flags.
    /// </summary>
    public class Poruka
    {
        public long Id { get; set; }
        public int Type { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public string Url { get; set; }
        public long Folder { get; set; }
        public string FolderName { get; set; }
        public string Comment { get; set; }
        public long CreatedBy { get; set; }
        public string FromUser { get; set; }
        public DateTime DateCreated { get; set; }
        public string ProjectName { get; set; }
        public bool IsRead { get; set; }
        public bool IsReplayed { get; set; }
        public bool IsForwarded { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Recipient names and ids, each followed by ';'.
        /// </summary>
        public string ToUserName { get; set; }
        public string ToUserNameIds { get; set; }
        public long UserId { get; set; }
        public DateTime? DateSendReceived { get; set; }
        public int MessagePriority { get; set; }
        public long MessageUserId { get; set; }
    }
}
