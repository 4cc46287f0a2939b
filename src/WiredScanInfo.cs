/*
 * Holds one wired device found by a scan: its IP address, MAC address, a type and the time it was
 * last seen, each exposed through a plain get/set property.
 */
using System;
using System.Text;
using System.Windows.Forms;


namespace WiFiScanner
{
    public class WiredScanInfo
    {
        string ipAddress;
        string macAddress;
        string type;
        DateTime lastSeen;

        public String IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }
        public String MacAddress
        {
            get { return macAddress; }
            set { macAddress = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public DateTime LastSeen
        {
            get { return lastSeen; }
            set { lastSeen = value; }
        }
        /// <summary>
        /// Writes one element-style line per field in the order IpAddress, MacAddress, LastSeen,
        /// Type. Values are inserted as they are, and LastSeen uses DateTime's default
        /// culture-dependent text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strBui = new StringBuilder();

            strBui.AppendLine("<" + "IpAddress" + ">" + ipAddress + "</" + "IpAddress" + ">");

            strBui.AppendLine("<" + "MacAddress" + ">" + macAddress + "</" + "MacAddress" + ">");

            strBui.AppendLine("<" + "LastSeen" + ">" + lastSeen + "</" + "LastSeen" + ">");

            strBui.AppendLine("<" + "Type" + ">" + type + "</" + "Type" + ">");

            return strBui.ToString();
        }


    }
}
