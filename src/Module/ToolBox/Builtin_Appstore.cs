/*
 * Reports App Store automatic updates recorded in each user's updatejournal.plist. Parse_Appstore
 * is the public entry and returns just the update section.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Claunia.PropertyList;
using PlistForensicsAnalyzer_Winform.Properties;
using System.Security.Cryptography;
using System.Data.SQLite;





using Delimon.Win32.IO;
using PlistForensicsAnalyzer_Winform.Module.ToolBox;
namespace PlistForensicsAnalyzer_Winform.Module.ToolBox
{
    class Builtin_Appstore
    {
        private Common_Functions common_fn = new Common_Functions();
        /// <summary>
        /// For every user who has the journal, reads the autoInstalledUpdates array and prints
        /// bundle id, current version and install date for each entry, without a per-user label. No
        /// try surrounds the parse, the casts or the lookups. So one malformed journal or entry
        /// ends the call with an exception, and the text built so far is lost.
        /// </summary>
        string Parse_Update(string extract_path)
        {
            string result = null;

            result += "--- Appstore Update History ---\n";

            List<string> result_user = common_fn.Find_User(extract_path);

            foreach (string item_user in result_user)
            {
                string internal_path = "\\Users\\" + item_user + "\\Library\\Application Support\\App Store\\updatejournal.plist";


                
                if (new FileInfo(extract_path + internal_path).Exists)
                {
                    NSArray arr_autoInstalledUpdates = (NSArray)((NSDictionary)PropertyListParser.Parse(extract_path + internal_path)).ObjectForKey("autoInstalledUpdates");


                    foreach (var itemset in arr_autoInstalledUpdates)
                    {
                        
                            NSDictionary resultDic = (NSDictionary)itemset;
                            string bundlename = resultDic.ObjectForKey("bundle-id").ToString();
                            string currentversion = resultDic.ObjectForKey("current-version").ToString();
                            string installDate = resultDic.ObjectForKey("installDate").ToString();


                            result += "Bundle Name : " + bundlename + System.Environment.NewLine;
                            result += "Current Version : " + currentversion + System.Environment.NewLine;
                            result += "Install Date : " + installDate + System.Environment.NewLine;
                            result += System.Environment.NewLine;
                    }

                }

            }

            return result;
        }



        /// <summary>
        /// Starts from null and appends one section, so the result is exactly that section's text.
        /// </summary>
        public string Parse_Appstore(string extract_path)
        {
           

            string result = null;
            result += Parse_Update(extract_path);
         

            return result;
        }



    }
  


}
