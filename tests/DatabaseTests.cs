/*
 * Exercises the program's settings database end to end. Each test gets its own test_info row,
 * created in the constructor and permanently deleted in Dispose, and writes scan rows against that
 * id. Helpers build access points, save one scan pass of them, run single-value queries, and call
 * the grid's private query method by reflection with a filter string. The thread culture is pinned
 * to en-US for the test's lifetime, because times are written and matched as en-US text, and
 * restored afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using WiFiScannerDB;
using Xunit;

namespace WiFiScanner.Tests
{
    /// <summary>
    /// The settings database as the program uses it: scan rows through WFSDBUtils, the grid's
    /// filter query, the Jet statements and a saved session imported again.
    /// </summary>
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// Saved so Dispose can give the thread back the culture it had before the constructor
        /// replaced it.
        /// </summary>
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        private readonly WFSDBUtils wfsdb;
        private readonly int testId;

        public DatabaseTests()
        {
            // Times below are inserted and matched as en-US strings such as 1/5/2024 9:59:00 AM,
            // so the text must be written and read in that culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // The data folder is prepared before the database object is built on it.
            Program.prepareDataFolder();
            wfsdb = new WFSDBUtils();
            wfsdb.saveEntryToDB(5);
            // The new row's id is read back as the largest ID in test_info, right after
            // saveEntryToDB added it.
            testId = Convert.ToInt32(scalar(wfsdb, "select MAX(ID) from test_info"));
        }

        public void Dispose()
        {
            wfsdb.permanentDelete(testId);
            Thread.CurrentThread.CurrentCulture = culture;
        }

        /// <summary>
        /// Runs a select and returns the first column of the first row, or null when there is no
        /// row; the reader is closed before returning.
        /// </summary>
        private static object scalar(WFSDBUtils db, string query)
        {
            db.executeSelectQuery(query, out var reader);
            object value = reader.Read() ? reader[0] : null;
            reader.Close();
            return value;
        }

        /// <summary>
        /// The SSID is built from the BSSID, so each access point gets a distinct name; for example
        /// "A" gives "netA".
        /// </summary>
        private static WirelessAPInfo ap(string bssid, string rssi, string channel, double band, bool connected = false)
        {
            return new WirelessAPInfo { SSID = "net" + bssid, BSSID = bssid, RSSI = rssi, Channel = channel, ChannelBand = band, IsConnected = connected };
        }

        private void scan(params WirelessAPInfo[] aps)
        {
            // One call saves one scan pass for this test's id.
            wfsdb.saveScanResultsToDB(new LinkedList<WirelessAPInfo>(aps), testId);
        }

        /// <summary>
        /// The grid's query for the test with a filter as createFilterQuery writes it.
        /// </summary>
        private List<string> gridBssids(string filter)
        {
            FillGridViews fgv = new FillGridViews();
            fgv.FilterQuery = filter;
            fgv.myConnection = wfsdb.myConnection;
            // getHastTableFromDB is private, so it is found by reflection; its keys are sorted so
            // the assertions don't depend on hashtable order.
            MethodInfo query = typeof(FillGridViews).GetMethod("getHastTableFromDB", BindingFlags.NonPublic | BindingFlags.Instance);
            Hashtable rows = (Hashtable)query.Invoke(fgv, new object[] { testId });
            return rows.Keys.Cast<string>().OrderBy(b => b).ToList();
        }

        [Fact]
        public void ScanKeepsTheNewest13RowsPerBssidInTimeOrder()
        {
            // In en-US text order "10:00 AM" comes before "9:59 AM".
            string[] times = new[] { "1/5/2024 9:59:00 AM" }.Concat(Enumerable.Range(0, 12).Select(m => "1/5/2024 10:" + m.ToString("00") + ":00 AM")).ToArray();
            // Thirteen older rows for BSSID AA are inserted: one at 9:59 and twelve from 10:00 to
            // 10:11. The scan below adds a fourteenth row, one over the thirteen kept.
            foreach (string time in times)
                wfsdb.executeIDQuery("insert into test_scan_info(test_id,bssid,rssi,last_seen,created_date,connected,clients) values('" + testId + "','AA','-50','" + time + "','" + time + "',False,0)");

            scan(ap("AA", "-40", "6", 2.4));

            // The dropped row must be the 9:59 one, which is the oldest in time even though it
            // sorts last as text, so the trim has to order by time.
            Assert.Equal(13L, scalar(wfsdb, "select COUNT(*) from test_scan_info where test_id = '" + testId + "'"));
            Assert.Equal(0L, scalar(wfsdb, "select COUNT(*) from test_scan_info where last_seen = '1/5/2024 9:59:00 AM' and test_id = '" + testId + "'"));
            // With last_seen descending, the first row is the new scan's row, with rssi -40.
            Assert.Equal(-40L, scalar(wfsdb, "select rssi from test_scan_info where test_id = '" + testId + "' order by last_seen DESC"));
        }

        [Fact]
        public void FilterComparesNumbersAndKeepsTheConnectedNetwork()
        {
            // Rssi is passed as text, so the first filter must compare it as a number: -75 and -80
            // are below -70, while -60, -65 and -50 are not.
            scan(ap("A", "-60", "6", 2.4), ap("B", "-75", "11", 2.4), ap("C", "-80", "36", 5), ap("D", "-65", "149", 5), ap("E", "-50", "1", 2.4, true));
            scan(ap("A", "-60", "6", 2.4), ap("B", "-75", "11", 2.4), ap("C", "-80", "36", 5), ap("D", "-65", "149", 5), ap("F", "-55", "1", 2.4, true));

            // The earlier pass's connected row lost its flag: only F is kept by "connected = True".
            Assert.Equal(new[] { "B", "C", "F" }, gridBssids(" rssi < -70 and test_id = 'tester' "));
            // Two conditions joined with OR, each with its own test_id clause. A matches channel
            // 6, C and D match the 5 band, and F is kept as the connected row.
            Assert.Equal(new[] { "A", "C", "D", "F" }, gridBssids(" channel = 6 and test_id = 'tester' OR channel_band = 5  and test_id = 'tester' "));
            // An empty filter returns every BSSID scanned for the test.
            Assert.Equal(new[] { "A", "B", "C", "D", "E", "F" }, gridBssids(""));
        }

        [Fact]
        public void SpeedTestServersAreReplacedWithDeleteStar()
        {
            // The program stamps servers with the time in milliseconds, beyond int range.
            TestServer server = new TestServer { ipAddress = "127.0.0.1", name = "here", updatedDate = mainform.CurrentTimeMillis() };
            // Servers a started program saved in the same data folder go first.
            wfsdb.deleteAllSpeedTestServers();
            // The same server is inserted twice, and the maximum updated time must still be its
            // one stamp.
            wfsdb.insertSpeedTestServers(new ArrayList { server, server });
            // Comparing against the long stamp shows the value comes back without being cut to int
            // range.
            Assert.Equal(server.updatedDate, wfsdb.getMaxUpdateTimeForSpeedTestServers());

            wfsdb.deleteAllSpeedTestServers();

            Assert.Empty(wfsdb.getAllSpeedTestServers());
        }

        [Fact]
        public void SettingsReadsGiveTheSavedValuesAndReleaseTheConnection()
        {
            // The current values are read first and written back in finally, so the shared
            // settings outlive the test.
            string fontSize = wfsdb.getFontSize(), interval = wfsdb.getRepeatInterval();
            wfsdb.saveValues("10", "property_fontSize");
            wfsdb.saveValues("30", "property_repeatInterval");
            try
            {
                // As the Preferences window reads them, one after another on one instance.
                Func<object>[] reads = { () => wfsdb.getFontSize(), () => wfsdb.getRepeatInterval(), () => wfsdb.getCustomeServer(),
                    () => wfsdb.getProperty("property_showhidden"), () => wfsdb.getTestRepeatEnable(), () => wfsdb.getSpeedTestAutomatically() };
                // The first two reads must return the values just saved, as strings.
                Assert.Equal(new object[] { "10", "30" }, reads.Take(2).Select(read => read()));
                // Each read, taken in turn on the same instance, must leave the connection closed
                // again.
                foreach (Func<object> read in reads)
                {
                    read();
                    Assert.Equal(System.Data.ConnectionState.Closed, wfsdb.myConnection.State);
                }
            }
            finally
            {
                wfsdb.saveValues(fontSize, "property_fontSize");
                wfsdb.saveValues(interval, "property_repeatInterval");
            }
        }

        [Fact]
        public void SavedSessionImportsTestsResultsAndSettingsIntoAFreshDatabase()
        {
            // Builds twelve tests, each with one scan row whose BSSID (S0 to S11) and rssi (-60
            // down to -71) identify it. The first of them reuses the constructor's test.
            List<int> ids = new List<int> { testId };
            for (int k = 0; k < 12; k++)
            {
                if (k > 0)
                {
                    wfsdb.saveEntryToDB(5);
                    ids.Add(Convert.ToInt32(scalar(wfsdb, "select MAX(ID) from test_info")));
                }
                wfsdb.saveScanResultsToDB(new LinkedList<WirelessAPInfo>(new[] { ap("S" + k, (-60 - k).ToString(), "36", 5) }), ids[k]);
            }
            wfsdb.saveValues("11", "property_fontSize");
            // Counts every test in the database, not only these twelve, since the whole database
            // is exported.
            object tests = scalar(wfsdb, "select COUNT(*) from test_info");
            string file = Path.Combine(Path.GetTempPath(), "db-" + Guid.NewGuid() + ".wifiscanner");
            // pathOfDB is static, so it is restored in finally and later tests use the original
            // database again.
            string dbPath = WFSDBUtils.pathOfDB;
            string freshPath = Path.Combine(Path.GetTempPath(), "db-" + Guid.NewGuid() + ".mdb");
            try
            {
                new SaveSession { LocationToExport = file }.Backup();
                // Changed after the backup, so a font size of 11 in the fresh database can only
                // come from the import.
                wfsdb.saveValues("8", "property_fontSize");

                // A fresh data folder where the first scan has started: the imported ids shift by one.
                WFSDBUtils.pathOfDB = freshPath;
                Program.prepareDataFolder();
                WFSDBUtils fresh = new WFSDBUtils();
                fresh.saveEntryToDB(5);
                new ImportSession { LocationToImport = file }.Restore();

                int last = Convert.ToInt32(scalar(fresh, "select MAX(ID) from test_info"));
                // The fresh database holds every exported test plus its own one. The last twelve
                // ids are the imported tests in creation order, so id last-11+k holds S k; for k =
                // 0 that is id last-11 with rssi -60.
                Assert.Equal(Convert.ToInt64(tests) + 1, scalar(fresh, "select COUNT(*) from test_info"));
                for (int k = 0; k < 12; k++)
                {
                    string test = "'" + (last - 11 + k) + "'";
                    Assert.Equal(1L, scalar(fresh, "select COUNT(*) from test_scan_info where test_id = " + test));
                    Assert.Equal(-60L - k, scalar(fresh, "select rssi from test_scan_info where bssid = 'S" + k + "' and test_id = " + test));
                }
                Assert.Equal("11", fresh.getFontSize());
            }
            finally
            {
                WFSDBUtils.pathOfDB = dbPath;
                // Removes the tests this test added from the original database.
                ids.ForEach(wfsdb.permanentDelete);
                File.Delete(file);
                File.Delete(freshPath);
            }
        }
    }
}
