/*
 * Builds the inbox tree from the session's projects, one root per project with a child node per
 * member, fully expanded, and later collects the inboxes whose nodes are checked. Fill must run
 * first, since Checked reads back only the nodes Fill made.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Magnet.BasicServicesModel;
using Magnet.SurveyServicesModel;

namespace EntService
{
    /// <summary>
    /// The tree of inboxes the dialogs offer: the user's projects, each with its members.
    /// </summary>
    static class Inboxes
    {
        public static void Fill(TreeView tree, EntSession session)
        {
            // Clearing makes a second fill replace the tree instead of adding to it.
            tree.Nodes.Clear();
            foreach (Project project in session.Magnet.GetProjects())
            {
                EntInbox inbox = new EntInbox(project);
                InboxTreeNode node = new InboxTreeNode(inbox, null);
                foreach (EntInbox member in inbox.Childs)
                    node.Nodes.Add(new InboxTreeNode(member, null));
                tree.Nodes.Add(node);
            }
            tree.ExpandAll();
        }

        public static Inbox[] Checked(TreeView tree)
        {
            List<Inbox> found = new List<Inbox>();
            AddChecked(tree.Nodes, found);
            return found.ToArray();
        }

        private static void AddChecked(TreeNodeCollection nodes, List<Inbox> found)
        {
            // Walks depth first, so a checked project comes before its checked members.
            foreach (InboxTreeNode node in nodes)
            {
                if (node.Checked)
                    found.Add(node.Inbox.Inbox.ObjectInbox);
                AddChecked(node.Nodes, found);
            }
        }
    }
}
