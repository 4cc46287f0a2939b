/*
 * Runs the downloader and uploader against a local HTTP server started as a Python process, or
 * against a bare TCP listener. Checks how many samples arrive, that each transfer finishes exactly
 * once, and that the measured rate is close to the rate the server was given. Each transfer test
 * hooks every event, starts the transfer and waits on a ManualResetEvent that the finish or
 * failure handler sets. The remaining tests cover the results grid's sorting and, through
 * reflection on an uninitialized mainform, which version pairs offer an update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using WiFiScanner.SpeedTest;
using Xunit;

namespace WiFiScanner.Tests
{
    /// <summary>
    /// The speed test against the stand-in server (stubs/speedtest_server.py, started on a free
    /// loopback port), the sortable results list and the update check's version comparison.
    /// </summary>
    public class SpeedTestTests : IDisposable
    {
        /// <summary>
        /// Given to the server for both directions; assertRate treats it as bytes per second and
        /// accepts 70 to 130 percent of it.
        /// </summary>
        private const int Rate = 1000000;
        /// <summary>
        /// Set only by startServer; it stays null in tests that start no server, which Dispose
        /// checks.
        /// </summary>
        private Process server;
        private int port;

        public SpeedTestTests()
        {
            Program.prepareDataFolder();
        }

        public void Dispose()
        {
            if (server != null && !server.HasExited)
            {
                server.Kill();
            }
            // A stopped download lets go of its file a moment after it reports; the next test's
            // download writes the same file.
            string file = HttpDownloader.pathOfAppDataFolder + "/512MB.zip";
            // At most 100 tries, 50 ms apart, about five seconds in all; the loop stops at the
            // first exclusive open or once the file is gone.
            for (int i = 0; i < 100 && File.Exists(file); i++)
            {
                try { using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) break; }
                catch (IOException) { Thread.Sleep(50); }
            }
        }

        private void startServer()
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once and only
            // its number is kept for the server.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Three levels above the test binaries' folder, where stubs/ is looked up.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../.."));
            // python3 is started by name, so it has to be found on the PATH; download and upload
            // get the same Rate.
            ProcessStartInfo info = new ProcessStartInfo("python3", "\"" + Path.Combine(root, "stubs/speedtest_server.py") + "\" --quiet --https-port 0 --http-port " + port
                + " --download-rate " + Rate + " --upload-rate " + Rate);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            server = Process.Start(info);
            // Blocks until the server prints its first line, so no test connects before it
            // listens; any other first line fails the test.
            Assert.StartsWith("listening on", server.StandardOutput.ReadLine());
        }

        [Fact]
        public void DownloadTakesTwentyOneSamplesAtTheServersRate()
        {
            startServer();
            HttpDownloader downloader = new HttpDownloader("http://127.0.0.1:" + port + "/speedtest/512MB.zip");
            List<float> delays = new List<float>();
            string failure = null;
            ManualResetEvent finished = new ManualResetEvent(false);
            downloader.didReceiveConnectionDelay += delegate(float delay) { delays.Add(delay); };
            downloader.downloadDidFailedWithReason += delegate(string reason) { failure = reason; finished.Set(); };
            downloader.downloadDidReceiveSample += delegate(Sample sample) { };
            downloader.updateSpeedometerWithNewSpeed += delegate(double speed) { };
            downloader.downloadDidFinished += delegate { finished.Set(); };
            downloader.startDownload();

            // Twenty-one samples of at least 500 ms take about 10.5 s or more, well inside 30 s;
            // false means neither finish nor failure arrived.
            Assert.True(finished.WaitOne(30000), "download test did not end");
            Assert.Null(failure);
            // Exactly one connection delay is reported per download.
            Assert.Single(delays);
            Assert.True(delays[0] >= 0 && delays[0] < 5000);
            // Read after the finish event; assertRate then checks every sample.
            Assert.Equal(21, downloader.downloadSamples.Count);
            assertRate(downloader.downloadSamples);
        }

        [Fact]
        public void UploadTakesTwentyOneSamplesAndFinishes()
        {
            startServer();
            HttpUploader uploader = new HttpUploader("http://127.0.0.1:" + port + "/speedtest/upload/index.php");
            ArrayList samples = new ArrayList();
            string failure = null;
            ManualResetEvent finished = new ManualResetEvent(false);
            uploader.UploadDidReceiveSample += delegate(Sample sample) { lock (samples) { samples.Add(sample); } };
            uploader.UploadDidFailedWithReason += delegate(string reason) { failure = reason; finished.Set(); };
            uploader.UpdateSpeedometerWithNewSpeedForUpload += delegate(double speed) { };
            int finishes = 0;
            // Counted with Interlocked so that concurrent finish events are not lost.
            uploader.UploadDidFinished += delegate { Interlocked.Increment(ref finishes); finished.Set(); };
            // The size mainform picks for a download of 8 Mbps: 8 * 1.5 * 30 megabits.
            uploader.startUploadOfSize((long)(8 * 1.5 * 30 * 1024 * 1024 / 8));

            // The size requested is 47,185,920 bytes, the / 8 turning megabits into bytes. A
            // finish or a failure must arrive within 30 s.
            Assert.True(finished.WaitOne(30000), "upload test did not end");
            // Leaves time for a second finish event to arrive before finishes is checked.
            Thread.Sleep(500);
            Assert.Null(failure);
            // Each finish starts the next step (a repeat); it must come once.
            Assert.Equal(1, finishes);
            Assert.Equal(21, samples.Count);
            // The first sample also holds what the socket buffers took at once.
            samples.RemoveAt(0);
            // Checks the rest against the server's rate.
            assertRate(samples);
        }

        [Fact]
        public void TransfersThatEndBeforeTwentyOneSamplesReportTheirFinish()
        {
            // A download of a small file from a listener that sends it at once and closes.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The request is read once into a 4096-byte buffer and not parsed; Connection: close
            // and the using block end the stream after the 1000-byte body.
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        stream.Read(new byte[4096], 0, 4096);
                        byte[] reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 1000\r\nConnection: close\r\n\r\n" + new string('0', 1000));
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (SocketException) { } // stopped by the test when the download never came
            });
            // Same path as the real download; this listener answers whatever path is asked.
            HttpDownloader downloader = new HttpDownloader("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/speedtest/512MB.zip");
            string failure = null;
            int finishes = 0;
            ManualResetEvent finished = new ManualResetEvent(false);
            downloader.didReceiveConnectionDelay += delegate(float delay) { };
            downloader.downloadDidFailedWithReason += delegate(string reason) { failure = reason; finished.Set(); };
            downloader.downloadDidReceiveSample += delegate(Sample sample) { };
            downloader.updateSpeedometerWithNewSpeed += delegate(double speed) { };
            downloader.downloadDidFinished += delegate { Interlocked.Increment(ref finishes); finished.Set(); };
            downloader.startDownload();
            Assert.True(finished.WaitOne(10000), "download test did not end");
            listener.Stop();
            Assert.Null(failure);
            // An early end still raises exactly one finish.
            Assert.Equal(1, finishes);

            // An upload of a size the stand-in server takes in well under a second.
            startServer();
            HttpUploader uploader = new HttpUploader("http://127.0.0.1:" + port + "/speedtest/upload/index.php");
            // The counter and the event are reused from the download half; Reset clears the
            // earlier Set.
            finishes = 0;
            finished.Reset();
            uploader.UploadDidReceiveSample += delegate(Sample sample) { };
            uploader.UploadDidFailedWithReason += delegate(string reason) { failure = reason; finished.Set(); };
            uploader.UpdateSpeedometerWithNewSpeedForUpload += delegate(double speed) { };
            uploader.UploadDidFinished += delegate { Interlocked.Increment(ref finishes); finished.Set(); };
            // 100,000 bytes at 1,000,000 bytes a second is about 0.1 s, shorter than one 500 ms
            // sample.
            uploader.startUploadOfSize(100000);
            Assert.True(finished.WaitOne(10000), "upload test did not end");
            Thread.Sleep(500);
            Assert.Null(failure);
            Assert.Equal(1, finishes);
        }

        private static void assertRate(ArrayList samples)
        {
            long bytes = 0, time = 0;
            foreach (Sample sample in samples)
            {
                // Each sample covers at least 500 ms.
                Assert.True(sample.time >= 500);
                bytes += sample.bytes;
                time += sample.time;
            }
            // Bytes over milliseconds, times 1000. For example, 10,000,000 bytes over 10,000 ms
            // gives 1,000,000, inside 700,000 to 1,300,000. An empty list gives 0/0, which is NaN
            // and fails the range check.
            double rate = bytes * 1000.0 / time;
            Assert.InRange(rate, Rate * 0.7, Rate * 1.3);
        }

        [Fact]
        public void ResultsGridSortsByClickedColumnAndKeepsTheChartsOrder()
        {
            List<SpeedTestResultData> results = new List<SpeedTestResultData>();
            foreach (string speed in new[] { "5.00 Mbps", "9.00 Mbps", "1.00 Mbps" })
            {
                // Speeds are text; the three values have the same width, so text order and numeric
                // order agree.
                results.Add(new SpeedTestResultData { Download = speed, Upload = speed, Delay = "10 ms", Time = "1:00:00 PM" });
            }
            using (SpeedTestResults form = new SpeedTestResults())
            {
                form.setListData(results);
                form.Show();
                // Lets pending window messages run after Show, before the grid is read.
                Application.DoEvents();
                DataGridView grid = (DataGridView)typeof(SpeedTestResults)
                    .GetField("dgv_SpeedTestResults", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                // The connection-delay column is hidden in this list.
                Assert.False(grid.Columns["ConDelay"].Visible);

                grid.Sort(grid.Columns["Download"], ListSortDirection.Ascending);
                Assert.Equal(new[] { "1.00 Mbps", "5.00 Mbps", "9.00 Mbps" }, downloads(grid));
                grid.Sort(grid.Columns["Download"], ListSortDirection.Descending);
                Assert.Equal(new[] { "9.00 Mbps", "5.00 Mbps", "1.00 Mbps" }, downloads(grid));
            }
            // Sorting the grid leaves the list given to setListData in its original order.
            Assert.Equal("5.00 Mbps", results[0].Download);
        }

        private static string[] downloads(DataGridView grid)
        {
            string[] values = new string[grid.Rows.Count];
            for (int i = 0; i < values.Length; i++)
            {
                // The cast assumes each Download cell holds the text given in setListData.
                values[i] = (string)grid.Rows[i].Cells["Download"].Value;
            }
            return values;
        }

        [Theory]
        [InlineData("1.0.0.0", "1.0.1.0", true)]
        [InlineData("1.2.0.0", "1.10.0.0", true)]
        [InlineData("1.0.0.0", "1.0.0.0", false)]
        [InlineData("1.1.0.0", "1.0.9.9", false)]
        [InlineData("1.0.0.0", "2.0", false)]
        [InlineData("1.0.0.0", "", false)]
        public void UpdateIsOfferedOnlyForAHigherVersion(string current, string published, bool offered)
        {
            // Creates the form without running its constructor, so no window or controls exist;
            // the check has only its two arguments to go on.
            object form = FormatterServices.GetUninitializedObject(typeof(mainform));
            MethodInfo check = typeof(mainform).GetMethod("isUpdateAvaliable", BindingFlags.Instance | BindingFlags.NonPublic);
            ArrayList publishedParts = new ArrayList();
            // "".Split('.') yields one empty part, so an empty version is passed as an empty list
            // instead.
            if (published.Length > 0)
            {
                publishedParts.AddRange(published.Split('.'));
            }
            // The cases show a numeric comparison of parts: "1.2" against "1.10" offers the
            // update, though as text "10" sorts before "2". A published version of two parts, or
            // of none, never offers it.
            Assert.Equal(offered, check.Invoke(form, new object[] { new ArrayList(current.Split('.')), publishedParts }));
        }
    }
}
