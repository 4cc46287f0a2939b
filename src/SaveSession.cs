/*
 * Copies the settings database file from the app-data folder to a chosen export path, overwriting
 * any file already there.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace WiFiScanner
{
    class SaveSession
    {
        public static string pathOfAppDataFolder = WiFiScannerDB.WFSDBUtils.pathOfAppDataFolder;
        public static string pathOfDB = pathOfAppDataFolder + @"\WFSsettings.mdb";
        /// <summary>
        /// Must hold a full destination file path before Backup runs; left empty, File.Copy throws.
        /// </summary>
        public string LocationToExport = string.Empty;

        public void Backup()
        {

            string source = pathOfDB;
            string destinationBackup = LocationToExport;

            File.Copy(source, destinationBackup, true);

        }
    }
}
