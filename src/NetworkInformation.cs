using System;
using System.Text;
using WiFiScanner.Wlan;

namespace WiFiScanner
{
    /// <summary>
    /// The network the wireless adapter is connected to, as the WLAN service reports it.
    /// </summary>
    class NetworkInformation
    {
        /// <summary>
        /// SSID, BSSID ("XX:XX:XX:XX:XX:XX") and RSSI in dBm (from the signal quality, 0 being -100
        /// and 100 being -50) of the current connection; all empty when nothing is connected.
        /// </summary>
        public NetworkInfoUtil getNetworkInformation()
        {
            NetworkInfoUtil info = new NetworkInfoUtil();
            WlanAssociationAttributes association = new WIFiScanner.WirelessInfo().getNetworkInformation().wlanAssociationAttributes;
            if (association.dot11Bssid == null)
            {
                return info;
            }
            info.Ssid = Encoding.ASCII.GetString(association.dot11Ssid.SSID, 0, (int)association.dot11Ssid.SSIDLength);
            info.Bssid = WFSUtils.addSeparators(association.Dot11Bssid.ToString());
            info.Rssi = ((int)association.wlanSignalQuality / 2 - 100).ToString();
            return info;
        }
    }
}
