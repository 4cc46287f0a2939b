using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WiFiScanner
{
    /// <summary>
    /// Remembers, by BSSID, whether each network's checkbox in the scan grid is ticked and which
    /// row is selected, so the grid and the graphs keep both across refills of the grid.
    /// </summary>
    public class SaveGridViewState
    {
        /// <summary>
        /// BSSID of the selected row at the last SaveGridView call; empty when no row is selected.
        /// </summary>
        public string selectedBssid = "";

        private Dictionary<string, bool> checkedByBssid = new Dictionary<string, bool>();

        /// <summary>
        /// Records the checkbox state of every row by its BSSID and returns the BSSID of the
        /// selected row, which is also kept in selectedBssid.
        /// </summary>
        public string SaveGridView(DataGridView dgv)
        {
            string selected = "";
            foreach (DataGridViewRow row in dgv.Rows)
            {
                object bssid = row.Cells["bssid"].Value;
                if (bssid == null)
                {
                    continue;
                }
                checkedByBssid[bssid.ToString()] = Convert.ToBoolean(row.Cells["checkbox"].Value);
                if (row.Selected && selected.Length == 0)
                {
                    selected = bssid.ToString();
                }
            }
            selectedBssid = selected;
            return selected;
        }

        /// <summary>
        /// The checkbox state last recorded for bssid; a BSSID never recorded is shown (true).
        /// </summary>
        public bool UpdateGridViewTopreviousState(string bssid)
        {
            bool isChecked;
            if (bssid != null && checkedByBssid.TryGetValue(bssid, out isChecked))
            {
                return isChecked;
            }
            return true;
        }
    }
}
