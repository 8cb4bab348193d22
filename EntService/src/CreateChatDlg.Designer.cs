namespace EntService
{
    partial class CreateChatDlg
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
            this.UsersList = new System.Windows.Forms.CheckedListBox();
            this.ErrorLabel = new System.Windows.Forms.Label();
            this.OKButton1 = new System.Windows.Forms.Button();
            this.CancelButton1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // UsersList
            // 
            this.UsersList.CheckOnClick = true;
            this.UsersList.Location = new System.Drawing.Point(12, 12);
            this.UsersList.Name = "UsersList";
            this.UsersList.Size = new System.Drawing.Size(266, 154);
            this.UsersList.TabIndex = 0;
            // 
            // ErrorLabel
            // 
            this.ErrorLabel.Location = new System.Drawing.Point(12, 172);
            this.ErrorLabel.Name = "ErrorLabel";
            this.ErrorLabel.Size = new System.Drawing.Size(266, 30);
            this.ErrorLabel.TabIndex = 1;
            // 
            // OKButton1
            // 
            this.OKButton1.Location = new System.Drawing.Point(122, 208);
            this.OKButton1.Name = "OKButton1";
            this.OKButton1.Size = new System.Drawing.Size(75, 23);
            this.OKButton1.TabIndex = 2;
            this.OKButton1.Text = "OK";
            this.OKButton1.UseVisualStyleBackColor = true;
            this.OKButton1.Click += new System.EventHandler(this.OKButton1_Click);
            // 
            // CancelButton1
            // 
            this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton1.Location = new System.Drawing.Point(203, 208);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new System.Drawing.Size(75, 23);
            this.CancelButton1.TabIndex = 3;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.UseVisualStyleBackColor = true;
            this.CancelButton1.Click += new System.EventHandler(this.CancelButton1_Click);
            // 
            // CreateChatDlg
            // 
            this.AcceptButton = this.OKButton1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelButton1;
            this.ClientSize = new System.Drawing.Size(290, 243);
            this.Controls.Add(this.UsersList);
            this.Controls.Add(this.ErrorLabel);
            this.Controls.Add(this.OKButton1);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateChatDlg";
            this.Text = "New chat";
            this.Load += new System.EventHandler(this.CreateChatDlg_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckedListBox UsersList;
        private System.Windows.Forms.Label ErrorLabel;
        private System.Windows.Forms.Button OKButton1;
        private System.Windows.Forms.Button CancelButton1;
    }
}
