/*
 * Drives the main window's graphs through reflection against the program's database. Each test
 * saves made-up scans under a random test id and points the form at that id. It then runs the
 * steps the window takes after a scan (show) and inspects the chart series and grid rows. Private
 * fields and methods of mainform are reached by name through member and call, so renaming one
 * there breaks these tests at run time, not at compile time. Dispose removes the form and the rows
 * saved under the test's id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using WiFiScannerDB;
using Xunit;

namespace WiFiScanner.Tests
{
    /// <summary>
    /// The graphs as the main window draws them after a scan: the channel graph in both bands, RSSI
    /// over time, the signal rank, the network checkboxes and the selected row.
    /// </summary>
    public class GraphTests : IDisposable
    {
        /// <summary>
        /// These BSSIDs are the series names in every chart and the key row() matches in the grid,
        /// so each network in a test needs its own value.
        /// </summary>
        const string Cafe = "00:14:6C:7E:40:80", Office = "00:0B:86:A1:B2:C3", Home = "F4:F2:6D:12:34:56", Lab = "24:A4:3C:01:02:03";
        /// <summary>
        /// Lets GetField and GetMethods reach private as well as public instance members of
        /// mainform; static members are not found with these flags.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Falls between 800000 and 889999, below the 900000 upward range ScreensTests draws from,
        /// so the two classes never share an id.
        /// </summary>
        private readonly int testId = 800000 + new Random().Next(90000);
        private readonly WFSDBUtils db;
        private readonly mainform form;

        public GraphTests()
        {
            // Runs ahead of both constructors below, as the other test classes do before using the
            // database.
            Program.prepareDataFolder();
            db = new WFSDBUtils();
            form = new mainform();
            // scan() saves under this same id, and the graphs are expected to draw what was saved
            // under it.
            form.selectedID = testId;
        }

        public void Dispose()
        {
            form.Dispose();
            // xUnit builds a new instance for each test, so each test deletes only the rows saved
            // under its own id.
            db.permanentDelete(testId);
        }

        private T member<T>(string name)
        {
            // Looks the field up by name on every call. A missing name makes GetField return null
            // and the call throw NullReferenceException; a wrong T throws InvalidCastException.
            return (T)typeof(mainform).GetField(name, Any).GetValue(form);
        }

        /// <summary>
        /// Read afresh on each use, so it follows the form if the field is replaced.
        /// </summary>
        private FillGridViews fgv { get { return member<FillGridViews>("fgv"); } }

        private void call(string name, params object[] args)
        {
            // Picks the first method with the given name and parameter count, so overloads that
            // differ only by parameter types cannot be told apart. First throws when none matches,
            // and Invoke wraps any exception from the method in TargetInvocationException.
            typeof(mainform).GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(form, args);
        }

        private void scan(params WirelessAPInfo[] aps)
        {
            db.saveScanResultsToDB(new LinkedList<WirelessAPInfo>(aps), testId);
        }

        private static WirelessAPInfo ap(string ssid, string bssid, string rssi, string channel, string offset, string width, double band, bool connected = false)
        {
            // In these tests ChannelOffset is 1 for a secondary channel above, -1 below and 0 for
            // none; width is in MHz and band in GHz.
            return new WirelessAPInfo { SSID = ssid, BSSID = bssid, RSSI = rssi, Channel = channel, ChannelOffset = offset, ChannelWidth = width, ChannelBand = band, IsConnected = connected };
        }

        /// <summary>
        /// What the window does after each scan (fillScanResult, without the hop to the UI thread) while a graph is shown.
        /// </summary>
        private Chart show(string graph, string chartName)
        {
            // whichGraph is "2.4", "rssi" or "signal" in these tests, and commonChart is pointed
            // at the matching chart before setCommonVariables runs.
            form.whichGraph = graph;
            typeof(mainform).GetField("commonChart", Any).SetValue(form, member<Chart>(chartName));
            call("setCommonVariables");
            // Refills the scanned-results grid from the database before drawGraph, so a scan saved
            // since the last show() reaches the graph.
            fgv.fillScannedtestResult();
            call("drawGraph");
            // Read from the field again after drawing, so callers get whatever chart it holds once
            // drawGraph has run.
            return member<Chart>(chartName);
        }

        private DataGridViewRow row(string bssid)
        {
            // Single fails when no row, or more than one row, holds the BSSID; calling Equals on
            // the string keeps a null cell from throwing.
            return member<DataGridView>("dgv_scannedResults").Rows.Cast<DataGridViewRow>().Single(r => bssid.Equals(r.Cells["bssid"].Value));
        }

        [Fact]
        public void ChannelGraphDrawsEachNetworkAsItsTrapezoidOnItsChannelsInBothBands()
        {
            scan(ap("Cafe", Cafe, "-67", "1", "1", "40", 2.4), ap("Office", Office, "-70", "44", "-1", "40", 5.0));
            Chart chart24 = show("2.4", "chart24ghz");
            // Only the 2.4 graph was shown, yet the 5 GHz chart is already filled: one drawGraph
            // draws both bands.
            Chart chart5 = member<Chart>("chart5ghz");

            // Channel 1 with the secondary channel above covers 2402-2442 MHz, centred on 2422.
            Series cafe = chart24.Series[Cafe];
            Assert.True(cafe.Enabled);
            // Five points: two base corners at -100 and three at the RSSI, the middle one being
            // the labelled apex.
            Assert.Equal(new[] { -100.0, -67, -67, -67, -100 }, cafe.Points.Select(p => p.YValues[0]));
            Assert.Equal("Cafe", cafe.Points[2].Label);
            Assert.Equal(2422, cafe.Points[2].XValue);
            // The outer points may sit up to two MHz either side of the span's edges, 2402 and
            // 2442.
            Assert.InRange(cafe.Points[0].XValue, 2400, 2404);
            Assert.InRange(cafe.Points[4].XValue, 2440, 2444);

            // Channel 44 with the secondary channel below: channels 40 and 44, 5190-5230 MHz.
            Series office = chart5.Series[Office];
            Assert.True(office.Enabled);
            Assert.Equal("Office", office.Points[2].Label);
            Assert.Equal(-70, office.Points[2].YValues[0]);
            // The centre of 5190-5230 is 5210, checked with a small margin.
            Assert.InRange(office.Points[2].XValue, 5209, 5212);
            Assert.InRange(office.Points[0].XValue, 5188, 5192);
            Assert.InRange(office.Points[4].XValue, 5228, 5232);
        }

        [Fact]
        public void CheckboxesShowAndHideSeriesAcrossScansAndTheSelectedRowIsHighlighted()
        {
            scan(ap("Cafe", Cafe, "-67", "1", "1", "40", 2.4), ap("Home", Home, "-48", "6", "0", "20", 2.4, true));
            show("2.4", "chart24ghz");
            // Unticking in code hides the series only at the next drawGraph, which the second
            // show() below runs.
            row(Cafe).Cells["checkbox"].Value = false;
            row(Home).Selected = true;

            // The next scan refills the grid: the unticked network stays unticked and hidden.
            scan(ap("Cafe", Cafe, "-66", "1", "1", "40", 2.4), ap("Home", Home, "-48", "6", "0", "20", 2.4, true), ap("Lab", Lab, "-75", "11", "0", "20", 2.4));
            Chart chart = show("2.4", "chart24ghz");
            // Assert.Equal is used rather than Assert.False because the cell's Value is an object.
            Assert.Equal(false, row(Cafe).Cells["checkbox"].Value);
            Assert.False(chart.Series[Cafe].Enabled);
            // A network never seen before is shown.
            Assert.Equal(true, row(Lab).Cells["checkbox"].Value);
            Assert.True(chart.Series[Lab].Enabled);

            // The selected network is a filled area, and its top-left corner is where hovering opens the details.
            Assert.Equal(Home, fgv.selectedBssid);
            Assert.Equal(SeriesChartType.StackedArea, chart.Series[Home].ChartType);
            Assert.Equal(SeriesChartType.Line, chart.Series[Lab].ChartType);
            // Channel 6 is centred on 2437 MHz and is 20 MHz wide (2427-2447); 2428 is the
            // expected x of that corner, and -48 is Home's RSSI.
            Assert.Equal(2428, fgv.GPlot.selectedX1);
            Assert.Equal(-48, fgv.GPlot.SelectedY);

            // The header checkbox sets every row, and the graph follows.
            DataGridView dgv = member<DataGridView>("dgv_scannedResults");
            // Adds the header checkbox to the grid. Controls.Find also searches nested controls,
            // and [0] throws if the checkbox was not added.
            form.CreateCheckBoxHeader(dgv);
            CheckBox header = (CheckBox)dgv.Controls.Find("checkboxHeader", true)[0];
            header.Checked = true;
            // The handler is invoked directly; Checked is set first because the handler is given
            // the header as sender.
            call("PredefinedGridCheckboxHeader_Clicked", header, EventArgs.Empty);
            // This includes Cafe, which was unticked earlier.
            Assert.True(new[] { Cafe, Home, Lab }.All(b => chart.Series[b].Enabled));
            header.Checked = false;
            call("PredefinedGridCheckboxHeader_Clicked", header, EventArgs.Empty);
            Assert.True(new[] { Cafe, Home, Lab }.All(b => !chart.Series[b].Enabled));
        }

        [Fact]
        public void RssiGraphShowsEachNetworksHistoryNewestAtZero()
        {
            scan(ap("Cafe", Cafe, "-70", "1", "1", "40", 2.4));
            // Keeps the two scans more than a second apart, so Cafe's history holds them as two
            // separate points.
            Thread.Sleep(1100);
            scan(ap("Cafe", Cafe, "-60", "1", "1", "40", 2.4), ap("Home", Home, "-48", "6", "0", "20", 2.4, true));
            Chart chart = show("rssi", "chartRssiTime");

            Series cafe = chart.Series[Cafe];
            // The older sample sits at x 5 although only about 1.1 s passed, so the x step is not
            // the elapsed time.
            Assert.Equal(new[] { 0.0, 5 }, cafe.Points.Select(p => p.XValue));
            Assert.Equal(new[] { -60.0, -70 }, cafe.Points.Select(p => p.YValues[0]));
            Assert.Equal(AxisType.Secondary, cafe.YAxisType);
            // Home appears only in the second scan, so it has a single point.
            Assert.Equal(new[] { -48.0 }, chart.Series[Home].Points.Select(p => p.YValues[0]));
        }

        [Fact]
        public void ClickingASignalRankColumnSelectsIt()
        {
            scan(ap("Cafe", Cafe, "-67", "1", "1", "40", 2.4), ap("Office", Office, "-70", "44", "-1", "40", 5.0), ap("Home", Home, "-48", "6", "0", "20", 2.4, true));
            Chart chart = show("signal", "chartSignalRank");
            // Undocked and given a fixed 600 by 300 size, so ValueToPixelPosition maps into a
            // known area.
            chart.Dock = DockStyle.None;
            chart.Size = new Size(600, 300);
            // The connected network's column is yellow and the others are gray.
            Assert.Equal(Color.Yellow, chart.Series[Home].Color);
            Assert.Equal(Color.Gray, chart.Series[Cafe].Color);

            Axis x = chart.ChartAreas[0].AxisX, y = chart.ChartAreas[0].AxisY;
            int px = (int)x.ValueToPixelPosition(chart.Series[Cafe].Points[0].XValue);
            // -80 is below Cafe's -67; the test expects a click there to land inside Cafe's
            // column.
            int py = (int)y.ValueToPixelPosition(-80);
            // Left button, one click, wheel delta 0; the handler is called directly with the chart
            // as sender.
            call("chartSignalRank_MouseDown", chart, new MouseEventArgs(MouseButtons.Left, 1, px, py, 0));
            Assert.Equal(Cafe, fgv.selectedFromgraph);
            Assert.Equal(Color.LightGray, chart.Series[Cafe].Color);
            // Only the clicked column changes colour.
            Assert.Equal(Color.Gray, chart.Series[Office].Color);

            // The choice survives the next scan's redraw.
            chart = show("signal", "chartSignalRank");
            Assert.Equal(Color.LightGray, chart.Series[Cafe].Color);
        }
    }
}
