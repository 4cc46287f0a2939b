/*
 * Holds what is known about one scanned access point. Most values are display text, with typed
 * members for the band, client count, id and connection flag. The constructor fills most fields
 * with placeholder text. The properties are plain get and set pairs except BSSID, which returns
 * upper-case text. ToString writes a fixed subset of the fields as tag-wrapped lines, one field
 * per line, in a set order.
 */
using System;
using System.Text;
using System.Runtime;

namespace WiFiScanner
{
    public class WirelessAPInfo
    {
        private string ssid;
        private string bssid;
        private string rssi;
        /// <summary>
        /// The constructor does not set this field, nor authentication, networkType or radio, so
        /// they stay null until assigned. ToString still works for them, because concatenating null
        /// gives empty text and produces an empty element.
        /// </summary>
        private string encryption;
        private string channel;
        private string speed;
        private string authentication;
        private string networkType;
        private string ibss;
        private string radio;
        private string lastSeen;
        private string channelwidth;
        private string channeloffset;
        private string numberofstreams;
        private string maxdatarates;
        private string sgi20;
        private string sgi40;
        private string wps;
        private string gce;
        private string pce;
        private string supporteddatarates;
        private string countrycode;
        private string iedata;
        private string latitude;
        private string longitude;
        private string hpe;
        /// <summary>
        /// The WirelessInfo code sets 2.4 or 5 from a centre frequency, and 0 when the frequency
        /// fits neither range.
        /// </summary>
        private double channelBand;
        private bool isConnected;
        private string vendoroui;
        /// <summary>
        /// Not set by the constructor, so it starts at the language default of 0, and testID starts
        /// null.
        /// </summary>
        private int id;
        private string testID;
        private string deviceName;
        /// <summary>
        /// WirelessInfo fills this through Convert.ToInt32, so a value that cannot be read as a
        /// number fails there, before it reaches this field.
        /// </summary>
        private int connectedclients;
        private string apName;
        private string noise;
        private string join;
        private string signalToNoiseRatio;
        private string protectionMode;
        private string channelUtilization;
        private string tag;
        private string r80211r;

        /// <summary>
        /// Defaults let a partly filled access point still display. BSSID starts empty, RSSI and
        /// channel at "0", width at "20", band at 2.4, vendor at "Unknown", and WPS and IBSS at "No".
        /// </summary>
        public WirelessAPInfo()
        {
            ssid = "";
            bssid = "";
            rssi = "0";
            channel = "0";
            channelBand = 2.4;
            speed = "0";
            // Stamped with the local time in the current culture's format at construction. An
            // entry therefore looks freshly seen until LastSeen is overwritten.
            lastSeen = DateTime.Now.ToString();
            channelwidth = "20";
            // Left empty rather than "0". The WFSManager frequency helpers read an empty offset as
            // 0, so both give the same branch.
            channeloffset = "";
            // Stays empty when the parsed stream count is 0, because GetDetailsOfNetwork assigns
            // only a non-zero count.
            numberofstreams = "";
            maxdatarates = "";
            sgi20 = "";
            sgi40 = "";
            wps = "No";
            pce = "";
            gce = "";
            iedata = "";
            // Must start empty. populateMaxDataRate checks IsNullOrEmpty on this value to decide
            // whether to put ", " before the next rate.
            supporteddatarates = "";
            countrycode = "";
            // Becomes true only when networkportion finds that this BSSID matches the connected
            // one.
            isConnected = false;
            // Kept when the vendor lookup in networkportion throws, because that exception is
            // swallowed.
            vendoroui = "Unknown";
            // networkportion sets this to "Yes" only when the network type text is "Adhoc".
            ibss = "No";
            deviceName = "";
            connectedclients = 0;
            apName = "";
            noise = "";
            join = "";
            signalToNoiseRatio = "";
            protectionMode = "";
            channelUtilization = "";
            tag = "";
            r80211r = "";
        }

        public int ConnectedClients
        {
            set 
            {
                connectedclients = value;
            }
            get 
            {
                return connectedclients;
            }
        }

        public string DeviceName
        {
            set
            {
                deviceName = value;
            }
            get
            {
                return deviceName;
            }
        }

        public int ID
        {
            set
            {
                id = value;
            }
            get
            {
                return id;
            }
        }

        public string TestID
        {
            set
            {
                testID = value;
            }
            get
            {
                return testID;
            }
        }

