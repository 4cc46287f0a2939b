/*
 * Lists speed-test servers in a single-column list. When the user picks one, its name is written
 * into the Label passed to the constructor and the form closes. setSpeedTestServers expects an
 * ArrayList of TestServer items. It rebuilds the rows, replacing a Custom entry that has no
 * address with a prompt row, then stripes them. Picking the prompt row shows a message instead of
 * closing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using WiFiScanner.SpeedTest;

namespace WiFiScanner
{
    public partial class SpeedTestServersForm : Form
    {
        /// <summary>
        /// Receives the chosen server name when a row is clicked.
        /// </summary>
        Label lab;
        /// <summary>
        /// Native call used to hide one of the list's scroll bars; the SB_ fields choose which bar.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern long ShowScrollBar(long hwnd, long wBar, long bShow);
        long SB_VERT = 1, SB_HORZ = 0, SB_BOTH = 3;

        WFSManager wfsm = new WFSManager();

        public SpeedTestServersForm(Label lab)
        {
            this.lab = lab;
            InitializeComponent();
        }

        private void HideHorizontalScrollBar()
        {
            ShowScrollBar(listSpeedTestServers.Handle.ToInt64(), SB_HORZ, 0);
        }

        public void setSpeedTestServers(ArrayList speedTestServers)
        {

            // No header and Details view give one full-width row per server. With only one column,
            // the address subitem is not displayed.
            listSpeedTestServers.HeaderStyle = ColumnHeaderStyle.None;
            listSpeedTestServers.Items.Clear();
            listSpeedTestServers.View = View.Details;

            foreach (TestServer ts in speedTestServers)
            {
                ListViewItem itm = new ListViewItem();

                wfsm.Log("on SpeedTestServersForm " + ts.name);

                if ("Custom".Equals(ts.name))
                {
                    if ((ts.ipAddress == null) || (ts.ipAddress.Equals("") || (ts.ipAddress.Equals("http://", StringComparison.OrdinalIgnoreCase)) || (ts.ipAddress.Equals("https://", StringComparison.OrdinalIgnoreCase))))
                    {
                        itm.Text = "Go to preferences to set a custom server";
                        itm.SubItems.Add("");
                    }
                    else
                    {
                        itm.Text = ts.name;
                        itm.SubItems.Add(ts.ipAddress);
                    }
                }
                else
                {
                    itm.Text = ts.name;
                    itm.SubItems.Add(ts.ipAddress);
                }


                listSpeedTestServers.Items.Add(itm);
            }
            recolorListItems(listSpeedTestServers);
        }

        private void Center_Text()
        {
            // Pads the title with spaces until it starts about at the middle minus half its width.
            // Example: width 466 and text 120 wide give middle 173; with 4-unit spaces the loop
            // runs for i from 0 to 168, adding 43 spaces to the initial one.
            Graphics g = this.CreateGraphics();

            double middle = (this.Width / 2) - (g.MeasureString(this.Text.Trim(), this.Font).Width / 2);
            double charWidth = g.MeasureString(" ", this.Font).Width;
            string SpaceStr = " ";
            for (double i = 0; (i + charWidth) < middle; i = i + charWidth)
            {
                SpaceStr = SpaceStr + " ";
            }
            this.Text = SpaceStr + this.Text.Trim();
        }

        private void SpeedTestServersForm_Load(object sender, EventArgs e)
        {
        }

        private void listSpeedTestServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndexChanged also fires when the selection is cleared. SelectedItems is
                // then empty, indexing throws, and the empty catch ignores it.
                string serverName = listSpeedTestServers.SelectedItems[0].Text;
                if (serverName != null)
                {

                    // Must match the prompt text set in setSpeedTestServers.
                    if ("Go to preferences to set a custom server".Equals(serverName, StringComparison.OrdinalIgnoreCase))
                    {
                        MessageBox.Show("Custom server not defined, go to \n preferences to set a custom server.");
                    }
                    else
                    {
                        lab.Text = serverName;
                        this.Close();
                    }
                }
            }
            catch { }            
        }

        /// <summary>
        /// Re-colors even items in the list since re-ordering and removal
        /// can ruin the striped backdrop.
        /// </summary>
        /// <param name="lv"></param>
        private static void recolorListItems(ListView lv)
        {
            for (int idx = 0; idx < lv.Items.Count; ++idx)
            {
                ListViewItem itm = lv.Items[idx];
                // Even indexes get Beige and odd ones White, so rows 0 and 2 are Beige and row 1
                // is White.
                itm.BackColor = (idx % 2) == 0 ? Color.Beige : Color.White;
            }
        }
    }
}
