/*
 * Times an HTTP upload of a zero-filled buffer of a given size to the URL given to the
 * constructor. It turns WebClient progress events into throughput samples and speed readings, and
 * reports the outcome through four public delegate fields. startUploadOfSize resets the counters,
 * then on a new thread builds an unbuffered WebClient, wires both callbacks, starts a Stopwatch
 * and begins UploadDataAsync. The progress callback stores a sample whenever 500 ms or more have
 * passed and pushes an average speed. Once more than 20 samples exist, the next progress event
 * stops the client and reports the finish. The completion callback reports a failure or a finish
 * unless the progress path already finished or the transfer was cancelled. Both callbacks call
 * stopHttpUploader, and callers can call it too.
 */
using System;
using System.Linq;
using System.Collections;
using System.Net;
using System.Diagnostics;
using System.Threading;

namespace WiFiScanner.SpeedTest
{
    class HttpUploader
    {
        /// <summary>
        /// Built once, when the type loads, from the machine-wide application data folder plus a
        /// fixed subpath.
        /// </summary>
        public static string pathOfAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/MireTor/WiFi Scanner";

        /// <summary>
        /// Stopwatch readings in whole milliseconds: the upload start and the time of the latest
        /// sample.
        /// </summary>
        int uploadStartTime;
        int uploadSampleTime;
        /// <summary>
        /// Bytes sent within the latest sample window, and the cumulative BytesSent at the moment
        /// that window closed.
        /// </summary>
        long uploadCurBytes;
        long uploadSampleBytes;
        int uploadSampleCount;
        long uploadTotalBytes;
        WebClient uploadWebClient;
        Stopwatch uploadStopWatch;
        ArrayList uploadSamples = new ArrayList();
        /// <summary>
        /// Seconds read from the same stopwatch; startTime and curTime give the elapsed time behind
        /// each speed update.
        /// </summary>
        double startTime;        
        double curTime;        
        double endTime;        
        bool isFirst;
        String uploadURL;
        /// <summary>
        /// isStopClicked makes later progress events return at once; isUploadTestFinished tells the
        /// completion callback that the progress path has already reported the finish.
        /// </summary>
        bool isStopClicked;
        bool isUploadTestFinished;
        WFSManager wfsm = WFSManager.sharedManager();
        
        public  HttpUploader(String upURL)
        {
            uploadURL = upURL;
        }

        public void startUploadOfSize(long uploadSizeInBytes)
        {

            // Counters are reset before the worker thread starts.
            uploadCurBytes = 0;
            uploadSampleCount = 0;
            uploadTotalBytes = 0;
            uploadSampleBytes = 0;

            Thread t1 = new Thread(() =>
            {
                // Created on the worker thread and kept in a field, so stopHttpUploader can cancel
                // it from any thread.
                uploadWebClient = new UnbufferedWebClient();
                // Only the buffer's length matters for timing; its bytes are all zero.
                byte[] myData = new byte[uploadSizeInBytes];
                wfsm.Log("httpUploader: totalNoOfData " + uploadSizeInBytes);

                uploadWebClient.UploadDataCompleted += new UploadDataCompletedEventHandler(UploadDataCompletedCallback);
                uploadWebClient.UploadProgressChanged += new UploadProgressChangedEventHandler(UploadProgressCallback);

                uploadStopWatch = new Stopwatch();
                uploadStopWatch.Start();

                // Read right after Start, so this is about 0 ms, and the first sample window is
                // measured from the start of the upload.
                uploadStartTime = (int)Math.Round(uploadStopWatch.Elapsed.TotalMilliseconds);

                startTime = WFSUtils.getTimeInSec(uploadStopWatch.Elapsed);

                uploadSampleTime = uploadStartTime;

                isFirst = true;

                try
                {
                    // Returns at once; progress and completion arrive through the two wired
                    // events. Errors thrown before the transfer starts, such as a malformed URL in
                    // new Uri, are reported as a failure here instead.
                    uploadWebClient.UploadDataAsync(new Uri(uploadURL), myData);
                }
                catch (Exception e)
                {
                    wfsm.Log("Unable to start upload test : " + e.Message);
                    this.UploadDidFailedWithReason(e.Message);
                }
            });

            t1.Start();

        }

        public void stopHttpUploader()
        {
            // Set first, so progress events that arrive while the client is being cancelled return
            // without recording samples.
            isStopClicked = true;
            if (uploadWebClient != null)
            {
                try
                {
                    // CancelAsync makes WebClient raise UploadDataCompleted with Cancelled set,
                    // which the completion callback does not report as a failure. Clearing the
                    // field makes a second call skip this block.
                    uploadWebClient.CancelAsync();
                    uploadWebClient.Dispose();
                    uploadWebClient = null;
                }
                catch (Exception e)
                {

                }

                // The clock is stopped only while a client is still held, so a repeat call leaves
                // it as it is.
                if (uploadStopWatch != null)
                    uploadStopWatch.Stop();
            }

        }

