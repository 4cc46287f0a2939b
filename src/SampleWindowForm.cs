using System;
using System.Windows.Forms;
using WiFiScannerDB;

namespace WiFiScanner
{
    /// <summary>
    /// Lists the rows stored for one BSSID in one test, newest first. The main window sets ssid,
    /// bssids and id, shows the form, and calls filldgv after each scan and when another network
    /// is selected.
    /// </summary>
    public partial class SampleWindowForm : Form
    {
        public string ssid = "";
        public string bssids = "";
        public int id;

        WFSDBUtils wfsdb = new WFSDBUtils();
        WFSManager wfsm = new WFSManager();

        public SampleWindowForm()
        {
            InitializeComponent();
        }

        private void SampleWindowForm_Load(object sender, EventArgs e)
        {
            fillSamples();
        }

        /// <summary>
        /// Reloads the grid while the window is open; a window not shown or already closed is
        /// left alone.
        /// </summary>
        public void filldgv()
        {
            if (this.IsDisposed || !this.Visible)
                return;
            fillSamples();
        }

        private void fillSamples()
        {
            this.Text = "Samples - " + ssid;
            labelNetwork.Text = "SSID: " + ssid + "     BSSID: " + bssids;
            try
            {
                wfsdb.getSamples(id.ToString(), bssids, dgv_Samples);
                setHeaders();
            }
            catch (Exception ex)
            {
                wfsm.Log("Error at SampleWindowForm - In Method filldgv :" + ex.Message);
            }
            finally
            {
                wfsdb.ReleaseDBConnection();
            }
        }

        private void setHeaders()
        {
            string[] names = { "bssid", "rssi", "channel", "last_seen" };
            string[] headers = { "BSSID", "Signal (dBm)", "Channel", "Last Seen" };
            for (int i = 0; i < names.Length; i++)
            {
                if (dgv_Samples.Columns.Contains(names[i]))
                    dgv_Samples.Columns[names[i]].HeaderText = headers[i];
            }
        }
    }
}
