/*
 * Keeps one chat's history and hands each new line to the subscribed handlers. Lines come from two
 * places: the user's own Say, and the server's notifications passed in through Notify. Both go
 * through AddLine, which holds the lock on m_Lines, the same lock Subscribe takes. Leave and a
 * close notification both mark the chat closed and remove it from the session's Chats, locking
 * that list. A notification of any other type adds nothing.
 */
using System;
using System.Collections.Generic;
using EntUtils;
using Magnet.BasicServicesModel;

namespace EntService
{
    /// <summary>
    /// A chat of the logged-on user: its attendants and the lines said so far. Messages that
    /// arrive are marked read once they are added.
    /// </summary>
    public class Chat
    {
        public delegate void OnLineDelegate(string line);
        public event OnLineDelegate OnLine;

        private EntSession m_Session;
        private ulong m_ID;
        private string[] m_Attendants;
        /// <summary>
        /// Also the lock shared by Subscribe and AddLine.
        /// </summary>
        private List<string> m_Lines = new List<string>();
        private bool m_Closed;

        public Chat(EntSession session, ulong id, string[] attendants)
        {
            m_Session = session;
            m_ID = id;
            m_Attendants = attendants;
        }

        public ulong ID
        {
            get { return m_ID; }
        }

        public string[] Attendants
        {
            get { return m_Attendants; }
        }

        /// <summary>
        /// True once the user left or the server closed the chat.
        /// </summary>
        public bool IsClosed
        {
            get { return m_Closed; }
        }

        /// <summary>
        /// Returns the lines so far and hands every later one to the handler.
        /// </summary>
        public string[] Subscribe(OnLineDelegate handler)
        {
            // Adding the handler and taking the copy under one lock means a line added at the same
            // time is either in the returned array or delivered to the handler, never both and
            // never neither.
            lock (m_Lines)
            {
                OnLine += handler;
                return m_Lines.ToArray();
            }
        }

        public void Say(string msg)
        {
            // The line is added only after the server call returns, so a Say that throws leaves
            // the history unchanged. For example, login "ann" and msg "hi" give the line "ann:
            // hi".
            m_Session.Magnet.Proxy.Say(m_Session.Magnet.SessionID, m_ID, msg);
            AddLine(m_Session.Login + ": " + msg);
        }

        public void Leave()
        {
            // The flag is set and the chat removed before the server call, so a LeaveChat that
            // throws still leaves the chat closed on this side.
            m_Closed = true;
            lock (m_Session.Chats)
                m_Session.Chats.Remove(this);
            m_Session.Magnet.Proxy.LeaveChat(m_Session.Magnet.SessionID, m_ID);
        }

        internal void Notify(ChatNotification notification)
        {
            ChatMessageNotification message = notification as ChatMessageNotification;
            UserChatStatusNotification status = notification as UserChatStatusNotification;
            if (message != null)
            {
                AddLine(message.Msg);
                // A failure to mark the message read is only reported; the line stays in the
                // history.
                try
                {
                    m_Session.Magnet.Proxy.MarkMsgAsRead(m_Session.Magnet.SessionID, message.MsgID);
                }
                catch (Exception ex)
                {
                    ErrorLog.Report(ex);
                }
            }
            else if (status != null)
            {
                AddLine(string.Format(EntApp.Translate(status.Joined ? "{0} joined the chat." : "{0} left the chat."), status.UserLogin));
            }
            else if (notification is ChatCloseNotification)
            {
                m_Closed = true;
                lock (m_Session.Chats)
                    m_Session.Chats.Remove(this);
                AddLine(EntApp.Translate("The chat is closed."));
            }
        }

        private void AddLine(string line)
        {
            lock (m_Lines)
            {
                m_Lines.Add(line);
                // Handlers run inside the lock on the caller's thread, so a handler that blocks
                // holds up every later line.
                if (OnLine != null)
                    OnLine(line);
            }
        }
    }
}
