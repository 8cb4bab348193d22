namespace EntService
{
    partial class LogonDlg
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
            this.LoginLabel = new System.Windows.Forms.Label();
            this.LoginEdit = new System.Windows.Forms.TextBox();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.PasswordEdit = new System.Windows.Forms.TextBox();
            this.DisconnectCheck = new System.Windows.Forms.CheckBox();
            this.ErrorLabel = new System.Windows.Forms.Label();
            this.OKButton1 = new System.Windows.Forms.Button();
            this.CancelButton1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LoginLabel
            // 
            this.LoginLabel.Location = new System.Drawing.Point(12, 15);
            this.LoginLabel.Name = "LoginLabel";
            this.LoginLabel.Size = new System.Drawing.Size(80, 13);
            this.LoginLabel.TabIndex = 0;
            this.LoginLabel.Text = "Login";
            // 
            // LoginEdit
            // 
            this.LoginEdit.Location = new System.Drawing.Point(98, 12);
            this.LoginEdit.Name = "LoginEdit";
            this.LoginEdit.Size = new System.Drawing.Size(180, 20);
            this.LoginEdit.TabIndex = 1;
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.Location = new System.Drawing.Point(12, 41);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(80, 13);
            this.PasswordLabel.TabIndex = 2;
            this.PasswordLabel.Text = "Password";
            // 
            // PasswordEdit
            // 
            this.PasswordEdit.Location = new System.Drawing.Point(98, 38);
            this.PasswordEdit.Name = "PasswordEdit";
            this.PasswordEdit.Size = new System.Drawing.Size(180, 20);
            this.PasswordEdit.TabIndex = 3;
            this.PasswordEdit.UseSystemPasswordChar = true;
            // 
            // DisconnectCheck
            // 
            this.DisconnectCheck.AutoSize = true;
            this.DisconnectCheck.Location = new System.Drawing.Point(98, 64);
            this.DisconnectCheck.Name = "DisconnectCheck";
            this.DisconnectCheck.Size = new System.Drawing.Size(160, 17);
            this.DisconnectCheck.TabIndex = 4;
            this.DisconnectCheck.Text = "Disconnect existing session";
            this.DisconnectCheck.UseVisualStyleBackColor = true;
            // 
            // ErrorLabel
            // 
            this.ErrorLabel.Location = new System.Drawing.Point(12, 87);
            this.ErrorLabel.Name = "ErrorLabel";
            this.ErrorLabel.Size = new System.Drawing.Size(266, 30);
            this.ErrorLabel.TabIndex = 5;
            // 
            // OKButton1
            // 
            this.OKButton1.Location = new System.Drawing.Point(122, 123);
            this.OKButton1.Name = "OKButton1";
            this.OKButton1.Size = new System.Drawing.Size(75, 23);
            this.OKButton1.TabIndex = 6;
            this.OKButton1.Text = "OK";
            this.OKButton1.UseVisualStyleBackColor = true;
            this.OKButton1.Click += new System.EventHandler(this.OKButton1_Click);
            // 
            // CancelButton1
            // 
            this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton1.Location = new System.Drawing.Point(203, 123);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new System.Drawing.Size(75, 23);
            this.CancelButton1.TabIndex = 7;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.UseVisualStyleBackColor = true;
            this.CancelButton1.Click += new System.EventHandler(this.CancelButton1_Click);
            // 
            // LogonDlg
            // 
            this.AcceptButton = this.OKButton1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelButton1;
            this.ClientSize = new System.Drawing.Size(290, 158);
            this.Controls.Add(this.LoginLabel);
            this.Controls.Add(this.LoginEdit);
            this.Controls.Add(this.PasswordLabel);
            this.Controls.Add(this.PasswordEdit);
            this.Controls.Add(this.DisconnectCheck);
            this.Controls.Add(this.ErrorLabel);
            this.Controls.Add(this.OKButton1);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogonDlg";
            this.Text = "Logon";
            this.Load += new System.EventHandler(this.LogonDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LoginLabel;
        private System.Windows.Forms.TextBox LoginEdit;
        private System.Windows.Forms.Label PasswordLabel;
        private System.Windows.Forms.TextBox PasswordEdit;
        private System.Windows.Forms.CheckBox DisconnectCheck;
        private System.Windows.Forms.Label ErrorLabel;
        private System.Windows.Forms.Button OKButton1;
        private System.Windows.Forms.Button CancelButton1;
    }
}
