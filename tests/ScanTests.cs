/*
 * Checks how access points are built from scan data along three inputs. A text file named by the
 * WFS_RADIO_FILE variable is what GetAPInfo reads. Raw element bytes go straight to IeParser. An
 * XML string goes to NetshUtils.parseWirelessScanResult. The helpers htOperation and bytes build
 * the hex element data and turn it into the byte arrays the parser takes. Two further tests run
 * the colour lookup for every channel and read a plist real under a culture that writes decimals
 * with a comma.
 */
using System;
using System.IO;
using System.Linq;
using ManagedWifi;
using Xunit;

namespace WiFiScanner.Tests
{
    /// <summary>
    /// The scan (GetAPInfo over the WLAN adapter stand-in, WirelessInfo, IeParser, the vendor
    /// file), the information-element rules, the XP helper's path and the colour mapping.
    /// </summary>
    public class ScanTests
    {
        /// <summary>
        /// Element data in hex, shared by several tests; the assertions below state what the parser
        /// makes of each.
        /// </summary>
        const string HtCaps2Streams = "2D1A2C0017FFFF000000000000000000000000000000000000000000";
        const string HtCaps3Streams40 = "2D1A6E0017FFFFFF0000000000000000000000000000000000000000";

        private static string htOperation(int channel, int subset1, int protection)
        {
            // The literal header is followed by each argument as two hex digits, then 38 zeros.
            // For example, htOperation(44, 7, 0) gives "3D16" + "2C" + "07" + "00" + 38 zeros: 48
            // characters, or 24 bytes. A value above 255 would take more than two digits and shift
            // everything after it.
            return "3D16" + channel.ToString("X2") + subset1.ToString("X2") + protection.ToString("X2") + new string('0', 38);
        }

        private static byte[] bytes(string hex)
        {
            // Spaces in the test strings are only for reading and are dropped first.
            hex = hex.Replace(" ", "");
            // Each pair of hex digits becomes one byte, so "0B05 0500" gives 4 bytes; an odd
            // trailing digit is dropped by the integer division.
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
        }