        /// <summary>
        /// Raw information-element text as callers set it. Nothing in this class parses it.
        /// </summary>
        public string ieData
        {
            set
            {
                iedata = value;
            }
            get
            {
                return iedata;
            }
        }

        public string VendorOUI
        {
            set
            {
                vendoroui = value;
            }
            get
            {
                return vendoroui;
            }
        }

        public bool IsConnected
        {
            set
            {
                isConnected = value;
            }
            get
            {
                return isConnected;
            }
        }


        /// <summary>
        /// A double, so that the 2.4 band value fits alongside whole values such as 5.
        /// </summary>
        public double ChannelBand
        {
            set
            {
                channelBand = value;
            }
            get
            {
                return channelBand;
            }
        }

        public string CountryCode
        {
            set
            {
                countrycode = value;
            }
            get
            {
                return countrycode;
            }
        }

        public string SupportedDataRates
        {
            set
            {
                supporteddatarates = value;
            }
            get
            {
                return supporteddatarates;
            }
        }

        /// <summary>
        /// Text such as "20" or "40". populateMaxDataRate reads it back with Convert.ToInt32, so
        /// non-numeric text set here makes that step throw.
        /// </summary>
        public string ChannelWidth
        {
            set
            {
                channelwidth = value;
            }
            get
            {
                return channelwidth;
            }
        }

        /// <summary>
        /// GetDetailsOfNetwork stores "-1", "0" or "1". Only "-1" moves the WFSManager frequency
        /// helpers into their left branch.
        /// </summary>
        public string ChannelOffset
        {
            set
            {
                channeloffset = value;
            }
            get
            {
                return channeloffset;
            }
        }

        public string NumberOfStreams
        {
            set
            {
                numberofstreams = value;
            }
            get
            {
                return numberofstreams;
            }
        }

        /// <summary>
        /// populateMaxDataRate writes this after each stream count. The value left is the largest
        /// rate over all stream counts processed.
        /// </summary>
        public string MaxDataRate
        {
            set
            {
                maxdatarates = value;
            }
            get
            {
                return maxdatarates;
            }
        }

        /// <summary>
        /// GetDetailsOfNetwork sets "Yes" or "No". The same holds for SGI40.
        /// </summary>
        public string SGI20
        {
            set
            {
                sgi20 = value;
            }
            get
            {
                return sgi20;
            }
        }

        public string SGI40
        {
            set
            {
                sgi40 = value;
            }
            get
            {
                return sgi40;
            }
        }

        public string WPS
        {
            set
            {
                wps = value;
            }
            get
            {
                return wps;
            }
        }

        public string GCE
        {
            set
            {
                gce = value;
            }
            get
            {
                return gce;
            }
        }

        public string PCE
        {
            set
            {
                pce = value;
            }
            get
            {
                return pce;
            }
        }

        /// <summary>
        /// networkportion stores "[Hidden]" here when the decoded name is empty.
        /// </summary>
        public string SSID
        {
            set
            {
                ssid = value;
            }
            get
            {
                return ssid;
            }
        }
        public string Channel
        {
            set
            {
                channel = value;
            }
            get
            {
                return channel;
            }
        }
        public string Encryption
        {
            get
            {
                return encryption;
            }
            set
            {
                encryption = value;
            }
        }
        /// <summary>
        /// The setter stores the value as given, and the getter upper-cases it on each read.
        /// Comparisons through the getter, such as the connected-BSSID check in networkportion, see
        /// upper case, while ToString writes the stored field unchanged. Setting null makes every
        /// later read throw.
        /// </summary>
        public string BSSID
        {
            set
            {
                bssid = value;
            }
            get
            {
                return bssid.ToUpper();
            }
        }
        /// <summary>
        /// Signal value as text. networkportion stores "0" for any positive reading.
        /// </summary>
        public string RSSI
        {
            set
            {
                rssi = value;
            }
            get
            {
                return rssi;
            }
        }
        public string Speed
        {
            set
            {
                speed = value;
            }
            get
            {
                return speed;
            }
        }

        public string Authentication
        {
            set
            {
                authentication = value;
            }
            get
            {
                return authentication;
            }
        }

        /// <summary>
        /// One letter chosen by GetRadioType.
        /// </summary>
        public string Radio
        {
            set
            {
                radio = value;
            }
            get
            {
                return radio;
            }
        }

        public string NetworkType
        {
            set
            {
                networkType = value;
            }
            get
            {
                return networkType;
            }
        }

