namespace WiFiScanner
{
    partial class SpeedTestResults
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
            System.Windows.Forms.DataGridViewCellStyle alternatingRowStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgv_SpeedTestResults = new System.Windows.Forms.DataGridView();
            this.Download = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Upload = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Delay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SSID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BSSID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RSSI = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Channel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_SpeedTestResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv_SpeedTestResults
            // 
            this.dgv_SpeedTestResults.AllowUserToAddRows = false;
            this.dgv_SpeedTestResults.AllowUserToDeleteRows = false;
            this.dgv_SpeedTestResults.AllowUserToResizeRows = false;
            alternatingRowStyle.BackColor = System.Drawing.Color.FromArgb(240, 244, 248);
            alternatingRowStyle.ForeColor = System.Drawing.Color.Black;
            alternatingRowStyle.SelectionBackColor = System.Drawing.Color.FromArgb(44, 93, 205);
            alternatingRowStyle.SelectionForeColor = System.Drawing.Color.White;
            this.dgv_SpeedTestResults.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            this.dgv_SpeedTestResults.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dgv_SpeedTestResults.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgv_SpeedTestResults.BackgroundColor = System.Drawing.Color.FromArgb(232, 233, 232);
            this.dgv_SpeedTestResults.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_SpeedTestResults.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgv_SpeedTestResults.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            columnHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            columnHeaderStyle.BackColor = System.Drawing.Color.Black;
            columnHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeaderStyle.ForeColor = System.Drawing.Color.White;
            columnHeaderStyle.SelectionBackColor = System.Drawing.Color.Silver;
            columnHeaderStyle.SelectionForeColor = System.Drawing.Color.Black;
            columnHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_SpeedTestResults.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dgv_SpeedTestResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_SpeedTestResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Download,
            this.Upload,
            this.Delay,
            this.SSID,
            this.BSSID,
            this.RSSI,
            this.Channel,
            this.Time});
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(44, 93, 205);
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_SpeedTestResults.DefaultCellStyle = defaultCellStyle;
            this.dgv_SpeedTestResults.GridColor = System.Drawing.Color.Silver;
            this.dgv_SpeedTestResults.Location = new System.Drawing.Point(12, 59);
            this.dgv_SpeedTestResults.Name = "dgv_SpeedTestResults";
            this.dgv_SpeedTestResults.ReadOnly = true;
            this.dgv_SpeedTestResults.RowHeadersVisible = false;
            this.dgv_SpeedTestResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_SpeedTestResults.Size = new System.Drawing.Size(738, 204);
            this.dgv_SpeedTestResults.TabIndex = 0;
            this.dgv_SpeedTestResults.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_SpeedTestResults_ColumnHeaderMouseClick);
            this.dgv_SpeedTestResults.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_SpeedTestResults_DataError);
            // 
            // Download
            // 
            this.Download.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Download.DataPropertyName = "Download";
            this.Download.HeaderText = "Download";
            this.Download.MinimumWidth = 60;
            this.Download.Name = "Download";
            this.Download.ReadOnly = true;
            // 
            // Upload
            // 
            this.Upload.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Upload.DataPropertyName = "Upload";
            this.Upload.HeaderText = "Upload";
            this.Upload.MinimumWidth = 60;
            this.Upload.Name = "Upload";
            this.Upload.ReadOnly = true;
            // 
            // Delay
            // 
            this.Delay.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Delay.DataPropertyName = "Delay";
            this.Delay.HeaderText = "Delay";
            this.Delay.MinimumWidth = 60;
            this.Delay.Name = "Delay";
            this.Delay.ReadOnly = true;
            // 
            // SSID
            // 
            this.SSID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.SSID.DataPropertyName = "SSID";
            this.SSID.HeaderText = "SSID";
            this.SSID.MinimumWidth = 60;
            this.SSID.Name = "SSID";
            this.SSID.ReadOnly = true;
            // 
            // BSSID
            // 
            this.BSSID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.BSSID.DataPropertyName = "BSSID";
            this.BSSID.HeaderText = "BSSID";
            this.BSSID.MinimumWidth = 60;
            this.BSSID.Name = "BSSID";
            this.BSSID.ReadOnly = true;
            // 
            // RSSI
            // 
            this.RSSI.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RSSI.DataPropertyName = "RSSI";
            this.RSSI.HeaderText = "RSSI";
            this.RSSI.MinimumWidth = 60;
            this.RSSI.Name = "RSSI";
            this.RSSI.ReadOnly = true;
            // 
            // Channel
            // 
            this.Channel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Channel.DataPropertyName = "Channel";
            this.Channel.HeaderText = "Channel";
            this.Channel.MinimumWidth = 60;
            this.Channel.Name = "Channel";
            this.Channel.ReadOnly = true;
            // 
            // Time
            // 
            this.Time.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Time.DataPropertyName = "Time";
            this.Time.HeaderText = "Time";
            this.Time.MinimumWidth = 60;
            this.Time.Name = "Time";
            this.Time.ReadOnly = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.label1.Location = new System.Drawing.Point(153, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(364, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Below are all speed tests taken during this scanning session";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::WiFiScanner.Properties.Resources.wifiscanner_50;
            this.pictureBox1.Location = new System.Drawing.Point(12, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(50, 50);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // SpeedTestResults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(762, 275);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.dgv_SpeedTestResults);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(778, 313);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(778, 313);
            this.Name = "SpeedTestResults";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Speed Test Results";
            this.Load += new System.EventHandler(this.SpeedTestResults_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_SpeedTestResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgv_SpeedTestResults;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Download;
        private System.Windows.Forms.DataGridViewTextBoxColumn Upload;
        private System.Windows.Forms.DataGridViewTextBoxColumn Delay;
        private System.Windows.Forms.DataGridViewTextBoxColumn SSID;
        private System.Windows.Forms.DataGridViewTextBoxColumn BSSID;
        private System.Windows.Forms.DataGridViewTextBoxColumn RSSI;
        private System.Windows.Forms.DataGridViewTextBoxColumn Channel;
        private System.Windows.Forms.DataGridViewTextBoxColumn Time;
    }
}
