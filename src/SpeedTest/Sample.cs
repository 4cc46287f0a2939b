/*
 * Holds one sample, in bytes and milliseconds, and also works as an IComparer that orders samples
 * by bytes, ascending.
 */
using System.Collections.Generic;

namespace WiFiScanner.SpeedTest
{
    public class Sample :System.Collections.IComparer{
	    public long time{get; set;}
	    public long bytes{get; set;}
	    public int Compare(object lhs,object rhs) {
		    if (((Sample)lhs).bytes > ((Sample)rhs).bytes) { return 1; }
		    if (((Sample)lhs).bytes < ((Sample)rhs).bytes) { return -1; }
		    return 0;
	    }
    }
}
