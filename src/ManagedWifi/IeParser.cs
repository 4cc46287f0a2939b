using System;
using System.Collections.Generic;
using System.Text;

namespace ManagedWifi
{
    /// <summary>
    /// Reads the 802.11 information elements a BSS advertises (HT capabilities and operation,
    /// country, RSN, BSS load, WPS, mobility domain, ERP) into the settings the scan shows.
    /// </summary>
    public static class IeParser
    {
        const int TAG_COUNTRY = 7;
        const int TAG_BSS_LOAD = 11;
        const int TAG_ERP = 42;
        const int TAG_HT_CAPABILITY = 45;
        const int TAG_RSN_IE = 48;
        const int TAG_MOBILITY_DOMAIN = 54;
        const int TAG_HT_INFO = 61;
        const int TAG_VENDOR_SPECIFIC_IE = 221;

        /// <summary>
        /// One element: its ID, the length of its body and the body.
        /// </summary>
        public struct InformationElement
        {
            public ushort ItsNumber;
            public ushort ItsLength;
            public byte[] ItsData;
        }

        /// <summary>
        /// What the elements say. Absent elements leave the defaults: 20 MHz, no streams, WPS
        /// "No", no clients ("0"), utilisation "-1" (unknown) and empty texts.
        /// </summary>
        public class TypeNSettings
        {
            public bool Is40Mhz;
            public bool SecondaryChannelLower;
            public int Streams;
            public bool ShortGi20MHz;
            public bool ShortGi40MHz;
            public string CountryCode = "";
            public string WPS = "No";
            public string DeviceName = "";
            public string GCE = "";
            public string PCE = "";
            public string ConnectedClients = "0";
            public string ChannelUtilization = "-1";
            public string ProtectionMode = "";
            public string MobilityDomain = "";
        }

        /// <summary>
        /// Splits the raw elements (ID, length, body, ...) and reads them; an element cut short
        /// at the end of the buffer ends the list.
        /// </summary>
        public static TypeNSettings Parse(byte[] ies)
        {
            List<InformationElement> elements = new List<InformationElement>();
            int i = 0;
            while (ies != null && i + 2 <= ies.Length && i + 2 + ies[i + 1] <= ies.Length)
            {
                InformationElement ie = new InformationElement();
                ie.ItsNumber = ies[i];
                ie.ItsLength = ies[i + 1];
                ie.ItsData = new byte[ie.ItsLength];
                Array.Copy(ies, i + 2, ie.ItsData, 0, ie.ItsLength);
                elements.Add(ie);
                i += 2 + ie.ItsLength;
            }
            return ParseForXP(elements);
        }

