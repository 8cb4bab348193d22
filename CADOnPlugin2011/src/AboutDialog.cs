using System.Reflection;
using System;
using System.Windows.Forms;
using System.IO;

namespace BraveLix
{
    /// <summary>
    /// Summary description for AboutDialog.
    /// </summary>
    internal class AboutDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Container for designer components; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private System.Windows.Forms.PictureBox m_logoPictureBox;
        private System.Windows.Forms.Label m_labelProductName;
        private System.Windows.Forms.Label m_labelVersion;
        private System.Windows.Forms.Label m_labelCopyright;
        private System.Windows.Forms.Label m_labelBuildDate;
        private System.Windows.Forms.TextBox m_textBoxDescription;
        private System.Windows.Forms.Button m_okButton;

        /// <summary>
        /// InitializeComponent must run first, because every label and the text box is null until
        /// it creates them.
        /// </summary>
        public AboutDialog()
        {
            //
            // Required for Windows Forms Designer support
            //
            InitializeComponent();

            // Looks up templates by base name in this assembly; GetString returns null for a
            // missing key, and String.Format then throws ArgumentNullException.
            System.Resources.ResourceManager resManager =
                new System.Resources.ResourceManager("CADOnPlugin2011.resources.Strings",
                System.Reflection.Assembly.GetExecutingAssembly());

            // The title template receives AssemblyTitle as its {0}, overwriting the designer's
            // fixed caption.
            Text = String.Format(resManager.GetString("AboutDialogTitle"), AssemblyTitle);
            m_labelProductName.Text = AssemblyProduct;
            m_labelVersion.Text = String.Format(resManager.GetString("VersionStringTemplate"), AssemblyVersion);
            m_labelCopyright.Text = AssemblyCopyright;
            m_labelBuildDate.Text = String.Format(resManager.GetString("BuildDateTemplate"), AssemblyBuildDate);
            m_textBoxDescription.Text = AssemblyDescription;
        }

        #region Assembly Attribute Accessors

        /// <summary>
        /// Uses the first AssemblyTitleAttribute; with none, or an empty title, it takes the
        /// file-name part of the assembly's CodeBase without its extension, so .../Tools.dll gives
        /// "Tools".
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                // Get all Title attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // If there is at least one Title attribute
                if (attributes.Length > 0)
                {
                    // Select the first one
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // If it is not an empty string, return it
                    if (titleAttribute.Title != "")
                        return titleAttribute.Title;
                }
                // If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public string AssemblyVersion
        {
            get
            {
                Version v = Assembly.GetExecutingAssembly().GetName().Version;
                return v.Major + "." + v.Minor;
            }
        }

