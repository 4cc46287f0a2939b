// Stand-in for an unavailable control library (ToggleButton_Demo): a small two-state switch
// control with the members the main window uses. It draws its state and raises
// ButtonStateChanged when a click flips it.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ToggleButton_Demo
{
    /// <summary>
    /// A switch that is either ON or OFF. A left click flips the state; every change of
    /// ToggleState raises ButtonStateChanged.
    /// </summary>
    public class ToggleButton : Control
    {
        /// <summary>
        /// The two positions of the switch.
        /// </summary>
        public enum ToggleButtonState
        {
            ON,
            OFF
        }

        /// <summary>
        /// Carries the state the switch has just taken.
        /// </summary>
        public class ToggleButtonStateEventArgs : EventArgs
        {
            public ToggleButtonStateEventArgs(ToggleButtonState toggleState)
            {
                ToggleState = toggleState;
            }

            public ToggleButtonState ToggleState { get; private set; }
        }

        private ToggleButtonState toggleState = ToggleButtonState.OFF;

        /// <summary>
        /// Raised after the state changed, by a click or by setting ToggleState.
        /// </summary>
        public event EventHandler<ToggleButtonStateEventArgs> ButtonStateChanged;

        public ToggleButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Size = new Size(50, 22);
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// The current position of the switch.
        /// </summary>
        public ToggleButtonState ToggleState
        {
            get { return toggleState; }
            set
            {
                if (toggleState == value)
                {
                    return;
                }
                toggleState = value;
                Invalidate();
                EventHandler<ToggleButtonStateEventArgs> handler = ButtonStateChanged;
                if (handler != null)
                {
                    handler(this, new ToggleButtonStateEventArgs(toggleState));
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left)
            {
                ToggleState = toggleState == ToggleButtonState.ON ? ToggleButtonState.OFF : ToggleButtonState.ON;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(Parent != null ? Parent.BackColor : SystemColors.Control);
            bool on = toggleState == ToggleButtonState.ON;
            Rectangle track = new Rectangle(0, 0, Width - 1, Height - 1);
            Color trackColor = on ? Color.FromArgb(0, 117, 208) : Color.FromArgb(186, 186, 186);
            using (SolidBrush b = new SolidBrush(trackColor))
            {
                g.FillRectangle(b, track);
            }
            int knob = Height - 5;
            int knobX = on ? Width - knob - 3 : 2;
            g.FillEllipse(Brushes.White, knobX, 2, knob, knob);
            string text = on ? "ON" : "OFF";
            Rectangle textArea = on ? new Rectangle(0, 0, Width - knob - 3, Height)
                                    : new Rectangle(knob + 2, 0, Width - knob - 2, Height);
            TextRenderer.DrawText(g, text, Font, textArea, Color.White,
                                  TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
