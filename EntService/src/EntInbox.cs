/*
 * Wraps one inbox and caches its file list and its child inboxes, building each list on first read
 * from ListFiles and GetSubObjects. The constructor subscribes to the inbox's sub-object added and
 * removed events, and the finalizer unsubscribes them. Either event clears both caches, so the
 * next read rebuilds them from the inbox. Each cache has its own lock, so reading files and
 * reading children do not block each other.
 */
using System;
using System.Collections.Generic;
using Magnet.BasicServicesModel;

namespace EntService
{
    public class EntInbox
    {
        private IObjectWithInbox m_Inbox;
        private object m_FilesLockObj = new Object();
        private List<MagnetFileInfoItem> m_Files;
        private object m_ChildsLockObj = new Object();
        private List<EntInbox> m_Childs;

        public IObjectWithInbox Inbox
        {
            get { return m_Inbox; }
        }

        public EntInbox(IObjectWithInbox inbox)
        {
            m_Inbox = inbox;
            Advise();
        }

        ~EntInbox()
        {
            Unadvise();
        }

        public List<MagnetFileInfoItem> Files
        {
            get
            {
                // The check and the build happen under the lock, so two threads reading at once
                // build the list only once. Callers get the cached list itself, and assigning null
                // through the setter forces a reload on the next read.
                lock (m_FilesLockObj)
                {
                    if (m_Files == null)
                    {
                        List<MagnetFileInfoItem> Files = new List<MagnetFileInfoItem>();
                        MagnetFileInfo[] FileList = m_Inbox.ObjectInbox.ListFiles();
                        foreach (MagnetFileInfo file in FileList)
                        {
                            Files.Add(new MagnetFileInfoItem(file));
                        }
                        m_Files = Files;
                    }
                    return m_Files;
                }
            }

            set
            {
                lock (m_FilesLockObj)
                {
                    m_Files = value;
                }
            }
        }

        public List<EntInbox> Childs
        {
            get
            {
                lock (m_ChildsLockObj)
                {
                    if (m_Childs == null)
                    {
                        List<EntInbox> Childs = new List<EntInbox>();
                        IObjectWithInbox[] objects = m_Inbox.GetSubObjects();
                        // Each child wrapper subscribes to its own inbox when it is constructed,
                        // so the tree is built one level per read of Childs.
                        foreach (IObjectWithInbox objectWithInbox in objects)
                        {
                            Childs.Add(new EntInbox(objectWithInbox));
                        }
                        m_Childs = Childs;
                    }
                    return m_Childs;
                }
            }

            set
            {
                lock (m_ChildsLockObj)
                {
                    m_Childs = value;
                }
            }
        }

        void Advise()
        {
            // A null inbox leaves the wrapper unsubscribed; Unadvise checks the same way.
            if (m_Inbox == null)
                return;
            m_Inbox.SubObjectAdded += Inbox_SubObject_Changed;
            m_Inbox.SubObjectRemoved += Inbox_SubObject_Changed;
        }
        void Unadvise()
        {
            if (m_Inbox == null)
                return;
            m_Inbox.SubObjectAdded -= Inbox_SubObject_Changed;
            m_Inbox.SubObjectRemoved -= Inbox_SubObject_Changed;
        }

        /// <summary>
        /// Which sub-object changed is ignored, and both caches are dropped.
        /// </summary>
        void Inbox_SubObject_Changed(IObjectWithInbox Inbox)
        {
            lock (m_FilesLockObj)
            {
                m_Files = null;
            }
            lock (m_ChildsLockObj)
            {
                m_Childs = null;
            }
        }
    }
}
