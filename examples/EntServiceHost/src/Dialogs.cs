using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace EntServiceHost
{
    /// <summary>
    /// Plays the user in the service's dialogs, which run on threads of their own: "Name=value"
    /// types the value into the control Name, or checks and selects the item shown as value in a
    /// list or tree; "Name" clicks the button Name.
    /// </summary>
    public static class Dialogs
    {
        const int Timeout = 30000;

        public static Form[] Open()
        {
            while (true)
            {
                try
                {
                    return Application.OpenForms.Cast<Form>().ToArray();
                }
                catch (InvalidOperationException)
                {
                    // A form opened or closed while the list was read.
                }
            }
        }

        /// <summary>
        /// The first form shown that is not among those before.
        /// </summary>
        public static Form WaitNew(Form[] before)
        {
            return Wait(() => Open().FirstOrDefault(f => !before.Contains(f) && Ready(f)));
        }

        /// <summary>
        /// The form shown last that has the control the word names.
        /// </summary>
        public static Form Top(string word)
        {
            return Wait(() => Open().LastOrDefault(f => Ready(f) && f.Controls.Find(word.Split('=')[0], true).Length > 0));
        }

        /// <summary>
        /// Shown, with its window made on its own thread: under Mono a form is visible and has a
        /// handle before it knows its thread, and until then Invoke runs on the caller's thread.
        /// </summary>
        static bool Ready(Form form)
        {
            return form.Visible && form.IsHandleCreated && form.InvokeRequired;
        }

        /// <summary>
        /// Waits until the dialog's window is gone, not only hidden: under Mono the caret and its
        /// timer are shared by all UI threads, so a dialog still closing races the next one.
        /// A dialog that stays open tells why in its ErrorLabel.
        /// </summary>
        public static void WaitClosed(Form form)
        {
            try
            {
                if (form != null)
                    Wait(() => form.IsDisposed || !form.IsHandleCreated ? form : null);
            }
            catch (TimeoutException)
            {
                throw new TimeoutException(form.Name + " stayed open. " + Error(form));
            }
        }

        static string Error(Form form)
        {
            Control[] error = form.Controls.Find("ErrorLabel", false);
            return error.Length > 0 ? error[0].Text : "";
        }

        /// <summary>
        /// Waits for the item to pick, as a dialog may still be filling its lists.
        /// </summary>
        public static void Act(Form form, string word)
        {
            int equals = word.IndexOf('=');
            Control[] found = form.Controls.Find(equals < 0 ? word : word.Substring(0, equals), true);
            if (found.Length == 0)
                throw new ArgumentException(form.Name + " has no control " + word);
            if (equals < 0)
                Click(form, (Button)found[0]);
            else
            {
                try
                {
                    Wait(() => (bool)form.Invoke(new Func<bool>(() => Set(found[0], word.Substring(equals + 1)))) ? form : null);
                }
                catch (TimeoutException)
                {
                    throw new TimeoutException(form.Name + " does not show " + word + ". " + Error(form));
                }
            }
        }

        /// <summary>
        /// Returns when the click is handled, or when it opened another form (a modal one).
        /// </summary>
        static void Click(Form form, Button button)
        {
            int open = Open().Length;
            IAsyncResult clicked = form.BeginInvoke(new MethodInvoker(button.PerformClick));
            Wait(() => clicked.IsCompleted || Open().Length > open ? form : null);
        }

        /// <summary>
        /// False when the list or tree does not show the item.
        /// </summary>
        static bool Set(Control control, string value)
        {
            if (control is ListBox)
            {
                ListBox list = (ListBox)control;
                int index = list.FindStringExact(value);
                if (index < 0)
                    return false;
                list.SelectedIndex = index;
                if (list is CheckedListBox)
                    ((CheckedListBox)list).SetItemChecked(index, true);
            }
            else if (control is TreeView)
            {
                TreeNode node = Find(((TreeView)control).Nodes, value);
                if (node == null)
                    return false;
                node.Checked = true;
                ((TreeView)control).SelectedNode = node;
            }
            else if (control is ListView)
            {
                ListViewItem item = ((ListView)control).Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == value);
                if (item == null)
                    return false;
                item.Checked = true;
                item.Selected = true;
            }
            else if (control is CheckBox)
                ((CheckBox)control).Checked = bool.Parse(value);
            else
                control.Text = value;
            return true;
        }

        static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                TreeNode found = node.Text == text ? node : Find(node.Nodes, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        static T Wait<T>(Func<T> found) where T : class
        {
            for (int waited = 0; waited < Timeout; waited += 50)
            {
                T result = found();
                if (result != null)
                    return result;
                Thread.Sleep(50);
            }
            throw new TimeoutException("The dialogs did not get there.");
        }
    }
}
