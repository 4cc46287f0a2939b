using System;
using System.Windows.Forms;

namespace WiFiScanner
{
    /// <summary>
    /// Tells the user that a newer version than the running one has been published. Opened by
    /// the update check in mainform when the version file names a higher version.
    /// </summary>
    public partial class UpdateForm : Form
    {
        public UpdateForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the running version and the version that is out.
        /// </summary>
        public void addData(string oldVersion, string newVersion)
        {
            labelVersions.Text = "You have version " + oldVersion + ". Version " + newVersion + " is now available.";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