        /// <summary>
        /// First AssemblyDescriptionAttribute only, or an empty string when the assembly has none.
        /// </summary>
        public string AssemblyDescription
        {
            get
            {
                // Get all Description attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                // If there aren't any Description attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Description attribute, return its value
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        /// <summary>
        /// First AssemblyProductAttribute only, or an empty string when the assembly has none.
        /// </summary>
        public string AssemblyProduct
        {
            get
            {
                // Get all Product attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                // If there aren't any Product attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Product attribute, return its value
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        /// <summary>
        /// First AssemblyCopyrightAttribute only, or an empty string when the assembly has none.
        /// </summary>
        public string AssemblyCopyright
        {
            get
            {
                // Get all Copyright attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                // If there aren't any Copyright attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Copyright attribute, return its value
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        /// <summary>
        /// Returns the constant text as compiled, unchanged, so it changes only when BuildDateStamp
        /// is edited and rebuilt.
        /// </summary>
        public string AssemblyBuildDate
        {
            get
            {
                return BuildDateStamp.Stamp;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The button's DialogResult is Cancel, so a modal ShowDialog returns Cancel after this
        /// Close; as AcceptButton it also answers Enter.
        /// </summary>
        private void m_okButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void m_logoPictureBox_Click(object sender, System.EventArgs e)
        {

        }

        private void m_labelCopyright_Click(object sender, System.EventArgs e)
        {

        }

        private void m_labelProductName_Click(object sender, System.EventArgs e)
        {

        }

        private void m_labelVersion_Click(object sender, System.EventArgs e)
        {

        }

        private void m_labelBuildDate_Click(object sender, System.EventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Releases the component container only on explicit disposal, then lets the base form
        /// dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Two columns split 33/67: the logo spans all six rows of column 0, and column 1 stacks
        /// the texts in rows sized 15/15/15/15/30/10 percent. Layout is suspended while the
        /// controls are set up and resumed at the end, so the panel is laid out once.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_logoPictureBox = new System.Windows.Forms.PictureBox();
            this.m_labelProductName = new System.Windows.Forms.Label();
            this.m_labelVersion = new System.Windows.Forms.Label();
            this.m_labelCopyright = new System.Windows.Forms.Label();
            this.m_labelBuildDate = new System.Windows.Forms.Label();
            this.m_textBoxDescription = new System.Windows.Forms.TextBox();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.ColumnCount = 2;
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 67F));
            this.m_tableLayoutPanel.Controls.Add(this.m_logoPictureBox, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_labelProductName, 1, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_labelVersion, 1, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_labelCopyright, 1, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_labelBuildDate, 1, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_textBoxDescription, 1, 4);
            this.m_tableLayoutPanel.Controls.Add(this.m_okButton, 1, 5);
            this.m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel.Location = new System.Drawing.Point(9, 9);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_tableLayoutPanel.RowCount = 6;
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_tableLayoutPanel.Size = new System.Drawing.Size(417, 314);
            this.m_tableLayoutPanel.TabIndex = 0;
            // 
            // logoPictureBox
            // 
            this.m_logoPictureBox.Image = global::CADOnPlugin2011.resources.Resources.magnet_logo;
            this.m_logoPictureBox.Location = new System.Drawing.Point(3, 3);
            this.m_logoPictureBox.Name = "m_logoPictureBox";
            this.m_tableLayoutPanel.SetRowSpan(this.m_logoPictureBox, 6);
            this.m_logoPictureBox.Size = new System.Drawing.Size(131, 275);
            this.m_logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_logoPictureBox.TabIndex = 12;
            this.m_logoPictureBox.TabStop = false;
            // 
            // m_labelProductName
            // 
            this.m_labelProductName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_labelProductName.Location = new System.Drawing.Point(143, 0);
            this.m_labelProductName.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.m_labelProductName.MaximumSize = new System.Drawing.Size(0, 17);
            this.m_labelProductName.Name = "m_labelProductName";
            this.m_labelProductName.Size = new System.Drawing.Size(271, 17);
            this.m_labelProductName.TabIndex = 19;
            this.m_labelProductName.Text = "Product Name";
            this.m_labelProductName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelVersion
            // 
            this.m_labelVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_labelVersion.Location = new System.Drawing.Point(143, 47);
            this.m_labelVersion.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.m_labelVersion.MaximumSize = new System.Drawing.Size(0, 17);
            this.m_labelVersion.Name = "m_labelVersion";
            this.m_labelVersion.Size = new System.Drawing.Size(271, 17);
            this.m_labelVersion.TabIndex = 0;
            this.m_labelVersion.Text = "Version";
            this.m_labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelCopyright
            // 
            this.m_labelCopyright.AutoSize = true;
            this.m_labelCopyright.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_labelCopyright.Location = new System.Drawing.Point(143, 94);
            this.m_labelCopyright.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.m_labelCopyright.MaximumSize = new System.Drawing.Size(0, 34);
            this.m_labelCopyright.Name = "m_labelCopyright";
            this.m_labelCopyright.Size = new System.Drawing.Size(271, 34);
            this.m_labelCopyright.TabIndex = 21;
            this.m_labelCopyright.Text = "Copyright";
            // 
            // m_labelBuildDate
            // 
            this.m_labelBuildDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_labelBuildDate.Location = new System.Drawing.Point(143, 141);
            this.m_labelBuildDate.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.m_labelBuildDate.MaximumSize = new System.Drawing.Size(0, 17);
            this.m_labelBuildDate.Name = "m_labelBuildDate";
            this.m_labelBuildDate.Size = new System.Drawing.Size(271, 17);
            this.m_labelBuildDate.TabIndex = 22;
            this.m_labelBuildDate.Text = "Build Date";
            this.m_labelBuildDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_textBoxDescription
            // 
            this.m_textBoxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_textBoxDescription.Location = new System.Drawing.Point(143, 191);
            this.m_textBoxDescription.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.m_textBoxDescription.Multiline = true;
            this.m_textBoxDescription.Name = "m_textBoxDescription";
            this.m_textBoxDescription.ReadOnly = true;
            this.m_textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_textBoxDescription.Size = new System.Drawing.Size(271, 88);
            this.m_textBoxDescription.TabIndex = 23;
            this.m_textBoxDescription.TabStop = false;
            this.m_textBoxDescription.Text = "Description";
            // 
            // m_okButton
            // 
            this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_okButton.Location = new System.Drawing.Point(339, 288);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new System.Drawing.Size(75, 23);
            this.m_okButton.TabIndex = 24;
            this.m_okButton.Text = "&OK";
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // AboutDialog
            // 
            this.AcceptButton = this.m_okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(435, 332);
            this.Controls.Add(this.m_tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About MAGNET CAD-On";
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_logoPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
