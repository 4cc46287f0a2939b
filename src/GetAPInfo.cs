using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using WIFiScanner;

namespace WiFiScanner
{
    /// <summary>
    /// Scans nearby access points, using netsh output on XP and a native WLAN scan on every adapter
    /// elsewhere.
    /// </summary>
    class GetAPInfo
    {
        WFSManager wfsm = new WFSManager();

        public LinkedList<WirelessAPInfo> GetWirelessInfo(String osType)
        {
            // The XP path falls through to the native scan when netsh fails, returns nothing, or
            // parses to null.
            if (osType.Equals("xp", StringComparison.OrdinalIgnoreCase))
            {
                string response, error;
                try
                {
                    response = NetshUtils.ExecuteScannerOnXP();
                    try
                    {
                        if (response != null && response.Length > 0)
                        {
                            // A non-null list is returned even when it holds no entries; only null
                            // falls through.
                            LinkedList<WirelessAPInfo> networksList = NetshUtils.parseWirelessScanResult(response, osType);

                            if (networksList == null)
                            {
                                wfsm.Log("List is empty :(");
                            } else
                            {
                                return networksList;
                            }

                        }
                    }
                    catch (Exception err)
                    {
                        error = "Got scanning exception : " + err.Message;
                        wfsm.Log(error);
                    }
                }
                catch (Exception err1)
                {
                    error = "Got scanning exception : " + err1.Message;
                    wfsm.Log(error);
                }

                
            }

            // Wlan Scan code.
            WlanClient client = new WlanClient();
            // Ensures the scan only lasts for 5 seconds and will not cause the system to indefinitly hang.
            int maxScanTime = 5000;

            try
            {
                
                WIFiScanner.WirelessInfo wirelessInfo = new WIFiScanner.WirelessInfo();

                LinkedList<WirelessAPInfo> wireless_AP_Info_List = new LinkedList<WirelessAPInfo>();

                int i = 0;

                String bssid_macAddr = ""; // holds mac address of client wifi interface

                /**
                * This foreach loop iterates over all available wireless interfaces in the WlanClient.
                * 
                * For example:
                * If a computer has three wireless cards, there will be three instances of WlanInterface in client.Interfaces.
                * 
                * interfaceItem holds each individual WlanInterface object. 
                */
                foreach (WlanClient.WlanInterface interfaceItem in client.Interfaces)
                {
                    try
                    {
                        // Initiate scan 
                         interfaceItem.Scan();


                        /**
                        * Call the scan while loop every 100 miliseconds.
                        */
                        int waitScanTime = 100;
                        // maxScanTime is shared across adapters, so each adapter waits at most
                        // about 4.9 seconds in 100 ms steps, starting the counter at 100.
                        while (!client.getDoneScanning() && maxScanTime > waitScanTime)
                        {
                            i++;
                            System.Threading.Thread.Sleep(100);
                            waitScanTime += 100;
                            // Stops the wait once 5000 ms is reached even if the loop condition
                            // would have exited anyway on the next check.
                            if (maxScanTime <= waitScanTime)
                            {
                                break;
                            }

                        }

                        // Reading CurrentConnection fails on an adapter that is not associated, so
                        // errors are swallowed and the next adapter gets a try.
                        try
                        {
                            // Only the first connected adapter's BSSID is kept and passed to every
                            // access point from every adapter.
                            if (String.IsNullOrEmpty(bssid_macAddr))
                            {
                                Wlan.WlanAssociationAttributes association = interfaceItem.CurrentConnection.wlanAssociationAttributes;
                                bssid_macAddr = convertInForm(association.Dot11Bssid);
                                
                            }
                            
                        }
                        catch
                        {
                        }

                        /**
                        * A WlanBssEntryN object contains information which is passed through the network.
                        */
                        Wlan.WlanBssEntryN[] bssEntries = interfaceItem.GetNetworkBssList();

                        /**
                        * Iterates through bssEntries, which include all BSSIDs scanned on the users network.
                        */
                        foreach (Wlan.WlanBssEntryN bssEntry in bssEntries)
                        {
                            // A failure on one access point skips just that entry so the rest of
                            // the list still gets collected.
                            try
                            {
                                /**
                                * Set network information from network explorer ID list.
                                * 
                                * The networkportion method adds the values associated with a WlanBssEntryN object into
                                * a WirelessAPInfo object.
                                */

                                WirelessAPInfo wireless_AP_Info = new WirelessAPInfo();
                                wirelessInfo.networkportion(interfaceItem, wireless_AP_Info, bssEntry, bssid_macAddr);
                                // Raw information elements become spaced hex, e.g. bytes 00 05 41
                                // give "00 05 41".
                                wireless_AP_Info.ieData = BitConverter.ToString(bssEntry.IEs).Replace("-", " ");

                                /**
                                * Add the individual wireless_AP_Info into a LinkedList of the same type names wireless_AP_Info_List
                                */
                                wireless_AP_Info_List.AddLast(wireless_AP_Info);

                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // Adapters that throw during scan or listing contribute no entries; the list may
                // be empty.
                return wireless_AP_Info_List;

            }
            catch (Exception scanException)
            {
                throw scanException;
            }
            finally
            {
                /**
                 * Finally, make sure that we close the currently open WLAN client handle.
                 */
                client.closeHandle();
            }
        }


        /// <summary>
        /// Formats a MAC as colon-separated uppercase hex pairs, e.g. 00-1A-2B-3C-4D-5E becomes
        /// "00:1A:2B:3C:4D:5E"; an empty address yields null.
        /// </summary>
        private String convertInForm(PhysicalAddress address)
        {
            byte[] macBytes = address.GetAddressBytes();
            string mac = null;
            for (int i = 0; i < macBytes.Length; i++)
            {
                mac += macBytes[i].ToString("X2");
                if (i != macBytes.Length - 1)
                {
                    mac += ":";
                }
            }

            return mac;

            
        }
    }
}
