using System;
using System.Collections.Generic;
using System.Net;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections;
using System.Threading;

namespace WiFiScanner.SpeedTest
{
    /// <summary>
    /// Runs one HTTP download test and reports through the delegate fields, which are invoked
    /// without null checks, so all must be set before startDownload. Delay comes with the first
    /// progress event, a sample every 500 ms or more, and the test ends after 21 samples or when
    /// the download ends, whichever comes first.
    /// </summary>
    class HttpDownloader
    {
        //showing that downlod test is over
        bool isDownloadTestFinished = false;
        private bool isStopClicked = false;

        private int downloadStartTime;
        private int downloadSampleTime;

        private long downloadCurBytes;
        private long downloadSampleBytes;
        private int downloadSampleCount;

        private long downloadTotalBytes;

        private WebClient downloadWebClient;
        //Stopwatch
        private Stopwatch downloadStopWatch;

        //to calculate delay
        private Double startTime;
        private Double curTime;
        private Double endTime;
        bool isFirst = false;

        //List of sample
        public ArrayList downloadSamples = new ArrayList();

        //url
        private String downloadURL = "";

        public static string pathOfAppDataFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"/MireTor/WiFi Scanner";
        private WFSManager wfsm = WFSManager.sharedManager();

        //delegate
        public DidReceiveConnectionDelay didReceiveConnectionDelay;
        public DownloadDidFailedWithReason downloadDidFailedWithReason;
        public DownloadDidReceiveSample downloadDidReceiveSample;
        public DownloadDidFinished downloadDidFinished;
        public UpdateSpeedometerWithNewSpeed updateSpeedometerWithNewSpeed;


        public HttpDownloader(String downloadURLLocal)
        {
            //initializing variables
            downloadURL = downloadURLLocal;
            downloadCurBytes = 0;
            downloadSampleCount = 0;
            downloadTotalBytes = 0;
            downloadSampleBytes = 0;

        }

        public void startDownload()
        {
            try
            {
                // The client is created on a new thread with no synchronization context, so its
                // events and every delegate call arrive off the UI thread.
                ThreadStart threadStart = delegate
                {
                    isFirst = true;
                    downloadWebClient = new WebClient();
                    downloadWebClient.DownloadProgressChanged += client_DownloadProgressChanged;
                    downloadWebClient.DownloadFileCompleted += client_DownloadFileCompleted;

                    try
                    {
                        //starting the stopwatch
                        downloadStopWatch = new Stopwatch();
                        downloadStopWatch.Start();
                        // Near zero, since the stopwatch has just started; the first sample
                        // interval is measured from here.
                        downloadStartTime = (int)Math.Round(downloadStopWatch.Elapsed.TotalMilliseconds);

                        //for calculating connection delay
                        startTime = WFSUtils.getTimeInSec(downloadStopWatch.Elapsed);
                        downloadSampleTime = downloadStartTime;
                        wfsm.Log("HttpDownloader: Starting downloading test with url as " + downloadURL);

                        // Returns at once; progress and completion arrive through the two handlers
                        // attached above.
                        downloadWebClient.DownloadFileAsync(new Uri(downloadURL), pathOfAppDataFolder + "\\512MB.zip");
                    }
                    catch (Exception ep)
                    {
                        WFSManager.sharedManager().Log("Unable to start download test : " + ep.Message);
                        downloadDidFailedWithReason(ep.Message);
                    }

                };
                Thread thread = new Thread(threadStart);
                thread.Start();
            }
            catch (Exception ep)
            {
            }
        }

        public void stopHttpDownloader()
        {
            // Set before cancelling so progress events still in flight return early.
            isStopClicked = true;
            if (downloadWebClient != null)
            {
                try
                {
                    downloadWebClient.CancelAsync();
                    downloadWebClient.Dispose();
                    downloadWebClient = null;
                }
                catch (Exception ep)
                {
                    
                }
                if (downloadStopWatch != null)
                    downloadStopWatch.Stop();
            }
        }

