/*
 * Shows the server the service talks to, as the proxy reads it from its configuration.
 */
using System;
using System.Windows.Forms;
using EntUtils;

namespace EntService
{
    public partial class OptionsDlg : Form
    {
        private BasicService m_Service;

        public OptionsDlg(BasicService service)
        {
            m_Service = service;
            InitializeComponent();
        }

        private void OptionsDlg_Load(object sender, EventArgs e)
        {
            CenterToParent();
            EntApp.TranslateControls(this);
            try
            {
                // The name is read each time the dialog loads; it is not kept in the dialog.
                ServerEdit.Text = m_Service.App.Magnet.Proxy.GetServerName();
            }
            catch (Exception ex)
            {
                // On failure the read-only box shows the error message in place of a name, and the
                // error also goes to the event log.
                ServerEdit.Text = ex.Message;
                ErrorLog.Report(ex);
            }
        }

        private void OKButton1_Click(object sender, EventArgs e)
        {
            // The OK button also acts as Cancel and returns DialogResult.Cancel, so closing sets
            // no other result.
            Close();
        }
    }
}
