using System;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using WiFiScannerDB;

namespace WiFiScanner
{
    /// <summary>
    /// Entry point. Prepares the program's data folder (database from the shipped schema, colour
    /// mapping) when it is missing, then runs the main window.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            prepareDataFolder();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new mainform());
        }

        /// <summary>
        /// Creates the data folder, the database (each statement of schema.sql, which ships next to
        /// the program) and ColorCodesMapping.plist, each only when it is not there yet.
        /// </summary>
        public static void prepareDataFolder()
        {
            string programFolder = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(WFSManager.pathOfAppDataFolder);
            string plist = Path.Combine(WFSManager.pathOfAppDataFolder, "ColorCodesMapping.plist");
            if (!File.Exists(plist))
                File.Copy(Path.Combine(programFolder, "ColorCodesMapping.plist"), plist);

            string db = WFSDBUtils.pathOfDB.Replace('\\', '/');
            if (File.Exists(db))
                return;
            string schema = File.ReadAllText(Path.Combine(programFolder, "schema.sql"));
            using (OleDbConnection connection = new OleDbConnection(new WFSDBUtils().dbConnection))
            {
                connection.Open();
                foreach (string statement in schema.Split(';'))
                {
                    if (statement.Trim().Length == 0)
                        continue;
                    using (OleDbCommand command = new OleDbCommand(statement, connection))
                        command.ExecuteNonQuery();
                }
            }
        }
    }
}