        public string IBSS
        {
            set
            {
                ibss = value;
            }
            get
            {
                return ibss;
            }
        }

        /// <summary>
        /// Stamped by the constructor and replaced only through this setter.
        /// </summary>
        public string LastSeen
        {
            set
            {
                lastSeen = value;
            }
            get
            {
                return lastSeen;
            }
        }

        public string Noise
        {
            set
            {
                noise = value;
            }

            get
            {
                return noise;
            }
        }

        public string APName
        {
            set
            {
                apName = value;
            }

            get
            {
                return apName;
            }
        }
        public string Join
        {
            set
            {
                join = value;
            }

            get
            {
                return join;
            }
        }

        public string SignalToNoiseRatio
        {
            set
            {
                signalToNoiseRatio = value;
            }

            get
            {
                return signalToNoiseRatio;
            }
        }

        public string ProtectionMode
        {
            set
            {
                protectionMode = value;
            }
            get { return protectionMode; }
        }

        public string ChannelUtilization
        {
            set
            {
                channelUtilization = value;
            }

            get
            {
                return channelUtilization;
            }
        }

        public string Tag
        {
            set
            {
                tag = value;
            }

            get
            {
                return tag;
            }
        }

        /// <summary>
        /// Holds the mobility-domain text copied from the parsed settings.
        /// </summary>
        public string R80211r
        {
            set 
            {
                r80211r = value;
            }
            get
            {
                return r80211r;
            }
        }

        /// <summary>
        /// Writes 30 lines, each a value between an opening and a closing tag and ending in
        /// Environment.NewLine. Values go in as they are, without escaping. Vendor, connection
        /// state, id, device name, client count and test id are not written.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Uses the stored field, so the case is whatever was set, not the upper case the BSSID
            // getter returns.
            sb.AppendLine("<Bssid>" + bssid + "</Bssid>");
            sb.AppendLine("<Ssid>" + ssid + "</Ssid>");
            sb.AppendLine("<Rssi>" + rssi + "</Rssi>");
            sb.AppendLine("<NetworkType>" + networkType + "</NetworkType>");
            sb.AppendLine("<IBSS>" + ibss + "</IBSS>");
            sb.AppendLine("<Encryption>" + encryption + "</Encryption>");
            sb.AppendLine("<Authentication>" + authentication + "</Authentication>");
            sb.AppendLine("<Channel>" + channel + "</Channel>");
            sb.AppendLine("<Radio>" + radio + "</Radio>");
            sb.AppendLine("<ChannelWidth>" + channelwidth + "</ChannelWidth>");
            sb.AppendLine("<ChannelOffset>" + channeloffset + "</ChannelOffset>");
            sb.AppendLine("<SGI20>" + sgi20 + "</SGI20>");
            sb.AppendLine("<SGI40>" + sgi40 + "</SGI40>");
            sb.AppendLine("<NumberOfStreams>" + numberofstreams + "</NumberOfStreams>");
            sb.AppendLine("<MaxDataRate>" + maxdatarates + "</MaxDataRate>");
            sb.AppendLine("<WPS>" + wps + "</WPS>");
            sb.AppendLine("<PCE>" + pce + "</PCE>");
            sb.AppendLine("<GCE>" + gce + "</GCE>");
            sb.AppendLine("<SupportedDataRates>" + supporteddatarates + "</SupportedDataRates>");
            sb.AppendLine("<CC>" + countrycode + "</CC>");
            // The double is formatted with the current culture, so 2.4 can come out as "2,4" where
            // a comma is the decimal separator.
            sb.AppendLine("<ChannelBand>" + channelBand + "</ChannelBand>");
            sb.AppendLine("<LastSeen>" + lastSeen + "</LastSeen>");
            sb.AppendLine("<Noise>" + noise + "</Noise>");
            sb.AppendLine("<APName>" + apName + "</APName>");
            sb.AppendLine("<Join>" + join + "</Join>");
            sb.AppendLine("<SignalToNoiseRatio>" + signalToNoiseRatio + "</SignalToNoiseRatio>");
            sb.AppendLine("<ProtectionMode>" + protectionMode + "</ProtectionMode>");
            sb.AppendLine("<ChannelUtilization>" + channelUtilization + "</ChannelUtilization>");
            sb.AppendLine("<Tag>" + tag + "</Tag>");
            sb.AppendLine("<R80211R>" + r80211r + "</R80211R>");
            return sb.ToString();
        }


    }
}
