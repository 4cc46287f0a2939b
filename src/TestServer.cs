using System;
using System.Windows.Forms;

namespace WiFiScanner
{
    /// <summary>
    /// Represent a Test Server in Wi-Fi metric.
    /// </summary>
    class TestServer
    {
        /// <summary>
        /// Plain data holder with no validation; every property keeps its default (null, false or
        /// zero) until a caller sets it.
        /// </summary>
        public TestServer() { }

        /// <summary>
        ///  Name
        /// </summary>
        public String name
        {
            get;
            set;
        }
        /// <summary>
        /// IP Address
        /// </summary>
        public String ipAddress
        {
            get;
            set;
        }
        public bool isNearestServer
        {
            get;
            set;
        }
        public long updatedDate
        {
            get;
            set;
        }
    }
}
