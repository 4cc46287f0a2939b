/*
 * Drives the speed-test gauge and turns the gathered download and upload samples into Mbps
 * figures. It also schedules repeated tests, resizes the filter and scan-list panels, styles the
 * filter radio buttons, and maps single keys to filter and scan actions. Gauge updates are queued
 * onto the UI thread with BeginInvoke, so worker threads can report speeds. A result is built up
 * in speedTestResultData: the download figures go in first, then the upload save adds its figures
 * and a time. refreshSpeedTestResults then moves that record into speedTestResults and hands the
 * list to the results form and the chart. Every filter change re-runs FillScannedResult unless the
 * spinner is visible.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using ToggleButton_Demo;
using WiFiScanner;
using WiFiScanner.Properties;
using WiFiScanner.SpeedTest;
using WiFiScannerDB;
using Image = System.Drawing.Image;

namespace WiFiScanner {
    public partial class mainform : Form {
        /// <summary>
        /// Static, so it is computed once when the type initializes: the machine-wide
        /// CommonApplicationData folder, which all users share, plus a fixed subfolder joined with
        /// a forward slash.
        /// </summary>
        public static string pathOfAppDataFolder = Environment.GetFolderPath(
         Environment.SpecialFolder.CommonApplicationData) + "/MireTor/WiFi Scanner";

        /// <summary>
        /// Draws an upload reading on the shared gauge, using the same range layout as the download
        /// method but with a blue fill.
        /// </summary>
        private void updateSpeedoMeterForUpload(float value) {
            // Only the top is clamped, to the gauge's 60 maximum; a negative value passes through
            // unchanged.
            if (value > 60) {
                value = 60;
            }
            // BeginInvoke queues the update on the UI thread and returns at once, so a worker
            // thread can call this method; the closure captures the value after it has been
            // clamped.
            this.BeginInvoke(new MethodInvoker(
            () => {
                aGaugeSpeedTest.CapText = value.ToString("0.0");
                aGaugeSpeedTest.Value = value;

                // There are five ranges: a white background from -0.5 to 60, grey track from value
                // to 59.5, the coloured fill from 0 to value, and two zero-width entries. For
                // example, 25.3 gives grey from 25.3 to 59.5 and blue from 0 to 25.3, with the cap
                // reading "25.3".
                aGaugeSpeedTest.RangesColor = new Color[]{
                                    Color.White,
                                    Color.FromArgb(186, 186, 186),
                                    Color.FromArgb(0, 117, 208),
                                    Color.White,
                                    SystemColors.Control
                                };

                aGaugeSpeedTest.RangesStartValue = new float[] { (float)-0.5, value, 0, 0, 0 };

                aGaugeSpeedTest.RangesEndValue = new float[] { 60, 59.5f, value, 0, 0 };
            }));
        }

        /// <summary>
        /// Same layout as the upload gauge but with a green fill; refreshSpeedTestResults calls
        /// this with 0.01 to reset the needle.
        /// </summary>
        private void updateSpeedoMeterForDownload(float value) {
            if (value > 60) {
                value = 60;
            }
            this.BeginInvoke(new MethodInvoker(
            () => {
                aGaugeSpeedTest.CapText = value.ToString("0.0");
                aGaugeSpeedTest.Value = value;

                aGaugeSpeedTest.RangesColor = new Color[]{
                                    Color.White,
                                    Color.FromArgb(186, 186, 186),
                                    Color.FromArgb(77, 194, 135), 
                                    Color.White,
                                    SystemColors.Control
                                };
                aGaugeSpeedTest.RangesStartValue = new float[] { (float)-0.5, value, 0, 0, 0 };
                aGaugeSpeedTest.RangesEndValue = new float[] { 60, 59.5f, value, 0, 0 };
            }));
        }

        /// <summary>
        /// Picks the status animation frame from how many samples have arrived, falling back to the
        /// plain "status" image.
        /// </summary>
        public void updateAnimatationImageOfTest(bool forDownload) {
            int speedTestSamplesCount = 0;
            string animationNameSuffix = "dl";
            string imageName = "status";
            // If reading a sample list throws, the error is logged and the count stays 0, so no
            // frame suffix is added.
            try {
                if (forDownload) 
                    speedTestSamplesCount = this.downloadSamples.Count;
                else {
                    imageName = "upload_status";
                    animationNameSuffix = "ul";
                    speedTestSamplesCount = this.uploadSamples.Count;
                }
            } catch (Exception e) {
                this.Log("updateAnimatationImageOfTest : " + e.Message);
            }

            // status image for dl and ul
            if (speedTestSamplesCount <= 20 && speedTestSamplesCount > 0) {
                // The integer division runs before the conversion to float, so odd counts round
                // down. For example, 11 download samples give 5 and the name "status_dl5", 20
                // upload samples give "upload_status_ul10", and 1 sample gives frame 0.
                float samplesCount = speedTestSamplesCount / 2;
                imageName = imageName + "_" + animationNameSuffix + samplesCount;
            }
            // GetObject returns null when no resource has that name, and the plain "status" image
            // is then used instead.
            Image img = (Image)Properties.Resources.ResourceManager.GetObject(imageName);
            if (img == null) {
                img = (Image)Properties.Resources.ResourceManager.GetObject("status");
            }
            imageSpeedTestStatus.Image = img;
        }

        /// <summary>
        /// Averages the download samples into Mbps and writes the value into speedTestResultData
        /// and the download label; it does not file the record.
        /// </summary>
        private void saveDownloadData() {
            // A Sample instance serves as the comparer, so which samples count as extremes in the
            // trim below follows its ordering.
            this.downloadSamples.Sort(new Sample());

            // speedtest.net algo
            if (downloadSamples.Count >= 20) {
                // With 20 or more samples, the first six and the last four of the sorted list are
                // dropped; 20 samples leave 10 and 25 leave 15. Below 20, every sample is kept.
                this.downloadSamples.RemoveAt(0);
                this.downloadSamples.RemoveAt(0);
                this.downloadSamples.RemoveAt(0);
                this.downloadSamples.RemoveAt(0);
                this.downloadSamples.RemoveAt(0);
                this.downloadSamples.RemoveAt(0);

                this.downloadSamples.RemoveAt(downloadSamples.Count - 1);
                this.downloadSamples.RemoveAt(downloadSamples.Count - 1);
                this.downloadSamples.RemoveAt(downloadSamples.Count - 1);
                this.downloadSamples.RemoveAt(downloadSamples.Count - 1);
            }
            // speedtest.net algo

            long bytes_sum = 0, time_sum = 0;
            // The bytes and time are summed separately, so the result is total-bytes over
            // total-time rather than a mean of per-sample speeds.
            foreach (Sample sample in this.downloadSamples) {
                bytes_sum += sample.bytes;
                time_sum += sample.time;
            }

            // Long division truncates both averages; an empty list makes it throw
            // DivideByZeroException, and no figures are written.
            long bytes_avg = bytes_sum / downloadSamples.Count;
            long time_avg = time_sum / downloadSamples.Count;

            double speed = 0;

            // The time is divided by 1000, so it is taken as milliseconds. Worked example: 250000
            // bytes over 500 ms is 0.5 s, giving 500000 B/s, then 4000000 bit/s, then 4.00 Mbps. A
            // zero average time makes the double division give infinity, or NaN if the bytes are
            // also 0.
            double sec = (double)time_avg / 1000;
            speed = (double)bytes_avg / sec;
            speed = (speed * 8) / (1000 * 1000);
            this.speedTestResultData.DownloadSpeed = speed;
            this.speedTestResultData.Download = speed.ToString("0.00") + " Mbps";
            this.labelSpeedTestDownload.Text = speed.ToString("0.00") + " Mbps";
        }

        /// <summary>
        /// Same trimming and averaging as the download save, then it stamps the time and completes
        /// the record. Any exception, including one from an empty list, is swallowed, which leaves
        /// the record unfiled.
        /// </summary>
        private void saveUploadData() {
            try {
                this.uploadSamples.Sort(new Sample());

                // speedtest.net algo
                if (this.uploadSamples.Count >= 20) {
                    this.uploadSamples.RemoveAt(0);
                    this.uploadSamples.RemoveAt(0);
                    this.uploadSamples.RemoveAt(0);
                    this.uploadSamples.RemoveAt(0);
                    this.uploadSamples.RemoveAt(0);
                    this.uploadSamples.RemoveAt(0);

                    this.uploadSamples.RemoveAt(uploadSamples.Count - 1);
                    this.uploadSamples.RemoveAt(uploadSamples.Count - 1);
                    this.uploadSamples.RemoveAt(uploadSamples.Count - 1);
                    this.uploadSamples.RemoveAt(uploadSamples.Count - 1);
                }
                // speedtest.net algo

                long bytes_sum = 0, time_sum = 0;
                foreach (Sample sample in this.uploadSamples) {
                    bytes_sum += sample.bytes;
                    time_sum += sample.time;
                }

                long bytes_avg = bytes_sum / uploadSamples.Count;
                long time_avg = time_sum / uploadSamples.Count;

                double speed = 0;

                double sec = (double)time_avg / 1000;
                speed = (double)bytes_avg / sec;
                speed = (speed * 8) / (1000 * 1000);

                this.speedTestResultData.UploadSpeed = speed;
                this.speedTestResultData.Upload = speed.ToString("0.00") + " Mbps";
                // The 12-hour clock with an AM/PM designator comes from the current culture.
                this.speedTestResultData.Time = DateTime.Now.ToString("h:mm:ss tt");
                labelSpeedTestUpload.Text = speed.ToString("0.00") + " Mbps";
                // This must come after the upload figures and time are set, because
                // refreshSpeedTestResults moves speedTestResultData into the list and clears it.
                // The chart is redrawn afterwards so that it includes the new entry.
                this.refreshSpeedTestResults();
                this.drawSpeedTestChart();
            } catch (Exception e) {
            }
        }

        /// <summary>
        /// Resets the needle and download label, then files the pending result, if there is one,
        /// into speedTestResults.
        /// </summary>
        private void refreshSpeedTestResults() {
            aGaugeSpeedTest.CapText = "0.01";
            updateSpeedoMeterForDownload(0.01f);
            labelDownloadSpeed.Text = "0.00";

            aGaugeSpeedTest.CapText = "0.01";
            updateSpeedoMeterForDownload(0.01f);
            labelDownloadSpeed.Text = "0.00";

            // With no pending record, only the gauge reset happens, so a second call for the same
            // test adds nothing.
            if (this.speedTestResultData == null) {
                return;
            }
            // The record is nulled after being added, so the next test must create a fresh
            // speedTestResultData before its figures are saved.
            this.speedTestResults.Add(this.speedTestResultData);
            this.speedTestResultData = null;

            // The results form only gets the list while it exists; errors from setListData are
            // ignored.
            if (this.speedTestResultsForm != null) {
                try {
                    speedTestResultsForm.setListData(this.speedTestResults);
                } catch (Exception e) {

                }
            }
            updateSpeedoMeter(0.01f);
        }

        /// <summary>
        /// Ends a running test: clears the running flag, restores the button text and status image,
        /// stops whichever transfer objects exist and drops them, then resets the labels.
        /// </summary>
        private void stopSpeedTest() {
            this.isTestRunning = false;
            this.btnStartSpeedTest.Text = SELECTED_START_TEXT;
            this.imageUploadDownlod.Visible = false;
            this.imageSpeedTestStatus.Image = Properties.Resources.status;
            if (httpDownloader != null) {
                this.httpDownloader.stopHttpDownloader();
            }
            httpDownloader = null;
            if (httpUploader != null) {
                this.httpUploader.stopHttpUploader();
            }
            httpUploader = null;

            resetSpeedTesetLabels();
        }

        /// <summary>
        /// Repeats are off when repeatInterval is 0 or less; otherwise the wait runs on a new
        /// thread so the UI stays responsive.
        /// </summary>
        private void repeatTest() {
            if (this.repeatInterval > 0) {
                Thread testThread =
                 new Thread(new ThreadStart(this.testRepeatThread));
                testThread.Start();
            }
        }

        /// <summary>
        /// Sleeps for repeatInterval seconds, then starts the next test on the UI thread, unless a
        /// test is running, repeat is off, or stop was clicked.
        /// </summary>
        private void testRepeatThread() {
            if (this.isTestRunning)
                return;
            if (!this.isRepeat)
                return;
            if (this.isStopClick)
                return;
            // The interval is in seconds; for example, 30 gives 30000 ms.
            int sleepTime = 1000 * this.repeatInterval;

            wfsm.Log("sleepTime " + sleepTime);

            try {
                Thread.Sleep(sleepTime);
            } catch (Exception e) {
                this.wfsm.Log("performTestOnNetworkChange:..." + e.Message);
            }
            // The flags are checked again after the wait, because the user may have started a
            // test, turned repeat off, or pressed stop while the thread slept.
            if (isTestRunning)
                return;
            if (!this.isRepeat)
                return;
            if (this.isStopClick)
                return;
            // startStopClick touches controls, so it is marshalled to the UI thread.
            this.BeginInvoke(new MethodInvoker(
            () => {
                this.wfsm.Log("Before start test from thread testRepeatThread");
                this.startStopClick();
            }));
        }

        /// <summary>
        /// Returns the IP of the first server whose name equals the combo text exactly
        /// (case-sensitive); returns "" when there is no server list or no match.
        /// </summary>
        private string getSelectedIP() {
            string ip = "";
            string chosenName = speedTestServerName.Text;
            if (this.speedTestServers != null) {
                foreach (TestServer server in this.speedTestServers) {
                    if (chosenName.Equals(server.name)) {
                        return server.ipAddress;
                    }
                }
            }
            return ip;
        }

        /// <summary>
        /// Formats the speed from WFSUtils to two decimals, and returns "0.00" if that call throws.
        /// </summary>
        private string getSpeed(double sec, long size) {

            try {
                double speed = WFSUtils.caculateSpeedInMB(sec, size);
                return speed.ToString("0.00");
            } catch (Exception e) {
                return "0.00";
            }

        }

        /// <summary>
        /// The chart is given the database before updateChart so the update can use it along with
        /// the full results list.
        /// </summary>
        public void drawSpeedTestChart() {
            this.chartSpeedTest.wfsdb = this.wfsdb;
            this.chartSpeedTest.updateChart(this.speedTestResults);
        }

        private void splitContainer5_Move(object sender, EventArgs e) {

        }

        /// <summary>
        /// In the OFF state the test-info grid is shown in a 200-pixel panel; in the ON state the
        /// splitter and grid collapse to zero width.
        /// </summary>
        private void scaneListToggleButton_ButtonStateChanged(
        object sender, ToggleButton.ToggleButtonStateEventArgs e) {
            if (scaneListToggleButton.ToggleState == ToggleButton.ToggleButtonState.OFF) {
                this.splitContainer2.SplitterDistance = 200;
                this.dgv_testInfo.Visible = true;
                this.dgv_testInfo.Width = 200;
            } else {
                this.splitContainer2.SplitterDistance = 0;
                this.dgv_testInfo.Visible = false;
                this.dgv_testInfo.Width = 0;
            }
        }

        /// <summary>
        /// Toggles the filter panel: the top pane is 35 pixels with the filter hidden and 70 with
        /// it shown, and the minimum size is set to match.
        /// </summary>
        private void btnFilter_Click(object sender, EventArgs e) {
            splitContainer1.IsSplitterFixed = false;
            if (filterPanel.Visible) {
                splitContainer1.Panel1MinSize = 35;
                splitContainer1.SplitterDistance = 35;
                this.filterPanel.Visible = false;
            } else {
                splitContainer1.Panel1MinSize = 70;
                splitContainer1.SplitterDistance = 70;
                this.filterPanel.Visible = true;
            }
            // The splitter stays movable only while the sizes change, and is fixed again so the
            // user cannot drag it.
            splitContainer1.IsSplitterFixed = true;

            // Clearing the focus keeps the filter text boxes from holding it, because
            // mainform_KeyDown ignores shortcuts while they are focused.
            this.ActiveControl = null;
            // The list is refilled only while the spinner is hidden; this same guard follows every
            // filter change in this class.
            if (!this.PictureBoxSpinner.Visible) {
                this.FillScannedResult();
            }
        }

        /// <summary>
        /// Shows the filter panel at 70 pixels, like the show branch of btnFilter_Click, but
        /// without refilling the list; the shortcuts refill after they set a value.
        /// </summary>
        private void openFilterSection() {
            splitContainer1.IsSplitterFixed = false;
            splitContainer1.Panel1MinSize = 70;
            splitContainer1.SplitterDistance = 70;
            this.filterPanel.Visible = true;
            splitContainer1.IsSplitterFixed = true;
        }

        /// <summary>
        /// Only direct children of the form are checked, so text boxes inside panels or split
        /// containers are not found. If none has focus, a message box shows the count and false is
        /// returned.
        /// </summary>
        private bool findFocused() {
            int textBoxCount = 0;
            foreach (Control c in this.Controls) {
                TextBox txt = c as TextBox;
                if (txt != null) {
                    textBoxCount++;
                    if (txt.Focused) {
                        return true;
                    }

                }
            }
            MessageBox.Show("no of textBox on form is " + textBoxCount);
            return false;
        }

        /// <summary>
        /// Single-key shortcuts for filters and scanning. They are skipped while a filter box or
        /// the grid has focus, so typing there is not taken as a command.
        /// </summary>
        private void mainform_KeyDown(object sender, KeyEventArgs e) {
            if (this.filterChanneltextBox.Focused) {
                return;
            }
            if (this.filterSSIDtextBox.Focused) {
                return;
            }
            if (this.filterSignaltextBox.Focused) {
                return;
            }
            if (this.dgv_testInfo.Focused) {
                return;
            }
            if (this.dgv_testInfo.ContainsFocus) {
                return;
            }
            // Focus is cleared before handling, so a shortcut that writes into a filter box does
            // not leave that box focused and block the next key.
            this.ActiveControl = null;
            switch (e.KeyData) {
            // 0 clears all three filters (signal, channel, SSID) before refilling.
            case Keys.D0:
                openFilterSection();
                filterSignaltextBox.Text = "";
                this.filterChanneltextBox.Text = "";
                this.filterSSIDtextBox.Text = "";
                if (!this.PictureBoxSpinner.Visible) {
                    this.FillScannedResult();
                }
                break;
            // Digits 1 to 9 set the signal filter to ten times the digit, so 1 gives "10" and 9
            // gives "90".
            case Keys.D1:
                openFilterSection();
                this.filterSignaltextBox.Text = "10";
                if (!this.PictureBoxSpinner.Visible) {
                    this.FillScannedResult();
                }
                break;
            case Keys.D2:
                openFilterSection();
                this.filterSignaltextBox.Text = "20";
                if (!this.PictureBoxSpinner.Visible) {
                    this.FillScannedResult();
                }
                break;
            case Keys.D3:
                openFilterSection();
                this.filterSignaltextBox.Text = "30";
                if (!this.PictureBoxSpinner.Visible) {
                    this.FillScannedResult();
                }
                break;
            case Keys.D4:
                openFilterSection();
                this.filterSignaltextBox.Text = "40";
                if (!this.PictureBoxSpinner.Visible) {
                    this.FillScannedResult();
                }
                break;
            case Keys.D5:
                openFilterSection();
                this.filterSignaltextBox.Text = "50";
                if (!this.PictureBoxSpinner.Visible) {
                    this.FillScannedResult();
                }
                break;
            case Keys.D6:
                openFilterSection();
                this.filterSignaltextBox.Text = "60";
                if (!this.PictureBoxSpinner.Visible) {
                    this.FillScannedResult();
                }
                break;
            case Keys.D7:
                openFilterSection();
                this.filterSignaltextBox.Text = "70";
                if (!this.PictureBoxSpinner.Visible) {
                    this.FillScannedResult();
                }
                break;
            case Keys.D8:
                openFilterSection();
                this.filterSignaltextBox.Text = "80";
                if (!this.PictureBoxSpinner.Visible) {
                    this.FillScannedResult();
                }
                break;
            case Keys.D9:
                openFilterSection();
                this.filterSignaltextBox.Text = "90";
                if (!this.PictureBoxSpinner.Visible) {
                    this.FillScannedResult();
                }
                break;
            // The letters Q to O set the values between the digit steps: Q gives 15, W 25, and so
            // on to O, which gives 95.
            case Keys.Q:
                openFilterSection();
                this.filterSignaltextBox.Text = "15";
                if (!this.PictureBoxSpinner.Visible)
                {
                    this.FillScannedResult();
                }
                break;
            case Keys.W:
                openFilterSection();
                this.filterSignaltextBox.Text = "25";
                if (!this.PictureBoxSpinner.Visible)
                {
                    this.FillScannedResult();
                }
                break;
            case Keys.E:
                openFilterSection();
                this.filterSignaltextBox.Text = "35";
                if (!this.PictureBoxSpinner.Visible)
                {
                    this.FillScannedResult();
                }
                break;
            case Keys.R:
                openFilterSection();
                this.filterSignaltextBox.Text = "45";
                if (!this.PictureBoxSpinner.Visible)
                {
                    this.FillScannedResult();
                }
                break;
            case Keys.T:
                openFilterSection();
                this.filterSignaltextBox.Text = "55";
                if (!this.PictureBoxSpinner.Visible)
                {
                    this.FillScannedResult();
                }
                break;
            case Keys.Y:
                openFilterSection();
                this.filterSignaltextBox.Text = "65";
                if (!this.PictureBoxSpinner.Visible)
                {
                    this.FillScannedResult();
                }
                break;
            case Keys.U:
                openFilterSection();
                this.filterSignaltextBox.Text = "75";
                if (!this.PictureBoxSpinner.Visible)
                {
                    this.FillScannedResult();
                }
                break;
            case Keys.I:
                openFilterSection();
                this.filterSignaltextBox.Text = "85";
                if (!this.PictureBoxSpinner.Visible)
                {
                    this.FillScannedResult();
                }
                break;
            case Keys.O:
                openFilterSection();
                this.filterSignaltextBox.Text = "95";
                if (!this.PictureBoxSpinner.Visible)
                {
                    this.FillScannedResult();
                }
                break;
            // The button text decides the action: "Start Scan" (any case) presses start, and
            // anything else presses stop.
            case Keys.Space:
                if (this.btn_Start.Text.Equals("Start Scan", StringComparison.OrdinalIgnoreCase)) {
                    this.btn_Start.PerformClick();
                } else {
                    this.btn_Stop.PerformClick();
                }
                break;
            // P acts only when the start button reads "Pause Scan", and presses start to pause.
            case Keys.P:
                if (this.btn_Start.Text.Equals("Pause Scan", StringComparison.OrdinalIgnoreCase)) {
                    this.btn_Start.PerformClick();
                }
                break;
            // F runs the same toggle as the filter button, including its refill.
            case Keys.F:
                this.btnFilter.PerformClick();
                break;
            // C steps the channel filter: an empty box, or one that holds no channel number,
            // starts at 1, and on 2.4 GHz it counts 1 to 14 and wraps back to 1.
            case Keys.C:
                openFilterSection();
                String text = filterChanneltextBox.Text;
                int channel;
                if (!int.TryParse(text, out channel)) {
                    this.filterChanneltextBox.Text = "1";
                } else {
                    // On 2.4 the list index is reset to 0, so a later switch to 5 GHz begins at
                    // the first entry of listOfChannels.
                    if (this.radioSelectedChannelBand.Text.Equals("2.4", StringComparison.OrdinalIgnoreCase)) {
                        this.selectedChannelIndex = 0;
                        if (channel < 14) {
                            this.filterChanneltextBox.Text = (channel + 1) + "";
                        } else {
                            this.filterChanneltextBox.Text = "1";
                        }
                    } else if (this.radioSelectedChannelBand.Text.Equals("5", StringComparison.OrdinalIgnoreCase)) {
                        // On 5 GHz the parsed number is not used; the next channel comes from
                        // listOfChannels[selectedChannelIndex], and the index advances. When the
                        // box reads "165", the index goes back to 0 first, so the cycle restarts
                        // at the first listed channel.
                        if (this.filterChanneltextBox.Text.Equals("165", StringComparison.OrdinalIgnoreCase)) {
                                this.selectedChannelIndex = 0;
                            }
                        this.filterChanneltextBox.Text = (this.listOfChannels[this.selectedChannelIndex++]) + "";
                    } else if (channel < 14) {
                        // With any other band selection, channels below 14 step by one, so 13 goes
                        // to 14.
                        this.filterChanneltextBox.Text = (channel + 1) + "";
                    } else {
                        // From 14 up, the box walks listOfChannels; when it reads "165", it
                        // returns to channel 1 and resets the index.
                        if (this.filterChanneltextBox.Text.Equals("165", StringComparison.OrdinalIgnoreCase)) {
                            this.selectedChannelIndex = 0;
                            this.filterChanneltextBox.Text = "1";
                        } else {
                            this.filterChanneltextBox.Text = (this.listOfChannels[this.selectedChannelIndex++]) + "";
                        }
                    }
                }
                // A non-numeric box is also set to "1" and then refilled here, like every other
                // path in this case.
                if (!this.PictureBoxSpinner.Visible) {
                    this.FillScannedResult();
                }
                break;
            // Comma and period press the weaker and stronger signal buttons; their CheckedChanged
            // handlers also refill, so the list can be refilled twice.
            case Keys.Oemcomma:
                openFilterSection();
                this.radioSignalWeaker.PerformClick();
                if (!this.PictureBoxSpinner.Visible) {
                    this.FillScannedResult();
                }
                break;
            case Keys.OemPeriod:
                openFilterSection();
                this.radioSignalStronger.PerformClick();
                if (!this.PictureBoxSpinner.Visible) {
                    this.FillScannedResult();
                }
                break;
            // B cycles the band from 5 to Both to 2.4 and back to 5. No refill appears here,
            // because each band handler refills itself.
            case Keys.B:
                openFilterSection();
                if (this.radioSelectedChannelBand.Text.Equals("5", StringComparison.OrdinalIgnoreCase)) {
                    this.radioChannelBandBoth.PerformClick();
                } else if (this.radioSelectedChannelBand.Text.Equals("2.4", StringComparison.OrdinalIgnoreCase)) {
                    this.radioChannelBand5.PerformClick();
                } else if (this.radioSelectedChannelBand.Text.Equals("Both", StringComparison.OrdinalIgnoreCase)) {
                    this.radioChannelBand2_4.PerformClick();
                }
                break;
            // Other keys do nothing; focus has already been cleared above.
            default:
                return;
            }
        }

        /// <summary>
        /// Records this button in radioSelectedSignal and highlights it: blue hover and press
        /// colours with white text, while the stronger button gets white hover and black text.
        /// </summary>
        private void radioSignalWeaker_CheckedChanged(object sender, EventArgs e) {
            this.radioSelectedSignal = radioSignalWeaker;
            this.radioSignalWeaker.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Blue;
            this.radioSignalWeaker.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Blue;

            this.radioSignalStronger.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.radioSignalStronger.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;

            radioSignalWeaker.ForeColor = System.Drawing.Color.White;
            radioSignalWeaker.ForeColor = System.Drawing.Color.White;
            radioSignalStronger.ForeColor = System.Drawing.Color.Black;
            radioSignalStronger.ForeColor = System.Drawing.Color.Black;
            if (!this.PictureBoxSpinner.Visible) {
                this.FillScannedResult();
            }
        }

        /// <summary>
        /// The mirror of the weaker handler: this button becomes radioSelectedSignal and takes the
        /// blue highlight.
        /// </summary>
        private void radioSignalStronger_CheckedChanged(object sender, EventArgs e) {
            this.radioSelectedSignal = radioSignalStronger;
            this.radioSignalWeaker.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.radioSignalWeaker.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;

            this.radioSignalStronger.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Blue;
            this.radioSignalStronger.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Blue;

            radioSignalWeaker.ForeColor = System.Drawing.Color.Black;
            radioSignalWeaker.ForeColor = System.Drawing.Color.Black;
            radioSignalStronger.ForeColor = System.Drawing.Color.White;
            radioSignalStronger.ForeColor = System.Drawing.Color.White;

            if (!this.PictureBoxSpinner.Visible) {
                this.FillScannedResult();
            }
        }

        /// <summary>
        /// Stores this button in radioSelectedChannelBand, whose Text the C and B shortcuts compare
        /// against "2.4", "5" and "Both", then highlights it and un-highlights the other two.
        /// </summary>
        private void radioChannelBandBoth_CheckedChanged(object sender, EventArgs e) {
            this.radioSelectedChannelBand = radioChannelBandBoth;
            this.radioChannelBandBoth.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Blue;
            this.radioChannelBandBoth.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Blue;

            this.radioChannelBand5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.radioChannelBand5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;

            this.radioChannelBand2_4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.radioChannelBand2_4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;

            this.radioChannelBandBoth.ForeColor = System.Drawing.Color.White;
            this.radioChannelBandBoth.ForeColor = System.Drawing.Color.White;
            this.radioChannelBand5.ForeColor = System.Drawing.Color.Black;
            this.radioChannelBand5.ForeColor = System.Drawing.Color.Black;
            this.radioChannelBand2_4.ForeColor = System.Drawing.Color.Black;
            this.radioChannelBand2_4.ForeColor = System.Drawing.Color.Black;

            if (!this.PictureBoxSpinner.Visible) {
                this.FillScannedResult();
            }
        }

        /// <summary>
        /// Same pattern as the Both handler, with the 2.4 button selected and highlighted.
        /// </summary>
        private void radioChannelBand2_4_CheckedChanged(object sender, EventArgs e) {
            this.radioSelectedChannelBand = radioChannelBand2_4;
            this.radioChannelBandBoth.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.radioChannelBandBoth.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;

            this.radioChannelBand5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.radioChannelBand5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;

            this.radioChannelBand2_4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Blue;
            this.radioChannelBand2_4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Blue;

            this.radioChannelBandBoth.ForeColor = System.Drawing.Color.Black;
            this.radioChannelBandBoth.ForeColor = System.Drawing.Color.Black;
            this.radioChannelBand5.ForeColor = System.Drawing.Color.Black;
            this.radioChannelBand5.ForeColor = System.Drawing.Color.Black;
            this.radioChannelBand2_4.ForeColor = System.Drawing.Color.White;
            this.radioChannelBand2_4.ForeColor = System.Drawing.Color.White;

            if (!this.PictureBoxSpinner.Visible) {
                this.FillScannedResult();
            }
        }

        /// <summary>
        /// Same pattern as the Both handler, with the 5 button selected and highlighted.
        /// </summary>
        private void radioChannelBand5_CheckedChanged(object sender, EventArgs e) {
            this.radioSelectedChannelBand = radioChannelBand5;
            this.radioChannelBandBoth.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.radioChannelBandBoth.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;

            this.radioChannelBand5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Blue;
            this.radioChannelBand5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Blue;

            this.radioChannelBand2_4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.radioChannelBand2_4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;

            this.radioChannelBandBoth.ForeColor = System.Drawing.Color.Black;
            this.radioChannelBandBoth.ForeColor = System.Drawing.Color.Black;
            this.radioChannelBand5.ForeColor = System.Drawing.Color.White;
            this.radioChannelBand5.ForeColor = System.Drawing.Color.White;
            this.radioChannelBand2_4.ForeColor = System.Drawing.Color.Black;
            this.radioChannelBand2_4.ForeColor = System.Drawing.Color.Black;

            if (!this.PictureBoxSpinner.Visible) {
                this.FillScannedResult();
            }
        }

        private void filterSSIDtextBox_KeyDown(object sender, KeyEventArgs e) {
        }

        private void filterChanneltextBox_KeyDown(object sender, KeyEventArgs e) {
        }

        private void filterSignaltextBox_KeyDown(object sender, KeyEventArgs e) {
        }

        /// <summary>
        /// Midnight on 1 January 1970 in UTC, the Unix epoch, held as a read-only shared value.
        /// </summary>
        private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    }
}
