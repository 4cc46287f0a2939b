/*
 * Reads each stored setting through wfsdb into the controls when the form loads, and releases the
 * connection afterwards even if a read failed. Save writes every control back and closes with OK,
 * while Cancel closes without writing. The repeat-interval box is enabled only while repeat
 * testing is ticked.
 */
using System;
using System.Windows.Forms;
using WiFiScannerDB;

namespace WiFiScanner
{
    /// <summary>
    /// Shows the settings kept in the usersettings table and saves them when Save is pressed.
    /// The caller hands in its own WFSDBUtils through wfsdb and re-reads the settings after the
    /// dialog closes.
    /// </summary>
    public partial class PreferencesForm : Form
    {
        /// <summary>
        /// Must be assigned before the form is shown, because Load and savePreferences use it
        /// without a null check.
        /// </summary>
        public WFSDBUtils wfsdb;

        WFSManager wfsm = new WFSManager();

        public PreferencesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the controls with the stored values. The font size is offered from 8, the
        /// smallest size the results grid uses.
        /// </summary>
        private void PreferencesForm_Load(object sender, EventArgs e)
        {
            try
            {
                string fontSize = wfsdb.getFontSize();
                // A stored size missing from the list is appended, so that SelectedItem can show
                // it instead of leaving the box blank.
                if (!comboFontSize.Items.Contains(fontSize))
                    comboFontSize.Items.Add(fontSize);
                comboFontSize.SelectedItem = fontSize;

                chkShowHidden.Checked = wfsdb.getProperty("property_showhidden");
                chkShowBest.Checked = wfsdb.getProperty("property_showbest");
                chkShowSignal.Checked = wfsdb.getProperty("property_showSignal");
                // Any stored text other than "true" in any letter case, including null, leaves the
                // box unchecked.
                chkRepeatSpeedTest.Checked = "true".Equals(wfsdb.getTestRepeatEnable(), StringComparison.OrdinalIgnoreCase);

                int interval;
                // Setting Value outside Minimum..Maximum throws, so the stored number is clamped.
                // Non-numeric text keeps the designer default.
                if (int.TryParse(wfsdb.getRepeatInterval(), out interval))
                    numRepeatInterval.Value = Math.Max(numRepeatInterval.Minimum, Math.Min(numRepeatInterval.Maximum, interval));

                chkSpeedTestOnChange.Checked = "true".Equals(wfsdb.getSpeedTestAutomatically(), StringComparison.OrdinalIgnoreCase);
                txtCustomServer.Text = wfsdb.getCustomeServer();
                chkAvgDownloadLine.Checked = wfsdb.getProperty("property_showAvgDownloadLine");
                chkAvgUploadLine.Checked = wfsdb.getProperty("property_showAvgUploadLine");
            }
            catch (Exception ex)
            {
                // A failed read skips every later read, so those controls keep their designer
                // values.
                wfsm.Log("Error at PreferencesForm - In Method PreferencesForm_Load :" + ex.Message);
            }
            finally
            {
                // Runs whether or not a read threw, so no connection is left open.
                wfsdb.ReleaseDBConnection();
            }
            // Set after the try block, so the box follows the checkbox even when loading failed.
            numRepeatInterval.Enabled = chkRepeatSpeedTest.Checked;
        }

        private void chkRepeatSpeedTest_CheckedChanged(object sender, EventArgs e)
        {
            numRepeatInterval.Enabled = chkRepeatSpeedTest.Checked;
        }

        /// <summary>
        /// Text settings go through saveValues, on/off settings through saveColumnState, which
        /// stores "True" or "False".
        /// </summary>
        public void savePreferences()
        {
            wfsdb.saveValues(comboFontSize.Text, "property_fontSize");
            wfsdb.saveColumnState("property_showhidden", chkShowHidden.Checked);
            wfsdb.saveColumnState("property_showbest", chkShowBest.Checked);
            wfsdb.saveColumnState("property_showSignal", chkShowSignal.Checked);
            wfsdb.saveColumnState("property_repeatSpeedTest", chkRepeatSpeedTest.Checked);
            // Stored as whole-number text, the form getRepeatInterval is parsed from on load.
            wfsdb.saveValues(Convert.ToInt32(numRepeatInterval.Value).ToString(), "property_repeatInterval");
            wfsdb.saveColumnState("property_runSpeedTestAutomatically", chkSpeedTestOnChange.Checked);
            wfsdb.saveValues(txtCustomServer.Text.Trim(), "property_customServer");
            wfsdb.saveColumnState("property_showAvgDownloadLine", chkAvgDownloadLine.Checked);
            wfsdb.saveColumnState("property_showAvgUploadLine", chkAvgUploadLine.Checked);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Writing happens before the dialog closes with OK, so the caller re-reading settings
            // after ShowDialog sees the new values.
            savePreferences();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Nothing is written, so edits made in the controls are dropped.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
