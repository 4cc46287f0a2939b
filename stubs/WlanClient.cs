// Stand-in for the Windows WLAN service (wlanapi) and the wireless radio, which do not exist here.
// Instead of scanning the air it reads a radio-environment text file, anew on every scan: the path
// comes from the environment variable WFS_RADIO_FILE, else radio-environment.txt next to the
// program. No file means no wireless adapter. The file format is described at the top of
// stubs/radio-environment.txt. Only the members the scanner calls are here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;
using ManagedWifi;

namespace WiFiScanner.Wlan
{
    public enum WlanGetAvailableNetworkFlags
    {
        IncludeAllAdhocProfiles = 1,
        IncludeAllManualHiddenProfiles = 2
    }

    public enum Dot11BssType
    {
        Infrastructure = 1,
        Independent = 2,
        Any = 3
    }

    /// <summary>
    /// PHY types as the WLAN service numbers them. HT (802.11n) is the value 7 and has no name,
    /// so it prints as "7".
    /// </summary>
    public enum Dot11PhyType
    {
        Unknown = 0,
        OFDM = 4,
        HRDSSS = 5,
        ERP = 6
    }

    public enum Dot11AuthAlgorithm
    {
        IEEE80211_Open = 1,
        IEEE80211_SharedKey = 2,
        WPA = 3,
        WPA_PSK = 4,
        WPA_None = 5,
        RSNA = 6,
        RSNA_PSK = 7
    }

    public enum Dot11CipherAlgorithm
    {
        None = 0,
        WEP40 = 1,
        TKIP = 2,
        CCMP = 4,
        WEP104 = 5,
        WEP = 0x101
    }

    /// <summary>
    /// An SSID as the service hands it over: always 32 bytes, of which SSIDLength are used.
    /// </summary>
    public struct Dot11Ssid
    {
        public uint SSIDLength;
        public byte[] SSID;
    }

    public struct WlanBssEntry
    {
        public Dot11Ssid dot11Ssid;
        public byte[] dot11Bssid;
        public int rssi;
        /// <summary>Centre frequency in kHz.</summary>
        public uint chCenterFrequency;
    }

    /// <summary>
    /// One BSS with its raw information elements; NSettings is filled by whoever parses them.
    /// </summary>
    public class WlanBssEntryN
    {
        public WlanBssEntry BaseEntry;
        public byte[] IEs;
        public IeParser.TypeNSettings NSettings;
    }

    public struct WlanAvailableNetwork
    {
        public Dot11Ssid dot11Ssid;
        public Dot11BssType dot11BssType;
        public Dot11AuthAlgorithm dot11DefaultAuthAlgorithm;
        public Dot11CipherAlgorithm dot11DefaultCipherAlgorithm;
        public uint flags;
        public Dot11PhyType[] Dot11PhyTypes;
    }

    public struct WlanAssociationAttributes
    {
        public Dot11Ssid dot11Ssid;
        public byte[] dot11Bssid;
        /// <summary>0 to 100, where 0 is -100 dBm and 100 is -50 dBm or better.</summary>
        public uint wlanSignalQuality;

        public PhysicalAddress Dot11Bssid
        {
            get { return new PhysicalAddress(dot11Bssid); }
        }
    }

    public struct WlanConnectionAttributes
    {
        public WlanAssociationAttributes wlanAssociationAttributes;
    }
}

namespace WiFiScanner
{
    using WiFiScanner.Wlan;

    /// <summary>
    /// The WLAN client: one adapter when the radio-environment file exists, none otherwise.
    /// </summary>
    public class WlanClient
    {
        private bool doneScanning;
        private WlanInterface[] interfaces;

        public WlanClient()
        {
            if (File.Exists(RadioFile))
                interfaces = new WlanInterface[] { new WlanInterface(this) };
            else
                interfaces = new WlanInterface[0];
        }

