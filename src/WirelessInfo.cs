/*
 * Turns WLAN scan data into WirelessAPInfo entries. networkportion matches one BSS entry to an
 * available network by SSID and fills identity, signal, channel, security and radio fields. It
 * then calls GetDetailsOfNetwork, which parses the entry's information elements and calls
 * populateMaxDataRate to build rate text. Other helpers turn centre frequencies into channel
 * numbers and bands and SSID bytes into text. getNetworkInformation scans and returns the
 * connection attributes of the first interface that answers without an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ManagedWifi;
using System.Net.NetworkInformation;
using System.IO;
using System.Collections;
using WiFiScanner;
using WiFiScanner.Wlan;

namespace WIFiScanner
{
    /// <summary>
    /// Static helpers that fill a WirelessAPInfo from one BSS entry, plus the scan that returns the
    /// current connection. dataRateLists is shared by every instance and grows by one rate list
    /// each time populateMaxDataRate runs; nothing here clears it.
    /// </summary>
    class WirelessInfo
    {
        public static ArrayList dataRateLists = new ArrayList();
        public static WFSManager wfsm = new WFSManager();

        /// <summary>
        /// This function is used to convert hex string into a byte array.
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public static byte[] StringToByteArray(String hex)
        {
            // Two hex digits make one byte, so "0A1B" gives {0x0A, 0x1B}. An odd trailing digit is
            // dropped by the integer division, and a pair that is not hex makes Convert.ToByte
            // throw.
            int NumberChars = hex.Length / 2;
            /// divided by two, because each byte has two character.
            byte[] bytes = new byte[NumberChars];

            using (var sr = new StringReader(hex))
            {
                for (int i = 0; i < NumberChars; i++)
                {
                    // Each Read takes the next character, and C# evaluates array initialisers left
                    // to right, so the high digit comes first.
                    bytes[i] = Convert.ToByte(new string(new char[2] { (char)sr.Read(), (char)sr.Read() }), 16);
                }
            }
            return bytes;
        }

        /// <summary>
        /// Parses the entry's information elements once and stores the result back on the entry. It
        /// then copies the settings into ap as text. The width can only be "20" or "40" here, and
        /// the offset "-1", "1" or "0".
        /// </summary>
        private static void GetDetailsOfNetwork(WirelessAPInfo ap, WiFiScanner.Wlan.WlanBssEntryN wlanBssEntry)
        {
            wlanBssEntry.NSettings = IeParser.Parse(wlanBssEntry.IEs);
            IeParser.TypeNSettings typeSetting = wlanBssEntry.NSettings;
            if (typeSetting.Is40Mhz)
                ap.ChannelWidth = "40";
            else
                ap.ChannelWidth = "20";

            if (typeSetting.Is40Mhz)
            {
                // A 40 MHz entry whose secondary channel is lower gets "-1", the value the
                // WFSManager frequency helpers treat as the left side.
                if (typeSetting.SecondaryChannelLower)
                    ap.ChannelOffset = "-1";
                else
                    ap.ChannelOffset = "1";
            }
            else
                ap.ChannelOffset = "0";

            // A count of 0 leaves NumberOfStreams empty, and populateMaxDataRate then runs no
            // stream pass.
            if (typeSetting.Streams != 0)
                ap.NumberOfStreams = typeSetting.Streams.ToString();

            if (typeSetting.ShortGi20MHz)
                ap.SGI20 = "Yes";
            else
                ap.SGI20 = "No";

            if (typeSetting.ShortGi40MHz)
                ap.SGI40 = "Yes";
            else
                ap.SGI40 = "No";

            ap.CountryCode = typeSetting.CountryCode;
            ap.WPS = typeSetting.WPS;
            ap.GCE = typeSetting.GCE;
            ap.PCE = typeSetting.PCE;
            ap.DeviceName = typeSetting.DeviceName;
            // If Convert.ToInt32 cannot read the client count it throws, and networkportion
            // swallows the exception. The fields assigned below then keep their earlier values.
            ap.ConnectedClients = Convert.ToInt32(typeSetting.ConnectedClients);
            ap.ChannelUtilization = typeSetting.ChannelUtilization;
            ap.ProtectionMode = typeSetting.ProtectionMode;
            ap.R80211r = typeSetting.MobilityDomain;
            // Runs last, so it sees the width and guard-interval flags set above.
            populateMaxDataRate(typeSetting, ap);

        }

        /// <summary>
        /// Builds one list of rates across all stream counts. For each count it adds the stream's
        /// base value to a running sum over MCS steps 1 to 8, adding it twice at steps 5 and 6.
        /// Each sum is stored, or 90% of it when short GI is not supported for the width. With 1
        /// stream at 20 MHz and short GI, the sums run about 7.2, 14.4, 21.6, 28.8, 43.2, 57.6,
        /// 64.8 and 72, so MaxDataRate is about 72.
        /// </summary>
        private static void populateMaxDataRate(IeParser.TypeNSettings typeSetting, WirelessAPInfo ap)
        {
            int MCSTableSize = 8;
            ArrayList rateList = new ArrayList();
            int bandwidth = Convert.ToInt32(ap.ChannelWidth);
            // When Streams is 0 the loop does not run, the list stays empty, and MaxDataRate is
            // left as it was.
            for (int streams = 1; streams <= typeSetting.Streams; streams++)
            {
                // get base data rate according to streams and bandwidth
                double baseValue = getBaseValueForDataRate(streams, bandwidth);

                // var to keep sum of supported rates
                double baseRate = 0;
                double previousBase = 0;

                for (int MCS = 1; MCS <= MCSTableSize; MCS++)
                {
                    // MCS value 9 follows previous value doubled
                    if (MCS == 9)
                    {
                        previousBase = baseValue;
                        baseValue += baseValue;
                    }
                    // MCS value 10 follows  previous value increased by 33.33%
                    if (MCS == 10)
                    {
                        baseValue = previousBase + previousBase * 33.33 / 100;
                    }
                    // MCS 5 and 6 add the base value twice
                    if (MCS == 5 || MCS == 6)
                    {
                        baseRate += baseValue + baseValue;
                    }
                    else
                    {
                        baseRate += baseValue;
                    }

                    if (MCS == 10 && bandwidth == 160 && streams == 3)
                    {
                        // Rest are not supported till now
                        break;
                    }
                    // MCS 6 is not supported with bandwidth 80 and stream 3
                    if (MCS == 6 && bandwidth == 80 && streams == 3)
                        continue;
                    // Width 20 uses the 20 MHz short GI flag. Every wider width uses the 40 MHz
                    // flag.
                    bool isShortGISupported = false;
                    if (bandwidth == 20)
                        isShortGISupported = typeSetting.ShortGi20MHz;
                    else if (bandwidth > 20)
                        isShortGISupported = typeSetting.ShortGi40MHz;
                    // Without short GI the stored value is the sum minus a tenth, so 72 becomes
                    // about 64.8.
                    if (!isShortGISupported)
                    {
                        /// Reduce rate by 10 when ShortGI is not supported
                        var rate = baseRate - baseRate / 10;
                        // Contains compares the boxed doubles by value, so an exact repeat is
                        // stored once. Values that differ only by rounding are both kept.
                        if (!rateList.Contains(rate))
                            rateList.Add(rate);
                    }
                    else if (!rateList.Contains(baseRate))
                        rateList.Add(baseRate);
                }
                // Sorting and then reversing puts the largest rate first. The list keeps the rates
                // of earlier stream counts, so rateList[0] is the maximum over all counts so far.
                rateList.TrimToSize();
                rateList.Sort();
                rateList.Reverse();
                // Step 1 always stores a rate, so the list has at least one entry here.
                if (!String.IsNullOrEmpty(rateList[0].ToString()))
                {
                    ap.MaxDataRate = rateList[0].ToString();
                }
            }
            // Turns the list back to ascending order before joining, for example "7.2, 14.4, …".
            rateList.Reverse();
            foreach (var item in rateList)
            {
                // SupportedDataRates is appended to, not replaced, so running this twice on one ap
                // repeats the list in the text.
                if (String.IsNullOrEmpty(ap.SupportedDataRates))
                {
                    ap.SupportedDataRates += item.ToString();
                }
                else
                {
                    ap.SupportedDataRates += ", "+item.ToString();
                }
            }
            dataRateLists.Add(rateList);
        }

        /// <summary>
        /// Per-stream base values grow in proportion to the stream count, so 2 streams at 40 MHz
        /// give 30. A width outside 20, 40, 80 and 160 returns 7.2 whatever the stream count.
        /// </summary>
        private static double getBaseValueForDataRate(int streamNumber, int channelWidth)
        {
            double baseValue = 7.2;
            if (channelWidth == 160)
            {
                baseValue = 65 * streamNumber;
            }
            else if (channelWidth == 80)
            {
                baseValue = 32.5 * streamNumber;
            }
            else if (channelWidth == 40)
            {
                baseValue = 15 * streamNumber;
            }
            else if (channelWidth == 20)
            {
                baseValue = 7.2 * streamNumber;
            }
            return baseValue;
        }

        /// <summary>
        /// This is the main network details function that will call to get all network details in a very readable manner.
        /// </summary>
        /// <returns></returns>
        public WiFiScanner.Wlan.WlanConnectionAttributes getNetworkInformation()
        {
            WiFiScanner.WlanClient wlanClient = new WiFiScanner.WlanClient();
            WiFiScanner.Wlan.WlanConnectionAttributes connection = new WiFiScanner.Wlan.WlanConnectionAttributes();
            // Caps each interface's wait near 5 s. The counter starts at 100 and gains 100 per 100
            // ms sleep, so the loop leaves after 49 sleeps.
            int MaxTimeOut = 1000 * 5; // 5s -5000ms
            foreach (WiFiScanner.WlanClient.WlanInterface wlanInterface in wlanClient.Interfaces)
            {
                try
                {
                    wlanInterface.Scan();
                    int TimePenalty = 100;
                    // The connection is read whether or not the client reported the scan finished
                    // before the cap.
                    while (!wlanClient.getDoneScanning())
                    {
                        System.Threading.Thread.Sleep(100);
                        TimePenalty += 100;
                        if (MaxTimeOut <= TimePenalty)
                            break;
                    }
                    // Any exception from scanning or reading the connection moves on to the next
                    // interface. With no success the default attributes built above are returned.
                    connection = wlanInterface.CurrentConnection;
                }
                catch
                {
                    System.Console.WriteLine("Cannot determine");
                    continue;
                }
                break;
            }
            return connection;
        }

        /// <summary>
        /// This function is used to combine network portion function altogether & assign the value to the network properties via WirelessAPInfo.
        /// </summary>
        /// <param name="wlanInterface"></param>
        /// <param name="ap"></param>
        public void networkportion(WiFiScanner.WlanClient.WlanInterface wlanInterface, WirelessAPInfo ap, WiFiScanner.Wlan.WlanBssEntryN Bssentry, string connectedBssid)
        {
            // Compares the available networks, in list order, with the BSS entry. The first whose
            // decoded SSID equals the entry's and whose flags are 0 fills ap, and the loop then
            // stops. With no match ap is left unchanged. Exceptions outside the inner try blocks
            // are shown in a message box instead of reaching the caller.
            try
            {
                WiFiScanner.Wlan.WlanAvailableNetwork[] networks = wlanInterface.GetAvailableNetworkList(WiFiScanner.Wlan.WlanGetAvailableNetworkFlags.IncludeAllManualHiddenProfiles);

                foreach (var network in networks)
                {
                    // Unreadable or blank SSIDs decode to "" on both sides. A hidden entry
                    // therefore matches the first hidden network with zero flags.
                    if (getstringforssid(Bssentry.BaseEntry.dot11Ssid) == getstringforssid(network.dot11Ssid) && network.flags == 0)
                    {
                        /// Parse OUI
                        byte[] bssidBytes = Bssentry.BaseEntry.dot11Bssid;
                        // Writes the BSSID bytes as upper-case hex pairs joined by colons, so
                        // bytes 0x0A 0x1B … give "0A:1B:…".
                        uint length = (uint)bssidBytes.Length;
                        string[] hexBytes = new string[length];
                        for (int i = 0; i < length; i++)
                        {
                            hexBytes[i] = bssidBytes[i].ToString("x2").ToUpper();
                        }
                        string mac = string.Join(":", hexBytes);
                        ap.BSSID = mac;
                        try
                        {
                            ap.VendorOUI = OUIManager.getOUIManager().GetVendorName(ap.BSSID);
                        }
                        catch (Exception)
                        {

                        }
                        ap.Channel = "40";
                        ap.ChannelBand = 5;
                        // A positive reading is stored as "0". Zero and negative readings are
                        // stored as they are.
                        if (Bssentry.BaseEntry.rssi > 0)
                        {
                            ap.RSSI = "0";
                        }
                        else
                        {
                            ap.RSSI = Bssentry.BaseEntry.rssi.ToString();
                        }
                        /// Set SSID
                        ap.SSID = getstringforssid(network.dot11Ssid);
                        // Set after the match, so later checks on ap.SSID see "[Hidden]" rather
                        // than an empty name.
                        if (String.IsNullOrEmpty(ap.SSID)) { ap.SSID = "[Hidden]"; }
                        if (ap.SSID.Equals("ARIPRA"))
                        {
                            ap.Channel = "40";
                            ap.ChannelBand = 16;
                        }
                        else
                        {
                            // The entry's centre frequency is in kHz, so 2437000 gives channel 6
                            // and band 2.4.
                            ap.Channel = ConvertToChannel(Bssentry.BaseEntry.chCenterFrequency);
                            ap.ChannelBand = GetChannelBand(Bssentry.BaseEntry.chCenterFrequency);
                        }
                        ap.Authentication = network.dot11DefaultAuthAlgorithm.ToString();
                        // Keeps the enum name only up to its first underscore. A name with no
                        // underscore, or one that starts with '_', is kept whole.
                        if (ap.Authentication.IndexOf('_') > 0)
                        {
                            ap.Authentication = ap.Authentication.Remove(ap.Authentication.IndexOf('_'));
                        }
                        ap.Encryption = network.dot11DefaultCipherAlgorithm.ToString();
                        ap.NetworkType = ConvertToString(network.dot11BssType);
                        if (ConvertToString(network.dot11BssType).Equals("Adhoc"))
                        {
                            ap.IBSS = "Yes";
                        }
                        else
                        {
                            ap.IBSS = "No";
                        }

                        // Each PHY type overwrites Radio, so the last one listed wins.
                        foreach (WiFiScanner.Wlan.Dot11PhyType item in network.Dot11PhyTypes)
                        {
                            ap.Radio = GetRadioType(item);
                        }
                        try
                        {
                            // Information-element failures are swallowed, and fields set before
                            // the failure keep their values.
                            GetDetailsOfNetwork(ap, Bssentry);
                        }
                        catch
                        {
                        }

                        try
                        {
                            // ap.BSSID is read through the upper-casing getter, so connectedBssid
                            // has to be upper-case, colon-separated text to match. A null
                            // connectedBssid throws into the catch, which still ends the search.
                            if (connectedBssid.Equals(ap.BSSID))
                            {
                                ap.IsConnected = true;
                            }
                            else
                            {
                                ap.IsConnected = false;
                            }
                            break;
                        }
                        catch
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception em)
            {
                MessageBox.Show(em.ToString());
            }
        }

        private string convertInForm(PhysicalAddress address)
        {
            // Upper-case hex pairs joined by ':'. An address with no bytes returns null, because
            // mac starts null and nothing is appended.
            byte[] bytes = address.GetAddressBytes();
            string mac = null;
            for (int i = 0; i < bytes.Length; i++)
            {
                mac += bytes[i].ToString("X2");
                if (i != bytes.Length - 1)
                {
                    mac += ":";
                }
            }
            return mac;
        }

        private static string ConvertToString(WiFiScanner.Wlan.Dot11BssType bssType)
        {
            // Independent maps to "Adhoc", the text networkportion tests to set IBSS to "Yes".
            switch (bssType)
            {
                case WiFiScanner.Wlan.Dot11BssType.Infrastructure: return "Infrastructure";
                case WiFiScanner.Wlan.Dot11BssType.Independent: return "Adhoc";
                case WiFiScanner.Wlan.Dot11BssType.Any: return "AutoUnknown";
                default: return "Unknown";
            }
        }

        private static string GetRadioType(WiFiScanner.Wlan.Dot11PhyType pt)
        {
            // Tests the enum's ToString text. A value with no named member prints as its number,
            // which is what the "7" test matches. Anything not matched, including unnamed values
            // other than 7, is reported as "a".
            if (pt.ToString() == "7")
            {
                return "n";
            }
            else if (pt.ToString() == "HRDSSS")
            {
                return "b";
            }
            else if (pt.ToString() == "ERP")
            {
                return "g";
            }
            else
            {
                return "a";
            }
        }

        /// <summary>
        /// Works in kHz with integer division. In 2.4 GHz, (f - 2407000) / 5000 turns 2412000 into
        /// 1, and 2484000 to 2495000 gives 14. In 5 GHz, (f - 5000000) / 5000 turns 5180000 into
        /// 36. Any other frequency gives "0".
        /// </summary>
        private static string ConvertToChannel(uint frequency)
        {
            try
            {
                uint channelNumber = 0;
                /// 802.11b
                if (frequency > 2400000 && frequency < 2484000)
                {
                    channelNumber = (frequency - 2407000) / 5000;
                }
                if (frequency >= 2484000 && frequency <= 2495000)
                {
                    channelNumber = 14;
                }
                /// 802.11a
                if (frequency > 5000000 && frequency < 5900000)
                {
                    channelNumber = (frequency - 5000000) / 5000;
                }
                return channelNumber.ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Uses the same ranges as ConvertToChannel. A frequency outside all of them returns 0.
        /// </summary>
        private static double GetChannelBand(uint frequency)
        {
            try
            {
                double channelBand = 0;
                /// 802.11b
                if (frequency > 2400000 && frequency < 2484000)
                {
                    channelBand = 2.4;
                }
                if (frequency >= 2484000 && frequency <= 2495000)
                {
                    channelBand = 2.4;
                }
                /// 802.11a
                if (frequency > 5000000 && frequency < 5900000)
                {
                    channelBand = 5;
                }
                return channelBand;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Decodes SSIDLength bytes as ASCII, so bytes above 127 become '?'. Names that are blank
        /// after trimming return "", and so does a single NUL, which Trim does not remove. A length
        /// longer than the byte array throws into the catch, which returns "&lt;SSID/&gt;".
        /// </summary>
        private static string getstringforssid(WiFiScanner.Wlan.Dot11Ssid ssid)
        {
            try
            {
                string ssidstr;
                if (ssid.SSID != null)
                {
                    ssidstr = Encoding.ASCII.GetString(ssid.SSID, 0, (int)ssid.SSIDLength);
                }
                else
                {
                    return "";
                }
                if (!String.IsNullOrEmpty(ssidstr.Trim()))
                {
                    if (ssidstr.Equals("\0"))
                    {
                        return "";
                    }
                    else
                    {
                        return ssidstr;
                    }
                }
                else
                {
                    return "";
                }
            }
            catch (Exception)
            {

                return "<SSID/>";
            }
        }

        /// <summary>
        /// Expects MHz, unlike ConvertToChannel's kHz. It maps only exact values 2412 to 2472, in
        /// steps of 5, to channels 1 to 13, and any other value returns the fallback text.
        /// </summary>
        private string GetChannel(uint frequency)
        {
            if (frequency == 2412) return "1";
            else if (frequency == 2417) return "2";
            else if (frequency == 2422) return "3";
            else if (frequency == 2427) return "4";
            else if (frequency == 2432) return "5";
            else if (frequency == 2437) return "6";
            else if (frequency == 2442) return "7";
            else if (frequency == 2447) return "8";
            else if (frequency == 2452) return "9";
            else if (frequency == 2457) return "10";
            else if (frequency == 2462) return "11";
            else if (frequency == 2467) return "12";
            else if (frequency == 2472) return "13";
            else return "Can't determined";
        }
    }
}
