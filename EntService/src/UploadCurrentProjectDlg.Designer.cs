namespace EntService
{
    partial class UploadCurrentProjectDlg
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
            this.InboxTree = new System.Windows.Forms.TreeView();
            this.ProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.ErrorLabel = new System.Windows.Forms.Label();
            this.OKButton1 = new System.Windows.Forms.Button();
            this.CancelButton1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // InboxTree
            // 
            this.InboxTree.CheckBoxes = true;
            this.InboxTree.Location = new System.Drawing.Point(12, 12);
            this.InboxTree.Name = "InboxTree";
            this.InboxTree.Size = new System.Drawing.Size(336, 180);
            this.InboxTree.TabIndex = 0;
            // 
            // ProgressBar1
            // 
            this.ProgressBar1.Location = new System.Drawing.Point(12, 198);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new System.Drawing.Size(336, 16);
            this.ProgressBar1.TabIndex = 1;
            // 
            // ErrorLabel
            // 
            this.ErrorLabel.Location = new System.Drawing.Point(12, 220);
            this.ErrorLabel.Name = "ErrorLabel";
            this.ErrorLabel.Size = new System.Drawing.Size(336, 30);
            this.ErrorLabel.TabIndex = 2;
            // 
            // OKButton1
            // 
            this.OKButton1.Location = new System.Drawing.Point(192, 256);
            this.OKButton1.Name = "OKButton1";
            this.OKButton1.Size = new System.Drawing.Size(75, 23);
            this.OKButton1.TabIndex = 3;
            this.OKButton1.Text = "OK";
            this.OKButton1.UseVisualStyleBackColor = true;
            this.OKButton1.Click += new System.EventHandler(this.OKButton1_Click);
            // 
            // CancelButton1
            // 
            this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton1.Location = new System.Drawing.Point(273, 256);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new System.Drawing.Size(75, 23);
            this.CancelButton1.TabIndex = 4;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.UseVisualStyleBackColor = true;
            this.CancelButton1.Click += new System.EventHandler(this.CancelButton1_Click);
            // 
            // UploadCurrentProjectDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelButton1;
            this.ClientSize = new System.Drawing.Size(360, 291);
            this.Controls.Add(this.InboxTree);
            this.Controls.Add(this.ProgressBar1);
            this.Controls.Add(this.ErrorLabel);
            this.Controls.Add(this.OKButton1);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UploadCurrentProjectDlg";
            this.Text = "Upload current project";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UploadCurrentProjectDlg_FormClosed);
            this.Load += new System.EventHandler(this.UploadCurrentProjectDlg_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView InboxTree;
        private System.Windows.Forms.ProgressBar ProgressBar1;
        private System.Windows.Forms.Label ErrorLabel;
        private System.Windows.Forms.Button OKButton1;
        private System.Windows.Forms.Button CancelButton1;
    }
}
