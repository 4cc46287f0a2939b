/*
 * Drives the main window's scan-result grid, filter panel, column and property menus, session save
 * and import, and the download-then-upload speed test. The grid paths funnel into
 * FillScannedResult, which many handlers call after changing selection, filters, columns or
 * preferences, while setCommonVariables copies the current filter text and display state into the
 * fgv helper and its GPlot. A speed test starts in startStopClick, creates an HttpDownloader, and
 * its finish callback starts an HttpUploader sized from the measured download speed. Both transfer
 * objects raise events that are queued onto the UI thread with BeginInvoke before touching labels,
 * the gauge or the shared result record speedTestResultData. The flags isStopClick and
 * isTestRunning and the repeat settings control whether a run continues, stops or starts again.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using WiFiScanner.SpeedTest;


namespace WiFiScanner
{
    public partial class mainform : Form
    {
        private void setCommonVariables()
        {
            // The filter string is rebuilt first so that fgv.FilterQuery gets the current filter
            // panel state, not the one from the previous refresh.
            createFilterQuery();
            fgv.FilterQuery = this.filterQuery;
            fgv.showHidden = showHidden;
            fgv.showBest = showBest;
            fgv.dgv = dgv_scannedResults;
            fgv.selectedID = this.selectedID;
            fgv.commonChart = this.commonChart;
            fgv.whichgraph = this.whichGraph;

            // The grid state is saved only after fgv has been given the grid, selection, chart and
            // filter it reads from.
            fgv.saveGridViewState();
            fgv.GPlot.id = this.selectedID;
            fgv.GPlot.chart1 = this.commonChart;
            fgv.GPlot.chart5ghz = chart5ghz;


        }
        /// <summary>
        /// Runs on every repaint of the test list. It reads the selected test's "tid" and refreshes
        /// the scanned results each time. If no row is selected, the last selected test stays.
        /// </summary>
        private void dgv_testInfo_Paint(object sender, PaintEventArgs e)
        {
            if (dgv_testInfo.SelectedRows.Count > 0)
            {
                // The test id is kept in the selectid field, so it survives repaints where no row
                // is selected.
                selectid = Convert.ToInt32(this.dgv_testInfo.SelectedRows[0].Cells["tid"].Value);
            }
            if (this.selectedID != selectid)
            {
                this.selectedID = selectid;
            }

            FillScannedResult();
        }
        private void CopyGridViewRow(Object sender, ToolStripItemClickedEventArgs e)
        {

            // Requires a selected row.
            DataGridViewRow row = this.dgv_scannedResults.SelectedRows[0];
            // Example: cells "Home", "", null and "6" give "Home, 6".
            String text = "";

            foreach (DataGridViewCell cell in row.Cells)
            {
                // Empty cells and cells with no value are skipped so the comma-separated text has
                // no blank entries.
                if (cell.Value != null && !String.IsNullOrEmpty(cell.Value.ToString()))
                {
                    if (String.IsNullOrEmpty(text))
                        text = cell.Value.ToString();
                    else
                        text += ", " + cell.Value.ToString();
                }
            }

            // Any previous clipboard content is replaced with the joined row text.
            Clipboard.SetText(text);
        }
        #region Filter Related Functions
        /// <summary>
        /// Builds a query fragment from the filter panel, joining the clauses with the text of the
        /// AND/OR combo boxes. When the panel is hidden, the result is the empty string. Example:
        /// SSID "ab'c" and channel 6 with the first combo set to the separator S give "ssid like
        /// '%ab''c%' " followed by S and " channel = 6 and test_id = 'tester' ".
        /// </summary>
        private void createFilterQuery()
        {
            this.filterQuery = "";
            StringBuilder sb = new StringBuilder();
            // filterQuery was just set to "", so the builder always starts empty.
            sb.Append(this.filterQuery);
            this.sendFilterQuery = false;
            if (filterPanel.Visible)
            {
                if (!String.IsNullOrEmpty(this.filterSSIDtextBox.Text))
                {
                    // Each single quote is doubled so the SSID text stays inside the quoted like
                    // pattern, e.g. O'Neil becomes O''Neil.
                    sb.Append("ssid like '%" + filterSSIDtextBox.Text.Replace("'", "''") + "%' ");
                }
                int channelNum;
                // Text that does not parse as an int, such as an empty box, adds no channel
                // clause.
                if (!String.IsNullOrEmpty(this.filterChanneltextBox.Text) && int.TryParse(this.filterChanneltextBox.Text, out channelNum))
                {
                    // A separator is added only when an earlier clause exists, so the fragment
                    // never starts with a connector.
                    if (sb.Length > 0)
                        sb.Append(this.filterANDOR1comboBox.Text);

                    sb.Append(" channel = " + channelNum + " and test_id = 'tester' ");
                }
                if (!String.IsNullOrEmpty(this.radioSelectedChannelBand.Text))
                {
                    // "Both" adds neither a separator nor a band clause, so both bands pass.
                    if (!radioSelectedChannelBand.Text.Equals("Both", StringComparison.OrdinalIgnoreCase) && sb.Length > 0)
                        sb.Append(this.filterANDOR2comboBox.Text);

                    if (this.radioSelectedChannelBand.Text.Equals("2.4", StringComparison.OrdinalIgnoreCase))
                    {
                        sb.Append(" channel_band = 2.4  and test_id = 'tester' ");
                    }
                    else if (this.radioSelectedChannelBand.Text.Equals("5", StringComparison.OrdinalIgnoreCase))
                    {
                        sb.Append(" channel_band = 5  and test_id = 'tester' ");
                    }
                }
                // A lone "-" is skipped because it has no digits to compare against.
                if (!String.IsNullOrEmpty(this.filterSignaltextBox.Text) && this.filterSignaltextBox.Text.Length > 0 && !this.filterSignaltextBox.Text.Equals("-"))
                {
                    // The RSSI value is always compared as negative: "70" becomes "-70" and "-70"
                    // stays as it is.
                    bool isNeg = this.filterSignaltextBox.Text.StartsWith("-");
                    string signalVal = this.filterSignaltextBox.Text;
                    if (isNeg)
                        signalVal = this.filterSignaltextBox.Text;
                    else
                        signalVal = '-' + this.filterSignaltextBox.Text;


                    int signalNum;
                    // Because the key filter allows '-' anywhere, its position is checked here. y
                    // is -1 for "70" and 0 for "-70", which both pass, while "7-0" gives 1 and is
                    // rejected.
                    int y = this.filterSignaltextBox.Text.LastIndexOf("-");
                    if (y <= 0 && int.TryParse(signalVal, out signalNum))
                    {
                        if (sb.Length > 0)
                            sb.Append(this.filterANDOR3comboBox.Text);

                        // When the comparison choice is neither ">" nor "<", the separator may
                        // already have been added but no rssi clause follows.
                        if (this.radioSelectedSignal.Text.Equals(">", StringComparison.OrdinalIgnoreCase))
                        {
                            sb.Append(" rssi > " + signalVal + " and test_id = 'tester' ");
                        }
                        else if (this.radioSelectedSignal.Text.Equals("<", StringComparison.OrdinalIgnoreCase))
                        {
                            sb.Append(" rssi < " + signalVal + " and test_id = 'tester' ");
                        }
                    }
                }
            }
            this.filterQuery = sb.ToString();
        }

        private void ResetCombobox(ComboBox cb)
        {
            cb.SelectedIndex = 0;
        }
        private void FilterResetbutton_Click(object sender, EventArgs e)
        {
            //to reset the filter contents
            filterQuery = "";
            // Only the text boxes and separator combos are reset; the band and signal comparison
            // choices keep their current values.
            this.filterSSIDtextBox.Clear();
            this.filterChanneltextBox.Clear();
            this.filterSignaltextBox.Clear();
            ResetCombobox(filterANDOR1comboBox);
            ResetCombobox(filterANDOR2comboBox);
            ResetCombobox(filterANDOR3comboBox);

            // The grid is reloaded so the cleared filter takes effect at once.
            this.FillScannedResult();
        }
        #endregion region for filter
        #region for columns Header
        private void dgv_scannedResults_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The column chooser opens at the mouse position, but only for a right click on a
                // header.
                this.ColumnNamescontextMenuStrip.Show(Cursor.Position);
            }
        }
        /// <summary>
        /// Sets the check marks of the header context menu and of the speed-result submenu from the
        /// column names stored in wfsdb. A menu item is checked exactly when its Name appears in
        /// the stored list.
        /// </summary>
        public void setColumnsVisibility()
        {
            wfsm.Log("Before change coloumn selection");
            ArrayList arr = this.wfsdb.getColumnsSelected();
            arr.TrimToSize();
            // Every item in the context menu is cast to ToolStripMenuItem, so the menu is expected
            // to hold only items of that type.
            foreach (ToolStripMenuItem ts in this.ColumnNamescontextMenuStrip.Items)
            {
                if (arr.Contains(ts.Name))
                {
                    ts.Checked = true;
                }
                else
                {
                    ts.Checked = false;
                }
            }
            foreach (ToolStripMenuItem ts in _speedResult.DropDownItems)
            {
                if (arr.Contains(ts.Name))
                {
                    ts.Checked = true;
                }
                else
                {
                    ts.Checked = false;
                }
            }
        }
        /// <summary>
        /// Reads the stored property names and sets showHidden and showBest. An empty list turns
        /// both off.
        /// </summary>
        public void setProperty()
        {
            ArrayList arr = this.wfsdb.getPropertySelected();
            arr.TrimToSize();
            if (arr.Count > 0)
            {
                //0 is hidden
                //1 is best
                ArrayList fArr = new ArrayList();
                fArr.Add("showhidden");
                fArr.Add("showbest");
                fArr.TrimToSize();

                // fArr[0] is "showhidden" and fArr[1] is "showbest"; each flag is true only when
                // its name is in the stored list.
                if (arr.Contains(fArr[0]))
                    showHidden = true;
                else
                    showHidden = false;
                if (arr.Contains(fArr[1]))
                    showBest = true;
                else
                    showBest = false;
            }
            else
            {
                showHidden = false;
                showBest = false;
            }
        }


        private void ColumnNamescontextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {

        }



        private void _vendorOui_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem check = (ToolStripMenuItem)sender;
            // The menu item name minus its first character is the grid column name. For example,
            // "_vendorOui" maps to column "vendorOui", stored under the key "column_vendorOui".
            string dgvName = check.Name.Remove(0, 1);
            if (check.Checked)
            {
                // The choice is saved before the grid changes, so setColumnsVisibility can restore
                // it on the next load.
                this.wfsdb.saveColumnState("column_" + dgvName, true);
                // The indexer needs a grid column with this exact name.
                dgv_scannedResults.Columns[dgvName].Visible = true;
            }
            else
            {
                this.wfsdb.saveColumnState("column_" + dgvName, false);
                dgv_scannedResults.Columns[dgvName].Visible = false;
            }
        }



        #endregion region for columns




        private void _join_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem check = (ToolStripMenuItem)sender;
            // Same mapping as _vendorOui_CheckedChanged: "_join" maps to column "join" and key
            // "column_join".
            string dgvName = check.Name.Remove(0, 1);
            if (check.Checked)
            {
                this.wfsdb.saveColumnState("column_" + dgvName, true);
                dgv_scannedResults.Columns[dgvName].Visible = true;
            }
            else
            {
                this.wfsdb.saveColumnState("column_" + dgvName, false);
                dgv_scannedResults.Columns[dgvName].Visible = false;
            }
        }


        #region for Validation
        private void filterChanneltextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled drops the key. Only digits and control keys such as Backspace reach
            // the channel box.
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }

        private void filterSSIDtextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The SSID box accepts letters, digits, whitespace and control keys; other
            // punctuation, including the quote, is dropped as it is typed.
            e.Handled = !char.IsLetterOrDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !char.IsWhiteSpace(e.KeyChar);
        }

        private void filterSignaltextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '-' is allowed at any position here; createFilterQuery rejects a minus that is not
            // the first character.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '-')
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Shared by text boxes and combo boxes. The cast to TextBox throws for a combo box, and
        /// the catch then retries the sender as a ComboBox. Any other sender type is ignored
        /// silently.
        /// </summary>
        private void filterSSIDtextBox_Leave(object sender, EventArgs e)
        {
            //to fill filterdata on leave of the text tox in filter
            try
            {
                TextBox tb = (TextBox)sender;
                // An empty box causes no reload, so leaving a field after clearing it keeps the
                // previous results until another refresh.
                if (!string.IsNullOrEmpty(tb.Text))
                {
                    FillScannedResult();
                }
            }
            catch
            {
                try
                {
                    ComboBox cb = (ComboBox)sender;
                    if (!string.IsNullOrEmpty(cb.Text))
                    {
                        FillScannedResult();
                    }
                }
                catch
                {
                }
            }
        }
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm abt = new AboutForm();
            abt.ShowDialog();
        }

        private void preferecesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The preferences dialog gets the same wfsdb instance, so settings it saves are
            // visible to the reloads below.
            PreferencesForm p = new PreferencesForm();
            p.wfsdb = wfsdb;
            p.ShowDialog();
            // These steps run after the modal dialog closes, and they reapply repeat mode,
            // columns, display flags, grid data and chart from the saved preferences.
            settingForRepeateTest();
            setColumnsVisibility();
            setProperty();
            FillScannedResult();
            drawSpeedTestChart();
        }


        /// <summary>
        /// With repeat enabled, the button shows the RESUME/PAUSE texts instead of START/STOP.
        /// startStopClick accepts either START or RESUME as meaning "not running".
        /// </summary>
        public void settingForRepeateTest()
        {
            // Both values come back as strings from wfsdb; enabled is compared to "true" ignoring
            // case.
            string enabled = this.wfsdb.getTestRepeatEnable();
            string interval = this.wfsdb.getRepeatInterval();

            if ("true".Equals(enabled, StringComparison.CurrentCultureIgnoreCase))
            {
                labelTestRepeatEnabled.Visible = true;
                SELECTED_START_TEXT = RESUME;
                SELECTED_STOP_TEXT = PAUSE;
                this.isRepeat = true;
            }
            else
            {
                labelTestRepeatEnabled.Visible = false;
                SELECTED_START_TEXT = START;
                SELECTED_STOP_TEXT = STOP;
                this.isRepeat = false;
            }
            wfsm.Log("in settingForRepeateTest testEnabled " + enabled + "  interval " + interval + " isRepeat " + isRepeat);
            // An empty or "0" interval keeps the previous repeatInterval. A null interval passes
            // this check, and Convert.ToInt32 of a null string gives 0.
            if (!"".Equals(interval) && !"0".Equals(interval))
            {
                this.repeatInterval = Convert.ToInt32(interval);
            }
            //Check if the test is running
            if (this.isTestRunning)
                this.btnStartSpeedTest.Text = SELECTED_STOP_TEXT;
            else
            {
                // When no test is running and repeat is on, repeatTest is called right away, so
                // saving preferences with repeat enabled can start a run.
                this.btnStartSpeedTest.Text = SELECTED_START_TEXT;
                //If the previous test was not running and repeat is selected then run the test again
                if (this.isRepeat)
                    this.repeatTest();
            }
        }



        #endregion for Validation

        private void dgv_scannedResults_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A header double-click gives RowIndex -1, which throws on the Rows indexer; the
                // empty catch then ignores it.
                if (dgv_scannedResults.Rows.Count > 0)
                {
                    // Any earlier sample window is disposed, so at most one stays open from this
                    // handler.
                    if (smp != null)
                        smp.Dispose();
                    smp = new SampleWindowForm();
                    smp.ssid = dgv_scannedResults.Rows[e.RowIndex].Cells["ssid"].Value.ToString();
                    smp.bssids = dgv_scannedResults.Rows[e.RowIndex].Cells["bssid"].Value.ToString();
                    // The window gets the currently selected test id as well as the row's SSID and
                    // BSSID.
                    smp.id = this.selectedID;
                    smp.Show();
                }
            }
            catch
            {
            }
        }

        private void chartSignalRank_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                Point p = e.Location;
                // Only data points are hit-tested, and the loop handles each point under the
                // cursor.
                HitTestResult[] hr = this.chartSignalRank.HitTest(p.X, p.Y, false,
                                        ChartElementType.DataPoint);
                foreach (HitTestResult res in hr)
                {
                    if (res.ChartElementType == ChartElementType.DataPoint)
                    {
                        // Series colours hold the selection state. LightGray marks the series
                        // picked from the graph, so clicking it again clears the pick. Clicking a
                        // Gray series or the selected or connected BSSID picks it.
                        if (res.Series.Color == Color.LightGray)
                        {
                            fgv.selectedFromgraph = "";
                            labelSelectedfromgraph.Text = "";
                        }
                        else if (res.Series.Color == Color.Gray || res.Series.Name.Equals(fgv.selectedBssid) || res.Series.Name.Equals(fgv.ConnectedBssid))
                        {
                            fgv.selectedFromgraph = res.Series.Name;
                            labelSelectedfromgraph.Text = GetSSIDandRSSI(res.Series.Name);
                        }

                        // Recolours every series: the picked one becomes LightGray and the rest
                        // Gray. Series for the selected or connected BSSID keep their own colours.
                        foreach (Series s in this.chartSignalRank.Series)
                        {
                            if (s.Name.Equals(fgv.selectedFromgraph) && !s.Name.Equals(fgv.selectedBssid) && !s.Name.Equals(fgv.ConnectedBssid))
                            {
                                s.Color = Color.LightGray;
                            }
                            else if (!s.Name.Equals(fgv.selectedBssid) && !s.Name.Equals(fgv.ConnectedBssid))
                            {
                                s.Color = Color.Gray;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void saveSessionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {

                // A scan is treated as stopped only when the scan button reads "start scan",
                // ignoring case; any other caption blocks the save.
                if (!btn_Start.Text.Equals("start scan", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("To save session please stop currently running test.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                SaveFileDialog sfd = new SaveFileDialog();
                string filepath = "";
                sfd.FileName = "WFSSession.wifiscanner";
                sfd.Title = "Save Session " ;
             
                sfd.DefaultExt = "wifiscanner";
                sfd.Filter = "All Files|*.*";
                sfd.FilterIndex = 1;
                sfd.RestoreDirectory = true;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    filepath = sfd.FileName;
                    // The extension is added when the typed name lacks it, because the "All Files"
                    // filter does not enforce one.
                    if (!filepath.EndsWith(".wifiscanner"))
                    {
                        filepath += ".wifiscanner";
                    }


                    SaveSession ss = new SaveSession();
                    ss.LocationToExport = filepath;
                    ss.Backup();
                    MessageBox.Show("Session saved successfully.", "Session Status", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including its stack trace, is shown in the message.
                MessageBox.Show("Error while saving session " + ex, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        private void importSessionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (!btn_Start.Text.Equals("start scan", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("To Import session please stop currently running test.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The wait cursor is set before the dialog opens; the code does not set it back.
                Cursor.Current = Cursors.WaitCursor;
                OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
                string filepath = "";

                OpenFileDialog1.FileName = "";
                OpenFileDialog1.Title = "Import Session ";
                OpenFileDialog1.DefaultExt = "wifiscanner";
                OpenFileDialog1.Filter = "WiFi Scanner (*.wifiscanner)|*.wifiscanner|All Files|*.*";
                OpenFileDialog1.FilterIndex = 1;
                OpenFileDialog1.RestoreDirectory = true;
                if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    filepath = OpenFileDialog1.FileName;
                   
                    ImportSession ss = new ImportSession();
                    ss.LocationToImport = filepath;
                    // The check looks for ".wifiscanner" anywhere in the path, so
                    // "a.wifiscanner.bak" also passes.
                    if (!filepath.Contains(".wifiscanner"))
                    {
                        MessageBox.Show("Unable to process.Invalid file format.");                       
                        return;
                    }
                       
                              ss.Restore();
                    MessageBox.Show("Session imported successfully.", "Session Status", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // After a restore, the column menus, display flags and test list are reloaded,
                    // because the imported data can change all three.
                    setColumnsVisibility();
                    setProperty();

                    this.wfsdb.getScannedTestInfo(this.dgv_testInfo);
                }
            }
            catch (Exception ex)
            {
              
                 MessageBox.Show("Error while importing session " + ex, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
          
            }
        }

        private void dgv_scannedResults_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Only the channel column gets a custom compare; for other columns Handled stays false
            // and the grid uses its default sort.
            if (e.Column.Name.Equals("channel"))
            {
                int item1 = 0;
                int item2 = 0;
                // A cell with several channels is sorted by the number before the first comma. For
                // example, "36,40" gives 36, so it sorts after "6" as 6 < 36 in number order, not
                // text order.
                if (e.CellValue1.ToString().Contains(","))
                {
                    item1 = int.Parse(e.CellValue1.ToString().Remove(e.CellValue1.ToString().IndexOf(',')));
                }
                else
                {
                    // int.Parse throws on a non-numeric cell, and that exception is not caught
                    // here.
                    item1 = int.Parse(e.CellValue1.ToString());
                }
                if (e.CellValue2.ToString().Contains(","))
                {
                    item2 = int.Parse(e.CellValue2.ToString().Remove(e.CellValue2.ToString().IndexOf(',')));
                }
                else
                {
                    item2 = int.Parse(e.CellValue2.ToString());
                }
                e.SortResult = item1.CompareTo(item2);
                e.Handled = true;
            }
        }

        private void dgv_scannedResults_Sorted(object sender, EventArgs e)
        {
            if (dgv_scannedResults.SelectedCells.Count > 0)
            {
                // Any pending cell edit is committed; the selection that sorting leaves behind is
                // cleared when no BSSID is selected in fgv.
                dgv_scannedResults.EndEdit();
                if (string.IsNullOrEmpty(fgv.selectedBssid))
                    dgv_scannedResults.ClearSelection();
            }

        }

        private void chart1_MouseHover(object sender, EventArgs e)
        {
            
        }

        private void btnspeedTestClick(object sender, EventArgs e)
        {
            // The first graph tab is shown before the network is read and the buttons are
            // switched.
            tabControlForGraph.SelectTab(0);
            getNetworkName();
        
            EnableButtons();
            // All buttons are enabled first, then the speed-test button alone is disabled, marking
            // it as the active view.
            DisableButton(btn_speed_test);
        }
        private void getNetworkName()
        {
            String ssid = null;
            String oldSSID = null;
            try
            {
                // The label's previous text is kept so a change of network can be detected below.
                oldSSID = this.labelSpeedTestConnectedNetwork.Text;
            }
            catch (Exception)
            {
            }
            try
            {

                WlanClient wlanClient = new WlanClient();
                // Each interface overwrites the label and the result record, so with several
                // interfaces the last one is used.
                foreach (WlanClient.WlanInterface wlanIface in wlanClient.Interfaces)
                {
                    Wlan.Dot11Ssid dot11Ssid = wlanIface.CurrentConnection.wlanAssociationAttributes.dot11Ssid;

                    Wlan.WlanAssociationAttributes associationAttributes = wlanIface.CurrentConnection.wlanAssociationAttributes;
                    PhysicalAddress phy = associationAttributes.Dot11Bssid;

                    // Only SSIDLength bytes of the SSID buffer are decoded, as ASCII.
                    this.labelSpeedTestConnectedNetwork.Text = new string(System.Text.Encoding.ASCII.GetChars(dot11Ssid.SSID, 0, (int)dot11Ssid.SSIDLength));
                    ssid = this.labelSpeedTestConnectedNetwork.Text;

                    try
                    {
                        // These writes go into the current speedTestResultData, so they land in
                        // whichever run record exists at the time of the call.
                        speedTestResultData.BSSID = WFSUtils.addSeparators(phy.ToString());
                        speedTestResultData.RSSI = wlanIface.RSSI + "";
                        speedTestResultData.SSID = this.labelSpeedTestConnectedNetwork.Text;
                        speedTestResultData.Channel = wlanIface.Channel + "";
                    }
                    catch (Exception)
                    {
                    }


                }
            }
            catch (Exception e)
            {
                wfsm.Log("Error While getting networks name " + e.ToString());
            }
            // ssid stays null when no interface was read or an exception was thrown before it was
            // set; in that case any running test is stopped and the display cleared.
            if (ssid != null)
            {
                if (oldSSID == null || !ssid.Equals(oldSSID, StringComparison.CurrentCultureIgnoreCase))
                {
                    // The first network seen after startup only clears isFirstTime; later changes
                    // of SSID, ignoring case, call performTestOnNetworkChange.
                    if (isFirstTime)
                    {
                        isFirstTime = false;
                    }
                    else
                    {
                        performTestOnNetworkChange();
                        isAppUpFirst = false;
                    }
                }
            }
            else
            {
                stopSpeedTest();
                resetSpeedTesetLabels();
            }
        }

        private void resetSpeedTesetLabels()
        {
            this.labelDownloadSpeed.Text = "0.0";
            this.labelSpeedTestDelay.Text = "";
            this.labelSpeedTestDownload.Text = "";
            this.labelSpeedTestUpload.Text = "";
            this.imageUploadDownlod.Visible = false;
            this.imageSpeedTestStatus.Image = WiFiScanner.Properties.Resources.status;
            // The upload gauge is driven to 0 and then to 0.11, the same sequence startUploadTest
            // uses before an upload.
            updateSpeedoMeterForUpload(0f);
            updateSpeedoMeterForUpload(0.11f);
        }
        private void speedTestInfoClick(object sender, EventArgs e)
        {
            // A new results form is made on each click and gets the whole run list when one
            // exists.
            speedTestResultsForm = new SpeedTestResults();
            if (speedTestResults != null)
            {
                speedTestResultsForm.setListData(speedTestResults);
            }
            speedTestResultsForm.ShowDialog();
        }

        private void speedTestServerName_Click(object sender, EventArgs e)
        {
            speedTestServers = wfsdb.getAllSpeedTestServers();

            // A "Custom" entry with the stored custom server address is appended to the server
            // list from the database for each click.
            string custServer = wfsdb.getCustomeServer();
            TestServer ts = new TestServer();
            ts.name = "Custom";
            ts.ipAddress = custServer;
            speedTestServers.Add(ts);
            // The server-name control is passed to the form.
            SpeedTestServersForm stsf = new SpeedTestServersForm(speedTestServerName);
            stsf.setSpeedTestServers(speedTestServers);
            stsf.ShowDialog();
        }

        private void startStopClick()
        {
            resetSpeedTesetLabels();
            // The decision uses the caption before any change. Both START and RESUME count as
            // idle, so the choice works in either repeat mode.
            string currentText = this.btnStartSpeedTest.Text;
            // Both START and RESUME mean idle. Any other caption is treated as a running test and
            // stops it.
            if (START.Equals(currentText) || RESUME.Equals(currentText))
            {
                this.btnStartSpeedTest.Text = SELECTED_STOP_TEXT;
                Log("Speed test is not in progress so starting new test....  ");
                startSpeedTest();
            }
            else
            {
                Log("Speed test is already in progress so stopping it....");
                // Marking both phases complete and setting isStopClick makes later speedometer
                // callbacks return early and keeps DownloadDidFinished from starting an upload.
                this.isDownloadComplete = true;
                this.isUploadComplete = true;
                this.isStopClick = true;
                stopSpeedTest();
                // After a stop, the labels show the last saved run, with speeds to two decimals,
                // and the live reading is zeroed.
                if (speedTestResults.Count > 0)
                {
                    SpeedTestResultData std = speedTestResults.Last();
                    if (std != null)
                    {
                        this.labelSpeedTestDelay.Text = std.Delay;
                        this.labelSpeedTestDownload.Text = std.DownloadSpeed.ToString("0.00") + " Mbps";
                        this.labelSpeedTestUpload.Text = std.UploadSpeed.ToString("0.00") + " Mbps";
                        this.labelDownloadSpeed.Text = "0.00";
                    }
                }
            }
        }
        private void startTestButtonClick(object sender, EventArgs e)
        {
            startStopClick();
        }

        private void Log(string log)
        {
            wfsm.Log(log);
        }

        private void startSpeedTest()
        {
            // isTestRunning is set here and cleared only in UploadDidFinished within this code;
            // settingForRepeateTest reads it to pick the button caption.
            isTestRunning = true;
            this.isStopClick = false;
            btnStartSpeedTest.Text = SELECTED_STOP_TEXT;
            startDownloadTestNew();
        }

        private void startDownloadTestNew()
        {
            if (speedTestResults == null)
            {
                speedTestResults = new List<SpeedTestResultData>();
            }
            // A fresh result record is made for each run before getNetworkName is called, because
            // that method writes the BSSID, RSSI, SSID and channel into this record.
            speedTestResultData = new SpeedTestResultData();
            speedTestResultData.Server = speedTestServerName.Text;
            getNetworkName();
            string maxFileUrl = null;
            // A custom server supplies a full download URL as stored. Otherwise the URL is built
            // from the selected server's address with a fixed file path.
            if ("Custom".Equals(speedTestServerName.Text))
            {
                maxFileUrl = wfsdb.getCustomeServer();
            }
            else
            {
                maxFileUrl = "http://" + getSelectedIP() + "/speedtest/512MB.zip";
            }
            // With no usable URL the test stops without any message.
            if (maxFileUrl == null || maxFileUrl.Trim().Length < 1)
            {
                stopSpeedTest();
                return;
            }

            this.labelSpeedTestDownload.Text = "Connecting...";
            try
            {
                if (httpDownloader != null)
                {
                    // A downloader left from an earlier run is stopped before it is replaced.
                    httpDownloader.stopHttpDownloader();
                }
                httpDownloader = null;
                this.downloadSamples = new ArrayList(); 
                httpDownloader =
                   new SpeedTest.HttpDownloader(maxFileUrl);
               
                // All handlers are attached before startDownload, so events raised as soon as the
                // transfer begins reach them.
                httpDownloader.didReceiveConnectionDelay +=
                    new DidReceiveConnectionDelay(DidReceiveConnectionDelay);

                httpDownloader.downloadDidFailedWithReason +=
                    new DownloadDidFailedWithReason(DownloadDidFailedWithReason);

                httpDownloader.downloadDidFinished +=
                    new DownloadDidFinished(DownloadDidFinished);

                httpDownloader.downloadDidReceiveSample +=
                    new DownloadDidReceiveSample(DownloadDidReceiveSample);

                httpDownloader.updateSpeedometerWithNewSpeed +=
                    new UpdateSpeedometerWithNewSpeed(UpdateSpeedometerWithNewSpeed);

                httpDownloader.startDownload();
            }
            catch (WebException e)
            {
                wfsm.Log("Error while donloading file " + e.ToString());
            }
            catch (Exception e)
            {
                wfsm.Log("Error in method startSpeedTest() while donloading file " + e.ToString());
            }
        }

        private void DidReceiveConnectionDelay(Single connectionDelay)
        {
            // The body is queued with BeginInvoke so it runs on the form's UI thread even when the
            // downloader raises the event from another thread. The delay is stored both as a
            // number and as text with " ms".
            MethodInvoker invoker = delegate
            {
                speedTestResultData.ConDelay = connectionDelay;
                speedTestResultData.Delay = connectionDelay + " ms";
                this.labelSpeedTestDelay.Text = connectionDelay + " ms";
                this.labelSpeedTestDownload.Text = "Running...";
            };
            this.BeginInvoke(invoker);
        }

        private void DownloadDidFailedWithReason(String failedReason)
        {
            MethodInvoker invoker = delegate
            {
                MessageBox.Show("Unable to perform speed test. Please make sure internet connection is available on system");
                wfsm.Log("Download speed test failed with reason as " + failedReason);
            };
            this.BeginInvoke(invoker);
        }

        private void DownloadDidReceiveSample(SpeedTest.Sample downloadSample)
        {
            MethodInvoker invoker = delegate
            {
                // The list is created here if needed, since a sample can arrive when
                // downloadSamples is null.
                if (this.downloadSamples == null)
                {
                    this.downloadSamples = new ArrayList();
                }
                this.downloadSamples.Add(downloadSample);
            };
            this.BeginInvoke(invoker);

        }


        private void DownloadDidFinished()
        {
            MethodInvoker invoker = delegate
            {
                // The final download figure is the last live reading in labelDownloadSpeed, not a
                // value computed from the samples.
                this.labelSpeedTestDownload.Text = this.labelDownloadSpeed.Text + " Mbps";
                this.imageUploadDownlod.Visible = false;
                this.imageSpeedTestStatus.Image = WiFiScanner.Properties.Resources.status;
                // startUploadTest parses speedTestResultData.Download to size the upload, so that
                // value must hold a number by the time it runs.
                saveDownloadData();
                if (!this.isStopClick)
                {
                    startUploadTest();
                }
                // The downloader reference is dropped after the upload has been started, or
                // skipped after a stop click.
                this.httpDownloader = null;
            };
            this.BeginInvoke(invoker);
        }

        private void UpdateSpeedometerWithNewSpeed(Double newSpeed)
        {
            MethodInvoker invoker = delegate
            {
                // Readings that arrive after a stop click are ignored so the gauge and label keep
                // the values shown at the stop.
                if (this.isStopClick)
                    return;
                updateSpeedoMeterForDownload((float)newSpeed);
                this.labelDownloadSpeed.Text = newSpeed.ToString("0.00");
                // true selects the download animation; the upload path passes false.
                updateAnimatationImageOfTest(true);
            };
            this.BeginInvoke(invoker);
        }

        private void startUploadTest()
        {
            if (speedTestResults == null)
            {
                speedTestResults = new List<SpeedTestResultData>();
            }
            this.labelSpeedTestUpload.Text = "Connecting...";
            string selectedIP = getSelectedIP();
            // A custom server holds the URL of its download file; its upload page is on that host.
            if ("Custom".Equals(speedTestServerName.Text) && Uri.IsWellFormedUriString(selectedIP, UriKind.Absolute))
            {
                selectedIP = new Uri(selectedIP).Authority;
            }
            string url = "http://" + selectedIP + "/speedtest/upload/index.php";
            if (url == null || url.Trim().Length < 1)
            {
                wfsm.Log("before stopUploadTest upload url is not found " + url);
                stopSpeedTest();
                return;
            }
            try
            {
                this.uploadSamples = new ArrayList();

                aGaugeSpeedTest.CapText = "0.11";
                updateSpeedoMeterForUpload(0.0f);
                aGaugeSpeedTest.CapText = "0.11";
                updateSpeedoMeterForUpload(0.11f);
                imageUploadDownlod.Image = WiFiScanner.Properties.Resources.upload;
                imageUploadDownlod.Visible = true;
                string downSpeedStr = speedTestResultData.Download;
                downSpeedStr = downSpeedStr.Replace("Mbps", "");
                double downSpeed = Convert.ToDouble(downSpeedStr);
                // The upload carries 45 seconds' worth of data at 1.5 times the download speed.
                // For example, 10 Mbps gives 450 megabits, which is 450*1024*1024/8 = 58,982,400
                // bytes.
                double uploadMegabits = downSpeed * 1.5 * 30.0;
                // A download speed above roughly 364 Mbps would give a size past the largest
                // byte array .NET allows (0x7FFFFFC7 bytes), so the size stops there.
                int size = (int)Math.Min(uploadMegabits * 1024.0 * 1024.0 / 8.0, 0x7FFFFFC7);
                httpUploader = new SpeedTest.HttpUploader(url);

                httpUploader.UpdateSpeedometerWithNewSpeedForUpload += new UpdateSpeedometerWithNewSpeedForUpload(UpdateSpeedometerWithNewSpeedForUpload);
                httpUploader.UploadDidFinished += new UploadDidFinished(UploadDidFinished);
                httpUploader.UploadDidFailedWithReason += new UploadDidFailedWithReason(UploadDidFailedWithReason);
                httpUploader.UploadDidReceiveSample += new UploadDidReceiveSample(UploadDidReceiveSample);
                // Handlers are attached before the upload starts, as with the downloader.
                httpUploader.startUploadOfSize(size);
            }
            catch (WebException e)
            {
                wfsm.Log("Error while donloading file " + e.ToString());
            }
            catch (Exception e)
            {
                wfsm.Log("Error in method startSpeedTest() while donloading file " + e.ToString());
            }
        }

        private void UploadDidFailedWithReason(String failedReason)
        {
            MethodInvoker invoker = delegate
            {
                MessageBox.Show("Unable to perform upload speed test. Please make sure internet connection is available on system");
                wfsm.Log("Upload speed test failed with reason as " + failedReason);
            };
            this.BeginInvoke(invoker);
        }

        private void UploadDidReceiveSample(SpeedTest.Sample uploadSample)
        {
            MethodInvoker invoker = delegate
            {
                this.labelSpeedTestUpload.Text = "Running...";
                // uploadSamples is created in startUploadTest before the uploader exists, so it is
                // set when samples arrive.
                uploadSamples.Add(uploadSample);
            };
            this.BeginInvoke(invoker);
        }

        private void UploadDidFinished()
        {
            MethodInvoker invoker = delegate
            {
                // As with the download, the final upload figure is the last live reading held in
                // labelDownloadSpeed.
                this.labelSpeedTestUpload.Text = this.labelDownloadSpeed.Text + " Mbps";
                this.imageUploadDownlod.Visible = false;
                this.imageSpeedTestStatus.Image = WiFiScanner.Properties.Resources.status;
                // The upload result is saved before the grid reload, and the test is marked idle
                // before repeatTest, which can start the next run.
                saveUploadData();
                FillScannedResult();
                this.isTestRunning = false;
                // SELECTED_START_TEXT is START or RESUME depending on repeat mode, and both are
                // read as idle by startStopClick.
                this.btnStartSpeedTest.Text = SELECTED_START_TEXT;

                this.imageUploadDownlod.Visible = false;
                this.imageSpeedTestStatus.Image = WiFiScanner.Properties.Resources.status;
                if (isRepeat)
                {
                    repeatTest();
                }
            };
            this.BeginInvoke(invoker);
        }

        private void UpdateSpeedometerWithNewSpeedForUpload(Double newSpeed)
        {
            MethodInvoker invoker = delegate
            {
                if (this.isStopClick)
                    return;
                updateSpeedoMeterForUpload((float)newSpeed);
                // Upload readings use the same label as download readings, which is the value
                // UploadDidFinished copies.
                this.labelDownloadSpeed.Text = newSpeed.ToString("0.00");
                updateAnimatationImageOfTest(false);
            };
            this.BeginInvoke(invoker);
        }
        private void updateSpeedoMeter(float value)
        {
            // Values above 60 are clamped, so 75 shows as 60; lower values, including negative
            // ones, pass unchanged.
            if (value > 60.0f)
            {
                value = (float)60.0;
            }
            MethodInvoker mi = delegate
            {
                aGaugeSpeedTest.CapText = Convert.ToString(value);
                aGaugeSpeedTest.Value = value;
                // The gauge ranges are split at the current value: the first range runs from -0.5
                // to 60, the second from the value to 59.5, and the third from 0 to the value. The
                // last two ranges stay at zero.
                aGaugeSpeedTest.RangesStartValue = new float[] { (float)(-0.5), value, 0, 0, 0 };
                aGaugeSpeedTest.RangesEndValue = new float[] { 60, (float)59.5, value, 0, 0 };
            };
            this.BeginInvoke(mi);
        }

    }
}
