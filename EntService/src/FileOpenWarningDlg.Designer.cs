namespace EntService
{
    partial class FileOpenWarningDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.OverwritebButton = new System.Windows.Forms.Button();
            this.SkipButton = new System.Windows.Forms.Button();
            this.CancelButton1 = new System.Windows.Forms.Button();
            this.RememberChoiceCheck = new System.Windows.Forms.CheckBox();
            this.ReasonLabel = new System.Windows.Forms.Label();
            this.UseUniqueButton = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.WarningPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // OverwritebButton
            // 
            this.OverwritebButton.Location = new System.Drawing.Point(32, 83);
            this.OverwritebButton.Name = "OverwritebButton";
            this.helpProvider1.SetShowHelp(this.OverwritebButton, true);
            this.OverwritebButton.Size = new System.Drawing.Size(96, 23);
            this.OverwritebButton.TabIndex = 0;
            this.OverwritebButton.Text = "Overwrite";
            this.OverwritebButton.UseVisualStyleBackColor = true;
            this.OverwritebButton.Click += new System.EventHandler(this.OverwritebButton_Click);
            // 
            // SkipButton
            // 
            this.SkipButton.Location = new System.Drawing.Point(134, 83);
            this.SkipButton.Name = "SkipButton";
            this.SkipButton.Size = new System.Drawing.Size(96, 23);
            this.SkipButton.TabIndex = 1;
            this.SkipButton.Text = "Skip";
            this.SkipButton.UseVisualStyleBackColor = true;
            this.SkipButton.Click += new System.EventHandler(this.SkipButton_Click);
            // 
            // CancelButton1
            // 
            this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton1.Location = new System.Drawing.Point(357, 83);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new System.Drawing.Size(96, 23);
            this.CancelButton1.TabIndex = 3;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.UseVisualStyleBackColor = true;
            this.CancelButton1.Click += new System.EventHandler(this.CancelButton1_Click);
            // 
            // RememberChoiceCheck
            // 
            this.RememberChoiceCheck.AutoSize = true;
            this.RememberChoiceCheck.Location = new System.Drawing.Point(12, 60);
            this.RememberChoiceCheck.Name = "RememberChoiceCheck";
            this.RememberChoiceCheck.Size = new System.Drawing.Size(112, 17);
            this.RememberChoiceCheck.TabIndex = 4;
            this.RememberChoiceCheck.Text = "Remember choice";
            this.RememberChoiceCheck.UseVisualStyleBackColor = true;
            // 
            // ReasonLabel
            // 
            this.ReasonLabel.Location = new System.Drawing.Point(50, 9);
            this.ReasonLabel.Name = "ReasonLabel";
            this.ReasonLabel.Size = new System.Drawing.Size(403, 48);
            this.ReasonLabel.TabIndex = 5;
            // 
            // UseUniqueButton
            // 
            this.UseUniqueButton.Location = new System.Drawing.Point(236, 83);
            this.UseUniqueButton.Name = "UseUniqueButton";
            this.UseUniqueButton.Size = new System.Drawing.Size(115, 23);
            this.UseUniqueButton.TabIndex = 6;
            this.UseUniqueButton.Text = "Use unique name";
            this.UseUniqueButton.UseVisualStyleBackColor = true;
            this.UseUniqueButton.Click += new System.EventHandler(this.UseUniqueButton_Click);
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "Help\\Magnet_Help.chm";
            // 
            // WarningPicture
            // 
            this.WarningPicture.Location = new System.Drawing.Point(12, 9);
            this.WarningPicture.Name = "WarningPicture";
            this.WarningPicture.Size = new System.Drawing.Size(32, 32);
            this.WarningPicture.TabIndex = 7;
            this.WarningPicture.TabStop = false;
            // 
            // FileOpenWarningDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 118);
            this.Controls.Add(this.WarningPicture);
            this.Controls.Add(this.UseUniqueButton);
            this.Controls.Add(this.ReasonLabel);
            this.Controls.Add(this.RememberChoiceCheck);
            this.Controls.Add(this.CancelButton1);
            this.Controls.Add(this.SkipButton);
            this.Controls.Add(this.OverwritebButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.helpProvider1.SetHelpKeyword(this, "/MAGNET_Help/enterprise/filewarning.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileOpenWarningDlg";
            this.helpProvider1.SetShowHelp(this, true);
            this.Text = "Warning";
            this.Load += new System.EventHandler(this.FileOpenWarningDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.WarningPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button OverwritebButton;
        private System.Windows.Forms.Button SkipButton;
        private System.Windows.Forms.Button CancelButton1;
        private System.Windows.Forms.CheckBox RememberChoiceCheck;
        private System.Windows.Forms.Label ReasonLabel;
        private System.Windows.Forms.Button UseUniqueButton;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.PictureBox WarningPicture;
    }
}
