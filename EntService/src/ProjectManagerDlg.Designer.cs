namespace EntService
{
    partial class ProjectManagerDlg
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
            this.ProjectsList = new System.Windows.Forms.ListBox();
            this.MembersList = new System.Windows.Forms.ListBox();
            this.NameEdit = new System.Windows.Forms.TextBox();
            this.CreateButton = new System.Windows.Forms.Button();
            this.ErrorLabel = new System.Windows.Forms.Label();
            this.OpenButton = new System.Windows.Forms.Button();
            this.CloseButton1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ProjectsList
            // 
            this.ProjectsList.Location = new System.Drawing.Point(12, 12);
            this.ProjectsList.Name = "ProjectsList";
            this.ProjectsList.Size = new System.Drawing.Size(200, 186);
            this.ProjectsList.TabIndex = 0;
            this.ProjectsList.SelectedIndexChanged += new System.EventHandler(this.ProjectsList_SelectedIndexChanged);
            // 
            // MembersList
            // 
            this.MembersList.Location = new System.Drawing.Point(218, 12);
            this.MembersList.Name = "MembersList";
            this.MembersList.Size = new System.Drawing.Size(150, 186);
            this.MembersList.TabIndex = 1;
            // 
            // NameEdit
            // 
            this.NameEdit.Location = new System.Drawing.Point(12, 206);
            this.NameEdit.Name = "NameEdit";
            this.NameEdit.Size = new System.Drawing.Size(200, 20);
            this.NameEdit.TabIndex = 2;
            // 
            // CreateButton
            // 
            this.CreateButton.Location = new System.Drawing.Point(218, 204);
            this.CreateButton.Name = "CreateButton";
            this.CreateButton.Size = new System.Drawing.Size(75, 23);
            this.CreateButton.TabIndex = 3;
            this.CreateButton.Text = "Create";
            this.CreateButton.UseVisualStyleBackColor = true;
            this.CreateButton.Click += new System.EventHandler(this.CreateButton_Click);
            // 
            // ErrorLabel
            // 
            this.ErrorLabel.Location = new System.Drawing.Point(12, 232);
            this.ErrorLabel.Name = "ErrorLabel";
            this.ErrorLabel.Size = new System.Drawing.Size(356, 30);
            this.ErrorLabel.TabIndex = 4;
            // 
            // OpenButton
            // 
            this.OpenButton.Location = new System.Drawing.Point(212, 268);
            this.OpenButton.Name = "OpenButton";
            this.OpenButton.Size = new System.Drawing.Size(75, 23);
            this.OpenButton.TabIndex = 5;
            this.OpenButton.Text = "Open";
            this.OpenButton.UseVisualStyleBackColor = true;
            this.OpenButton.Click += new System.EventHandler(this.OpenButton_Click);
            // 
            // CloseButton1
            // 
            this.CloseButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton1.Location = new System.Drawing.Point(293, 268);
            this.CloseButton1.Name = "CloseButton1";
            this.CloseButton1.Size = new System.Drawing.Size(75, 23);
            this.CloseButton1.TabIndex = 6;
            this.CloseButton1.Text = "Close";
            this.CloseButton1.UseVisualStyleBackColor = true;
            this.CloseButton1.Click += new System.EventHandler(this.CloseButton1_Click);
            // 
            // ProjectManagerDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton1;
            this.ClientSize = new System.Drawing.Size(380, 303);
            this.Controls.Add(this.ProjectsList);
            this.Controls.Add(this.MembersList);
            this.Controls.Add(this.NameEdit);
            this.Controls.Add(this.CreateButton);
            this.Controls.Add(this.ErrorLabel);
            this.Controls.Add(this.OpenButton);
            this.Controls.Add(this.CloseButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectManagerDlg";
            this.Text = "Projects";
            this.Load += new System.EventHandler(this.ProjectManagerDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox ProjectsList;
        private System.Windows.Forms.ListBox MembersList;
        private System.Windows.Forms.TextBox NameEdit;
        private System.Windows.Forms.Button CreateButton;
        private System.Windows.Forms.Label ErrorLabel;
        private System.Windows.Forms.Button OpenButton;
        private System.Windows.Forms.Button CloseButton1;
    }
}
