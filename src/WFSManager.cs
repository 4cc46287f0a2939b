/*
 * Holds shared helpers for the scanner. These are a lazily created single instance, a log writer
 * that the first Log call opens, and conversion of a channel, offset and width text into one of
 * four frequency points (0 to 3) in the 2.4 GHz or 5 GHz band. The rest double grid row heights,
 * read "r,g,b" text into a Color and turn the Windows version into a short label. The helpers keep
 * no per-instance state. The log writer and the single instance are static, so every WFSManager
 * object writes through the same StreamWriter.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Configuration.Internal;
using System.Configuration.Install;
using WIFiScanner;

namespace WiFiScanner
{
    /// <summary>
    /// The class declares no constructor, so the language gives it a public one. Code can build
    /// extra instances besides the one from sharedManager, and they still share the static logger.
    /// </summary>
    internal class WFSManager
    {
        /// <summary>
        /// Set by the first sharedManager call and returned by every later one.
        /// </summary>
        private static WFSManager sharedWFSManager;

        /// <summary>
        /// Built on the machine-wide application data folder, so all users of the machine share it.
        /// The '/' separators are appended as written.
        /// </summary>
        public static string pathOfAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"/MireTor/WiFi Scanner";
        /// <summary>
        /// The folder in pathOfAppDataFolder has to exist already. Otherwise opening the
        /// StreamWriter throws, Log swallows it, and nothing is written.
        /// </summary>
        public static string pathOfLogFile = pathOfAppDataFolder + @"/WFSlog.log";
        /// <summary>
        /// Opened by the first successful Log call and then kept open. This class never closes or
        /// disposes it.
        /// </summary>
        private static TextWriter logger = null;

        /// <summary>
        /// Method to get the singleton object of the WFS Manager
        /// </summary>
        public static WFSManager sharedManager()
        {
            // The instance is only built when it is first asked for.
            if (sharedWFSManager == null)
            {
                sharedWFSManager = new WFSManager();
            }
            return sharedWFSManager;
        }

        /// <summary>
        /// The StreamWriter is opened without append, so the first Log call of a run overwrites any
        /// earlier log. Each line is the thread's name (empty when it has none), the local time in
        /// the current culture's format, a colon and the text. Flushing after every line puts it on
        /// disk at once. If opening fails, logger stays null and the next call tries again. Every
        /// exception is swallowed, so callers never see a logging failure.
        /// </summary>
        public void Log(String toLog)
        {
            try
            {
                if (logger == null)
                    logger = new StreamWriter(pathOfLogFile);
                logger.WriteLine(System.Threading.Thread.CurrentThread.Name + " " + DateTime.Now + ":" + toLog);
                logger.Flush();
            }
            catch { }
        }

        public double dataCalculationForTwoPointFourGH(string channel, string channel_offset, string channel_width, int point)
        {
            // Null or empty inputs fall back to channel 1, offset 0 and width 20. Text that is not
            // a number makes Convert.ToInt32 throw a FormatException to the caller.
            if (String.IsNullOrEmpty(channel)) { channel = "1"; }
            if (String.IsNullOrEmpty(channel_offset)) { channel_offset = "0"; }
            if (String.IsNullOrEmpty(channel_width)) { channel_width = "20"; }

            int chanl = Convert.ToInt32(channel);
            int channeloffset = Convert.ToInt32(channel_offset);
            int chanelwidth = Convert.ToInt32(channel_width);

            // Channel 1 maps to 2401 and each further channel adds 5, so channel 6 gives 2401 + 25
            // = 2426.
            int twoPointFourGHz_base = 2401;
            int frequency = twoPointFourGHz_base + 5 * (chanl - 1);
            // Only an offset of exactly -1 takes this branch. Offsets 0, 1 and any other number go
            // to the else branch. A point outside 0 to 3 returns the base value unchanged.
            if (channeloffset == -1)
            {
                // left
                if (point == 0)
                {
                    if (chanelwidth == 40)
                    {
                        // Channel 6, offset -1, width 40, point 0 gives 2426 - 20 = 2406. With
                        // width 20 the value stays 2426.
                        frequency = frequency - 20;
                    }
                    if (chanelwidth == 80)
                    {
                        frequency = frequency - 44;
                    }
                }
                // left
                else if (point == 1)
                {
                    if (chanelwidth == 40)
                    {
                        frequency = frequency - 18;
                    }
                    if (chanelwidth == 80)
                    {
                        frequency = frequency - 40;
                    }
                }
                else if (point == 2)
                {
                    // Points 2 and 3 on this side ignore the width. Channel 6 gives 2446 for point
                    // 2 and 2448 for point 3.
                    frequency = frequency + 20;
                }
                else if (point == 3)
                {
                    frequency = frequency + 22;
                }
            }
            else
            {
                // Point 0 keeps the base value, for example 2426 for channel 6.
                if (point == 0)
                {
                }
                else if (point == 1)
                {
                    frequency = frequency + 2;
                }
                else if (point == 2)
                {
                    // Channel 6, width 40, point 2 gives 2426 + 20 + 20 = 2466. Width 20 adds only
                    // the first 20, giving 2446.
                    frequency = frequency + 20;
                    if (chanelwidth == 40)
                    {
                        frequency = frequency + 20;
                    }
                    if (chanelwidth == 80)
                    {
                        frequency = frequency + 40;
                    }
                }
                else if (point == 3)
                {
                    // Channel 6, width 80, point 3 gives 2426 + 22 + 44 = 2492.
                    frequency = frequency + 22;
                    if (chanelwidth == 40)
                    {
                        frequency = frequency + 20;
                    }
                    if (chanelwidth == 80)
                    {
                        frequency = frequency + 44;
                    }
                }
            }
            // All steps use integer arithmetic, so the returned double is always a whole number of
            // MHz.
            return Convert.ToDouble(frequency);
        }


        public double dataCalculationForFiveGH(string channel, string channel_offset, string channel_width, int point)
        {
            if (String.IsNullOrEmpty(channel)) { channel = "1"; }
            if (String.IsNullOrEmpty(channel_offset)) { channel_offset = "0"; }
            if (String.IsNullOrEmpty(channel_width)) { channel_width = "20"; }

            int chanl = Convert.ToInt32(channel);
            int channeloffset = Convert.ToInt32(channel_offset);
            int chanelwidth = Convert.ToInt32(channel_width);

            // 5000 MHz, the start of 5 GHz channel numbering.
            int fiveGHz_base = 5000;
            // Unlike the 2.4 GHz method there is no minus one, so channel 36 gives 5000 + 180 =
            // 5180.
            int frequency = fiveGHz_base + 5 * chanl;
            if (channeloffset == -1)
            {
                // left
                if (point == 0)
                {
                    // Widths other than 20, 40, 80 and 160 match no test and keep the base value.
                    // Channel 36, width 40, point 0 gives 5180 - 30 = 5150.
                    if (chanelwidth == 20)
                    {
                        frequency = frequency - 10;
                    }
                    if (chanelwidth == 40)
                    {
                        frequency = frequency - 30;
                    }
                    if (chanelwidth == 80)
                    {
                        frequency = frequency - 60;
                    }
                    if (chanelwidth == 160)
                    {
                        frequency = frequency - 140;
                    }
                }
                // left
                else if (point == 1)
                {
                    // Channel 36, width 80, point 1 gives 5180 - 55 = 5125.
                    if (chanelwidth == 20)
                    {
                        frequency = frequency - 8;
                    }
                    else if (chanelwidth == 40)
                    {
                        frequency = frequency - 26;
                    }
                    else if (chanelwidth == 80)
                    {
                        frequency = frequency - 55;
                    }
                    else if (chanelwidth == 160)
                    {
                        frequency = frequency - 137;
                    }
                }
                else if (point == 2)
                {
                    // Widths 20 and 40 share the same step here. Channel 36, width 40, point 2
                    // gives 5187, and point 3 gives 5190.
                    if (chanelwidth == 20 || chanelwidth == 40)
                    {
                        frequency = frequency + 7;
                    }
                    if (chanelwidth == 80)
                    {
                        frequency = frequency + 55;
                    }
                    if (chanelwidth == 160)
                    {
                        frequency = frequency + 137;
                    }
                }
                else if (point == 3)
                {
                    if (chanelwidth == 20 || chanelwidth == 40)
                    {
                        frequency = frequency + 10;
                    }
                    if (chanelwidth == 80)
                    {
                        frequency = frequency + 60;
                    }
                    if (chanelwidth == 160)
                    {
                        frequency = frequency + 140;
                    }
                }
            }
            else
            {
                // With this offset, point 0 subtracts 10 whatever the width, so channel 36 gives
                // 5170.
                if (point == 0)
                {
                    frequency = frequency - 10;
                }
                else if (point == 1)
                {
                    // The final else also catches widths outside the four known values, so width
                    // 40, 80 or any unknown width subtracts 5.
                    if (chanelwidth == 20)
                    {
                        frequency = frequency - 8;
                    }
                    else if (chanelwidth == 160)
                    {
                        frequency = frequency - 2;
                    }
                    else
                    {
                        frequency = frequency - 5;
                    }
                }
                else if (point == 2)
                {
                    // Channel 36, width 80, point 2 gives 5180 + 8 + 57 = 5245.
                    frequency = frequency + 8;
                    if (chanelwidth == 40)
                    {
                        frequency = frequency + 18;
                    }
                    if (chanelwidth == 80)
                    {
                        frequency = frequency + 57;
                    }
                    if (chanelwidth == 160)
                    {
                        frequency = frequency + 136;
                    }
                }
                else if (point == 3)
                {
                    // Channel 36, width 160, point 3 gives 5180 + 10 + 140 = 5330.
                    frequency = frequency + 10;
                    if (chanelwidth == 40)
                    {
                        frequency = frequency + 20;
                    }
                    if (chanelwidth == 80)
                    {
                        frequency = frequency + 60;
                    }
                    if (chanelwidth == 160)
                    {
                        frequency = frequency + 140;
                    }
                }
            }
            return Convert.ToDouble(frequency);
        }

        public void IncreaseRowHeight(DataGridView dgv)
        {
            foreach (DataGridViewRow row in dgv.Rows)
            {
                // Doubles each row's current height, so a second call on the same grid makes rows
                // four times their starting height.
                row.Height = row.Height * 2;
            }
        }
        /// <summary>
        /// Reads up to three comma-separated integers as red, green and blue. Parts beyond the
        /// third are counted but ignored, and missing parts stay 0, so "255,128" gives (255,128,0).
        /// Convert.ToInt32 accepts surrounding spaces and throws on other text. Color.FromArgb
        /// throws when a value lies outside 0 to 255.
        /// </summary>
        public Color getColor(string cc)
        {
            int i = 0;
            int r = 0;
            int g = 0;
            int b = 0;
            foreach (string num in cc.Split(','))
            {
                if (i == 0)
                {
                    r = (Convert.ToInt32(num));
                }
                else if (i == 1)
                {
                    g = (Convert.ToInt32(num));
                }
                else if (i == 2)
                {
                    b = (Convert.ToInt32(num));
                }
                i = i + 1;
            }
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Starts from "Win7" and changes only on a listed match. Major 5 with minor 1 or 2 gives
        /// "XP". For major 6 and above only the minor number is tested: 6.0 gives "Vista", 6.1
        /// "Win7" and 6.2 "Win8". Any other minor keeps the default.
        /// </summary>
        public string getOS()
        {
            string os = "Win7";
            if (Environment.OSVersion.Version.Major == 5)
            {
                if (Environment.OSVersion.Version.Minor == 1)
                {
                    os = "XP";
                }
                else if (Environment.OSVersion.Version.Minor == 2)
                {
                    os = "XP";
                }
            }
            else if (Environment.OSVersion.Version.Major >= 6)
            {
                if (Environment.OSVersion.Version.Minor == 0)
                {
                    os = "Vista";
                }
                else if (Environment.OSVersion.Version.Minor == 1)
                {
                    os = "Win7";
                }
                else if (Environment.OSVersion.Version.Minor == 2)
                {
                    os = "Win8";
                }
            }
            return os;
        }
    }
}
