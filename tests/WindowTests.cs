/*
 * Drives the main window through reflection: the helpers reach its private controls, fields and
 * handlers by name, and the tests call those handlers directly instead of clicking. xUnit builds a
 * new instance for each test, so every test gets its own window. The constructor prepares the data
 * folder, shows the window and pumps messages so its load work runs; Dispose stops scanning and
 * pumps again before closing. Tests that point WFS_RADIO_FILE at a temporary file of [bss] blocks
 * restore the variable and delete the file in finally, so other tests see the earlier setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WiFiScannerDB;
using Xunit;

namespace WiFiScanner.Tests
{
    /// <summary>
    /// What the main window does itself: the start behind the licence gate, the test list, copy
    /// and sort of the scan grid, the list toggle, About, the connected network's name and the log.
    /// </summary>
    public class WindowTests : IDisposable
    {
        /// <summary>
        /// Public and non-public instance members, so member and call reach private controls and
        /// handlers as easily as public ones.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly mainform form;

        public WindowTests()
        {
            // The data folder is prepared before the window is built, and Show plus DoEvents lets
            // the Load handling run, so the grids are filled when a test starts.
            Program.prepareDataFolder();
            form = new mainform();
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Scanning stops, so no new fill starts, and the fills that the window started on
            // their own threads end before it closes.
            call("stopScanning", form, EventArgs.Empty);
            // Twenty pumps of 25 ms give about half a second for queued completions to reach the
            // UI thread.
            for (int i = 0; i < 20; i++)
                pump();
            form.Close();
            form.Dispose();
        }

        private T member<T>(string name)
        {
            // A wrong field name makes GetField return null, so GetValue throws
            // NullReferenceException; a wrong T throws InvalidCastException.
            return (T)typeof(mainform).GetField(name, Any).GetValue(form);
        }

        private void call(string name, params object[] args)
        {
            // GetMethod throws AmbiguousMatchException if the name is overloaded, and Invoke
            // throws if args do not match the parameter count.
            typeof(mainform).GetMethod(name, Any).Invoke(form, args);
        }

        private static void pump()
        {
            // The sleep gives worker threads time, then DoEvents runs their queued completions and
            // invokes on this thread.
            Thread.Sleep(25);
            Application.DoEvents();
        }

        [Fact]
        public void OnlyADebugBuildPassesTheLicenceGate()
        {
            // The tests run against the debug build, which is behind the licence check; an
            // optimised assembly without the Default debugging flag counts as release.
            Assert.False(mainform.IsRelease(typeof(mainform).Assembly));
            // The core library is an optimised release build, so this assembly must count as
            // release.
            Assert.True(mainform.IsRelease(typeof(object).Assembly));
        }

        [Fact]
        public void TestListShowsTheRunningTestFirstAndKeepsARenamedLabel()
        {
            DataGridView tests = member<DataGridView>("dgv_testInfo");
            WFSDBUtils db = new WFSDBUtils();
            // The newest ID is read straight from the table to compare with the grid's top row.
            db.executeSelectQuery("select MAX(ID) from test_info", out var reader);
            reader.Read();
            int newest = Convert.ToInt32(reader[0]);
            reader.Close();
            Assert.True(form.Visible);
            // Row 0 must hold the highest ID, so the list is ordered newest first.
            Assert.Equal(newest, Convert.ToInt32(tests.Rows[0].Cells["tid"].Value));

            form.selectedID = newest;
            // The apostrophes check that the label is stored as text and read back unchanged.
            tests.Rows[0].Cells["STName"].Value = "O'Neil's kitchen";
            // Invoked directly with the STName column index and row 0, as an edit of that cell
            // would pass them.
            call("UpdateScanTestName", tests, new DataGridViewCellEventArgs(tests.Columns["STName"].Index, 0));
            db.executeSelectQuery("select label from test_info where ID = " + newest, out reader);
            reader.Read();
            Assert.Equal("O'Neil's kitchen", reader[0].ToString());
            reader.Close();
        }

        [Fact]
        public void ChannelSortsAsNumbersAndCopyTakesTheSelectedRow()
        {
            DataGridView grid = member<DataGridView>("dgv_scannedResults");
            // Copy takes a row as the window's own scan of the WLAN stand-in fills it, with cells left empty.
            string file = Path.GetTempFileName();
            string saved = Environment.GetEnvironmentVariable("WFS_RADIO_FILE");
            Environment.SetEnvironmentVariable("WFS_RADIO_FILE", file);
            try
            {
                File.WriteAllText(file, "[bss]\nssid: Attic\nbssid: 00:14:6C:00:00:01\nrssi: -50\nfrequency: 2412000\nphy: ERP\n" +
                    "[bss]\nssid: Cellar\nbssid: 00:0B:86:00:00:02\nrssi: -70\nfrequency: 5180000\nphy: OFDM\n");
                // Returns null until a scan has added the Cellar row.
                Func<DataGridViewRow> cellar = () => grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => "Cellar".Equals(r.Cells["ssid"].Value));
                // The scan started on load ends first; then one timer tick scans the file.
                BackgroundWorker scan = member<BackgroundWorker>("bw");
                // Up to 400 pumps, about ten seconds, while the worker stays busy.
                for (int i = 0; i < 400 && scan.IsBusy; i++)
                    pump();
                // If the Cellar row has not appeared after about ten seconds, cellar() below
                // returns null and the test fails.
                call("timerwalakaam");
                for (int i = 0; i < 400 && cellar() == null; i++)
                    pump();
                // Only Cellar is selected, so Attic must not appear in the copy.
                grid.ClearSelection();
                cellar().Selected = true;
                // Null sender and arguments, so the handler must work from the grid's selection
                // alone.
                call("CopyGridViewRow", null, null);
                string copied = Clipboard.GetText();
                // The copied line holds the SSID and BSSID joined by a comma and a space.
                Assert.Contains("Cellar, 00:0B:86:00:00:02", copied);
                Assert.DoesNotContain("Attic", copied);
                // The fills that drawing the grid started end before the window closes.
                for (int i = 0; i < 20; i++)
                    pump();
            }
            finally
            {
                // Setting null removes the variable if it was unset before.
                Environment.SetEnvironmentVariable("WFS_RADIO_FILE", saved);
                File.Delete(file);
            }

            // Channel sorts as a number.
            grid.Rows.Clear();
            // As strings these would sort 11, 149, 36 , +1, 6; by their leading number they sort
            // 6, 11, 36, 149, with the extra text after 36 ignored.
            foreach (string channel in new[] { "149", "6", "36 , +1", "11" })
            {
                int i = grid.Rows.Add();
                foreach (DataGridViewCell cell in grid.Rows[i].Cells)
                    cell.Value = "";
                grid.Rows[i].Cells["channel"].Value = channel;
                grid.Rows[i].Cells["ssid"].Value = "net" + channel;
            }
            grid.Sort(grid.Columns["channel"], System.ComponentModel.ListSortDirection.Ascending);
            Assert.Equal(new[] { "6", "11", "36 , +1", "149" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["channel"].Value.ToString()));
        }

        [Fact]
        public void TestListRepaintsWithNoRowSelected()
        {
            // OFF keeps the test list visible, so Refresh really paints it.
            member<ToggleButton_Demo.ToggleButton>("scaneListToggleButton").ToggleState = ToggleButton_Demo.ToggleButton.ToggleButtonState.OFF;
            DataGridView tests = member<DataGridView>("dgv_testInfo");
            // Painting with no row selected must neither throw nor change the selected test.
            int shown = form.selectedID;
            tests.ClearSelection();
            tests.Refresh();
            pump();
            Assert.Equal(shown, form.selectedID);
        }

        [Fact]
        public void ChannelKeyStartsAtOneWhenTheBoxHoldsNoChannel()
        {
            // Digits pass the box's key filter, but this many are no channel number.
            TextBox channel = member<TextBox>("filterChanneltextBox");
            // Eleven digits do not fit in an int, so the box holds no usable channel and the key
            // must reset it to 1.
            channel.Text = "99999999999";
            call("mainform_KeyDown", form, new KeyEventArgs(Keys.C));
            Assert.Equal("1", channel.Text);
        }

        [Fact]
        public void StoredSpeedTestServersServeWhenTheListCannotBeFetched()
        {
            // Stored more than a day ago; the list's address does not answer here.
            WFSDBUtils db = new WFSDBUtils();
            // The table is emptied so the one inserted row is the only stored server.
            db.deleteAllSpeedTestServers();
            db.insertSpeedTestServers(new System.Collections.ArrayList { new TestServer { name = "Stored", ipAddress = "127.0.0.1", updatedDate = 1 } });
            try
            {
                // Both are called in this order before the label is checked.
                call("getSpeedTestServer");
                call("pingToServer");
                Assert.Equal("Stored", member<Label>("speedTestServerName").Text);
            }
            finally
            {
                // Emptied again so the stored row does not reach other tests.
                db.deleteAllSpeedTestServers();
            }
        }

        [Fact]
        public void ToggleHidesAndShowsTheTestList()
        {
            ToggleButton_Demo.ToggleButton toggle = member<ToggleButton_Demo.ToggleButton>("scaneListToggleButton");
            DataGridView tests = member<DataGridView>("dgv_testInfo");
            // Setting ToggleState alone, without a click, must change the list's visibility.
            toggle.ToggleState = ToggleButton_Demo.ToggleButton.ToggleButtonState.OFF;
            Assert.True(tests.Visible);
            toggle.ToggleState = ToggleButton_Demo.ToggleButton.ToggleButtonState.ON;
            Assert.False(tests.Visible);
        }

        [Fact]
        public void AboutShowsTheProgramsVersion()
        {
            using (AboutForm about = new AboutForm())
            {
                about.Show();
                // Find searches child controls too; Single throws unless exactly one label has
                // that name.
                Label version = (Label)about.Controls.Find("labelVersion", true).Single();
                Assert.Equal("Version " + typeof(mainform).Assembly.GetName().Version, version.Text);
            }
        }

        [Fact]
        public void ConnectedNetworksNameComesFromTheAdapter()
        {
            string file = Path.GetTempFileName();
            string saved = Environment.GetEnvironmentVariable("WFS_RADIO_FILE");
            Environment.SetEnvironmentVariable("WFS_RADIO_FILE", file);
            try
            {
                // One block marked as connected, with auth, cipher and ie lines besides the fields
                // of the scan test.
                File.WriteAllText(file, "[bss]\nssid: Attic\nbssid: 00:14:6C:00:00:01\nrssi: -50\nfrequency: 2412000\n" +
                    "auth: RSNA_PSK\ncipher: CCMP\nphy: ERP\nconnected: yes\nie: 00 05 41 74 74 69 63\n");
                // Reads the adapter data and writes the connected SSID into the label.
                call("getNetworkName");
                Label name = member<Label>("labelSpeedTestConnectedNetwork");
                Assert.Equal("Attic", name.Text);

                // With no adapter connected the last name stays.
                File.WriteAllText(file, File.ReadAllText(file).Replace("connected: yes", "connected: no"));
                call("getNetworkName");
                Assert.Equal("Attic", name.Text);
            }
            finally
            {
                Environment.SetEnvironmentVariable("WFS_RADIO_FILE", saved);
                File.Delete(file);
            }
        }

        [Fact]
        public void LogLinesGoToTheLogFileInTheDataFolder()
        {
            // The GUID makes the line unique, so text from earlier runs cannot satisfy the check.
            string line = "log check " + Guid.NewGuid();
            WFSManager.sharedManager().Log(line);
            // FileShare.ReadWrite lets this reader open the file while the logger may still hold
            // it open for writing.
            using (FileStream stream = new FileStream(WFSManager.pathOfLogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
            {
                Assert.Contains(line, reader.ReadToEnd());
            }
        }
    }
}
