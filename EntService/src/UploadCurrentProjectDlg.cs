/*
 * Uploads the host's current project: OK asks the host to write it into an empty folder; once the
 * host reports ready, what it wrote goes to the inboxes checked in the tree. Cancel tells the
 * host the request is cancelled.
 */
using System;
using System.IO;
using System.Windows.Forms;
using EntUtils;
using Magnet.BasicServicesModel;

namespace EntService
{
    public partial class UploadCurrentProjectDlg : Form
    {
        private BasicService m_Service;
        // Raise the MT variant of the request.
        private bool m_MT;
        /// <summary>
        /// Set only when OK reaches HostRequest.Start. Cancel uses it to tell the host that the
        /// request is cancelled.
        /// </summary>
        private RequestEventsHandler m_Handler;
        /// <summary>
        /// Stays null until OK creates the folder. FormClosed checks this before deleting anything.
        /// </summary>
        private string m_Folder;
        /// <summary>
        /// Captured at OK, so changing the checks afterwards does not change where Upload sends the
        /// files.
        /// </summary>
        private Inbox[] m_Inboxes;

        public UploadCurrentProjectDlg(BasicService service, bool mt)
        {
            m_Service = service;
            m_MT = mt;
            InitializeComponent();
        }

        private void UploadCurrentProjectDlg_Load(object sender, EventArgs e)
        {
            Icon = EntService.Upload;
            CenterToParent();
            EntApp.TranslateControls(this);
            try
            {
                Inboxes.Fill(InboxTree, m_Service.App.Session);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void OKButton1_Click(object sender, EventArgs e)
        {
            try
            {
                m_Inboxes = Inboxes.Checked(InboxTree);
                // A random name under the temp path gives a new folder, so the folder starts empty
                // for the host to write into.
                m_Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(m_Folder);
                m_Handler = HostRequest.Start(this, ProgressBar1, ErrorLabel, Upload);
                // Disabled so that a second click cannot start another request. A second request
                // would overwrite m_Folder and m_Handler, and the first folder would never be
                // deleted.
                OKButton1.Enabled = false;
                // When the host returns false, the dialog closes with OK at once, and this click
                // does not lead to Upload.
                if (!m_Service.FireRequestCurrentProject(m_Folder, m_Handler, m_MT))
                    DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void Upload()
        {
            try
            {
                // Directory.GetFiles takes only the files at the folder's top level; anything in
                // subfolders is not uploaded.
                m_Service.App.Session.UploadFiles(Directory.GetFiles(m_Folder), m_Inboxes);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void CancelButton1_Click(object sender, EventArgs e)
        {
            // m_Handler is null if OK was never pressed or failed before HostRequest.Start
            // returned.
            if (m_Handler != null)
                m_Handler.SetCancelled(true);
            Close();
        }

        private void UploadCurrentProjectDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every way of closing the form. The recursive delete removes whatever the
            // host wrote.
            if (m_Folder != null)
                Directory.Delete(m_Folder, true);
        }

        private void ShowError(Exception ex)
        {
            ErrorLabel.Text = ex.Message;
            ErrorLog.Report(ex);
        }
    }
}
