using System;
using System.Reflection;
using System.Windows.Forms;

namespace WiFiScanner
{
    /// <summary>
    /// Shows the program's name and the version of the running assembly, the same version the
    /// update check compares.
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            Version version = Assembly.GetAssembly(GetType()).GetName().Version;
            labelVersion.Text = "Version " + version.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
