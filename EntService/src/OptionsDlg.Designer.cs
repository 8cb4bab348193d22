namespace EntService
{
    partial class OptionsDlg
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
            this.ServerLabel = new System.Windows.Forms.Label();
            this.ServerEdit = new System.Windows.Forms.TextBox();
            this.OKButton1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ServerLabel
            // 
            this.ServerLabel.Location = new System.Drawing.Point(12, 15);
            this.ServerLabel.Name = "ServerLabel";
            this.ServerLabel.Size = new System.Drawing.Size(60, 13);
            this.ServerLabel.TabIndex = 0;
            this.ServerLabel.Text = "Server";
            // 
            // ServerEdit
            // 
            this.ServerEdit.Location = new System.Drawing.Point(78, 12);
            this.ServerEdit.Name = "ServerEdit";
            this.ServerEdit.ReadOnly = true;
            this.ServerEdit.Size = new System.Drawing.Size(270, 20);
            this.ServerEdit.TabIndex = 1;
            // 
            // OKButton1
            // 
            this.OKButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.OKButton1.Location = new System.Drawing.Point(273, 44);
            this.OKButton1.Name = "OKButton1";
            this.OKButton1.Size = new System.Drawing.Size(75, 23);
            this.OKButton1.TabIndex = 2;
            this.OKButton1.Text = "OK";
            this.OKButton1.UseVisualStyleBackColor = true;
            this.OKButton1.Click += new System.EventHandler(this.OKButton1_Click);
            // 
            // OptionsDlg
            // 
            this.AcceptButton = this.OKButton1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.OKButton1;
            this.ClientSize = new System.Drawing.Size(360, 79);
            this.Controls.Add(this.ServerLabel);
            this.Controls.Add(this.ServerEdit);
            this.Controls.Add(this.OKButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDlg";
            this.Text = "Options";
            this.Load += new System.EventHandler(this.OptionsDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label ServerLabel;
        private System.Windows.Forms.TextBox ServerEdit;
        private System.Windows.Forms.Button OKButton1;
    }
}
