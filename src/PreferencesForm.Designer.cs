namespace WiFiScanner
{
    partial class PreferencesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxGrid = new System.Windows.Forms.GroupBox();
            this.labelFontSize = new System.Windows.Forms.Label();
            this.comboFontSize = new System.Windows.Forms.ComboBox();
            this.chkShowHidden = new System.Windows.Forms.CheckBox();
            this.chkShowBest = new System.Windows.Forms.CheckBox();
            this.chkShowSignal = new System.Windows.Forms.CheckBox();
            this.groupBoxSpeedTest = new System.Windows.Forms.GroupBox();
            this.chkRepeatSpeedTest = new System.Windows.Forms.CheckBox();
            this.numRepeatInterval = new System.Windows.Forms.NumericUpDown();
            this.labelSeconds = new System.Windows.Forms.Label();
            this.chkSpeedTestOnChange = new System.Windows.Forms.CheckBox();
            this.labelCustomServer = new System.Windows.Forms.Label();
            this.txtCustomServer = new System.Windows.Forms.TextBox();
            this.chkAvgDownloadLine = new System.Windows.Forms.CheckBox();
            this.chkAvgUploadLine = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxGrid.SuspendLayout();
            this.groupBoxSpeedTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRepeatInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxGrid
            // 
            this.groupBoxGrid.Controls.Add(this.labelFontSize);
            this.groupBoxGrid.Controls.Add(this.comboFontSize);
            this.groupBoxGrid.Controls.Add(this.chkShowHidden);
            this.groupBoxGrid.Controls.Add(this.chkShowBest);
            this.groupBoxGrid.Controls.Add(this.chkShowSignal);
            this.groupBoxGrid.Location = new System.Drawing.Point(12, 12);
            this.groupBoxGrid.Name = "groupBoxGrid";
            this.groupBoxGrid.Size = new System.Drawing.Size(396, 130);
            this.groupBoxGrid.TabIndex = 0;
            this.groupBoxGrid.TabStop = false;
            this.groupBoxGrid.Text = "Scan results";
            // 
            // labelFontSize
            // 
            this.labelFontSize.AutoSize = true;
            this.labelFontSize.Location = new System.Drawing.Point(15, 25);
            this.labelFontSize.Name = "labelFontSize";
            this.labelFontSize.Size = new System.Drawing.Size(72, 13);
            this.labelFontSize.TabIndex = 0;
            this.labelFontSize.Text = "Grid font size";
            // 
            // comboFontSize
            // 
            this.comboFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "16",
            "18",
            "20"});
            this.comboFontSize.Location = new System.Drawing.Point(150, 22);
            this.comboFontSize.Name = "comboFontSize";
            this.comboFontSize.Size = new System.Drawing.Size(80, 21);
            this.comboFontSize.TabIndex = 1;
            // 
            // chkShowHidden
            // 
            this.chkShowHidden.AutoSize = true;
            this.chkShowHidden.Location = new System.Drawing.Point(15, 52);
            this.chkShowHidden.Name = "chkShowHidden";
            this.chkShowHidden.Size = new System.Drawing.Size(134, 17);
            this.chkShowHidden.TabIndex = 2;
            this.chkShowHidden.Text = "Show hidden networks";
            this.chkShowHidden.UseVisualStyleBackColor = true;
            // 
            // chkShowBest
            // 
            this.chkShowBest.AutoSize = true;
            this.chkShowBest.Location = new System.Drawing.Point(15, 76);
            this.chkShowBest.Name = "chkShowBest";
            this.chkShowBest.Size = new System.Drawing.Size(118, 17);
            this.chkShowBest.TabIndex = 3;
            this.chkShowBest.Text = "Show best network";
            this.chkShowBest.UseVisualStyleBackColor = true;
            // 
            // chkShowSignal
            // 
            this.chkShowSignal.AutoSize = true;
            this.chkShowSignal.Location = new System.Drawing.Point(15, 100);
            this.chkShowSignal.Name = "chkShowSignal";
            this.chkShowSignal.Size = new System.Drawing.Size(210, 17);
            this.chkShowSignal.TabIndex = 4;
            this.chkShowSignal.Text = "Show signal labels on the RSSI graph";
            this.chkShowSignal.UseVisualStyleBackColor = true;
            // 
            // groupBoxSpeedTest
            // 
            this.groupBoxSpeedTest.Controls.Add(this.chkRepeatSpeedTest);
            this.groupBoxSpeedTest.Controls.Add(this.numRepeatInterval);
            this.groupBoxSpeedTest.Controls.Add(this.labelSeconds);
            this.groupBoxSpeedTest.Controls.Add(this.chkSpeedTestOnChange);
            this.groupBoxSpeedTest.Controls.Add(this.labelCustomServer);
            this.groupBoxSpeedTest.Controls.Add(this.txtCustomServer);
            this.groupBoxSpeedTest.Controls.Add(this.chkAvgDownloadLine);
            this.groupBoxSpeedTest.Controls.Add(this.chkAvgUploadLine);
            this.groupBoxSpeedTest.Location = new System.Drawing.Point(12, 150);
            this.groupBoxSpeedTest.Name = "groupBoxSpeedTest";
            this.groupBoxSpeedTest.Size = new System.Drawing.Size(396, 186);
            this.groupBoxSpeedTest.TabIndex = 1;
            this.groupBoxSpeedTest.TabStop = false;
            this.groupBoxSpeedTest.Text = "Speed test";
            // 
            // chkRepeatSpeedTest
            // 
            this.chkRepeatSpeedTest.AutoSize = true;
            this.chkRepeatSpeedTest.Location = new System.Drawing.Point(15, 25);
            this.chkRepeatSpeedTest.Name = "chkRepeatSpeedTest";
            this.chkRepeatSpeedTest.Size = new System.Drawing.Size(140, 17);
            this.chkRepeatSpeedTest.TabIndex = 0;
            this.chkRepeatSpeedTest.Text = "Repeat speed test every";
            this.chkRepeatSpeedTest.UseVisualStyleBackColor = true;
            this.chkRepeatSpeedTest.CheckedChanged += new System.EventHandler(this.chkRepeatSpeedTest_CheckedChanged);
            // 
            // numRepeatInterval
            // 
            this.numRepeatInterval.Location = new System.Drawing.Point(180, 23);
            this.numRepeatInterval.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.numRepeatInterval.Name = "numRepeatInterval";
            this.numRepeatInterval.Size = new System.Drawing.Size(70, 20);
            this.numRepeatInterval.TabIndex = 1;
            // 
            // labelSeconds
            // 
            this.labelSeconds.AutoSize = true;
            this.labelSeconds.Location = new System.Drawing.Point(256, 26);
            this.labelSeconds.Name = "labelSeconds";
            this.labelSeconds.Size = new System.Drawing.Size(47, 13);
            this.labelSeconds.TabIndex = 2;
            this.labelSeconds.Text = "seconds";
            // 
            // chkSpeedTestOnChange
            // 
            this.chkSpeedTestOnChange.AutoSize = true;
            this.chkSpeedTestOnChange.Location = new System.Drawing.Point(15, 52);
            this.chkSpeedTestOnChange.Name = "chkSpeedTestOnChange";
            this.chkSpeedTestOnChange.Size = new System.Drawing.Size(240, 17);
            this.chkSpeedTestOnChange.TabIndex = 3;
            this.chkSpeedTestOnChange.Text = "Run a speed test when the network changes";
            this.chkSpeedTestOnChange.UseVisualStyleBackColor = true;
            // 
            // labelCustomServer
            // 
            this.labelCustomServer.AutoSize = true;
            this.labelCustomServer.Location = new System.Drawing.Point(15, 80);
            this.labelCustomServer.Name = "labelCustomServer";
            this.labelCustomServer.Size = new System.Drawing.Size(190, 13);
            this.labelCustomServer.TabIndex = 4;
            this.labelCustomServer.Text = "Custom server (URL of the test file)";
            // 
            // txtCustomServer
            // 
            this.txtCustomServer.Location = new System.Drawing.Point(15, 98);
            this.txtCustomServer.Name = "txtCustomServer";
            this.txtCustomServer.Size = new System.Drawing.Size(366, 20);
            this.txtCustomServer.TabIndex = 5;
            // 
            // chkAvgDownloadLine
            // 
            this.chkAvgDownloadLine.AutoSize = true;
            this.chkAvgDownloadLine.Location = new System.Drawing.Point(15, 130);
            this.chkAvgDownloadLine.Name = "chkAvgDownloadLine";
            this.chkAvgDownloadLine.Size = new System.Drawing.Size(260, 17);
            this.chkAvgDownloadLine.TabIndex = 6;
            this.chkAvgDownloadLine.Text = "Show the average download line on the speed chart";
            this.chkAvgDownloadLine.UseVisualStyleBackColor = true;
            // 
            // chkAvgUploadLine
            // 
            this.chkAvgUploadLine.AutoSize = true;
            this.chkAvgUploadLine.Location = new System.Drawing.Point(15, 154);
            this.chkAvgUploadLine.Name = "chkAvgUploadLine";
            this.chkAvgUploadLine.Size = new System.Drawing.Size(250, 17);
            this.chkAvgUploadLine.TabIndex = 7;
            this.chkAvgUploadLine.Text = "Show the average upload line on the speed chart";
            this.chkAvgUploadLine.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(252, 346);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(333, 346);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PreferencesForm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 383);
            this.Controls.Add(this.groupBoxGrid);
            this.Controls.Add(this.groupBoxSpeedTest);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreferencesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preferences";
            this.Load += new System.EventHandler(this.PreferencesForm_Load);
            this.groupBoxGrid.ResumeLayout(false);
            this.groupBoxGrid.PerformLayout();
            this.groupBoxSpeedTest.ResumeLayout(false);
            this.groupBoxSpeedTest.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRepeatInterval)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxGrid;
        private System.Windows.Forms.Label labelFontSize;
        private System.Windows.Forms.ComboBox comboFontSize;
        private System.Windows.Forms.CheckBox chkShowHidden;
        private System.Windows.Forms.CheckBox chkShowBest;
        private System.Windows.Forms.CheckBox chkShowSignal;
        private System.Windows.Forms.GroupBox groupBoxSpeedTest;
        private System.Windows.Forms.CheckBox chkRepeatSpeedTest;
        private System.Windows.Forms.NumericUpDown numRepeatInterval;
        private System.Windows.Forms.Label labelSeconds;
        private System.Windows.Forms.CheckBox chkSpeedTestOnChange;
        private System.Windows.Forms.Label labelCustomServer;
        private System.Windows.Forms.TextBox txtCustomServer;
        private System.Windows.Forms.CheckBox chkAvgDownloadLine;
        private System.Windows.Forms.CheckBox chkAvgUploadLine;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
    }
}
