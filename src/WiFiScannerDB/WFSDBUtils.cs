/*
 * Stores and reads scan results, test records, speed-test servers and user settings in an OLE DB
 * database file under the common application data folder. All queries share one connection and one
 * reader field. executeSelectQuery and executeIDQuery open the connection when it is closed, and
 * ReleaseDBConnection closes it again in finally blocks. A reader must therefore be read to the
 * end and closed before any executeIDQuery runs, since that call closes the shared connection.
 * executeSelectQuery logs and rethrows its errors, while executeIDQuery only logs them. Settings
 * are stored as property / property_value text pairs in usersettings, and the getters scan every
 * row matching a LIKE pattern and pick out the name they need.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using System.Collections;

using System.Data;
using System.Data.OleDb;


using WiFiScanner;


namespace WiFiScannerDB
{
    public class WFSDBUtils
    {
        /// <summary>
        /// The database path and the connection string below are both built from this folder when
        /// the type is initialized.
        /// </summary>
        public static string pathOfAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MireTor\WiFi Scanner";

        public static string pathOfDB = pathOfAppDataFolder + "\\WFSsettings.mdb";

        public String dbConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + pathOfDB + ";Jet OLEDB:Database Password=Password;";

        /// <summary>
        /// Largest number of rows kept per BSSID and test in test_scan_info. deleteFromDB removes
        /// the oldest rows above this count.
        /// </summary>
        private int maxRecords = 13;

        public OleDbConnection myConnection;
        /// <summary>
        /// Every select stores its reader here, so only one reader can be in use at a time, and
        /// each new select replaces the previous one.
        /// </summary>
        public OleDbDataReader reader;

        private WFSManager wfsm = new WFSManager();

        public WFSDBUtils()
        {
            // The connection is only created here, not opened. Each query method opens it when it
            // finds it closed.
            myConnection = new OleDbConnection(dbConnection);
        }

        /// <summary>
        /// Convert.ToString turns a null member into an empty string instead of null, so text
        /// columns get empty text and not DBNull.
        /// </summary>
        private static string asText(object value)
        {
            return Convert.ToString(value);
        }

        /// <summary>
        /// OLE DB binds ? placeholders by position, not by name, so values must come in the same
        /// order as their placeholders in the query. A null value is sent as DBNull.
        /// </summary>
        private static void addParameters(OleDbCommand command, object[] values)
        {
            foreach (object value in values)
            {
                command.Parameters.AddWithValue("?", value ?? DBNull.Value);
            }
        }

        /// <summary>
        /// Marks every row of the test as not connected, then inserts one row per access point and
        /// trims that BSSID's history for the test to maxRecords. test_id is written and compared
        /// as text. An error thrown by deleteFromDB is logged, rethrown and ends the loop, while a
        /// failed insert is only logged inside executeIDQuery and the loop goes on.
        /// </summary>
        public void saveScanResultsToDB(LinkedList<WirelessAPInfo> list, int testID)
        {
            try
            {
                String test_id = testID.ToString();
                String query = "";

                // Runs first so that only the rows inserted below can carry the current connected
                // state.
                query = "update test_scan_info set connected = False where test_id = '" + test_id + "'";
                executeIDQuery(query);

                foreach (WirelessAPInfo ap in list)
                {
                    wfsm.Log(ap.SSID + ":");
                    wfsm.Log(ap.ieData);
                    // The arguments below are bound to these 31 columns in order, so a new column
                    // needs its value at the same position in the list. last_seen and created_date
                    // both get the current local time as text.
                    query = "insert into test_scan_info(test_id,ssid,bssid,rssi,encryption,channel,speed,authentication,network_type,ibss,radio,channel_width,last_seen,channel_offset,number_of_streams,maxdatarates,sgi20,sgi40,wps,gce,pce,created_date,channel_band,CC,connected,oui,devicename,clients,protectionMode,channelUtilization,r80211r)" +
                        " values(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";

                    // IsConnected and ConnectedClients are passed as their own types, and every
                    // other member goes in as text.
                    executeIDQuery(query, test_id, asText(ap.SSID), asText(ap.BSSID), asText(ap.RSSI), asText(ap.Encryption), asText(ap.Channel), asText(ap.Speed),
                        asText(ap.Authentication), asText(ap.NetworkType), asText(ap.IBSS), asText(ap.Radio), asText(ap.ChannelWidth), DateTime.Now.ToString(),
                        asText(ap.ChannelOffset), asText(ap.NumberOfStreams), asText(ap.MaxDataRate), asText(ap.SGI20), asText(ap.SGI40), asText(ap.WPS), asText(ap.GCE), asText(ap.PCE), DateTime.Now.ToString(),
                        asText(ap.ChannelBand), asText(ap.CountryCode), ap.IsConnected, asText(ap.VendorOUI), asText(ap.DeviceName), ap.ConnectedClients, asText(ap.ProtectionMode), asText(ap.ChannelUtilization), asText(ap.R80211r));
                    // Trims right after each insert, so the row just added counts toward
                    // maxRecords.
                    deleteFromDB(ap, testID);
                }
            }
            catch (Exception ep)
            {
               wfsm.Log("Error at databaseUtils - In Method savescanresultstodb :" + ep.Message);
                throw ep;
            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }
        }

        /// <summary>
        /// Returns the highest test_info ID, or 1 if anything fails. With an empty table MAX yields
        /// DBNull, Convert.ToInt32 throws on it, and the catch returns 1.
        /// </summary>
        private int getMaxId()
        {
            try
            {
                String query = "select MAX(ID) from test_info";
                int testID = 1;

                executeSelectQuery(query, out reader);
                while (reader.Read())
                {
                    testID = Convert.ToInt32(reader[0]);
                }
                reader.Close();
                return testID;
            }
            catch (Exception ep)
            {
               wfsm.Log("Error at databaseUtils - In Method getmaxid :" + ep.Message);
                return 1;
            }
        }

        /// <summary>
        /// Relabels any test still marked Scanning as Scanned before inserting the new row, so the
        /// new test becomes the one labelled Scanning. Its created_date is the local time as text.
        /// </summary>
        public void saveEntryToDB(int timeinterval)
        {
            try
            {
                string chagestatus = "update test_info set label = 'Scanned' where label = 'Scanning'";

                executeIDQuery(chagestatus);


                string label = "Scanning";

                String query = "insert into test_info(label,created_date,timeinterval) values('" + label + "','" + DateTime.Now.ToString() + "'," + timeinterval + ")";

                executeIDQuery(query);
            }
            catch (Exception ep)
            {
               wfsm.Log("Error at databaseUtils - In Method saveentrytodb :" + ep.Message);
                throw ep;
            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }

        }


        /// <summary>
        /// Collects the ids of this BSSID's rows for the test, sorted by last_seen ascending, then
        /// deletes from the front of the list until maxRecords remain. For example, 15 rows with
        /// maxRecords 13 removes the first two ids.
        /// </summary>
        private void deleteFromDB(WirelessAPInfo ap, int test_id)
        {
            try
            {
                int no_of_rows = 0;
                ArrayList list = new ArrayList();

                string query = "select * from test_scan_info where bssid=? and test_id=? order by last_seen ASC";
                executeSelectQuery(query, out reader, asText(ap.BSSID), test_id.ToString());
                while (reader.Read())
                {
                    no_of_rows = no_of_rows + 1;
                    list.Add(Convert.ToInt32(reader["id"]));
                }
                // The reader has to be closed here, because each executeIDQuery below closes the
                // shared connection in its finally block.
                reader.Close();

                // The while loop only deletes when the row count is above maxRecords, so a BSSID
                // with 13 rows or fewer keeps all of them.
                list.TrimToSize();
                while (no_of_rows > maxRecords)
                {
                    query = "delete from test_scan_info where id=" + list[0].ToString();
                    executeIDQuery(query);
                    list.Remove(list[0]);
                    no_of_rows--;
                }
            }
            catch (Exception ep)
            {
                wfsm.Log("Error at databaseUtils - In Method deleteFromDb :" + ep.Message);
                throw ep;
            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }

        }


        /// <summary>
        /// The public form takes no parameters, so values have to be written into the query text
        /// itself.
        /// </summary>
        public void executeSelectQuery(String query, out OleDbDataReader output)
        {
            executeSelectQuery(query, out output, new object[0]);
        }

        /// <summary>
        /// Leaves the connection open, because the returned reader still needs it. The caller reads
        /// the rows, closes the reader and then calls ReleaseDBConnection.
        /// </summary>
        private void executeSelectQuery(String query, out OleDbDataReader output, params object[] values)
        {
            try
            {
                if (myConnection == null)
                {
                    myConnection = new OleDbConnection(dbConnection);
                }
                if (myConnection.State == System.Data.ConnectionState.Closed)
                {
                    myConnection.Open();
                }
                OleDbCommand myCommand = new OleDbCommand(query, myConnection);
                addParameters(myCommand, values);
                output = myCommand.ExecuteReader();

            }
            catch (Exception ep)
            {
                wfsm.Log("Error at databaseUtils - In Method executeselectquery :" + ep.Message);
                // Rethrows after logging, unlike executeIDQuery, so a failed select reaches the
                // caller's catch.
                throw ep;

            }

        }

        /// <summary>
        /// update_time is written as the whole long, the milliseconds since 1970 that
        /// getMaxUpdateTimeForSpeedTestServers gives back.
        /// executeIDQuery logs its own errors, so one failing server does not stop the rest.
        /// </summary>
        public void insertSpeedTestServers(ArrayList testServers)
        {

            try
            {
                foreach (TestServer ser in testServers)
                {
                    wfsm.Log("befor inserting TestServer " + ser.ipAddress + "  " + ser.name);
                    String query = "insert into speed_test_servers(ip_address,server_name,update_time) values(?,?,?)";
                    executeIDQuery(query, asText(ser.ipAddress), asText(ser.name), ser.updatedDate);
                }
            }
            catch (Exception ep)
            {
                wfsm.Log("Error at databaseUtils - In Method insertSpeedTestServers :" + ep.Message);

            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }

        }
        /// <summary>
        /// If the query fails, returns whichever servers were read before the failure, possibly
        /// none. update_time is read through double and then cast to long, so a stored integer or
        /// floating value both come back as the same long.
        /// </summary>
        public ArrayList getAllSpeedTestServers()
        {
            String query = "SELECT *  FROM speed_test_servers";

            ArrayList speedTestServerList = new ArrayList();

            try
            {
                executeSelectQuery(query, out reader);
                //Create server
                while (reader.Read())
                {
                    TestServer newSer = new TestServer();
                    newSer.ipAddress = Convert.ToString(reader["ip_address"]);
                    newSer.name = Convert.ToString(reader["server_name"]);
                    newSer.updatedDate = (long)Convert.ToDouble(reader["update_time"]);
                    wfsm.Log("after getting TestServer " + newSer.ipAddress + "  " + newSer.name);
                    speedTestServerList.Add(newSer);
                }
                reader.Close();
            }
            catch (Exception ep)
            {
                wfsm.Log("Error at databaseUtils - In Method getAllSpeedTestServers :" + ep.Message);

            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }

            return speedTestServerList;

        }

        /// <summary>
        /// Errors are logged inside executeIDQuery, so the caller is not told when the delete
        /// fails.
        /// </summary>
        public void deleteAllSpeedTestServers()
        {
            String query = "Delete * FROM speed_test_servers";

            executeIDQuery(query);
        }

        /// <summary>
        /// Returns the update_time of the first row this unordered query gives back, or 0 when the
        /// table is empty or the read fails.
        /// </summary>
        public long getMaxUpdateTimeForSpeedTestServers()
        {
            long updateTime = 0;
            String query = "SELECT update_time FROM speed_test_servers";
            try
            {
                if (myConnection == null)
                {
                    myConnection = new OleDbConnection(dbConnection);
                }
                if (myConnection.State == System.Data.ConnectionState.Closed)
                {
                    myConnection.Open();
                }
                OleDbCommand myCommand = new OleDbCommand(query, myConnection);
                OleDbDataReader myReader = myCommand.ExecuteReader();

                // This 0 is used when the query returns no rows.
                String updateTimeText = "0";
                if (myReader.Read())
                {
                    updateTimeText = Convert.ToString(myReader[0]);
                }
                // Parsing through double lets a value stored as floating point convert. For
                // example, 1.5E+12 becomes 1500000000000.
                updateTime = (long)Convert.ToDouble(updateTimeText);
                myReader.Close();

            }
            catch (Exception ep)
            {
                wfsm.Log("Error at databaseUtils - In Method getMaxUpdateTimeForSpeedTestServers :" + ep.Message);

            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }
            return updateTime;
        }

        public void executeIDQuery(String query)
        {
            executeIDQuery(query, new object[0]);
        }

        /// <summary>
        /// Runs a statement with positional parameters and closes the connection afterwards. Any
        /// error is logged and not thrown, so callers cannot tell a failed write from one that
        /// worked.
        /// </summary>
        private void executeIDQuery(String query, params object[] values)
        {
            try
            {
                if (myConnection == null)
                {
                    myConnection = new OleDbConnection(dbConnection);
                }
                if (myConnection.State == System.Data.ConnectionState.Closed)
                {
                    myConnection.Open();
                }
                OleDbCommand myCommand = new OleDbCommand(query, myConnection);
                addParameters(myCommand, values);
                myCommand.ExecuteNonQuery();
                // Closes the connection even if the caller opened it, so the caller has to close
                // any open reader before this runs.
                myConnection.Close();
            }
            catch (Exception ep)
            {
                wfsm.Log("Error at databaseUtils - In Method executeIDquery :" + ep.Message);

            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }

        }

        /// <summary>
        /// Closing a connection that is already closed does nothing, so every method can call this
        /// in its finally block however far it got.
        /// </summary>
        public void ReleaseDBConnection()
        {
            try
            {
                if (myConnection != null)
                {
                    myConnection.Close();
                }
            }
            catch (Exception)
            {
               
            }

        }


        /// <summary>
        /// Deletes the test row first and then its scan rows. test_info ID is compared as a number,
        /// while test_scan_info test_id is compared as quoted text. If the first delete fails it is
        /// only logged, and the second delete still runs.
        /// </summary>
        public void permanentDelete(int id)
        {
            try
            {
                string query = "delete from test_info where ID = " + id;

                executeIDQuery(query);

                query = "delete from test_scan_info where test_id = '" + id + "'";

                executeIDQuery(query);
            }
            catch (Exception ep)
            {
                wfsm.Log("Error at databaseUtils - In Method permanentDelete :" + ep.Message);
            }

        }



        /// <summary>
        /// For each column setting whose value is True, ignoring case, returns the name from the
        /// first underscore onward, underscore included. For example, column_ssid gives _ssid.
        /// Returns whatever was collected if an error occurs.
        /// </summary>
        public ArrayList getColumnsSelected()
        {
            ArrayList list = new ArrayList();
            try
            {
                string query = "select * from usersettings where property like '%column_%'";
                executeSelectQuery(query, out reader);
                while (reader.Read())
                {
                    if (reader["property_value"].ToString().Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        string columnName = reader["property"].ToString();
                        // Keeps the underscore, unlike getPropertySelected, which skips it.
                        list.Add(columnName.Substring(columnName.IndexOf("_")));
                    }
                }
                reader.Close();
                return list;
            }
            catch (Exception)
            {
                return list;
            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }
        }

        /// <summary>
        /// Writes value as the setting named property; when no row has that
        /// name, nothing is updated and no row is added.
        /// </summary>
        public void saveValues(string value, string property)
        {
            string query = "update usersettings set property_value = ? where property = ?";
            executeIDQuery(query, asText(value), asText(property));
        }

        /// <summary>
        /// Keeps the value of the last row named property_fontSize, ignoring case. Returns 8 when
        /// there is no such row or when the read fails.
        /// </summary>
        public string getFontSize()
        {
            string fontSize = "8";
            try
            {
                string query = "select * from usersettings where property like '%property_%'";
                executeSelectQuery(query, out reader);
                while (reader.Read())
                {
                    if (reader["property"].ToString().Equals("property_fontSize", StringComparison.OrdinalIgnoreCase))
                    {
                        fontSize = reader["property_value"].ToString();
                    }
                }
                reader.Close();
                return fontSize;
            }
            catch (Exception)
            {

                return fontSize;
            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }
        }

        /// <summary>
        /// Returns the value of the last property_customServer row, or empty text when there is
        /// none or the read fails.
        /// </summary>
        public string getCustomeServer()
        {
            string customServer = "";
            try
            {
                string query = "select * from usersettings where property like '%property_%'";
                executeSelectQuery(query, out reader);
                while (reader.Read())
                {
                    if (reader["property"].ToString().Equals("property_customServer", StringComparison.OrdinalIgnoreCase))
                    {
                        customServer = reader["property_value"].ToString();
                    }
                }
                reader.Close();
                return customServer;
            }
            catch (Exception)
            {

                return customServer;
            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }
        }

        /// <summary>
        /// Returns the value of the last property_repeatInterval row as text, or 0 when there is
        /// none or the read fails.
        /// </summary>
        public string getRepeatInterval()
        {
            string repeatInterval = "0";
            try
            {
                string query = "select * from usersettings where property like '%property_%'";
                executeSelectQuery(query, out reader);
                while (reader.Read())
                {
                    if (reader["property"].ToString().Equals("property_repeatInterval", StringComparison.OrdinalIgnoreCase))
                    {
                        repeatInterval = reader["property_value"].ToString();
                    }
                }
                reader.Close();
                return repeatInterval;
            }
            catch (Exception)
            {

                return repeatInterval;
            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }
        }

        /// <summary>
        /// prop is compared with the whole setting name, ignoring case, and only rows that match
        /// the property_ pattern are checked. With no matching row the result is false. The stored
        /// text is converted with Convert.ToBoolean, which accepts True or False in any case.
        /// </summary>
        public bool getProperty(string prop)
        {
            string enabled = "False";
            try
            {
                string query = "select * from usersettings where property like '%property_%'";
                executeSelectQuery(query, out reader);
                while (reader.Read())
                {
                    if (reader["property"].ToString().Equals(prop , StringComparison.OrdinalIgnoreCase))
                    {
                        enabled = reader["property_value"].ToString();
                    }
                }
                reader.Close();
                return Convert.ToBoolean(enabled);
            }
            catch (Exception)
            {
                return Convert.ToBoolean(enabled);
            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }
        }

        /// <summary>
        /// Returns the stored text itself, not a bool, and False when the setting is missing or the
        /// read fails.
        /// </summary>
        public string getTestRepeatEnable()
        {
            string repeatTest = "False";
            try
            {
                string query = "select * from usersettings where property like '%property_%'";
                executeSelectQuery(query, out reader);
                while (reader.Read())
                {
                    if (reader["property"].ToString().Equals("property_repeatSpeedTest", StringComparison.OrdinalIgnoreCase))
                    {
                        repeatTest = reader["property_value"].ToString();
                    }
                }
                reader.Close();
                return repeatTest;
            }
            catch (Exception)
            {

                return repeatTest;
            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }
        }

        /// <summary>
        /// Returns property_runSpeedTestAutomatically as text, and False when the setting is
        /// missing or the read fails.
        /// </summary>
        public string getSpeedTestAutomatically()
        {
            string st_automatic = "False";
            try
            {
                string query = "select * from usersettings where property like '%property_%'";
                executeSelectQuery(query, out reader);
                while (reader.Read())
                {
                    if (reader["property"].ToString().Equals("property_runSpeedTestAutomatically", StringComparison.OrdinalIgnoreCase))
                    {
                        st_automatic = reader["property_value"].ToString();
                    }
                }
                reader.Close();
                return st_automatic;
            }
            catch (Exception)
            {

                return st_automatic;
            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }
        }
        
        /// <summary>
        /// Returns the name after the first underscore for each setting whose value is True. For
        /// example, property_wps gives wps.
        /// </summary>
        public ArrayList getPropertySelected()
        {
            ArrayList list = new ArrayList();
            try
            {
                string query = "select * from usersettings where property like '%property_%'";
                executeSelectQuery(query, out reader);
                while (reader.Read())
                {
                    if (reader["property_value"].ToString().Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        string columnName = reader["property"].ToString();
                        list.Add(columnName.Substring(columnName.IndexOf("_")+1));
                    }
                }
                reader.Close();
                return list;
            }
            catch (Exception)
            {
                return list;
            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }
        }

        /// <summary>
        /// bool.ToString writes True or False, which is the text getColumnsSelected and
        /// getPropertySelected compare against.
        /// </summary>
        public void saveColumnState(string columnName, bool state)
        {
            string query = "update usersettings set property_value = ? where property = ?";
            executeIDQuery(query, state.ToString(), asText(columnName));
        }

        /// <summary>
        /// Shows this BSSID's rows for the test, newest last_seen first. myConnection is not opened
        /// here, and OleDbDataAdapter.Fill opens a closed connection itself and closes it again
        /// afterwards.
        /// </summary>
        public void getSamples(string test_id, string bssid, DataGridView dgv)
        {
            string query = "select bssid,rssi,channel,last_seen from test_scan_info where test_id = ? and bssid = ? order by last_seen DESC";
            OleDbCommand command = new OleDbCommand(query, myConnection);
            command.Parameters.AddWithValue("?", asText(test_id));
            command.Parameters.AddWithValue("?", asText(bssid));
            DataTable table=new DataTable();
            OleDbDataAdapter adapter = new OleDbDataAdapter(command);
            adapter.Fill(table);

            // The clone copies the columns but no rows, so the fourth column, last_seen, can be
            // switched to string before any row is imported. ImportRow then converts each value to
            // that type.
            DataTable newTable = table.Clone();
            newTable.Columns[3].DataType = typeof(string);

            foreach (DataRow row in table.Rows)
            {
                newTable.ImportRow(row);
            }
            dgv.DataSource = newTable;
        }


        //fill the gridView
        public void getScannedTestInfo(DataGridView dgv)
        {
            try
            {
                if (myConnection == null)
                {
                    myConnection = new OleDbConnection(dbConnection);
                }
                if (myConnection.State == System.Data.ConnectionState.Closed)
                {
                    myConnection.Open();
                }
                // Lists tests newest first by descending ID, with every test_info column bound to
                // the grid.
                OleDbCommand myCommand = new OleDbCommand("select * from test_info order by ID desc", myConnection);

                DataTable table = new DataTable();
                OleDbDataAdapter adapter = new OleDbDataAdapter(myCommand);
                adapter.Fill(table);
                // The grid shows whatever columns test_info has, so a column added to the table
                // appears here with no code change.
                dgv.DataSource = table;
                
            }
            catch (Exception ep)
            {
                wfsm.Log( "Error at FillGridView - In Method getScannedTestInfo :" + ep.Message);

            }
            finally
            {
                //at last release connection
                ReleaseDBConnection();
            }
        }
    }
}
