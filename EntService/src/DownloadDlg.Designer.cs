namespace EntService
{
    partial class DownloadDlg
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
            this.FilesView = new System.Windows.Forms.ListView();
            this.NameColumn = new System.Windows.Forms.ColumnHeader();
            this.DateColumn = new System.Windows.Forms.ColumnHeader();
            this.FolderLabel = new System.Windows.Forms.Label();
            this.FolderEdit = new System.Windows.Forms.TextBox();
            this.ProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.ErrorLabel = new System.Windows.Forms.Label();
            this.DownloadButton = new System.Windows.Forms.Button();
            this.CancelButton1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // InboxTree
            // 
            this.InboxTree.HideSelection = false;
            this.InboxTree.Location = new System.Drawing.Point(12, 12);
            this.InboxTree.Name = "InboxTree";
            this.InboxTree.Size = new System.Drawing.Size(180, 220);
            this.InboxTree.TabIndex = 0;
            this.InboxTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.InboxTree_AfterSelect);
            // 
            // FilesView
            // 
            this.FilesView.CheckBoxes = true;
            this.FilesView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColumn,
            this.DateColumn});
            this.FilesView.Location = new System.Drawing.Point(198, 12);
            this.FilesView.Name = "FilesView";
            this.FilesView.Size = new System.Drawing.Size(300, 220);
            this.FilesView.TabIndex = 1;
            this.FilesView.UseCompatibleStateImageBehavior = false;
            this.FilesView.View = System.Windows.Forms.View.Details;
            // 
            // NameColumn
            // 
            this.NameColumn.Text = "Name";
            this.NameColumn.Width = 160;
            // 
            // DateColumn
            // 
            this.DateColumn.Text = "Transferred";
            this.DateColumn.Width = 120;
            // 
            // FolderLabel
            // 
            this.FolderLabel.Location = new System.Drawing.Point(12, 241);
            this.FolderLabel.Name = "FolderLabel";
            this.FolderLabel.Size = new System.Drawing.Size(80, 13);
            this.FolderLabel.TabIndex = 2;
            this.FolderLabel.Text = "Folder";
            // 
            // FolderEdit
            // 
            this.FolderEdit.Location = new System.Drawing.Point(98, 238);
            this.FolderEdit.Name = "FolderEdit";
            this.FolderEdit.Size = new System.Drawing.Size(400, 20);
            this.FolderEdit.TabIndex = 3;
            // 
            // ProgressBar1
            // 
            this.ProgressBar1.Location = new System.Drawing.Point(12, 264);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new System.Drawing.Size(486, 16);
            this.ProgressBar1.TabIndex = 4;
            // 
            // ErrorLabel
            // 
            this.ErrorLabel.Location = new System.Drawing.Point(12, 286);
            this.ErrorLabel.Name = "ErrorLabel";
            this.ErrorLabel.Size = new System.Drawing.Size(486, 30);
            this.ErrorLabel.TabIndex = 5;
            // 
            // DownloadButton
            // 
            this.DownloadButton.Location = new System.Drawing.Point(342, 322);
            this.DownloadButton.Name = "DownloadButton";
            this.DownloadButton.Size = new System.Drawing.Size(75, 23);
            this.DownloadButton.TabIndex = 6;
            this.DownloadButton.Text = "Download";
            this.DownloadButton.UseVisualStyleBackColor = true;
            this.DownloadButton.Click += new System.EventHandler(this.DownloadButton_Click);
            // 
            // CancelButton1
            // 
            this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton1.Location = new System.Drawing.Point(423, 322);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new System.Drawing.Size(75, 23);
            this.CancelButton1.TabIndex = 7;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.UseVisualStyleBackColor = true;
            this.CancelButton1.Click += new System.EventHandler(this.CancelButton1_Click);
            // 
            // DownloadDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelButton1;
            this.ClientSize = new System.Drawing.Size(510, 357);
            this.Controls.Add(this.InboxTree);
            this.Controls.Add(this.FilesView);
            this.Controls.Add(this.FolderLabel);
            this.Controls.Add(this.FolderEdit);
            this.Controls.Add(this.ProgressBar1);
            this.Controls.Add(this.ErrorLabel);
            this.Controls.Add(this.DownloadButton);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadDlg";
            this.Text = "Download";
            this.Load += new System.EventHandler(this.DownloadDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView InboxTree;
        private System.Windows.Forms.ListView FilesView;
        private System.Windows.Forms.ColumnHeader NameColumn;
        private System.Windows.Forms.ColumnHeader DateColumn;
        private System.Windows.Forms.Label FolderLabel;
        private System.Windows.Forms.TextBox FolderEdit;
        private System.Windows.Forms.ProgressBar ProgressBar1;
        private System.Windows.Forms.Label ErrorLabel;
        private System.Windows.Forms.Button DownloadButton;
        private System.Windows.Forms.Button CancelButton1;
    }
}
