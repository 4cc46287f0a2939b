/*
 * Holds four text values describing a network (SSID, BSSID, RSSI and channel) through plain
 * get/set properties with no checks or conversion.
 */
namespace WiFiScanner
{
    public class NetworkInfoUtil
    {
        private string ssid;
        /// <summary>
        /// Signal strength is kept as text, and each field stays null until set.
        /// </summary>
        private string rssi;
        private string channel;
        private string bssid;
        public string Bssid
        {
            get { return bssid; }
            set { bssid = value; }
        }
        public string Ssid
        {
            get { return ssid; }
            set { ssid = value; }
        }
        public string Rssi
        {
            get { return rssi; }
            set { rssi = value; }
        }
        public string Channel
        {
            get { return channel; }
            set { channel = value; }
        }
    }
}