        // Progress and completion events arrive on several pool threads at once; taking them one
        // at a time keeps the samples in order and lets only one of them finish the test.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                //if user hit stop then return without doing rest
                if (isStopClicked)
                {
                    return;
                }
                // More than 20 samples ends the test. The flag is set before stopping so the
                // completion event that CancelAsync raises is ignored.
                if (downloadSamples.Count > 20)
                {
                    isDownloadTestFinished = true;
                    stopHttpDownloader();
                    downloadDidFinished();
                    return;
                }

                curTime = WFSUtils.getTimeInSec(downloadStopWatch.Elapsed);
                Double delay = curTime - startTime;
                // Reported once, in ms: a first event 0.25 s after start gives 250.
                if (isFirst)
                {
                    // Convert seconds to ms
                    didReceiveConnectionDelay((float)(delay * 1000));
                }
                isFirst = false;

                //bytes received from the file so far
                downloadTotalBytes = e.BytesReceived;

                //calculating time since last sample
                int curSampleTime = (int)Math.Round(downloadStopWatch.Elapsed.TotalMilliseconds) - downloadSampleTime;
                // Example: 600 ms since the last sample with BytesReceived rising from 1,800,000
                // to 3,000,000 gives a sample of 1,200,000 bytes over 600 ms.
                if (curSampleTime >= 500)
                {
                    //calculating bytes since last sample
                    downloadCurBytes = e.BytesReceived - downloadSampleBytes;
                    downloadSampleBytes = e.BytesReceived;
                    //setting sample time
                    downloadSampleTime = (int)Math.Round(downloadStopWatch.Elapsed.TotalMilliseconds);

                    Sample curSample = new Sample();
                    curSample.bytes = downloadCurBytes;
                    curSample.time = curSampleTime;

                    //adding sample to the list
                    downloadSamples.Add(curSample);


                    downloadDidReceiveSample(curSample);

                    downloadSampleCount++;
                    downloadCurBytes = 0;
                }




                // Measured from the previous sample, so an event that just took a sample also
                // updates the speedometer. The speed covers the whole run: bytes received so far
                // over seconds since start.
                if (curSampleTime >= 100)
                {

                    Double progress = Double.Parse(e.BytesReceived.ToString());
                    updateSpeedometerWithNewSpeed(WFSUtils.caculateSpeedInMB(delay, (long)progress));
                }


            }
            catch (NullReferenceException ep)
            {
                 wfsm.Log("Error while client_DownloadProgressChanged file NullReferenceException " + ep.ToString());
                 wfsm.Log("Error while client_DownloadProgressChanged file NullReferenceException " + ep.StackTrace);
            }
            catch (Exception ep)
            {
                wfsm.Log("Error while client_DownloadProgressChanged file  Exception " + ep.ToString());
                wfsm.Log("Error while client_DownloadProgressChanged file  Exception " + ep.StackTrace);
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            String error = e.Error != null ? e.Error.ToString() : null;
            wfsm.Log(@"Client_DownloadFileCompleted.....(error:" + error + ")");
            // A test already ended by the sample limit reports nothing more.
            if (isDownloadTestFinished)
                return;
            try
            {
                stopHttpDownloader();
                if (error != null)
                {
                    endTime = WFSUtils.getTimeInSec(downloadStopWatch.Elapsed);
                    Double download_time = endTime - startTime;

                    wfsm.Log("client_DownloadFileCompleted in time  " + download_time);
                    wfsm.Log("Error if occeed in download complete...Source " + e.Error.Source);
                    wfsm.Log("Error if occeed in download complete...Data " + e.Error.Data);
                    wfsm.Log("Error if occeed in download complete...Message " + e.Error.Message);
                    wfsm.Log("Error if occeed in download complete..." + e.Error.ToString());

                    // A cancel from stopHttpDownloader completes as cancelled and is not
                    // reported as a failure.
                    if(!e.Cancelled){
                        downloadDidFailedWithReason(e.Error.Message);
                    }

                }
                // A download that ends on its own before the sample limit still ends the test.
                else if (!e.Cancelled)
                {
                    downloadDidFinished();
                }
            }
            catch (WebException ep)
            {
                wfsm.Log("Error  client_DownloadFileCompleted  first try..."+ep.ToString());
            }
            catch (Exception ep)
            {
                wfsm.Log("Error  client_DownloadFileCompleted...Exception  " + ep.ToString());
            }

        }

    }
}
