namespace EntService
{
    partial class ChatDlg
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
            this.HistoryEdit = new System.Windows.Forms.TextBox();
            this.MessageEdit = new System.Windows.Forms.TextBox();
            this.SayButton = new System.Windows.Forms.Button();
            this.LeaveButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // HistoryEdit
            // 
            this.HistoryEdit.Location = new System.Drawing.Point(12, 12);
            this.HistoryEdit.Multiline = true;
            this.HistoryEdit.Name = "HistoryEdit";
            this.HistoryEdit.ReadOnly = true;
            this.HistoryEdit.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.HistoryEdit.Size = new System.Drawing.Size(336, 180);
            this.HistoryEdit.TabIndex = 0;
            // 
            // MessageEdit
            // 
            this.MessageEdit.Location = new System.Drawing.Point(12, 200);
            this.MessageEdit.Name = "MessageEdit";
            this.MessageEdit.Size = new System.Drawing.Size(255, 20);
            this.MessageEdit.TabIndex = 1;
            // 
            // SayButton
            // 
            this.SayButton.Location = new System.Drawing.Point(273, 198);
            this.SayButton.Name = "SayButton";
            this.SayButton.Size = new System.Drawing.Size(75, 23);
            this.SayButton.TabIndex = 2;
            this.SayButton.Text = "Say";
            this.SayButton.UseVisualStyleBackColor = true;
            this.SayButton.Click += new System.EventHandler(this.SayButton_Click);
            // 
            // LeaveButton
            // 
            this.LeaveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LeaveButton.Location = new System.Drawing.Point(273, 227);
            this.LeaveButton.Name = "LeaveButton";
            this.LeaveButton.Size = new System.Drawing.Size(75, 23);
            this.LeaveButton.TabIndex = 3;
            this.LeaveButton.Text = "Leave";
            this.LeaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LeaveButton.UseVisualStyleBackColor = true;
            this.LeaveButton.Click += new System.EventHandler(this.LeaveButton_Click);
            // 
            // ChatDlg
            // 
            this.AcceptButton = this.SayButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 262);
            this.Controls.Add(this.HistoryEdit);
            this.Controls.Add(this.MessageEdit);
            this.Controls.Add(this.SayButton);
            this.Controls.Add(this.LeaveButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ChatDlg";
            this.Text = "Chat";
            this.Activated += new System.EventHandler(this.ChatDlg_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ChatDlg_FormClosed);
            this.Load += new System.EventHandler(this.ChatDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox HistoryEdit;
        private System.Windows.Forms.TextBox MessageEdit;
        private System.Windows.Forms.Button SayButton;
        private System.Windows.Forms.Button LeaveButton;
    }
}
