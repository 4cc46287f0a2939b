/*
 * Shows a list of speed test results in a read-only grid. setListData wraps the list in a
 * SortableBindingList and binds it. It then turns on automatic sorting for every column and hides
 * detail columns through fillGrid, which the Load handler runs again. Data errors raised by the
 * grid are shown in a message box.
 */
using SpeedTestLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WiFiScanner
{
    public partial class SpeedTestResults : Form
    {
        #region Constructors

        public SpeedTestResults()
        {
            this.InitializeComponent();
        }
        #endregion Constructors
        #region Public Functions

        /// <summary>
        /// SortMode is set after binding so it also reaches the columns the binding added.
        /// </summary>
        public void setListData(List<SpeedTestResultData> speedTestresults)
        {
            SortableBindingList<SpeedTestResultData> bindingList = new SortableBindingList<SpeedTestResultData>(speedTestresults);
            dgv_SpeedTestResults.DataSource = bindingList;

            foreach (DataGridViewColumn col in dgv_SpeedTestResults.Columns)
            {
                dgv_SpeedTestResults.Columns[col.Name].SortMode = DataGridViewColumnSortMode.Automatic;
            }
            fillGrid();
        }
        #endregion Public Functions


        #region Private Functions

        /// <summary>
        /// Hides columns by exact name; a column whose name is not listed stays visible, and a
        /// listed name with no matching column changes nothing.
        /// </summary>
        private void fillGrid()
        {
            foreach (DataGridViewColumn col in dgv_SpeedTestResults.Columns)
            {
                if ("MaxDownloadSpeed".Equals(col.Name))
                {
                    dgv_SpeedTestResults.Columns[col.Name].Visible = false;
                }
                else if ("MinDownloadSpeed".Equals(col.Name))
                {
                    dgv_SpeedTestResults.Columns[col.Name].Visible = false;
                }
                else if ("MaxUploadSpeed".Equals(col.Name))
                {
                    dgv_SpeedTestResults.Columns[col.Name].Visible = false;
                }
                else if ("MinUploadSpeed".Equals(col.Name))
                {
                    dgv_SpeedTestResults.Columns[col.Name].Visible = false;
                }
                else if ("DownloadSpeed".Equals(col.Name))
                {
                    dgv_SpeedTestResults.Columns[col.Name].Visible = false;
                }
                else if ("UploadSpeed".Equals(col.Name))
                {
                    dgv_SpeedTestResults.Columns[col.Name].Visible = false;
                }
                else if ("ConDelay".Equals(col.Name))
                {
                    dgv_SpeedTestResults.Columns[col.Name].Visible = false;
                }
                else if ("MaxDelay".Equals(col.Name))
                {
                    dgv_SpeedTestResults.Columns[col.Name].Visible = false;
                }
            }
        }

        #endregion Private Functions

        #region EventHandlers
        private void SpeedTestResults_Load(object sender, EventArgs e)
        {
            // Showing the form binds the grid again, which shows every column; hide the inner ones.
            fillGrid();
        }

        /// <summary>
        /// Pads the title with leading spaces so it looks centred: with width 778, a 120-pixel
        /// title and 4-pixel spaces, pad is 389 - 60 = 329, the loop runs for i = 0 to 324 and the
        /// title gets 83 spaces. Trimming first keeps repeated calls from stacking padding.
        /// </summary>
        private void Center_Text()
        {
            Graphics g = this.CreateGraphics();
            double pad = (this.Width / 2) - (g.MeasureString(this.Text.Trim(), this.Font).Width / 2);
            double spaceLen = g.MeasureString(" ", this.Font).Width;
            g.Dispose();
            string spaces = " ";
            for (double i = 0; i + spaceLen < pad; i += spaceLen)
            {
                spaces += " ";
            }
            this.Text = spaces + this.Text.Trim();
        }

        private void dgv_SpeedTestResults_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

        /// <summary>
        /// Handling DataError replaces the grid's default error dialog with just the exception's
        /// message.
        /// </summary>
        private void dgv_SpeedTestResults_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
        }
        #endregion EventHandlers
    }
}
