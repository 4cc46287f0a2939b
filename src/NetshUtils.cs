/*
 * Collects nearby Wi-Fi access points and wired LAN neighbours, and turns raw API, command and
 * scanner output into WirelessAPInfo and WiredScanInfo records. On the native WLAN path,
 * GetWirelessInfo scans every interface and networkportion fills each BSS entry's basic fields.
 * GetDetailsOfNetwork then decodes the entry's information elements, and populateMaxDataRate
 * derives the rate ladder. Labelled scan text goes through parseWirelessScanResult, and scanner
 * XML goes through parseWirelessScanResultOfXP, parseIEData, BuildInformationElementsXP and
 * GetDetailsOfNetworkXP. ARP table text is mined with the static MAC and IP regexes by
 * parseARPOutput and getMapOfARPEntries. Rate computation reads the channel width back from the
 * record, so it must already be set, and each computed ladder is appended to the shared static
 * dataRateLists.
 */
using ManagedWifi;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;
namespace WiFiScanner
{
    /// <summary>
    /// Every member except convertInForm is static, so the regexes, the WlanClient field and
    /// dataRateLists are shared by every caller in the process.
    /// </summary>
    public class NetshUtils
    {
       
        /// <summary>
        /// Six pairs of hex digits joined by ':' or '-', in either case. The pattern is not
        /// anchored, so it finds a MAC anywhere inside a longer line.
        /// </summary>
        private static Regex forMacAddress = new Regex("[0-9a-f]{2}[:-][0-9a-f]{2}[:-][0-9a-f]{2}[:-][0-9a-f]{2}[:-][0-9a-f]{2}[:-][0-9a-f]{2}", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static Regex forIpAddress = new Regex("[0-9]{1,3}[.][0-9]{1,3}[.][0-9]{1,3}[.][0-9]{1,3}", RegexOptions.IgnoreCase | RegexOptions.Compiled);


        /// <summary>
        /// Matches any single character that is not a decimal digit.
        /// </summary>
        private static Regex forType = new Regex("[^0-9]");

        /// <summary>
        /// Created once, when the class is first used; GetWirelessInfo builds its own local client
        /// instead of using this one.
        /// </summary>
        static WlanClient WirelessClients = new WlanClient();
        #region Data

        /// <summary>
        /// Element ID constants, each named for the element it identifies.
        /// </summary>
        const int TAG_SSID = 0;
        const int TAG_SUPP_RATES = 1;
        const int TAG_EXT_SUPP_RATES = 50;
        const int TAG_HT_CAPABILITY = 45;
        const int TAG_RSN_IE = 48;
        const int TAG_HT_INFO = 61;
        const int TAG_VENDOR_SPECIFIC_IE = 221;
        const int TAG_POWER_CAPABILITY = 33;
        #endregion

        /// <summary>
        /// Runs xp_scanner.exe from a fixed subfolder of the common application data folder and
        /// returns everything it writes to standard output as one string. Returns an empty string
        /// when that folder is absent.
        /// </summary>
        public static string ExecuteScannerOnXP()
        {
            try
            {
                Process process = new Process();
                // Stays empty unless the folder check below succeeds; otherwise the method returns
                // before the process is started.
                string location = "";
                // Configure the process using the StartInfo properties.
                if (Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\MireTor\\WiFi Scanner"))
                {
                    location = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\MireTor\\WiFi Scanner";
                }
                else { return "";}


                // Only the folder is checked. If the executable itself is missing, Start throws
                // and the exception is passed on to the caller.
                process.StartInfo.FileName = location + "\\xp_scanner.exe";
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                string str = "";
                // A failure while reading output is swallowed, so the caller then receives an
                // empty string instead of an exception.
                try
                {
                    // ReadToEnd blocks until the scanner closes its output stream, normally when
                    // it exits.
                    str = process.StandardOutput.ReadToEnd();
                }
                catch { }
                process.Dispose();
                return str;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static string ExecuteCommandSync(string command)
        {
            // Passing the text through cmd /c lets the command use shell features such as pipes
            // and redirection; cmd exits once the command finishes.
            ProcessStartInfo procStartInfo = new ProcessStartInfo("cmd", "/c " + command);


            procStartInfo.RedirectStandardOutput = true;
            procStartInfo.UseShellExecute = false;
            procStartInfo.CreateNoWindow = true;

            System.Diagnostics.Process pProcess = new System.Diagnostics.Process();
            pProcess.StartInfo = procStartInfo;
            pProcess.Start();
            // Only standard output is captured; error text is not redirected and is not part of
            // the result. ReadToEnd blocks until the command's output stream closes.
            string result = pProcess.StandardOutput.ReadToEnd();
            pProcess.Dispose();
            return result;
        }


        /// <summary>
        /// Turns ARP table text into one WiredScanInfo per distinct MAC address, attaching the IP
        /// address found on the same line and a UTC timestamp.
        /// </summary>
        public static LinkedList<WiredScanInfo> parseARPOutput(string str)
        {
            LinkedList<WiredScanInfo> arpList = new LinkedList<WiredScanInfo>();
            // Empty input, or text starting with "No ARP Entries", yields an empty list rather
            // than null.
            if (string.IsNullOrEmpty(str) || str.StartsWith("No ARP Entries"))
            {
                return arpList;
            }
            // Lines keep any trailing '\r' after this split; the regexes search inside the line,
            // so matching is unaffected.
            string[] arry = str.Split('\n');
            // Records the MACs already emitted, so a MAC seen on several lines gives only one
            // entry, built from the first such line.
            LinkedList<string> arpdata = new LinkedList<string>();
            foreach (string info in arry)
            {
                WiredScanInfo arpinfo = null;

                if (forMacAddress.IsMatch(info))
                {
                    string macAddress = "";
                    MatchCollection matches = forMacAddress.Matches(info);
                    // If a line holds several MAC-like strings, the loop leaves the last one in
                    // macAddress.
                    foreach (Match nextMatch in matches)
                    {
                        GroupCollection group = nextMatch.Groups;

                        macAddress = group[0].Value;

                    }
                    // Skips duplicates, the hyphenated broadcast address, and any MAC whose second
                    // hex digit is 2, 6, a or e. For example, a MAC starting 02- or 0a- is dropped
                    // and one starting 00- is kept. Any regex match has at least two characters,
                    // so the index 1 lookups are in range.
                    if (!arpdata.Contains(macAddress) && !macAddress.ToLower().Equals("ff-ff-ff-ff-ff-ff") && !macAddress.ToLower().StartsWith("02-") && macAddress.ToLower().ToCharArray()[1] != '2' && macAddress.ToLower().ToCharArray()[1] != '6' && macAddress.ToLower().ToCharArray()[1] != 'a' && macAddress.ToLower().ToCharArray()[1] != 'e')
                    {
                        arpinfo = new WiredScanInfo();
                        arpinfo.MacAddress = macAddress;
                        arpdata.AddLast(macAddress);
                        // A line with a MAC but no IP still produces an entry, with only
                        // MacAddress set.
                        if (forIpAddress.IsMatch(info))
                        {

                            MatchCollection ipaddress = forIpAddress.Matches(info);
                            // With several IP-like strings on the line, the last one wins.
                            // LastSeen is set only when an IP is found.
                            foreach (Match nextMatch in ipaddress)
                            {
                                GroupCollection ipgroup = nextMatch.Groups;
                                arpinfo.IpAddress = ipgroup[0].Value;
                                arpinfo.LastSeen = DateTime.UtcNow;
                            }

                        }
                        if (arpinfo != null)
                            arpList.AddLast(arpinfo);

                    }
                }



            }

            return arpList;
        }


        /// <summary>
        /// Works like parseARPOutput but returns a dictionary from upper-cased MAC to IP, and lines
        /// without an IP are ignored.
        /// </summary>
        public static Dictionary<string, string> getMapOfARPEntries(string str)
        {
            Dictionary<string, string> arpList = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(str) || str.StartsWith("No ARP Entries"))
            {
                return arpList;
            }
            string[] arry = str.Split('\n');
            LinkedList<string> arpdata = new LinkedList<string>();
            foreach (string info in arry)
            {

                string macAddress = "";
                if (forMacAddress.IsMatch(info))
                {
                    MatchCollection matches = forMacAddress.Matches(info);
                    foreach (Match nextMatch in matches)
                    {
                        GroupCollection group = nextMatch.Groups;

                        macAddress = group[0].Value;

                    }
                    // Same acceptance rule as parseARPOutput: broadcast and MACs whose second
                    // digit is 2, 6, a or e are dropped.
                    if (!arpdata.Contains(macAddress) && !macAddress.ToLower().Equals("ff-ff-ff-ff-ff-ff") && !macAddress.ToLower().StartsWith("02-") && macAddress.ToLower().ToCharArray()[1] != '2' && macAddress.ToLower().ToCharArray()[1] != '6' && macAddress.ToLower().ToCharArray()[1] != 'a' && macAddress.ToLower().ToCharArray()[1] != 'e')
                    {

                        if (forIpAddress.IsMatch(info))
                        {

                            MatchCollection ipaddress = forIpAddress.Matches(info);
                            foreach (Match nextMatch in ipaddress)
                            {
                                GroupCollection ipgroup = nextMatch.Groups;
                                // The key check keeps the first IP stored for a MAC and ignores
                                // later lines or later IP matches for it, so Add never throws on a
                                // duplicate key.
                                if (!arpList.ContainsKey(macAddress.ToUpper()))
                                    arpList.Add(macAddress.ToUpper(), ipgroup[0].Value);
                            }

                        }


                    }
                }



            }

            return arpList;
        }

        /// <summary>
        /// Scans with the native WLAN API and returns one WirelessAPInfo per BSS entry reported by
        /// each interface. Returns null only if the outer block fails, for example while
        /// enumerating interfaces. An error on a single interface just skips that interface's
        /// remaining entries.
        /// </summary>
        public static LinkedList<WirelessAPInfo> GetWirelessInfo()
        {

            WlanClient client = new WlanClient();

            // Upper bound, in milliseconds, on waiting for one interface's scan to finish.
            int scanTimeout = 5000;
            try
            {
                LinkedList<WirelessAPInfo> wifiList = new LinkedList<WirelessAPInfo>();
                int interfaceCount = 0;
                foreach (WlanClient.WlanInterface wlanIface in client.Interfaces)
                {
                    try
                    {
                        // Scan only starts the scan; the loop below polls the client until it
                        // reports completion or the timeout runs out.
                        wlanIface.Scan();

                        // Starts at 100 and grows by 100 per 100 ms sleep, so the loop gives up
                        // after 49 sleeps, about 4.9 seconds. The BSS list is then read whether or
                        // not the scan has finished.
                        int waitScanTime = 100;

                        //wait till scan is in progress
                        while (!client.getDoneScanning())
                        {
                            System.Threading.Thread.Sleep(100);
                            waitScanTime = waitScanTime + 100;

                            if (scanTimeout <= waitScanTime)
                            {
                                break;
                            }

                        }


                        interfaceCount++;
                        // Each entry becomes a record even if networkportion finds no matching
                        // available network, in which case the record stays unfilled.
                        Wlan.WlanBssEntryN[] wlanBssEntries = wlanIface.GetNetworkBssList();
                        foreach (Wlan.WlanBssEntryN wlanBssEntry in wlanBssEntries)
                        {

                            WirelessAPInfo ap = new WirelessAPInfo();
                            // The SSID text of the BSS entry is used to find its available-network
                            // entry, which supplies the security and type details.
                            networkportion((getstringforssid(wlanBssEntry.BaseEntry.dot11Ssid)), wlanIface, ap, wlanBssEntry);

                            wifiList.AddLast(ap);

                        }
                    }
                    catch
                    {

                    }
                }

                return wifiList;
            }
            catch
            {
                return null;

            }
        }

        /// <summary>
        /// Decodes the BSS entry's raw information elements with IeParser.Parse and copies the
        /// high-throughput settings into the record as display strings. ChannelWidth must be
        /// written before populateMaxDataRate runs, because that method reads it back from the
        /// record.
        /// </summary>
        private static void GetDetailsOfNetwork(WirelessAPInfo ap,Wlan.WlanBssEntryN wlanBssEntry)
        {
            wlanBssEntry.NSettings =ManagedWifi.IeParser.Parse(wlanBssEntry.IEs);
            IeParser.TypeNSettings typeSetting = wlanBssEntry.NSettings;
            if (typeSetting.Is40Mhz)
                ap.ChannelWidth = "40";
            else
                ap.ChannelWidth = "20";
            // A 40 MHz channel reports its secondary channel as -1 when it lies below the primary
            // and 1 otherwise; 20 MHz reports 0.
            if (typeSetting.Is40Mhz)
            {
                if (typeSetting.SecondaryChannelLower)
                {
                    ap.ChannelOffset = "-1";
                    
                }
                else
                {
                    ap.ChannelOffset = "1";
                }
            }
            else
            {
                ap.ChannelOffset = "0";
            }

            // A zero stream count leaves NumberOfStreams untouched, and populateMaxDataRate then
            // runs no passes.
            if (typeSetting.Streams != 0)
            {
 
                ap.NumberOfStreams = typeSetting.Streams.ToString();
            }

            if (typeSetting.ShortGi20MHz)
            {
                ap.SGI20 = "Yes";
            }
            else
            {
                ap.SGI20 = "No";
            }

            if (typeSetting.ShortGi40MHz)
            {
                ap.SGI40 = "Yes";
            }
            else
            {
                ap.SGI40 = "No";
            }
            // The GCE and PCE assignments below overwrite the values networkportion set from the
            // default cipher before calling this method.
            ap.CountryCode = typeSetting.CountryCode;
            ap.WPS = typeSetting.WPS;
            ap.GCE = typeSetting.GCE;
            ap.PCE = typeSetting.PCE;
            ap.DeviceName = typeSetting.DeviceName;
            ap.ConnectedClients = Convert.ToInt32(typeSetting.ConnectedClients);
            populateMaxDataRate(typeSetting,ap);
        }

        /// <summary>
        /// Maps settings already built from the scanner XML's elements, so no raw element buffer is
        /// parsed here.
        /// </summary>
        private static void GetDetailsOfNetworkXP(WirelessAPInfo ap, IeParser.TypeNSettings typeSetting)
        {
            if (typeSetting.Is40Mhz)
                ap.ChannelWidth = "40";
            else
                ap.ChannelWidth = "20";
            if (typeSetting.Is40Mhz)
            {
                if (typeSetting.SecondaryChannelLower)
                {
                    ap.ChannelOffset = "-1";

                }
                else
                {
                    ap.ChannelOffset = "1";
                }
            }
            else
            {
                ap.ChannelOffset = "0";
            }

            if (typeSetting.Streams != 0)
            {

                ap.NumberOfStreams = typeSetting.Streams.ToString();
            }

            if (typeSetting.ShortGi20MHz)
            {
                ap.SGI20 = "Yes";
            }
            else
            {
                ap.SGI20 = "No";
            }

            if (typeSetting.ShortGi40MHz)
            {
                ap.SGI40 = "Yes";
            }
            else
            {
                ap.SGI40 = "No";
            }
            ap.CountryCode = typeSetting.CountryCode;
            ap.WPS = typeSetting.WPS;
            ap.GCE = typeSetting.GCE;
            ap.PCE = typeSetting.PCE;
            ap.DeviceName = typeSetting.DeviceName;
            ap.ConnectedClients = Convert.ToInt32(typeSetting.ConnectedClients);
            // Runs last because it reads ChannelWidth, set above, back from the record.
            populateMaxDataRate(typeSetting, ap);
        }

        /// <summary>
        /// Takes the stream count and the short guard interval flags from the record's strings, not
        /// from parsed settings.
        /// </summary>
        private static void populateMaxDataRateforXP(WirelessAPInfo ap)
        {

            int MCSTableSize = 8;
            // Convert.ToInt32 of a null string gives 0. A width of 0 makes getBaseValueForDataRate
            // fall back to 7.2 and selects neither guard-interval flag.
            int channelWidth = Convert.ToInt32(ap.ChannelWidth);
            // A null NumberOfStreams converts to 0, so the loop runs no passes and only an empty
            // ladder is stored.
            int streamNumber = Convert.ToInt32(ap.NumberOfStreams);
            ArrayList drList = new ArrayList();
            for (int i = 1; i <= streamNumber; i++)
            {
                // Same per-stream base and eight-step ladder as populateMaxDataRate.
                double baseValue_dataRate = getBaseValueForDataRate(i, channelWidth);
                double nextValue = 0;
                double previousBase = 0;
                for (int j = 1; j <= MCSTableSize; j++)
                {
                    if (j == 9)
                    {
                        previousBase = baseValue_dataRate;
                        baseValue_dataRate = baseValue_dataRate + baseValue_dataRate;

                    }
                    if (j == 10)
                    {
                        baseValue_dataRate = previousBase + (previousBase * 33.33) / 100;
                    }
                    if (j == 5 || j == 6)
                    {
                        nextValue = nextValue + baseValue_dataRate + baseValue_dataRate;
                    }
                    else
                    {
                        nextValue = nextValue + baseValue_dataRate;
                    }

                    if (j == 10 && channelWidth == 160 && i == 3) { break; }
                    if (j == 6 && channelWidth == 80 && i == 3) { continue; }



                    bool shortGuardInterval = false;
                    if (channelWidth == 20)
                    {
                        shortGuardInterval = Convert.ToBoolean(ap.SGI20);
                    }
                    else if (channelWidth > 20)
                    {
                        shortGuardInterval = Convert.ToBoolean(ap.SGI40);
                    }

                    if (!shortGuardInterval)
                    {
                        double normalGuardInterval = nextValue - (nextValue / 10);
                        if (!drList.Contains(normalGuardInterval))
                            drList.Add(normalGuardInterval);
                    }
                    else
                    {
                        if (!drList.Contains(nextValue))
                            drList.Add(nextValue);
                    }




                }
                drList.TrimToSize();
                drList.Sort();
                drList.Reverse();
                if (!string.IsNullOrEmpty(drList[0].ToString()))
                {
                    ap.MaxDataRate = drList[0].ToString();
                }


            }
            drList.Reverse();
            foreach (double i in drList)
            {
                if (string.IsNullOrEmpty(ap.SupportedDataRates))
                {
                    ap.SupportedDataRates = ap.SupportedDataRates + i.ToString();
                }
                else
                {
                    ap.SupportedDataRates = ap.SupportedDataRates + ", " + i.ToString();
                }

            }
            dataRateLists.Add(drList);

        }

        /// <summary>
        /// Builds the record's data rate ladder from the stream count, the channel width and the
        /// short guard interval flags. MaxDataRate gets the highest value, and SupportedDataRates
        /// gets every value in ascending order, comma separated.
        /// </summary>
        private static void populateMaxDataRate(IeParser.TypeNSettings typeSetting, WirelessAPInfo ap)
        {

            // Eight steps per stream count.
            int MCSTableSize = 8;
            int channelWidth = Convert.ToInt32(ap.ChannelWidth);
            ArrayList drList = new ArrayList();
            // Each pass takes its base from its own stream count i, so the list holds the rates of
            // every stream count; the Contains checks keep duplicates out of the list.
            for (int i = 1; i <= typeSetting.Streams; i++)
            {
                // Base step for this stream count, for example 7.2 for one stream at 20 MHz or 30
                // for two streams at 40 MHz.
                double baseValue_dataRate = getBaseValueForDataRate(i, channelWidth);
                double nextValue = 0;
                double previousBase = 0;
                for (int j = 1; j <= MCSTableSize; j++)
                {
                    if (j == 9)
                    {
                        previousBase = baseValue_dataRate;
                        baseValue_dataRate = baseValue_dataRate + baseValue_dataRate;

                    }
                    if (j == 10)
                    {
                        baseValue_dataRate = previousBase + (previousBase * 33.33) / 100;
                    }
                    // Steps 5 and 6 add two base steps instead of one. With base 7.2 the running
                    // totals are about 7.2, 14.4, 21.6, 28.8, 43.2, 57.6, 64.8 and 72.
                    if (j == 5 || j == 6)
                    {
                        nextValue = nextValue + baseValue_dataRate + baseValue_dataRate;
                    }
                    else
                    {
                        nextValue = nextValue + baseValue_dataRate;
                    }

                    if (j == 10 && channelWidth == 160 && i == 3) { break; }
                    // For three streams at 80 MHz the sixth total is left out of the list, though
                    // it still feeds the later totals.
                    if (j == 6 && channelWidth == 80 && i == 3) { continue; }



                    // Widths above 20 MHz use the 40 MHz short guard interval flag; a width of 0
                    // uses neither and counts as long guard interval.
                    bool shortGuardInterval = false;
                    if (channelWidth == 20)
                    {
                        shortGuardInterval = typeSetting.ShortGi20MHz;
                    }
                    else if (channelWidth > 20)
                    {
                        shortGuardInterval = typeSetting.ShortGi40MHz;
                    }

                    if (!shortGuardInterval)
                    {
                        // Without short guard interval each total is cut by a tenth. For one
                        // stream at 20 MHz the values run about 6.48, 12.96, 19.44, 25.92, 38.88,
                        // 51.84, 58.32 and 64.8.
                        double normalGuardInterval = nextValue - (nextValue / 10);
                        if (!drList.Contains(normalGuardInterval))
                            drList.Add(normalGuardInterval);
                    }
                    else
                    {
                        // Contains compares doubles exactly, so only identical totals are treated
                        // as repeats.
                        if (!drList.Contains(nextValue))
                            drList.Add(nextValue);
                    }




                }
                drList.TrimToSize();
                // Sort then Reverse leaves the list descending, so element 0 is the highest rate.
                // This runs after each pass, so MaxDataRate ends as the highest value over all
                // stream counts.
                drList.Sort();
                drList.Reverse();
                // Element 0 exists here because the first step of each pass is always offered to
                // the list.
                if (!string.IsNullOrEmpty(drList[0].ToString()))
                {
                    ap.MaxDataRate = drList[0].ToString();
                }
               

            }
            // The list is descending after the last pass, so one more Reverse makes it ascending
            // before it is joined.
            drList.Reverse();
            foreach (double i in drList)
            {
                // Values are appended to whatever SupportedDataRates already holds, with ", "
                // between entries; only a value added to an empty field gets no separator.
                // ToString uses the current culture's decimal separator.
                if (string.IsNullOrEmpty(ap.SupportedDataRates))
                {
                    ap.SupportedDataRates = ap.SupportedDataRates + i.ToString();
                }
                else
                {
                    ap.SupportedDataRates = ap.SupportedDataRates + ", " + i.ToString();
                }

            }
            // Every computed ladder is kept in the shared static list dataRateLists, and that list
            // grows on each call.
            dataRateLists.Add(drList);

        }


        /// <summary>
        /// Public and static, so ladders from every record in the process collect here; nothing in
        /// this class removes entries.
        /// </summary>
        public static ArrayList dataRateLists = new ArrayList();
        /// <summary>
        /// Base rate for one step: 7.2, 15, 32.5 or 65 per stream at 20, 40, 80 or 160 MHz. For
        /// example, three streams at 80 MHz give 97.5. Any other width returns 7.2 regardless of
        /// stream count.
        /// </summary>
        private static double getBaseValueForDataRate(int streamNumber,int channelWidth)
        {
            double baseValue_dataRate = 7.2;

            if (channelWidth == 20)
            {
                baseValue_dataRate = 7.2 * streamNumber;
            }
            else if (channelWidth == 40)
            {
                baseValue_dataRate = 15 * streamNumber;
            }
            else if (channelWidth == 80)
            {
                baseValue_dataRate = 32.5 * streamNumber;
            }
            else if (channelWidth == 160)
            {
                baseValue_dataRate = 65 * streamNumber;
            }
            return baseValue_dataRate;
        }

        /// <summary>
        /// Finds the available network whose SSID matches the BSS entry and whose flags are all
        /// clear, copies its details into ap, then decodes the information elements. Only the first
        /// match is used; with no match, ap is left untouched.
        /// </summary>
        private static void networkportion(string ssid, WlanClient.WlanInterface wlanInterface, WirelessAPInfo ap,Wlan.WlanBssEntryN Bssentry)
        {
            Wlan.WlanAvailableNetwork[] networks = wlanInterface.GetAvailableNetworkList(Wlan.WlanGetAvailableNetworkFlags.IncludeAllManualHiddenProfiles);

            foreach (Wlan.WlanAvailableNetwork network in networks)
            {
                // Entries with any flag bit set are skipped.
                if (ssid == (getstringforssid(network.dot11Ssid)) && (int)network.flags == 0)
                {
                    // The BSSID bytes are formatted as uppercase hex pairs joined by ':', so a
                    // byte of 0x0a becomes "0A".
                    byte[] macArray = Bssentry.BaseEntry.dot11Bssid;

                    uint macLength = (uint)macArray.Length;

                    string[] hexArray = new string[macLength];

                    for (int i = 0; i < macLength; ++i)
                    {
                        hexArray[i] = macArray[i].ToString("x2").ToUpper();
                    }

                    string macaddres = string.Join(":", hexArray);
                    ap.BSSID = macaddres;
                    // ConvertToChannel takes kHz, so 2437000 becomes channel "6".
                    ap.Channel = ConvertToChannel(Bssentry.BaseEntry.chCenterFrequency);
                    ap.RSSI = Bssentry.BaseEntry.rssi.ToString();
                    ap.SSID = getstringforssid(network.dot11Ssid);
                    // getstringforssid returns an empty string when the SSID's first byte is zero,
                    // and that is shown as "[Hidden]".
                    if (string.IsNullOrEmpty(ap.SSID))
                    {
                        ap.SSID = "[Hidden]";
                    }
                    ap.Authentication = network.dot11DefaultAuthAlgorithm.ToString();
                    // Keeps only the text before the first underscore of the enum name. A name
                    // with no underscore, or one that starts with it, is kept whole.
                    if (ap.Authentication.IndexOf('_') > 0)
                    {
                        ap.Authentication = ap.Authentication.Remove(ap.Authentication.IndexOf('_'));
                    }
                    ap.Encryption = network.dot11DefaultCipherAlgorithm.ToString();
                    // Group and pairwise cipher both start as the default cipher;
                    // GetDetailsOfNetwork below replaces them with the values parsed from the
                    // elements.
                    ap.GCE = ap.Encryption;
                    ap.PCE = ap.GCE;
                    ap.NetworkType = ConvertToString(network.dot11BssType);
                    // The "Adhoc" text from ConvertToString marks an independent BSS.
                    if (ConvertToString(network.dot11BssType) == "Adhoc")
                    {
                        ap.IBSS = "Yes";
                    }
                    else
                    {
                        ap.IBSS = "No";
                    }
                    // Radio ends up as the label of the last PHY type in the list, not a
                    // combination of them.
                    foreach (Wlan.Dot11PhyType pType in network.Dot11PhyTypes)
                    {
                        ap.Radio = GetRadioType(pType);
                    }
                    
                    // Must run after the assignments above, since it overwrites GCE and PCE.
                    GetDetailsOfNetwork(ap, Bssentry);


                    // Stops at the first match, so later networks with the same SSID cannot
                    // overwrite the record.
                    break;
                }
            }
        }

        

        /// <summary>
        /// Text labels for BSS types; networkportion checks only "Adhoc".
        /// </summary>
        public static string ConvertToString(Wlan.Dot11BssType bssType)
        {
            string strValue;
            switch (bssType)
            {
                case Wlan.Dot11BssType.Infrastructure:
                    strValue = "Infrastructure";
                    break;
                case Wlan.Dot11BssType.Independent:
                    strValue = "Adhoc";
                    break;
                case Wlan.Dot11BssType.Any:
                    strValue = "AutoUnknown";
                    break;
                default:
                    strValue = "Unknown";
                    break;
            }

            return (strValue);
        }

        /// <summary>
        /// Compares the enum's text form. A value printing as "7" maps to 802.11n, HRDSSS to
        /// 802.11b and ERP to 802.11g; every other value, including unknown ones, maps to 802.11a.
        /// </summary>
        public static string GetRadioType(Wlan.Dot11PhyType pt)
        {
            if (pt.ToString() == "7")
            {
                return "802.11n";
            }
            else if (pt.ToString() == "HRDSSS")
            {
                return "802.11b";
            }
            else if (pt.ToString() == "ERP")
            {
                return "802.11g";
            }
            else
                return "802.11a";
        }

        /// <summary>
        /// Formats a physical address as uppercase hex pairs separated by ':'. An address with no
        /// bytes returns null, not an empty string.
        /// </summary>
        public string convertInForm(PhysicalAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            string returnvalue = null;
            for (int i = 0; i < bytes.Length; i++)
            {
                returnvalue += bytes[i].ToString("X2");

                if (i != bytes.Length - 1)
                {
                    returnvalue += ":";
                }
            }
            return returnvalue;

        }
        /// <summary>
        /// Decodes the first SSIDLength bytes as ASCII, turning bytes above 127 into '?'. A first
        /// byte of zero is treated as no SSID and returns an empty string.
        /// </summary>
        public static string getstringforssid(Wlan.Dot11Ssid ssid)
        {
            string networkssid = (ASCIIEncoding.ASCII.GetString(ssid.SSID, 0, (int)ssid.SSIDLength));
            if (ssid.SSID[0] == 0)
                return "";
            return networkssid;
        }

        /// <summary>
        /// Expects kHz. 2.4 GHz values use (f - 2407000) / 5000, so 2412000 gives 1 and 2472000
        /// gives 13. Values from 2484000 to 2495000 give 14. 5 GHz values use (f - 5000000) / 5000,
        /// so 5180000 gives 36. Anything else returns "0".
        /// </summary>
        public static string ConvertToChannel(uint frequency)
        {
            uint channelNumber = 0;

            if (frequency > 2400000 && frequency < 2484000)
                channelNumber = (frequency - 2407000) / 5000;
            if (frequency >= 2484000 && frequency <= 2495000)
                channelNumber = 14;
            // The 5 GHz range cannot overlap the 2.4 GHz ranges, so at most one branch sets the
            // number.
            if (frequency > 5000000 && frequency < 5900000)
                channelNumber = (frequency - 5000000) / 5000;

            return channelNumber.ToString();
        }

        /// <summary>
        /// Takes MHz and recognises only the exact values 2412 to 2472 in steps of 5, giving
        /// channels 1 to 13. Every other value, including all 5 GHz ones, returns the fixed "Can't
        /// determined" text.
        /// </summary>
        public static string GetChannel(uint frequency)
        {
            if (frequency == 2412)
            {
                return "1";
            }
            else if (frequency == 2417)
            {
                return "2";
            }
            else if (frequency == 2422)
            {
                return "3";
            }
            else if (frequency == 2427)
            {
                return "4";
            }
            else if (frequency == 2432)
            {
                return "5";
            }
            else if (frequency == 2437)
            {
                return "6";
            }
            else if (frequency == 2442)
            {
                return "7";
            }
            else if (frequency == 2447)
            {
                return "8";
            }
            else if (frequency == 2452)
            {
                return "9";
            }
            else if (frequency == 2457)
            {
                return "10";
            }
            else if (frequency == 2462)
            {
                return "11";
            }
            else if (frequency == 2467)
            {
                return "12";
            }
            else if (frequency == 2472)
            {
                return "13";
            }
            else
            {
                return "Can't determined";
            }
            

        }

        /// <summary>
        /// Parses labelled scan text. Each "SSID" line opens a network whose next three lines give
        /// network type, authentication and encryption. Each following "BSSID" line opens an access
        /// point whose next three lines give signal, radio type and channel. Every value is the
        /// text after the first ':' on its line. An os value of "XP" sends the text to the XML
        /// parser instead.
        /// </summary>
        public static LinkedList<WirelessAPInfo> parseWirelessScanResult(string str,string os)
        {
            if ("XP".Equals(os))
            {
                return parseWirelessScanResultOfXP(str);
            }
            WirelessAPInfo ap = null;

            

 // Lines are trimmed before use, so the '\r' left by splitting on '\n' does not reach the values.
 string[] arry = str.Split('\n');
        int size = arry.Length;
        int i = 0;
        LinkedList<WirelessAPInfo> wifiList = new LinkedList<WirelessAPInfo>();
        StringBuilder strExtDebugInfo = new StringBuilder();

        while (i < size)
        {
            string line = arry[i];
            if (line != null)
            {
                line = line.Trim();

                if (line.StartsWith("SSID"))
                {
                    // A line with no ':' gives IndexOf -1, so Substring(0) keeps the whole line.
                    string ssid = line.Substring(line.IndexOf(":") + 1).Trim();
                    
                    // Assumes the three lines after an SSID line exist; if they do not, the index
                    // throws and the exception leaves the method.
                    line = arry[++i].Trim();
                    string networkType = line.Substring(line.IndexOf(":") + 1).Trim();
                    
                    line = arry[++i].Trim();
                    string authentication = line.Substring(line.IndexOf(":") + 1).Trim();
                    line = arry[++i].Trim();
                    string encryption = line.Substring(line.IndexOf(":") + 1).Trim();
                    // j is the offset from the encryption line; the inner loop walks forward until
                    // the next SSID line or the end of the text.
                    int j = 1;
                    while (true)
                    {
                        try
                        {
                            // Running past the last line throws here, and the catch treats that as
                            // the end of the text and leaves the inner loop.
                            line = arry[i + j].Trim();
                        }
                        catch (Exception) {
                            i += j;

                            break;
                        }
                        string mac = null;
                        if (line.StartsWith("BSSID"))
                        {
                            ap = new WirelessAPInfo();
                            ap.SSID = ssid;

                            ap.Authentication = authentication;
                            ap.Encryption = encryption;
                            ap.NetworkType = networkType;
                            // Only the first ':' is used as the split, so the BSSID keeps its own
                            // colons; they are then turned into '-'.
                            mac = line.Substring(line.IndexOf(":") + 1).Trim();
                            mac = mac.Replace(":", "-");
                            ap.BSSID = mac;

                            j++;
                            line = arry[i + j].Trim();
                            string signal = line.Substring(line.IndexOf(":") + 1).Trim();
                            
                            ap.RSSI = signal;

                            j++;
                            line = arry[i + j].Trim();
                            string radioType = line.Substring(line.IndexOf(":") + 1).Trim();
                            ap.Radio = radioType;

                            j++;
                            line = arry[i + j].Trim();
                            string channel = line.Substring(line.IndexOf(":") + 1).Trim();
                            ap.Channel = channel;
                            j++;


                            // Each access point copies the SSID, type, authentication and
                            // encryption of the network block it sits in.
                            wifiList.AddLast(ap);

                        }
                        else if (line.StartsWith("SSID"))
                        {
                            // Steps back one so that, after i = i + j and the i++ at the bottom of
                            // the outer loop, i lands exactly on this SSID line and the next block
                            // starts there.
                            j--;
                            break;
                        }
                        j++;
                    }
                    i = i+j;
                    j = 0;
                    

                }
                i++;
            }
        }

       

        return wifiList;


        }

        /// <summary>
        /// Returns true as soon as one host answers a ping with Success. Returns false when no
        /// network is available or when every host fails or times out. In the worst case it waits
        /// about one timeout per host.
        /// </summary>
        public static bool ConnectToInternet(
    // milliseconds to wait for reply from host (default 1000ms)
    int timeout_per_host_millis = 1000,

    // list of hostnames or IP addresses that we should try to ping
    string[] hosts_to_ping = null)
        {

            // This local check avoids sending any ping when the system reports no network at all.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                if (hosts_to_ping == null)
                    hosts_to_ping = new string[] { "www.google.com" };

                // there are times when the reported Internet availability disagrees
                // with the actual availability, so we try to ping some external
                // sites to see if we really do have Internet access
                using (Ping ping = new Ping())
                foreach (string host in hosts_to_ping)
                {
                    try
                    {
                        // Try one host
                        PingReply reply = ping.Send(host, timeout_per_host_millis);

                        // if we got the reply we can connect to the Internet
                        if (reply.Status == IPStatus.Success)
                            return true; // Success
                    }
                    catch
                    {
                        // Ignore and let it try the next site, or return false if no more sites to try
                }


            }

            }
            // at this point we know the host does not have live Internet access
            return false;

        }

       
        /// <summary>
        /// Reads scanner XML: each /scan/result element becomes one WirelessAPInfo, filled from its
        /// child elements and then from its decoded information elements. Null or empty input gives
        /// an empty list. Failures in the vendor lookup and in element decoding are ignored, and
        /// any other failure is rethrown to the caller.
        /// </summary>
        public static LinkedList<WirelessAPInfo> parseWirelessScanResultOfXP(string data)
        {

            LinkedList<WirelessAPInfo> wifiList = new LinkedList<WirelessAPInfo>();
            if (data == null || data.Length == 0)
                return wifiList;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // LoadXml throws on text that is not well-formed XML, and that exception reaches
                // the caller through the rethrow below.
                xmlDoc.LoadXml(data);
                if (xmlDoc.HasChildNodes)
                {
                    XmlNodeList nodes = xmlDoc.SelectNodes("/scan/result");

                    // XPath positions start at 1, so i runs from 1 to Count and result[i]
                    // addresses the same element as nodes[i - 1].
                    for (int i = 1; i <= nodes.Count; i++)
                    {
                        WirelessAPInfo ap = new WirelessAPInfo();


                        if (xmlDoc.SelectSingleNode("/scan/result[" + i + "]/bssid") != null)
                        {
                            ap.BSSID = xmlDoc.SelectSingleNode("/scan/result[" + i + "]/bssid").InnerText;
                        }
                        if (xmlDoc.SelectSingleNode("/scan/result[" + i + "]/ssid") != null)
                        {
                            ap.SSID = xmlDoc.SelectSingleNode("/scan/result[" + i + "]/ssid").InnerText;
                            // An ssid of "0x0" or an empty element is shown as "[Hidden]"; a
                            // missing ssid element leaves SSID unset.
                            if (ap.SSID.Equals("0x0") || string.IsNullOrEmpty(ap.SSID))
                            {
                                ap.SSID = "[Hidden]";
                            }
                        }
                        // Only the first result can be marked connected, and only if a ping
                        // succeeds. ConnectToInternet runs once per parse, so parsing can block
                        // for about a second per host when no host answers.
                        if (i == 1)
                        {
                            if (ConnectToInternet())
                            {
                                ap.IsConnected = true;
                            }
                            else
                            {
                                ap.IsConnected = false;
                            }
                        }
                        else
                        {
                            ap.IsConnected = false;
                        }
                        try
                        {
                            // Lookup failures are ignored and leave VendorOUI unset.
                            ap.VendorOUI = OUIManager.getOUIManager().GetVendorName(ap.BSSID);
                        }
                        catch (Exception e)
                        {
                        }


                        if (xmlDoc.SelectSingleNode("/scan/result[" + i + "]/radio") != null)
                        {
                            // Drops the first six characters of the radio text, and six more below
                            // if the rest still contains "802.11".
                            ap.Radio = xmlDoc.SelectSingleNode("/scan/result[" + i + "]/radio").InnerText.Remove(0,6);
                        }
                        if (ap.Radio.Contains("802.11"))
                        {
                            ap.Radio = ap.Radio.Remove(0, 6);
                        }
                        if (xmlDoc.SelectSingleNode("/scan/result[" + i + "]/cipher") != null)
                        {
                            ap.Encryption = xmlDoc.SelectSingleNode("/scan/result[" + i + "]/cipher").InnerText;
                        }

                        if (xmlDoc.SelectSingleNode("/scan/result[" + i + "]/ie") != null)
                        {
                            ap.ieData= xmlDoc.SelectSingleNode("/scan/result[" + i + "]/ie").InnerText;
                        }
                        if (xmlDoc.SelectSingleNode("/scan/result[" + i + "]/auth") != null)
                        {
                            ap.Authentication = xmlDoc.SelectSingleNode("/scan/result[" + i + "]/auth").InnerText;
                        }
                        if (xmlDoc.SelectSingleNode("/scan/result[" + i + "]/channel") != null)
                        {
                            // An empty channel element leaves the channel at "0". Converting the
                            // channel to an integer throws if it is not numeric. That failure
                            // aborts the whole parse through the outer catch.
                            if (xmlDoc.SelectSingleNode("/scan/result[" + i + "]/channel").InnerText != null && xmlDoc.SelectSingleNode("/scan/result[" + i + "]/channel").InnerText.Length > 0)
                            {
                                ap.Channel = convertFrequencyToChannel(xmlDoc.SelectSingleNode("/scan/result[" + i + "]/channel").InnerText);
                            }
                            int ch = Convert.ToInt32(ap.Channel);
                            // Channels up to 14 are tagged as the 2.4 GHz band and all higher ones
                            // as 5. A channel of "-100" from convertFrequencyToChannel also lands
                            // in the 2.4 band.
                            if (ch <= 14)
                            {
                                ap.ChannelBand = 2.4;
                            }
                            else
                            {
                                ap.ChannelBand = 5;
                            }

                        }

                        if (xmlDoc.SelectSingleNode("/scan/result[" + i + "]/rssi") != null)
                        {
                            int rssi = Convert.ToInt32(xmlDoc.SelectSingleNode("/scan/result[" + i + "]/rssi").InnerText);// in dbm
                            // Positive readings are stored as "0"; zero and negative dBm values
                            // are kept as read.
                            if (rssi > 0)
                            {
                                ap.RSSI = "0";
                            }
                            else
                            {
                                ap.RSSI = rssi.ToString();
                            }
                        }
                        // Decodes this result's ie children into the high-throughput fields and
                        // rates; errors there are swallowed inside parseIEData.
                        parseIEData(xmlDoc, i,ap);
                        wifiList.AddLast(ap);

                    }
                }
                else
                {
                    return wifiList;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return wifiList;

        }

        /// <summary>
        /// Turns a dBm string into a percentage-like value by replacing '-' with '0' and computing
        /// 200 - 2 × value. For "-60" the text becomes "060", giving 80. The result is not clamped:
        /// "-30" gives 140 and "-110" gives -20. Null or empty input returns "", and other
        /// non-numeric text throws.
        /// </summary>
        private static string convertDbMtoPercentage(string dbm)
        {
            if (dbm != null && dbm.Length > 0)
            {
                dbm = dbm.Replace('-', '0');
                int percent = ( 200 - (Convert.ToInt32(dbm) * 2) );
                return Convert.ToString(percent);
            }
            return "";
        }

        /// <summary>
        /// Takes kHz and divides it to MHz before applying the 2.4 GHz formula. For example,
        /// 2437000 gives (2437 - 2412) / 5 + 1 = 6. A 5 GHz value such as 5180000 gives
        /// (5180 - 5000) / 5 = 36. A 2.4 GHz formula result above 100 returns "-100". Input that
        /// is not numeric is returned unchanged.
        /// </summary>
        public static string convertFrequencyToChannel(string freq)
        {
            try
            {
                // Integer division truncates, so 2437999 still gives 2437 MHz.
                int numF = Convert.ToInt32(freq) / 1000;
                int startat = 2412;
                int step = 5;
                // Only values above 5000 MHz use the 5 GHz formula. Exactly 5000 falls through to
                // the 2.4 GHz formula, giving 518 and then "-100".
                if (numF > 5000)
                {
                    return "" + (numF - 5000) / step;
                }
                // Integer division rounds toward zero, so 2484 MHz gives (72 / 5) + 1 = 15.
                int ch = ((numF - startat) / step) + 1;
                int count = Math.Abs(ch);
                if (count > 100)
                {
                    return "-100";
                }
                return ""+ch;
            }
            catch (Exception ie) { return freq; }


        }


        /// <summary>
        /// Builds IeParser.InformationElement values from result resultIndex (1-based) of the
        /// scanner XML, one per ie child, in document order. A missing id attribute or bad hex text
        /// throws, and the exception is rethrown.
        /// </summary>
        public static IEnumerable<IeParser.InformationElement> BuildInformationElementsXP(XmlDocument xmlDoc, int resultIndex )
        {
            List<IeParser.InformationElement> infos = new List<IeParser.InformationElement>();
            try
            {


                if (xmlDoc.HasChildNodes)
                {
                    // Collects every ie node of result resultIndex. The element ID comes from the id
                    // attribute, and the length is the decoded byte count.
                    XmlNodeList ieNodes = xmlDoc.SelectNodes("/scan/result[" +resultIndex+"]/ie");
                    foreach (XmlNode node in ieNodes)
                    {
                        IeParser.InformationElement ie = new IeParser.InformationElement();

                        if (node.Name.Equals("ie"))
                        {
                            // Convert.ToUInt16 accepts decimal text only, in the range 0 to 65535.
                            ie.ItsNumber = Convert.ToUInt16(node.Attributes["id"].Value);
                            ie.ItsData = StringToByteArray(node.InnerText);
                            ie.ItsLength = Convert.ToUInt16( ie.ItsData.Length);
                        }
                        infos.Add(ie);
                    }


                    
                }

                return infos;

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Reads the string two characters at a time as hex bytes, so "0aFF" gives 0x0A and 0xFF.
        /// An odd trailing character is ignored, an empty string gives an empty array, and any
        /// non-hex character throws FormatException.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            int outLength = hex.Length / 2;
            byte[] b = new byte[outLength];
            using (StringReader sr = new StringReader(hex))
            {

                for (int i = 0; i < outLength; i++)
                    b[i] = Convert.ToByte(new string(new char[2] { (char)sr.Read(), (char)sr.Read() }), 16);
            }
            return b;
        }


        /// <summary>
        /// Plain holder for an element number, its bytes and their length; the XML path builds
        /// IeParser.InformationElement values instead.
        /// </summary>
        public struct InformationElement
        {
            public int ItsNumber { get; set; }
            public byte[] ItsData { get; set; }
            public int ItsLength { get; set; }
        }

        /// <summary>
        /// Looks up a two-character uppercase hex code and returns its rate label. The codes from
        /// 82 to EC in this table return the same labels as their lower counterparts with "(B)"
        /// appended, and FF returns a descriptive text. Any other code, including lowercase hex,
        /// returns an empty string.
        /// </summary>
        private static string getBitRate(string receivedBytes)
        {

            if ("02".Equals(receivedBytes))
            {
                return "1";
            }
            else if ("03".Equals(receivedBytes))
            {
                return "1.5";
            }
            else if ("04".Equals(receivedBytes))
            {
                return "2";
            }
            else if ("05".Equals(receivedBytes))
            {
                return "2.5";
            }
            else if ("06".Equals(receivedBytes))
            {
                return "3";
            }
            else if ("09".Equals(receivedBytes))
            {
                return "4.5";
            }
            else if ("0B".Equals(receivedBytes))
            {
                return "5.5";
            }
            else if ("0C".Equals(receivedBytes))
            {
                return "6";
            }
            else if ("12".Equals(receivedBytes))
            {
                return "9";
            }
            else if ("16".Equals(receivedBytes))
            {
                return "11";
            }
            else if ("18".Equals(receivedBytes))
            {
                return "12";
            }
            else if ("1B".Equals(receivedBytes))
            {
                return "13.5";
            }
            else if ("24".Equals(receivedBytes))
            {
                return "18";
            }
            else if ("2C".Equals(receivedBytes))
            {
                return "22";
            }
            else if ("30".Equals(receivedBytes))
            {
                return "24";
            }
            else if ("36".Equals(receivedBytes))
            {
                return "27";
            }
            else if ("42".Equals(receivedBytes))
            {
                return "33";
            }
            else if ("48".Equals(receivedBytes))
            {
                return "36";
            }
            else if ("60".Equals(receivedBytes))
            {
                return "48";
            }
            else if ("6C".Equals(receivedBytes))
            {
                return "54";
            }
            else if ("82".Equals(receivedBytes))
            {
                return "1(B)";
            }
            else if ("83".Equals(receivedBytes))
            {
                return "1.5(B)";
            }
            else if ("84".Equals(receivedBytes))
            {
                return "2(B)";
            }
            else if ("85".Equals(receivedBytes))
            {
                return "2.5(B)";
            }
            else if ("86".Equals(receivedBytes))
            {
                return "3(B)";
            }
            else if ("89".Equals(receivedBytes))
            {
                return "4.5(B)";
            }
            else if ("8B".Equals(receivedBytes))
            {
                return "5.5(B)";
            }
            else if ("8C".Equals(receivedBytes))
            {
                return "6(B)";
            }
            else if ("92".Equals(receivedBytes))
            {
                return "9(B)";
            }
            else if ("96".Equals(receivedBytes))
            {
                return "11(B)";
            }
            else if ("98".Equals(receivedBytes))
            {
                return "12(B)";
            }
            else if ("9B".Equals(receivedBytes))
            {
                return "13.5(B)";
            }
            else if ("A4".Equals(receivedBytes))
            {
                return "18(B)";
            }
            else if ("AC".Equals(receivedBytes))
            {
                return "22(B)";
            }
            else if ("B0".Equals(receivedBytes))
            {
                return "24(B)";
            }
            else if ("B6".Equals(receivedBytes))
            {
                return "27(B)";
            }
            else if ("C2".Equals(receivedBytes))
            {
                return "33(B)";
            }
            else if ("C8".Equals(receivedBytes))
            {
                return "36(B)";
            }
            else if ("E0".Equals(receivedBytes))
            {
                return "48(B)";
            }
            else if ("EC".Equals(receivedBytes))
            {
                return "54(B)";
            }
            else if ("FF".Equals(receivedBytes))
            {
                return "BSS requires support for mandatory features of HT PHY (IEEE 802.11 - Clause 20)";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Runs the element pipeline for one result: build the elements, let IeParser.ParseForXP
        /// turn them into settings, then copy those into ap. Any failure is swallowed, leaving ap
        /// with whatever fields were already set.
        /// </summary>
        public static void parseIEData(XmlDocument xmlDoc,int resultIndex, WirelessAPInfo ap)
        {
            try
            {
                IEnumerable<IeParser.InformationElement> informationElements = BuildInformationElementsXP(xmlDoc, resultIndex);
                IeParser.TypeNSettings typeSetting = IeParser.ParseForXP(informationElements);
                // Also runs populateMaxDataRate, so each successful call adds one ladder to
                // dataRateLists.
                GetDetailsOfNetworkXP(ap, typeSetting);



            }
            catch(Exception e)
            {
            }
        }
    }
}