        /// <summary>
        /// The radio-environment file: WFS_RADIO_FILE, else radio-environment.txt next to the program.
        /// </summary>
        public static string RadioFile
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("WFS_RADIO_FILE");
                if (String.IsNullOrEmpty(path))
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "radio-environment.txt");
                return path;
            }
        }

        public WlanInterface[] Interfaces
        {
            get { return interfaces; }
        }

        /// <summary>
        /// True once a scan requested through an interface of this client has finished.
        /// </summary>
        public bool getDoneScanning()
        {
            return doneScanning;
        }

        /// <summary>
        /// Nothing is held open between calls.
        /// </summary>
        public void closeHandle()
        {
        }

        /// <summary>
        /// One adapter. Its view of the air is the file as read by the last Scan (or on first use).
        /// </summary>
        public class WlanInterface
        {
            private WlanClient client;
            private List<RadioBss> air;

            internal WlanInterface(WlanClient client)
            {
                this.client = client;
            }

            /// <summary>
            /// Reads the radio-environment file again.
            /// </summary>
            public void Scan()
            {
                client.doneScanning = false;
                air = ReadRadioFile(RadioFile);
                client.doneScanning = true;
            }

            private List<RadioBss> Air
            {
                get
                {
                    if (air == null)
                        air = ReadRadioFile(RadioFile);
                    return air;
                }
            }

            public WlanBssEntryN[] GetNetworkBssList()
            {
                List<WlanBssEntryN> entries = new List<WlanBssEntryN>();
                foreach (RadioBss bss in Air)
                {
                    WlanBssEntryN entry = new WlanBssEntryN();
                    entry.BaseEntry.dot11Ssid = bss.Ssid;
                    entry.BaseEntry.dot11Bssid = (byte[])bss.Bssid.Clone();
                    entry.BaseEntry.rssi = bss.Rssi;
                    entry.BaseEntry.chCenterFrequency = bss.Frequency;
                    entry.IEs = (byte[])bss.IEs.Clone();
                    entries.Add(entry);
                }
                return entries.ToArray();
            }

            /// <summary>
            /// One network per SSID (the hidden ones share the empty SSID), with flags 0. Security
            /// comes from its first BSS; the PHY types are those of all its BSSs in file order.
            /// </summary>
            public WlanAvailableNetwork[] GetAvailableNetworkList(WlanGetAvailableNetworkFlags flags)
            {
                List<WlanAvailableNetwork> networks = new List<WlanAvailableNetwork>();
                List<string> ssids = new List<string>();
                List<List<Dot11PhyType>> phyTypes = new List<List<Dot11PhyType>>();
                foreach (RadioBss bss in Air)
                {
                    string ssid = Encoding.ASCII.GetString(bss.Ssid.SSID, 0, (int)bss.Ssid.SSIDLength);
                    int index = ssids.IndexOf(ssid);
                    if (index < 0)
                    {
                        WlanAvailableNetwork network = new WlanAvailableNetwork();
                        network.dot11Ssid = bss.Ssid;
                        network.dot11BssType = Dot11BssType.Infrastructure;
                        network.dot11DefaultAuthAlgorithm = bss.Auth;
                        network.dot11DefaultCipherAlgorithm = bss.Cipher;
                        network.flags = 0;
                        networks.Add(network);
                        ssids.Add(ssid);
                        phyTypes.Add(new List<Dot11PhyType>());
                        index = ssids.Count - 1;
                    }
                    foreach (Dot11PhyType phy in bss.PhyTypes)
                    {
                        if (!phyTypes[index].Contains(phy))
                            phyTypes[index].Add(phy);
                    }
                }
                WlanAvailableNetwork[] result = networks.ToArray();
                for (int i = 0; i < result.Length; i++)
                    result[i].Dot11PhyTypes = phyTypes[i].ToArray();
                return result;
            }

            /// <summary>
            /// The connected BSS; throws when the adapter is not connected.
            /// </summary>
            public WlanConnectionAttributes CurrentConnection
            {
                get
                {
                    RadioBss bss = Connected();
                    WlanConnectionAttributes connection = new WlanConnectionAttributes();
                    connection.wlanAssociationAttributes.dot11Ssid = bss.Ssid;
                    connection.wlanAssociationAttributes.dot11Bssid = (byte[])bss.Bssid.Clone();
                    connection.wlanAssociationAttributes.wlanSignalQuality = (uint)Math.Max(0, Math.Min(100, 2 * (bss.Rssi + 100)));
                    return connection;
                }
            }

            /// <summary>RSSI (dBm) of the connected BSS; throws when not connected.</summary>
            public int RSSI
            {
                get { return Connected().Rssi; }
            }

            /// <summary>Channel number of the connected BSS; throws when not connected.</summary>
            public int Channel
            {
                get
                {
                    uint frequency = Connected().Frequency;
                    if (frequency == 2484000)
                        return 14;
                    if (frequency < 5000000)
                        return (int)(frequency - 2407000) / 5000;
                    return (int)(frequency - 5000000) / 5000;
                }
            }

            private RadioBss Connected()
            {
                foreach (RadioBss bss in Air)
                {
                    if (bss.Connected)
                        return bss;
                }
                throw new InvalidOperationException("The wireless interface is not connected to a network.");
            }
        }

        /// <summary>
        /// One BSS as written in the radio-environment file.
        /// </summary>
        private class RadioBss
        {
            public Dot11Ssid Ssid;
            public byte[] Bssid = new byte[6];
            public int Rssi = -100;
            public uint Frequency;
            public byte[] IEs = new byte[0];
            public Dot11AuthAlgorithm Auth = Dot11AuthAlgorithm.IEEE80211_Open;
            public Dot11CipherAlgorithm Cipher = Dot11CipherAlgorithm.None;
            public List<Dot11PhyType> PhyTypes = new List<Dot11PhyType>();
            public bool Connected;
        }

        /// <summary>
        /// Reads every [bss] block of the file; a line that cannot be read throws a FormatException
        /// naming it.
        /// </summary>
        private static List<RadioBss> ReadRadioFile(string path)
        {
            List<RadioBss> air = new List<RadioBss>();
            RadioBss bss = null;
            List<byte> ies = new List<byte>();
            string[] lines = File.ReadAllLines(path);
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line.Equals("[bss]", StringComparison.OrdinalIgnoreCase))
                {
                    if (bss != null)
                        bss.IEs = ies.ToArray();
                    bss = new RadioBss();
                    bss.Ssid = MakeSsid("");
                    ies = new List<byte>();
                    air.Add(bss);
                    continue;
                }
                int colon = line.IndexOf(':');
                if (bss == null || colon < 0)
                    throw new FormatException(path + " line " + (n + 1) + ": expected [bss] or key: value");
                string key = line.Substring(0, colon).Trim().ToLowerInvariant();
                string value = line.Substring(colon + 1).Trim();
                try
                {
                    switch (key)
                    {
                        case "ssid":
                            bss.Ssid = MakeSsid(value);
                            break;
                        case "bssid":
                            bss.Bssid = HexBytes(value.Replace(":", "").Replace("-", ""));
                            if (bss.Bssid.Length != 6)
                                throw new FormatException("a BSSID has 6 bytes");
                            break;
                        case "rssi":
                            bss.Rssi = Int32.Parse(value, CultureInfo.InvariantCulture);
                            break;
                        case "frequency":
                            bss.Frequency = UInt32.Parse(value, CultureInfo.InvariantCulture);
                            break;
                        case "auth":
                            bss.Auth = (Dot11AuthAlgorithm)Enum.Parse(typeof(Dot11AuthAlgorithm), value, true);
                            break;
                        case "cipher":
                            bss.Cipher = (Dot11CipherAlgorithm)Enum.Parse(typeof(Dot11CipherAlgorithm), value, true);
                            break;
                        case "phy":
                            foreach (string phy in value.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                if (phy.Equals("HT", StringComparison.OrdinalIgnoreCase))
                                    bss.PhyTypes.Add((Dot11PhyType)7);
                                else
                                    bss.PhyTypes.Add((Dot11PhyType)Enum.Parse(typeof(Dot11PhyType), phy, true));
                            }
                            break;
                        case "connected":
                            bss.Connected = value.Equals("yes", StringComparison.OrdinalIgnoreCase) || value.Equals("true", StringComparison.OrdinalIgnoreCase);
                            break;
                        case "ie":
                            ies.AddRange(HexBytes(value.Replace(" ", "")));
                            break;
                        default:
                            throw new FormatException("unknown key " + key);
                    }
                }
                catch (Exception e)
                {
                    throw new FormatException(path + " line " + (n + 1) + ": " + e.Message, e);
                }
            }
            if (bss != null)
                bss.IEs = ies.ToArray();
            return air;
        }

        private static Dot11Ssid MakeSsid(string ssid)
        {
            Dot11Ssid result = new Dot11Ssid();
            result.SSID = new byte[32];
            byte[] bytes = Encoding.ASCII.GetBytes(ssid);
            Array.Copy(bytes, result.SSID, Math.Min(32, bytes.Length));
            result.SSIDLength = (uint)Math.Min(32, bytes.Length);
            return result;
        }

        private static byte[] HexBytes(string hex)
        {
            if (hex.Length % 2 != 0)
                throw new FormatException("odd number of hex digits");
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return bytes;
        }
    }
}
