/*
 * Declares the callback signatures a speed test uses to report connection delay, download and
 * upload samples, speedometer speed updates, completion, and failure with a reason string.
 */
namespace WiFiScanner.SpeedTest
{
    public delegate void DidReceiveConnectionDelay(float connectionDelay);

	public delegate void DownloadDidFailedWithReason(string failedReason);

	public delegate void DownloadDidFinished();

	public delegate void DownloadDidReceiveSample(Sample downlaodSample);

	public delegate void UpdateSpeedometerWithNewSpeed(double newSpeed);

	public delegate void UpdateSpeedometerWithNewSpeedForUpload(double newSpeed);

	public delegate void UploadDidFailedWithReason(string failedReason);

	public delegate void UploadDidFinished();

	public delegate void UploadDidReceiveSample(Sample uploadSample);
}
