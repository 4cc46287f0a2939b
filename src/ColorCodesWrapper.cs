/*
 * Gives each BSSID a color from colorCodes, cycling through the list in order. A BSSID that has
 * already been given a color gets the same color again. colorCodes must be filled before
 * getColorCode runs, because a new BSSID reads colorCodes at currentIndex.
 */
using System;
using System.Collections;
using System.Data.OleDb;

namespace WiFiScanner
{
    class ColorCodesWrapper
    {
        int currentIndex = 0;
        Hashtable assignedCodes;

        public ArrayList colorCodes;

        String key;
        public ColorCodesWrapper()
        {
            colorCodes = new ArrayList();
            assignedCodes = new Hashtable();
            currentIndex = 0;
        }

        public string getColorCode(String bssid)
        {
            // A Hashtable returns null for a missing key, so null here means this BSSID has not
            // been given a color yet.
            object objColor = assignedCodes[bssid];
            //if already exist
            if (objColor != null)
            {
                return (string)objColor;
            }
            //else add new values
            else
            {
                string currentcolor = colorCodes[currentIndex].ToString();
                currentIndex++;
                assignedCodes[bssid] = currentcolor;
                Console.Write("current index = "+currentIndex+ " and value of rgb is "+ currentcolor + " \n");
                // Wraps the index after use. For example, with 3 colors the fourth new BSSID gets
                // colorCodes[0] again.
                if (currentIndex >= colorCodes.Count)
                {
                    currentIndex = 0;
                }

                return currentcolor;
            }


        }

        public void setKey(string k)
        {
            key = k;
        }

    }
}
