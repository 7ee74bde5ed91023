/*
 * Reports the selected time-zone city, the system locale and each user's login items from an
 * extracted macOS tree. Parse_EnvironmentInfo calls the three readers in that order. The first two
 * each parse the system-wide .GlobalPreferences.plist on their own. The last one walks the users
 * from Common_Functions.Find_User. A missing global plist reduces each of the first two sections
 * to one "not exist" line. A missing per-user login file leaves only that user's heading.
 */
using System;
using System.Collections.Generic;
using Claunia.PropertyList;
using Delimon.Win32.IO;

namespace PlistForensicsAnalyzer_Winform.Module.ToolBox
{
    class Environment_Info
    {
        Common_Functions common_fn = new Common_Functions();

        /// <summary>
        /// Prints the name, longitude and latitude from the selected_city dictionary. No try
        /// surrounds these lookups, so a missing dictionary or key throws out of this method.
        /// </summary>
        string Parse_TimezoneInfo(string extract_path)
        {

            //TimeZone
            string TimeZone_info = "--- Timezone ---\n";
            string tz_Global = "\\Library\\Preferences\\.GlobalPreferences.plist";

            if (new FileInfo(extract_path + tz_Global).Exists)
            {

                NSDictionary root = (NSDictionary)PropertyListParser.Parse(extract_path + tz_Global);
                NSDictionary obj = (NSDictionary)root.ObjectForKey("com.apple.preferences.timezone.selected_city");
                string timezone_name = obj.ObjectForKey("TimeZoneName").ToString();
                // The coordinates are printed through the plist object's ToString, with no
                // reformatting.
                string lon = obj.ObjectForKey("Longitude").ToString();
                string lat = obj.ObjectForKey("Latitude").ToString();

                TimeZone_info = TimeZone_info + "Timzezone Name : " + timezone_name + Environment.NewLine;
                TimeZone_info = TimeZone_info + "Longitude : " + lon + Environment.NewLine;
                TimeZone_info = TimeZone_info + "Latitude : " + lat + Environment.NewLine;



            }
            else
            {
                return ".GlobalPreferences.plist not exist";
            }

            // The trailing newline is added only on success; the early "not exist" return has
            // none.
            TimeZone_info = TimeZone_info + Environment.NewLine;
            return TimeZone_info;


        }

        string Parse_LocaleInfo(string extract_path)
        {
            //Locale Info
            string LanguageInfo = "--- Set Language ---\n";
            string tz_Global = "\\Library\\Preferences\\.GlobalPreferences.plist";

            if (new FileInfo(extract_path + tz_Global).Exists)
            {

                NSDictionary root = (NSDictionary)PropertyListParser.Parse(extract_path + tz_Global);
                // AppleLocale must be present at the root, or ToString on null throws. The value
                // is printed as stored.
                string applocale = root.ObjectForKey("AppleLocale").ToString();


                LanguageInfo = LanguageInfo + applocale + Environment.NewLine;

            }
            else
            {
                return ".GlobalPreferences.plist not exist";
            }



            // This extra newline, together with the one added by Parse_EnvironmentInfo, gives a
            // blank line between sections.
            LanguageInfo = LanguageInfo + Environment.NewLine;
            return LanguageInfo;
        }

        /// <summary>
        /// For each user, lists the Name of each CustomListItems entry under SessionItems. The
        /// catch skips items without Name.
        /// </summary>
        string Parse_LoginItem(string extract_path)
        {
            //Login Item 
            string login_items_info;
            login_items_info = "--- Autostart Items ---\n";
            List<string> user_lists;


            user_lists = common_fn.Find_User(extract_path);



            foreach (string user in user_lists)
            {
                string Login_item_path = "\\Users\\" + user + "\\Library\\Preferences\\com.apple.loginitems.plist";
                // The heading is appended before the existence check, so a user without a login
                // items file still shows an empty heading.
                login_items_info = login_items_info + user + "'s loginitem : " + Environment.NewLine;
                if (new FileInfo(extract_path + Login_item_path).Exists)
                {



                    NSDictionary root = (NSDictionary)PropertyListParser.Parse(extract_path + Login_item_path);
                    // SessionItems and CustomListItems are cast with no fallback. A file that
                    // lacks either one throws out of this method, because the foreach then runs
                    // over null.
                    NSDictionary obj = (NSDictionary)root.ObjectForKey("SessionItems");
                    NSArray obj2 = (NSArray)obj.ObjectForKey("CustomListItems");
                    foreach (NSObject o in obj2)
                    {


                        NSDictionary obj_dict = (NSDictionary)o;
                        try
                        {
                            var obj_value = obj_dict.ObjectForKey("Name").ToString();
                            login_items_info = login_items_info + obj_value + Environment.NewLine;


                        }
                        catch
                        {
                            continue;
                        }
                    }

                }


            }

            return login_items_info;
        }



        /// <summary>
        /// The login item section comes last and gets no trailing newline.
        /// </summary>
        public string Parse_EnvironmentInfo(string extract_path)
        {
            string result = null;
            result = result + Parse_TimezoneInfo(extract_path) + Environment.NewLine;
            result = result + Parse_LocaleInfo(extract_path) + Environment.NewLine;
            result = result + Parse_LoginItem(extract_path);

            return result;

        }


    }
}
