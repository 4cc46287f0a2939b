/*
 * Shows a borderless popup listing key/value pairs as an HTML table inside a WebBrowser, placed at
 * a given screen point. The constructor and init both store the point and rebuild the content
 * through setValues. The point is applied in the Load handler, which init calls directly when the
 * form is reused.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;

namespace WiFiScanner
{
    public partial class MouseHoverForm : Form
    {
        private int desiredStartLocationX;
        private int desiredStartLocationY;
        WFSManager wfsm = new WFSManager();

        public MouseHoverForm(int x, int y, Dictionary<string, string> dictonary)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            InitializeComponent();
            desiredStartLocationX = x;
            desiredStartLocationY = y;
            setValues(dictonary);

            this.Load += new EventHandler(MouseHoverForm_Load);
        }

        public void init(int x, int y, Dictionary<string, string> dictonary)
        {
            desiredStartLocationX = x;
            desiredStartLocationY = y;
            setValues(dictonary);

            // Load has already fired once the form was shown, so the position is set here.
            MouseHoverForm_Load(this, EventArgs.Empty);
        }

        private void MouseHoverForm_Load(object sender, EventArgs e)
        {
            this.SetDesktopLocation(desiredStartLocationX, desiredStartLocationY);
        }

        /// <summary>
        /// Sizes form, panel and browser to 22 pixels per entry, so 3 entries give 66; an empty
        /// dictionary asks for 0, which the designer's 10 by 10 minimum sizes hold up.
        /// </summary>
        public void setValues(Dictionary<string, string> dictonary)
        {

            int size = dictonary.Count;
            int rowHeight = 22;

            this.Height = size * rowHeight;
            panel1.Height = size * rowHeight;
            webBrowser1.Height = size * rowHeight;

            setTexts(dictonary);
        }

        private void setTexts(Dictionary<string, string> dictonary)
        {
            string html = "<!DOCTYPE><html><body bgcolor =\"white\" style=\"border:0px solid gray;" +
     "margin:0px;font-family: \"Times New Roman\", Times, serif;\" >" +
     "<table style='border:0px solid gray;'  width=\"100%\" cellspacing = \"0\" cellpadding = \"0\" >";
            string body = "";
            foreach (KeyValuePair<string, string> entry in dictonary)
            {
                // Each row is styled 21px high, a pixel under the 22 used for the window height.
                body += "<tr style='height:21px;'>";
                // Keys and values are HTML-encoded, so text such as <hidden> shows literally
                // instead of becoming markup.
                body = body + "<td align=\"right\"><b><font size=\"2\" face=\"verdana\">" + WebUtility.HtmlEncode(entry.Key) + "</font></b></td>" +
                   "<td style ='padding-left:0.2cm;'><font size=\"2\" color=\"black\" face=\"verdana\">" + WebUtility.HtmlEncode(entry.Value) + "</font></td>";

                body += "</tr>";

            }

            html += body;
            html += "</table></body></html>";

            webBrowser1.DocumentText = html;

        }
        public void destroyForm()
        {
            this.Close();
        }

        /// <summary>
        /// Returning true lets the popup appear without taking focus from the active window.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }
    }
}
