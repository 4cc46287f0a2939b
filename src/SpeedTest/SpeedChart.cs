/*
 * Draws speed-test history on a chart: download and upload speed on the primary Y axis, ping delay
 * on the secondary one, and optional dashed average lines. init sets the series styles and
 * starting axis ranges once. Each call to updateChart then clears and refills the series from a
 * list of results. getMaxSpeed supplies the averages and maxima that updateChart uses to size both
 * Y axes and to place the average lines. The series "Download", "Upload", "Ping", "Average" and
 * "UpAverage" must already exist on the chart, and wfsdb must be set before updateChart receives a
 * non-empty list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;
using WiFiScannerDB;
namespace WiFiScanner.SpeedTest
{
    class SpeedChart : Chart
    {

        /// <summary>
        /// Settings store that updateChart reads to decide whether each average line is drawn.
        /// </summary>
        public WFSDBUtils wfsdb;
        /// <summary>
        /// Sets styling only; the data and the fitted axis ranges come from updateChart. "Average"
        /// and "UpAverage" reuse the download and upload colors as thinner dashed lines, and
        /// UpAverage is hidden from the legend.
        /// </summary>
        public void init()
        {
            ChartAreas[0].AxisY.Title = "Speed(Mbps)";
            ChartAreas[0].AxisX.Title = "Test Number";
            ChartAreas[0].AxisY2.Title = "Delay(ms)";
            ChartAreas[0].AxisY2.TextOrientation = TextOrientation.Rotated270;
            //Setting Download SpeedProperties
            Series["Download"].YAxisType = AxisType.Primary;
            Series["Download"].ChartType = SeriesChartType.Line;
            Series["Download"].BorderWidth = 2;
            Series["Download"].Color = Color.FromArgb(77, 194, 135);
            Series["Download"].MarkerStyle = MarkerStyle.Circle;
            Series["Download"].MarkerSize = 8;

            //Setting Upload SpeedProperties
            Series["Upload"].YAxisType = AxisType.Primary;
            Series["Upload"].ChartType = SeriesChartType.Line;
            Series["Upload"].BorderWidth = 2;
            Series["Upload"].Color = Color.FromArgb(0, 117, 208);
            Series["Upload"].MarkerStyle = MarkerStyle.Circle;
            Series["Upload"].MarkerSize = 8;


            //Setting Delay Properties
            Series["Ping"].YAxisType = AxisType.Secondary;
            Series["Ping"].ChartType = SeriesChartType.Line;
            Series["Ping"].BorderWidth = 2;
            Series["Ping"].Color = Color.FromArgb(205, 105, 201);
            Series["Ping"].MarkerStyle = MarkerStyle.Square;
            Series["Ping"].MarkerSize = 8;


            //Setting Average Properties
            Series["Average"].ChartType = SeriesChartType.Line;
            Series["Average"].BorderDashStyle = ChartDashStyle.Dash;
            Series["Average"].BorderWidth = 1;
            Series["Average"].Color = Color.FromArgb(77, 194, 135);
            Series["Average"].MarkerStyle = MarkerStyle.None;

            //Setting Upload Average Properties
            Series["UpAverage"].ChartType = SeriesChartType.Line;
            Series["UpAverage"].BorderDashStyle = ChartDashStyle.Dash;
            Series["UpAverage"].BorderWidth = 1;
            Series["UpAverage"].Color = Color.FromArgb(0, 117, 208);
            Series["UpAverage"].MarkerStyle = MarkerStyle.None;
            Series["UpAverage"].IsVisibleInLegend = false;





            //Setting ChartArea Properties
            ChartAreas[0].AxisX.MajorGrid.LineWidth = 0;
            ChartAreas[0].AxisY.MajorGrid.LineWidth = 0;
            ChartAreas[0].AxisY2.IsLabelAutoFit = true;
            ChartAreas[0].AxisY2.IsMarksNextToAxis = true;
            ChartAreas[0].AxisY2.IsStartedFromZero = true;
            ChartAreas[0].AxisX.MajorGrid.Enabled = false;
            ChartAreas[0].AxisX.Enabled = AxisEnabled.True;
            ChartAreas[0].AxisY.MajorGrid.Enabled = false;
            ChartAreas[0].AxisY.Enabled = AxisEnabled.True;
            ChartAreas[0].AxisY2.MajorGrid.Enabled = false;
            ChartAreas[0].AxisY2.Enabled = AxisEnabled.True;
            // Starting ranges before any data arrives: speed runs from 0 to 10 Mbps in steps of 5,
            // and delay from 0 to 800 ms in steps of 400.
            ChartAreas[0].AxisY.Maximum = 10;
            ChartAreas[0].AxisY.Minimum = 0;
            ChartAreas[0].AxisY.Interval = ChartAreas[0].AxisY.Maximum / 2;
            ChartAreas[0].AxisY2.Maximum = 800;
            ChartAreas[0].AxisY2.Interval = 400;
            ChartAreas[0].AxisY2.Minimum = 0;

        }

        /// <summary>
        /// Every series and strip line is cleared first, so repeated calls replace the plot instead
        /// of adding to it.
        /// </summary>
        public void updateChart(List<SpeedTestResultData> speedTestResults)
        {
            //First Clear all the points in the serieses;
            Series["Download"].Points.Clear();
            Series["Upload"].Points.Clear();
            Series["Ping"].Points.Clear();
            ChartAreas[0].AxisY.StripLines.Clear();
            Series["Average"].Points.Clear();
            Series["UpAverage"].Points.Clear();

            if ((speedTestResults != null) && (speedTestResults.Count > 0))
            {
                int i = 1;
                //First Get the Maximum of all the speed to keep the Y axis healthy
                SpeedTestResultData stResult = getMaxSpeed(speedTestResults);

                foreach (SpeedTestResultData speedTestResult in speedTestResults)
                {
                    //First get the Download&Upload Speed and Delay
                    string delay = speedTestResult.Delay;
                    delay = delay.Replace("ms", "");

                    string upSpeed = speedTestResult.Upload;
                    upSpeed = upSpeed.Replace("Mbps", "");

                    string downSpeed = speedTestResult.Download;
                    downSpeed = downSpeed.Replace("Mbps", "");



                    // The X value is the 1-based test number, so the first result sits at 1 while
                    // the axis starts at 0.
                    Series["Download"].Points.AddXY(i, Convert.ToDouble(downSpeed));
                    Series["Upload"].Points.AddXY(i, Convert.ToDouble(upSpeed));
                    Series["Ping"].Points.AddXY(i, Convert.ToDouble(delay));
                    i++;
                }

                // Adds 20% headroom to the largest delay; the "odd" test then adds 1 to any value
                // that is not an even whole number. For example, 37 ms gives 44.4, which becomes
                // 45.4 and is later rounded up to 46, while 50 ms gives exactly 60 and stays. This
                // maximum comes from ConDelay, while the plotted points come from the Delay text.
                float maxDelay = stResult.MaxDelay;
                maxDelay = maxDelay + (maxDelay * 20 / 100);
                if (maxDelay % 2 != 0)//odd
                {
                    maxDelay = maxDelay + 1;
                }

                // The larger of the two speed maxima sizes the shared speed axis, using the same
                // 20% and odd rule. For example, 9.5 Mbps gives 11.4, then 12.4, which rounds up
                // to 13 with an interval of 6.5.
                double maxSpeed = 0.0F;
                if (stResult.MaxDownloadSpeed > stResult.MaxUploadSpeed)
                {
                    maxSpeed = stResult.MaxDownloadSpeed;
                }
                else
                {
                    maxSpeed = stResult.MaxUploadSpeed;
                }

                maxSpeed = maxSpeed + (maxSpeed * 20 / 100);
                if (maxSpeed % 2 != 0)//odd
                {
                    maxSpeed = maxSpeed + 1;
                }

                //Now set the Chart Area Properties

                if (speedTestResults.Count < 10)
                {                        
                    ChartAreas[0].AxisX.Maximum = 10;
                }
                else
                {
                    ChartAreas[0].AxisX.Maximum = speedTestResults.Count + 1;
                }
                ChartAreas[0].AxisX.Minimum = 0;
                ChartAreas[0].AxisX.Interval = 1;


                ChartAreas[0].AxisY.Maximum = Math.Ceiling(maxSpeed);
                ChartAreas[0].AxisY.Minimum = 0;
                ChartAreas[0].AxisY.Interval = ChartAreas[0].AxisY.Maximum / 2;

                ChartAreas[0].AxisY2.Maximum = Math.Ceiling(maxDelay);
                // The cast truncates the maximum before the integer division, so a maximum of 126
                // ms gives an interval of 31.
                ChartAreas[0].AxisY2.Interval = (int)ChartAreas[0].AxisY2.Maximum / 4;
                ChartAreas[0].AxisY2.Minimum = 0;

                // Each average line gets one point per X position from 0 to the axis maximum, so
                // it spans the full width at the mean speed from getMaxSpeed. The stored property
                // is checked again on every pass.
                for (int x = 0; x <= ChartAreas[0].AxisX.Maximum; x++)
                {

                    if (wfsdb.getProperty("property_showAvgDownloadLine"))
                    {
                        Series["Average"].Points.AddXY(x, stResult.DownloadSpeed);

                    }

                    if (wfsdb.getProperty("property_showAvgUploadLine"))
                    {
                        Series["UpAverage"].Points.AddXY(x, stResult.UploadSpeed);
                    }
                }
            }
            else
            {
                // With no results, each series gets a single point at -100, below the Y minimum of
                // 0, so nothing is visible while the axes take default ranges.
                Series["Download"].Points.AddXY(1, -100);
                Series["Upload"].Points.AddXY(1, -100);
                Series["Ping"].Points.AddXY(1, -100);
                //Setting Default Properties
                ChartAreas[0].AxisX.Maximum = 10;
                ChartAreas[0].AxisX.Minimum = 0;
                ChartAreas[0].AxisX.Interval = 1;
                ChartAreas[0].AxisY.Maximum = 10;
                ChartAreas[0].AxisY.Minimum = 0;
                ChartAreas[0].AxisY.Interval = ChartAreas[0].AxisY.Maximum / 2;
                ChartAreas[0].AxisY2.Maximum = 500;
                ChartAreas[0].AxisY2.Interval = ChartAreas[0].AxisY2.Maximum / 2;
                ChartAreas[0].AxisY2.Minimum = 0;
            }


        }

        /// <summary>
        /// Returns the latest result by Time, with the averages, maxima, minima and peak delay over
        /// the whole list written onto it. The list must not be empty, or the index below fails.
        /// </summary>
        public SpeedTestResultData getMaxSpeed(List<SpeedTestResultData> list)
        {
            //first sort all the data according to the time
            list = list.OrderBy(e => e.Time).ThenBy(e => e.Time).ToList();
            SpeedTestResultData returnResult = list[list.Count - 1];

            double downsSpeed = 0.0;
            double upSpeed = 0.0;
            double maxDSpeed = 0.0;
            double minDSpeed = 0.0;

            double maxUSpeed = 0.0;
            double minUSpeed = 0.0;

            double maxDelay = 0.0;
            foreach (SpeedTestResultData speedTestResult in list)
            {
                string downSpeed = speedTestResult.Download;
                downSpeed = downSpeed.Replace("Mbps", "");
                double dSpeed = Convert.ToDouble(downSpeed);

                string sUpSpeed = speedTestResult.Upload;
                sUpSpeed = sUpSpeed.Replace("Mbps", "");
                double uSpeed = Convert.ToDouble(sUpSpeed);

                double delay = speedTestResult.ConDelay;

                downsSpeed = downsSpeed + dSpeed;
                upSpeed = upSpeed + uSpeed;

                // Zero stands for "not set yet" for the maximums, so a zero reading is replaced by
                // the next value; the minimums start from the first test, so a genuine 0 Mbps stays.
                if (maxDelay == 0)
                {
                    maxDelay = delay;
                }
                else if (delay > maxDelay)
                {
                    maxDelay = delay;
                }


                //Download Speed
                if (maxDSpeed == 0)
                {
                    maxDSpeed = dSpeed;
                }
                else if (dSpeed > maxDSpeed)
                {
                    maxDSpeed = dSpeed;
                }

                //Upload Speed
                if (maxUSpeed == 0)
                {
                    maxUSpeed = uSpeed;
                }
                else if (uSpeed > maxUSpeed)
                {
                    maxUSpeed = uSpeed;
                }



                //Download Speed
                if (speedTestResult == list[0])
                {
                    minDSpeed = dSpeed;
                }
                else if (dSpeed < minDSpeed)
                {
                    minDSpeed = dSpeed;
                }

                //Upload Speed
                if (speedTestResult == list[0])
                {
                    minUSpeed = uSpeed;
                }
                else if (uSpeed < minUSpeed)
                {
                    minUSpeed = uSpeed;
                }
            }



            // Averages divide the summed speeds by the count; for example, downloads of 10, 20 and
            // 30 Mbps give 20.
            downsSpeed = downsSpeed / list.Count;
            upSpeed = upSpeed / list.Count;



            returnResult.DownloadSpeed = downsSpeed;
            returnResult.UploadSpeed = upSpeed;
            returnResult.MaxDownloadSpeed = maxDSpeed;
            returnResult.MaxUploadSpeed = maxUSpeed;
            returnResult.MinDownloadSpeed = minDSpeed;
            returnResult.MinUploadSpeed = minUSpeed;
            returnResult.MaxDelay = (float)maxDelay;
            return returnResult;
        }
    }
}
