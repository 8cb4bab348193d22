/*
 * Represents one user's session on top of the app's survey service connection: it creates chats,
 * uploads files and routes incoming chat notifications to the matching Chat. An unknown chat is
 * created on its first message. The constructor records the connection and subscribes to its chat
 * notifications, and the finalizer unsubscribes from that same recorded connection. The session
 * locks m_Chats wherever it reads or changes the list, and it raises OnNewChat outside that lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Magnet.BasicServicesModel;
using Magnet.SurveyServices.Access;
using Magnet.SurveyServicesModel;

namespace EntService
{
    public class EntSession
    {
        string m_Login;
        EntApp m_App;

        public EntSession(EntApp app, string login)
        {
            m_Login = login;
            m_App = app;
            m_RecentUsers = new RecentList(this, "Users");
            Advise();
        }

        ~EntSession()
        {
            Unadvise();
        }

        public string Login
        {
            get
            {
                return m_Login;
            }
        }

        public EntApp App
        {
            get
            {
                return m_App;
            }
        }

        public MagnetSurveyService Magnet
        {
            get
            {
                return m_App.Magnet;
            }
        }

        public Project Project
        {
            get
            {
                return m_App.Project;
            }
        }

        public string RegistryPath
        {
            get
            {
                // The login is appended with a trailing backslash, so App.RegistryPath must
                // already end in one for the parts to stay separate; for example "Root\" and "bob"
                // give "Root\bob\".
                return m_App.RegistryPath + m_Login + "\\";
            }
        }


        RecentList m_RecentUsers = null;
        public RecentList RecentUsers
        {
            get
            {
                return m_RecentUsers;
            }
        }


        List<Chat> m_Chats = new List<Chat>();
        /// <summary>
        /// This is the live list. The session changes it under lock(m_Chats), so other readers
        /// should take the same lock.
        /// </summary>
        public List<Chat> Chats
        {
            get
            {
                return m_Chats;
            }
        }

        public delegate void NewChatDelegate(Chat chat);
        /// <summary>
        /// A chat was created here or by another user.
        /// </summary>
        public event NewChatDelegate OnNewChat;

        /// <summary>
        /// The server assigns the chat id first, so if that call throws, nothing is recorded
        /// locally. Each attendant is then added to the recent users list, and OnNewChat is raised
        /// after the lock is released.
        /// </summary>
        public Chat CreateChat(string[] attendants)
        {
            ulong id = Magnet.Proxy.CreateChat(Magnet.SessionID, attendants);
            foreach (string user in attendants)
                m_RecentUsers.Add(user);
            Chat chat = new Chat(this, id, attendants);
            lock (m_Chats)
                m_Chats.Add(chat);
            FireNewChat(chat);
            return chat;
        }

        /// <summary>
        /// The messages that came while the user was offline.
        /// </summary>
        public void ReceiveUnreadMessages()
        {
            // Each unread message takes the same path as a live notification, so chats not yet
            // known are created and announced.
            foreach (ChatMessageNotification message in Magnet.Proxy.GetUnreadChatMessages(Magnet.SessionID))
                Magnet_OnChatNotification(message);
        }

        public void UploadFiles(string[] paths, Inbox[] inboxes)
        {
            // Streams are collected as they are opened, so the finally block closes every one that
            // was opened, even if a later file fails to open or the upload throws.
            List<FileStream> streams = new List<FileStream>();
            try
            {
                MagnetFile[] files = Array.ConvertAll(paths, path =>
                {
                    FileStream stream = File.OpenRead(path);
                    streams.Add(stream);
                    // Only the file name part of the path is sent, not the folder.
                    return new MagnetFile(stream, stream.Length, Path.GetFileName(path));
                });
                Magnet.Proxy.UploadFiles(Magnet.SessionID, files, inboxes);
            }
            finally
            {
                foreach (FileStream stream in streams)
                    stream.Close();
            }
        }

        void FireNewChat(Chat chat)
        {
            if (OnNewChat != null)
                OnNewChat(chat);
        }

        /// <summary>
        /// Hands each notification to its chat; the first message of another user's chat opens it.
        /// </summary>
        void Magnet_OnChatNotification(ChatNotification notification)
        {
            Chat chat;
            bool created = false;
            ChatMessageNotification message = notification as ChatMessageNotification;
            lock (m_Chats)
            {
                // Only a message notification carries attendants, so only a message can create a
                // missing chat. Other notification kinds for an unknown chat are dropped.
                chat = m_Chats.Find(c => c.ID == notification.ChatID);
                if (chat == null && message != null)
                {
                    chat = new Chat(this, message.ChatID, message.Attendants);
                    m_Chats.Add(chat);
                    created = true;
                }
            }
            // The event is raised outside the lock, so handlers can use Chats without deadlocking.
            if (created)
                FireNewChat(chat);
            if (chat != null)
                chat.Notify(notification);
        }

        // The connection advised, kept so that unadvising after logout does not connect again.
        MagnetSurveyService m_Advised;

        void Advise()
        {
            // Unadvise uses this stored reference rather than m_App.Magnet.
            m_Advised = m_App.Magnet;
            m_Advised.Proxy.OnChatNotification += Magnet_OnChatNotification;
        }

        void Unadvise()
        {
            m_Advised.Proxy.OnChatNotification -= Magnet_OnChatNotification;
        }
    }
}
