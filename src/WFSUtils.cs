/*
 * Static helpers that put MAC address strings into a colon-separated uppercase form, and that turn
 * a time span and byte count into a speed. The MAC helpers return null or empty input unchanged.
 * getTimeInSec gives the seconds value that caculateSpeedInMB divides by.
 */
using System;
using System.Windows.Forms;

namespace WiFiScanner
{
    public class WFSUtils
    {
        /// <summary>
        /// Add the ":" to the input string
        /// i.e. 00:11:22:33:44:55
        /// </summary>
        /// <param name="rawMac"></param>
        /// <returns></returns>
        public static string addSeparators(string rawMac)
        {
            if (rawMac == null || rawMac.Length < 1)
                return rawMac;

            String mac = "";
            for (int i = 0; i < rawMac.Length; i++)
            {
                mac += rawMac[i];
                // A colon follows every second character except the last, so "001122" becomes
                // "00:11:22", and odd-length "00112" becomes "00:11:2".
                if (i % 2 == 1 && i < rawMac.Length - 1)
                    mac += ":";
            }
            return mac.ToUpper();
        }

        /// <summary>
        /// Normalize MAC Address
        /// In some case: 0:11:22:33:44:55 => it returns 00:11:22:33:44:55.
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        public static string normalizeMACAddress(string mac)
        {
            String result = "";
            try
            {
                if (mac == null || mac.Length < 1)
                    return mac;

                // Dashes become colons before splitting, so "0-1a" and "0:1a" give the same
                // groups.
                mac = mac.Replace("-", ":");
                String[] arrMac = mac.Split(':');
                foreach (String str in arrMac)
                {
                    String rMac = str;
                    // A one-character group gets a leading zero, so "0:1a" gives "00:1A".
                    if (str.Length == 1)
                        rMac = "0" + rMac;
                    if (result == null || result.Length < 1)
                        result = rMac;
                    else
                        result = result + ":" + rMac;
                }
                return result.ToUpper();
            }
            catch (Exception ex)
            {
            }
            return result;

        }

        public static double getTimeInSec(TimeSpan time)
        {
            try
            {
                // Rounding to whole milliseconds comes before dividing, so 1234.6 ms gives 1.235
                // s.
                double timeMilliSec = Math.Round(time.TotalMilliseconds);
                double timeSec = timeMilliSec / 1000;
                return timeSec;
            }
            catch (Exception exp)
            {
                return 0;
            }
        }

        public static double caculateSpeedInMB(double sec, long size)
        {
            try
            {
                // Bytes times eight over one million gives megabits, so 2,500,000 bytes over 2
                // seconds gives 20 / 2 = 10.
                double sizeInBits = (size * 8) / 1000000.0;
                double speed = sizeInBits / sec;
                return speed;
            }
            catch (Exception exp)
            {
                return 0;
            }
        }
    }
}