        /// <summary>
        /// Wired to UploadDataCompleted, the event that UploadDataAsync raises when the upload
        /// ends, fails or is cancelled; taken one at a time with the progress events, so only one
        /// of them finishes the test.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void UploadDataCompletedCallback(object sender, UploadDataCompletedEventArgs e)
        {
            wfsm.Log("AFter UploadDataCompletedCallback..");

            try
            {
                // The full exception text is logged; only its Message is passed to
                // UploadDidFailedWithReason.
                string error = e.Error != null ? e.Error.ToString() : null;

                wfsm.Log("UploadDataCompletedCallback: (" + error + ")");

                // Set by the progress callback when it reaches the sample limit, so the
                // cancellation it triggers does not report the end a second time.
                if (isUploadTestFinished)
                {
                    return;
                }

                // Stopping first also sets the stop flag, so any progress event waiting on this
                // lock returns early.
                stopHttpUploader();

                if (error != null)
                {
                    wfsm.Log("Error if occeed in upload complete...Source " + e.Error.Source);
                    wfsm.Log("Error if occeed in upload complete...Data " + e.Error.Data);
                    wfsm.Log("Error if occeed in upload complete...Message " + e.Error.Message);
                    wfsm.Log("Error if occeed in upload complete..." + e.Error.ToString());
                    // A cancellation from stopHttpUploader is not reported as a failure.
                    if (!e.Cancelled)
                    {
                        this.UploadDidFailedWithReason(e.Error.Message);
                    }
                }
                // An upload that ends on its own before the sample limit still ends the test.
                else if (!e.Cancelled)
                {
                    this.UploadDidFinished();
                }
            }
            catch (WebException er)
            {
                wfsm.Log("Error  UploadDataCompletedCallback..." + er.ToString());

            }
            catch (NullReferenceException ex)
            {
                wfsm.Log("Error  UploadDataCompletedCallback...NullReferenceException  " + ex.ToString());
            }
            catch (Exception ex1)
            {
                wfsm.Log("Error  UploadDataCompletedCallback...Exception  " + ex1.ToString());
            }
        }

        // Progress events arrive on several pool threads at once; taking them one at a time lets
        // the first that reaches the sample limit finish the test and the rest see it stopped.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void UploadProgressCallback(object sender, UploadProgressChangedEventArgs e)
        {
            try
            {
                if (isStopClicked)
                {                    
                    return;
                }

                // More than 20 means 21 samples are stored. At one sample per 500 ms or more, that
                // is roughly ten seconds of upload before the next event ends the test.
                if (uploadSamples.Count > 20)
                {
                    // Set before stopping, because the cancellation raises the completion event,
                    // and that event must see the test as already finished.
                    isUploadTestFinished = true;
                    stopHttpUploader();

                    wfsm.Log("before call stopUploadTest sample count reach limite " + uploadSamples.Count);

                    this.UploadDidFinished();

                    return;

                }


               

                curTime = WFSUtils.getTimeInSec(uploadStopWatch.Elapsed);

                // Seconds since the upload began; this is the divisor for the average speed below.
                double timeInSeconds = curTime - startTime;

                uploadTotalBytes = e.BytesSent;

                int curTimeInMillSec = (int)Math.Round(uploadStopWatch.Elapsed.TotalMilliseconds);

                // Milliseconds since the last sample, or since the start before the first sample.
                int sampleTimeDif = curTimeInMillSec - uploadSampleTime;

                // Example: last sample at 1000 ms with BytesSent 200000, and this event at 1520 ms
                // with BytesSent 450000. That gives a sample of 250000 bytes over 520 ms, and the
                // next window starts from 450000 bytes.
                if (sampleTimeDif >= 500)
                {
                   
                    uploadCurBytes = e.BytesSent - uploadSampleBytes;
                    uploadSampleBytes = e.BytesSent;
                    uploadSampleTime = (int)Math.Round(uploadStopWatch.Elapsed.TotalMilliseconds);

                    Sample sample = new Sample();

                    sample.bytes = uploadCurBytes;
                    sample.time = sampleTimeDif;

                    uploadSamples.Add(sample);

                    uploadSampleCount++;

                    uploadCurBytes = 0;
                    this.UploadDidReceiveSample(sample);

                }

                // sampleTimeDif still holds its value from before any sample was taken above, so
                // every sampling event also updates the speedometer. Events within 100 ms of the
                // last sample give no speed update.
                if (sampleTimeDif >= 100)
                {
                    double bytesSent = double.Parse(e.BytesSent.ToString());

                    // Cumulative bytes over total elapsed seconds: an average since the start, not
                    // the rate of the last window.
                    double speed = WFSUtils.caculateSpeedInMB(timeInSeconds, (long)bytesSent);
                    UpdateSpeedometerWithNewSpeedForUpload(speed);
                    
                }
                
            }
            catch (NullReferenceException err)
            {
                wfsm.Log("Error while UploadProgressCallback file NullReferenceException " + err.ToString());

                wfsm.Log("Error while UploadProgressCallback file NullReferenceException " + err.StackTrace);

            }
            catch (Exception er)
            {
                wfsm.Log("Error while UploadProgressCallback file  Exception " + er.ToString());

                wfsm.Log("Error while UploadProgressCallback file  Exception " + er.StackTrace);
            }
        }

        /// <summary>
        /// Assigned by the owner before starting. The callbacks invoke them directly on background
        /// threads, so handlers that touch UI must marshal their calls.
        /// </summary>
        public UploadDidFailedWithReason UploadDidFailedWithReason;

        public UploadDidReceiveSample UploadDidReceiveSample;

        public UploadDidFinished UploadDidFinished;

        public UpdateSpeedometerWithNewSpeedForUpload UpdateSpeedometerWithNewSpeedForUpload;
        
        /// <summary>
        /// Sends the upload as it is written. Mono's HttpWebRequest otherwise keeps the whole body
        /// in memory until the last byte, so the progress events all come at once and no sample
        /// is ever taken.
        /// </summary>
        class UnbufferedWebClient : WebClient
        {
            protected override WebRequest GetWebRequest(Uri address)
            {
                WebRequest request = base.GetWebRequest(address);
                // Only HTTP requests get the setting; other request types pass through unchanged.
                HttpWebRequest httpRequest = request as HttpWebRequest;
                if (httpRequest != null)
                {
                    httpRequest.AllowWriteStreamBuffering = false;
                }
                return request;
            }
        }

    }
}
