using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WiFiScanner.Tests
{
    /// <summary>
    /// The start: the licence gate and the main window opening on a prepared data folder.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void OnlyADebugBuildPassesTheLicenceGate()
        {
            // The tests run against the debug build, which is behind the licence check; an
            // optimised assembly without the Default debugging flag counts as release.
            Assert.False(mainform.IsRelease(typeof(mainform).Assembly));
            Assert.True(mainform.IsRelease(typeof(object).Assembly));
        }

        [Fact]
        public void MainWindowOpensAndListsTheRunningTest()
        {
            Program.prepareDataFolder();
            using (mainform form = new mainform())
            {
                form.Show();
                Application.DoEvents();
                DataGridView tests = (DataGridView)typeof(mainform)
                    .GetField("dgv_testInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.True(form.Visible);
                Assert.NotEqual(0, tests.Rows.Count);
                form.Close();
            }
        }
    }
}
