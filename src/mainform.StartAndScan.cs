/*
 * Runs the main window's startup and its scan cycle. The constructor does several things in turn:
 * in release builds it checks the license, then it fills the 5 GHz channel list, places the
 * speed-test overlays and wires a BackgroundWorker. It also loads and pings speed-test servers and
 * starts an update check on its own thread. While scanning is on, each timer tick starts the
 * worker, which reads access points for the detected OS and saves them under scanning4Id; the
 * worker's completion refreshes the grid and restarts the timer. Buttons and grid clicks share
 * selectedID, scanning4Id, scanning, whichGraph, commonChart and lastbssid to choose which test
 * and BSSID the graphs show.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using PaddleSDK;
using Timer = System.Windows.Forms.Timer;

    #endregion

namespace WiFiScanner
{
    public partial class mainform : Form
    {
        #region Declares

        /// <summary>
        /// Runs one scan per timer tick off the UI thread and is reused for every scan.
        /// RunWorkerAsync throws if the previous run is still busy, and timerwalakaam swallows
        /// that.
        /// </summary>
        private BackgroundWorker bw = new BackgroundWorker();
        private readonly WiFiScannerDB.WFSDBUtils wfsdb = new WiFiScannerDB.WFSDBUtils();
        /// <summary>
        /// Fills the grids and graphs; the constructor hands it wfsdb's connection so both read the
        /// same database.
        /// </summary>
        private readonly FillGridViews fgv = new FillGridViews();

        /// <summary>
        /// Latest scan result; each bw_DoWork run replaces it whole and then saves it under
        /// scanning4Id.
        /// </summary>
        private LinkedList<WirelessAPInfo> ap = new LinkedList<WirelessAPInfo>();
        private readonly WFSManager wfsm = WFSManager.sharedManager();
        private readonly GetAPInfo getAPs = new GetAPInfo();
        /// <summary>
        /// BSSID last picked in the scanned-results grid, where empty means no pick.
        /// selectParticularSeries toggles it, and starting a scan or clicking a test row clears it.
        /// </summary>
        public string lastbssid = "";
        private System.Windows.Forms.DataVisualization.Charting.Chart commonChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
        /// <summary>
        /// Graph kind in view: "2.4", "5", "signal" or "rssi", as set by the Quick Analysis
        /// buttons. selectParticularSeries compares against these exact strings.
        /// </summary>
        public string whichGraph = "2.4";
        /// <summary>
        /// Replaced in the constructor by wfsm.getOS() and passed to every GetWirelessInfo call.
        /// </summary>
        public string osType = "Win7";
        public string filterQuery = "";
        private bool showHidden = true;
        private string SELECTED_START_TEXT = START;
        private string SELECTED_STOP_TEXT = STOP;

        /// <summary>
        /// Boxed 5 GHz channel numbers, filled by initChannelList from the constructor.
        /// </summary>
        ArrayList listOfChannels = new ArrayList();

        private Point? prevPosition = null;
        /// <summary>
        /// Sample window kept for the form's life; scan completion and row clicks refill it only
        /// while it is Enabled.
        /// </summary>
        SampleWindowForm smp = new SampleWindowForm();
        #endregion

        #region Constructor

        /// <summary>
        /// Builds the form and its controls, then loads data the speed-test panel needs before the
        /// window appears.
        /// </summary>
        public mainform()
        {
            InitializeComponent();
            radioSelectedChannelBand = radioChannelBandBoth;
            radioSelectedSignal = radioSignalWeaker;
            // Licensing runs only when IsRelease sees no debug flag on this assembly, so debug
            // builds skip Paddle entirely.
            bool isRelease = IsRelease(Assembly.GetAssembly(GetType()));
            if (isRelease)
            {
                paddle = Paddle.CreateSharedInstance("VENDOR_AUTH_CODE_PLACEHOLDER",
                                                     0L,
                                                     "PRODUCT_ID_PLACEHOLDER");
                // StartLicensing reports whether a valid license is present. Without one, a
                // message is shown and Environment.Exit ends the process right here, so the form
                // is never shown and nothing below runs.
                bool blnValidLicensePresent = paddle.StartLicensing();
                if (!blnValidLicensePresent)
                {
                    MessageBox.Show("Either no license found or it's expired so application will now exit. Thanks.");
                    Application.Exit();
                    Environment.Exit(0);
                    return;
                }
            }

            isAppUpFirst = true;
      
            //Channel List
            initChannelList();
            
            //Speed Test
            aGaugeSpeedTest.Controls.Add(imageSpeedTestStatus);
            // The status image becomes a child of the gauge, and the server name a child of that
            // image. Their locations are therefore relative to the parent control, and Transparent
            // lets the parent show through.
            imageSpeedTestStatus.Location = new Point(225, 0);
            imageSpeedTestStatus.BackColor = Color.Transparent;
            
            imageSpeedTestStatus.Controls.Add(speedTestServerName);
            speedTestServerName.Location = new Point(32, -2);
            speedTestServerName.BackColor = Color.Transparent;
            

            // Handlers are attached once, since the worker is reused. Cancellation support is
            // needed for stopScanning's CancelAsync.
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            bw.ProgressChanged += bw_ProgressChanged;
            bw.DoWork += bw_DoWork;

            // Must happen before any grid is filled, since fgv reads through this connection.
            fgv.myConnection = wfsdb.myConnection;

            osType = wfsm.getOS();

            // Order matters: getSpeedTestServer fills speedTestServers, which pingToServer then
            // reads. Both run synchronously here, so startup waits for the download and for pings
            // of up to one second per server.
            getSpeedTestServer();
            
            pingToServer();

            chartSpeedTest.init();

            // Hooks the network address event to NetworkAddressChanged, which refreshes the
            // network name.
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkAddressChanged);


            // The update check does network I/O, so it runs on its own thread and reaches the UI
            // only through update's BeginInvoke.
            Thread trd = new Thread(new ThreadStart(checkUpdates));
            trd.Start();
            
            labelSpeedTestDelay.Text = "";
            labelSpeedTestDownload.Text = "";
            labelSpeedTestUpload.Text = "";

        }

        /// <summary>
        /// Appends 28 channel numbers in ascending order: 8 UNII-1, 4 UNII-2A, 11 UNII-2C in steps
        /// of 4 and 5 UNII-3 in steps of 4. Nothing clears the list first, so a second call would
        /// append the same numbers again.
        /// </summary>
        public void initChannelList()
        {
            //UNII-1  34, 36, 38, 40, 42, 44, 46, 48 
            //UNII-2A 52, 56, 60, 64 
            //UNII-2C 100 to 140 
            //UNII-3  149 to 165 
            listOfChannels.Add(34);
            listOfChannels.Add(36);
            listOfChannels.Add(38);
            listOfChannels.Add(40);
            listOfChannels.Add(42);
            listOfChannels.Add(44);
            listOfChannels.Add(46);
            listOfChannels.Add(48);
            listOfChannels.Add(52);
            listOfChannels.Add(56);
            listOfChannels.Add(60);
            listOfChannels.Add(64);
            listOfChannels.Add(100);
            listOfChannels.Add(104);
            listOfChannels.Add(108);
            listOfChannels.Add(112);
            listOfChannels.Add(116);
            listOfChannels.Add(120);
            listOfChannels.Add(124);
            listOfChannels.Add(128);
            listOfChannels.Add(132);
            listOfChannels.Add(136);
            listOfChannels.Add(140);
            
            listOfChannels.Add(149);
            listOfChannels.Add(153);
            listOfChannels.Add(157);
            listOfChannels.Add(161);
            listOfChannels.Add(165);
            
        
            // Drops the spare capacity the ArrayList gained while growing, leaving room for
            // exactly the 28 entries.
            listOfChannels.TrimToSize();
        }
        #endregion

        #region check for updates

        /// <summary>
        /// Treats an assembly as release when it carries no DebuggableAttribute, or when the
        /// attribute's flags lack the Default bit. For example, flags
        /// IgnoreSymbolStoreSequencePoints alone give true, while Default plus DisableOptimizations
        /// give false.
        /// </summary>
        public static bool IsRelease(Assembly assembly)
        {
            object[] attributes = assembly.GetCustomAttributes(typeof(DebuggableAttribute), true);
            if (attributes == null || attributes.Length == 0)
                return true;
            // Only the first DebuggableAttribute is consulted.
            DebuggableAttribute d = (DebuggableAttribute)attributes[0];
            if ((d.DebuggingFlags & DebuggableAttribute.DebuggingModes.Default) == DebuggableAttribute.DebuggingModes.None)
                return true;
            return false;
        }

        /// <summary>
        /// Runs on the thread started by the constructor. It splits the running assembly's version
        /// on dots, then reads key=value lines from the update file. Only the version and changes
        /// keys are used; lines with other keys or no '=' are ignored.
        /// </summary>
        public void checkUpdates()
        {
            Assembly curAssembly = Assembly.GetAssembly(GetType());
            String curVersion = "";
            ArrayList arCurrent = new ArrayList();
            if (curAssembly != null)
            {
                AssemblyName curAssemblyName = curAssembly.GetName();
                curVersion = curAssemblyName.Version.ToString();
                String[] verion = curVersion.Split('.');
                foreach (String part in verion)
                {
                    arCurrent.Add(part);
                }
            }

            ArrayList arDownloaded = new ArrayList();
            String dnversion = "";
            String changes = "";
            try
            {
                // The millisecond stamp makes each request URL differ, so a cached copy of the
                // file is not returned.
                long millis = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                String noCacheQuery = "?id=" + millis;
                WebRequest req =
                    WebRequest.Create(
                        "https://updates.example/windows/wifi-scanner/version.txt" + noCacheQuery);
                using (WebResponse response = req.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Splitting on every '=' keeps only the text up to a second '=': the line
                        // "changes=a=b" stores "a".
                        var values = line.Split('=');
                        if (values.Length > 1)
                        {
                            if (values[0].Equals("version"))
                            {
                                dnversion = values[1];
                                // The downloaded version is split the same way as the current one,
                                // so isUpdateAvaliable can compare the parts pairwise.
                                String[] dnver = values[1].Split('.');
                                foreach (String part in dnver)
                                {
                                    arDownloaded.Add(part);
                                }
                            }
                            else if (values[0].Equals("changes"))
                            {
                                changes = values[1];
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A network or read failure is only logged; values read before the failure stay in
                // place.
                wfsm.Log("Exception in update.." + e.ToString());
            }

            // Runs even when the download failed. arDownloaded is then empty and the result is false.
            if (isUpdateAvaliable(arCurrent, arDownloaded))
            {
                update(curVersion, dnversion, changes);
            }
        }

        /// <summary>
        /// Called from the update thread, so the form is created and shown on the UI thread through
        /// BeginInvoke.
        /// </summary>
        void update(String oldVersion, String newVersion, String changes)
        {
            this.BeginInvoke(new MethodInvoker(delegate
            {
                UpdateForm updateForm = new UpdateForm();
                updateForm.addData(oldVersion, newVersion);
                updateForm.Show();

            }));

        }

        bool isUpdateAvaliable(ArrayList arCurrent, ArrayList arDownloaded)
        {
            bool isAvaliable = false;

            if (arCurrent.Count == arDownloaded.Count)
            {
                for (int i = 0; i < arCurrent.Count; i++)
                {
                    String currentPart = (String)arCurrent[i];
                    String downloadedPart = (String)arDownloaded[i];
                    int currentNumber = Convert.ToInt32(currentPart);
                    int downloadedNumber = Convert.ToInt32(downloadedPart);
                    if (downloadedNumber > currentNumber)
                    {
                        return true;
                    }
                    if (downloadedNumber < currentNumber)
                    {
                        return false;
                    }
                    isAvaliable = false;
                }
            }

            return isAvaliable;
        }

        public static void checkForUpdate()
        {
        }
        #endregion check for updates

        #region network adapter change

        /// <summary>
        /// Refreshes the network name when an address changes. Any exception is logged here so it
        /// does not escape the event handler.
        /// </summary>
        void NetworkAddressChanged(object sender, EventArgs e)
        {
            try
            {
                wfsm.Log(" NetworkAddressChanged ");
                getNetworkName();
            }
            catch (Exception ee)
            {
                wfsm.Log("SOLDARIO:: Error in NetworkAddressChanged " + ee.ToString());
            }
        }

        /// <summary>
        /// Stops any running speed test and resets the gauge and labels. It then reads two
        /// settings, and any value other than "true" in any letter case counts as off. With
        /// auto-test on and repeat off, a test starts once an address appears; with auto-test off
        /// and repeat on, the repeat routine runs; with both on, only a log line is written; with
        /// both off, nothing more happens.
        /// </summary>
        private void performTestOnNetworkChange()
        {
            wfsm.Log("in performTestOnNetworkChange ");
            stopSpeedTest();
            aGaugeSpeedTest.CapText = "0.11";
            updateSpeedoMeterForUpload(0.11f);
            labelDownloadSpeed.Text = "0.0";

            aGaugeSpeedTest.CapText = "0.01";
            updateSpeedoMeterForUpload(0.01f);

            labelSpeedTestDelay.Text = "";
            labelSpeedTestDownload.Text = "";
            labelSpeedTestUpload.Text = "";

            String testRepeatEn = wfsdb.getTestRepeatEnable();
            String testOnChange = wfsdb.getSpeedTestAutomatically();
            if ("true".Equals(testOnChange, StringComparison.CurrentCultureIgnoreCase))
            {
                    
                if ("true".Equals(testRepeatEn, StringComparison.CurrentCultureIgnoreCase))
                {
                    wfsm.Log("could not start speed test on ssid change because repeat test with interval is enabled....");
                }
                else
                {
                    Thread trd = new Thread(new ThreadStart(startTestInThread));
                    trd.Start();
                }
            }
            else if ("true".Equals(testRepeatEn, StringComparison.CurrentCultureIgnoreCase))
            {
                testRepeatThread();
            }

        }

        void startTestInThread()
        {
            try
            {
                Thread.Sleep(2000);
            }
            catch(Exception e)
            {
                wfsm.Log("performTestOnNetworkChange:..." + e.Message);
            }
            String Ip = getLocalIPAddress();
            wfsm.Log("After network change ip " + Ip);
            if (Ip == null || Ip.Length < 7) {
                // The retry queues the one startStopClick once an address is there.
                startTestInThread();
                return;
            }
                // startStopClick works with controls, so it is marshalled onto the UI thread.
                this.BeginInvoke(new MethodInvoker(delegate {
                    this.wfsm.Log("Before start test from thread");
                    this.startStopClick();
                }));
            
        }

        /// <summary>
        /// Resolves the host's own name and returns the first IPv4 entry in its address list. It
        /// returns an empty string, never null, when there is no IPv4 entry; DNS failures propagate
        /// to the caller.
        /// </summary>
        public String getLocalIPAddress()
        {
            String localIP = "";
            var host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    localIP = ip.ToString();
                    break;
                }
            }
            return localIP;
        }


        #endregion

        /// <summary>
        /// Milliseconds elapsed since Jan1st1970, measured in UTC. This is the unit used for the
        /// stored update times of speed-test servers.
        /// </summary>
        public static long CurrentTimeMillis()
        {
            return (long) (DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
        }

        /// <summary>
        /// Uses the stored server list when it is less than 24 whole hours old; otherwise it
        /// downloads "name,address" lines and replaces the store. For example, with a stored time
        /// of 1,000,000,000 ms and now at 1,090,000,000 ms, the 90,000,000 ms gap divides by
        /// 3,600,000 to 25 hours, so it downloads. At 1,050,000,000 ms the gap is 13 hours after
        /// integer division, so the database is used.
        /// </summary>
        private void getSpeedTestServer()
        {
            //get from url....
            long oldTime = wfsdb.getMaxUpdateTimeForSpeedTestServers();

            long curTime = CurrentTimeMillis();

            long totalTime = curTime - oldTime;

            long diffHours = totalTime / (60 * 60 * 1000);
            wfsm.Log("database time " + "oldTime " + oldTime + " curTime " + curTime + " totalTime " + totalTime + " x " + diffHours);


            // A stored time of 0 forces a download whatever the hour difference.
            if (oldTime != 0 && diffHours < 24)
            {
                wfsm.Log("Getting Servers from database:");
                speedTestServers = wfsdb.getAllSpeedTestServers();
            }
            else
            {
                try
                {
                    wfsm.Log("Getting Servers from url:");
                    WebRequest req =
                    WebRequest.Create(
                        "http://speedtest.example/speedtest/servers.txt");
                    using (WebResponse response = req.GetResponse())
                    using (Stream stream = response.GetResponseStream())
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        string line;
                        speedTestServers = new ArrayList();
                        while ((line = reader.ReadLine()) != null)
                        {
                            var values = line.Split(',');
                            // Only lines with exactly one comma become servers; lines with no
                            // comma or a third field are skipped. Every server kept is stamped
                            // with curTime as its update time.
                            if (values.Length == 2)
                            {
                                TestServer testServer = new TestServer();
                                testServer.name = values[0];
                                testServer.ipAddress = values[1];
                                testServer.updatedDate = curTime;
                                speedTestServers.Add(testServer);
                            }
                        }

                        // The store is replaced only when the download gave at least one server,
                        // so an empty or malformed file keeps the previous list.
                        if (speedTestServers.Count > 0)
                        {
                            wfsdb.deleteAllSpeedTestServers();
                            wfsdb.insertSpeedTestServers(speedTestServers);
                        }
                        else
                        {
                            speedTestServers = wfsdb.getAllSpeedTestServers();
                        }
                    }
                }
                catch (Exception e) {
                    wfsm.Log(e.ToString());
                    speedTestServers = wfsdb.getAllSpeedTestServers();
                }
            }
        }

        /// <summary>
        /// Picks the reachable server with the lowest ping time and shows its name. A list holding
        /// only the "Custom" server skips the pings. A failed or unanswered ping leaves the choice as
        /// it was, and "Custom Server" is the name shown if no server answers.
        /// </summary>
        private void pingToServer() {
            // A null list leaves the label unchanged.
            if (speedTestServers != null) {
                if (speedTestServers.Count == 1)
                {
                    TestServer testServer = (TestServer)speedTestServers[0];
                    if ("Custom".Equals(testServer.name))
                    {
                        speedTestServerName.Text = "Custom";
                        return;
                    }
                }

                // A value of -1 means no server has answered yet. Pings of 40, 25 and 30 ms select
                // the 25 ms server, and ties keep the earlier server because the comparison is
                // strict.
                long shortTime = -1;
                String testServerName = "Custom Server";
                foreach (TestServer server in speedTestServers)
                {
                    if (!"Custom".Equals(server.name))
                    {
                        try
                        {
                            PingReply r;
                            using (Ping p = new Ping())
                                r = p.Send(server.ipAddress, 1000);

                            // Only an answered ping counts: a timeout reports RoundtripTime 0.
                            if (r != null && r.Status == IPStatus.Success)
                            {
                                wfsm.Log("IPAddress " + server.name);
                                wfsm.Log("Status :  " + r.Status + " \n Time : " + r.RoundtripTime + " \n Address : " + r.Address);
                                long time = r.RoundtripTime;
                                if (shortTime == -1)
                                {
                                    shortTime = time;
                                    testServerName = server.name;
                                }
                                else if (time < shortTime)
                                {
                                    shortTime = time;
                                    testServerName = server.name;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Written after each server in the loop, so the label shows the best answer so
                    // far and ends with the overall pick.
                    speedTestServerName.Text = testServerName;
                }
            }
        }

        #region load fonts

        /// <summary>
        /// Copies the embedded font bytes into unmanaged memory, registers them with
        /// AddFontMemResourceEx and adds them to a PrivateFontCollection. The first family is then
        /// used for three BSSID labels at 14 pt bold.
        /// </summary>
        private void loadFont()
        {
            byte[] fontData = WiFiScanner.Properties.Resources.Oswald_Bold;
            int dataLength = WiFiScanner.Properties.Resources.Oswald_Bold.Length;
            IntPtr fontPtr = Marshal.AllocCoTaskMem(dataLength);
            Marshal.Copy(fontData, 0, fontPtr, dataLength);
            uint cFonts = 0;
            AddFontMemResourceEx(fontPtr, (uint)fontData.Length, IntPtr.Zero, ref cFonts);
            privateFonts = new PrivateFontCollection();
            privateFonts.AddMemoryFont(fontPtr, dataLength);

            oswaldFamily = privateFonts.Families[0];

            font = new Font(oswaldFamily, 14f, FontStyle.Bold);

            labelConnectedBssid.Font = font;
            labelSelectedBSSID.Font = font;
            labelSelectedfromgraph.Font = font;




        }

        /// <summary>
        /// Same loading steps as loadFont, using the condensed Roboto resource. fontRoboto is
        /// reassigned for each group of labels, so each label keeps the Font it was given, and the
        /// field ends at 13.5 pt bold.
        /// </summary>
        private void loadRobotoBoldFont()
        {
            byte[] fontData = Properties.Resources.RobotoCondensedRegular;
            int dataLength = Properties.Resources.RobotoCondensedRegular.Length;
            IntPtr fontPtr = Marshal.AllocCoTaskMem(dataLength);
            Marshal.Copy(fontData, 0, fontPtr, dataLength);
            uint cFonts = 0;
            AddFontMemResourceEx(fontPtr, (uint)fontData.Length, IntPtr.Zero, ref cFonts);
            robotoFonts = new PrivateFontCollection();
            robotoFonts.AddMemoryFont(fontPtr, dataLength);

            robotoFamily = robotoFonts.Families[0];
            fontRoboto = new Font(robotoFamily, 13f, FontStyle.Bold);
            labelDownloadSpeed.Font = fontRoboto;
            fontRoboto = new Font(robotoFamily, 8f, FontStyle.Bold);
            labelMbps.Font = fontRoboto;

            fontRoboto = new Font(robotoFamily, 12f);
            speedTestServerName.Font = fontRoboto;

            fontRoboto = new Font(robotoFamily, 13.5f);
            labelSpeedTestConnectedNetwork.Font = fontRoboto;
            fontRoboto = new Font(robotoFamily, 11f);
            lab1.Font = fontRoboto;
            lab2.Font = fontRoboto;
            lab3.Font = fontRoboto;

            fontRoboto = new Font(robotoFamily, 13.5f, FontStyle.Bold);
            labelSpeedTestDelay.Font = fontRoboto;
            labelSpeedTestDownload.Font = fontRoboto;
            labelSpeedTestUpload.Font = fontRoboto;

        }

        #endregion Load Fonts

        #region timer

        private void timer1_Tick(object sender, EventArgs e)
        {
            timerwalakaam();
        }

        /// <summary>
        /// Starts one scan while scanning is on. If the worker is still busy, RunWorkerAsync throws
        /// InvalidOperationException and the empty catch drops that tick.
        /// </summary>
        public void timerwalakaam()
        {
            try
            {
                if (scanning)
                    bw.RunWorkerAsync();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the spinner as ShowHideImage says only when the test in view is the one being
        /// scanned, or when nothing is scanning (scanning4Id 0). Viewing any other test hides it.
        /// </summary>
        private void ShowHideSpinner(object sender, EventArgs e)
        {
            if (selectedID.Equals(scanning4Id) || scanning4Id == 0)
            {
                PictureBoxSpinner.Visible = ShowHideImage;
            }
            else
            {
                PictureBoxSpinner.Visible = false;
            }
        }

        /// <summary>
        /// Same rule as the event-handler overload, for direct calls without sender and arguments.
        /// </summary>
        private void ShowHideSpinner()
        {
            if (selectedID.Equals(scanning4Id) || scanning4Id == 0)
            {
                PictureBoxSpinner.Visible = ShowHideImage;
            }
            else
            {
                PictureBoxSpinner.Visible = false;
            }
        }

        #endregion timer

        #region  background worker
        /// <summary>
        /// Runs off the UI thread. The timer is stopped here, on the UI thread through BeginInvoke,
        /// and started again in RunWorkerCompleted, so scans never overlap however long one takes.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ShowHideImage = true;
                // BeginInvoke only queues the stop, so the timer may tick once more before it
                // runs; that tick finds the worker busy and is dropped.
                this.BeginInvoke(new MethodInvoker(timer1.Stop));
                ap = getAPs.GetWirelessInfo(osType);
                // Saved under scanning4Id, the test being scanned, which need not be the test in
                // view.
                wfsdb.saveScanResultsToDB(ap, scanning4Id);
            }
            catch (Exception ex)
            {
                wfsm.Log("Error at mainForm - In Method bw_dowork:" + ex.Message);
            }
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the UI thread. The results grid is refreshed only when the test in view is the
        /// one being scanned, and an error there is shown in a message box. The timer restarts only
        /// if scanning is still on, so a pause or stop during a scan ends the cycle here.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            wfsm.Log("Background worker completed its work.");
            ShowHideImage = false;
            if (selectedID != 0)
            {
                try
                {
                    if (scanning4Id == selectedID)
                    {
                        FillScannedResult();
                    }
                    
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            if (scanning)
            {
                timer1.Start();
            }


            // The sample window is refilled as well while Enabled; any error from it is ignored.
            try {
                if (smp.Enabled) {
                    smp.filldgv();
                }
            } catch {
            }
        }

        #endregion background worker

        #region Control Panel buttons

        /// <summary>
        /// One button cycles through three states by its text. "Start Scan" begins a new test,
        /// "Pause Scan" stops the timer, and any other text, such as "Resume Scan", continues the
        /// same test.
        /// </summary>
        private void startScanning(object sender, EventArgs e)
        {
            wfsm.Log("================= Started scanning ====================");
            try
            {
                if (btn_Start.Text.Equals("start scan", StringComparison.OrdinalIgnoreCase))
                {
                    btn_Start.Text = "Pause Scan";
                    if (dgv_scannedResults.Rows.Count > 0)
                        dgv_scannedResults.Rows.Clear();
                    fgv.selectedBssid = "";
                    lastbssid = "";
                    wfsm.Log("Saving entry that a new test started to database");
                    // The combo box text, converted to an integer, is the interval saved with the
                    // new test row.
                    wfsdb.saveEntryToDB(Convert.ToInt32(TimeIntervalcomboBox.Text));
                    wfsdb.getScannedTestInfo(dgv_testInfo);
                    // Row 0 of the reloaded test grid is taken as the new test; its tid becomes
                    // both the viewed and the scanned test.
                    dgv_testInfo.Rows[0].Selected = true;
                    selectedID = Convert.ToInt32(dgv_testInfo.Rows[0].Cells["tid"].Value);
                    scanning4Id = selectedID;
                    scanning = true;
                    TimeIntervalcomboBox.Enabled = false;
                    timer1.Enabled = true;
                    ShowHideSpinner();
                    // The first scan runs at once instead of waiting a full timer interval.
                    timerwalakaam();
                    timer1.Start();
                }
                else if (btn_Start.Text.Equals("pause scan", StringComparison.OrdinalIgnoreCase))
                {
                    btn_Start.Text = "Resume Scan";
                    scanning = false;
                    timer1.Stop();
                }
                else
                {
                    ShowHideSpinner();
                    timerwalakaam();
                    btn_Start.Text = "Pause Scan";
                    scanning = true;
                    timer1.Start();
                }
            }
            catch (Exception ex)
            {
                wfsm.Log("Error at mainform - In Method startScanning :" + ex.Message);
            }
        }

        /// <summary>
        /// Does nothing while the test grid is empty. CancelAsync only raises a flag that bw_DoWork
        /// does not check, so a scan already running still finishes and is saved. Setting scanning
        /// to false keeps the completion handler from restarting the timer.
        /// </summary>
        private void stopScanning(object sender, EventArgs e)
        {
            if (dgv_testInfo.Rows.Count <= 0)
                return;
            wfsm.Log("User stops scanning.");
            bw.CancelAsync();
            btn_Start.Text = "Start Scan";
            ShowHideImage = false;
            scanning = false;
            timer1.Stop();
            string STName = dgv_testInfo.Rows[0].Cells["STName"].Value.ToString();

            if (STName.Equals("scanning", StringComparison.OrdinalIgnoreCase))
            {
                // The update also relabels every other row still marked Scanning, so no test stays
                // in that state.
                String query = "update test_info set label = 'Scanned' where ID = " +
                               Convert.ToInt32(dgv_testInfo.Rows[0].Cells["tid"].Value) + " or label = 'Scanning'";
                wfsdb.executeIDQuery(query);
                dgv_testInfo.Rows[0].Cells["STName"].Value = "Scanned";
            }

            // A scanning4Id of 0 tells ShowHideSpinner and the completion handler that nothing is
            // being scanned.
            scanning4Id = 0;
            TimeIntervalcomboBox.Enabled = true;
        }

        #endregion Control Panel buttons

        #region  Quick Analysis buttons

        /// <summary>
        /// Each graph button selects its tab and stores the graph kind in whichGraph and the chart
        /// in commonChart. It then redraws, re-enables all buttons and disables its own. With no
        /// test selected (selectedID 0), only the tab changes.
        /// </summary>
        private void show_24_graph(object sender, EventArgs e)
        {
            wfsm.Log("User selects to show 2.4 ghz graph.");
            try
            {
                tabControlForGraph.SelectTab(1);
                
                if (selectedID != 0)
                {
                    whichGraph = "2.4";
                    commonChart = chart24ghz;
                    drawGraph();
                    EnableButtons();
                    DisableButton(btn_24_graph);
                }
            }
            catch (Exception ex)
            {
                wfsm.Log("Error at mainform - In Method show_24_graph :" + ex.Message);
                MessageBox.Show("Error while show 2.4 ghz graph :" +  ex.Message);

            }
        }

        private void show_5ghz_graph(object sender, EventArgs e)
        {
            wfsm.Log("User selects to show 5GHz graph.");
            try
            {
                // The 5 GHz view is on tab 3 and is drawn through chart24ghz, like the 2.4 GHz
                // view.
                tabControlForGraph.SelectTab(3);
                if (selectedID != 0)
                {
                    whichGraph = "5";
                    commonChart = chart24ghz;
                    drawGraph();
                    EnableButtons();
                    DisableButton(btn_5_ghz);
                }
            }
            catch (Exception ex)
            {
                wfsm.Log("Error at mainform - In Method show_5_graph :" + ex.Message);
                MessageBox.Show("Error while show 5 ghz graph :" + ex.Message);
            }
        }

        private void btn_signal_rank_Click(object sender, EventArgs e)
        {
            wfsm.Log("User selects to show 5GHz graph.");
            try
            {
                tabControlForGraph.SelectTab(4);
                if (selectedID != 0)
                {
                    whichGraph = "signal";
                    commonChart = chartSignalRank;
                    drawGraph();
                    EnableButtons();
                    DisableButton(btn_signal_rank);
                }
            }
            catch (Exception ex)
            {
                wfsm.Log("Error at mainform - In Method SignalRank_graph :" + ex.Message);
                MessageBox.Show("Error while show signal Rank graph :" + ex.Message);
            }
        }
        /// <summary>
        /// Unlike the other graph buttons, this one switches tab only when a test is selected, and
        /// it resets the buttons before drawGraph runs.
        /// </summary>
        private void show_rssiTime_graph(object sender, EventArgs e)
        {
            wfsm.Log("User selects to show rssi vs. time graph");
            try
            {
                if (selectedID != 0)
                {
                    tabControlForGraph.SelectTab(2);
                    whichGraph = "rssi";
                    commonChart = chartRssiTime;
                    EnableButtons();
                    DisableButton(btn_rssiTime_graph);
                    drawGraph();
                }
            }
            catch (Exception ex)
            {
                wfsm.Log("Error at mainform - In Method show_rssitime_graph :" + ex.Message);
                MessageBox.Show("Error while showing rssi vs. time graph :" + ex.Message);
            }
        }
        #endregion  Quick Analysis buttons

        #region datagridview Click and selection handling
        /// <summary>
        /// Clicking a test row makes it the viewed test, takes its interval for the RSSI/time
        /// graph, clears the BSSID pick and redraws.
        /// </summary>
        private void fillScannedTestResult(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                int rowIndex = e.RowIndex;
                int testId = Convert.ToInt32(dgv_testInfo.Rows[rowIndex].Cells["tid"].Value);
                fgv.timeIntervalForTimeRssiGraph =
                    Convert.ToInt32(dgv_testInfo.Rows[rowIndex].Cells["timeinterval"].Value);
                selectedID = testId;
                lastbssid = "";
                // A click in column 0 sends the grid a Delete key, so the grid's key handling acts
                // on that row.
                if (e.ColumnIndex == 0)
                {
                    // Mono's SendKeys delivers {DEL} as the keypad's period key, so there the
                    // grid's Delete is raised directly.
                    if (IsMono)
                        testInfoDeleteKeyOnMono(dgv_testInfo, new KeyEventArgs(Keys.Delete));
                    else
                        SendKeys.Send("{DEL}");
                }
                drawGraph();
            }
            catch (Exception ex)
            {
                wfsm.Log("Error while fill scanned test result :" + ex.Message);
            }

        }
        /// <summary>
        /// A click in column 2 only clears the row selection. Other clicks pass the row's SSID and
        /// BSSID to the sample window, and rows without a tick in the checkbox column stop there.
        /// For ticked rows, the graph view follows the row's band, clicking the same BSSID again
        /// clears the pick, and the graph is redrawn.
        /// </summary>
        private void selectParticularSeries(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 2)
            {
                foreach (DataGridViewRow dgvrow in dgv_scannedResults.Rows)
                {
                    dgvrow.Selected = false;
                }
                return;
            }

            try
            {

                if (dgv_scannedResults.Rows.Count > 0)
                {
                    try {
                        smp.ssid = dgv_scannedResults.Rows[e.RowIndex].Cells["ssid"].Value.ToString();
                        smp.bssids = dgv_scannedResults.Rows[e.RowIndex].Cells["bssid"].Value.ToString();
                        smp.id = selectedID;
                        if (smp.Enabled) {
                            smp.filldgv();
                        }
                    } catch {
                        
                    }
                    // A null checkbox value converts to false, so the row counts as unticked.
                    if (!Convert.ToBoolean(dgv_scannedResults.Rows[e.RowIndex].Cells["checkbox"].Value))
                        return;

                    String sbChannelBand = dgv_scannedResults.Rows[e.RowIndex].Cells["channelBand"].Value.ToString();
                    String bssid = dgv_scannedResults.Rows[e.RowIndex].Cells["bssid"].Value.ToString();
                    // The "5" test runs first, so any band text containing a 5 takes this branch.
                    if (sbChannelBand.Contains("5"))
                    {
                        if (whichGraph.Equals("2.4"))
                        {
                            tabControlForGraph.SelectTab(3);
                            if (selectedID != 0)
                            {
                                whichGraph = "5";
                                EnableButtons();
                                DisableButton(btn_5_ghz);
                            }
                        }
                    }
                    else if (sbChannelBand.Contains("2.4"))
                    {
                        if (whichGraph.Equals("5"))
                        {
                            tabControlForGraph.SelectTab(3);
                            if (selectedID != 0)
                            {
                                whichGraph = "2.4";
                                commonChart = chart24ghz;
                                EnableButtons();
                                DisableButton(btn_5_ghz);
                            }
                        }
                    }

                    // Toggle: a BSSID that differs from both the graph's pick and the last row
                    // pick becomes the selection. Clicking it again, or clicking the one already
                    // picked on the graph, clears both.
                    if (!fgv.selectedBssid.Equals(bssid) && !lastbssid.Equals(bssid))
                    {
                        lastbssid = bssid;
                    }
                    else
                    {
                        lastbssid = "";
                        fgv.selectedBssid = "";
                    }
                    System.Windows.Forms.DataVisualization.Charting.Series series = commonChart.Series[bssid];
                    if (!whichGraph.Equals("signal"))
                    {
                        if (string.IsNullOrEmpty(lastbssid))
                        {
                            foreach (DataGridViewRow dgvrow in dgv_scannedResults.Rows)
                            {
                                dgvrow.Selected = false;
                            }
                        }
                        drawGraph();
                    }
                    else
                    {
                        // The signal-rank view shows the picked and graph-selected networks as
                        // text from the grid rather than redrawing per pick.
                        labelSelectedBSSID.Text = GetSSIDandRSSI(lastbssid);
                        labelSelectedfromgraph.Text = GetSSIDandRSSI(fgv.selectedFromgraph);
                        if (!string.IsNullOrEmpty(lastbssid))
                        {

                            // Every series except the connected BSSID is greyed, then the picked
                            // one is coloured blue; the connected BSSID keeps its own colour.
                            foreach (var x in commonChart.Series)
                            {
                                if (!x.Name.Equals(fgv.ConnectedBssid))
                                {
                                    if (x.Name.Equals(bssid))
                                    {
                                        x.Color = Color.FromArgb(0, 113, 187); //Blue color;
                                    }
                                    else
                                    {
                                        x.Color = Color.Gray;
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (DataGridViewRow dgvrow in dgv_scannedResults.Rows)
                            {
                                dgvrow.Selected = false;
                            }
                        }
                    }

                    drawGraph();
                    setSelectedValues(e);
                }
            }
            catch (Exception ex)
            {
                wfsm.Log("Error at mainform - In Method selectParticularSeries :" + ex.Message);
            }
        }

        /// <summary>
        /// Looks up channel, width and signal for the clicked row's BSSID. The last-seen time is
        /// formatted as hour:minute:second without zero padding, so 09:05:07 becomes "9:5:7".
        /// </summary>
        private void setSelectedValues(DataGridViewCellMouseEventArgs e)
        {
            wfsm.Log("i m here in setSelectedValues");
            selectedChannel = GetChannel(
                dgv_scannedResults.Rows[e.RowIndex].Cells["bssid"].Value.ToString());
            selectedChannelWidth =
                GetChannelWidth(dgv_scannedResults.Rows[e.RowIndex].Cells["bssid"].Value.ToString());


            selectedRSSI = GetRssi(
                dgv_scannedResults.Rows[e.RowIndex].Cells["bssid"].Value.ToString());

            // Time is updated only when fgv holds a selected access point; otherwise the previous
            // value stays.
            if (fgv.selectedWirelessAPInfo != null)
            {
                DateTime lastSeen = Convert.ToDateTime(fgv.selectedWirelessAPInfo.LastSeen);

                selectedTime = lastSeen.Hour + ":" +
                                   lastSeen.Minute + ":" + lastSeen.Second;
            }
        }


        /// <summary>
        /// Returns "SSID  signal" for the first row with this BSSID, or an empty string when none
        /// matches. For an SSID containing "Hidden", the BSSID from index 9 on is added. For
        /// "AA:BB:CC:DD:EE:FF" with signal -60, that gives "Hidden-DD:EE:FF -60".
        /// </summary>
        private string GetSSIDandRSSI(string bssid)
        {
            string SSID = "";

            // EndEdit commits any pending cell edit, so the loop reads current values.
            dgv_scannedResults.EndEdit();
            foreach (DataGridViewRow dgvr in dgv_scannedResults.Rows)
            {
                if (dgvr.Cells["bssid"].Value.ToString().Equals(bssid))
                {
                    SSID = dgvr.Cells["ssid"].Value.ToString() + "  " +
                           dgvr.Cells["signal"].Value.ToString();
                    if (dgvr.Cells["ssid"].Value.ToString().Contains("Hidden"))
                    {
                        SSID = dgvr.Cells["ssid"].Value.ToString() + "-" +
                            bssid.Substring(9) + " "
                        + dgvr.Cells["signal"].Value.ToString();
                    }
                    break;
                }
            }
            dgv_scannedResults.EndEdit();
            return SSID;
        }

        /// <summary>
        /// Returns the SSID of the first row with this BSSID, or an empty string when no row
        /// matches.
        /// </summary>
        private string GetSSID(string bssid)
        {
            string SSID = "";

            dgv_scannedResults.EndEdit();
            foreach (DataGridViewRow dgvr in dgv_scannedResults.Rows)
            {
                if (dgvr.Cells["bssid"].Value.ToString().Equals(bssid))
                {
                    SSID = dgvr.Cells["ssid"].Value.ToString();
                    if (dgvr.Cells["ssid"].Value.ToString().Contains("Hidden"))
                    {
                        SSID = dgvr.Cells["ssid"].Value.ToString();
                    }
                    break;
                }
            }
            dgv_scannedResults.EndEdit();
            return SSID;
        }

        /// <summary>
        /// Returns the first matching row's signal with " dBm" appended, such as "-60 dBm", or an
        /// empty string when no row matches.
        /// </summary>
        private string GetRssi(string bssid)
        {
            string rssi = "";

            dgv_scannedResults.EndEdit();
            foreach (DataGridViewRow dgvr in dgv_scannedResults.Rows)
            {
                if (dgvr.Cells["bssid"].Value.ToString().Equals(bssid))
                {
                    rssi = dgvr.Cells["signal"].Value.ToString() + " dBm";
                    break;
                }
            }
            dgv_scannedResults.EndEdit();
            return rssi;
        }

        #endregion datagridview clicks

    }
}
