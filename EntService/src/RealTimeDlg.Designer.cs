namespace EntService
{
    partial class RealTimeDlg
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
            this.SessionsView = new System.Windows.Forms.ListView();
            this.DeviceColumn = new System.Windows.Forms.ColumnHeader();
            this.UserColumn = new System.Windows.Forms.ColumnHeader();
            this.ErrorLabel = new System.Windows.Forms.Label();
            this.StartButton = new System.Windows.Forms.Button();
            this.StopButton = new System.Windows.Forms.Button();
            this.CloseButton1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SessionsView
            // 
            this.SessionsView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.DeviceColumn,
            this.UserColumn});
            this.SessionsView.FullRowSelect = true;
            this.SessionsView.HideSelection = false;
            this.SessionsView.Location = new System.Drawing.Point(12, 12);
            this.SessionsView.MultiSelect = false;
            this.SessionsView.Name = "SessionsView";
            this.SessionsView.Size = new System.Drawing.Size(336, 180);
            this.SessionsView.TabIndex = 0;
            this.SessionsView.UseCompatibleStateImageBehavior = false;
            this.SessionsView.View = System.Windows.Forms.View.Details;
            // 
            // DeviceColumn
            // 
            this.DeviceColumn.Text = "Device";
            this.DeviceColumn.Width = 200;
            // 
            // UserColumn
            // 
            this.UserColumn.Text = "User";
            this.UserColumn.Width = 120;
            // 
            // ErrorLabel
            // 
            this.ErrorLabel.Location = new System.Drawing.Point(12, 198);
            this.ErrorLabel.Name = "ErrorLabel";
            this.ErrorLabel.Size = new System.Drawing.Size(336, 30);
            this.ErrorLabel.TabIndex = 1;
            // 
            // StartButton
            // 
            this.StartButton.Location = new System.Drawing.Point(111, 234);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new System.Drawing.Size(75, 23);
            this.StartButton.TabIndex = 2;
            this.StartButton.Text = "Start";
            this.StartButton.UseVisualStyleBackColor = true;
            this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // StopButton
            // 
            this.StopButton.Location = new System.Drawing.Point(192, 234);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new System.Drawing.Size(75, 23);
            this.StopButton.TabIndex = 3;
            this.StopButton.Text = "Stop";
            this.StopButton.UseVisualStyleBackColor = true;
            this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
            // 
            // CloseButton1
            // 
            this.CloseButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton1.Location = new System.Drawing.Point(273, 234);
            this.CloseButton1.Name = "CloseButton1";
            this.CloseButton1.Size = new System.Drawing.Size(75, 23);
            this.CloseButton1.TabIndex = 4;
            this.CloseButton1.Text = "Close";
            this.CloseButton1.UseVisualStyleBackColor = true;
            this.CloseButton1.Click += new System.EventHandler(this.CloseButton1_Click);
            // 
            // RealTimeDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton1;
            this.ClientSize = new System.Drawing.Size(360, 269);
            this.Controls.Add(this.SessionsView);
            this.Controls.Add(this.ErrorLabel);
            this.Controls.Add(this.StartButton);
            this.Controls.Add(this.StopButton);
            this.Controls.Add(this.CloseButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RealTimeDlg";
            this.Text = "Realtime";
            this.Load += new System.EventHandler(this.RealTimeDlg_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView SessionsView;
        private System.Windows.Forms.ColumnHeader DeviceColumn;
        private System.Windows.Forms.ColumnHeader UserColumn;
        private System.Windows.Forms.Label ErrorLabel;
        private System.Windows.Forms.Button StartButton;
        private System.Windows.Forms.Button StopButton;
        private System.Windows.Forms.Button CloseButton1;
    }
}
