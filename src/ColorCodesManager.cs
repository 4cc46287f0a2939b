/*
 * Maps a Wi-Fi channel number to a named channel group and returns a color code for a BSSID from
 * that group's ColorCodesWrapper. The constructor loads the plist at PListPath and turns each
 * non-empty key into one wrapper, stored in a Hashtable under that group name. getColorCode parses
 * the channel, picks the group with constructKey and hands the BSSID to that wrapper. The strings
 * constructKey returns must match the plist keys, or the lookup finds no wrapper.
 */
using System;
using System.Collections.Generic;
using System.Collections;


namespace WiFiScanner
{
    class ColorCodesManager
    {
        public static string pathOfAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"/MireTor/WiFi Scanner";
        string PListPath = pathOfAppDataFolder + @"/ColorCodesMapping.plist";
        public parsePList PPlist = new parsePList();
        private Hashtable colorCodeWrapper = new Hashtable();


        /// <summary>
        /// Shared instance, created on the first getColorCodeManager call and reused after that.
        /// The constructor is public, so other instances can also exist.
        /// </summary>
        static ColorCodesManager ccManager = null;

        public static ColorCodesManager getColorCodeManager()
        {
            if (ccManager == null)
            {
                ccManager = new ColorCodesManager();
            }
            return ccManager;
        }

        public ColorCodesManager()
        {
            initColorCodes();
        }

        public void initColorCodes()
        {
            PPlist.Load(PListPath);
            ColorCodesWrapper ccWrapper;

            foreach (KeyValuePair<string, object> item in PPlist)
            {
                if (!String.IsNullOrEmpty(item.Key))
                {
                    ccWrapper = new ColorCodesWrapper();

                    // The plist value is cast through dynamic so AddRange accepts whatever
                    // collection the parser produced; a value that is not a collection fails at
                    // run time. Hashtable.Add throws on a repeated key, so calling this method
                    // twice on one instance throws.
                    ccWrapper.colorCodes.AddRange((dynamic)item.Value);
                    ccWrapper.colorCodes.TrimToSize();
                    ccWrapper.setKey(item.Key);
                    colorCodeWrapper.Add(item.Key, ccWrapper);
                }

            }
        }



        public String getColorCode(String bssid, String channel)
        {
            try
            {
                // A null channel converts to 0 and maps to "1-4"; non-numeric text throws
                // FormatException. If no wrapper exists for the key, ccw is null and the next call
                // throws. Every exception is rethrown to the caller.
                String scheme = constructKey(Convert.ToInt32(channel));

                ColorCodesWrapper ccw = (ColorCodesWrapper)colorCodeWrapper[scheme];


                String colorCode = ccw.getColorCode(bssid);
                return colorCode;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Ranges are tested in order: channel 6 gives "5-8", 36 gives "34-36-38", and 0 or a
        /// negative number gives "1-4".
        /// </summary>
        public String constructKey(int channel)
        {
            if (channel <= 4)
            {
                return "1-4";
            }
            else if ((channel > 4) && (channel <= 8))
            {
                return "5-8";
            }
            else if ((channel > 8) && (channel <= 14))
            {
                return "9-14";
            }
            else if ((channel > 33) && (channel <= 38))
            {
                return "34-36-38";
            }
            else if ((channel > 38) && (channel <= 44))
            {
                return "40-42-44";
            }
            else if ((channel > 45) && (channel <= 52))
            {
                return "46-48-52";
            }
            else if ((channel > 55) && (channel <= 64))
            {
                return "56-60-64";
            }
            else if ((channel > 99) && (channel <= 108))
            {
                return "100-104-108";
            }
            else if ((channel > 111) && (channel <= 120))
            {
                return "112-116-120";
            }

            else if ((channel > 123) && (channel <= 132))
            {
                return "124-128-132";
            }
            else if ((channel > 135) && (channel <= 140))
            {
                return "136-140";
            }
            else if (channel == 149)
            {
                return "149";
            }
            else if (channel == 153)
            {
                return "153";
            }
            else if (channel == 157)
            {
                return "157";
            }
            else if (channel == 161)
            {
                return "161";
            }
            else if (channel == 165)
            {
                return "165";
            }

            // Channels that fall in no range, such as 15 to 33, 45 or 150, end up here and share
            // the "112-116-120" group.
            return "112-116-120";
        }
    }
}
