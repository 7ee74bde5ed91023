/*
 * Reports network interfaces, the configured network services with their IPv4 setup, and
 * remembered Wi-Fi networks, read from the SystemConfiguration plists of an extracted macOS tree.
 * Parse_NetworkInfo calls the interface, address and Wi-Fi readers in that order, with a newline
 * after the first two. Each reader works on its own and returns a "not exist" line when its plist
 * is missing. Only the Wi-Fi reader catches errors per entry. In the other two, a missing required
 * key throws out of the whole report.
 */
using System;
using Claunia.PropertyList;
using Delimon.Win32.IO;

namespace PlistForensicsAnalyzer_Winform.Module.ToolBox
{
    class Network_Info
    {

        Common_Functions common_fn = new Common_Functions();
        /// <summary>
        /// Prints the BSD name, interface type, IOPathMatch and MAC address for each entry of the
        /// Interfaces array, with a blank line after each entry.
        /// </summary>
        string Parse_Network_Interface(string extract_path)
        {
            string result = null;
            // Network Interface

            result = "--- Network Interface Info ---\n";

            string NI_info = "\\Library\\Preferences\\SystemConfiguration\\NetworkInterfaces.plist";
            if (new FileInfo(extract_path + NI_info).Exists)
            {
                NSDictionary root = (NSDictionary)PropertyListParser.Parse(extract_path + NI_info);
                NSArray IFs = (NSArray)root.ObjectForKey("Interfaces");

                foreach (NSObject id in IFs)
                {
                    NSDictionary IFs_D = (NSDictionary)id;
                    // BSD Name, IOPathMatch and SCNetworkInterfaceType are required; if any is
                    // missing, ToString on null throws.
                    var BSD_Name = IFs_D.ObjectForKey("BSD Name").ToString();
                    var IOPathMatch = IFs_D.ObjectForKey("IOPathMatch").ToString();
                    // An interface without IOMACAddress, such as a bridge, prints an empty Mac Address.
                    var mac_Address = (NSData)IFs_D.ObjectForKey("IOMACAddress");
                    var IF_Type = IFs_D.ObjectForKey("SCNetworkInterfaceType").ToString();
                    byte[] mac_bytes = mac_Address?.Bytes ?? new byte[0];

                    string Mac_string = null;
                    // At most six bytes are formatted. A shorter array prints only the bytes it
                    // has. An empty array leaves Mac_string null, which prints as nothing.
                    for (var i = 0; i < 6 && i < mac_bytes.Length; i++)
                    {

                        // {0:X2} pads each byte to two hex digits, so 00 1C 0A prints "00 1C 0A ".
                        Mac_string += string.Format("{0:X2}", mac_bytes[i]);
                        Mac_string += " ";

                    }


                    result = result + "BSD Name : " + BSD_Name + Environment.NewLine;
                    result = result + "Interface Type : " + IF_Type + Environment.NewLine;
                    result = result + "IOPathMatch : " + IOPathMatch + Environment.NewLine;
                    result = result + "Mac Address : " + Mac_string + Environment.NewLine + Environment.NewLine;


                }

            }
            else

            {
                return "NetworkInterfaces.plist not exist";
            }
            return result;

        }

        /// <summary>
        /// Walks every service under NetworkServices and prints its UserDefinedName and IPv4
        /// ConfigMethod. When the method is Manual, it also prints the address list.
        /// </summary>
        string Parse_Network_Address(string extract_path)
        {
            string result = null;
            string Network_service_info = "\\Library\\Preferences\\SystemConfiguration\\preferences.plist";


            if (new FileInfo(extract_path + Network_service_info).Exists)
            {

                NSDictionary root = (NSDictionary)PropertyListParser.Parse(extract_path + Network_service_info);
                NSDictionary NS = (NSDictionary)root.ObjectForKey("NetworkServices"); // 네트워크 서비스가 여러개 일 수 있으니까

                foreach (string network_service in NS.Keys)
                {
                    NSDictionary Network_service_dict = (NSDictionary)NS.ObjectForKey(network_service);
                    var Device_Name = Network_service_dict.ObjectForKey("UserDefinedName").ToString();
                    // Each service must have UserDefinedName, or the section throws; one without an
                    // IPv4 dictionary or ConfigMethod prints an empty config type.
                    NSDictionary Network_service_IPv4 = (NSDictionary)Network_service_dict.ObjectForKey("IPv4");
                    var Device_Type = Network_service_IPv4?.ObjectForKey("ConfigMethod")?.ToString() ?? string.Empty;

                    result = result + "Device Name : " + Device_Name + Environment.NewLine;
                    result = result + "Device Config Type : " + Device_Type + Environment.NewLine;

                    // The comparison is exact and case-sensitive, and any other value prints no
                    // addresses. Network_service_IPv4 cannot be null here, because a null
                    // dictionary would have made Device_Type empty.
                    if (Device_Type == "Manual")
                    {
                        NSArray Network_address_arr;
                        // The cast result has no default, so a Manual service without Addresses
                        // throws in the loop.
                        Network_address_arr = (NSArray)Network_service_IPv4.ObjectForKey("Addresses");
                        foreach (NSObject address in Network_address_arr)
                        {
                            var Network_address = address.ToString();
                            result = result + "IP Address : " + Network_address + Environment.NewLine;
                        }


                    }

                }


            }
            else

            {
                return "preferences.plist not exist";
            }
            return result;

        }

        /// <summary>
        /// Lists SSIDString and LastConnected for each KnownNetworks entry. result stays null when
        /// no entry has both.
        /// </summary>
        string Parse_WIFI_Info(string extract_path)
        {
            string result = null;
            //WIFI SSID

            string WIFI_info = "\\Library\\Preferences\\SystemConfiguration\\com.apple.airport.preferences.plist";

            if (new FileInfo(extract_path + WIFI_info).Exists)
            {
                NSDictionary root = (NSDictionary)PropertyListParser.Parse(extract_path + WIFI_info);
                NSDictionary obj = (NSDictionary)root.ObjectForKey("KnownNetworks");



                foreach (string obj_key in obj.Keys)
                {
                    try
                    {
                        // The cast is inside the try as well. An entry that is not a dictionary,
                        // or that lacks either key, is skipped as a whole.
                        NSDictionary obj_dict = (NSDictionary)obj.ObjectForKey(obj_key);
                        var wifi_ssid = obj_dict.ObjectForKey("SSIDString").ToString();
                        // LastConnected is printed with the plist object's own ToString, without
                        // any time-zone conversion.
                        var last_connect_time = obj_dict.ObjectForKey("LastConnected").ToString();
                        result = result + "SSID Name : " + wifi_ssid + Environment.NewLine;
                        result = result + "Last Connected Time : " + last_connect_time + Environment.NewLine;
                    }
                    catch
                    {

                    }
                }

            }
            else
            {
                return "com.apple.airport.preferences.plist not exist";
            }
            return result;

        }
        /// <summary>
        /// The Wi-Fi section gets no trailing newline, so the report ends right after its last
        /// line.
        /// </summary>
        public string Parse_NetworkInfo(string extract_path)
        {

            string result = null;
            result = result + Parse_Network_Interface(extract_path) + Environment.NewLine;
            result = result + Parse_Network_Address(extract_path) + Environment.NewLine;
            result = result + Parse_WIFI_Info(extract_path);

            return result;


        }






    }
}
