/*
 * A tree node that carries an EntInbox. Its label is the given name, or the inbox's own name when
 * the given name is null, while ToString always returns the inbox's name.
 */
using System;
using System.Windows.Forms;

namespace EntService
{
    class InboxTreeNode : TreeNode
    {
        private EntInbox m_Inbox;
        public EntInbox Inbox
        {
            get { return m_Inbox; }
        }

        public InboxTreeNode(EntInbox inbox, String strName)
        {
            m_Inbox = inbox;
            Text = (strName == null) ? inbox.Inbox.Name : strName;
        }

        public override string ToString()
        {
            return m_Inbox.Inbox.Name;
        }
    }
}
