/*
 * Builds a plain-text report of Bluetooth devices and printers found in an extracted macOS file
 * tree, using three preference plists under a root path. Parse_ConnectedDevice is the only public
 * entry point. It calls the Bluetooth reader, the system CUPS printer reader and the per-user
 * printing-preference reader in that order, and joins their text with newlines. The two system
 * readers return a short "not exist" line when their plist is missing. The per-user reader skips
 * users whose file is absent. Entries that lack an expected key throw inside a try and are dropped
 * without a message, so a section can list fewer items than the plist holds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Claunia.PropertyList;
using Delimon.Win32.IO;

namespace PlistForensicsAnalyzer_Winform.Module.ToolBox
{
    class Connected_Device
    {
        /// <summary>
        /// Its Find_User supplies the user names that Parse_Pref_Printer uses to build per-user
        /// paths.
        /// </summary>
        Common_Functions common_fn = new Common_Functions();

        /// <summary>
        /// Prints a name line and a last-name-update line for each DeviceCache entry. result stays
        /// null when no entry has both keys, and the caller then adds only a newline.
        /// </summary>
        string Parse_BluetoothInfo(string extract_path)
        {
            string result = null;
            //Bluetooth

            string bl_info = "\\Library\\Preferences\\com.apple.Bluetooth.plist";

            if (new FileInfo(extract_path + bl_info).Exists)
            {
                // The plist is read and, unless it is binary, stripped of NUL characters in memory,
                // so the file inside the extracted image is left unchanged.
                byte[] data = System.IO.File.ReadAllBytes(extract_path + bl_info);
                // A binary plist begins with the six ASCII bytes bplist. Math.Min stops a file
                // shorter than six bytes from throwing here. Only non-binary data has its NUL
                // characters removed, because deleting zero bytes from a binary plist would shift
                // its internal offsets.
                if (Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 6)) != "bplist")
                {
                    // UTF-8 keeps device names that are not ASCII.
                    string text = Encoding.UTF8.GetString(data).Replace("\0", string.Empty);
                    data = Encoding.UTF8.GetBytes(text);
                }

                // The data is parsed from the byte array, not from the path, so the cleaned text
                // is what gets read.
                NSDictionary root = (NSDictionary)PropertyListParser.Parse(data);
                NSDictionary obj = (NSDictionary)root.ObjectForKey("DeviceCache");



                // The DeviceCache keys only select the entries; the keys themselves are never
                // printed.
                foreach (string obj_key in obj.Keys)
                {
                    NSDictionary obj_dict = (NSDictionary)obj.ObjectForKey(obj_key);
                    try
                    {
                        // If Name or LastNameUpdate is missing, ToString on null throws and the
                        // catch skips the whole device, so neither of its lines is written. The
                        // update time is printed as the plist object's own ToString text, with no
                        // date conversion.
                        string bl_devicename = obj_dict.ObjectForKey("Name").ToString();
                        string bl_LastNameUpdate = obj_dict.ObjectForKey("LastNameUpdate").ToString();

                        result = result + "Bluetooth Device Name : " + bl_devicename + Environment.NewLine;
                        result = result + "Last Name Update Time : " + bl_LastNameUpdate + Environment.NewLine;


                    }
                    catch
                    {
                    }
                }

            }
            else
            {
                return "com.apple.Bluetooth.plist not exist";
            }
            return result;

        }

        /// <summary>
        /// Reads the system-wide CUPS printer list, whose root is an array with one dictionary per
        /// printer. It prints four fields per printer, followed by a blank line.
        /// </summary>
        string Parse_CUPS_Printer(string extract_path)
        {
            // The header is kept even when the array is empty, so an empty list returns only this
            // line.
            string result = "--- Connected Printer ---" + Environment.NewLine;
            //CUPS
            string cups_info = "\\Library\\Preferences\\org.cups.printers.plist";

            if (new FileInfo(extract_path + cups_info).Exists)
            {

                NSArray root = (NSArray)PropertyListParser.Parse(extract_path + cups_info);
                foreach (NSObject obj in root)
                {
                    NSDictionary obj_dict = (NSDictionary)obj;
                    try
                    {
                        // All four lookups run before anything is appended. A printer that lacks
                        // any of the keys therefore adds nothing, instead of a partial record.
                        string printer_info = obj_dict.ObjectForKey("printer-info").ToString();
                        string printer_loc = obj_dict.ObjectForKey("printer-location").ToString();
                        string printer_model = obj_dict.ObjectForKey("printer-make-and-model").ToString();
                        string Device_URI = obj_dict.ObjectForKey("device-uri").ToString();

                        result = result + "Printer Info : " + printer_info + Environment.NewLine;
                        result = result + "Location : " + printer_loc + Environment.NewLine;
                        result = result + "Model : " + printer_model + Environment.NewLine;
                        result = result + "Device URI : " + Device_URI + Environment.NewLine + Environment.NewLine;
                    }
                    catch
                    {

                    }
                }

            }
            else
            {
                return "org.cups.printers.plist not exist";
            }

            return result;

        }

        /// <summary>
        /// Walks every user found under extract_path and reads that user's printing preferences.
        /// Users without the file add nothing, and the header is returned even when no user has
        /// one.
        /// </summary>
        string Parse_Pref_Printer(string extract_path)
        {

            string result = "--- Connected Printer ---" + Environment.NewLine;
            List<string> user_lists;

            user_lists = common_fn.Find_User(extract_path);

            foreach (string user in user_lists)
            {
                // For a user named test, this becomes
                // \Users\test\Library\Preferences\org.cups.PrintingPrefs.plist below extract_path.
                string pref_printer = "\\Users\\" + user + "\\Library\\Preferences\\org.cups.PrintingPrefs.plist";


                if (new FileInfo(extract_path + pref_printer).Exists)
                {

                    NSDictionary root = (NSDictionary)PropertyListParser.Parse(extract_path + pref_printer);
                    // A file without LastUsedPrinters adds no printer for this user.
                    NSArray obj = (NSArray)root.ObjectForKey("LastUsedPrinters") ?? new NSArray();

                    foreach (NSObject o in obj)
                    {
                        NSDictionary obj_dict = (NSDictionary)o;
                        try
                        {

                            // PrinterID is appended before Network is looked up. An entry without
                            // Network still prints its ID line, but no network line and no blank
                            // separator.
                            string printer_id = obj_dict.ObjectForKey("PrinterID").ToString();
                            result = result + "Printer ID : " + printer_id + Environment.NewLine;

                            string network = obj_dict.ObjectForKey("Network").ToString();
                            result = result + "Connected Network : " + network + Environment.NewLine + Environment.NewLine;
                        }
                        catch
                        {
                            continue;
                        }
                    }

                }


            }
            return result;


        }

        /// <summary>
        /// Each section is followed by one newline. A null Bluetooth result concatenates as empty,
        /// which leaves a leading blank line.
        /// </summary>
        public string Parse_ConnectedDevice(string extract_path)
        {
            string result = null;

            result = Parse_BluetoothInfo(extract_path) + Environment.NewLine;
            result = result + Parse_CUPS_Printer(extract_path) + Environment.NewLine;
            result = result + Parse_Pref_Printer(extract_path) + Environment.NewLine;

            return result;


        }


    }
}
