using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace WiFiScanner
{
    class OUIManager
    {
        /// <summary>
        /// CodeBase is a "file:" URI; its local path gives the program's folder, where oui.txt lies.
        /// </summary>
        public static string pathForOuiFile = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + "\\oui.txt"; 
        private Hashtable assignedCodes;
        private static OUIManager oManager = null;
        
        public static OUIManager getOUIManager()
        {
            if (oManager == null)
            {
                oManager = new OUIManager();
            }
            return oManager;
        }
        private OuiWrapper ouiwrap = new OuiWrapper();
        public OUIManager()
        {
            InitOUIfile();
        }

        public void InitOUIfile()
        {
            // A missing or unreadable file is swallowed, leaving the table empty, so every later
            // lookup misses.
            try
            {
                String[] lines = System.IO.File.ReadAllLines(pathForOuiFile);

                foreach (String line in lines)
                {
                    if (line.Length > 0)
                    {
                        try
                        {
                            // Each line is a code, a tab, then the vendor name. A line without a
                            // tab, or with a code already added, throws here and is skipped, so
                            // the first entry for a code wins.
                            string code = line.Substring(0, line.IndexOf("\t"));
                            string name = line.Substring(line.IndexOf("\t") + 1);
                            ouiwrap.assignedCodes.Add(code, name);
                        }
                        catch
                        { }
                     
                    }
                }
               
            }

            catch (Exception)
            {

            }

        }

        public string GetVendorName(string bssid)
        {
            // Lookup keys must match the file's code format exactly, using the first eight
            // characters of the address. A prefix not in the table gives "Unknown".
            bssid = bssid.Remove(8);
            string name=(string)ouiwrap.assignedCodes[bssid] ?? "Unknown";
            return name;
        }
    }

}
