/*
 * A modal dialog that asks how to handle a file that cannot be opened. The caller sets Reason and
 * Filename before showing it, then reads FileOperation and IsRemember after it closes. Each button
 * stores its operation and the checkbox state, then closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EntUtils;
using EntService;

namespace EntService
{
    public partial class FileOpenWarningDlg : Form
    {
        #region Members

        /// <summary>
        /// Holds the enum's zero value if the form closes without a button click, for example from
        /// the title bar.
        /// </summary>
        private EFileOperation  m_FileOp;
        private bool m_bRememberChoice;

        #endregion
        #region Construction

        public FileOpenWarningDlg()
        {
            InitializeComponent();
        }

        private void FileOpenWarningDlg_Load(object sender, EventArgs e)
        {
            WarningPicture.Image = SystemIcons.Warning.ToBitmap();
            CenterToParent();
            // Runs after the designer texts are set, so those texts are the ones translated.
            EntApp.TranslateControls(this);
        }

        #endregion
        #region Event Handlers

        private void OverwritebButton_Click(object sender, EventArgs e)
        {
            m_FileOp = EFileOperation.Overwrite;
            // The checkbox is read only at click time, so each handler copies it before Close.
            m_bRememberChoice = RememberChoiceCheck.Checked;
            Close();
        }

        private void SkipButton_Click(object sender, EventArgs e)
        {
            m_FileOp = EFileOperation.Skip;
            m_bRememberChoice = RememberChoiceCheck.Checked;
            Close();
        }

        private void RenameButton_Click(object sender, EventArgs e)
        {
            m_FileOp = EFileOperation.Rename;
            m_bRememberChoice = RememberChoiceCheck.Checked;
            Close();

        }
        #endregion

        private void UseUniqueButton_Click(object sender, EventArgs e)
        {
            m_FileOp = EFileOperation.UniqueName;
            m_bRememberChoice = RememberChoiceCheck.Checked;
            Close();
        }

        private void CancelButton1_Click(object sender, EventArgs e)
        {
            // Cancel also records the checkbox, so a cancel can be remembered too.
            m_FileOp = EFileOperation.Cancel;
            m_bRememberChoice = RememberChoiceCheck.Checked;
            Close();
        }

        public EFileOperation FileOperation { get { return m_FileOp; } }
        public bool IsRemember { get { return m_bRememberChoice; } }
        public Exception Reason 
        { 
            set 
            {
                ReasonLabel.Text = value.Message;
                // We don't allow overwriting on readonly file
                // The type must match exactly; a subclass such as FileNotFoundException fails this
                // test, so Overwrite and Use unique name are disabled for it.
                if (value.GetType().Equals(typeof(System.IO.IOException)))
                {
                    OverwritebButton.Enabled = true;
                    UseUniqueButton.Enabled = true;
                }
                else
                {
                    OverwritebButton.Enabled = false;
                    UseUniqueButton.Enabled = false;
                }
            } 
        }
        /// <summary>
        /// The window title becomes the translated prefix followed by the name as given.
        /// </summary>
        public string Filename { set { Text = EntApp.Translate(Strings.FilenamePrefix) + value; } }
    }
}
