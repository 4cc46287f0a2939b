/*
 * Imports a saved scanning session into the application's own database. Restore copies the chosen
 * file over session.mdb in the app-data folder and reads the copy's test_info rows. It inserts
 * each row through WFSDBUtils and maps its old ID to the newly assigned ID. It then rewrites
 * test_id in the copy's test_scan_info rows to those new IDs and inserts those rows too. Last, it
 * replays the copy's usersettings rows as saved values or column states, logging a marker through
 * WFSManager between stages.
 */
using System;
using System.IO;
using System.Data.OleDb;
using WiFiScannerDB;
using System.Collections;
using System.Data;
using System.Globalization;
using SpeedTestLib;

namespace WiFiScanner
{
    class ImportSession
    {
        public static string pathOfAppDataFolder = WFSDBUtils.pathOfAppDataFolder;
        public static string pathOfDB = pathOfAppDataFolder + @"\WFSsettings.mdb";

        public string LocationToImport = "";
        WFSDBUtils wfsdb = new WFSDBUtils();
        WFSManager wfsm = new WFSManager();

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil.
        /// </summary>
        private static string Esc(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Renders a number for direct insertion into SQL text: null or DBNull becomes the unquoted
        /// keyword NULL, anything else goes through decimal with the invariant culture, so 2.5
        /// gives 2.5 with a dot on any locale; a non-numeric value makes Convert.ToDecimal throw.
        /// </summary>
        private static string Num(object value)
        {
            if (value == null || value is DBNull)
            {
                return "NULL";
            }
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        #region Restore
        public void Restore()
        {

            string fromPath = LocationToImport;
            string toPath = pathOfAppDataFolder + @"\session.mdb";

            // LocationToImport must name an existing file; later updates touch only this copy,
            // which overwrites any earlier session.mdb.
            File.Copy(fromPath, toPath, true);

            string connectionSessionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + toPath + ";Jet OLEDB:Database Password=Password;";
            OleDbConnection connSession = new OleDbConnection(connectionSessionString);
            string selectQuery = "select * from test_info";
            OleDbCommand cmdSelectNetwork = new OleDbCommand(selectQuery, connSession);

            DataTable dt = new DataTable();
            OleDbDataAdapter da = new OleDbDataAdapter(cmdSelectNetwork);
            da.Fill(dt);

            // Maps each imported test_info ID, as text, to the ID it gets in the target table; Add
            // throws if two imported rows share an ID.
            Hashtable hastable = new Hashtable();
            wfsm.Log("strat first for loop");
            foreach (DataRow dr in dt.Rows)
            {
                selectQuery = "insert into test_info(label,created_date,timeinterval) values('" + Esc(dr["label"]) + "','" + Esc(dr["created_date"]) + "'," + Num(dr["timeinterval"]) + ")";
                wfsdb.executeIDQuery(selectQuery);
                OleDbDataReader reader = null;
                // Last(ID) is read right after each insert to pick up the ID just assigned, so the
                // insert and this read must stay paired.
                selectQuery = "select Last(ID) from test_info";
                wfsdb.executeSelectQuery(selectQuery, out reader);
                while (reader.Read())
                {
                    hastable.Add(dr["ID"].ToString(), reader[0].ToString());
                }
                reader.Close();
            }
            wfsm.Log("end first for loop and start second");
            foreach (string key in hastable.Keys)
            {
                // Fill opens and closes a closed connection by itself, so the connection is opened
                // here only when a mapping exists; the later Fill calls reuse it until it is
                // closed after the usersettings read.
                if (connSession.State == ConnectionState.Closed) { connSession.Open(); }
                // The new id is marked with '-' so a later old id equal to it cannot match these
                // rows again; the insert below drops the mark.
                selectQuery = "update test_scan_info set test_id = ? where test_id = ?";
                cmdSelectNetwork = new OleDbCommand(selectQuery, connSession);
                cmdSelectNetwork.Parameters.AddWithValue("@newId", "-" + hastable[key]);
                cmdSelectNetwork.Parameters.AddWithValue("@oldId", key);
                cmdSelectNetwork.ExecuteNonQuery();
            }

            selectQuery = "select * from test_scan_info";
            cmdSelectNetwork = new OleDbCommand(selectQuery, connSession);
            dt = new DataTable();
            da = new OleDbDataAdapter(cmdSelectNetwork);
            da.Fill(dt);
            wfsm.Log("end second for loop and start thired");
            foreach (DataRow dr in dt.Rows)
            {

                // Columns are read by position, so the copy's test_scan_info must keep this order;
                // 13, 23 and 26 are converted first because they are written as two dates and an
                // unquoted True/False.
                DateTime lastSeen = Convert.ToDateTime(dr[13]);
                DateTime createdDate = Convert.ToDateTime(dr[23]);
                Boolean connected = Convert.ToBoolean(dr[26]);
                // Dates are written with ToString in the current culture, and TrimStart('-') drops
                // the mark, so a test_id of -2 is inserted as 2.
                selectQuery = "insert into test_scan_info(test_id,ssid,bssid,rssi,encryption,channel,speed,authentication,network_type,ibss,radio,channel_width,last_seen,channel_offset,number_of_streams,maxdatarates,sgi20,sgi40,wps,gce,pce,created_date,channel_band,CC,connected,oui,devicename,clients) values('" + Esc(dr[1]).TrimStart('-') + "','" + Esc(dr[2]) + "','" + Esc(dr[3]) + "'," + Num(dr[4]) + ",'" +
                     Esc(dr[5]) + "'," + Num(dr[6]) + "," + Num(dr[7]) + ",'" + Esc(dr[8]) + "','" + Esc(dr[9]) + "','" + Esc(dr[10]) + "','" + Esc(dr[11]) + "','" + Esc(dr[12]) + "','" + lastSeen.ToString() + "','" + Esc(dr[14]) + "','" + Esc(dr[15]) + "','" + Esc(dr[16]) + "','" + Esc(dr[17]) + "','" + Esc(dr[18]) + "','" + Esc(dr[19]) + "','" + Esc(dr[20]) + "','" + Esc(dr[21]) + "','" + createdDate.ToString() + "'," + Num(dr[24]) + ",'" + Esc(dr[25]) + "'," + connected + ",'" + Esc(dr[27]) + "','" + Esc(dr[28]) + "'," + Num(dr[29]) + ")";

                wfsdb.executeIDQuery(selectQuery);

            }
            wfsm.Log("end thired for loop and start foure");

            selectQuery = "select * from usersettings";
            cmdSelectNetwork = new OleDbCommand(selectQuery, connSession);
            dt = new DataTable();
            da = new OleDbDataAdapter(cmdSelectNetwork);
            da.Fill(dt);
            connSession.Close();

            foreach (DataRow dr in dt.Rows)
            {
                // The three named properties are saved as plain values; every other row is taken
                // as a column state, so its value must convert to a Boolean or Convert.ToBoolean
                // throws.
                if ("property_fontSize".Equals(dr[1].ToString()))
                {
                    wfsdb.saveValues(dr[2].ToString(), dr[1].ToString());
                }
                else if ("property_repeatInterval".Equals(dr[1].ToString()))
                {
                    wfsdb.saveValues(dr[2].ToString(), dr[1].ToString());
                }
                else if ("property_customServer".Equals(dr[1].ToString()))
                {
                    wfsdb.saveValues(dr[2].ToString(), dr[1].ToString());
                }
                else
                {
                    wfsdb.saveColumnState(dr[1].ToString(), Convert.ToBoolean(dr[2]));
                }
            }
            wfsm.Log("end ");


        }
        #endregion
    }
}
