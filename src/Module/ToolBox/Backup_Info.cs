/*
 * Reads the Time Machine preferences plist from the extracted volume and reports the disk image
 * volume name. For each destination dictionary it also reports the identifier, the snapshot dates
 * and a volume path recovered from the backup alias bytes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Claunia.PropertyList;
using PlistForensicsAnalyzer_Winform.Properties;
using System.Security.Cryptography;
using System.Data.SQLite;


using Delimon.Win32.IO;
using PlistForensicsAnalyzer_Winform.Module.ToolBox;
namespace PlistForensicsAnalyzer_Winform.Module.ToolBox
{
    class Backup_Info
    {
        private Common_Functions common_fn = new Common_Functions();


        public string Parse_Timemachine(string extract_path)
        {
            string result = null;

            string timemachine_info = "\\Library\\Preferences\\com.apple.TimeMachine.plist";

            if (new FileInfo(extract_path + timemachine_info).Exists == false)
            {
                return "com.apple.TimeMachine.plist not exist";
            }
            
                // The parse, the cast and the LocalizedDiskImageVolumeName lookup are outside any
                // try, so a malformed file or a failing lookup throws out of the method.
                NSDictionary tmplist = (NSDictionary)PropertyListParser.Parse(extract_path + timemachine_info);

                string tmplist_LocalizedDiskImageVolumeName = tmplist.ObjectForKey("LocalizedDiskImageVolumeName").ToString();


                result += "Logical Volume Name : " + tmplist_LocalizedDiskImageVolumeName + System.Environment.NewLine;

                NSArray tmplist_Destinations = (NSArray)tmplist.ObjectForKey("Destinations");

                foreach (var items_Destinations in tmplist_Destinations)
                {
                    if (items_Destinations.GetType().Name == "NSDictionary")
                    {
                        try
                        {
                            NSDictionary Destinations_Info = (NSDictionary)items_Destinations;

                        string tmt_UUID = Destinations_Info.ObjectForKey("DestinationID").ToString();

                        result += "Timemachine UUID : " + tmt_UUID + System.Environment.NewLine;

                        NSArray tmt_snapshotData = (NSArray)Destinations_Info.ObjectForKey("SnapshotDates");

                    

                        result += "Timemachine Snapshot Date : " + System.Environment.NewLine;

                        // Each snapshot element is cast to NSDate. A non-date element throws into
                        // the catch, which drops the rest of that destination but keeps the lines
                        // already appended.
                        foreach (NSDate tmt_items in tmt_snapshotData)
                        {
                            result += tmt_items.ToString() + System.Environment.NewLine;
                        }

                        NSData tmt_backupAlias = (NSData)Destinations_Info.ObjectForKey("BackupAlias");

                        // The alias bytes are read as ASCII, where non-ASCII bytes become '?', and
                        // cut from the first /Volumes to the end; then NUL characters are removed.
                        // For example, bytes holding "x\0/Volumes/Backup\0\0" give
                        // /Volumes/Backup. Without /Volumes, IndexOf returns -1, Substring throws,
                        // and the volume line is omitted.
                        int startidxvl = Encoding.ASCII.GetString(tmt_backupAlias.Bytes).IndexOf("/Volumes");
                        string tmt_VolumeName = Encoding.ASCII.GetString(tmt_backupAlias.Bytes).Substring(startidxvl);

                        result += "Timemachine Volume : " + tmt_VolumeName.Replace("\0", "") + System.Environment.NewLine;

                        result += System.Environment.NewLine;
                    }
                    catch
                    {

                        }

                    }

                }


            return result;
        }







    }
  


}
