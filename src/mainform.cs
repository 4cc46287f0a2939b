/*
 * Declares the main window's controls, grid columns, menu items and state fields as one part of
 * the mainform partial class, together with an imported native font loader and the Dispose
 * override. The fields hold no logic of their own here. Every flag, counter and collection starts
 * at its language default except isFirstTime, which starts true. Dispose releases the component
 * container only on the managed path, then always hands off to the base form's cleanup.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.Drawing;
using System.Threading;
using Microsoft.Win32;
using System.Collections.Generic;

namespace WiFiScanner
{
    public partial class mainform : Form
    {
        /// <summary>
        /// Container for non-control components. It can be null, which is why Dispose checks it
        /// before use, and disposing it disposes whatever was added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TabControl MaintabControl;
        private TabPage scanpage;
        private Button btn_rssiTime_graph;
        private Button btn_24_graph;
        private DataGridView dgv_testInfo;
        private DataGridView dgv_scannedResults;
        private Button btn_Stop;
        private RichTextBox rtb_details;
        private Button btn_Start;
        /// <summary>
        /// Fully qualified because System.Threading is also imported and declares its own Timer, so
        /// a bare Timer here would not compile as ambiguous.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private TabControl tabControlForGraph;
        private TabPage graph24ghz;
        private TabPage graphrssivstime;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private SplitContainer splitContainer3;
        private SplitContainer splitContainer4;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartRssiTime;
        private PictureBox PictureBoxSpinner;
        /// <summary>
        /// Qualified for the same reason as timer1.
        /// </summary>
        private System.Windows.Forms.Timer timerForSpinner;
        private Label label2;
        private ComboBox TimeIntervalcomboBox;
        private Label label1;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private ContextMenuStrip CopyGridviewRowcontextMenuStrip;
        private ToolStripMenuItem CopyRowtoolStripMenuItem;
        private Label label8;
        private ContextMenuStrip ColumnNamescontextMenuStrip;
        private Button btn_5_ghz;
        private TabPage graph5ghz;
        /// <summary>
        /// Each menu item from here through _lastseen has the same name as a grid column field
        /// declared further down, minus the leading underscore; for example _wps pairs by name with
        /// wps, and _channel_width with channel_width.
        /// </summary>
        private ToolStripMenuItem _vendorOui;
        private ToolStripMenuItem _wps;
        private ToolStripMenuItem _channel;
        private ToolStripMenuItem _channelBand;
        private ToolStripMenuItem _channel_width;
        private ToolStripMenuItem _phy_mode;
        private ToolStripMenuItem _signal;
        private ToolStripMenuItem _security;
        private ToolStripMenuItem _ad_hoc;
        private ToolStripMenuItem _streams;
        private ToolStripMenuItem _max_rates;
        private ToolStripMenuItem _country_code;
        private ToolStripMenuItem _lastseen;
        private MenuStrip MainmenuStrip;
        private ToolStripMenuItem wiFiScannerToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem preferecesToolStripMenuItem;
        private TabPage graphsignalrank;
        private Button btn_signal_rank;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartSignalRank;
        private Label labelConnectedBssid;
        private Label labelSelectedBSSID;
        private ToolStripMenuItem _clients;
        private ToolStripMenuItem saveSessionToolStripMenuItem;
        private ToolStripMenuItem importSessionToolStripMenuItem;
        private Label label10;
        private Label label9;
        private Label labelSelectedfromgraph;
        private Panel panel1;
        private ToolStripMenuItem _join;
        private ToolStripMenuItem _protectionMode;
        private ToolStripMenuItem _tag;
        private ToolStripMenuItem _signalToNoiceRatio;
        private ToolStripMenuItem _channelUtilization;
        private ToolStripMenuItem _r80211r;
        private ToolStripMenuItem _apName;
        private ToolStripMenuItem _noise;
        private ToolStripMenuItem _deviceName;
        private Button btn_speed_test;
        private TabPage graphspeedTest;
        private ToolStripMenuItem _speedResult;
        private ToolStripMenuItem _latestDownSpeed;
        private ToolStripMenuItem _latestUploadSpeed;
        private ToolStripMenuItem _maxDownSpeed;
        private ToolStripMenuItem _maxUploadSpeed;
        private ToolStripMenuItem _avgDownSpeed;
        private ToolStripMenuItem _avgUploadSpeed;
        private ToolStripMenuItem _minDownSpeed;
        private ToolStripMenuItem _minUploadSpeed;
        /// <summary>
        /// Column objects carry only layout and cell type; the row values themselves live in the
        /// grid's rows, not in these fields.
        /// </summary>
        private DataGridViewTextBoxColumn id;
        private DataGridViewTextBoxColumn test_id;
        /// <summary>
        /// A check box column, so its cells hold a check state rather than text, unlike the text
        /// box columns around it.
        /// </summary>
        private DataGridViewCheckBoxColumn checkbox;
        private DataGridViewTextBoxColumn ssid;
        private DataGridViewTextBoxColumn bssid;
        private DataGridViewTextBoxColumn latestDownSpeed;
        private DataGridViewTextBoxColumn latestUploadSpeed;
        private DataGridViewTextBoxColumn maxDownSpeed;
        private DataGridViewTextBoxColumn maxUploadSpeed;
        private DataGridViewTextBoxColumn avgDownSpeed;
        private DataGridViewTextBoxColumn avgUploadSpeed;
        private DataGridViewTextBoxColumn minDownSpeed;
        private DataGridViewTextBoxColumn minUploadSpeed;
        private DataGridViewTextBoxColumn vendorOui;
        private DataGridViewTextBoxColumn wps;
        private DataGridViewTextBoxColumn channel;
        private DataGridViewTextBoxColumn channelBand;
        private DataGridViewTextBoxColumn channel_width;
        private DataGridViewTextBoxColumn phy_mode;
        private DataGridViewTextBoxColumn signal;
        private DataGridViewTextBoxColumn security;
        private DataGridViewTextBoxColumn ad_hoc;
        private DataGridViewTextBoxColumn streams;
        private DataGridViewTextBoxColumn max_rates;
        private DataGridViewTextBoxColumn iedata;
        private DataGridViewTextBoxColumn country_code;
        private DataGridViewTextBoxColumn isConnect;
        private DataGridViewTextBoxColumn lastseen;
        private DataGridViewTextBoxColumn clients;
        private DataGridViewTextBoxColumn apName;
        private DataGridViewTextBoxColumn noise;
        private DataGridViewTextBoxColumn join;
        private DataGridViewTextBoxColumn signalToNoiceRatio;
        private DataGridViewTextBoxColumn protectionMode;
        private DataGridViewTextBoxColumn channelUtilization;
        private DataGridViewTextBoxColumn tag;
        private DataGridViewTextBoxColumn r80211r;
        private SplitContainer splitContainer5;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart5ghz;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart24ghz;
        private ToggleButton_Demo.ToggleButton scaneListToggleButton;
        private SplitContainer splitContainer6;
        private Panel speedChartPanel;
        private SpeedTest.SpeedChart chartSpeedTest;
        private Panel speedometerPanel;
        private Label labelTestRepeatEnabled;
        private Label labelMbps;
        private Label labelDownloadSpeed;
        private PictureBox imageUploadDownlod;
        private Button btnStartSpeedTest;
        private Label speedTestServerName;
        private Label labelSpeedTestConnectedNetwork;
        private Label labelSpeedTestDelay;
        private Label labelSpeedTestDownload;
        private Label labelSpeedTestUpload;
        private Label lab3;
        private Label lab2;
        private Label lab1;
        private PictureBox imageSpeedTestStatus;
        private PictureBox pictureBoxInfo;
        private AGaugeApp.AGauge aGaugeSpeedTest;
        private Button btnFilter;
        private Panel filterPanel;
        private Label TotalRecordsFilterLabel;
        private Button FilterResetbutton;
        private TextBox filterSignaltextBox;
        private Label label7;
        private Label label6;
        private ComboBox filterANDOR3comboBox;
        private Label label5;
        private ComboBox filterANDOR2comboBox;
        private TextBox filterChanneltextBox;
        private Label label4;
        private ComboBox filterANDOR1comboBox;
        private TextBox filterSSIDtextBox;
        private Label label3;
        private Panel panel2;
        private RadioButton radioSignalStronger;
        private RadioButton radioSignalWeaker;
        private Panel panel3;
        private RadioButton radioChannelBand5;
        private RadioButton radioChannelBand2_4;
        private RadioButton radioChannelBandBoth;
        private DataGridViewTextBoxColumn tid;
        private DataGridViewTextBoxColumn STName;
        private DataGridViewTextBoxColumn created_date;
        /// <summary>
        /// Image column, so its cells render an image instead of text.
        /// </summary>
        private DataGridViewImageColumn deleteTestResult;
        private DataGridViewTextBoxColumn timeinterval;

        /// <summary>
        /// Public, so other classes can read and set it; like the other int fields it starts at 0.
        /// </summary>
        public int selectedID;

        #region Custom Properties

        public bool scanning;
        private int scanning4Id;

        /// <summary>
        /// These are const, so their values cannot change at run time and can be used as case
        /// labels in a switch.
        /// </summary>
        private const string START = "Start";
        private const string STOP = "Stop";
        private const string PAUSE = "Pause";
        private const string RESUME = "Resume";

        /// <summary>
        /// No access modifier, so this field is private by default, as is font below.
        /// </summary>
        bool ShowHideImage;
        private bool sendFilterQuery;
        private bool showBest;
        #endregion

        /// <summary>
        /// Win32 call that loads fonts from a buffer of cbfont bytes at pbfont for the calling
        /// process only. It returns a handle that is zero on failure and writes the number of fonts
        /// added into pcFonts, which is why that argument is passed by ref. pvd is reserved and
        /// must be zero.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern IntPtr AddFontMemResourceEx(IntPtr pbfont, uint cbfont, IntPtr pvd, [In] ref uint pcFonts);

        private System.Drawing.FontFamily oswaldFamily;
        // The collections that own oswaldFamily and robotoFamily, kept for as long as their
        // families are in use.
        private System.Drawing.Text.PrivateFontCollection privateFonts;
        private System.Drawing.Text.PrivateFontCollection robotoFonts;

        System.Drawing.Font font;
        private bool isAppUpFirst;
        private int repeatInterval;
        private bool isScanRunning;
        /// <summary>
        /// Both averages are doubles starting at 0.0, so anything that reads or charts them before
        /// a value is stored sees zero.
        /// </summary>
        private double avgDownSpeedGraph;
        private double avgUploadSpeedGraph;
        /// <summary>
        /// Null until assigned; no instance is created in this part of the class.
        /// </summary>
        private PaddleSDK.Paddle paddle;
        private RadioButton radioSelectedChannelBand;
        private RadioButton radioSelectedSignal;
        /// <summary>
        /// Non-generic ArrayList, so each element comes back as object and must be cast by the
        /// reader. A wrong element type fails only at that cast, not when it is added.
        /// </summary>
        private ArrayList speedTestServers;

        /// <summary>
        /// A second font family and font pair, held in fields for the same lifetime reason as
        /// oswaldFamily and font.
        /// </summary>
        private FontFamily robotoFamily;
        private Font fontRoboto;
        /// <summary>
        /// The only field in this part with an initializer, so it reads true until something clears
        /// it, while every other bool field here starts false.
        /// </summary>
        private bool isFirstTime = true;

        /// <summary>
        /// tp and mouseHoverForm are null until assigned.
        /// </summary>
        private ToolTip tp;
        private MouseHoverForm mouseHoverForm;
        /// <summary>
        /// Defaults to DialogResult.None, the enum's zero value, until a result is stored.
        /// </summary>
        private DialogResult dialogResult;
        private string selectedChannel;
        private string selectedRSSI;
        private string selectedChannelWidth;
        private string selectedTime;
        private int selectid;
        private bool isRepeat;
        /// <summary>
        /// Public generic list, so only SpeedTestResultData items can be added, but it is null
        /// until created, so Add needs an instance first.
        /// </summary>
        public List<SpeedTestResultData> speedTestResults;
        /// <summary>
        /// Same non-generic storage as speedTestServers. Being public, other classes can add
        /// samples directly, and each must be cast on read.
        /// </summary>
        public ArrayList downloadSamples;
        public ArrayList uploadSamples;
        private SpeedTest.HttpDownloader httpDownloader;
        private SpeedTest.HttpUploader httpUploader;
        /// <summary>
        /// These four public flags all start false and can be changed from outside this class.
        /// </summary>
        public bool isStopClick;
        public bool isDownloadComplete;
        public bool isUploadComplete;
        public bool isTestRunning;

        private SpeedTestResultData speedTestResultData;
        private SpeedTestResults speedTestResultsForm;

        /// <summary>
        /// Starts at 0, which is also a valid first index, so a value of 0 alone does not show
        /// whether a channel was chosen.
        /// </summary>
        private int selectedChannelIndex;

        /// <summary>
        /// disposing is true when called through Dispose() and false from a finalizer. Managed
        /// components are released only in the first case, because during finalization they may
        /// already have been finalized.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Runs in both cases and runs last, so the base form releases its own resources after
            // the container has been disposed.
            base.Dispose(disposing);
        }
    }
}
