/*
 * Lists the volume names recorded in each user's Finder and sidebar preference plists in an
 * extracted macOS tree. Parse_StorageInfo puts the Finder section first and the sidebar section
 * directly after it, with no separator. Both sections take their users from
 * Common_Functions.Find_User. Both print a heading for every user even when that user's plist is
 * missing, so a user can appear with no names beneath.
 */
using System;
using System.Collections.Generic;
using Claunia.PropertyList;
using Delimon.Win32.IO;

namespace PlistForensicsAnalyzer_Winform.Module.ToolBox
{
    class Connected_Storage
    {
        /// <summary>
        /// Supplies the user names for both per-user readers.
        /// </summary>
        Common_Functions common_fn = new Common_Functions();
        string Parse_FinderVolume(string extract_path)
        {

            // The header stays in the output even when no users are found.
            string result = "--- Finder Volume ---\n";
            List<string> user_lists;

            user_lists = common_fn.Find_User(extract_path);


            foreach (string user in user_lists)
            {
                result = result + user + " Finder Volume : " + Environment.NewLine;

                string finder_info = "\\Users\\" + user + "\\Library\\Preferences\\com.apple.finder.plist";

                if (new FileInfo(extract_path + finder_info).Exists)
                {
                    NSDictionary root = (NSDictionary)PropertyListParser.Parse(extract_path + finder_info);
                    NSDictionary volume_positions = (NSDictionary)root.ObjectForKey("FXDesktopVolumePositions") ?? new NSDictionary();

                    // Volume names are the keys of FXDesktopVolumePositions; a user file without
                    // this key lists no volume for that user.
                    foreach (string obj_key in volume_positions.Keys)
                    {
                        // The plist parser has already decoded the key, so the name is printed as
                        // read, whatever the system code page is.
                        result = result + obj_key + Environment.NewLine;

                    }

                }

            }

            return result;
        }

        /// <summary>
        /// Prints the Name of every item in VolumesList, under systemitems, in each user's sidebar
        /// plist.
        /// </summary>
        string Parse_SidebarVolume(string extract_path)
        {

            string result = "--- Sidebar Volume ---\n";
            List<string> user_lists;

            user_lists = common_fn.Find_User(extract_path);


            foreach (string user in user_lists)
            {
                result = result + user + " Sidebar Volume : " + Environment.NewLine;

                string sidebar_info = "\\Users\\" + user + "\\Library\\Preferences\\com.apple.sidebarlists.plist";


                if (new FileInfo(extract_path + sidebar_info).Exists)
                {
                    NSDictionary root = (NSDictionary)PropertyListParser.Parse(extract_path + sidebar_info);
                    // Both lookups fall back to empty containers. A file that lacks systemitems or
                    // VolumesList therefore lists nothing for that user instead of throwing.
                    NSDictionary system_items = (NSDictionary)root.ObjectForKey("systemitems") ?? new NSDictionary();
                    NSArray volumes_list = (NSArray)system_items.ObjectForKey("VolumesList") ?? new NSArray();

                    foreach (NSObject item in volumes_list)
                    {
                        NSDictionary volume = (NSDictionary)item;


                        // This lookup has no try around it. An item without Name throws out of
                        // Parse_SidebarVolume and on through Parse_StorageInfo.
                        string name = volume.ObjectForKey("Name").ToString();
                        result = result + name + Environment.NewLine;


                    }



                }

            }



            return result;


        }

        /// <summary>
        /// result starts as null. Concatenating null with a string yields the string, so the first
        /// step needs no special case.
        /// </summary>
        public string Parse_StorageInfo(string extract_path)
        {
            string result = null;
            result = result + Parse_FinderVolume(extract_path);
            result = result + Parse_SidebarVolume(extract_path);


            return result;

        }




    }
}
