/*
 * The window of one chat: the lines so far and those that arrive, a line to say, and Leave.
 * Closing the window leaves the chat. While the window is not in use the unread icon shows that
 * a line arrived.
 */
using System;
using System.Windows.Forms;
using EntUtils;

namespace EntService
{
    public partial class ChatDlg : Form
    {
        private Chat m_Chat;

        public ChatDlg(Chat chat)
        {
            m_Chat = chat;
            InitializeComponent();
        }

        private void ChatDlg_Load(object sender, EventArgs e)
        {
            Icon = EntService.online;
            LeaveButton.Image = EntService.LeaveChat;
            CenterToParent();
            EntApp.TranslateControls(this);
            Text = string.Join(", ", m_Chat.Attendants);
            // Subscribing returns the lines said so far, which are written here; every later line
            // arrives through Chat_OnLine.
            foreach (string line in m_Chat.Subscribe(Chat_OnLine))
                HistoryEdit.AppendText(line + Environment.NewLine);
        }

        private void Chat_OnLine(string line)
        {
            // This runs on the thread that added the line, while the chat's lines are locked. The
            // control updates therefore go through HostRequest.Post with this window.
            HostRequest.Post(this, delegate
            {
                HistoryEdit.AppendText(line + Environment.NewLine);
                // After a close notification the chat is closed, so the line that reports the
                // closing also disables Say.
                SayButton.Enabled = !m_Chat.IsClosed;
                // The unread icon is shown only when the window lacks focus; ChatDlg_Activated
                // puts the online icon back.
                if (!ContainsFocus)
                    Icon = EntService.UnreadMsg;
            });
        }

        private void ChatDlg_Activated(object sender, EventArgs e)
        {
            Icon = EntService.online;
        }

        private void SayButton_Click(object sender, EventArgs e)
        {
            try
            {
                m_Chat.Say(MessageEdit.Text);
                // The text is cleared only when Say succeeded. A failed message stays in the box,
                // and its error is written into the history.
                MessageEdit.Clear();
            }
            catch (Exception ex)
            {
                HistoryEdit.AppendText(ex.Message + Environment.NewLine);
                ErrorLog.Report(ex);
            }
        }

        private void LeaveButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult ends the dialog and runs ChatDlg_FormClosed, which is where the
            // chat is left.
            DialogResult = DialogResult.Cancel;
        }

        private void ChatDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The handler is removed first so no later line is posted to the closed window. The
            // IsClosed check skips leaving a chat that the server has closed or that was already
            // left.
            m_Chat.OnLine -= Chat_OnLine;
            try
            {
                if (!m_Chat.IsClosed)
                    m_Chat.Leave();
            }
            catch (Exception ex)
            {
                ErrorLog.Report(ex);
            }
        }
    }
}
