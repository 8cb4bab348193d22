/*
 * Starts a chat: the user checks the attendants among the users, those chosen lately first. The
 * chat's window opens once the server has created it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EntUtils;
using Magnet.BasicServices.Proxy;
using Magnet.BasicServicesModel;

namespace EntService
{
    public partial class CreateChatDlg : Form
    {
        private BasicService m_Service;

        public CreateChatDlg(BasicService service)
        {
            m_Service = service;
            InitializeComponent();
        }

        private void CreateChatDlg_Load(object sender, EventArgs e)
        {
            Icon = EntService.online;
            CenterToParent();
            EntApp.TranslateControls(this);
            try
            {
                EntSession session = m_Service.App.Session;
                // Recent users come first, in their stored order. The server's users follow,
                // without the logged-on user and without repeats. For example, recent ["bob"],
                // server ["ann","bob","cy"] and login "ann" give ["bob","cy"].
                List<string> users = new List<string>(session.RecentUsers.Items);
                foreach (UserInfo user in ((ISessionProxy)session.Magnet.Proxy).GetUsersInfo(session.Magnet.SessionID))
                    if (user.Login != session.Login && !users.Contains(user.Login))
                        users.Add(user.Login);
                UsersList.Items.AddRange(users.ToArray());
            }
            catch (Exception ex)
            {
                // AddRange runs last, so a failure leaves the list empty and shows only the error.
                ErrorLabel.Text = ex.Message;
                ErrorLog.Report(ex);
            }
        }

        private void OKButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // The checked logins are copied in list order. With none checked, an empty array
                // goes to CreateChat.
                string[] attendants = new string[UsersList.CheckedItems.Count];
                UsersList.CheckedItems.CopyTo(attendants, 0);
                m_Service.App.Session.CreateChat(attendants);
                // The dialog closes only after CreateChat returns. On failure it stays open and
                // shows the error.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ErrorLabel.Text = ex.Message;
                ErrorLog.Report(ex);
            }
        }

        private void CancelButton1_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
