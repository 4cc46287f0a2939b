using System;

namespace WiFiScanner
{
    /// <summary>
    /// One finished speed test: the network it ran on, the server, the delay and the download and
    /// upload results. The text properties hold what the labels show ("12.50 Mbps", "250 ms");
    /// the numeric ones hold the values the chart and the scan grid compute with. Bound to the
    /// results grid of SpeedTestResults, whose columns use these property names.
    /// </summary>
    public class SpeedTestResultData
    {
        /// <summary>
        /// Download speed as shown, e.g. "12.50 Mbps".
        /// </summary>
        public string Download { get; set; }

        /// <summary>
        /// Upload speed as shown, e.g. "3.20 Mbps".
        /// </summary>
        public string Upload { get; set; }

        /// <summary>
        /// Connection delay as shown, e.g. "250 ms".
        /// </summary>
        public string Delay { get; set; }

        public string SSID { get; set; }

        public string BSSID { get; set; }

        public string RSSI { get; set; }

        public string Channel { get; set; }

        /// <summary>
        /// Name of the speed test server the test ran against.
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Time the test ended, e.g. "3:04:05 PM".
        /// </summary>
        public string Time { get; set; }

        /// <summary>
        /// Connection delay in milliseconds.
        /// </summary>
        public float ConDelay { get; set; }

        /// <summary>
        /// Download speed in Mbps; holds the average over several tests once the chart or the
        /// scan grid has summed them up.
        /// </summary>
        public double DownloadSpeed { get; set; }

        /// <summary>
        /// Upload speed in Mbps; holds the average over several tests once summed up.
        /// </summary>
        public double UploadSpeed { get; set; }

        public double MaxDownloadSpeed { get; set; }

        public double MinDownloadSpeed { get; set; }

        public double MaxUploadSpeed { get; set; }

        public double MinUploadSpeed { get; set; }

        /// <summary>
        /// Largest connection delay in milliseconds over several tests.
        /// </summary>
        public float MaxDelay { get; set; }
    }
}
