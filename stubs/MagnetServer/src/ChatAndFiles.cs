// Stand-in for the Magnet enterprise server: chats with unread messages kept per user, and file
// storage per inbox. All state is in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Magnet.BasicServices.ServicesContracts;
using Magnet.BasicServicesModel;

namespace MagnetServer
{
    class StoredFile
    {
        public ulong ID;
        public ulong InboxID;
        public string Name;
        public byte[] Data;
        public DateTime TransferDate;
    }

    partial class MagnetService : IChatService, IFileTransferService
    {
        const ulong DumpInbox = 0;
        readonly Dictionary<ulong, List<string>> Chats = new Dictionary<ulong, List<string>>();
        readonly Dictionary<string, List<ChatMessageNotificationDataContract>> Unread = new Dictionary<string, List<ChatMessageNotificationDataContract>>();
        readonly HashSet<ulong> Inboxes = new HashSet<ulong>();
        readonly Dictionary<ulong, StoredFile> Files = new Dictionary<ulong, StoredFile>();

        List<string> GetChat(ulong chatID)
        {
            List<string> attendants;
            if (!Chats.TryGetValue(chatID, out attendants))
                throw Fault(30003, "Unknown chat.");
            return attendants;
        }

        List<ChatMessageNotificationDataContract> UnreadOf(string login)
        {
            List<ChatMessageNotificationDataContract> messages;
            if (!Unread.TryGetValue(login, out messages))
                Unread[login] = messages = new List<ChatMessageNotificationDataContract>();
            return messages;
        }

        void ToChat(IEnumerable<string> logins, ChatNotificationDataContract notification)
        {
            foreach (Session session in Sessions.Values.Where(s => logins.Contains(s.Login)))
                session.ChatQueue.Add(notification);
        }

        public ulong CreateChat(ulong SessionID, string[] Attendants)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                ulong chatID = NextID();
                Chats[chatID] = Attendants.Union(new string[] { session.Login }).ToList();
                return chatID;
            }
        }

        public ulong Say(ulong SessionID, ulong ChatID, string Msg)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                List<string> attendants = GetChat(ChatID);
                ChatMessageNotificationDataContractEx message = new ChatMessageNotificationDataContractEx { ChatID = ChatID, Attendants = attendants.ToArray(), Msg = Msg, MsgID = NextID(), Timestamp = DateTime.Now, UTCTimestamp = DateTime.UtcNow };
                List<string> others = attendants.Where(a => a != session.Login).ToList();
                foreach (string login in others)
                    UnreadOf(login).Add(message);
                ToChat(others, message);
                return message.MsgID;
            }
        }

        public void MarkMsgAsRead(ulong SessionID, ulong MessageID)
        {
            lock (Lock)
                UnreadOf(Get(SessionID).Login).RemoveAll(m => m.MsgID == MessageID);
        }

        public uint GetUnreadChatMsgCount(ulong SessionID)
        {
            lock (Lock)
                return (uint)UnreadOf(Get(SessionID).Login).Count;
        }

        public ChatMessageNotificationDataContract[] GetUnreadChatMessages(ulong SessionID)
        {
            lock (Lock)
                return UnreadOf(Get(SessionID).Login).ToArray();
        }

        /// <summary>
        /// The others learn that the user left; a chat left with fewer than two attendants closes.
        /// </summary>
        public void LeaveChat(ulong SessionID, ulong ChatID)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                List<string> attendants = GetChat(ChatID);
                attendants.Remove(session.Login);
                ToChat(attendants, new UserChatStatusNotificationDataContractEx { ChatID = ChatID, UserLogin = session.Login, Joined = false, Timestamp = DateTime.Now, UTCTimestamp = DateTime.UtcNow });
                if (attendants.Count < 2)
                {
                    Chats.Remove(ChatID);
                    ToChat(attendants, new ChatClosedNotificationDataContractEx { ChatID = ChatID, Timestamp = DateTime.Now, UTCTimestamp = DateTime.UtcNow });
                }
            }
        }

        public IAsyncResult BeginReceiveChatNotification(ulong SessionID, AsyncCallback callback, object state)
        {
            return Poll(Locked(SessionID).ChatQueue, callback, state);
        }

        public ChatNotificationDataContract EndReceiveChatNotification(IAsyncResult result)
        {
            return EndPoll<ChatNotificationDataContract>(result);
        }

        ulong NewInbox()
        {
            ulong inboxID = NextID();
            Inboxes.Add(inboxID);
            return inboxID;
        }

        /// <summary>
        /// Splits the body by the lengths in Files and stores each file in every given inbox.
        /// </summary>
        void Store(UploadMultiFileTrasferInfo Info, ulong[] inboxIDs)
        {
            MemoryStream body = new MemoryStream();
            Info.FileData.CopyTo(body);
            lock (Lock)
            {
                Session session = Get(Info.SessionID);
                if (inboxIDs.Any(i => i != DumpInbox && !Inboxes.Contains(i)))
                    throw Fault(30002, "Unknown inbox.");
                long offset = 0;
                foreach (FileTrasferInfo file in Info.Files)
                {
                    byte[] data = new byte[file.Length];
                    Array.Copy(body.GetBuffer(), offset, data, 0, file.Length);
                    offset += file.Length;
                    foreach (ulong inboxID in inboxIDs)
                    {
                        StoredFile stored = new StoredFile { ID = NextID(), InboxID = inboxID, Name = file.Name, Data = data, TransferDate = DateTime.Now };
                        Files.Add(stored.ID, stored);
                    }
                    Console.WriteLine(session.Login + " uploaded " + file.Name + " (" + file.Length + " bytes)");
                }
            }
        }

        public void UploadFiles(UploadMultiFileTrasferInfo Info)
        {
            Store(Info, Info.DestinationInboxIDs);
        }

        /// <summary>
        /// A dump is kept outside every inbox and counts in the storage used.
        /// </summary>
        public void UploadTechInfo(UploadMultiFileTrasferInfoTech Info)
        {
            Console.Write("tech dump " + Info.DumpType + ": ");
            Store(Info, new ulong[] { DumpInbox });
        }

        public MagnetFileInfo[] ListFiles(ulong SessionID, ulong InboxID)
        {
            lock (Lock)
            {
                Get(SessionID);
                if (!Inboxes.Contains(InboxID))
                    throw Fault(30002, "Unknown inbox.");
                return Files.Values.Where(f => f.InboxID == InboxID).Select(f => new MagnetFileInfo { ID = f.ID, Name = Path.GetFileNameWithoutExtension(f.Name), Extension = Path.GetExtension(f.Name).TrimStart('.'), TransferDate = f.TransferDate }).ToArray();
            }
        }

        public DownloadFileInfo DownloadFiles(DownloadFileRequest Request)
        {
            lock (Lock)
            {
                Get(Request.SessionID);
                StoredFile file;
                if (!Files.TryGetValue(Request.FileIdentifier, out file) || file.InboxID == DumpInbox)
                    throw Fault(30004, "Unknown file.");
                return new DownloadFileInfo { FileName = file.Name, Length = file.Data.LongLength, FilesStream = new MemoryStream(file.Data) };
            }
        }
    }
}
