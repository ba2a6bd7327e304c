/*
 * Reads and changes messages, their per-recipient rows and notifications through one entity
 * context, and shapes them into folder listings, counts and recipient strings. GetMessageFolders
 * counts four fixed folders through GetNumberMessagesInFolder, and GetAllActiveByUserId builds
 * Poruka items with recipient names and ids and the sender's name looked up through
 * UserRepository. Recipient-side state (read, replied, forwarded, deleted) lives on MessageUser
 * rows, while sender-side state lives on the Message row's Folder and DeactivationDate. The Add
 * and Delete*ById methods only stage changes, so callers must call Save afterwards; the Mark
 * methods, DeleteMessageUsers and Deactivate call Save themselves. DeleteMessage works apart from
 * the context through raw MySQL commands.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using ProjectManagement.Model.EntityDataModel;
using Repository.Helpers;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Utilities;
using MySql.Data.MySqlClient;
using Utilities.IO;
using Utilities.Config;
using Newtonsoft.Json;

namespace Repository
{
    public class MessageRepository
    {
        /// <summary>
        /// One context per repository instance. Every query, staged add or delete and Save in this
        /// class goes through it, so changes staged by one method are written by the next Save call
        /// from any method.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        /// <summary>
        /// Used only to turn user ids into display names for senders and recipient lists.
        /// </summary>
        UserRepository repo = new UserRepository();
   
        /// <summary>
        /// Returns null when no message has this id; deactivated messages are returned too.
        /// </summary>
        public Message GetById(long id)
        {
            return entities.Messages.FirstOrDefault(o => o.Id == id);
        }

        /// <summary>
        /// Always returns four folders in the order Inbox, Sent, Draft, Deleted. Each Description
        /// embeds a live count, for example "Inbox ( 3 )" when three inbox rows match. This costs
        /// five count queries per call, because the Deleted count runs two.
        /// </summary>
        public List<MessageFolders> GetMessageFolders(long userId)
        {
            List<MessageFolders> list = new List<MessageFolders>();

            MessageFolders folder1 = new MessageFolders();
            MessageFolders folder2 = new MessageFolders();
            MessageFolders folder3 = new MessageFolders();
            MessageFolders folder4 = new MessageFolders();

            folder1.FolderId = (long)Enumerators.FoldersMessage.Inbox;
            folder1.FolderName = "Inbox";
            folder1.Description = "Inbox" + " ( " + GetNumberMessagesInFolder((long)Enumerators.FoldersMessage.Inbox, userId) + " )";
            list.Add(folder1);

            folder2.FolderId = (long)Enumerators.FoldersMessage.Sent;
            folder2.FolderName = "Sent";
            folder2.Description = "Sent" + " ( " + GetNumberMessagesInFolder((long)Enumerators.FoldersMessage.Sent, userId) + " )";
            list.Add(folder2);

            folder3.FolderId = (long)Enumerators.FoldersMessage.Draft;
            folder3.FolderName = "Draft";
            folder3.Description = "Draft" + " ( " + GetNumberMessagesInFolder((long)Enumerators.FoldersMessage.Draft, userId) + " )";
            list.Add(folder3);

            folder4.FolderId = (long)Enumerators.FoldersMessage.Deleted;
            folder4.FolderName = "Deleted";
            folder4.Description = "Deleted" + " ( " + GetNumberMessagesInFolder((long)Enumerators.FoldersMessage.Deleted, userId) + " )";
            list.Add(folder4);

            return list;
        }

        /// <summary>
        /// Each folder uses its own rule: Inbox counts the user's recipient rows, Sent and Draft
        /// count messages the user wrote, and Deleted adds both kinds. A folderId outside the four
        /// cases leaves i at 0.
        /// </summary>
        public int GetNumberMessagesInFolder(long folderId, long userId)
        {
            int i = 0;

            switch (folderId)
            {
                case (long)Enumerators.FoldersMessage.Inbox:
                    // For a nullable IsDeleted, (IsDeleted == true) is false for both null and
                    // false, so rows with IsDeleted null or false are counted and only rows
                    // flagged true are left out. The same filter drives the Inbox listing in
                    // GetAllActiveByUserId.
                    i = entities.ViewMessages.Where(m => m.Type == 2 && m.UserId == userId && m.DeactivationDate == null && (m.IsDeleted == true) != true).OrderByDescending(p => p.DateCreated).ToList().Count;
                    break;

                case (long)Enumerators.FoldersMessage.Sent:
                    // Counts rows of Type 2 created by the user whose Folder equals the folderId
                    // passed in. The Draft case below uses the identical query, so only folderId
                    // tells the two apart.
                    i = entities.Messages.Where(m => m.Folder == folderId && m.Type == 2 && m.CreatedBy == userId).OrderByDescending(p => p.DateCreated).ToList().Count;
                    break;

                case (long)Enumerators.FoldersMessage.Draft:
                    i = entities.Messages.Where(m => m.Folder == folderId && m.Type == 2 && m.CreatedBy == userId).OrderByDescending(p => p.DateCreated).ToList().Count;
                    break;

                case (long)Enumerators.FoldersMessage.Deleted:
                    // Sender-side deleted messages: the user's own Type 2 messages whose Folder is
                    // the Deleted id and which are not deactivated.
                    List<Message> list = entities.Messages.Where(m => m.Folder == folderId && m.Type == 2 && m.CreatedBy == userId && m.DeactivationDate == null).OrderByDescending(p => p.DateCreated).ToList();
                    // Recipient-side deleted rows: MessageUser rows flagged IsDeleted and not
                    // deactivated. Example: 2 own messages moved to Deleted plus 3 flagged
                    // recipient rows gives 5.
                    List<MessageUser> list1 = entities.MessageUsers.Where(m => m.IsDeleted == true && m.UserId == userId && m.DeactivationDate==null).ToList();
                    i = list.Count + list1.Count;
                    break;
            }

            return i;
        }
        /// <summary>
        /// Includes every Type, since only the project and DeactivationDate are checked.
        /// </summary>
        public List<Message> GetAllActiveByProjectId(long projectId)
        {
            return entities.Messages.Where(o => o.ProjectId == projectId && o.DeactivationDate == null).ToList();
        }

        /// <summary>
        /// fId selects the branch; any value other than 1 to 4 returns an empty list. Each branch
        /// maps rows into Poruka objects, filling recipient names and ids from MessageUsers and the
        /// sender name from UserRepository.
        /// </summary>
        public List<Poruka> GetAllActiveByUserId(long userId, long fId)
        {
            List<Poruka> ListNew = new List<Poruka>();

            if (fId == 1)//INBOX
            {
                // The same filter as the Inbox count, but sorted by DateSendReceived instead of
                // DateCreated.
                var listMsgs = entities.ViewMessages.Where(m => m.UserId == userId && m.Type == 2 && m.DeactivationDate == null && (m.IsDeleted == true) != true).OrderByDescending(p => p.DateSendReceived).ToList();

                foreach (ViewMessage item in listMsgs)
                {
                    string toList = "";
                    string folderName = "";
                    string toListId = "";

                    // Each item costs two MessageUsers queries plus one name lookup per recipient
                    // and one for the sender, so the query count grows with the list.
                    toList = GetUsersForMessage(item.Id);
                    toListId = GetUsersIdForMessage(item.Id);
                    folderName = "Inbox";

                    // Folder is always set to Inbox here, and nullable reply, forward and delete
                    // flags become false when null.
                    ListNew.Add(new Poruka
                    {
                        Id = item.Id,
                        Type = item.Type,
                        Title = item.Title,
                        Body = item.Body,
                        Url = item.Url,
                        Folder = (int)Enumerators.FoldersMessage.Inbox,
                        FolderName = folderName,
                        Comment = item.Comment,
                        CreatedBy = item.CreatedBy,
                        FromUser = repo.GetNameUser(item.CreatedBy),
                        DateCreated = item.DateCreated,
                        ProjectName = item.ProjectName,
                        IsRead = item.IsRead,
                        IsReplayed = (bool)(item.IsReplayed.HasValue ? item.IsReplayed : false),
                        IsForwarded = (bool)(item.IsForwarded.HasValue ? item.IsForwarded : false),
                        IsDeleted = (bool)(item.IsDeleted.HasValue ? item.IsDeleted : false),
                        ToUserName = toList,
                        ToUserNameIds = toListId,
                        UserId = item.UserId,
                        DateSendReceived = item.DateSendReceived,
                        MessagePriority = (int)item.MessagePriority,
                        MessageUserId = item.MessageUserId
                    });;
                }

            }
            else if(fId == 2)
            {
                // Sent items are messages the user created whose Folder equals fId. ProjectName
                // stays empty and the flags are fixed to false because no recipient row is read.
                var listMsgs = entities.Messages.Where(m => m.CreatedBy == userId && m.Type == 2 && (m.Folder==fId)).OrderByDescending(p => p.DateCreated).ToList();

                foreach (Message item in listMsgs)
                {
                    string toList = "";
                    string folderName = "";
                    string toListId = "";

                    toList = GetUsersForMessage(item.Id);
                    toListId = GetUsersIdForMessage(item.Id);
                    toListId = GetUsersIdForMessage(item.Id);
                    // A Folder value matching none of the four enum members leaves folderName as
                    // an empty string.
                    if (item.Folder == (int)Enumerators.FoldersMessage.Inbox) { folderName = "Inbox"; }
                    else if (item.Folder == (int)Enumerators.FoldersMessage.Sent) { folderName = "Sent"; }
                    else if (item.Folder == (int)Enumerators.FoldersMessage.Draft) { folderName = "Draft"; }
                    else if (item.Folder == (int)Enumerators.FoldersMessage.Deleted) { folderName = "Deleted"; }

                    ListNew.Add(new Poruka
                    {
                        Id = item.Id,
                        Type = (int)item.Type,
                        Title = item.Title,
                        Body = item.Body,
                        Url = item.Url,
                        Folder = (long)item.Folder,
                        FolderName = folderName,
                        Comment = item.Comment,
                        CreatedBy = item.CreatedBy,
                        FromUser = repo.GetNameUser(item.CreatedBy),
                        DateCreated = item.DateCreated,
                        ProjectName = "",
                        IsRead = item.IsRead,
                        IsReplayed = false,
                        IsForwarded = false,
                        IsDeleted = false,
                        ToUserName = toList,
                        ToUserNameIds=toListId,
                        DateSendReceived = item.DateSentReceived,
                        MessagePriority = (int)item.MessagePriority
                    });
                }
               
            }
            else if (fId == 3)//DRAFT
            {
                // Drafts have no recipient-side data, so UserId and MessageUserId are 0 and
                // DateSendReceived is null.
                var listMsgs = entities.Messages.Where(m => m.CreatedBy == userId && m.Type == 2 && (m.Folder==fId)).OrderByDescending(p => p.DateCreated).ToList();


                foreach (Message item in listMsgs)
                {
                    string toList = "";
                    string folderName = "";
                    string toListId = "";

                    toList = GetUsersForMessage(item.Id);
                    toListId = GetUsersIdForMessage(item.Id);
                    if (item.Folder == (int)Enumerators.FoldersMessage.Inbox) { folderName = "Inbox"; }
                    else if (item.Folder == (int)Enumerators.FoldersMessage.Sent) { folderName = "Sent"; }
                    else if (item.Folder == (int)Enumerators.FoldersMessage.Draft) { folderName = "Draft"; }
                    else if (item.Folder == (int)Enumerators.FoldersMessage.Deleted) { folderName = "Deleted"; }

                    ListNew.Add(new Poruka
                    {
                        Id = item.Id,
                        Type = (int)item.Type,
                        Title = item.Title,
                        Body = item.Body,
                        Url = item.Url,
                        Folder = (long)item.Folder,
                        FolderName = folderName,
                        Comment = item.Comment,
                        CreatedBy = item.CreatedBy,
                        FromUser = repo.GetNameUser(item.CreatedBy),
                        DateCreated = item.DateCreated,
                        ProjectName = "",
                        IsRead = item.IsRead,
                        IsReplayed = false,
                        IsForwarded = false,
                        IsDeleted = false,
                        ToUserName = toList,
                        ToUserNameIds = toListId,
                        UserId = 0,
                        DateSendReceived = null,
                        MessagePriority = (int)item.MessagePriority,
                        MessageUserId = 0
                    });
                }

            }
            else if (fId == 4)//DELETED
            {
                // Recipient rows of this user whose IsDeleted is exactly true and which are not
                // deactivated. A null IsDeleted is not included.
                var listMsgs = entities.ViewMessages.Where(m => m.UserId == userId && m.Type == 2 && m.DeactivationDate == null && ((m.IsDeleted == true) == true)).OrderByDescending(p => p.DateCreated).ToList();
              
                if (listMsgs.Count > 0)
                {
                    foreach (ViewMessage item in listMsgs)
                    {
                        string toList = "";
                        string folderName = "";
                        string toListId = "";

                        toList = GetUsersForMessage(item.Id);
                        toListId = GetUsersIdForMessage(item.Id);
                        // These rows keep the Inbox folder and name, while the sender's own
                        // deleted messages added below carry their real Folder, so the two kinds
                        // can still be told apart in the result.
                        folderName = "Inbox";

                        ListNew.Add(new Poruka
                        {
                            Id = item.Id,
                            Type = item.Type,
                            Title = item.Title,
                            Body = item.Body,
                            Url = item.Url,
                            Folder = (int)Enumerators.FoldersMessage.Inbox,
                            FolderName = folderName,
                            Comment = item.Comment,
                            CreatedBy = item.CreatedBy,
                            FromUser = repo.GetNameUser(item.CreatedBy),
                            DateCreated = item.DateCreated,
                            ProjectName = item.ProjectName,
                            IsRead = item.IsRead,
                            IsReplayed = (bool)(item.IsReplayed.HasValue ? item.IsReplayed : false),
                            IsForwarded = (bool)(item.IsForwarded.HasValue ? item.IsForwarded : false),
                            IsDeleted = (bool)(item.IsDeleted.HasValue ? item.IsDeleted : false),
                            ToUserName = toList,
                            ToUserNameIds = toListId,
                            UserId = item.UserId,
                            DateSendReceived = item.DateSendReceived,
                            MessagePriority = (int)item.MessagePriority,
                            MessageUserId = item.MessageUserId
                        });;
                    }
                }



                // The second part appends the user's own messages whose Folder equals fId and
                // which are not deactivated. Each part is sorted by DateCreated on its own, so the
                // combined list is sorted only within each part.
                var listMsgsMT = entities.Messages.Where(m => m.CreatedBy == userId && m.Type == 2 && (m.Folder == fId) && m.DeactivationDate == null).OrderByDescending(p => p.DateCreated).ToList();

                if (listMsgsMT.Count > 0)
                {

                    foreach (Message item in listMsgsMT)
                    {
                        string toList = "";
                        string folderName = "";
                        string toListId = "";

                        toList = GetUsersForMessage(item.Id);
                        toListId = GetUsersIdForMessage(item.Id);
                        if (item.Folder == (int)Enumerators.FoldersMessage.Inbox) { folderName = "Inbox"; }
                        else if (item.Folder == (int)Enumerators.FoldersMessage.Sent) { folderName = "Sent"; }
                        else if (item.Folder == (int)Enumerators.FoldersMessage.Draft) { folderName = "Draft"; }
                        else if (item.Folder == (int)Enumerators.FoldersMessage.Deleted) { folderName = "Deleted"; }

                        ListNew.Add(new Poruka
                        {
                            Id = item.Id,
                            Type = (int)item.Type,
                            Title = item.Title,
                            Body = item.Body,
                            Url = item.Url,
                            Folder = (long)item.Folder,
                            FolderName = folderName,
                            Comment = item.Comment,
                            CreatedBy = item.CreatedBy,
                            FromUser = repo.GetNameUser(item.CreatedBy),
                            DateCreated = item.DateCreated,
                            ProjectName = "",
                            IsRead = item.IsRead,
                            IsReplayed = false,
                            IsForwarded = false,
                            IsDeleted = false,
                            ToUserName = toList,
                            ToUserNameIds = toListId,
                            UserId = 0,
                            DateSendReceived = item.DateSentReceived,
                            MessagePriority = (int)item.MessagePriority,
                            MessageUserId = 0
                        });
                    }
                }
                

            }


            return ListNew;
        }

        /// <summary>
        /// Type 1 rows for the user, with no filter on read, deleted or deactivated state.
        /// </summary>
        public List<ViewMessage> GetAllActiveNotificationsByUserId(long userId)
        {
            return entities.ViewMessages.Where(m => m.UserId == userId && m.Type == 1).OrderByDescending(p => p.DateCreated).ToList();
        }

        /// <summary>
        /// Only IsRead, UserId and Type are checked, so unread rows flagged deleted or deactivated
        /// are counted as well.
        /// </summary>
        public int GetNumberOfUnreadMessagesByUserId(long userId)
        {
            return entities.ViewMessages.Where(m => m.UserId == userId && m.IsRead == false && m.Type == 2).ToList().Count;
        }

        /// <summary>
        /// Filters by message id only, not by user. A Type 2 row with this id must exist; otherwise
        /// FirstOrDefault returns null and reading DateSendReceived from it throws.
        /// </summary>
        public DateTime? GetDateSendMessagesByUserId(long mId)
        {
            DateTime? dateRes;
            var prijmi = entities.ViewMessages.Where(m => m.Type == 2 && m.Id == mId).FirstOrDefault().DateSendReceived; 

            if (prijmi != null)
            {
                dateRes = prijmi;
            }
            else
            {
                dateRes = null;
            }
         
            return dateRes;
        }
        /// <summary>
        /// Same shape as the unread message count, but for Type 1 rows.
        /// </summary>
        public int GetNumberOfUnreadNotificationsByUserId(long userId)
        {
            return entities.ViewMessages.Where(m => m.UserId == userId && m.IsRead == false && m.Type == 1).ToList().Count;
        }

        /// <summary>
        /// Returns the first recipient row for this user and message pair, or null.
        /// </summary>
        public MessageUser GetMessageUserById(long userId, long mId)
        {
            return entities.MessageUsers.FirstOrDefault(o => o.UserId == userId && o.MessageId == mId);
        }

        /// <summary>
        /// Builds a semicolon-terminated list of recipient names. Two recipients give
        /// "nameA;nameB;", and no recipients give an empty string.
        /// </summary>
        public string GetUsersForMessage(long id)
        {
            string toList = "";
            List<MessageUser> listMS = entities.MessageUsers.Where(o => o.MessageId == id).ToList();
            foreach (var item in listMS)
            {
                toList = toList + repo.GetNameUser(item.UserId) + ";";
            }

            return toList;
        }

        /// <summary>
        /// Same order and format as GetUsersForMessage but with ids. Recipients 7 and 9 give
        /// "7;9;".
        /// </summary>
        public string GetUsersIdForMessage(long id)
        {
            string toList = "";
            List<MessageUser> listMS = entities.MessageUsers.Where(o => o.MessageId == id).ToList();
            foreach (var item in listMS)
            {
                toList = toList + item.UserId.ToString() + ";";
            }

            return toList;
        }

        /// <summary>
        /// Loads the recipient row together with its Message and User in the same query.
        /// </summary>
        public MessageUser GetMessageUserByMessageUserId(long id)
        {
            return entities.MessageUsers.Include(m => m.Message).Include(m => m.User).FirstOrDefault(o => o.Id == id);
        }

        /// <summary>
        /// Runs the same query as GetMessageUserByMessageUserId.
        /// </summary>
        public MessageUser GetNotificationUserByMessageUserId(long id)
        {
            return entities.MessageUsers.Include(m => m.Message).Include(m => m.User).FirstOrDefault(o => o.Id == id);
        }


        /// <summary>
        /// Only stages the delete; nothing is written until Save.
        /// </summary>
        public void DeleteMessageUser(long userId, long mId)
        {
            MessageUser msg = GetMessageUserById(userId, mId);
            entities.MessageUsers.DeleteObject(msg);
        }

        /// <summary>
        /// The message is inserted only on the next Save.
        /// </summary>
        public void Add(Message mesage)
        {
            entities.Messages.AddObject(mesage);
        }

        /// <summary>
        /// Recipient rows are staged the same way, so a message and its recipient rows added
        /// together are written by a single Save.
        /// </summary>
        public void AddMessageUser(MessageUser mUser)
        {
            entities.MessageUsers.AddObject(mUser);
        }

        /// <summary>
        /// id is a user id: every unread recipient row of that user is marked read, whatever
        /// message it belongs to.
        /// </summary>
        public void MarkAsRead(long id)
        {
            var mesageUserList = entities.MessageUsers.Where(m => m.UserId == id && m.IsRead==false).ToList();

            if (mesageUserList != null)
            {
                foreach (var pal in mesageUserList)
                {
                    pal.IsRead = true;
                    // Save runs once per row, so a failure partway leaves the earlier rows already
                    // written.
                    Save();
                }              
            }
        }

        /// <summary>
        /// Marks only the one recipient row of this user for message mId; does nothing if none
        /// exists.
        /// </summary>
        public void MarkAsReadByMsgId(long id, long mId)
        {
            var mesageUser = entities.MessageUsers.Where(m => m.MessageId == mId && m.UserId== id).FirstOrDefault();

            if (mesageUser != null)
            {
                mesageUser.IsRead = true;
                Save();
            }
        }
        /// <summary>
        /// mId here is the MessageUser row id, not a message id.
        /// </summary>
        public void MarkAsReadByMsgUsrId(long mId)
        {
            var mesageUser = entities.MessageUsers.Where(m => m.Id == mId).FirstOrDefault();

            if (mesageUser != null)
            {
                mesageUser.IsRead = true;
                Save();
            }
        }

        /// <summary>
        /// id is a MessageUser id and mId is a Message id. actionDel chooses the effect, and any
        /// other code does nothing.
        /// </summary>
        public void DeleteMessageUsers(long id, string actionDel, long mId)
        {
            // Code "1" flags the recipient row, which removes it from the Inbox listing and count
            // and adds it to the Deleted ones.
            if (actionDel == "1")
            {
                var mesageUser = entities.MessageUsers.Where(m => m.Id == id).FirstOrDefault();

                if (mesageUser != null)
                {
                    mesageUser.IsDeleted = true;
                    Save();
                }
            }
            else if (actionDel == "2")
            {
                var mesageUser = entities.Messages.Where(m => m.Id == mId).FirstOrDefault();

                if (mesageUser != null)
                {
                    mesageUser.Folder = (int)Enumerators.FoldersMessage.Deleted;
                    Save();
                }
            }
            else if (actionDel == "3")
            {
                var mesageUser = entities.Messages.Where(m => m.Id == mId).FirstOrDefault();

                if (mesageUser != null)
                {
                    mesageUser.Folder = (int)Enumerators.FoldersMessage.Deleted;
                    Save();
                }
            }
            else if (actionDel == "4")
            {
                var mesageUser = entities.MessageUsers.Where(m => m.Id == id).FirstOrDefault();
                var msgT = entities.Messages.Where(m => m.Id == mId).FirstOrDefault();

                if (mesageUser != null)
                {
                    mesageUser.DeactivationDate = DateTime.Now;
                    Save();
                }
                else if (msgT != null)
                {
                    msgT.DeactivationDate = DateTime.Now;
                    Save();
                }
            }
            
        }

        /// <summary>
        /// reply and replyall both set IsReplayed, and forward sets IsForwarded. Any other action
        /// still calls Save with no change made to the row.
        /// </summary>
        public void MarkAsMessageRepFor(long id, string action)
        {
            var mesageUser = entities.MessageUsers.Where(m => m.Id == id).FirstOrDefault();

            if (mesageUser != null)
            {

                switch (action)
                {
                    case "reply":
                        {
                            mesageUser.IsReplayed = true;
                            break;
                        }
                    case "replyall":
                        {
                            mesageUser.IsReplayed = true;
                            break;
                        }
                    case "forward":
                        {
                            mesageUser.IsForwarded = true;
                            break;
                        }
                }

                Save();
            }
        }

        /// <summary>
        /// Save runs even when no message is found, so any other changes pending in the context are
        /// written as well.
        /// </summary>
        public void Deactivate(long id)
        {
            Message msg = GetById(id);

            if (msg != null)
            {
                msg.DeactivationDate = DateTime.Now;
            }
            Save();
        }


        /// <summary>
        /// Writes every change staged in the shared context since the last save.
        /// </summary>
        public void Save()
        {
            entities.SaveChanges();
        }

        /// <summary>
        /// Staged only; the row is removed on the next Save.
        /// </summary>
        public void DeleteMessageById(long mId)
        {
            Message msg = GetById(mId);

            entities.Messages.DeleteObject(msg);
        }

        /// <summary>
        /// Staged only, like DeleteMessageById.
        /// </summary>
        public void DeleteMessageUserById(long mId, long userId)
        {
            MessageUser msg = GetByuserIdById(mId, userId);

            entities.MessageUsers.DeleteObject(msg);
        }

        /// <summary>
        /// Same query as GetMessageUserById, but takes the message id first.
        /// </summary>
        public MessageUser GetByuserIdById(long mId, long userId)
        {
            return entities.MessageUsers.FirstOrDefault(o => o.UserId == userId && o.MessageId == mId);
        }

        /// <summary>
        /// This runs two raw statements on its own connection, outside the entity context, so
        /// tracked entities can go stale. The first removes the recipient rows of message id. The
        /// second removes the message row with that id. Each statement logs
        /// its failure and does not stop the other.
        /// </summary>
        public static void DeleteMessage(long id)
        {
            // Recipient rows are deleted before the message, so no MessageUser row still points at
            // the message when it is removed.
            string deleteCommand = "DELETE FROM MessageUser WHERE MessageId=" + id.ToString();
            string deleteCommand2 = "DELETE FROM Message WHERE Id=" + id.ToString();

            // The connection string is read by name from the application's configuration, and one
            // connection object serves both commands.
            MySqlConnection con = new MySqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connectionStringMySql"].ConnectionString);

            using (MySqlCommand cmd = new MySqlCommand())
            {
                cmd.CommandText = deleteCommand;
                cmd.Connection = con;

                try
                {
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                }
                finally
                {
                    // Closing in finally lets the second command open the same connection again,
                    // even after the first one failed.
                    con.Close();
                }
            }

            using (MySqlCommand cmd2 = new MySqlCommand())
            {
                cmd2.CommandText = deleteCommand2;
                cmd2.Connection = con;

                try
                {
                    con.Open();
                    cmd2.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                }
                finally
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Builds a new SqlDatabase from the "connectionStringSql" setting on every access; nothing
        /// is cached.
        /// </summary>
        protected static SqlDatabase SqlDatabaseObject
        {
            get
            {
                return new SqlDatabase(ConfigurationReader.Get("connectionStringSql"));
            }
        }
    }
}
