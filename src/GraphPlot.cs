/*
 * Draws Wi-Fi scan results onto Windows Forms charts in four views. Three of them (2.4 GHz
 * spectrum, 5 GHz spectrum and signal rank) are built from the access points in DistinctBSSID; the
 * fourth, RSSI over time, is read from the test_scan_info table for the test id. Each view clears
 * its chart, adds one series per BSSID and takes visibility from the saved grid state in sgvs. It
 * then applies the selected-BSSID highlight, runs InCaseOffilter to disable series not named in
 * listofBssid, adds an enabled baseline series and sets the axes. The 2.4 GHz, time and rank views
 * all redraw chart1, so whichever ran last owns it. sgvs and the target chart must be assigned
 * before any view is drawn, and every view logs and rethrows any exception it hits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Windows.Forms.DataVisualization.Charting;
using WiFiScannerDB;
using System.Data;
using System.Drawing;

namespace WiFiScanner
{
    class GraphPlot
    {
        /// <summary>
        /// Supplies the saved per-series visibility through UpdateGridViewTopreviousState and the
        /// selectedBssid used for highlighting; every drawing method dereferences it, so it must be
        /// set before any of them runs.
        /// </summary>
        public SaveGridViewState sgvs;

        /// <summary>
        /// Shared by the 2.4 GHz, RSSI-over-time and signal-rank views; each of them clears the
        /// series and legends before drawing.
        /// </summary>
        public Chart chart1;
        /// <summary>
        /// Target of fillChart5GHz only.
        /// </summary>
        public Chart chart5ghz;

        /// <summary>
        /// Created without a connection string; maintainRSSIlist builds one from wfsdb.dbConnection
        /// only when this field is null, and otherwise just opens whatever connection is here when
        /// it is closed.
        /// </summary>
        public OleDbConnection myConnection = new OleDbConnection();

        /// <summary>
        /// Test id bound, converted to a string, into both queries in maintainRSSIlist.
        /// </summary>
        public int id;

        /// <summary>
        /// Scratch values overwritten for every AP drawn on the 2.4 GHz chart: x1 is the
        /// rising-edge x, x2 the midpoint x and y the RSSI; makeSelectedBssidHighlight copies them
        /// into the selected fields when the current series is the selected one.
        /// </summary>
        public double x1, x2, y;
        /// <summary>
        /// Hold the plateau geometry of the selected 2.4 GHz AP after fillChart24ghz; they keep
        /// their previous values when no series matches the selection.
        /// </summary>
        public double selectedX1 = 0;
        public double selectedX2 = 0;
        public double SelectedY = 0;

        /// <summary>
        /// The 5 GHz counterparts of x1, x2 and y, overwritten per AP in fillChart5GHz and copied
        /// by makeSelectedBssidHighlight5Ghz.
        /// </summary>
        public double x15GHz, x25GHz, y5GHz;
        public double selectedX15GHz = 0;
        public double selectedX25GHz = 0;
        public double SelectedY5GHz = 0;

        /// <summary>
        /// Seconds between consecutive samples on the time chart; each kept row advances x by this
        /// amount and the X axis spans 12 steps, 0 to 60 with the default of 5.
        /// </summary>
        public int timeIntervalForTimerssi = 5;

        WFSDBUtils wfsdb = new WFSDBUtils();

        public string FilterQuery = "";

        WFSManager wfsm = new WFSManager();

        /// <summary>
        /// Replaced with a new list for each BSSID in maintainRSSIlist; holds one GraphPoint per
        /// plotted sample, in the same order as the series points.
        /// </summary>
        public ArrayList rssiTimeList;
        /// <summary>
        /// Refers to the rssiTimeList of the selected BSSID; because rssiTimeList is replaced per
        /// BSSID, this reference keeps the selected samples after the loop moves on.
        /// </summary>
        public ArrayList selectedRssiTimeList;

        /// <summary>
        /// Appended to the time chart's BSSID list when the database did not return it, so the
        /// connected AP gets a series even with no stored rows.
        /// </summary>
        public string connectedBssid = "";

        public ArrayList showThisIDs = new ArrayList();
        /// <summary>
        /// Names of the series InCaseOffilter may leave visible; any series whose name is absent is
        /// disabled, so an empty list hides every AP series.
        /// </summary>
        public ArrayList listofBssid = new ArrayList();

        /// <summary>
        /// 5 GHz channel numbers that receive axis labels; filled once in the constructor.
        /// </summary>
        private ArrayList listOfChannels = new ArrayList();

        /// <summary>
        /// Recomputed on each maintainRSSIlist call; when true the selected BSSID's time-series
        /// points are labelled with their RSSI.
        /// </summary>
        private bool showSignalFlag;

        /// <summary>
        /// Rank chart colours: selectedFromgraph turns a column light gray and selectedBSSID turns
        /// it blue, neither applying to the connected AP.
        /// </summary>
        public string selectedBSSID = "";
        public string selectedFromgraph = "";

        /// <summary>
        /// When false, APs or rows whose SSID equals "[Hidden]", ignoring case, get no points in
        /// any view.
        /// </summary>
        public bool showHidden = true;

        public GraphPlot()
        {
            // Lists 28 channels from 34 to 165; fillChart5GHz places each label at 5000 + 5 ×
            // channel MHz, so 34 sits at 5170 and 165 at 5825, all inside the 5150 to 5850 axis.
            listOfChannels.Add(34);
            listOfChannels.Add(36);
            listOfChannels.Add(38);
            listOfChannels.Add(40);
            listOfChannels.Add(42);
            listOfChannels.Add(44);
            listOfChannels.Add(46);
            listOfChannels.Add(48);
            listOfChannels.Add(52);
            listOfChannels.Add(56);
            listOfChannels.Add(60);
            listOfChannels.Add(64);
            listOfChannels.Add(100);
            listOfChannels.Add(104);
            listOfChannels.Add(108);
            listOfChannels.Add(112);
            listOfChannels.Add(116);
            listOfChannels.Add(120);
            listOfChannels.Add(124);
            listOfChannels.Add(128);
            listOfChannels.Add(132);
            listOfChannels.Add(136);
            listOfChannels.Add(140);
            listOfChannels.Add(149);
            listOfChannels.Add(153);
            listOfChannels.Add(157);
            listOfChannels.Add(161);
            listOfChannels.Add(165);
            listOfChannels.TrimToSize();
        }

        /// <summary>
        /// Source for the 2.4 GHz, 5 GHz and rank views; every value is cast to WirelessAPInfo, and
        /// since each BSSID becomes a series name, two values sharing a BSSID would make Series.Add
        /// throw.
        /// </summary>
        public System.Collections.Hashtable DistinctBSSID = new System.Collections.Hashtable();


        /// <summary>
        /// Draws each AP as a five-point trapezoid on a frequency axis: floor at -100 dBm, rising
        /// edge at RSSI, labelled midpoint, falling edge, then floor again, with x positions from
        /// dataCalculationForTwoPointFourGH indices 0 to 3.
        /// </summary>
        public void fillChart24ghz()
        {

            try
            {
                chart1.ResetAutoValues();
                chart1.Legends.Clear();
                chart1.Series.Clear();

                foreach (WirelessAPInfo ap in DistinctBSSID.Values)
                {
                    // The series is added before the hidden check, so when showHidden is false a
                    // hidden AP still leaves an empty series named by its BSSID.
                    Series ser = chart1.Series.Add(ap.BSSID);
                    if (showHidden || !ap.SSID.Equals("[Hidden]", StringComparison.OrdinalIgnoreCase))
                    {
                        ser.Name = ap.BSSID;
                        double[] channelsetup = new double[2];

                        try
                        {
                            channelsetup[0] = Convert.ToDouble(ap.Channel);
                        }
                        catch
                        {
                            channelsetup[0] = 0.0;
                        }

                        if (!String.IsNullOrEmpty(ap.ChannelOffset))
                        {
                            channelsetup[1] = Convert.ToDouble(ap.ChannelOffset);
                        }

                        double startx = 0.0;
                        double endx = 0.0;


                        // Colour comes from the shared ColorCodesManager keyed on BSSID and
                        // channel, the same lookup the time view uses for each row.
                        ser.Color = wfsm.getColor(ColorCodesManager.getColorCodeManager().getColorCode(ap.BSSID, ap.Channel));

                        ser.YAxisType = AxisType.Primary;
                        ser.XValueType = ChartValueType.Double;
                        ser.IsXValueIndexed = false;

                        // Index 0 gives the x where the trace leaves the -100 floor.
                        startx = wfsm.dataCalculationForTwoPointFourGH(ap.Channel, ap.ChannelOffset, ap.ChannelWidth, 0);

                        ser.Points.AddXY(startx, -100);

                        startx = wfsm.dataCalculationForTwoPointFourGH(ap.Channel, ap.ChannelOffset, ap.ChannelWidth, 1);

                        ser.Points.AddXY(startx, Convert.ToDouble(ap.RSSI));
                        // x1 and y must be stored before makeSelectedBssidHighlight runs, because
                        // it copies whatever the most recently drawn AP left in these fields.
                        x1 = startx;
                        y = Convert.ToDouble(ap.RSSI);
                        endx = wfsm.dataCalculationForTwoPointFourGH(ap.Channel, ap.ChannelOffset, ap.ChannelWidth, 2);

                        // Midpoint between the index 1 and index 2 positions: with 2427 and 2447
                        // it lands at 2437; as the third point, Points[2], it carries the SSID
                        // label.
                        ser.Points.AddXY(startx + (endx - startx) / 2, Convert.ToDouble(ap.RSSI));
                        x2 = startx + (endx - startx) / 2;
                        ser.Points[2].Label = ap.SSID;

                        ser.Points.AddXY(endx, Convert.ToDouble(ap.RSSI));


                        // Index 3 brings the trace back down to -100, closing the trapezoid.
                        endx = wfsm.dataCalculationForTwoPointFourGH(ap.Channel, ap.ChannelOffset, ap.ChannelWidth, 3);
                        ser.Points.AddXY(endx, -100);

                        ser.ChartType = SeriesChartType.Line;
                        ser.BorderWidth = 2;
                        ser.AxisLabel = ap.SSID;
                        ser.LabelForeColor = ser.Color;
                        ser.SmartLabelStyle.AllowOutsidePlotArea = LabelOutsidePlotAreaStyle.No;
                        ser.SmartLabelStyle.Enabled = true;
                        ser.SmartLabelStyle.MovingDirection = LabelAlignmentStyles.Bottom;
                        ser.MarkerStyle = MarkerStyle.Circle;
                        ser.MarkerSize = 1;
                        // Visibility starts from the saved grid state; the highlight below may
                        // restyle the series, and InCaseOffilter later sets Enabled again.
                        ser.Enabled = sgvs.UpdateGridViewTopreviousState(ser.Name);

                        makeSelectedBssidHighlight(ser);
                    }

                }

                // Runs after all AP series exist and before the baseline is added, so the filter
                // never touches the baseline.
                InCaseOffilter(chart1);

                // A single enabled point at 2450, -100 keeps one enabled series in the chart even
                // when every AP series is off.
                Series ser1 = chart1.Series.Add("baseline");
                ser1.Points.AddXY(2450, -100);
                ser1.Enabled = true;
                foreach (ChartArea ca in chart1.ChartAreas)
                {

                    ca.AxisX.IntervalType = DateTimeIntervalType.Number;
                    ca.AxisX.Interval = 10;
                    ca.AxisX.Maximum = 2500;
                    ca.AxisX.Minimum = 2400;
                    // Each channel label spans one MHz ending at its centre frequency and draws a
                    // gridline; channels 1 to 13 are 5 MHz apart starting at 2412, and 14 stands
                    // alone at 2484.
                    ca.AxisX.CustomLabels.Add(2412 - 1, 2412, "1", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    ca.AxisX.CustomLabels.Add(2417 - 1, 2417, "2", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    ca.AxisX.CustomLabels.Add(2422 - 1, 2422, "3", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    ca.AxisX.CustomLabels.Add(2427 - 1, 2427, "4", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    ca.AxisX.CustomLabels.Add(2432 - 1, 2432, "5", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    ca.AxisX.CustomLabels.Add(2437 - 1, 2437, "6", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    ca.AxisX.CustomLabels.Add(2442 - 1, 2442, "7", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    ca.AxisX.CustomLabels.Add(2447 - 1, 2447, "8", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    ca.AxisX.CustomLabels.Add(2452 - 1, 2452, "9", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    ca.AxisX.CustomLabels.Add(2457 - 1, 2457, "10", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    ca.AxisX.CustomLabels.Add(2462 - 1, 2462, "11", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    ca.AxisX.CustomLabels.Add(2467 - 1, 2467, "12", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    ca.AxisX.CustomLabels.Add(2472 - 1, 2472, "13", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    ca.AxisX.CustomLabels.Add(2484 - 1, 2484, "14 ", 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                    // The X axis runs 2400 to 2500 in steps of 10 and the RSSI axis -100 to 0 in
                    // steps of 20; the axes cross at those minimums so floor points sit on the X
                    // axis.
                    ca.AxisX.LabelStyle.Angle = 45;
                    ca.AxisX.IsReversed = false;
                    ca.AxisX.IsStartedFromZero = false;
                    ca.AxisX.MajorGrid.LineColor = Color.Gray;
                    ca.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Solid;
                    ca.AxisX.MajorTickMark.LineColor = Color.FromArgb(29, 29, 29);
                    ca.AxisX.LabelStyle.Format = "00";

                    ca.AxisY.IsStartedFromZero = false;
                    ca.AxisX.Title = "2.4 GHz Channels";
                    ca.AxisX.TitleForeColor = Color.Gray;
                    ca.AxisX.Crossing = 2400;
                    ca.AxisY.Crossing = -100;
                    ca.AxisY.Minimum = -100;
                    ca.AxisY.Maximum = 0;
                    ca.AxisY.Interval = 20;
                    ca.AxisY.Title = "RSSI (dBm)";
                    ca.AxisY.TitleForeColor = Color.Gray;
                    ca.AxisY.MajorGrid.LineColor = Color.Gray;
                    ca.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Solid;
                    ca.AxisY.MajorTickMark.LineColor = Color.FromArgb(29, 29, 29);
                }
                chart1.Update();
            }
            catch (Exception ex)
            {
                wfsm.Log("Error at GraphPlot - In Method fillchart24ghz :" + ex.Message);
                // Logged and rethrown, so the caller still sees the failure.
                throw ex;
            }
        }

        /// <summary>
        /// Same trapezoid drawing as the 2.4 GHz view but with dataCalculationForFiveGH, channel
        /// labels from listOfChannels, and SSID labels allowed outside the plot area.
        /// </summary>
        public void fillChart5GHz()
        {
            try
            {
                chart5ghz.ResetAutoValues();
                chart5ghz.Legends.Clear();
                chart5ghz.Series.Clear();

                foreach (WirelessAPInfo ap in DistinctBSSID.Values)
                {
                    if (showHidden || !ap.SSID.Equals("[Hidden]", StringComparison.OrdinalIgnoreCase))
                    {
                        // Added inside the hidden check, unlike the 2.4 GHz view, so filtered APs
                        // leave no empty series behind.
                        Series ser = chart5ghz.Series.Add(ap.BSSID);
                        double[] channelsetup = new double[2];

                        try
                        {
                            channelsetup[0] = Convert.ToDouble(ap.Channel);
                        }
                        catch
                        {
                            channelsetup[0] = 0.0;
                        }

                        if (!String.IsNullOrEmpty(ap.ChannelOffset))
                        {
                            channelsetup[1] = Convert.ToDouble(ap.ChannelOffset);
                        }

                        double startx = 0.0;
                        double endx = 0.0;


                        ser.Color = wfsm.getColor(ColorCodesManager.getColorCodeManager().getColorCode(ap.BSSID, ap.Channel));

                        startx = wfsm.dataCalculationForFiveGH(ap.Channel, ap.ChannelOffset, ap.ChannelWidth, 0);

                        ser.Points.AddXY(startx, -100);

                        startx = wfsm.dataCalculationForFiveGH(ap.Channel, ap.ChannelOffset, ap.ChannelWidth, 1);

                        ser.Points.AddXY(startx, Convert.ToDouble(ap.RSSI));
                        x15GHz = startx;
                        y5GHz = Convert.ToDouble(ap.RSSI);
                        endx = wfsm.dataCalculationForFiveGH(ap.Channel, ap.ChannelOffset, ap.ChannelWidth, 2);


                        ser.Points.AddXY(startx + (endx - startx) / 2, Convert.ToDouble(ap.RSSI));
                        // Stores the midpoint for the highlight to copy: rising and falling edges
                        // at 5170 and 5190 give 5180.
                        x25GHz = startx + (endx - startx) / 2;
                        ser.Points[2].Label = ap.SSID;

                        ser.Points.AddXY(endx, Convert.ToDouble(ap.RSSI));


                        endx = wfsm.dataCalculationForFiveGH(ap.Channel, ap.ChannelOffset, ap.ChannelWidth, 3);
                        ser.Points.AddXY(endx, -100);
                        ser.ChartType = SeriesChartType.Line;
                        ser.BorderWidth = 2;
                        ser.AxisLabel = ap.SSID;
                        ser.LabelForeColor = ser.Color;
                        ser.SmartLabelStyle.AllowOutsidePlotArea = LabelOutsidePlotAreaStyle.Yes;
                        ser.SmartLabelStyle.Enabled = true;

                        ser.MarkerStyle = MarkerStyle.Circle;
                        ser.MarkerSize = 1;
                        ser.SmartLabelStyle.CalloutStyle = LabelCalloutStyle.Box;
                        ser.CustomProperties = "LabelStyle=Top";

                        ser.Enabled = sgvs.UpdateGridViewTopreviousState(ser.Name);

                        makeSelectedBssidHighlight5Ghz(ser);
                    }
                }

                // Must run after the AP loop and before the baseline, as in the 2.4 GHz view.
                InCaseOffilter(chart5ghz);

                // Baseline at the axis minimum 5150, -100, added after the filter so it stays
                // enabled.
                Series ser1 = chart5ghz.Series.Add("baseline");
                ser1.Points.AddXY(5150, -100);
                ser1.YAxisType = AxisType.Primary;
                ser1.XValueType = ChartValueType.Double;
                ser1.IsXValueIndexed = false;

                ser1.ChartType = SeriesChartType.Line;
                ser1.BorderWidth = 2;
                ser1.SmartLabelStyle.AllowOutsidePlotArea = LabelOutsidePlotAreaStyle.Yes;
                ser1.SmartLabelStyle.Enabled = true;
                ser1.MarkerStyle = MarkerStyle.Circle;
                ser1.MarkerSize = 1;
                ser1.CustomProperties = "LabelStyle=Top";
                ser1.SmartLabelStyle.CalloutStyle = LabelCalloutStyle.Box;
                ser1.Enabled = true;
                chart5ghz.BackColor = Color.White;
                foreach (ChartArea ca in chart5ghz.ChartAreas)
                {
                    ca.AxisX.IntervalType = DateTimeIntervalType.Auto;
                    ca.AxisX.Interval = 100;
                    ca.AxisX.Maximum = 5850;
                    ca.AxisX.Minimum = 5150;
                    // For channel 36 the centre is 5180, so row 0 gets the label "36" over 5179 to
                    // 5181, and an empty label over the same span on row 1 adds a second gridline
                    // request there.
                    foreach (int chnl in listOfChannels)
                    {
                        var rnge = getRangefor5ghz(chnl);

                        ca.AxisX.CustomLabels.Add(rnge - 1, rnge + 1, Convert.ToString(chnl), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
                        ca.AxisX.CustomLabels.Add(rnge - 1, rnge + 1, "", 1, LabelMarkStyle.None, GridTickTypes.Gridline);
                    }

                    ca.AxisX.IsLabelAutoFit = true;
                    ca.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.None;
                    ca.AxisX.LabelStyle.Angle = 0;
                    // Channels 34 to 48 are only 10 MHz apart on a 700 MHz axis, and staggered
                    // auto-fit lets such neighbouring labels alternate rows.
                    ca.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.StaggeredLabels;
                    ca.AxisX.IsStartedFromZero = false;
                    ca.AxisX.MajorGrid.LineColor = Color.Gray;
                    ca.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Solid;
                    ca.AxisX.MajorTickMark.LineColor = Color.FromArgb(29, 29, 29);

                    ca.AxisX.Title = "5 GHz Channels";
                    ca.AxisX.TitleForeColor = Color.Gray;
                    ca.AxisX.Crossing = 5150;

                    ca.AxisY.IsStartedFromZero = false;
                    ca.AxisY.IsMarginVisible = false;
                    ca.AxisY.IsMarksNextToAxis = true;
                    ca.AxisY.Crossing = -100;
                    ca.AxisY.Minimum = -100;
                    ca.AxisY.Maximum = 0;
                    ca.AxisY.Interval = 20;
                    ca.AxisY.Title = "RSSI (dBm)";
                    ca.AxisY.TitleForeColor = Color.Gray;
                    ca.AxisY.MajorGrid.LineColor = Color.Gray;
                    ca.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Solid;
                    ca.AxisY.MajorTickMark.LineColor = Color.FromArgb(29, 29, 29);
                    ca.BackColor = Color.White;
                }

                chart5ghz.Update();
            }
            catch (Exception ex)
            {
                wfsm.Log("Error at GraphPlot - In Method fillchart5ghz :" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Maps a 5 GHz channel number to its centre frequency in MHz, for example 149 gives 5000 +
        /// 745 = 5745.
        /// </summary>
        private double getRangefor5ghz(int channel)
        {
            return 5000 + (5 * channel);
        }

        /// <summary>
        /// Builds the RSSI-over-time chart: one query collects the distinct BSSIDs for the test id,
        /// then one query per BSSID reads its samples newest first and plots them at x = 0, 5, 10
        /// and so on, on a reversed axis so the newest sample sits at the right edge.
        /// </summary>
        public void maintainRSSIlist()
        {
            try
            {
                chart1.ResetText();
                chart1.ResetAutoValues();
                chart1.Legends.Clear();
                chart1.Series.Clear();

                // The connection is built from wfsdb.dbConnection only when this field is null;
                // otherwise the existing object is reused and only opened if closed.
                if (myConnection == null)
                {

                    myConnection = new OleDbConnection(wfsdb.dbConnection);
                }

                if (myConnection.State == ConnectionState.Closed)
                {
                    myConnection.Open();
                }
                ArrayList bssidList = new ArrayList();
                // OleDb binds ? placeholders by position, not by name, so parameters must be added
                // in the order their placeholders appear.
                String query = "select bssid from test_scan_info where test_id=? group by bssid";

                System.Data.OleDb.OleDbCommand comm = new System.Data.OleDb.OleDbCommand(query, myConnection);
                comm.Parameters.AddWithValue("@test_id", Convert.ToString(id));
                OleDbDataReader dr = comm.ExecuteReader();
                while (dr.Read())
                {
                    bssidList.Add(dr["bssid"].ToString());
                }
                dr.Close();
                // Closed between queries; each BSSID iteration below reopens it when needed.
                myConnection.Close();

                // Appended only if absent, which keeps series names unique; with no stored rows
                // its series stays empty.
                if (!String.IsNullOrEmpty(connectedBssid) && !bssidList.Contains(connectedBssid))
                {
                    bssidList.Add(connectedBssid);
                }

                showSignalFlag = false;

                // showSignalFlag was reset above and becomes true only when the selected
                // properties contain "showSignal".
                ArrayList property = wfsdb.getPropertySelected();
                property.TrimToSize();
                if (property.Contains("showSignal"))
                {
                    showSignalFlag = true;
                }

                bssidList.TrimToSize();

                foreach (String name in bssidList)
                {
                    // A fresh list per BSSID; the highlight call at the end of this iteration
                    // reads it, so it must hold only the current BSSID's samples.
                    rssiTimeList = new ArrayList();
                    if (myConnection.State == ConnectionState.Closed)
                    {
                        myConnection.Open();
                    }
                    int x = 0;
                    Series ser = chart1.Series.Add(name);
                    ser.XValueType = ChartValueType.Auto;
                    // Rows come newest first, so the first kept row is plotted at x = 0.
                    query = "select rssi,created_date,bssid,channel,ssid from test_scan_info where test_id = ? and bssid = ? order by created_date desc";

                    comm = new System.Data.OleDb.OleDbCommand(query, myConnection);
                    comm.Parameters.AddWithValue("@test_id", Convert.ToString(id));
                    comm.Parameters.AddWithValue("@bssid", name);
                    dr = comm.ExecuteReader();
                    while (dr.Read())
                    {
                        // Hidden rows are skipped without advancing x, so kept samples stay evenly
                        // spaced: three kept rows land at 0, 5 and 10.
                        if (showHidden || !dr["ssid"].ToString().Equals("[Hidden]", StringComparison.OrdinalIgnoreCase))
                        {
                            DateTime dt = Convert.ToDateTime(dr["created_date"]);

                            ser.Points.AddXY(x, Convert.ToDouble(dr["rssi"]));
                            GraphPoint gp = new GraphPoint();
                            gp.x = x;
                            gp.y = Convert.ToDouble(dr["rssi"]);
                            x += timeIntervalForTimerssi;
                            // Reassigned on every row, so the last row's BSSID and channel decide
                            // the series colour.
                            ser.Color = wfsm.getColor(ColorCodesManager.getColorCodeManager().getColorCode(dr["bssid"].ToString(), dr["channel"].ToString()));
                            rssiTimeList.Add(gp);
                        }
                    }
                    dr.Close();
                    myConnection.Close();
                    // Samples use the secondary Y axis, configured below as AxisY2 from -100 to 0.
                    ser.YAxisType = AxisType.Secondary;
                    ser.ChartType = SeriesChartType.Line;
                    ser.BorderWidth = 2;
                    ser.SmartLabelStyle.Enabled = true;
                    ser.MarkerStyle = MarkerStyle.Circle;
                    ser.MarkerSize = 2;
                    ser.CustomProperties = "LabelStyle=Top";
                    ser.Enabled = sgvs.UpdateGridViewTopreviousState(ser.Name);
                    makeSelectedBssidHighlightRssTime(ser);
                }

                InCaseOffilter(chart1);

                Series ser1 = chart1.Series.Add("baseline");
                // Baseline at x = 12 × interval, 60 by default, the far end of the time axis.
                ser1.Points.AddXY(12 * timeIntervalForTimerssi, -100);
                ser1.YAxisType = AxisType.Secondary;
                ser1.ChartType = SeriesChartType.Line;
                ser1.BorderWidth = 2;
                ser1.MarkerStyle = MarkerStyle.Circle;
                ser1.MarkerSize = 1;
                ser1.CustomProperties = "LabelStyle=Top";
                ser1.Enabled = true;
                chart1.BackColor = Color.White;
                foreach (ChartArea ca in chart1.ChartAreas)
                {
                    ca.AxisX.Interval = timeIntervalForTimerssi;
                    // Reversed so x = 0, the newest sample, is at the right; with a maximum of 12
                    // intervals, the default of 5 keeps the 13 newest samples, x = 0 to 60, inside
                    // the axis range.
                    ca.AxisX.IsReversed = true;
                    ca.AxisX.LabelStyle.Format = "0";
                    ca.AxisX.Title = "Seconds";
                    ca.AxisX.TitleForeColor = Color.Gray;
                    ca.AxisX.Maximum = 12 * timeIntervalForTimerssi;
                    ca.AxisX.Minimum = 0;
                    ca.AxisX.MajorGrid.LineColor = Color.Gray;
                    ca.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Solid;
                    ca.AxisX.LabelStyle.ForeColor = Color.Gray;
                    ca.AxisX.MajorTickMark.LineColor = Color.FromArgb(29, 29, 29);
                    ca.AxisX2.MajorTickMark.LineColor = Color.FromArgb(29, 29, 29);
                    ca.AxisX2.MajorGrid.LineColor = Color.Gray;
                    ca.AxisX2.MajorGrid.LineDashStyle = ChartDashStyle.Solid;
                    ca.AxisX2.LabelStyle.ForeColor = Color.Gray;
                    ca.AxisY2.Minimum = -100;
                    ca.AxisY2.Maximum = 0;
                    ca.AxisY2.MajorGrid.LineColor = Color.Gray;
                    ca.AxisY2.MajorGrid.LineDashStyle = ChartDashStyle.Solid;
                    ca.AxisY2.Title = "RSSI (dBm)";
                    ca.AxisY2.TitleForeColor = Color.Gray;
                    ca.AxisY2.Crossing = -100;
                    ca.AxisY2.MajorTickMark.LineColor = Color.FromArgb(29, 29, 29);
                    ca.BackColor = Color.White;
                }
                chart1.Update();
            }
            catch (Exception ex)
            {
wfsm.Log("Error at GraphPlot - In Method maintainRSSIlist :" + ex.Message);
                // Logged and rethrown; an exception thrown while a reader is open leaves the
                // connection in whatever state it reached.
                throw ex;
            }

        }

        /// <summary>
        /// Returns a new list ordered ascending by RSSI under its type's default comparison;
        /// OrderBy is stable, so APs with equal RSSI keep their DistinctBSSID enumeration order.
        /// </summary>
        List<WirelessAPInfo> sortAPs(List<WirelessAPInfo> sortThis)
        {
            List<WirelessAPInfo> sortedThis = sortThis.OrderBy(o => o.RSSI).ToList();
            return sortedThis;
        }

        /// <summary>
        /// Draws one column per visible AP in RSSI order, each as its own series so colours can
        /// differ, at x positions starting at 0.5 and stepping 0.01: ten APs occupy 0.50 to 0.59.
        /// </summary>
        public void selectSignalRankGraph()
        {
            try
            {
                chart1.ResetAutoValues();
                chart1.Legends.Clear();
                chart1.Series.Clear();

                List<WirelessAPInfo> lstApInfo = new List<WirelessAPInfo>();
                foreach (WirelessAPInfo ap in DistinctBSSID.Values)
                {
                    if (showHidden || !ap.SSID.Equals("[Hidden]", StringComparison.OrdinalIgnoreCase))
                    {
                        lstApInfo.Add(ap);
                    }
                }
                lstApInfo = sortAPs(lstApInfo);
                double x = 0.5;
                foreach (WirelessAPInfo ap in lstApInfo)
                {
                    Series ser = chart1.Series.Add(ap.BSSID);
                    ser.ChartType = SeriesChartType.Column;
                    ser.Points.AddXY(x, ap.RSSI);
                    x += 0.01;
                    // Colour priority: a connected AP is always yellow; otherwise gray, then light
                    // gray for selectedFromgraph, then blue for selectedBSSID, which wins when
                    // both match.
                    if (ap.IsConnected)
                    {
                        ser.Color = Color.Yellow;
                    }
                    else
                    {
                        ser.Color = Color.Gray;
                    }
                    if (ap.BSSID.Equals(selectedFromgraph) && !ap.IsConnected)
                    {
                        ser.Color = Color.LightGray;
                    }
                   
                    if (ap.BSSID.Equals(selectedBSSID) && !ap.IsConnected)
                    {
                        ser.Color = Color.FromArgb(0, 113, 187);
                    }
                    ser.SmartLabelStyle.Enabled = true;
                    ser.CustomProperties = "LabelStyle=Top";
                    ser.SmartLabelStyle.CalloutStyle = LabelCalloutStyle.Box;
                    ser.Enabled = sgvs.UpdateGridViewTopreviousState(ser.Name);
                }

                // Applied before the baseline is added, as in the other views.
                InCaseOffilter(chart1);

                Series ser1 = chart1.Series.Add("baseline");
                ser1.ChartType = SeriesChartType.Column;
                // Baseline column at 0.5, -100, added after the filter so it stays enabled.
                ser1.Points.AddXY(0.5, -100);
                chart1.BackColor = Color.White;
                foreach (ChartArea ca in chart1.ChartAreas)
                {
                    ca.AxisX.IntervalType = DateTimeIntervalType.Auto;
                    ca.AxisX.Interval = 1; 
                    ca.AxisX.Minimum = 0;
                    // The "Best" label spans x 1 to 1.2 and draws neither a tick mark nor a
                    // gridline.
                    ca.AxisX.CustomLabels.Add(1, 1.2, "Best", 0, LabelMarkStyle.None, GridTickTypes.None);

                    ca.AxisX.Title = "Found Networks";
                    ca.AxisX.TitleForeColor = Color.Gray;

                    ca.AxisY.IsStartedFromZero = false;
                    ca.AxisY.IsMarginVisible = false;
                    ca.AxisY.Crossing = -100;
                    ca.AxisY.Minimum = -100;
                    ca.AxisY.Maximum = 0;
                    ca.AxisY.Interval = 20;
                    ca.AxisY.Title = "RSSI (dBm)";
                    ca.AxisY.TitleForeColor = Color.Gray;
                    ca.AxisY.MajorGrid.LineColor = Color.Gray;
                    ca.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Solid;
                    ca.AxisY.MajorTickMark.LineColor = Color.FromArgb(29, 29, 29);
                    ca.BackColor = Color.White;
                }
                chart1.Update();
            }
            catch (Exception ex)
            {
wfsm.Log("Error at GraphPlot - In Method fillchartSignalRank :" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Does nothing when no BSSID is selected, leaving every border at 2; otherwise the
        /// matching series is filled as a stacked area and every other series is thinned to 1.
        /// </summary>
        private void makeSelectedBssidHighlight(Series sr)
        {
            if (!String.IsNullOrEmpty(sgvs.selectedBssid))
            {
                if (sgvs.selectedBssid.Equals(sr.Name))
                {
                    sr.ChartType = SeriesChartType.StackedArea;
                    sr.BorderWidth = 3;
                    sr.BackGradientStyle = GradientStyle.TopBottom;
                    // BorderColor takes the opaque colour before Color is replaced by the same
                    // colour at alpha 220 of 255, so the outline stays solid while the fill is
                    // slightly see-through.
                    sr.BorderColor = sr.Color;
                    sr.Color = Color.FromArgb(220, sr.Color);
                    // Copies the geometry of the AP just drawn, which is the selected one because
                    // fillChart24ghz calls this right after setting x1, x2 and y.
                    this.selectedX1 = this.x1;
                    this.selectedX2 = this.x2;
                    this.SelectedY = this.y;
                }
                else
                {
                    sr.BorderWidth = 1;
                }
            }
        }

        /// <summary>
        /// Highlights like makeSelectedBssidHighlight, but also records the selected sample list
        /// and, when showSignalFlag is set, labels each point with its RSSI.
        /// </summary>
        private void makeSelectedBssidHighlightRssTime(Series sr)
        {
            if (!String.IsNullOrEmpty(sgvs.selectedBssid))
            {
                if (sgvs.selectedBssid.Equals(sr.Name))
                {
                    sr.ChartType = SeriesChartType.StackedArea;
                    sr.BorderWidth = 3;
                    sr.BackGradientStyle = GradientStyle.TopBottom;
                    sr.BorderColor = sr.Color;
                    sr.Color = Color.FromArgb(220, sr.Color);
                    // Keeps a reference to the current list; the next iteration's new ArrayList
                    // does not affect it.
                    this.selectedRssiTimeList = this.rssiTimeList;

                    if (showSignalFlag)
                    {
                        int j = 0;
                        // Point j and GraphPoint j come from the same kept row, so the indices
                        // line up one to one.
                        foreach (GraphPoint gp in rssiTimeList)
                        {

                            sr.Points[j].Label = Convert.ToString(gp.y);
                            j++;

                        }
                    }
                }
                else
                {
                    sr.BorderWidth = 1;
                }
            }
        }

        /// <summary>
        /// Same highlight for the 5 GHz chart, copying x15GHz, x25GHz and y5GHz of the AP just
        /// drawn into the selected 5 GHz fields.
        /// </summary>
        private void makeSelectedBssidHighlight5Ghz(Series sr)
        {
            if (!String.IsNullOrEmpty(sgvs.selectedBssid))
            {
                if (sgvs.selectedBssid.Equals(sr.Name))
                {
                    sr.ChartType = SeriesChartType.StackedArea;
                    sr.BorderWidth = 3;
                    sr.BackGradientStyle = GradientStyle.TopBottom;
                    sr.BorderColor = sr.Color;
                    sr.Color = Color.FromArgb(220, sr.Color);
                    selectedX15GHz = x15GHz;
                    selectedX25GHz = x25GHz;
                    SelectedY5GHz = y5GHz;
                }
                else
                {
                    sr.BorderWidth = 1;
                }
            }
        }

        /// <summary>
        /// This acts on whichever chart is passed in. A series stays visible only if its name is in
        /// listofBssid and the saved grid state enables it. Every other series, including any added
        /// before the baseline, is disabled.
        /// </summary>
        private void InCaseOffilter(Chart chart)
        {
            foreach (Series sr in chart.Series)
            {
                if (listofBssid.Contains(sr.Name))
                {
                    // Overrides the Enabled value set during drawing, so listofBssid membership
                    // and the saved grid state decide visibility last; when the first query
                    // returns false, the grid state is asked again and that answer is used.
                    if (sgvs.UpdateGridViewTopreviousState(sr.Name))
                    {
                        sr.Enabled = true;
                    }
                    else
                    {
                        sr.Enabled = sgvs.UpdateGridViewTopreviousState(sr.Name);
                    }
                }
                else
                {
                    sr.Enabled = false;
                }
            }
        }
    }
}
