// Stand-in for an unavailable control library (AGaugeApp): a plain dial gauge with the members
// the main window uses. It draws its coloured ranges, a needle at Value and the caption text.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AGaugeApp
{
    /// <summary>
    /// A round gauge: a 270 degree scale from MinValue to MaxValue, up to five coloured ranges
    /// (RangesColor with RangesStartValue / RangesEndValue, drawn in index order so later ranges
    /// cover earlier ones), a needle at Value and CapText under the centre.
    /// </summary>
    public class AGauge : Control
    {
        private const float StartAngle = 135f;
        private const float SweepAngle = 270f;

        private float value;
        private float minValue;
        private float maxValue = 100f;
        private string capText = "";
        private Color[] rangesColor = new Color[0];
        private float[] rangesStartValue = new float[0];
        private float[] rangesEndValue = new float[0];

        public AGauge()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                     | ControlStyles.SupportsTransparentBackColor, true);
            Size = new Size(205, 180);
        }

        /// <summary>
        /// The lowest value of the scale.
        /// </summary>
        public float MinValue
        {
            get { return minValue; }
            set { minValue = value; Invalidate(); }
        }

        /// <summary>
        /// The highest value of the scale.
        /// </summary>
        public float MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; Invalidate(); }
        }

        /// <summary>
        /// The needle position; values outside the scale are drawn at its ends.
        /// </summary>
        public float Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        /// <summary>
        /// The text drawn under the centre of the dial.
        /// </summary>
        public string CapText
        {
            get { return capText; }
            set { capText = value ?? ""; Invalidate(); }
        }

        /// <summary>
        /// The colour of each range.
        /// </summary>
        public Color[] RangesColor
        {
            get { return rangesColor; }
            set { rangesColor = value ?? new Color[0]; Invalidate(); }
        }

        /// <summary>
        /// The value where each range starts.
        /// </summary>
        public float[] RangesStartValue
        {
            get { return rangesStartValue; }
            set { rangesStartValue = value ?? new float[0]; Invalidate(); }
        }

        /// <summary>
        /// The value where each range ends.
        /// </summary>
        public float[] RangesEndValue
        {
            get { return rangesEndValue; }
            set { rangesEndValue = value ?? new float[0]; Invalidate(); }
        }

        /// <summary>
        /// The angle in degrees (clockwise from the positive x axis) of a scale value.
        /// </summary>
        private float AngleOf(float v)
        {
            float span = maxValue - minValue;
            if (span <= 0)
            {
                return StartAngle;
            }
            float clamped = Math.Max(minValue, Math.Min(maxValue, v));
            return StartAngle + SweepAngle * (clamped - minValue) / span;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            int size = Math.Min(Width, Height) - 20;
            if (size < 20)
            {
                return;
            }
            // The dial sits at the left; the rest of the control is free for child controls.
            float radius = size / 2f;
            float cx = radius + 10;
            float cy = radius + 10;
            float band = Math.Max(4f, radius / 6f);
            RectangleF arc = new RectangleF(cx - radius + band / 2, cy - radius + band / 2, 2 * radius - band, 2 * radius - band);

            int ranges = Math.Min(rangesColor.Length, Math.Min(rangesStartValue.Length, rangesEndValue.Length));
            for (int i = 0; i < ranges; i++)
            {
                float fromAngle = AngleOf(rangesStartValue[i]);
                float toAngle = AngleOf(rangesEndValue[i]);
                if (toAngle - fromAngle <= 0)
                {
                    continue;
                }
                using (Pen pen = new Pen(rangesColor[i], band))
                {
                    g.DrawArc(pen, arc, fromAngle, toAngle - fromAngle);
                }
            }
            using (Pen outline = new Pen(Color.FromArgb(120, 120, 120), 1f))
            {
                g.DrawArc(outline, cx - radius, cy - radius, 2 * radius, 2 * radius, StartAngle, SweepAngle);
            }

            // Scale labels at the ends and in the middle.
            using (Font small = new Font(Font.FontFamily, 7f))
            {
                foreach (float v in new float[] { minValue, (minValue + maxValue) / 2, maxValue })
                {
                    double rad = AngleOf(v) * Math.PI / 180.0;
                    float lx = cx + (float)Math.Cos(rad) * (radius - band - 10);
                    float ly = cy + (float)Math.Sin(rad) * (radius - band - 10);
                    string s = v.ToString("0");
                    SizeF sz = g.MeasureString(s, small);
                    g.DrawString(s, small, Brushes.DimGray, lx - sz.Width / 2, ly - sz.Height / 2);
                }
            }

            double needle = AngleOf(value) * Math.PI / 180.0;
            float nx = cx + (float)Math.Cos(needle) * (radius - band);
            float ny = cy + (float)Math.Sin(needle) * (radius - band);
            using (Pen pen = new Pen(Color.FromArgb(64, 64, 64), 3f))
            {
                pen.EndCap = LineCap.Triangle;
                g.DrawLine(pen, cx, cy, nx, ny);
            }
            g.FillEllipse(Brushes.DimGray, cx - 6, cy - 6, 12, 12);

            if (!string.IsNullOrEmpty(capText))
            {
                SizeF sz = g.MeasureString(capText, Font);
                g.DrawString(capText, Font, Brushes.Black, cx - sz.Width / 2, cy + radius / 2);
            }
        }
    }
}
