/*
 * Fills a WinForms grid with the access points recorded for one scan test and hands the same state
 * to a chart plotter. fillScannedtestResult must run first: it opens the connection, reads the
 * newest row per BSSID through getHastTableFromDB, writes one grid row per access point, and
 * records the connected and selected BSSIDs and the row counts. It also stores the per-BSSID table
 * in distinctBSSID. fillChart then copies these fields into GPlot and draws the graph named by
 * whichgraph. Checkbox states and the selected BSSID survive each refresh through
 * SaveGridViewState, and the grid's sort column and direction survive as well.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;
using WiFiScannerDB;
using System.Data;
using System.Drawing;
using System.Linq;

namespace WiFiScanner
{
    class FillGridViews
    {
        /// <summary>
        /// Replaced in fillScannedtestResult by the connection held by wfsdb, or by a new one if
        /// that is null; getHastTableFromDB and fillChart use whatever is stored here at the time.
        /// </summary>
        public OleDbConnection myConnection = new OleDbConnection();
        WFSDBUtils wfsdb = new WFSDBUtils();
        public GraphPlot GPlot = new GraphPlot();

        WFSManager wfsm = new WFSManager();
        ColorCodesManager ccm = new ColorCodesManager();
        private NetworkInfoUtil netInfoUtil;
        public SaveGridViewState sgvs = new SaveGridViewState();
        /// <summary>
        /// BSSID of the row chosen by the user, refreshed from the grid by saveGridViewState before
        /// every refill and then used to reselect that row.
        /// </summary>
        public string selectedBssid = "";
        public int timeIntervalForTimeRssiGraph = 5;
        /// <summary>
        /// SQL condition fragment appended to the select query; the text test_id = 'tester' inside
        /// it is rewritten to the current test id before use.
        /// </summary>
        public string FilterQuery = "";
        private int lastid;
        /// <summary>
        /// Number of distinct BSSIDs stored for the test, counted without the filter, whereas
        /// filteredRecords counts the rows actually put in the grid.
        /// </summary>
        public int totalRecords;
        public int filteredRecords;
        public DataGridView dgv;
        public string ConnectedBssid = "";
        public int selectedID = 0;
        public Chart commonChart;
        public string selecedTime;
        public bool showBest;
        public bool checkingConnection;
        public WirelessAPInfo selectedWirelessAPInfo;

        private ArrayList ShowThisIDs = new ArrayList();
        private ArrayList listOfBssid = new ArrayList();
        private bool scanningForConnectedBssid;
        private string hidden = "[Hidden]";
        public bool showHidden = true;
        /// <summary>
        /// Newest record per BSSID from the last database read, passed to GPlot by fillChart, so it
        /// is only current after a grid refill.
        /// </summary>
        private Hashtable distinctBSSID = new Hashtable();
        public string selectedFromgraph = "";
        DataTable dtCloned = new DataTable();
        public string whichgraph = "";
        /// <summary>
        /// Grid font size in points, reloaded from the database on each refill and raised to 8 when
        /// smaller.
        /// </summary>
        private int gridFont = 10;

        Dictionary<string, WirelessAPInfo> distinctDict = new Dictionary<string, WirelessAPInfo>();
        /// <summary>
        /// Returns a table keyed by BSSID holding one WirelessAPInfo per access point for the given
        /// test, or an empty table without querying when id is 0. myConnection must already be
        /// open.
        /// </summary>
        private Hashtable getHastTableFromDB(int id)
        {
            Hashtable hashTable = new Hashtable();
            if (id == 0)
            {
                return hashTable;
            }
            string selectQuery = "select * from test_scan_info where test_id = '" + id + "' order by last_seen DESC";
            if (!string.IsNullOrEmpty(FilterQuery))
            {
                // When a filter is set, connected rows of the test are added back through OR; AND
                // binds tighter than OR in SQL, so the connected access point appears even if the
                // filter would exclude it.
                selectQuery = "select * from test_scan_info where test_id = '" + id + "' and " + FilterQuery.Replace("test_id = 'tester'", "test_id = '" + id + "'") +
                    " or connected = True and test_id = '" + id + "' order by last_seen DESC";

            }

            OleDbCommand command = new OleDbCommand(selectQuery, myConnection);
            OleDbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {


                WirelessAPInfo API = new WirelessAPInfo();
                API.BSSID = reader["bssid"].ToString();
                API.SSID = reader["ssid"].ToString();
                API.Channel = reader["channel"].ToString();
                API.ChannelOffset = reader["channel_offset"].ToString();
                API.ChannelWidth = reader["channel_width"].ToString();
                API.Radio = reader["radio"].ToString();
                API.RSSI = reader["rssi"].ToString();
                API.Authentication = reader["authentication"].ToString();
                API.IBSS = reader["ibss"].ToString();
                API.NumberOfStreams = reader["number_of_streams"].ToString();
                API.MaxDataRate = reader["maxdatarates"].ToString();
                API.ieData = reader["iedata"].ToString();
                API.CountryCode = reader["CC"].ToString();
                API.IsConnected = Convert.ToBoolean(reader["connected"]);
                API.VendorOUI = reader["oui"].ToString();
                API.ChannelBand = Convert.ToDouble(reader["channel_band"]);
                API.WPS = reader["wps"].ToString();
                API.LastSeen = reader["last_seen"].ToString();
                API.ID = Convert.ToInt32(reader["ID"]);
                API.TestID = reader["test_id"].ToString();
                API.DeviceName = reader["devicename"].ToString();
                API.ProtectionMode = reader["protectionMode"].ToString();
                API.ChannelUtilization = reader["channelUtilization"].ToString();
                API.R80211r = reader["r80211r"].ToString();
                API.ConnectedClients = Convert.ToInt32(reader["clients"]);

                // Rows arrive newest first by last_seen, so keeping only the first row per BSSID
                // keeps its most recent reading and drops older duplicates.
                if (!hashTable.Contains(reader["bssid"]))
                {
                    hashTable.Add(reader["bssid"], API);
                }


            }
            reader.Close();
            try
            {
                distinctBSSID = hashTable;
            }
            catch (Exception)
            {

            }
            return hashTable;
        }

        /// <summary>
        /// Must run before the grid rows are cleared, because SaveGridView reads checkbox and
        /// selection state from the rows still on screen.
        /// </summary>
        public void saveGridViewState()
        {
            selectedBssid = sgvs.SaveGridView(dgv);
        }
        /// <summary>
        /// Rebuilds the grid for selectedID and updates ConnectedBssid, selectedWirelessAPInfo,
        /// selecedTime, totalRecords and filteredRecords. Errors are logged and rethrown, and the
        /// database connection is released in every case.
        /// </summary>
        public void fillScannedtestResult()
        {
            try
            {
                string gridFontStr = wfsdb.getFontSize();
                gridFont = Convert.ToInt32(gridFontStr);
                if (gridFont < 8)
                    gridFont = 8;
                ConnectedBssid = "";
                ShowThisIDs.Clear();
                GPlot.listofBssid.Clear();
                myConnection = wfsdb.myConnection;

                // The chart is cleared here so no series from the previous test remains until
                // fillChart draws again.
                commonChart.Series.Clear();
                if (myConnection == null)
                {
                    myConnection = new OleDbConnection(wfsdb.dbConnection);
                }

                if (myConnection.State == ConnectionState.Closed)
                {
                    myConnection.Open();
                }
                saveGridViewState();

                // The sort column and direction are read before Rows.Clear so they can be
                // reapplied after the rows are rebuilt.
                SortOrder order = SortOrder.Ascending;
                DataGridViewColumn SortedColumn = null;
                try
                {
                    SortedColumn = dgv.SortedColumn;
                    order = dgv.SortOrder;

                }
                catch
                {
                }
                dgv.Rows.Clear();
                // Depends on myConnection being open from the steps above.
                Hashtable hashtable = getHastTableFromDB(selectedID);
                int i = 0;
                foreach (WirelessAPInfo wapi in hashtable.Values)
                {

                    // Hidden networks are skipped only when showHidden is false; the SSID match
                    // ignores case.
                    if (showHidden == true || !wapi.SSID.Equals("[Hidden]", StringComparison.OrdinalIgnoreCase))
                    {

                        string maxDataStr = wapi.MaxDataRate;
                        if (!string.IsNullOrEmpty(maxDataStr))
                        {
                            maxDataStr = maxDataStr + (" Mbps");
                        }
                        string channelOffset = wapi.ChannelOffset;
                        // Builds the channel text from the offset: channel 36 with offset -1 gives
                        // 36 , -1, offset 0 gives 36, offset 1 gives 36 , +1, and an empty offset
                        // gives 36.
                        if (!string.IsNullOrEmpty(channelOffset))
                        {
                            if (channelOffset.Contains('-'))
                            {
                                channelOffset = wapi.Channel + " , " + channelOffset;
                            }

                            else if (channelOffset.Equals("0"))
                            {
                                channelOffset = wapi.Channel;
                            }

                            else
                            {
                                channelOffset = wapi.Channel + " , +" + channelOffset;
                            }
                        }
                        else
                        {
                            channelOffset = wapi.Channel;
                        }

                        // Counts only rows that pass the hidden check, so i ends up as
                        // filteredRecords.
                        i = i + 1;
                        GPlot.listofBssid.Add(wapi.BSSID);
                        // If more than one row is marked connected, the last one read wins.
                        if (wapi.IsConnected)
                        {
                            ConnectedBssid = wapi.BSSID;
                        }

                        dgv.Rows.Add(1);
                        DataGridViewRow row = dgv.Rows[dgv.Rows.Count - 1];
                        row.DefaultCellStyle.Font = new Font(dgv.Font.FontFamily, gridFont, FontStyle.Regular);
                        row.DefaultCellStyle.ForeColor = Color.Black;

                        row.Cells["id"].Value = wapi.ID;
                        row.Cells["test_id"].Value = wapi.TestID;
                        row.Cells["checkbox"].Value = sgvs.UpdateGridViewTopreviousState(wapi.BSSID);
                        row.Cells["ssid"].Value = wapi.SSID;
                        row.Cells["bssid"].Value = wapi.BSSID;
                        row.Cells["vendorOui"].Value = wapi.VendorOUI;
                        row.Cells["wps"].Value = wapi.WPS;
                        row.Cells["channel"].Value = channelOffset;

                        double channelBand = wapi.ChannelBand;
                        string bandStr = "";
                        // Any band value above 2.4, for example 5.0, is shown as 5 GHz; 2.4 and
                        // below is shown as 2.4 GHz.
                        if (channelBand > 2.4)
                        {
                            bandStr = "5";
                        }
                        else
                        {
                            bandStr = "2.4";
                        }

                        row.Cells["channelBand"].Value = bandStr + " GHz";

                        string r80211r = wapi.R80211r;
                        if (string.IsNullOrEmpty(r80211r))
                        {
                            r80211r = "N/A";
                        }
                        row.Cells["r80211r"].Value = r80211r;


                        string protectionMode = wapi.ProtectionMode;
                        if (string.IsNullOrEmpty(protectionMode))
                        {
                            protectionMode = "N/A";
                        }
                        row.Cells["protectionMode"].Value = protectionMode;


                        string channelUtil = wapi.ChannelUtilization;
                        // A utilization of -1 or an empty value is shown as N/A; otherwise a %
                        // sign is added, so 37 becomes 37%.
                        if (string.IsNullOrEmpty(channelUtil) || "-1".Equals(channelUtil))
                        {
                            channelUtil = "N/A";
                        }
                        else
                        {
                            channelUtil = channelUtil + "%";
                        }
                        row.Cells["channelUtilization"].Value = channelUtil;



                        row.Cells["apName"].Value = wapi.DeviceName;
                        row.Cells["channel_width"].Value = wapi.ChannelWidth + " MHz";
                        row.Cells["phy_mode"].Value = wapi.Radio;
                        row.Cells["signal"].Value = wapi.RSSI;
                        row.Cells["security"].Value = wapi.Authentication;
                        row.Cells["ad_hoc"].Value = wapi.IBSS;
                        row.Cells["streams"].Value = wapi.NumberOfStreams;
                        row.Cells["max_rates"].Value = maxDataStr;
                        row.Cells["iedata"].Value = wapi.ieData;
                        row.Cells["country_code"].Value = wapi.CountryCode;
                        row.Cells["isConnect"].Value = wapi.IsConnected.ToString();
                        // Shows the time since last_seen as text such as 3 minutes ago; the color
                        // pass below parses this text again.
                        row.Cells["lastseen"].Value = RelativeDate(Convert.ToDateTime(wapi.LastSeen));

                        // For the selected access point, the time of day of its last reading is
                        // stored without zero padding, for example 9:5:7, along with its full
                        // record.
                        if (selectedBssid.Equals(wapi.BSSID, StringComparison.OrdinalIgnoreCase))
                        {
                            DateTime date = Convert.ToDateTime(wapi.LastSeen);
                            selecedTime = date.Hour + ":" + date.Minute + ":" + date.Second;
                            selectedWirelessAPInfo = wapi;
                        }


                        // The client count is shown only when a device name was recorded;
                        // otherwise N/A is shown.
                        if (!string.IsNullOrEmpty(wapi.DeviceName))
                        {
                            row.Cells["clients"].Value = wapi.ConnectedClients;
                        }
                        else
                        {
                            row.Cells["clients"].Value = "N/A";
                        }

                        row.Cells["checkbox"].Value = sgvs.UpdateGridViewTopreviousState(row.Cells["bssid"].Value.ToString());
                    }

                }

                try
                {
                    // Sorting is reapplied only if the grid was sorted before the refill; the
                    // selection is cleared after sorting.
                    if (SortedColumn != null)
                    {
                        if (order == SortOrder.Ascending)
                        {
                            dgv.Sort(SortedColumn, ListSortDirection.Ascending);
                        }
                        else if (order == SortOrder.Descending)
                        {
                            dgv.Sort(SortedColumn, ListSortDirection.Descending);
                        }
                        dgv.ClearSelection();
                    }
                }
                catch
                {
                }

                // Second pass over the finished rows: grays stale entries, marks the selected and
                // connected rows, and colors the checkbox cell per BSSID and channel.
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    Regex number = new Regex(@"\d+");

                    Match match = number.Match(row.Cells["lastseen"].Value.ToString());

                    if (match.Success)
                    {

                        // Rows seen less than 3 minutes ago stay black and older ones turn gray.
                        // 45 seconds ago and 1 minute ago stay black; 3 minutes ago and 2 hours
                        // ago turn gray. Text without a digit, such as now, stays black.
                        if (row.Cells["lastseen"].Value.ToString().Contains("minute") || row.Cells["lastseen"].Value.ToString().Contains("seconds"))
                        {
                            if (Convert.ToInt32(match.Value) >= 3 && row.Cells["lastseen"].Value.ToString().Contains("minute"))
                            {
                                row.DefaultCellStyle.ForeColor = Color.Gray;
                            }
                            else
                            {
                                row.DefaultCellStyle.ForeColor = Color.Black;
                            }
                        }
                        else
                        {
                            row.DefaultCellStyle.ForeColor = Color.Gray;
                        }

                    }
                    else
                    {
                        row.DefaultCellStyle.ForeColor = Color.Black;
                    }


                    // This compare is case sensitive, unlike the match used above to pick
                    // selectedWirelessAPInfo.
                    if (selectedBssid.Equals(row.Cells["bssid"].Value.ToString()))
                    {
                        row.Selected = true;
                    }
                    else
                    {
                        row.Selected = false;
                    }

                    // The connected access point is drawn with an amber background and a bold font
                    // at the grid font size.
                    if (ConnectedBssid.Equals(row.Cells["bssid"].Value.ToString()))
                    {
                        row.DefaultCellStyle.BackColor = Color.FromArgb(248, 203, 96);
                        row.DefaultCellStyle.Font = new Font(dgv.Font.FontFamily, gridFont, FontStyle.Bold);
                    }


                    // Only the channel number before the comma is used for the color lookup, so 36
                    // , +1 becomes the text before the comma, trailing space included.
                    string chann = row.Cells["channel"].Value.ToString();
                    if (row.Cells["channel"].Value.ToString().Contains(","))
                    {
                        chann = row.Cells["channel"].Value.ToString().Remove(row.Cells["channel"].Value.ToString().IndexOf(","));
                    }

                    row.Cells["checkbox"].Style.BackColor = wfsm.getColor(ColorCodesManager.getColorCodeManager().getColorCode(row.Cells["bssid"].Value.ToString(), chann));
                    row.Cells["checkbox"].Style.SelectionBackColor = wfsm.getColor(ColorCodesManager.getColorCodeManager().getColorCode(row.Cells["bssid"].Value.ToString(), chann));
                }
                totalRecords = 0;
                // Each group returned is one distinct BSSID, so counting the rows gives the number
                // of access points in the test, whatever the filter or hidden setting.
                string query = "select COUNT(*) from test_scan_info where test_id = '" + selectedID + "' group by bssid";
                OleDbCommand command = new OleDbCommand(query, myConnection);
                OleDbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    totalRecords++;
                }
                reader.Close();
                filteredRecords = i;
                ShowThisIDs.TrimToSize();
                listOfBssid.TrimToSize();

            }
            catch (Exception exceps)
            {
                wfsm.Log("Error at FillGridView - In Method fillscannedtestresult :" + exceps.Message);
                throw exceps;
            }
            finally
            {
                wfsdb.ReleaseDBConnection();
            }

        }

        /// <summary>
        /// Turns a timestamp into text such as 5 minutes ago by finding the first threshold, in
        /// seconds, that the elapsed time is below. This depends on the keys being visited in the
        /// order they were added.
        /// </summary>
        public static string RelativeDate(DateTime theDate)
        {
            Dictionary<long, string> thresholds = new Dictionary<long, string>();
            int minute = 60;
            int hour = 60 * minute;
            int day = 24 * hour;
            thresholds.Add(1, "now");
            thresholds.Add(60, "{0} seconds ago");
            thresholds.Add(minute * 2, "1 minute ago");
            thresholds.Add(45 * minute, "{0} minutes ago");
            thresholds.Add(120 * minute, "1 hour ago");
            thresholds.Add(day, "{0} hours ago");
            thresholds.Add(day * 2, "1 day ago");
            thresholds.Add(day * 30, "{0} days ago");
            thresholds.Add(day * 365, "{0} months ago");
            thresholds.Add(long.MaxValue, "{0} years ago");
            // Elapsed whole seconds; a timestamp in the future gives a negative value and
            // therefore now.
            long SecondsAgo = (DateTime.Now.Ticks - theDate.Ticks) / TimeSpan.TicksPerSecond;

            foreach (long threshold in thresholds.Keys)
            {
                if (SecondsAgo < threshold)
                {
                    TimeSpan t = new TimeSpan(DateTime.Now.Ticks - theDate.Ticks);
                    // The number filled in is the largest nonzero unit among years, months, days,
                    // hours, minutes and seconds. 90 seconds falls under 120 and gives 1 minute
                    // ago; 600 seconds falls under 2700 and gives 10 minutes ago; 10800 seconds
                    // falls under 86400 and gives 3 hours ago.
                    return string.Format(thresholds[threshold], (t.Days >= 365 ? t.Days / 365 : t.Days >= 30 ? t.Days / 30 : t.Days > 0 ? t.Days : t.Hours > 0 ? t.Hours : t.Minutes > 0 ? t.Minutes : t.Seconds > 0 ? t.Seconds : 0).ToString());
                }
            }

            return "";
        }

        /// <summary>
        /// Copies the grid state, including distinctBSSID, connection and selection, into GPlot and
        /// then draws the graph named by whichgraph. Any other value draws nothing. Errors are
        /// logged and not rethrown.
        /// </summary>
        public void fillChart()
        {
            try
            {

                GPlot.DistinctBSSID = distinctBSSID;
                GPlot.sgvs = sgvs;
                GPlot.timeIntervalForTimerssi = timeIntervalForTimeRssiGraph;
                GPlot.FilterQuery = FilterQuery;
                GPlot.connectedBssid = ConnectedBssid;
                GPlot.selectedBSSID = selectedBssid;
                GPlot.showHidden = showHidden;
                GPlot.myConnection = myConnection;
                GPlot.selectedFromgraph = selectedFromgraph;
                if (whichgraph == "rssi")
                {
                    GPlot.maintainRSSIlist();
                }
                else if (whichgraph == "2.4")
                {
                    // Both band charts are drawn either way; only which one is drawn first depends
                    // on the band chosen.
                    GPlot.fillChart24ghz();
                    GPlot.fillChart5GHz();

                }
                else if (whichgraph == "5")
                {
                    GPlot.fillChart5GHz();
                    GPlot.fillChart24ghz();

                }
                else if (whichgraph == "signal")
                {
                    GPlot.selectSignalRankGraph();

                }
            }
            catch (Exception e)
            {

                wfsm.Log("Error at FillGridView - In Method fillchart :" + e.Message);
            }
        }

        public void fillSignalGraph()
        {
        }

        private void GetConnectedBssid()
        {

            // The flag stops a second call from starting a new lookup while one is still running.
            if (!scanningForConnectedBssid)
            {
                scanningForConnectedBssid = true;

                NetworkInformation netInfo = new NetworkInformation();
                netInfoUtil = netInfo.getNetworkInformation();

                scanningForConnectedBssid = false;
            }
        }
    }
}
