using System.Drawing;
using System.Windows.Forms;
using Charting = System.Windows.Forms.DataVisualization.Charting;

namespace WiFiScanner
{
    partial class mainform
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Creates every control of the main window and wires the handlers of the partial files.
        /// Layout: menu on top; the scan page holds the test list (left, collapsible), the tool
        /// bar with the filter panel, the scan results grid and the graph tabs below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainmenuStrip = new System.Windows.Forms.MenuStrip();
            this.wiFiScannerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferecesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSessionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSessionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MaintabControl = new System.Windows.Forms.TabControl();
            this.scanpage = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.dgv_testInfo = new System.Windows.Forms.DataGridView();
            this.deleteTestResult = new System.Windows.Forms.DataGridViewImageColumn();
            this.tid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.STName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.created_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeinterval = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.scaneListToggleButton = new ToggleButton_Demo.ToggleButton();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_Start = new System.Windows.Forms.Button();
            this.btn_Stop = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.TimeIntervalcomboBox = new System.Windows.Forms.ComboBox();
            this.PictureBoxSpinner = new System.Windows.Forms.PictureBox();
            this.btnFilter = new System.Windows.Forms.Button();
            this.TotalRecordsFilterLabel = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.rtb_details = new System.Windows.Forms.RichTextBox();
            this.filterPanel = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.filterSSIDtextBox = new System.Windows.Forms.TextBox();
            this.filterANDOR1comboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.filterChanneltextBox = new System.Windows.Forms.TextBox();
            this.filterANDOR2comboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioChannelBand2_4 = new System.Windows.Forms.RadioButton();
            this.radioChannelBand5 = new System.Windows.Forms.RadioButton();
            this.radioChannelBandBoth = new System.Windows.Forms.RadioButton();
            this.filterANDOR3comboBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioSignalWeaker = new System.Windows.Forms.RadioButton();
            this.radioSignalStronger = new System.Windows.Forms.RadioButton();
            this.filterSignaltextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.FilterResetbutton = new System.Windows.Forms.Button();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.dgv_scannedResults = new SortCompareGridView();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.test_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.checkbox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ssid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bssid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vendorOui = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.wps = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.channel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.channelBand = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.channel_width = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.phy_mode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.signal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.security = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ad_hoc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.streams = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.max_rates = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iedata = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.country_code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isConnect = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastseen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clients = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.apName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.noise = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.join = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.signalToNoiceRatio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.protectionMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.channelUtilization = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.r80211r = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.latestDownSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.latestUploadSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxDownSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxUploadSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.avgDownSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.avgUploadSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minDownSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minUploadSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CopyGridviewRowcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CopyRowtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ColumnNamescontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._vendorOui = new System.Windows.Forms.ToolStripMenuItem();
            this._wps = new System.Windows.Forms.ToolStripMenuItem();
            this._channel = new System.Windows.Forms.ToolStripMenuItem();
            this._channelBand = new System.Windows.Forms.ToolStripMenuItem();
            this._channel_width = new System.Windows.Forms.ToolStripMenuItem();
            this._phy_mode = new System.Windows.Forms.ToolStripMenuItem();
            this._signal = new System.Windows.Forms.ToolStripMenuItem();
            this._security = new System.Windows.Forms.ToolStripMenuItem();
            this._ad_hoc = new System.Windows.Forms.ToolStripMenuItem();
            this._streams = new System.Windows.Forms.ToolStripMenuItem();
            this._max_rates = new System.Windows.Forms.ToolStripMenuItem();
            this._country_code = new System.Windows.Forms.ToolStripMenuItem();
            this._lastseen = new System.Windows.Forms.ToolStripMenuItem();
            this._clients = new System.Windows.Forms.ToolStripMenuItem();
            this._apName = new System.Windows.Forms.ToolStripMenuItem();
            this._deviceName = new System.Windows.Forms.ToolStripMenuItem();
            this._noise = new System.Windows.Forms.ToolStripMenuItem();
            this._join = new System.Windows.Forms.ToolStripMenuItem();
            this._signalToNoiceRatio = new System.Windows.Forms.ToolStripMenuItem();
            this._protectionMode = new System.Windows.Forms.ToolStripMenuItem();
            this._channelUtilization = new System.Windows.Forms.ToolStripMenuItem();
            this._tag = new System.Windows.Forms.ToolStripMenuItem();
            this._r80211r = new System.Windows.Forms.ToolStripMenuItem();
            this._speedResult = new System.Windows.Forms.ToolStripMenuItem();
            this._latestDownSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this._latestUploadSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this._maxDownSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this._maxUploadSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this._avgDownSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this._avgUploadSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this._minDownSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this._minUploadSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_speed_test = new System.Windows.Forms.Button();
            this.btn_5_ghz = new System.Windows.Forms.Button();
            this.btn_24_graph = new System.Windows.Forms.Button();
            this.btn_rssiTime_graph = new System.Windows.Forms.Button();
            this.btn_signal_rank = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.labelConnectedBssid = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.labelSelectedBSSID = new System.Windows.Forms.Label();
            this.labelSelectedfromgraph = new System.Windows.Forms.Label();
            this.tabControlForGraph = new System.Windows.Forms.TabControl();
            this.graphspeedTest = new System.Windows.Forms.TabPage();
            this.splitContainer6 = new System.Windows.Forms.SplitContainer();
            this.speedometerPanel = new System.Windows.Forms.Panel();
            this.aGaugeSpeedTest = new AGaugeApp.AGauge();
            this.imageSpeedTestStatus = new System.Windows.Forms.PictureBox();
            this.speedTestServerName = new System.Windows.Forms.Label();
            this.labelDownloadSpeed = new System.Windows.Forms.Label();
            this.labelMbps = new System.Windows.Forms.Label();
            this.imageUploadDownlod = new System.Windows.Forms.PictureBox();
            this.btnStartSpeedTest = new System.Windows.Forms.Button();
            this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
            this.labelSpeedTestConnectedNetwork = new System.Windows.Forms.Label();
            this.lab1 = new System.Windows.Forms.Label();
            this.lab2 = new System.Windows.Forms.Label();
            this.lab3 = new System.Windows.Forms.Label();
            this.labelSpeedTestDelay = new System.Windows.Forms.Label();
            this.labelSpeedTestDownload = new System.Windows.Forms.Label();
            this.labelSpeedTestUpload = new System.Windows.Forms.Label();
            this.labelTestRepeatEnabled = new System.Windows.Forms.Label();
            this.speedChartPanel = new System.Windows.Forms.Panel();
            this.chartSpeedTest = new WiFiScanner.SpeedTest.SpeedChart();
            this.graph24ghz = new System.Windows.Forms.TabPage();
            this.graphrssivstime = new System.Windows.Forms.TabPage();
            this.chartRssiTime = new Charting.Chart();
            this.graph5ghz = new System.Windows.Forms.TabPage();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.chart24ghz = new Charting.Chart();
            this.chart5ghz = new Charting.Chart();
            this.graphsignalrank = new System.Windows.Forms.TabPage();
            this.chartSignalRank = new Charting.Chart();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timerForSpinner = new System.Windows.Forms.Timer(this.components);
            this.MainmenuStrip.SuspendLayout();
            this.MaintabControl.SuspendLayout();
            this.scanpage.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.filterPanel.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControlForGraph.SuspendLayout();
            this.splitContainer6.SuspendLayout();
            this.speedometerPanel.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainmenuStrip
            // 
            this.MainmenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wiFiScannerToolStripMenuItem});
            this.MainmenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MainmenuStrip.Name = "MainmenuStrip";
            this.MainmenuStrip.Size = new System.Drawing.Size(1300, 24);
            this.MainmenuStrip.TabIndex = 0;
            this.wiFiScannerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferecesToolStripMenuItem,
            this.saveSessionToolStripMenuItem,
            this.importSessionToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.wiFiScannerToolStripMenuItem.Name = "wiFiScannerToolStripMenuItem";
            this.wiFiScannerToolStripMenuItem.Text = "WiFi Scanner";
            this.preferecesToolStripMenuItem.Name = "preferecesToolStripMenuItem";
            this.preferecesToolStripMenuItem.Text = "Preferences...";
            this.preferecesToolStripMenuItem.Click += new System.EventHandler(this.preferecesToolStripMenuItem_Click);
            this.saveSessionToolStripMenuItem.Name = "saveSessionToolStripMenuItem";
            this.saveSessionToolStripMenuItem.Text = "Save Session...";
            this.saveSessionToolStripMenuItem.Click += new System.EventHandler(this.saveSessionToolStripMenuItem_Click);
            this.importSessionToolStripMenuItem.Name = "importSessionToolStripMenuItem";
            this.importSessionToolStripMenuItem.Text = "Import Session...";
            this.importSessionToolStripMenuItem.Click += new System.EventHandler(this.importSessionToolStripMenuItem_Click);
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About WiFi Scanner";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // MaintabControl
            // 
            this.MaintabControl.Controls.Add(this.scanpage);
            this.MaintabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MaintabControl.Location = new System.Drawing.Point(0, 24);
            this.MaintabControl.Name = "MaintabControl";
            this.MaintabControl.SelectedIndex = 0;
            this.MaintabControl.Size = new System.Drawing.Size(1300, 776);
            this.MaintabControl.TabIndex = 1;
            // 
            // scanpage
            // 
            this.scanpage.Controls.Add(this.splitContainer2);
            this.scanpage.Location = new System.Drawing.Point(4, 22);
            this.scanpage.Name = "scanpage";
            this.scanpage.Size = new System.Drawing.Size(1292, 750);
            this.scanpage.TabIndex = 0;
            this.scanpage.Text = "Scan";
            this.scanpage.UseVisualStyleBackColor = true;
            // 
            // splitContainer2: test list (Panel1) | everything else (Panel2)
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Size = new System.Drawing.Size(1292, 750);
            // The code collapses the test list with SplitterDistance = 0. Mono unmaps a panel
            // that is 0 pixels wide when the window is shown and never maps it again, so under
            // Mono the collapsed list keeps 1 pixel (Mono raises a smaller distance to the minimum).
            this.splitContainer2.Panel1MinSize = IsMono ? 1 : 0;
            this.splitContainer2.SplitterDistance = 200;
            this.splitContainer2.TabIndex = 0;
            this.splitContainer2.Panel1.Controls.Add(this.dgv_testInfo);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
            // 
            // dgv_testInfo: bound to test_info by getScannedTestInfo
            // 
            this.dgv_testInfo.AutoGenerateColumns = false;
            this.dgv_testInfo.AllowUserToAddRows = false;
            // Mono's grid removes the selected rows on Delete without raising UserDeletingRow
            // (deleteScan would neither ask nor delete the test from the database), so under
            // Mono the list takes the Delete key itself (testInfoDeleteKeyOnMono).
            this.dgv_testInfo.AllowUserToDeleteRows = !IsMono;
            this.dgv_testInfo.AllowUserToResizeRows = false;
            this.dgv_testInfo.BackgroundColor = System.Drawing.Color.White;
            this.dgv_testInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_testInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.deleteTestResult,
            this.tid,
            this.STName,
            this.created_date,
            this.timeinterval});
            this.dgv_testInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_testInfo.Location = new System.Drawing.Point(0, 0);
            this.dgv_testInfo.MultiSelect = false;
            this.dgv_testInfo.Name = "dgv_testInfo";
            this.dgv_testInfo.RowHeadersVisible = false;
            this.dgv_testInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_testInfo.Size = new System.Drawing.Size(200, 750);
            this.dgv_testInfo.TabIndex = 0;
            this.dgv_testInfo.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.fillScannedTestResult);
            this.dgv_testInfo.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.UpdateScanTestName);
            this.dgv_testInfo.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.deleteScan);
            if (IsMono)
            {
                this.dgv_testInfo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.testInfoDeleteKeyOnMono);
            }
            this.dgv_testInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.dgv_testInfo_Paint);
            this.deleteTestResult.HeaderText = "";
            this.deleteTestResult.Image = global::WiFiScanner.Properties.Resources.delete_btn;
            this.deleteTestResult.Name = "deleteTestResult";
            this.deleteTestResult.ReadOnly = true;
            this.deleteTestResult.ToolTipText = "Delete test";
            this.deleteTestResult.Width = 24;
            this.tid.DataPropertyName = "ID";
            this.tid.HeaderText = "ID";
            this.tid.Name = "tid";
            this.tid.ReadOnly = true;
            this.tid.Visible = false;
            this.STName.DataPropertyName = "label";
            this.STName.HeaderText = "Test";
            this.STName.Name = "STName";
            this.STName.Width = 80;
            this.created_date.DataPropertyName = "created_date";
            this.created_date.HeaderText = "Started";
            this.created_date.Name = "created_date";
            this.created_date.ReadOnly = true;
            this.created_date.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.timeinterval.DataPropertyName = "timeinterval";
            this.timeinterval.HeaderText = "Interval";
            this.timeinterval.Name = "timeinterval";
            this.timeinterval.ReadOnly = true;
            this.timeinterval.Visible = false;
            this.dataGridViewImageColumn1.HeaderText = "";
            this.dataGridViewImageColumn1.Image = global::WiFiScanner.Properties.Resources.delete_btn;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            // 
            // splitContainer1: tool bar and filter panel (Panel1) | results and graphs (Panel2)
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Size = new System.Drawing.Size(1088, 750);
            this.splitContainer1.Panel1MinSize = 35;
            this.splitContainer1.SplitterDistance = 35;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.Panel1.Controls.Add(this.filterPanel);
            this.splitContainer1.Panel1.Controls.Add(this.scaneListToggleButton);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.btn_Start);
            this.splitContainer1.Panel1.Controls.Add(this.btn_Stop);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.TimeIntervalcomboBox);
            this.splitContainer1.Panel1.Controls.Add(this.PictureBoxSpinner);
            this.splitContainer1.Panel1.Controls.Add(this.btnFilter);
            this.splitContainer1.Panel1.Controls.Add(this.TotalRecordsFilterLabel);
            this.splitContainer1.Panel1.Controls.Add(this.label8);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            // 
            // tool bar
            // 
            this.scaneListToggleButton.Location = new System.Drawing.Point(6, 7);
            this.scaneListToggleButton.Name = "scaneListToggleButton";
            this.scaneListToggleButton.Size = new System.Drawing.Size(50, 22);
            this.scaneListToggleButton.TabIndex = 0;
            this.scaneListToggleButton.ToggleState = ToggleButton_Demo.ToggleButton.ToggleButtonState.ON;
            this.scaneListToggleButton.ButtonStateChanged += new System.EventHandler<ToggleButton_Demo.ToggleButton.ToggleButtonStateEventArgs>(this.scaneListToggleButton_ButtonStateChanged);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(60, 11);
            this.label2.Name = "label2";
            this.label2.Text = "Hide tests";
            this.btn_Start.Location = new System.Drawing.Point(130, 4);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(100, 27);
            this.btn_Start.TabIndex = 1;
            this.btn_Start.Text = "Start Scan";
            this.btn_Start.UseVisualStyleBackColor = true;
            this.btn_Start.Click += new System.EventHandler(this.startScanning);
            this.btn_Stop.Location = new System.Drawing.Point(235, 4);
            this.btn_Stop.Name = "btn_Stop";
            this.btn_Stop.Size = new System.Drawing.Size(85, 27);
            this.btn_Stop.TabIndex = 2;
            this.btn_Stop.Text = "Stop Scan";
            this.btn_Stop.UseVisualStyleBackColor = true;
            this.btn_Stop.Click += new System.EventHandler(this.stopScanning);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(330, 11);
            this.label1.Name = "label1";
            this.label1.Text = "Interval (sec)";
            this.TimeIntervalcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TimeIntervalcomboBox.Items.AddRange(new object[] {
            "5",
            "10",
            "15",
            "20",
            "30",
            "60"});
            this.TimeIntervalcomboBox.Location = new System.Drawing.Point(410, 7);
            this.TimeIntervalcomboBox.Name = "TimeIntervalcomboBox";
            this.TimeIntervalcomboBox.Size = new System.Drawing.Size(55, 21);
            this.TimeIntervalcomboBox.TabIndex = 3;
            this.TimeIntervalcomboBox.SelectedIndexChanged += new System.EventHandler(this.UpdateTimeInterval);
            this.PictureBoxSpinner.Image = global::WiFiScanner.Properties.Resources.ajax_loader;
            this.PictureBoxSpinner.Location = new System.Drawing.Point(472, 8);
            this.PictureBoxSpinner.Name = "PictureBoxSpinner";
            this.PictureBoxSpinner.Size = new System.Drawing.Size(20, 20);
            this.PictureBoxSpinner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PictureBoxSpinner.TabStop = false;
            this.PictureBoxSpinner.Visible = false;
            this.btnFilter.Location = new System.Drawing.Point(500, 4);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(80, 27);
            this.btnFilter.TabIndex = 4;
            this.btnFilter.Text = "Filter";
            this.btnFilter.UseVisualStyleBackColor = true;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            this.TotalRecordsFilterLabel.AutoSize = true;
            this.TotalRecordsFilterLabel.Location = new System.Drawing.Point(590, 11);
            this.TotalRecordsFilterLabel.Name = "TotalRecordsFilterLabel";
            this.TotalRecordsFilterLabel.Text = "0 of 0 Shown";
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.DimGray;
            this.label8.Location = new System.Drawing.Point(740, 11);
            this.label8.Name = "label8";
            this.label8.Text = "Keys: Space start/stop, P pause, F filter, 0-9 Q-O signal, C channel, B band";
            this.rtb_details.Name = "rtb_details";
            this.rtb_details.Visible = false;
            // 
            // filterPanel: SSID [and/or] channel [and/or] band [and/or] signal
            // 
            this.filterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.filterPanel.Controls.Add(this.label3);
            this.filterPanel.Controls.Add(this.filterSSIDtextBox);
            this.filterPanel.Controls.Add(this.filterANDOR1comboBox);
            this.filterPanel.Controls.Add(this.label4);
            this.filterPanel.Controls.Add(this.filterChanneltextBox);
            this.filterPanel.Controls.Add(this.filterANDOR2comboBox);
            this.filterPanel.Controls.Add(this.label5);
            this.filterPanel.Controls.Add(this.panel3);
            this.filterPanel.Controls.Add(this.filterANDOR3comboBox);
            this.filterPanel.Controls.Add(this.label6);
            this.filterPanel.Controls.Add(this.panel2);
            this.filterPanel.Controls.Add(this.filterSignaltextBox);
            this.filterPanel.Controls.Add(this.label7);
            this.filterPanel.Controls.Add(this.FilterResetbutton);
            this.filterPanel.Location = new System.Drawing.Point(0, 35);
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.Size = new System.Drawing.Size(1088, 35);
            this.filterPanel.TabIndex = 5;
            this.filterPanel.Visible = false;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 10);
            this.label3.Name = "label3";
            this.label3.Text = "SSID";
            this.filterSSIDtextBox.Location = new System.Drawing.Point(42, 6);
            this.filterSSIDtextBox.Name = "filterSSIDtextBox";
            this.filterSSIDtextBox.Size = new System.Drawing.Size(120, 20);
            this.filterSSIDtextBox.TabIndex = 0;
            this.filterSSIDtextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.filterSSIDtextBox_KeyPress);
            this.filterSSIDtextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filterSSIDtextBox_KeyDown);
            this.filterSSIDtextBox.Leave += new System.EventHandler(this.filterSSIDtextBox_Leave);
            SetupJoiner(this.filterANDOR1comboBox, "filterANDOR1comboBox", 168);
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(230, 10);
            this.label4.Name = "label4";
            this.label4.Text = "Channel";
            this.filterChanneltextBox.Location = new System.Drawing.Point(282, 6);
            this.filterChanneltextBox.Name = "filterChanneltextBox";
            this.filterChanneltextBox.Size = new System.Drawing.Size(40, 20);
            this.filterChanneltextBox.TabIndex = 2;
            this.filterChanneltextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.filterChanneltextBox_KeyPress);
            this.filterChanneltextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filterChanneltextBox_KeyDown);
            this.filterChanneltextBox.Leave += new System.EventHandler(this.filterSSIDtextBox_Leave);
            SetupJoiner(this.filterANDOR2comboBox, "filterANDOR2comboBox", 328);
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(390, 10);
            this.label5.Name = "label5";
            this.label5.Text = "Band";
            this.panel3.Controls.Add(this.radioChannelBand2_4);
            this.panel3.Controls.Add(this.radioChannelBand5);
            this.panel3.Controls.Add(this.radioChannelBandBoth);
            this.panel3.Location = new System.Drawing.Point(426, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(150, 27);
            SetupFilterRadio(this.radioChannelBand2_4, "radioChannelBand2_4", "2.4", 0, 45, false);
            SetupFilterRadio(this.radioChannelBand5, "radioChannelBand5", "5", 48, 45, false);
            SetupFilterRadio(this.radioChannelBandBoth, "radioChannelBandBoth", "Both", 96, 52, true);
            this.radioChannelBand2_4.CheckedChanged += new System.EventHandler(this.radioChannelBand2_4_CheckedChanged);
            this.radioChannelBand5.CheckedChanged += new System.EventHandler(this.radioChannelBand5_CheckedChanged);
            this.radioChannelBandBoth.CheckedChanged += new System.EventHandler(this.radioChannelBandBoth_CheckedChanged);
            SetupJoiner(this.filterANDOR3comboBox, "filterANDOR3comboBox", 582);
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(644, 10);
            this.label6.Name = "label6";
            this.label6.Text = "Signal";
            this.panel2.Controls.Add(this.radioSignalWeaker);
            this.panel2.Controls.Add(this.radioSignalStronger);
            this.panel2.Location = new System.Drawing.Point(686, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(62, 27);
            SetupFilterRadio(this.radioSignalWeaker, "radioSignalWeaker", "<", 0, 29, true);
            SetupFilterRadio(this.radioSignalStronger, "radioSignalStronger", ">", 32, 29, false);
            this.radioSignalWeaker.CheckedChanged += new System.EventHandler(this.radioSignalWeaker_CheckedChanged);
            this.radioSignalStronger.CheckedChanged += new System.EventHandler(this.radioSignalStronger_CheckedChanged);
            this.filterSignaltextBox.Location = new System.Drawing.Point(752, 6);
            this.filterSignaltextBox.Name = "filterSignaltextBox";
            this.filterSignaltextBox.Size = new System.Drawing.Size(45, 20);
            this.filterSignaltextBox.TabIndex = 6;
            this.filterSignaltextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.filterSignaltextBox_KeyPress);
            this.filterSignaltextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filterSignaltextBox_KeyDown);
            this.filterSignaltextBox.Leave += new System.EventHandler(this.filterSSIDtextBox_Leave);
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(800, 10);
            this.label7.Name = "label7";
            this.label7.Text = "dBm";
            this.FilterResetbutton.Location = new System.Drawing.Point(845, 4);
            this.FilterResetbutton.Name = "FilterResetbutton";
            this.FilterResetbutton.Size = new System.Drawing.Size(70, 27);
            this.FilterResetbutton.TabIndex = 7;
            this.FilterResetbutton.Text = "Reset";
            this.FilterResetbutton.UseVisualStyleBackColor = true;
            this.FilterResetbutton.Click += new System.EventHandler(this.FilterResetbutton_Click);
            // 
            // splitContainer3: scan results (Panel1) | graphs (Panel2)
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Size = new System.Drawing.Size(1088, 711);
            this.splitContainer3.SplitterDistance = 300;
            this.splitContainer3.TabIndex = 0;
            this.splitContainer3.Panel1.Controls.Add(this.dgv_scannedResults);
            this.splitContainer3.Panel2.Controls.Add(this.splitContainer4);
            // 
            // dgv_scannedResults: filled row by row by FillGridViews, columns addressed by Name
            // 
            this.dgv_scannedResults.AllowUserToAddRows = false;
            this.dgv_scannedResults.AllowUserToDeleteRows = false;
            this.dgv_scannedResults.AllowUserToResizeRows = false;
            this.dgv_scannedResults.BackgroundColor = System.Drawing.Color.White;
            this.dgv_scannedResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_scannedResults.ContextMenuStrip = this.CopyGridviewRowcontextMenuStrip;
            this.dgv_scannedResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_scannedResults.Location = new System.Drawing.Point(0, 0);
            this.dgv_scannedResults.MultiSelect = false;
            this.dgv_scannedResults.Name = "dgv_scannedResults";
            this.dgv_scannedResults.RowHeadersVisible = false;
            this.dgv_scannedResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_scannedResults.Size = new System.Drawing.Size(1088, 300);
            this.dgv_scannedResults.TabIndex = 0;
            this.checkbox.HeaderText = "";
            this.checkbox.Name = "checkbox";
            this.checkbox.Width = 40;
            this.checkbox.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgv_scannedResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            SetupColumn(this.id, "id", "ID", 40, false),
            SetupColumn(this.test_id, "test_id", "Test", 40, false),
            this.checkbox,
            SetupColumn(this.ssid, "ssid", "SSID", 140, true),
            SetupColumn(this.bssid, "bssid", "BSSID", 120, true),
            SetupColumn(this.vendorOui, "vendorOui", "Vendor", 120, true),
            SetupColumn(this.wps, "wps", "WPS", 50, true),
            SetupColumn(this.channel, "channel", "Channel", 70, true),
            SetupColumn(this.channelBand, "channelBand", "Band", 60, true),
            SetupColumn(this.channel_width, "channel_width", "Width", 65, true),
            SetupColumn(this.phy_mode, "phy_mode", "PHY Mode", 80, true),
            SetupColumn(this.signal, "signal", "Signal", 55, true),
            SetupColumn(this.security, "security", "Security", 100, true),
            SetupColumn(this.ad_hoc, "ad_hoc", "Ad Hoc", 55, true),
            SetupColumn(this.streams, "streams", "Streams", 60, true),
            SetupColumn(this.max_rates, "max_rates", "Max Rate", 75, true),
            SetupColumn(this.iedata, "iedata", "IE Data", 80, false),
            SetupColumn(this.country_code, "country_code", "Country", 60, true),
            SetupColumn(this.isConnect, "isConnect", "Connected", 60, false),
            SetupColumn(this.lastseen, "lastseen", "Last Seen", 90, true),
            SetupColumn(this.clients, "clients", "Clients", 55, true),
            SetupColumn(this.apName, "apName", "AP Name", 90, true),
            SetupColumn(this.noise, "noise", "Noise", 55, true),
            SetupColumn(this.join, "join", "Join", 50, true),
            SetupColumn(this.signalToNoiceRatio, "signalToNoiceRatio", "SNR", 50, true),
            SetupColumn(this.protectionMode, "protectionMode", "Protection", 80, true),
            SetupColumn(this.channelUtilization, "channelUtilization", "Utilization", 75, true),
            SetupColumn(this.tag, "tag", "Tag", 50, true),
            SetupColumn(this.r80211r, "r80211r", "802.11r", 60, true),
            SetupColumn(this.latestDownSpeed, "latestDownSpeed", "Latest Down", 85, true),
            SetupColumn(this.latestUploadSpeed, "latestUploadSpeed", "Latest Up", 85, true),
            SetupColumn(this.maxDownSpeed, "maxDownSpeed", "Max Down", 85, true),
            SetupColumn(this.maxUploadSpeed, "maxUploadSpeed", "Max Up", 85, true),
            SetupColumn(this.avgDownSpeed, "avgDownSpeed", "Avg Down", 85, true),
            SetupColumn(this.avgUploadSpeed, "avgUploadSpeed", "Avg Up", 85, true),
            SetupColumn(this.minDownSpeed, "minDownSpeed", "Min Down", 85, true),
            SetupColumn(this.minUploadSpeed, "minUploadSpeed", "Min Up", 85, true)});
            this.dgv_scannedResults.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.selectParticularSeries);
            this.dgv_scannedResults.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.CheckForCheckBoxValue);
            this.dgv_scannedResults.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_scannedResults_CellMouseDoubleClick);
            this.dgv_scannedResults.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_scannedResults_ColumnHeaderMouseClick);
            this.dgv_scannedResults.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dgv_scannedResults_SortCompare);
            this.dgv_scannedResults.Sorted += new System.EventHandler(this.dgv_scannedResults_Sorted);
            this.dgv_scannedResults.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SelectSeries);
            this.dgv_scannedResults.Paint += new System.Windows.Forms.PaintEventHandler(this.AddCheckBoxHeader);
            // 
            // CopyGridviewRowcontextMenuStrip
            // 
            this.CopyGridviewRowcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyRowtoolStripMenuItem});
            this.CopyGridviewRowcontextMenuStrip.Name = "CopyGridviewRowcontextMenuStrip";
            this.CopyGridviewRowcontextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.CopyGridviewRowcontextMenuStrip_Opening);
            this.CopyGridviewRowcontextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.CopyGridViewRow);
            this.CopyRowtoolStripMenuItem.Name = "CopyRowtoolStripMenuItem";
            this.CopyRowtoolStripMenuItem.Text = "Copy Row";
            // 
            // ColumnNamescontextMenuStrip: each item is "_" + the column it shows or hides
            // 
            this.ColumnNamescontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            SetupColumnItem(this._vendorOui, "_vendorOui", "Vendor", false),
            SetupColumnItem(this._wps, "_wps", "WPS", false),
            SetupColumnItem(this._channel, "_channel", "Channel", false),
            SetupColumnItem(this._channelBand, "_channelBand", "Band", false),
            SetupColumnItem(this._channel_width, "_channel_width", "Width", false),
            SetupColumnItem(this._phy_mode, "_phy_mode", "PHY Mode", false),
            SetupColumnItem(this._signal, "_signal", "Signal", false),
            SetupColumnItem(this._security, "_security", "Security", false),
            SetupColumnItem(this._ad_hoc, "_ad_hoc", "Ad Hoc", false),
            SetupColumnItem(this._streams, "_streams", "Streams", false),
            SetupColumnItem(this._max_rates, "_max_rates", "Max Rate", false),
            SetupColumnItem(this._country_code, "_country_code", "Country", false),
            SetupColumnItem(this._lastseen, "_lastseen", "Last Seen", false),
            SetupColumnItem(this._clients, "_clients", "Clients", false),
            SetupColumnItem(this._apName, "_apName", "AP Name", true),
            SetupColumnItem(this._noise, "_noise", "Noise", true),
            SetupColumnItem(this._join, "_join", "Join", true),
            SetupColumnItem(this._signalToNoiceRatio, "_signalToNoiceRatio", "SNR", true),
            SetupColumnItem(this._protectionMode, "_protectionMode", "Protection Mode", true),
            SetupColumnItem(this._channelUtilization, "_channelUtilization", "Channel Utilization", true),
            SetupColumnItem(this._tag, "_tag", "Tag", true),
            SetupColumnItem(this._r80211r, "_r80211r", "802.11r", true),
            this._speedResult});
            this.ColumnNamescontextMenuStrip.Name = "ColumnNamescontextMenuStrip";
            this.ColumnNamescontextMenuStrip.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.ColumnNamescontextMenuStrip_Closed);
            // The speed columns sit in a sub menu; _speedResult itself names no column.
            this._speedResult.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            SetupColumnItem(this._latestDownSpeed, "_latestDownSpeed", "Latest Download", true),
            SetupColumnItem(this._latestUploadSpeed, "_latestUploadSpeed", "Latest Upload", true),
            SetupColumnItem(this._maxDownSpeed, "_maxDownSpeed", "Max Download", true),
            SetupColumnItem(this._maxUploadSpeed, "_maxUploadSpeed", "Max Upload", true),
            SetupColumnItem(this._avgDownSpeed, "_avgDownSpeed", "Avg Download", true),
            SetupColumnItem(this._avgUploadSpeed, "_avgUploadSpeed", "Avg Upload", true),
            SetupColumnItem(this._minDownSpeed, "_minDownSpeed", "Min Download", true),
            SetupColumnItem(this._minUploadSpeed, "_minUploadSpeed", "Min Upload", true)});
            this._speedResult.Name = "_speedResult";
            this._speedResult.Text = "Speed Test Results";
            // The device name is shown in the apName column, so this item joins no menu.
            this._deviceName.Name = "_deviceName";
            this._deviceName.Text = "Device Name";
            // 
            // splitContainer4: graph buttons and selection labels (Panel1) | graph tabs (Panel2)
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer4.IsSplitterFixed = true;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer4.Size = new System.Drawing.Size(1088, 407);
            this.splitContainer4.SplitterDistance = 62;
            this.splitContainer4.TabIndex = 0;
            this.splitContainer4.Panel1.Controls.Add(this.panel1);
            this.splitContainer4.Panel2.Controls.Add(this.tabControlForGraph);
            this.panel1.Controls.Add(this.btn_speed_test);
            this.panel1.Controls.Add(this.btn_5_ghz);
            this.panel1.Controls.Add(this.btn_24_graph);
            this.panel1.Controls.Add(this.btn_rssiTime_graph);
            this.panel1.Controls.Add(this.btn_signal_rank);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.labelConnectedBssid);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.labelSelectedBSSID);
            this.panel1.Controls.Add(this.labelSelectedfromgraph);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1088, 62);
            SetupGraphButton(this.btn_speed_test, "btn_speed_test", "Speed Test", 6);
            SetupGraphButton(this.btn_5_ghz, "btn_5_ghz", "Channel Graph", 124);
            SetupGraphButton(this.btn_24_graph, "btn_24_graph", "2.4 GHz", 124);
            SetupGraphButton(this.btn_rssiTime_graph, "btn_rssiTime_graph", "Signal vs. Time", 242);
            SetupGraphButton(this.btn_signal_rank, "btn_signal_rank", "Signal Rank", 360);
            // Both bands are drawn on the channel graph page, so the 2.4 GHz page stays hidden.
            this.btn_24_graph.Visible = false;
            this.btn_speed_test.Click += new System.EventHandler(this.btnspeedTestClick);
            this.btn_5_ghz.Click += new System.EventHandler(this.show_5ghz_graph);
            this.btn_24_graph.Click += new System.EventHandler(this.show_24_graph);
            this.btn_rssiTime_graph.Click += new System.EventHandler(this.show_rssiTime_graph);
            this.btn_signal_rank.Click += new System.EventHandler(this.btn_signal_rank_Click);
            this.btn_speed_test.EnabledChanged += new System.EventHandler(this.btn_speed_test_EnabledChanged);
            this.btn_5_ghz.EnabledChanged += new System.EventHandler(this.btn_5_ghz_EnabledChanged);
            this.btn_rssiTime_graph.EnabledChanged += new System.EventHandler(this.btn_rssiTime_graph_EnabledChanged);
            this.btn_signal_rank.EnabledChanged += new System.EventHandler(this.btn_signal_rank_EnabledChanged);
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 40);
            this.label9.Name = "label9";
            this.label9.Text = "Connected:";
            // Labels that loadFont gives a font from the private collection keep a fixed size:
            // under Mono, libgdiplus cannot measure such a font for AutoSize.
            this.labelConnectedBssid.Size = new System.Drawing.Size(320, 30);
            this.labelConnectedBssid.ForeColor = System.Drawing.Color.FromArgb(77, 194, 135);
            this.labelConnectedBssid.Location = new System.Drawing.Point(72, 34);
            this.labelConnectedBssid.Name = "labelConnectedBssid";
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(400, 40);
            this.label10.Name = "label10";
            this.label10.Text = "Selected:";
            this.labelSelectedBSSID.Size = new System.Drawing.Size(300, 30);
            this.labelSelectedBSSID.ForeColor = System.Drawing.Color.FromArgb(0, 113, 187);
            this.labelSelectedBSSID.Location = new System.Drawing.Point(458, 34);
            this.labelSelectedBSSID.Name = "labelSelectedBSSID";
            this.labelSelectedfromgraph.Size = new System.Drawing.Size(300, 30);
            this.labelSelectedfromgraph.ForeColor = System.Drawing.Color.Gray;
            this.labelSelectedfromgraph.Location = new System.Drawing.Point(760, 34);
            this.labelSelectedfromgraph.Name = "labelSelectedfromgraph";
            // 
            // tabControlForGraph: speed test (0), 2.4 GHz (1), RSSI/time (2), channels (3), signal rank (4)
            // 
            this.tabControlForGraph.Controls.Add(this.graphspeedTest);
            this.tabControlForGraph.Controls.Add(this.graph24ghz);
            this.tabControlForGraph.Controls.Add(this.graphrssivstime);
            this.tabControlForGraph.Controls.Add(this.graph5ghz);
            this.tabControlForGraph.Controls.Add(this.graphsignalrank);
            this.tabControlForGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlForGraph.Location = new System.Drawing.Point(0, 0);
            this.tabControlForGraph.Name = "tabControlForGraph";
            this.tabControlForGraph.SelectedIndex = 0;
            this.tabControlForGraph.Size = new System.Drawing.Size(1088, 341);
            this.tabControlForGraph.TabIndex = 0;
            SetupGraphPage(this.graphspeedTest, "graphspeedTest", "Speed Test");
            SetupGraphPage(this.graph24ghz, "graph24ghz", "2.4 GHz");
            SetupGraphPage(this.graphrssivstime, "graphrssivstime", "Signal vs. Time");
            SetupGraphPage(this.graph5ghz, "graph5ghz", "Channels");
            SetupGraphPage(this.graphsignalrank, "graphsignalrank", "Signal Rank");
            this.graphspeedTest.Controls.Add(this.splitContainer6);
            this.graphrssivstime.Controls.Add(this.chartRssiTime);
            this.graph5ghz.Controls.Add(this.splitContainer5);
            this.graphsignalrank.Controls.Add(this.chartSignalRank);
            // 
            // splitContainer6: speedometer (Panel1) | speed test chart (Panel2)
            // 
            this.splitContainer6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer6.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer6.Location = new System.Drawing.Point(0, 0);
            this.splitContainer6.Name = "splitContainer6";
            this.splitContainer6.Size = new System.Drawing.Size(1080, 315);
            this.splitContainer6.SplitterDistance = 470;
            this.splitContainer6.TabIndex = 0;
            this.splitContainer6.Panel1.Controls.Add(this.speedometerPanel);
            this.splitContainer6.Panel2.Controls.Add(this.speedChartPanel);
            this.speedometerPanel.AutoScroll = true;
            this.speedometerPanel.BackColor = System.Drawing.Color.White;
            this.speedometerPanel.Controls.Add(this.labelDownloadSpeed);
            this.speedometerPanel.Controls.Add(this.labelMbps);
            this.speedometerPanel.Controls.Add(this.imageUploadDownlod);
            this.speedometerPanel.Controls.Add(this.btnStartSpeedTest);
            this.speedometerPanel.Controls.Add(this.pictureBoxInfo);
            this.speedometerPanel.Controls.Add(this.labelSpeedTestConnectedNetwork);
            this.speedometerPanel.Controls.Add(this.lab1);
            this.speedometerPanel.Controls.Add(this.lab2);
            this.speedometerPanel.Controls.Add(this.lab3);
            this.speedometerPanel.Controls.Add(this.labelSpeedTestDelay);
            this.speedometerPanel.Controls.Add(this.labelSpeedTestDownload);
            this.speedometerPanel.Controls.Add(this.labelSpeedTestUpload);
            this.speedometerPanel.Controls.Add(this.labelTestRepeatEnabled);
            this.speedometerPanel.Controls.Add(this.aGaugeSpeedTest);
            this.speedometerPanel.Controls.Add(this.imageSpeedTestStatus);
            this.speedometerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.speedometerPanel.Location = new System.Drawing.Point(0, 0);
            this.speedometerPanel.Name = "speedometerPanel";
            this.speedometerPanel.Size = new System.Drawing.Size(470, 315);
            // The constructor moves imageSpeedTestStatus into the gauge (at 225, 0) and the
            // server name into the image.
            this.aGaugeSpeedTest.BackColor = System.Drawing.Color.White;
            this.aGaugeSpeedTest.CapText = "0.0";
            this.aGaugeSpeedTest.Location = new System.Drawing.Point(4, 4);
            this.aGaugeSpeedTest.MaxValue = 60F;
            this.aGaugeSpeedTest.MinValue = 0F;
            this.aGaugeSpeedTest.Name = "aGaugeSpeedTest";
            this.aGaugeSpeedTest.RangesColor = new System.Drawing.Color[] {
            System.Drawing.Color.White,
            System.Drawing.Color.FromArgb(186, 186, 186),
            System.Drawing.Color.FromArgb(77, 194, 135),
            System.Drawing.Color.White,
            System.Drawing.SystemColors.Control};
            this.aGaugeSpeedTest.RangesStartValue = new float[] { -0.5F, 0F, 0F, 0F, 0F };
            this.aGaugeSpeedTest.RangesEndValue = new float[] { 60F, 59.5F, 0F, 0F, 0F };
            this.aGaugeSpeedTest.Size = new System.Drawing.Size(440, 205);
            this.aGaugeSpeedTest.Value = 0F;
            this.imageSpeedTestStatus.Controls.Add(this.speedTestServerName);
            this.imageSpeedTestStatus.Image = global::WiFiScanner.Properties.Resources.status;
            this.imageSpeedTestStatus.Location = new System.Drawing.Point(229, 4);
            this.imageSpeedTestStatus.Name = "imageSpeedTestStatus";
            this.imageSpeedTestStatus.Size = new System.Drawing.Size(210, 28);
            this.imageSpeedTestStatus.TabStop = false;
            this.speedTestServerName.Size = new System.Drawing.Size(170, 24);
            this.speedTestServerName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.speedTestServerName.Location = new System.Drawing.Point(32, 0);
            this.speedTestServerName.Name = "speedTestServerName";
            this.speedTestServerName.Text = "Custom Server";
            this.speedTestServerName.Click += new System.EventHandler(this.speedTestServerName_Click);
            this.labelDownloadSpeed.Size = new System.Drawing.Size(70, 28);
            this.labelDownloadSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Bold);
            this.labelDownloadSpeed.Location = new System.Drawing.Point(250, 50);
            this.labelDownloadSpeed.Name = "labelDownloadSpeed";
            this.labelDownloadSpeed.Text = "0.0";
            this.labelMbps.Size = new System.Drawing.Size(50, 20);
            this.labelMbps.Location = new System.Drawing.Point(252, 78);
            this.labelMbps.Name = "labelMbps";
            this.labelMbps.Text = "Mbps";
            this.imageUploadDownlod.Image = global::WiFiScanner.Properties.Resources.download;
            this.imageUploadDownlod.Location = new System.Drawing.Point(320, 52);
            this.imageUploadDownlod.Name = "imageUploadDownlod";
            this.imageUploadDownlod.Size = new System.Drawing.Size(24, 24);
            this.imageUploadDownlod.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imageUploadDownlod.TabStop = false;
            this.imageUploadDownlod.Visible = false;
            this.btnStartSpeedTest.Location = new System.Drawing.Point(250, 110);
            this.btnStartSpeedTest.Name = "btnStartSpeedTest";
            this.btnStartSpeedTest.Size = new System.Drawing.Size(110, 32);
            this.btnStartSpeedTest.TabIndex = 0;
            this.btnStartSpeedTest.Text = "Start";
            this.btnStartSpeedTest.UseVisualStyleBackColor = true;
            this.btnStartSpeedTest.Click += new System.EventHandler(this.startTestButtonClick);
            this.pictureBoxInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxInfo.Image = global::WiFiScanner.Properties.Resources.info;
            this.pictureBoxInfo.Location = new System.Drawing.Point(372, 114);
            this.pictureBoxInfo.Name = "pictureBoxInfo";
            this.pictureBoxInfo.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxInfo.TabStop = false;
            this.pictureBoxInfo.Click += new System.EventHandler(this.speedTestInfoClick);
            this.labelSpeedTestConnectedNetwork.Size = new System.Drawing.Size(400, 28);
            this.labelSpeedTestConnectedNetwork.Location = new System.Drawing.Point(8, 212);
            this.labelSpeedTestConnectedNetwork.Name = "labelSpeedTestConnectedNetwork";
            this.lab1.Size = new System.Drawing.Size(130, 22);
            this.lab1.Location = new System.Drawing.Point(8, 242);
            this.lab1.Name = "lab1";
            this.lab1.Text = "Delay";
            this.lab2.Size = new System.Drawing.Size(130, 22);
            this.lab2.Location = new System.Drawing.Point(150, 242);
            this.lab2.Name = "lab2";
            this.lab2.Text = "Download";
            this.lab3.Size = new System.Drawing.Size(130, 22);
            this.lab3.Location = new System.Drawing.Point(300, 242);
            this.lab3.Name = "lab3";
            this.lab3.Text = "Upload";
            this.labelSpeedTestDelay.Size = new System.Drawing.Size(140, 28);
            this.labelSpeedTestDelay.Location = new System.Drawing.Point(8, 264);
            this.labelSpeedTestDelay.Name = "labelSpeedTestDelay";
            this.labelSpeedTestDownload.Size = new System.Drawing.Size(140, 28);
            this.labelSpeedTestDownload.Location = new System.Drawing.Point(150, 264);
            this.labelSpeedTestDownload.Name = "labelSpeedTestDownload";
            this.labelSpeedTestUpload.Size = new System.Drawing.Size(140, 28);
            this.labelSpeedTestUpload.Location = new System.Drawing.Point(300, 264);
            this.labelSpeedTestUpload.Name = "labelSpeedTestUpload";
            this.labelTestRepeatEnabled.AutoSize = true;
            this.labelTestRepeatEnabled.ForeColor = System.Drawing.Color.DimGray;
            this.labelTestRepeatEnabled.Location = new System.Drawing.Point(8, 292);
            this.labelTestRepeatEnabled.Name = "labelTestRepeatEnabled";
            this.labelTestRepeatEnabled.Text = "Repeat test enabled";
            this.labelTestRepeatEnabled.Visible = false;
            this.speedChartPanel.Controls.Add(this.chartSpeedTest);
            this.speedChartPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.speedChartPanel.Location = new System.Drawing.Point(0, 0);
            this.speedChartPanel.Name = "speedChartPanel";
            this.speedChartPanel.Size = new System.Drawing.Size(606, 315);
            // 
            // chartSpeedTest: SpeedChart.init styles the five series added here
            // 
            SetupChart(this.chartSpeedTest, "chartSpeedTest");
            this.chartSpeedTest.Legends.Add(new Charting.Legend("Legend1"));
            foreach (string name in new string[] { "Download", "Upload", "Ping", "Average", "UpAverage" })
            {
                Charting.Series series = new Charting.Series(name);
                series.ChartType = Charting.SeriesChartType.Line;
                series.ChartArea = "ChartArea1";
                this.chartSpeedTest.Series.Add(series);
            }
            this.chartSpeedTest.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseMoveOnSpeedChart);
            // 
            // graph charts
            // 
            SetupChart(this.chartRssiTime, "chartRssiTime");
            this.chartRssiTime.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseMoveOnRssiTimeGraph);
            this.splitContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer5.Location = new System.Drawing.Point(0, 0);
            this.splitContainer5.Name = "splitContainer5";
            this.splitContainer5.Size = new System.Drawing.Size(1080, 315);
            this.splitContainer5.SplitterDistance = 430;
            this.splitContainer5.TabIndex = 0;
            this.splitContainer5.Panel1.Controls.Add(this.chart24ghz);
            this.splitContainer5.Panel2.Controls.Add(this.chart5ghz);
            this.splitContainer5.Move += new System.EventHandler(this.splitContainer5_Move);
            SetupChart(this.chart24ghz, "chart24ghz");
            this.chart24ghz.MouseMove += new System.Windows.Forms.MouseEventHandler(this.showValueonMoveInChart);
            this.chart24ghz.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseClick);
            this.chart24ghz.MouseHover += new System.EventHandler(this.chart1_MouseHover);
            SetupChart(this.chart5ghz, "chart5ghz");
            this.chart5ghz.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseMoveOn5GHzChart);
            SetupChart(this.chartSignalRank, "chartSignalRank");
            this.chartSignalRank.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chartSignalRank_MouseDown);
            // 
            // timers
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.timerForSpinner.Enabled = true;
            this.timerForSpinner.Interval = 500;
            this.timerForSpinner.Tick += new System.EventHandler(this.ShowHideSpinner);
            // 
            // mainform
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1300, 800);
            this.Controls.Add(this.MaintabControl);
            this.Controls.Add(this.MainmenuStrip);
            this.KeyPreview = true;
            this.MainMenuStrip = this.MainmenuStrip;
            this.MinimumSize = new System.Drawing.Size(1000, 650);
            this.Name = "mainform";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WiFi Scanner";
            this.Load += new System.EventHandler(this.fillScannedTest);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BeforeFormClose);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mainform_KeyDown);
            this.MainmenuStrip.ResumeLayout(false);
            this.MainmenuStrip.PerformLayout();
            this.splitContainer5.ResumeLayout(false);
            this.speedometerPanel.ResumeLayout(false);
            this.speedometerPanel.PerformLayout();
            this.splitContainer6.ResumeLayout(false);
            this.tabControlForGraph.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.splitContainer4.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.filterPanel.ResumeLayout(false);
            this.filterPanel.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.scanpage.ResumeLayout(false);
            this.MaintabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// True when the program runs on Mono, whose controls differ from .NET's in the places
        /// noted where this is read.
        /// </summary>
        private static readonly bool IsMono = System.Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// Delete in the test list under Mono: raises UserDeletingRow for the selected test as
        /// .NET's grid does (deleteScan asks, refuses the running test and deletes it from the
        /// database) and removes the row only when the handler did not cancel.
        /// </summary>
        private void testInfoDeleteKeyOnMono(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete || dgv_testInfo.IsCurrentCellInEditMode || dgv_testInfo.SelectedRows.Count == 0)
            {
                return;
            }
            DataGridViewRow row = dgv_testInfo.SelectedRows[0];
            DataGridViewRowCancelEventArgs deleting = new DataGridViewRowCancelEventArgs(row);
            deleteScan(dgv_testInfo, deleting);
            if (!deleting.Cancel && row.Index >= 0)
            {
                System.Data.DataRowView item = row.DataBoundItem as System.Data.DataRowView;
                if (item != null)
                {
                    item.Delete();
                }
                else
                {
                    dgv_testInfo.Rows.Remove(row);
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// The copy menu is the grid's context menu, so it would also open over the column
        /// headers, where the column menu belongs. It opens only over a row while a row is
        /// selected, which is the row CopyGridViewRow copies.
        /// </summary>
        private void CopyGridviewRowcontextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Point p = dgv_scannedResults.PointToClient(Cursor.Position);
            e.Cancel = dgv_scannedResults.HitTest(p.X, p.Y).Type != DataGridViewHitTestType.Cell
                       || dgv_scannedResults.SelectedRows.Count == 0;
        }

        /// <summary>
        /// Sets up one read-only text column of the scan results grid; Name is the key the grid
        /// fillers use.
        /// </summary>
        private static DataGridViewTextBoxColumn SetupColumn(DataGridViewTextBoxColumn column, string name, string header, int width, bool visible)
        {
            column.Name = name;
            column.HeaderText = header;
            column.Width = width;
            column.ReadOnly = true;
            column.Visible = visible;
            return column;
        }

        /// <summary>
        /// Sets up one column menu item: checked like its visible column, toggled by a click, and
        /// wired to the handler that shows or hides the column named by the item name without
        /// its leading "_".
        /// </summary>
        private ToolStripMenuItem SetupColumnItem(ToolStripMenuItem item, string name, string text, bool joinHandler)
        {
            item.Name = name;
            item.Text = text;
            item.CheckOnClick = true;
            item.Checked = true;
            if (joinHandler)
            {
                item.CheckedChanged += new System.EventHandler(this._join_CheckedChanged);
            }
            else
            {
                item.CheckedChanged += new System.EventHandler(this._vendorOui_CheckedChanged);
            }
            return item;
        }

        /// <summary>
        /// Sets up an AND/OR joiner of the filter; the word is appended to the filter query as is.
        /// </summary>
        private void SetupJoiner(ComboBox combo, string name, int x)
        {
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Items.AddRange(new object[] { "AND", "OR" });
            combo.Location = new Point(x, 6);
            combo.Name = name;
            combo.Size = new Size(55, 21);
            combo.SelectedIndex = 0;
            combo.Leave += new System.EventHandler(this.filterSSIDtextBox_Leave);
        }

        /// <summary>
        /// Sets up a filter radio drawn as a button; the handlers write the checked one in white
        /// and the others in black. Mono draws a checked flat button white whatever its colours,
        /// so the buttons are grey popup buttons, on which both texts read.
        /// </summary>
        private static void SetupFilterRadio(RadioButton radio, string name, string text, int x, int width, bool isChecked)
        {
            radio.Appearance = Appearance.Button;
            radio.BackColor = Color.Gray;
            radio.Checked = isChecked;
            radio.FlatStyle = FlatStyle.Popup;
            radio.UseVisualStyleBackColor = false;
            radio.ForeColor = isChecked ? Color.White : Color.Black;
            radio.Location = new Point(x, 0);
            radio.Name = name;
            radio.Size = new Size(width, 27);
            radio.Text = text;
            radio.TextAlign = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Sets up a flat graph selection button.
        /// </summary>
        private static void SetupGraphButton(Button button, string name, string text, int x)
        {
            button.BackColor = Color.White;
            button.FlatStyle = FlatStyle.Flat;
            button.ForeColor = Color.DimGray;
            button.Location = new Point(x, 3);
            button.Name = name;
            button.Size = new Size(112, 27);
            button.Text = text;
        }

        /// <summary>
        /// Sets up a graph page. Its repaint clips the tab control to the page again (ChangeRegion),
        /// so the hidden tab strip stays hidden after a resize.
        /// </summary>
        private void SetupGraphPage(TabPage page, string name, string text)
        {
            page.Location = new Point(4, 22);
            page.Name = name;
            page.Size = new Size(1080, 315);
            page.Text = text;
            page.UseVisualStyleBackColor = true;
            page.Paint += new System.Windows.Forms.PaintEventHandler(this.ChangeRegion);
        }

        /// <summary>
        /// Gives a chart its one chart area; the graph code adds and styles the series.
        /// </summary>
        private static void SetupChart(Charting.Chart chart, string name)
        {
            chart.ChartAreas.Add(new Charting.ChartArea("ChartArea1"));
            chart.Dock = DockStyle.Fill;
            chart.Location = new Point(0, 0);
            chart.Name = name;
            chart.Size = new Size(400, 300);
        }

        /// <summary>
        /// The scan grid. Mono's grid sorts by text or number itself and never raises SortCompare,
        /// so under Mono this one orders the rows again through SortCompare, as .NET's grid does
        /// (the channel column sorts by its number).
        /// </summary>
        private class SortCompareGridView : DataGridView
        {
            public override void Sort(DataGridViewColumn column, System.ComponentModel.ListSortDirection direction)
            {
                base.Sort(column, direction);
                if (!IsMono || DataSource != null)
                {
                    return;
                }
                int sign = direction == System.ComponentModel.ListSortDirection.Ascending ? 1 : -1;
                System.Collections.Generic.List<DataGridViewRow> rows = new System.Collections.Generic.List<DataGridViewRow>();
                foreach (DataGridViewRow row in Rows)
                {
                    rows.Add(row);
                }
                // Rows the handler leaves alone keep base.Sort's order, which also keeps the sort stable.
                rows.Sort((a, b) =>
                {
                    DataGridViewSortCompareEventArgs e = new DataGridViewSortCompareEventArgs(column,
                        a.Cells[column.Index].Value, b.Cells[column.Index].Value, a.Index, b.Index);
                    OnSortCompare(e);
                    return e.Handled && e.SortResult != 0 ? sign * e.SortResult : a.Index.CompareTo(b.Index);
                });
                Rows.Clear();
                Rows.AddRange(rows.ToArray());
            }
        }
    }
}
