using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace WiFiScanner
{
    class OuiWrapper
    {
        public Hashtable assignedCodes;
        public ArrayList ouiList;
        private string key;

        public OuiWrapper()
        {
            ouiList = new ArrayList();
            assignedCodes = new Hashtable();
        }

        /// <summary>
        /// Keeps only the first eight characters, the "XX:XX:XX" vendor prefix; an input of eight
        /// characters or fewer makes Remove throw. A prefix not in the table gives "Unknown".
        /// </summary>
        public string GetVendorName(string bssid)
        {
            bssid = bssid.Remove(8);
            string name = (string)assignedCodes[bssid] ?? "Unknown";
            return name;
        }
    }

}