        /// <summary>
        /// Reads elements already split (as the XP helper delivers them). Elements too short for
        /// their fields are skipped.
        /// </summary>
        public static TypeNSettings ParseForXP(IEnumerable<InformationElement> elements)
        {
            TypeNSettings settings = new TypeNSettings();
            int erp = -1;
            int htProtection = -1;
            foreach (InformationElement ie in elements)
            {
                byte[] data = ie.ItsData ?? new byte[0];
                switch (ie.ItsNumber)
                {
                    case TAG_COUNTRY:
                        if (data.Length >= 2)
                            settings.CountryCode = Encoding.ASCII.GetString(data, 0, 2);
                        break;
                    case TAG_BSS_LOAD:
                        // Station count (2 bytes, little-endian), then utilisation in 1/255ths.
                        if (data.Length >= 3)
                        {
                            settings.ConnectedClients = (data[0] | data[1] << 8).ToString();
                            settings.ChannelUtilization = ((int)Math.Round(data[2] * 100 / 255.0)).ToString();
                        }
                        break;
                    case TAG_ERP:
                        if (data.Length >= 1)
                            erp = data[0];
                        break;
                    case TAG_HT_CAPABILITY:
                        // HT capability info (2 bytes), A-MPDU parameters (1), then the supported
                        // MCS set, whose first 4 bytes flag MCS 0-7, 8-15, ... : one byte per stream.
                        if (data.Length >= 2)
                        {
                            int info = data[0] | data[1] << 8;
                            settings.ShortGi20MHz = (info & 0x20) != 0;
                            settings.ShortGi40MHz = (info & 0x40) != 0;
                        }
                        for (int stream = 0; stream < 4 && 3 + stream < data.Length; stream++)
                        {
                            if (data[3 + stream] != 0)
                                settings.Streams = stream + 1;
                        }
                        break;
                    case TAG_HT_INFO:
                        // Primary channel, then secondary channel offset (bits 0-1: 1 above, 3
                        // below) and the any-width bit (bit 2); then HT protection (bits 0-1).
                        if (data.Length >= 2)
                        {
                            int offset = data[1] & 0x03;
                            settings.Is40Mhz = (data[1] & 0x04) != 0 && (offset == 1 || offset == 3);
                            settings.SecondaryChannelLower = settings.Is40Mhz && offset == 3;
                            htProtection = data.Length >= 3 ? data[2] & 0x03 : 0;
                        }
                        break;
                    case TAG_RSN_IE:
                        // Version (2), group cipher suite (4), pairwise count (2), pairwise suites.
                        if (data.Length >= 6)
                            settings.GCE = CipherName(data, 2);
                        if (data.Length >= 8)
                        {
                            int count = data[6] | data[7] << 8;
                            List<string> pairwise = new List<string>();
                            for (int k = 0; k < count && 8 + 4 * k + 4 <= data.Length; k++)
                                pairwise.Add(CipherName(data, 8 + 4 * k));
                            settings.PCE = String.Join("/", pairwise.ToArray());
                        }
                        break;
                    case TAG_MOBILITY_DOMAIN:
                        // Mobility domain ID (2 bytes) and FT policy (1): fast roaming, 802.11r.
                        if (data.Length >= 3)
                            settings.MobilityDomain = "Yes";
                        break;
                    case TAG_VENDOR_SPECIFIC_IE:
                        // Wi-Fi Simple Config: OUI 00-50-F2, type 4, then big-endian type/length
                        // attributes; 0x1011 is the device name.
                        if (data.Length >= 4 && data[0] == 0x00 && data[1] == 0x50 && data[2] == 0xF2 && data[3] == 0x04)
                        {
                            settings.WPS = "Yes";
                            int at = 4;
                            while (at + 4 <= data.Length)
                            {
                                int type = data[at] << 8 | data[at + 1];
                                int length = data[at + 2] << 8 | data[at + 3];
                                if (at + 4 + length > data.Length)
                                    break;
                                if (type == 0x1011)
                                    settings.DeviceName = Encoding.UTF8.GetString(data, at + 4, length);
                                at += 4 + length;
                            }
                        }
                        break;
                }
            }
            settings.ProtectionMode = ProtectionName(erp, htProtection);
            return settings;
        }

        /// <summary>
        /// ERP "use protection" wins; else the HT protection mode; "None" when either element says
        /// there is none, "" when neither is present.
        /// </summary>
        private static string ProtectionName(int erp, int htProtection)
        {
            if (erp >= 0 && (erp & 0x02) != 0)
                return "ERP";
            switch (htProtection)
            {
                case 1:
                    return "Non-member";
                case 2:
                    return "HT 20 MHz";
                case 3:
                    return "Mixed";
            }
            if (erp >= 0 || htProtection >= 0)
                return "None";
            return "";
        }

        /// <summary>
        /// Names the cipher suite (OUI 00-0F-AC and a type) starting at data[at].
        /// </summary>
        private static string CipherName(byte[] data, int at)
        {
            if (data[at] != 0x00 || data[at + 1] != 0x0F || data[at + 2] != 0xAC)
                return "Vendor";
            switch (data[at + 3])
            {
                case 0: return "Group";
                case 1: return "WEP40";
                case 2: return "TKIP";
                case 4: return "CCMP";
                case 5: return "WEP104";
                case 8: return "GCMP";
                case 9: return "GCMP-256";
                case 10: return "CCMP-256";
                default: return "Unknown";
            }
        }
    }
}
