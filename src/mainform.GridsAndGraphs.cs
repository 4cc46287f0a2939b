/*
 * Connects the main form's scan grid, test list and charts. Grid events for row deletion, label
 * edits, checkbox clicks and arrow-key selection write changes to the database layer, then redraw
 * through drawGraph. drawGraph refreshes the shared plotting object fgv and caches the selected
 * access point's channel, width, RSSI and last-seen time as strings; the mouse-move handlers show
 * these in a hover form. Scan results are refreshed on a new thread that returns to the UI thread
 * with Invoke before touching any control. Speed-test results are grouped by SSID, reduced to
 * average, max and min figures, and written into per-row columns. When the form closes, a test
 * still labelled as scanning is relabelled, and the checked state of each column menu item is
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Drawing;
using System.Data;
using System.Linq;
using PaddleSDK;
using System.Threading;
using System.Windows.Forms.DataVisualization.Charting;

namespace WiFiScanner
{
    public partial class mainform : Form
    {
        /// <summary>
        /// Scans dgv_scannedResults in row order for the first row whose bssid cell text equals the
        /// argument, using an exact, case-sensitive match, and returns that row's channel text.
        /// Returns an empty string when no row matches, which includes a null bssid.
        /// </summary>
        private string GetChannel(string bssid)
        {
            if (bssid != null)
            {
                bssid.Trim();
            }
            string ch = "";
            // Commits any pending cell edit so the loop reads committed values.
            dgv_scannedResults.EndEdit();
            foreach (DataGridViewRow dgv_dr in dgv_scannedResults.Rows)
            {
                if (dgv_dr.Cells["bssid"].Value.ToString().Equals(bssid))
                {
                    ch = dgv_dr.Cells["channel"].Value.ToString();
                    break;
                }
            }
            dgv_scannedResults.EndEdit();
            return ch;
        }

        /// <summary>
        /// Same row lookup as GetChannel, but returns the channel_width cell text, or an empty
        /// string when no row matches.
        /// </summary>
        private string GetChannelWidth(string bssid)
        {
            string channel_width = "";
            dgv_scannedResults.EndEdit();
            foreach (DataGridViewRow dgv_dr in dgv_scannedResults.Rows)
            {
                if (dgv_dr.Cells["bssid"].Value.ToString().Equals(bssid))
                {
                    channel_width = dgv_dr.Cells["channel_width"].Value.ToString();
                    break;
                }
            }
            dgv_scannedResults.EndEdit();
            return channel_width;
        }

        /// <summary>
        /// Cancelable row-deleting handler for the test list. It refuses to delete the test whose
        /// ID equals scanning4Id while the start button reads anything other than "start scan".
        /// Otherwise it asks for confirmation, removes the test from the database and moves the
        /// selection to the row above.
        /// </summary>
        void deleteScan(object sender, DataGridViewRowCancelEventArgs e)
        {
            try
            {
                // The index is read before the grid removes the row. Deleting row 3 selects row 2.
                // Deleting row 0 gives -1, so no row is selected and selectedID keeps its old
                // value.
                int prev_index = e.Row.Index;
                int ID = Convert.ToInt32(e.Row.Cells["tid"].Value);
                // Any button text other than "start scan" is taken to mean a scan is in progress.
                if (scanning4Id == ID && btn_Start.Text.Equals("start scan", StringComparison.OrdinalIgnoreCase) == false)
                {
                    MessageBox.Show("You cannot delete currently running test.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Setting Cancel keeps the row in the grid.
                    e.Cancel = true;
                    return;
                }
                if (MessageBox.Show("Are you sure you want to delete ?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // If this or a later step throws, the catch only logs it. Cancel is still
                    // false in that case, so the grid goes on to remove the row.
                    wfsdb.permanentDelete(ID);
                    --prev_index;
                    if (prev_index >= 0)
                    {
                        ID = Convert.ToInt32(dgv_testInfo.Rows[prev_index].Cells["tid"].Value);
                        // The previous test's own interval, in seconds, drives the RSSI-over-time
                        // graph.
                        fgv.timeIntervalForTimeRssiGraph = Convert.ToInt32(dgv_testInfo.Rows[prev_index].Cells["timeinterval"].Value);
                        selectedID = ID;
                        // RunForGraphPlot returns early only when both selectedBssid and lastbssid
                        // are non-empty. Clearing lastbssid lets its next call deselect the result
                        // rows.
                        lastbssid = "";
                    }
                    dgv_testInfo.ClearSelection();
                    if (prev_index >= 0)
                        dgv_testInfo.Rows[prev_index].Selected = true;
                    drawGraph();
                }
                else
                {
                    // Answering No keeps the row.
                    e.Cancel = true;
                }
            }
            catch (Exception exp)
            {
                wfsm.Log("Error at mainform - In Method deleteScan :" + exp.Message);
            }
        }

        /// <summary>
        /// Writes the edited STName cell to the label column of test_info for the row whose ID is
        /// selectedID, not the ID in the edited row. A null cell is first replaced by an empty
        /// string.
        /// </summary>
        void UpdateScanTestName(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (dgv_testInfo.Rows[e.RowIndex].Cells["STName"].Value == null)
                    dgv_testInfo.Rows[e.RowIndex].Cells["STName"].Value = "";
                string STNameText = dgv_testInfo.Rows[e.RowIndex].Cells["STName"].Value.ToString();
                // Single quotes are doubled so the text stays one SQL string literal. For example,
                // Lab's becomes 'Lab''s'.
                string sql = "update test_info set label = '" + STNameText.Replace("'", "''") + "' where ID = " + selectedID;
                wfsdb.executeIDQuery(sql);
            }
            catch (Exception exp) {
                wfsm.Log("Error at the time of updating name - " + exp.Message);
            }
        }

        void CheckForCheckBoxValue(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The redraw runs first so the fgv fields read below are current.
                drawGraph();
                labelSelectedBSSID.Text = GetSSIDandRSSI(fgv.selectedBssid);
                labelConnectedBssid.Text = GetSSIDandRSSI(fgv.ConnectedBssid);
                labelSelectedfromgraph.Text = GetSSIDandRSSI(fgv.selectedFromgraph);
                // Only a change in column 2 updates label visibility. Each label is shown or
                // hidden according to what UpdateGridViewTopreviousState returns for its BSSID.
                if (e.ColumnIndex == 2)
                {
                    labelConnectedBssid.Visible = fgv.sgvs.UpdateGridViewTopreviousState(fgv.ConnectedBssid);
                    labelSelectedBSSID.Visible = fgv.sgvs.UpdateGridViewTopreviousState(fgv.selectedBssid);
                    labelSelectedfromgraph.Visible = fgv.sgvs.UpdateGridViewTopreviousState(fgv.selectedFromgraph);
                }
            }
            catch { }
        }

        /// <summary>
        /// Startup sequence for the scan view. It loads fonts, fixes the refresh interval, resets
        /// filters and creates the header checkbox. When no scan is running, it also loads the test
        /// list, starts scanning and shows the 2.4 GHz graph. Finally it selects tab 3, draws the
        /// speed chart and styles the buttons.
        /// </summary>
        void fillScannedTest(object sender, EventArgs e)
        {
            isFirstTime = true;
            loadFont();
            loadRobotoBoldFont();
            
            // The first combo item is taken as seconds. For example, an item of "5" sets the timer
            // to 5000 ms. The combo box is then locked.
            TimeIntervalcomboBox.Text = TimeIntervalcomboBox.Items[0].ToString();
            timer1.Interval = Convert.ToInt32(TimeIntervalcomboBox.Text) * 1000;
            TimeIntervalcomboBox.Enabled = false;
            FilterResetbutton_Click(sender, e);

            setProperty();

            // PredefinedGridCheckboxHeader_Clicked and AddCheckBoxHeader find this control by the
            // name "checkboxHeader", so both depend on this call having run.
            CreateCheckBoxHeader(dgv_scannedResults);

            wfsm.Log("Now processing to get list of test scan.");
            getNetworkName();
            try
            {
                if (scanning == false)
                {
                    // Clips the tab control to the 2.4 GHz page bounds. ChangeRegion reapplies
                    // clipping on each paint according to whichGraph.
                    tabControlForGraph.Region = new Region(new RectangleF(graph24ghz.Left, graph24ghz.Top, graph24ghz.Width, graph24ghz.Height));
                    wfsdb.getScannedTestInfo(dgv_testInfo);
                    startScanning(sender, e);
                    show_24_graph(sender, e);
                }
                // Runs whether or not a scan was already in progress.
                setColumnsVisibility();
                setProperty();
            }
            catch (Exception exp)
            {
                wfsm.Log("Error at mainform - In Method fillscannedtest :" + exp.Message);
            }
            // An exception in the block above is only logged; these remaining steps still run.
            tabControlForGraph.SelectTab(3);
            drawSpeedTestChart();
            EnableButtons();
            DisableButton(btn_5_ghz);
            splitContainer2.SplitterDistance = 0;
            settingForRepeateTest();
        }

        /// <summary>
        /// Resets four graph buttons to a white background with dim gray text. The hover and
        /// pressed colours are also white, so the buttons give no visual feedback.
        /// </summary>
        private void EnableButtons()
        {
            btn_rssiTime_graph.BackColor = Color.White;
            btn_rssiTime_graph.FlatAppearance.MouseOverBackColor = Color.White;
            btn_rssiTime_graph.FlatAppearance.MouseDownBackColor = Color.White;
            btn_rssiTime_graph.ForeColor = Color.DimGray;

            btn_5_ghz.BackColor = Color.White;
            btn_5_ghz.FlatAppearance.MouseOverBackColor = Color.White;
            btn_5_ghz.FlatAppearance.MouseDownBackColor = Color.White;
            btn_5_ghz.ForeColor = Color.DimGray;

            btn_signal_rank.BackColor = Color.White;
            btn_signal_rank.FlatAppearance.MouseOverBackColor = Color.White;
            btn_signal_rank.FlatAppearance.MouseDownBackColor = Color.White;
            btn_signal_rank.ForeColor = Color.DimGray;

            btn_speed_test.BackColor = Color.White;
            btn_speed_test.FlatAppearance.MouseOverBackColor = Color.White;
            btn_speed_test.FlatAppearance.MouseDownBackColor = Color.White;
            btn_speed_test.ForeColor = Color.DimGray;
        }

        /// <summary>
        /// Inverts the colours to mark one button as the active graph. Only colours change; the
        /// button's Enabled property is not touched.
        /// </summary>
        private void DisableButton(Button btn) {
            btn.ForeColor = Color.White;
            btn.BackColor = Color.DimGray;
            btn.FlatAppearance.MouseOverBackColor = Color.DimGray;
            btn.FlatAppearance.MouseDownBackColor = Color.DimGray;
        }

        private void btn_rssiTime_graph_EnabledChanged(object sender, EventArgs e)
        {
        }

        private void btn_5_ghz_EnabledChanged(object sender, EventArgs e)
        {
        }

        private void btn_signal_rank_EnabledChanged(object sender, EventArgs e)
        {
            // Red text when the button is disabled, black otherwise. This replaces the DimGray
            // text set by EnableButtons whenever Enabled toggles.
            btn_signal_rank.ForeColor = (((Button)sender).Enabled == false ) ? Color.Red : Color.Black;
        }

        private void btn_speed_test_EnabledChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns a cell selection change into a synthetic single left click at (0,0) inside that
        /// cell. Keyboard and mouse selection therefore both reach selectParticularSeries through
        /// one path. Other state changes are ignored.
        /// </summary>
        void SelectSeries(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            if (e.StateChanged == DataGridViewElementStates.Selected)
            {
                DataGridViewCell dc = e.Cell;
                MouseEventArgs me = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                DataGridViewCellMouseEventArgs dcme = new DataGridViewCellMouseEventArgs(dc.ColumnIndex, dc.RowIndex, 0, 0, me);
                selectParticularSeries(sender, dcme);
            }
        }

        void SelectSeries(object sender, KeyEventArgs e)
        {
            // On Up or Down, each currently selected row is replayed through its ssid cell in grid
            // order. Several selected rows produce several calls.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                dgv_scannedResults.EndEdit();
                foreach (DataGridViewRow dgvr in dgv_scannedResults.Rows)
                {
                    if (dgvr.Selected == true)
                    {
                        wfsm.Log("i m here in SelectSeries...");
                        DataGridViewCellStateChangedEventArgs o = new DataGridViewCellStateChangedEventArgs(dgvr.Cells["ssid"],
                        DataGridViewElementStates.Selected);
                        SelectSeries(sender, o);
                    }
                }
            }
        }

        /// <summary>
        /// Called at the end of drawGraph, after the selected RSSI, channel and width strings are
        /// refreshed. Its body runs only when a hover form exists, and any exception is logged.
        /// </summary>
        void updateMouseHoverValues()
        {
            try
            {
                if (mouseHoverForm != null)
                {
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    dict.Add("RSSI", selectedRSSI);
                    dict.Add("Channel", selectedChannel);
                    dict.Add("Width", selectedChannelWidth);
                }
            }
            catch (Exception e) {
                wfsm.Log(e.ToString());
            }
        }

        /// <summary>
        /// Hover handler for the 2.4 GHz chart. It does nothing until a BSSID is selected, and
        /// skips repeated events at the same pixel. prevPosition is shared by all four hover
        /// handlers.
        /// </summary>
        void showValueonMoveInChart(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (String.IsNullOrEmpty(fgv.GPlot.sgvs.selectedBssid))
                return;
            try
            {
                Point Position;

                try
                {
                    Position = e.Location;
                    if (prevPosition.HasValue && Position == prevPosition.Value)
                        return;
                    // When no hover form exists yet, this throws and the empty catch absorbs it.
                    // The throw also skips the prevPosition update for that move.
                    mouseHoverForm.destroyForm();
                    prevPosition = Position;
                }
                catch { }

                // Pixel positions are converted to axis values and truncated to int.
                // IntersectsWith on two 5×5 boxes matches when the corners differ by less than 5
                // units on each axis. For example, a pointer at (6,-40) and a point at (3,-42)
                // differ by 3 and 2, so the tooltip shows.
                int x = (int)this.chart24ghz.ChartAreas[0].AxisX.PixelPositionToValue(e.X);
                int y = (int)this.chart24ghz.ChartAreas[0].AxisY.PixelPositionToValue(e.Y);
                int h = 5;
                int w = 5;
                Rectangle mouseRectangle = new Rectangle(x, y, w, h);

                x = (int)fgv.GPlot.selectedX1;
                y = (int)fgv.GPlot.SelectedY;
                h = 5;
                w = 5;
                Rectangle selectedPoint1 = new Rectangle(x, y, w, h);

                x = (int)fgv.GPlot.selectedX2;
                y = (int)fgv.GPlot.SelectedY;
                w = 5;
                h = 5;
                Rectangle selectedPoint2 = new Rectangle(x, y, w, h);

                // The selected access point is drawn at two X positions sharing one Y, and either
                // one triggers the tooltip.
                if (mouseRectangle.IntersectsWith(selectedPoint1) || mouseRectangle.IntersectsWith(selectedPoint2))
                {
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    dict.Add("RSSI", selectedRSSI);
                    dict.Add("Channel", selectedChannel);
                    dict.Add("Width", selectedChannelWidth);
                    // The form is placed at the chart-relative pointer position offset by 70 and
                    // 270 pixels.
                    mouseHoverForm = new MouseHoverForm(e.X+70, e.Y+270, dict);
                    mouseHoverForm.Show();
                    return;
                }
                return;
            }
            catch (Exception exp)
            {
                wfsm.Log(exp.ToString());
            }
        }

        /// <summary>
        /// Hover handler for the RSSI-over-time graph. It tests the pointer against each point in
        /// selectedRssiTimeList and shows the first match. The pointer's X comes from
        /// chartRssiTime's X axis and its Y from commonChart's secondary Y axis.
        /// </summary>
        void mouseMoveOnRssiTimeGraph(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (String.IsNullOrEmpty(fgv.GPlot.sgvs.selectedBssid))
                return;
            try
            {
                Point Position;

                try
                {
                    Position = e.Location;
                    if (prevPosition.HasValue && Position == prevPosition.Value)
                        return;
                    mouseHoverForm.destroyForm();
                    prevPosition = Position;
                }
                catch { }
                
                int x = (int)chartRssiTime.ChartAreas[0].AxisX.PixelPositionToValue(e.X);
                int y = (int)this.commonChart.ChartAreas[0].AxisY2.PixelPositionToValue(e.Y);

                int h = 3;
                int w = 3;
                // 3×3 boxes match when the pointer and a point differ by less than 3 units on each
                // axis.
                Rectangle mouseRectangle = new Rectangle(x, y, w, h);
                if (fgv.GPlot.selectedRssiTimeList != null)
                {
                    foreach (GraphPoint selectedGraphPoint in fgv.GPlot.selectedRssiTimeList)
                    {
                        x = (int)selectedGraphPoint.x;
                        y = (int)selectedGraphPoint.y;
                        h = 3;
                        w = 3;
                        Rectangle selectedRectangle = new Rectangle(x, y, w, h);
                        if (mouseRectangle.IntersectsWith(selectedRectangle))
                        {
                            Dictionary<string, string> dict = new Dictionary<string, string>();
                            // The tooltip shows only that point's value followed by " dBm".
                            dict.Add("RSSI", Convert.ToString(selectedGraphPoint.y) + " dBm");
                            mouseHoverForm = new MouseHoverForm(e.X+70, e.Y+310, dict);
                            mouseHoverForm.Show();
                            return;
                        }
                    }
                }
            }
            catch (Exception exp) {
                wfsm.Log(exp.ToString());
            }
        }

        /// <summary>
        /// Same matching as the 2.4 GHz handler, using the 5 GHz X positions and Y value. The form
        /// is placed relative to the screen cursor, 180 pixels left and 70 up.
        /// </summary>
        void mouseMoveOn5GHzChart(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (String.IsNullOrEmpty(fgv.GPlot.sgvs.selectedBssid))
                return;
            try
            {
                Point Position;

                try
                {
                    Position = e.Location;
                    if (prevPosition.HasValue && Position == prevPosition.Value)
                        return;
                    mouseHoverForm.destroyForm();
                    prevPosition = Position;
                }
                catch { }
                int x = (int)chart5ghz.ChartAreas[0].AxisX.PixelPositionToValue(e.X);
                int y = (int)chart5ghz.ChartAreas[0].AxisY.PixelPositionToValue(e.Y);
                int h = 5;
                int w = 5;
                Rectangle mouseRectangle = new Rectangle(x, y, w, h);

                x = (int)fgv.GPlot.selectedX15GHz;
                y = (int)fgv.GPlot.SelectedY5GHz;
                h = 5;
                w = 5;
                Rectangle selectedPoint1 = new Rectangle(x, y, w, h);

                x = (int)fgv.GPlot.selectedX25GHz;
                y = (int)fgv.GPlot.SelectedY5GHz;
                w = 5;
                h = 5;
                Rectangle selectedPoint2 = new Rectangle(x, y, w, h);

                if (mouseRectangle.IntersectsWith(selectedPoint1) || mouseRectangle.IntersectsWith(selectedPoint2))
                {
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    dict.Add("RSSI", selectedRSSI);
                    dict.Add("Channel", selectedChannel);
                    dict.Add("Channel Width", selectedChannelWidth);
                    Point cursorPosition = Cursor.Position;
                    mouseHoverForm = new MouseHoverForm(cursorPosition.X - 180, cursorPosition.Y - 70, dict);
                    mouseHoverForm.Show();
                    return;
                }
            }
            catch (Exception exp)
            {
                wfsm.Log(exp.ToString());
            }
        }

        /// <summary>
        /// Speed-chart hover. Unlike the other handlers, it does not require a selected BSSID, and
        /// it records prevPosition even when no hover form exists.
        /// </summary>
        private void mouseMoveOnSpeedChart(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point Position = e.Location;
            if (prevPosition.HasValue && Position == prevPosition.Value)
                return;

            try
            {
                mouseHoverForm.destroyForm();
            }
            catch { }
            prevPosition = Position;
            // HitTest returns the chart elements under the pixel; only data points are examined.
            HitTestResult[] results = chartSpeedTest.HitTest(Position.X, Position.Y, false, ChartElementType.DataPoint);
            foreach (var result in results)
            {
                if (result.ChartElementType == ChartElementType.DataPoint)
                {
                    var point = result.Object as DataPoint;
                    if (point != null)
                    {
                        var pixelX = result.ChartArea.AxisX.ValueToPixelPosition(point.XValue);
                        var pixelY = result.ChartArea.AxisY.ValueToPixelPosition(point.YValues[0]);
                        // Both the primary and secondary Y axes are checked, because a point's Y
                        // value may be plotted against either.
                        var pixelY2 = result.ChartArea.AxisY2.ValueToPixelPosition(point.YValues[0]);
                        // check if the cursor is really close to the point (2 pixels around)
                        if ((Math.Abs(Position.X - pixelX) < 2 && Math.Abs(Position.Y - pixelY) < 2) ||
                            (Math.Abs(Position.X - pixelX) < 2 && Math.Abs(Position.Y - pixelY2) < 2))
                        {
                            try
                            {
                                // X values are 1-based positions in speedTestResults, so XValue 1
                                // reads element 0.
                                int i = (int)point.XValue - 1;
                                SpeedTestResultData d = speedTestResults[i];
                                Dictionary<string, string> dict = new Dictionary<string, string>();
                                dict.Add("Delay", d.Delay);                                
                                dict.Add("Down", d.Download);
                                dict.Add("Up", d.Upload);
                                dict.Add("SSID", d.SSID);
                                dict.Add("BSSID", d.BSSID);
                                dict.Add("Channel", d.Channel);
                                dict.Add("RSSI", d.RSSI);    
                                dict.Add("Server", d.Server);
                                dict.Add("Time", d.Time);
                                Point cursorPosition = Cursor.Position;
                                mouseHoverForm = new MouseHoverForm(cursorPosition.X - 20, cursorPosition.Y - 200, dict);
                                mouseHoverForm.Show();
                            }
                            catch
                            {
                                // An out-of-range index or any other failure skips to the next
                                // hit. The break after a success shows at most one form per move.
                                continue;
                            }
                            break;
                        }
                    }
                }
            }
        }

        private void chart1_MouseClick(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// Paint handler that clips the tab control to the page named by whichGraph. It accepts
        /// "2.4", "rssi", "5" and "signal" in any case; any other value leaves the region
        /// unchanged. A null whichGraph throws, and the empty catch absorbs it.
        /// </summary>
        void ChangeRegion(object sender, PaintEventArgs e)
        {
            try
            {
                if (whichGraph.Equals("2.4", StringComparison.OrdinalIgnoreCase))
                {
                    tabControlForGraph.Region = new Region(new RectangleF(graph24ghz.Left, graph24ghz.Top, graph24ghz.Width, graph24ghz.Height));
                }
                else if (whichGraph.Equals("rssi", StringComparison.OrdinalIgnoreCase))
                {
                    tabControlForGraph.Region = new Region(new RectangleF(graphrssivstime.Left, graphrssivstime.Top, graphrssivstime.Width, graphrssivstime.Height));
                }
                else if (whichGraph.Equals("5", StringComparison.OrdinalIgnoreCase))
                {
                    tabControlForGraph.Region = new Region(new RectangleF(graph5ghz.Left, graph5ghz.Top, graph5ghz.Width, graph5ghz.Height));
                }
                else if (whichGraph.Equals("signal", StringComparison.OrdinalIgnoreCase))
                {
                    tabControlForGraph.Region = new Region(new RectangleF(graphsignalrank.Left, graphsignalrank.Top, graphsignalrank.Width, graphsignalrank.Height));
                }
            }
            catch { }
        }

        void BeforeFormClose(object sender, FormClosingEventArgs e)
        {
            try
            {
                // With no test rows, the method returns here, so column states are not saved
                // either.
                if (dgv_testInfo.Rows.Count <= 0)
                    return;
                String s = dgv_testInfo.Rows[0].Cells["STName"].Value.ToString();

                // Only row 0 is checked. A test still labelled "scanning" is stored as "Scanned"
                // in the database and shown as "scanned" in the grid.
                if (s.Equals("scanning", StringComparison.OrdinalIgnoreCase))
                {
                    String sql = "update test_info set label = 'Scanned' where ID = " + dgv_testInfo.Rows[0].Cells["tid"].Value;
                    wfsdb.executeIDQuery(sql);
                    dgv_testInfo.Rows[0].Cells["STName"].Value = "scanned";
                }

                ColumnNamescontextMenuStrip.Update();

                foreach (ToolStripMenuItem item in ColumnNamescontextMenuStrip.Items)
                {
                    // The first character of the item name is dropped to form the key. For
                    // example, an item named "mSignal" is saved as "column_Signal".
                    String columnName = item.Name.Remove(0, 1);
                    if (item.Checked)
                    {
                        wfsdb.saveColumnState("column_" + columnName, true);
                    }
                    else
                    {
                        wfsdb.saveColumnState("column_" + columnName, false);
                    }
                }

                // Any exception, including an entry in either collection that is not a
                // ToolStripMenuItem, ends the remaining saves without notice.
                foreach (ToolStripMenuItem item in _speedResult.DropDownItems)
                {
                    String columnName = item.Name.Remove(0, 1);
                    if (item.Checked)
                    {
                        wfsdb.saveColumnState("column_" + columnName, true);
                    }
                    else
                    {
                        wfsdb.saveColumnState("column_" + columnName, false);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns early when both selectedBssid and lastbssid are non-empty; otherwise clears the
        /// selection on every result row.
        /// </summary>
        void RunForGraphPlot()
        {
            string bssid = fgv.selectedBssid;
            if (!String.IsNullOrEmpty(bssid) && !String.IsNullOrEmpty(lastbssid))
            {
                return;
            }
            foreach (DataGridViewRow dgv_dr in dgv_scannedResults.Rows)
            {
                dgv_dr.Selected = false;
            }
        }

        public void CreateCheckBoxHeader(DataGridView dgv)
        {
            // Row index -1 gives the header cell's rectangle. The checkbox is shifted right by a
            // quarter of the width plus 6 pixels and down by 3. For example, a header at X=40 with
            // width 60 puts the box at X=61.
            Rectangle rect = dgv.GetCellDisplayRectangle(dgv.Columns["checkbox"].Index, -1, true);// get the location of checkbox header column.
            rect.X = rect.Location.X + (rect.Width / 4) + 6 ;
            rect.Y = rect.Location.Y+3;
            CheckBox checkboxHeader = new CheckBox();
            checkboxHeader.Name = "checkboxHeader";
            checkboxHeader.Size = new Size(16, 16);// Checkbox size
            checkboxHeader.Location = rect.Location;
            checkboxHeader.BackColor = dgv.RowHeadersDefaultCellStyle.BackColor;
            checkboxHeader.Click += new EventHandler(PredefinedGridCheckboxHeader_Clicked);// Assign Click event to Checkbox
            dgv.Controls.Add(checkboxHeader);
        }

        /// <summary>
        /// Copies the header checkbox state into every row's checkbox, commits the edit, shows or
        /// hides the three BSSID labels to match, then redraws. If the header control is missing,
        /// Find(...)[0] throws and the message is shown in a dialog.
        /// </summary>
        private void PredefinedGridCheckboxHeader_Clicked(Object sender, EventArgs e)
        {
            try
            {
                CheckBox checkboxHeader = (CheckBox)this.dgv_scannedResults.Controls.Find("checkboxHeader", true)[0];
                for (int i = 0; i < this.dgv_scannedResults.RowCount; i++)
                {
                    this.dgv_scannedResults.Rows[i].Cells["checkbox"].Value = checkboxHeader.Checked;// assigning header value to all cell checkboxes states.
                }
                dgv_scannedResults.EndEdit();
                if (checkboxHeader.Checked)
                {
                    labelConnectedBssid.Visible = true;
                    labelSelectedBSSID.Visible = true;
                    labelSelectedfromgraph.Visible = true;
                }
                else
                {
                    labelConnectedBssid.Visible = false;
                    labelSelectedBSSID.Visible = false;
                    labelSelectedfromgraph.Visible = false;
                }
                drawGraph();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        /// <summary>
        /// The combo text is read as seconds, giving the timer in milliseconds and the graph
        /// interval in seconds. For example, "10" gives 10000 and 10. Text that is not a number
        /// leaves both values unchanged.
        /// </summary>
        void UpdateTimeInterval(object sender, EventArgs e)
        {
            try
            {
                timer1.Interval = Convert.ToInt32(TimeIntervalcomboBox.Text) * 1000;
                fgv.timeIntervalForTimeRssiGraph = Convert.ToInt32(TimeIntervalcomboBox.Text);
            }
            catch { }
        }

        /// <summary>
        /// Paint handler that ticks the header checkbox only when every row is checked. A null cell
        /// value converts to false. An empty grid leaves the header ticked.
        /// </summary>
        void AddCheckBoxHeader(object sender, PaintEventArgs e)
        {
            Boolean CheckAllFlag = true;

            foreach (DataGridViewRow r in dgv_scannedResults.Rows)
            {
                if (Convert.ToBoolean(r.Cells["checkbox"].Value) == false)
                {
                    CheckAllFlag = false;
                }
            }
            CheckBox checkboxHeader = (CheckBox)this.dgv_scannedResults.Controls.Find("checkboxHeader", true)[0];
            checkboxHeader.Checked = CheckAllFlag;
        }

        /// <summary>
        /// The whole body runs on the UI thread through Invoke, which blocks the calling thread
        /// until it finishes. Every exception inside is swallowed.
        /// </summary>
        void fillScanResult()
        {
            this.Invoke((MethodInvoker)(() =>
            {
                try
                {
                    setCommonVariables();
                    fgv.fillScannedtestResult();

                    TotalRecordsFilterLabel.Text = fgv.filteredRecords.ToString() + " of " + fgv.totalRecords.ToString() + " Shown";
                    drawGraph();
                    labelConnectedBssid.Text = GetSSIDandRSSI(fgv.ConnectedBssid);
                    labelSelectedBSSID.Text = GetSSIDandRSSI(fgv.selectedBssid);
                    labelSelectedfromgraph.Text = GetSSIDandRSSI(fgv.selectedFromgraph);

                    String ConnectedToSSID = GetSSID(fgv.ConnectedBssid);
                    String s = labelSpeedTestConnectedNetwork.Text;
                    // The connected network name is filled in only while the label is still empty.
                    if (s == null || s.Length < 1)
                    {
                        if (ConnectedToSSID != null && ConnectedToSSID.Length > 0)
                            labelSpeedTestConnectedNetwork.Text = ConnectedToSSID;
                    }
                    dgv_scannedResults.EndEdit();
                    foreach (DataGridViewRow row in dgv_scannedResults.Rows)
                    {
                        // Each row's checkbox is restored from the saved grid state keyed by its
                        // BSSID.
                        row.Cells["checkbox"].Value = fgv.sgvs.UpdateGridViewTopreviousState(row.Cells["bssid"].Value.ToString());
                    }

                    fillSpeedTestColumns();
                }
                catch (Exception)
                {

                }
            }));
        }

        /// <summary>
        /// Starts a new thread whose only work is to Invoke back, so the caller returns without
        /// waiting for the refresh.
        /// </summary>
        private void FillScannedResult()
        {
            Thread t = new Thread(fillScanResult);
            t.Start();
        }

        /// <summary>
        /// Groups speedTestResults by SSID, reduces each group with getAvgSpeed and writes the
        /// figures into every grid row with the same SSID. Numbers are formatted with two decimals,
        /// so 12.5 becomes "12.50 Mbps".
        /// </summary>
        private void fillSpeedTestColumns() {
            if (speedTestResults == null)
                return;

            Dictionary<string, List<SpeedTestResultData>> resultMap = new Dictionary<string, List<SpeedTestResultData>>();
            // prepare key value item.
            foreach (SpeedTestResultData r in speedTestResults)
            {
                string code = r.SSID;
                List<SpeedTestResultData> valueItem = GetEntity(code, resultMap);
                if (valueItem == null)
                {
                    valueItem = new List<SpeedTestResultData>();
                    valueItem.Add(r);
                    resultMap.Add(code, valueItem);
                }
                else
                {
                    valueItem.Add(r);
                    // The list was already changed in place; this reassigns the same reference.
                    resultMap[code] = valueItem;
                }
            }

            // calculate Avg Speed.
            foreach (KeyValuePair<string, List<SpeedTestResultData>> entry in resultMap)
            {
                string s = entry.Key;
               SpeedTestResultData data =  getAvgSpeed(entry.Value);
                // Add Stats
               foreach (DataGridViewRow r in dgv_scannedResults.Rows)
               {
                   if (r.Cells["ssid"].Value.Equals(s))
                   {
                       // These fields are overwritten for each matching row, so after the loops
                       // they hold the figures from the last matched group.
                       avgDownSpeedGraph = data.DownloadSpeed;
                       avgUploadSpeedGraph = data.UploadSpeed;
                       r.Cells["avgDownSpeed"].Value = data.DownloadSpeed.ToString("0.00") + " Mbps";
                       r.Cells["avgUploadSpeed"].Value = data.UploadSpeed.ToString("0.00") + " Mbps";
                       r.Cells["latestDownSpeed"].Value = (data.Download);
                       r.Cells["latestUploadSpeed"].Value = (data.Upload);

                       r.Cells["maxDownSpeed"].Value =  data.MaxDownloadSpeed.ToString("0.00") + " Mbps";
                       r.Cells["maxUploadSpeed"].Value = data.MaxUploadSpeed.ToString("0.00") + " Mbps";
                       r.Cells["minDownSpeed"].Value = data.MinDownloadSpeed.ToString("0.00") + " Mbps";
                       r.Cells["minUploadSpeed"].Value = data.MinUploadSpeed.ToString("0.00") + " Mbps";
                   }
               }
            }
        }

        public SpeedTestResultData getAvgSpeed(List<SpeedTestResultData> list)
        {
            list =  list.OrderBy(e => e.Time).ThenBy(e => e.Time).ToList();
            SpeedTestResultData ret = list[list.Count - 1];
            double down = 0;
            double up = 0;
            double maxDown = 0;
            double maxUp = 0;
            double minDown = 0;
            double minUp = 0;

            foreach (SpeedTestResultData r in list)
            {
                string s = r.Download.Replace("Mbps", "");
                double d = Convert.ToDouble(s);
                string su = r.Upload.Replace("Mbps", "");
                double u = Convert.ToDouble(su);
                down += d;
                up += u;

                // Zero marks "not yet set" for the maximums, and the first reading seeds each
                // minimum, so a zero reading stays the minimum.
                if (maxDown == 0)
                {
                    maxDown = d;
                }
                else if (d > maxDown)
                {
                    maxDown = d;
                }

                if (maxUp == 0)
                {
                    maxUp = u;
                }
                else if (u > maxUp)
                {
                    maxUp = u;
                }

                if (r == list[0])
                {
                    minDown = d;
                }
                else if (d < minDown)
                {
                    minDown = d;
                }

                if (r == list[0])
                {
                    minUp = u;
                }
                else if (u < minUp)
                {
                    minUp = u;
                }

                // Logs once per reading.
                Log("maxDown " + maxDown  + " maxUpload " + maxUp);
            }
            // Count is at least 1 here, because an empty list has already thrown.
            down = down / list.Count;
            up = up / list.Count;
            ret.DownloadSpeed = down;
            ret.UploadSpeed = up;
            ret.MaxDownloadSpeed = maxDown;
            ret.MaxUploadSpeed = maxUp;
            ret.MinDownloadSpeed = minDown;
            ret.MinUploadSpeed = minUp;

            return ret;
        }

        /// <summary>
        /// Returns the list stored under code, or null when the key is absent. A null code makes
        /// TryGetValue throw ArgumentNullException.
        /// </summary>
        public List<SpeedTestResultData> GetEntity(string code, Dictionary<string, List<SpeedTestResultData>> resultMap)
        {
            List<SpeedTestResultData> valueItem;
            if (resultMap.TryGetValue(code, out valueItem))
            {
                return valueItem;
            }
            return null;
        }

        void drawGraph1()
        {
        }

        /// <summary>
        /// Order matters here. EndEdit commits pending checkbox edits before saveGridViewState
        /// records them, and fillChart runs after that. The selected access point's channel, width
        /// and RSSI are then cached for the hover handlers.
        /// </summary>
        void drawGraph()
        {
            setCommonVariables();
            dgv_scannedResults.EndEdit();
            fgv.saveGridViewState();
            fgv.fillChart();
            selectedChannel = GetChannel(fgv.selectedBssid);
            selectedChannelWidth = GetChannelWidth(fgv.selectedBssid);
            selectedRSSI = GetRssi(fgv.selectedBssid);
            if (fgv.selectedWirelessAPInfo != null)
            {
                DateTime lastSeen = Convert.ToDateTime(fgv.selectedWirelessAPInfo.LastSeen);
                // Parts are not zero-padded, so 09:05:03 is stored as "9:5:3".
                selectedTime = lastSeen.Hour + ":" + lastSeen.Minute + ":" + lastSeen.Second;
            }
            updateMouseHoverValues();
        }
    }
}