        [Fact]
        public void ScanFillsEveryFieldFromTheRadioAndSeesChangesAtTheNextScan()
        {
            Program.prepareDataFolder();
            string file = Path.Combine(Path.GetTempPath(), "scan-tests-radio.txt");
            // A format template: {0} takes the RSSI and {1} an extra line, "connected: yes" on the
            // first read and empty on the second. Frequencies are in kHz, so 2437000 is channel 6.
            string home = "[bss]\nssid: Home\nbssid: F4:F2:6D:00:00:01\nrssi: {0}\nfrequency: 2437000\nauth: RSNA_PSK\ncipher: CCMP\nphy: ERP HT\n{1}\n" +
                "ie: 07 06 444520010D14 0B05 0500 59 0000 2A01 02 " + HtCaps2Streams + " " + htOperation(6, 0, 0) +
                " 3603 341201 DD0F 0050F204 1044000102 1011000252 31\n";
            // The second block is at 5220 MHz, which is channel 44. The third has an empty SSID, a
            // positive RSSI and no auth, cipher or elements.
            string others = "[bss]\nssid: Work\nbssid: 00:0B:86:00:00:02\nrssi: -70\nfrequency: 5220000\nauth: RSNA\ncipher: CCMP\nphy: OFDM HT\n" +
                "ie: " + HtCaps3Streams40 + htOperation(44, 7, 0) + "\n" +
                "[bss]\nssid:\nbssid: 02:00:00:00:00:03\nrssi: 5\nfrequency: 2462000\nphy: HRDSSS\n";
            // Saved so the finally block can put back the process's value; restoring null removes
            // the variable.
            string saved = Environment.GetEnvironmentVariable("WFS_RADIO_FILE");
            Environment.SetEnvironmentVariable("WFS_RADIO_FILE", file);
            try
            {
                File.WriteAllText(file, string.Format(home, -50, "connected: yes") + others);
                WirelessAPInfo[] aps = new GetAPInfo().GetWirelessInfo("Win7").ToArray();
                // Results keep the file's order, and the empty SSID comes back as "[Hidden]".
                Assert.Equal(new[] { "Home", "Work", "[Hidden]" }, aps.Select(a => a.SSID));
                WirelessAPInfo ap = aps[0];
                // With no secondary channel, channel 6 gives offset "0" and width "20", and
                // "RSNA_PSK" is reported as "RSNA".
                Assert.Equal(new object[] { "F4:F2:6D:00:00:01", "TP-LINK Technologies Co., Ltd.", "6", "0", 2.4, "20", "n", "-50", "RSNA", "CCMP" },
                    new object[] { ap.BSSID, ap.VendorOUI, ap.Channel, ap.ChannelOffset, ap.ChannelBand, ap.ChannelWidth, ap.Radio, ap.RSSI, ap.Authentication, ap.Encryption });
                // 144 is the top rate of two streams at 20 MHz with the short guard interval; the
                // other values come from the template's element list.
                Assert.Equal(new object[] { "2", "144", "DE", 5, "35", "ERP", "Yes", "Yes", "R1", true },
                    new object[] { ap.NumberOfStreams, ap.MaxDataRate, ap.CountryCode, ap.ConnectedClients, ap.ChannelUtilization, ap.ProtectionMode, ap.R80211r, ap.WPS, ap.DeviceName, ap.IsConnected });
                // ieData keeps the elements as spaced hex: four bytes take 11 characters, two
                // digits each plus three spaces.
                Assert.Equal("07 06 44 45", ap.ieData.Substring(0, 11));
                // The supported rates begin with the one-stream rates.
                Assert.StartsWith("7.2, 14.4, ", ap.SupportedDataRates);
                ap = aps[1];
                // From htOperation(44, 7, 0), the secondary channel below gives offset "-1" and
                // width "40"; 450 is the top rate of three streams at 40 MHz.
                Assert.Equal(new object[] { "Aruba Networks", "44", "-1", 5.0, "40", "3", "450", "No", false },
                    new object[] { ap.VendorOUI, ap.Channel, ap.ChannelOffset, ap.ChannelBand, ap.ChannelWidth, ap.NumberOfStreams, ap.MaxDataRate, ap.WPS, ap.IsConnected });
                ap = aps[2];
                // A positive RSSI is reported as "0". With no elements, the stream count and
                // maximum rate stay empty and the radio is "b".
                Assert.Equal(new object[] { "Unknown", "0", "b", "", "" }, new object[] { ap.VendorOUI, ap.RSSI, ap.Radio, ap.NumberOfStreams, ap.MaxDataRate });
                Assert.Equal("Unknown", OUIManager.getOUIManager().GetVendorName(ap.BSSID));
                // The vendor file's path is rooted, not left relative to the working directory.
                Assert.True(Path.IsPathRooted(OUIManager.pathForOuiFile));

                // The file is read anew: a weaker signal and no connection show at the next scan.
                File.WriteAllText(file, string.Format(home, -60, "") + others);
                // A new GetAPInfo reads the rewritten file, where {1} is now empty, so no network
                // is connected.
                aps = new GetAPInfo().GetWirelessInfo("Win7").ToArray();
                Assert.Equal("-60", aps[0].RSSI);
                Assert.DoesNotContain(aps, a => a.IsConnected);
                // With no connected network, the current connection's BSSID is null.
                Assert.Null(new NetworkInformation().getNetworkInformation().Bssid);

                // No file: no wireless adapter, nothing found.
                File.Delete(file);
                // A missing file gives an empty result, not an exception.
                Assert.Empty(new GetAPInfo().GetWirelessInfo("Win7"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("WFS_RADIO_FILE", saved);
                // File.Delete does not throw for a file that is already gone, which is the case
                // after the delete above.
                File.Delete(file);
            }
        }

        [Fact]
        public void HtElementsGiveWidthSecondaryChannelStreamsAndGuardIntervals()
        {
            // Subset byte 7 gives 40 MHz with the secondary channel below, and 5 gives it above.
            // So with the width bit set, the low two bits choose the side: 3 means below, 1 means
            // above.
            IeParser.TypeNSettings below = IeParser.Parse(bytes(HtCaps3Streams40 + htOperation(44, 7, 0)));
            Assert.Equal(new object[] { true, true, 3, true, true }, new object[] { below.Is40Mhz, below.SecondaryChannelLower, below.Streams, below.ShortGi20MHz, below.ShortGi40MHz });
            IeParser.TypeNSettings above = IeParser.Parse(bytes(htOperation(36, 5, 0)));
            Assert.True(above.Is40Mhz);
            Assert.False(above.SecondaryChannelLower);
            // A secondary channel without the any-width bit is still 20 MHz.
            Assert.False(IeParser.Parse(bytes(htOperation(36, 1, 0))).Is40Mhz);
            // A capabilities element alone sets streams and guard intervals but never 40 MHz.
            IeParser.TypeNSettings twenty = IeParser.Parse(bytes(HtCaps2Streams));
            Assert.Equal(new object[] { false, 2, true, false }, new object[] { twenty.Is40Mhz, twenty.Streams, twenty.ShortGi20MHz, twenty.ShortGi40MHz });
        }

        [Fact]
        public void ElementsGiveCountryWpsLoadCiphersMobilityAndProtection()
        {
            // Elements of several kinds in one buffer, read in a single pass; the assertion names
            // the field each one fills.
            IeParser.TypeNSettings s = IeParser.Parse(bytes("0706555320010B1E 0B05 1700 FF 0000 " +
                "3018 0100 000FAC02 0200 000FAC04 000FAC02 0100 000FAC02 0000 3603 015A00 " +
                "DD17 0050F204 104A000110 1011000A 4F66666963652D415031 2A01 00" + htOperation(44, 0, 3)));
            // GCE holds the single group cipher, and PCE joins the pairwise ciphers with "/"; the
            // HT protection value 3 from htOperation gives "Mixed" here.
            Assert.Equal(new object[] { "US", "Yes", "Office-AP1", "23", "100", "TKIP", "CCMP/TKIP", "Yes", "Mixed" },
                new object[] { s.CountryCode, s.WPS, s.DeviceName, s.ConnectedClients, s.ChannelUtilization, s.GCE, s.PCE, s.MobilityDomain, s.ProtectionMode });
            // ERP "use protection" wins over the HT protection mode; either element alone with no
            // protection gives None; no element at all leaves every default.
            Assert.Equal("ERP", IeParser.Parse(bytes("2A0102" + htOperation(1, 0, 3))).ProtectionMode);
            Assert.Equal("None", IeParser.Parse(bytes("2A0101")).ProtectionMode);
            // An empty buffer is accepted. ChannelUtilization defaults to "-1" while
            // ConnectedClients defaults to "0".
            IeParser.TypeNSettings none = IeParser.Parse(new byte[0]);
            Assert.Equal(new object[] { "", "No", "0", "-1", "", "" }, new object[] { none.ProtectionMode, none.WPS, none.ConnectedClients, none.ChannelUtilization, none.MobilityDomain, none.CountryCode });
            // An element cut short by the end of the buffer ends the list; the ones before count.
            IeParser.TypeNSettings cut = IeParser.Parse(bytes("070444452001 0B05 0500"));
            // The country from the first element is kept, and utilization stays at its default
            // "-1" because the cut element is not read.
            Assert.Equal(new object[] { "DE", "-1" }, new object[] { cut.CountryCode, cut.ChannelUtilization });
        }

        [Fact]
        public void XpHelperOutputIsParsedIntoAccessPoints()
        {
            // Each <ie> carries its payload without the first four hex characters, and the id sits
            // in the attribute. The second result has SSID "0x0" and RSSI 3; the third has no
            // <bssid> and a 5745 MHz frequency.
            string xml = "<scan><result><bssid>00:14:6C:7E:40:80</bssid><ssid>Cafe</ssid><radio>Radio:802.11n</radio><cipher>CCMP</cipher>" +
                "<auth>WPA2-PSK</auth><channel>2412000</channel><rssi>-55</rssi><ie id=\"45\">" + HtCaps3Streams40.Substring(4) + "</ie>" +
                "<ie id=\"61\">" + htOperation(1, 5, 0).Substring(4) + "</ie><ie id=\"7\">474220010D14</ie></result>" +
                "<result><bssid>02:00:00:00:00:09</bssid><ssid>0x0</ssid><radio>Radio:802.11g</radio><channel>2462000</channel><rssi>3</rssi></result>" +
                "<result><ssid>Lab</ssid><radio>Radio:802.11a</radio><channel>5745000</channel><rssi>-75</rssi></result></scan>";
            // "XP" is the system name passed to the parser.
            WirelessAPInfo[] aps = NetshUtils.parseWirelessScanResult(xml, "XP").ToArray();
            Assert.Equal(3, aps.Length);
            WirelessAPInfo ap = aps[0];
            // Channel 1 with subset 5 gives offset "1" and width "40", and "Radio:802.11n" becomes
            // "n".
            Assert.Equal(new object[] { "Cafe", "Netgear", "n", "1", 2.4, "-55", "CCMP", "WPA2-PSK", "40", "1", "3", "450", "GB" },
                new object[] { ap.SSID, ap.VendorOUI, ap.Radio, ap.Channel, ap.ChannelBand, ap.RSSI, ap.Encryption, ap.Authentication, ap.ChannelWidth, ap.ChannelOffset, ap.NumberOfStreams, ap.MaxDataRate, ap.CountryCode });
            // On this path ieData is the first element's payload as given, without spaces.
            Assert.Equal(HtCaps3Streams40.Substring(4), ap.ieData);
            Assert.StartsWith("15, 30, ", ap.SupportedDataRates);
            ap = aps[1];
            // SSID "0x0" is shown as "[Hidden]" and RSSI 3 as "0", as on the file path.
            Assert.Equal(new object[] { "[Hidden]", "Unknown", "g", "11", "0", "20", "0", "", false },
                new object[] { ap.SSID, ap.VendorOUI, ap.Radio, ap.Channel, ap.RSSI, ap.ChannelWidth, ap.ChannelOffset, ap.MaxDataRate, ap.IsConnected });
            // A 5 GHz frequency gives its 5 GHz channel; a result without a BSSID has an empty one.
            ap = aps[2];
            Assert.Equal(new object[] { "Lab", "a", "149", 5.0, "" }, new object[] { ap.SSID, ap.Radio, ap.Channel, ap.ChannelBand, ap.BSSID });
        }

        [Fact]
        public void EveryChannelHasAColourSwatch()
        {
            Program.prepareDataFolder();
            ColorCodesManager colours = new ColorCodesManager();
            WFSManager wfsm = new WFSManager();
            // There is no assertion: the test passes if every lookup from channel 1 to 165 returns
            // without throwing. The BSSID's last byte is the channel in hex, so 165 gives "A5".
            for (int channel = 1; channel <= 165; channel++)
            {
                wfsm.getColor(colours.getColorCode("AA:BB:CC:00:00:" + channel.ToString("X2"), channel.ToString()));
            }
        }

        [Fact]
        public void PlistRealsReadTheSameUnderACommaDecimalCulture()
        {
            string file = Path.Combine(Path.GetTempPath(), "scan-tests-real.plist");
            System.Globalization.CultureInfo saved = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE uses the comma as its decimal separator, so a culture-bound parse of "1.5"
            // would not read it as one and a half.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                File.WriteAllText(file, "<plist><array><dict><key>scale</key><real>1.5</real><key>name</key><string>x</string></dict></array></plist>");
                parsePList plist = new parsePList(file);
                // Reals come back as float and strings as string, each looked up by its key.
                Assert.Equal(new object[] { 1.5f, "x" }, new object[] { plist["scale"], plist["name"] });
            }
            finally
            {
                // Restored even when an assertion fails, so later work on this thread keeps its
                // culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = saved;
                File.Delete(file);
            }
        }
    }
}
