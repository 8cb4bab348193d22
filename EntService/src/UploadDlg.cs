/*
 * Uploads local files to the inboxes the user checks in the tree of projects and members. Each
 * path typed is added to the list of files.
 */
using System;
using System.Windows.Forms;
using EntUtils;

namespace EntService
{
    public partial class UploadDlg : Form
    {
        private BasicService m_Service;

        public UploadDlg(BasicService service)
        {
            m_Service = service;
            InitializeComponent();
        }

        private void UploadDlg_Load(object sender, EventArgs e)
        {
            Icon = EntService.Upload;
            CenterToParent();
            EntApp.TranslateControls(this);
            try
            {
                // If the tree cannot be filled, the message is shown and the dialog stays usable,
                // with whatever the tree already holds.
                Inboxes.Fill(InboxTree, m_Service.App.Session);
            }
            catch (Exception ex)
            {
                ErrorLabel.Text = ex.Message;
                ErrorLog.Report(ex);
            }
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // The path is added as typed, even when empty or a duplicate; nothing checks that the
            // file exists.
            FilesList.Items.Add(FileEdit.Text);
            FileEdit.Clear();
        }

        private void UploadButton_Click(object sender, EventArgs e)
        {
            try
            {
                string[] files = new string[FilesList.Items.Count];
                // CopyTo into a string array works because AddButton_Click is the only code that
                // adds items, and it adds only strings.
                FilesList.Items.CopyTo(files, 0);
                // The checked inboxes are read at click time. The call is made even when no files
                // or inboxes are selected.
                m_Service.App.Session.UploadFiles(files, Inboxes.Checked(InboxTree));
                // The dialog closes with OK only after UploadFiles returns. A failure keeps the
                // dialog open with the message shown.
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
