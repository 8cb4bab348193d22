namespace EntService
{
    partial class UploadDlg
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
            this.FileEdit = new System.Windows.Forms.TextBox();
            this.AddButton = new System.Windows.Forms.Button();
            this.FilesList = new System.Windows.Forms.ListBox();
            this.InboxTree = new System.Windows.Forms.TreeView();
            this.ErrorLabel = new System.Windows.Forms.Label();
            this.UploadButton = new System.Windows.Forms.Button();
            this.CancelButton1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // FileEdit
            // 
            this.FileEdit.Location = new System.Drawing.Point(12, 12);
            this.FileEdit.Name = "FileEdit";
            this.FileEdit.Size = new System.Drawing.Size(255, 20);
            this.FileEdit.TabIndex = 0;
            // 
            // AddButton
            // 
            this.AddButton.Location = new System.Drawing.Point(273, 10);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(75, 23);
            this.AddButton.TabIndex = 1;
            this.AddButton.Text = "Add";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // FilesList
            // 
            this.FilesList.Location = new System.Drawing.Point(12, 38);
            this.FilesList.Name = "FilesList";
            this.FilesList.Size = new System.Drawing.Size(336, 82);
            this.FilesList.TabIndex = 2;
            // 
            // InboxTree
            // 
            this.InboxTree.CheckBoxes = true;
            this.InboxTree.Location = new System.Drawing.Point(12, 126);
            this.InboxTree.Name = "InboxTree";
            this.InboxTree.Size = new System.Drawing.Size(336, 140);
            this.InboxTree.TabIndex = 3;
            // 
            // ErrorLabel
            // 
            this.ErrorLabel.Location = new System.Drawing.Point(12, 272);
            this.ErrorLabel.Name = "ErrorLabel";
            this.ErrorLabel.Size = new System.Drawing.Size(336, 30);
            this.ErrorLabel.TabIndex = 4;
            // 
            // UploadButton
            // 
            this.UploadButton.Location = new System.Drawing.Point(192, 308);
            this.UploadButton.Name = "UploadButton";
            this.UploadButton.Size = new System.Drawing.Size(75, 23);
            this.UploadButton.TabIndex = 5;
            this.UploadButton.Text = "Upload";
            this.UploadButton.UseVisualStyleBackColor = true;
            this.UploadButton.Click += new System.EventHandler(this.UploadButton_Click);
            // 
            // CancelButton1
            // 
            this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton1.Location = new System.Drawing.Point(273, 308);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new System.Drawing.Size(75, 23);
            this.CancelButton1.TabIndex = 6;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.UseVisualStyleBackColor = true;
            this.CancelButton1.Click += new System.EventHandler(this.CancelButton1_Click);
            // 
            // UploadDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelButton1;
            this.ClientSize = new System.Drawing.Size(360, 343);
            this.Controls.Add(this.FileEdit);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.FilesList);
            this.Controls.Add(this.InboxTree);
            this.Controls.Add(this.ErrorLabel);
            this.Controls.Add(this.UploadButton);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UploadDlg";
            this.Text = "Upload";
            this.Load += new System.EventHandler(this.UploadDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox FileEdit;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.ListBox FilesList;
        private System.Windows.Forms.TreeView InboxTree;
        private System.Windows.Forms.Label ErrorLabel;
        private System.Windows.Forms.Button UploadButton;
        private System.Windows.Forms.Button CancelButton1;
    }
}
