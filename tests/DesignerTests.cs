/*
 * Builds the real main window and drives it through its private controls, read by reflection from
 * mainform fields. One test clicks every column menu item twice, checks the grid column and the
 * saved column list each time, then restores the saved column choices. The other test shows the
 * window, pumps messages while it starts, and sends key presses through the protected OnKeyDown,
 * checking the filter controls and the scan button text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WiFiScannerDB;
using Xunit;

namespace WiFiScanner.Tests
{
    /// <summary>
    /// The main window's wiring: its column menu and its keyboard shortcuts reach their handlers.
    /// </summary>
    public class DesignerTests
    {
        public DesignerTests()
        {
            // Runs before the test builds its window.
            Program.prepareDataFolder();
        }

        private static T field<T>(mainform form, string name)
        {
            // Reads a private instance field by name; a wrong name makes GetField return null, so
            // the GetValue call throws.
            return (T)typeof(mainform).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static void pump(int milliseconds)
        {
            // Processes queued window messages for the given time, sleeping 20 ms between rounds,
            // so timers and posted work run on this thread.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void EveryColumnMenuItemHidesAndShowsItsColumn()
        {
            mainform form = new mainform();
            // Reading Handle creates the window handle without showing the form.
            IntPtr handle = form.Handle;
            WFSDBUtils db = new WFSDBUtils();
            // The selected columns are captured before any click, so finally can restore them.
            List<string> saved = db.getColumnsSelected().Cast<string>().ToList();
            try
            {
                ContextMenuStrip menu = field<ContextMenuStrip>(form, "ColumnNamescontextMenuStrip");
                ToolStripMenuItem speed = field<ToolStripMenuItem>(form, "_speedResult");
                DataGridView grid = field<DataGridView>(form, "dgv_scannedResults");
                // The speed item is replaced by its dropdown children, giving the 30 items that
                // each name a column.
                List<ToolStripItem> items = menu.Items.Cast<ToolStripItem>().Where(i => i != speed)
                    .Concat(speed.DropDownItems.Cast<ToolStripItem>()).ToList();
                Assert.Equal(30, items.Count);
                foreach (ToolStripMenuItem item in items)
                {
                    // An item's name minus its first character is the name of its grid column.
                    DataGridViewColumn column = grid.Columns[item.Name.Substring(1)];
                    Assert.True(column != null, item.Name + " names no column");
                    item.PerformClick();
                    Assert.False(column.Visible, item.Name);
                    // Once a click hides a column, its item name must be gone from the saved
                    // selection.
                    Assert.DoesNotContain(item.Name, db.getColumnsSelected().Cast<string>());
                    item.PerformClick();
                    Assert.True(column.Visible, item.Name);
                }
            }
            finally
            {
                foreach (ToolStripMenuItem item in field<ContextMenuStrip>(form, "ColumnNamescontextMenuStrip").Items)
                {
                    // Writes each column back under "column" plus the item name, visible only if
                    // it was selected before the test.
                    db.saveColumnState("column" + item.Name, saved.Contains(item.Name));
                }
                foreach (ToolStripMenuItem item in field<ToolStripMenuItem>(form, "_speedResult").DropDownItems)
                {
                    db.saveColumnState("column" + item.Name, saved.Contains(item.Name));
                }
                db.ReleaseDBConnection();
                form.Dispose();
            }
        }

        [Fact]
        public void ShortcutKeysReachTheFilterAndTheScanButtons()
        {
            mainform form = new mainform();
            try
            {
                form.Show();
                // Gives the form time to load; the button text asserted below shows a scan already
                // running.
                pump(1500);
                Assert.True(form.KeyPreview);
                // OnKeyDown is protected on Control, so it is invoked by reflection.
                MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
                Action<Keys> press = key =>
                {
                    keyDown.Invoke(form, new object[] { new KeyEventArgs(key) });
                    pump(300);
                };

                // B selects the 2.4 band and opens the filter panel. Then 7 sets the signal
                // threshold to 70, the period key picks stronger, and F closes the panel.
                press(Keys.B);
                Assert.True(field<RadioButton>(form, "radioChannelBand2_4").Checked);
                Assert.True(field<Panel>(form, "filterPanel").Visible);
                press(Keys.D7);
                Assert.Equal("70", field<TextBox>(form, "filterSignaltextBox").Text);
                press(Keys.OemPeriod);
                Assert.True(field<RadioButton>(form, "radioSignalStronger").Checked);
                press(Keys.F);
                Assert.False(field<Panel>(form, "filterPanel").Visible);

                Button start = field<Button>(form, "btn_Start");
                Assert.Equal("Pause Scan", start.Text);
                // P pauses the running scan and Space then stops it, as the button text shows.
                press(Keys.P);
                Assert.Equal("Resume Scan", start.Text);
                press(Keys.Space);
                Assert.Equal("Start Scan", start.Text);
            }
            finally
            {
                // Pumping after Close lets the closing work run before the form is disposed.
                form.Close();
                pump(500);
                form.Dispose();
            }
        }
    }
}
