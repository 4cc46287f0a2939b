namespace WifiScanner
{
    static class SampleCode
    {
        static void Sample()
        {

            // Scans for 20000 ms, then stops by itself.
            WifiConnection.Start(20000); //Only when you want to scan only for a few seconds

            WifiConnection.Stop(); //Not necessary if you scanned by timed start

            // Returns the results keyed by name, as the indexing below shows.
            System.Collections.Generic.Dictionary<string, WifiConnection> Results = WifiConnection.ScanNow(); //blocking command

            WifiConnection.Save(@"c:\Test.xml", Results); //Save data as xml
            WifiConnection.Save(@"c:\Test.xml"); //Save data as xml, saves last automated outpot

            var loaded = WifiConnection.Load(@"c:\Test.xml"); //Reload xml output

            loaded["RouterName"].MAC = "00-11-22-33-44-55";
            loaded["RouterName"].SignalQuality = 60;
            loaded["RouterName"].Age = 1;

            string location = WifiConnection.GetGeoLocation(loaded);
            // The second argument sends the query to the given service address in place of the
            // default.
            string locationFromService = WifiConnection.GetGeoLocation(loaded, "https://www.Yahoo/Geo/V1/Geo.aspx?Key=12345");

        }


    }
}
