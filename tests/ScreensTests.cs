/*
 * Drives the two windows by finding their controls by name. The preferences test saves changed
 * settings and reads them back through WFSDBUtils getters and through a newly opened dialog. Its
 * finally block then saves a dialog opened before the changes, which puts the old settings back.
 * The samples test writes rows under random test ids, shows the window for one id and BSSID, and
 * checks which rows appear, their order and a refresh.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using WiFiScannerDB;
using Xunit;

namespace WiFiScanner.Tests
{
    /// <summary>
    /// The preferences dialog and the samples window, against the program's own database.
    /// </summary>
    public class ScreensTests
    {
        public ScreensTests()
        {
            // xUnit builds a new instance for each test, so the data folder is prepared before
            // every test.
            Program.prepareDataFolder();
        }

        private static T find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; [0] throws when the name is absent, and the cast fails
            // on a control of another type.
            return (T)form.Controls.Find(name, true)[0];
        }

        private static PreferencesForm openPreferences()
        {
            PreferencesForm p = new PreferencesForm();
            // Assigned before Show, which raises the form's Load event.
            p.wfsdb = new WFSDBUtils();
            p.Show();
            return p;
        }

        [Fact]
        public void SavedPreferencesAreWhatTheMainWindowReadsAndSurviveReopening()
        {
            // Opened first and never changed, so it holds the settings as they were; the finally
            // block saves it to restore them.
            PreferencesForm original = openPreferences();
            PreferencesForm p = openPreferences();
            try
            {
                // Each checkbox is flipped from its loaded state, so the save is a real change
                // whatever was stored.
                bool hidden = !find<CheckBox>(p, "chkShowHidden").Checked;
                bool signal = !find<CheckBox>(p, "chkShowSignal").Checked;
                bool avgDown = !find<CheckBox>(p, "chkAvgDownloadLine").Checked;
                find<ComboBox>(p, "comboFontSize").SelectedItem = "14";
                find<CheckBox>(p, "chkShowHidden").Checked = hidden;
                find<CheckBox>(p, "chkShowSignal").Checked = signal;
                find<CheckBox>(p, "chkAvgDownloadLine").Checked = avgDown;
                find<CheckBox>(p, "chkRepeatSpeedTest").Checked = true;
                find<NumericUpDown>(p, "numRepeatInterval").Value = 45;
                find<TextBox>(p, "txtCustomServer").Text = "http://localhost/speedtest/512MB.zip";
                // Save writes the settings and closes the shown dialog, which disposes it.
                find<Button>(p, "btnSave").PerformClick();
                Assert.True(p.IsDisposed);

                // The reading paths of the main window, its grid, its graphs and its speed chart.
                WFSDBUtils db = new WFSDBUtils();
                Assert.Equal("14", db.getFontSize());
                // showhidden and showSignal are expected among the selected properties exactly
                // when their boxes were ticked.
                Assert.Equal(hidden, db.getPropertySelected().Contains("showhidden"));
                Assert.Equal(signal, db.getPropertySelected().Contains("showSignal"));
                Assert.Equal(avgDown, db.getProperty("property_showAvgDownloadLine"));
                // Compared without regard to case, so "True" and "true" both pass.
                Assert.True("true".Equals(db.getTestRepeatEnable(), StringComparison.OrdinalIgnoreCase));
                Assert.Equal("45", db.getRepeatInterval());
                Assert.Equal("http://localhost/speedtest/512MB.zip", db.getCustomeServer());
                db.ReleaseDBConnection();

                PreferencesForm again = openPreferences();
                // A new dialog loads what was saved: the font size as combo text, the interval as
                // a numeric value.
                Assert.Equal("14", find<ComboBox>(again, "comboFontSize").Text);
                Assert.Equal(hidden, find<CheckBox>(again, "chkShowHidden").Checked);
                Assert.Equal(45, find<NumericUpDown>(again, "numRepeatInterval").Value);
                again.Close();
            }
            finally
            {
                // Runs even when an assertion fails, writing back the values original loaded
                // before any change.
                original.savePreferences();
                original.Close();
            }
        }

        private static void scan(WFSDBUtils db, int testId, string bssid, string rssi)
        {
            // Only SSID, BSSID, RSSI and a fixed channel 6 are set.
            WirelessAPInfo ap = new WirelessAPInfo();
            ap.SSID = "ScreensNet";
            ap.BSSID = bssid;
            ap.RSSI = rssi;
            ap.Channel = "6";
            LinkedList<WirelessAPInfo> list = new LinkedList<WirelessAPInfo>();
            list.AddLast(ap);
            db.saveScanResultsToDB(list, testId);
        }

        private static List<string> column(DataGridView dgv, string name)
        {
            // A cell whose Value is null makes ToString throw.
            List<string> values = new List<string>();
            foreach (DataGridViewRow row in dgv.Rows)
                values.Add(row.Cells[name].Value.ToString());
            return values;
        }

        [Fact]
        public void SamplesWindowListsTheBssidsRowsNewestFirstAndRefreshesAfterAScan()
        {
            // Falls between 900000 and 989999; testId + 1 is a second id whose rows must stay out
            // of the window.
            int testId = 900000 + new Random().Next(90000);
            WFSDBUtils db = new WFSDBUtils();
            SampleWindowForm smp = new SampleWindowForm();
            try
            {
                // BSSID 01 reads -70, BSSID 02 -40, then 01 reads -60 after the pause, and 01
                // reads -30 under the other id.
                scan(db, testId, "AA:BB:CC:00:00:01", "-70");
                scan(db, testId, "AA:BB:CC:00:00:02", "-40");
                // Puts more than a second between BSSID 01's two readings, so newest-first has a
                // clear order.
                Thread.Sleep(1100);
                scan(db, testId, "AA:BB:CC:00:00:01", "-60");
                scan(db, testId + 1, "AA:BB:CC:00:00:01", "-30");

                smp.ssid = "ScreensNet";
                smp.bssids = "AA:BB:CC:00:00:01";
                smp.id = testId;
                smp.Show();
                DataGridView dgv = find<DataGridView>(smp, "dgv_Samples");
                // Newest first: -60, then -70. The -30 row under testId + 1 and BSSID 02's row are
                // both left out.
                Assert.Equal(new List<string> { "-60", "-70" }, column(dgv, "rssi"));
                Assert.DoesNotContain("AA:BB:CC:00:00:02", column(dgv, "bssid"));

                // What the main window does after each scan while the window is open.
                Thread.Sleep(1100);
                scan(db, testId, "AA:BB:CC:00:00:01", "-50");
                smp.filldgv();
                // The new -50 reading comes first.
                Assert.Equal(new List<string> { "-50", "-60", "-70" }, column(dgv, "rssi"));
            }
            finally
            {
                smp.Close();
                // Both ids are removed even when an assertion fails.
                db.permanentDelete(testId);
                db.permanentDelete(testId + 1);
            }
        }
    }
}
