/*
 * Logs the user on: login and password, and whether to end the user's session elsewhere. A
 * failed logon leaves the dialog open with the server's message.
 */
using System;
using System.Windows.Forms;
using EntUtils;

namespace EntService
{
    public partial class LogonDlg : Form
    {
        private BasicService m_Service;

        public LogonDlg(BasicService service)
        {
            m_Service = service;
            InitializeComponent();
        }

        private void LogonDlg_Load(object sender, EventArgs e)
        {
            Icon = EntService.offline;
            CenterToParent();
            EntApp.TranslateControls(this);
        }

        private void OKButton1_Click(object sender, EventArgs e)
        {
            try
            {
                m_Service.Logon(LoginEdit.Text, PasswordEdit.Text, DisconnectCheck.Checked);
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
