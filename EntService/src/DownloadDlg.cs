/*
 * Downloads the files checked in an inbox's list into a folder, then asks the host to import
 * them. A file that cannot be written opens FileOpenWarningDlg, whose choice applies to that file
 * and, when remembered, to the next ones of this download.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using EntUtils;
using Magnet.BasicServicesModel;

namespace EntService
{
    public partial class DownloadDlg : Form
    {
        private BasicService m_Service;
        // Raise the MT variant of the import request.
        private bool m_MT;
        private EFileOperation? m_Remembered;
        private bool m_Cancelled;
        private RequestEventsHandler m_Handler;

        public DownloadDlg(BasicService service, bool mt)
        {
            m_Service = service;
            m_MT = mt;
            InitializeComponent();
            FolderEdit.Text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        private void DownloadDlg_Load(object sender, EventArgs e)
        {
            Icon = EntService.Download;
            CenterToParent();
            EntApp.TranslateControls(this);
            try
            {
                Inboxes.Fill(InboxTree, m_Service.App.Session);
            }
            catch (Exception ex)
            {
                ErrorLabel.Text = ex.Message;
                ErrorLog.Report(ex);
            }
        }

        private void InboxTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            FilesView.Items.Clear();
            try
            {
                FilesView.Items.AddRange(((InboxTreeNode)e.Node).Inbox.Files.ToArray());
            }
            catch (Exception ex)
            {
                ErrorLabel.Text = ex.Message;
                ErrorLog.Report(ex);
            }
        }

        private void DownloadButton_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> files = DownloadFiles();
                if (m_Cancelled)
                    return;
                m_Handler = HostRequest.Start(this, ProgressBar1, ErrorLabel, Done);
                DownloadButton.Enabled = false;
                if (!m_Service.FireRequestImportFiles(files.ToArray(), m_Handler, m_MT))
                    Done();
            }
            catch (Exception ex)
            {
                ErrorLabel.Text = ex.Message;
                ErrorLog.Report(ex);
            }
        }

        /// <summary>
        /// Writes each checked file into the folder; those skipped are left out of the list.
        /// </summary>
        private List<string> DownloadFiles()
        {
            EntSession session = m_Service.App.Session;
            List<string> files = new List<string>();
            m_Remembered = null;
            m_Cancelled = false;
            Directory.CreateDirectory(FolderEdit.Text);
            foreach (MagnetFileInfoItem item in FilesView.CheckedItems)
            {
                MagnetFile file = session.Magnet.Proxy.DownloadFile(session.Magnet.SessionID, item.Mfi.ID);
                using (Stream source = file.FileStream)
                using (FileStream target = Create(Path.Combine(FolderEdit.Text, item.ToString())))
                {
                    if (m_Cancelled)
                        break;
                    if (target != null)
                    {
                        source.CopyTo(target);
                        files.Add(target.Name);
                    }
                }
            }
            return files;
        }

        /// <summary>
        /// Opens a new file to write; null when the user skips it or cancels the download.
        /// </summary>
        private FileStream Create(string path)
        {
            FileMode mode = FileMode.CreateNew;
            bool first = true;
            while (true)
            {
                try
                {
                    return new FileStream(path, mode, FileAccess.Write);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    // A remembered choice answers only the first failure, so one that fails
                    // again is asked about.
                    EFileOperation operation = first && m_Remembered.HasValue ? m_Remembered.Value : Ask(ex, path);
                    first = false;
                    switch (operation)
                    {
                        case EFileOperation.Overwrite:
                            mode = FileMode.Create;
                            break;
                        case EFileOperation.UniqueName:
                            path = UniqueName(path);
                            break;
                        case EFileOperation.Skip:
                            return null;
                        default:
                            m_Cancelled = true;
                            return null;
                    }
                }
            }
        }

        private EFileOperation Ask(Exception reason, string path)
        {
            using (FileOpenWarningDlg dlg = new FileOpenWarningDlg())
            {
                dlg.Reason = reason;
                dlg.Filename = Path.GetFileName(path);
                dlg.ShowDialog(this);
                if (dlg.IsRemember)
                    m_Remembered = dlg.FileOperation;
                return dlg.FileOperation;
            }
        }

        /// <summary>
        /// The path with " (n)" before the extension, the first n that is free.
        /// </summary>
        private static string UniqueName(string path)
        {
            string unique;
            int n = 1;
            do
            {
                unique = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + " (" + n++ + ")" + Path.GetExtension(path));
            } while (File.Exists(unique));
            return unique;
        }

        private void Done()
        {
            DialogResult = DialogResult.OK;
        }

        private void CancelButton1_Click(object sender, EventArgs e)
        {
            if (m_Handler != null)
                m_Handler.SetCancelled(true);
            Close();
        }
    }
}
