/*
 * Reports installed packages and recently launched applications from an extracted macOS volume.
 * Parse_Application_Info, the only public method, joins three sections: entries from
 * Library\Receipts\InstallHistory.plist, per-package receipt plists under private\var\db\receipts,
 * and strings from each user's RecentApplications shared-file-list archives. Every section reads
 * property lists through Claunia.PropertyList and builds its text by string concatenation. User
 * names come from Common_Functions.Find_User.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Claunia.PropertyList;
using PlistForensicsAnalyzer_Winform.Properties;
using System.Security.Cryptography;
using System.Data.SQLite;






using Microsoft.Win32;
using Delimon.Win32.IO;
using PlistForensicsAnalyzer_Winform.Module.ToolBox;

namespace PlistForensicsAnalyzer_Winform.Module.ToolBox
{
    class Application_Info
    {
        private Common_Functions common_fn = new Common_Functions();
        /// <summary>
        /// Treats every file in the receipts folder as a dictionary plist and prints four fields
        /// from it. All four lookups run before anything is appended, so a receipt that fails the
        /// cast or any lookup adds no lines; the empty catch then moves to the next file.
        /// </summary>
        string Parse_Install_Receipts(string extract_path)
        {
            string result = null;

            result += "--- Install Application Info ---\n";





            string extract_path_receipts = "\\private\\var\\db\\receipts";

            // This listing sits outside any try, so if it throws, the exception leaves the method.
            string[] files_receipts = Directory.GetFiles(extract_path + extract_path_receipts);

            foreach (string file in files_receipts)
            {
                if (new FileInfo(file).Exists)
                {
                    try
                    {
                        NSDictionary obj_InstallHistory_plist = (NSDictionary)PropertyListParser.Parse(file);


                        string Package_Name = obj_InstallHistory_plist.ObjectForKey("PackageFileName").ToString();
                        string Package_Version = obj_InstallHistory_plist.ObjectForKey("PackageVersion").ToString();
                        string Package_Identifier = obj_InstallHistory_plist.ObjectForKey("PackageIdentifier").ToString();
                        string Install_Date = obj_InstallHistory_plist.ObjectForKey("InstallDate").ToString();




                        result += "Package File Name : " + Package_Name + System.Environment.NewLine;
                        result += "Package Version : " + Package_Version + System.Environment.NewLine;
                        result += "Package Identifier : " + Package_Identifier + System.Environment.NewLine;
                        result += "Installed Date : " + Install_Date + System.Environment.NewLine;
                        result += System.Environment.NewLine;
                    }
                    catch
                    {

                    }
                }



            }
            return result;

        }





        /// <summary>
        /// Reads InstallHistory.plist as an array of dictionaries and prints name, date and version
        /// for each entry. If the file is absent, the method returns only a short message, without
        /// the section header.
        /// </summary>
        private string Parse_InstallHistory(string extract_path)
        {
            string result = null;

            result += "--- Install Application Info ---\n";




            string extract_path_InstallHistory_plist = "\\Library\\Receipts\\InstallHistory.plist";


            if (new FileInfo(extract_path + extract_path_InstallHistory_plist).Exists == false)
            {
                return "InstallHistory not exist";
            }


            NSArray arr_InstallHistory_plist = (NSArray)PropertyListParser.Parse(extract_path + extract_path_InstallHistory_plist);

            foreach (var itemset in arr_InstallHistory_plist)
            {

                // This cast is outside the try, so an array element that is not a dictionary ends
                // the whole method with an exception.
                NSDictionary obj_InstallHistory_plist = (NSDictionary)itemset;

                // Lines are appended one at a time. An entry whose third lookup fails still leaves
                // its name and date in the result before the catch skips the rest of it.
                try
                {

                    result += "Package Name : " + obj_InstallHistory_plist.ObjectForKey("displayName").ToString() + System.Environment.NewLine;
                    result += "Install Date : " + obj_InstallHistory_plist.ObjectForKey("date").ToString() + System.Environment.NewLine;
                    result += "Package Version : " + obj_InstallHistory_plist.ObjectForKey("displayVersion").ToString() + System.Environment.NewLine;
                    result += System.Environment.NewLine;
                }
                catch
                {

                }
            }

            return result;
        }


        /// <summary>
        /// Mirrors Accessed_Contents.Parse_RecentDoc with the RecentApplications archives. Every
        /// user's .sfl file is read first under a per-user label, then every user's .sfl2 file with
        /// no label, keeping only the NSString entries of $objects.
        /// </summary>
        string Parse_Executed_App(string extract_path)
        {
            string result = null;

            result += "--- Executed Application Info ---\n";

            List<string> result_user = common_fn.Find_User(extract_path);

            foreach (string item_user in result_user)
            {
                

                result += item_user + "'s Recent Applications : ";

                string internal_path = "\\Users\\" + item_user + "\\Library\\Application Support\\com.apple.sharedfilelist\\com.apple.LSSharedFileList.RecentApplications.sfl";

                if (new FileInfo(extract_path + internal_path).Exists)
                {
                    foreach (var items in (NSArray)((NSDictionary)PropertyListParser.Parse(extract_path + internal_path)).ObjectForKey("$objects"))
                    {
                        if (items.GetType().Name == "NSString")
                        {
                            result += items.ToString() + System.Environment.NewLine;
                        }

                    }
                }
            }

            foreach (string item_user in result_user)
            {
                string internal_path = "\\Users\\" + item_user + "\\Library\\Application Support\\com.apple.sharedfilelist\\com.apple.LSSharedFileList.RecentApplications.sfl2";
                if (new FileInfo(extract_path + internal_path).Exists)
                {
                    foreach (var items in (NSArray)((NSDictionary)PropertyListParser.Parse(extract_path + internal_path)).ObjectForKey("$objects"))
                    {
                        if (items.GetType().Name == "NSString")
                        {
                            result += items.ToString() + System.Environment.NewLine;
                        }

                    }
                }
            }

            return result;
        }





        /// <summary>
        /// Section order is install history, receipts, then executed apps, each followed by a line
        /// break.
        /// </summary>
        public string Parse_Application_Info(string extract_path)
        {

            string result = null;

           
            result += Parse_InstallHistory(extract_path);

            result += System.Environment.NewLine;

            result += Parse_Install_Receipts(extract_path);

            result += System.Environment.NewLine;

            result += Parse_Executed_App(extract_path);

            result += System.Environment.NewLine;

            return result;





        }



    }
}
