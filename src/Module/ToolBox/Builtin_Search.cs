/*
 * Reports Spotlight shortcuts from each user's Application Support com.apple.spotlight.Shortcuts
 * plist: every typed search term, the result chosen for it, when it was last used, and the
 * result's location.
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
    class Builtin_Search
    {
        private Common_Functions common_fn = new Common_Functions();


        /// <summary>
        /// The root dictionary is keyed by search term, and each value is a dictionary holding
        /// DISPLAY_NAME, LAST_USED and URL. All three are read before anything is appended, so the
        /// output for each key is all or nothing. Nothing here catches errors, so a non-dictionary
        /// value or a failing lookup ends the call with an exception and discards the text built so
        /// far.
        /// </summary>
        string Parse_Spotlight(string extract_path)
        {
            string result = null;

            result += "--- Spotlight Shortcuts ---\n";

            List<string> result_user = common_fn.Find_User(extract_path);

            foreach (string item_user in result_user)
            {
                string internal_path = "\\Users\\" + item_user + "\\Library\\Application Support\\com.apple.spotlight.Shortcuts";

                if (new FileInfo(extract_path + internal_path).Exists)
                {
                    NSDictionary resultDic = (NSDictionary)PropertyListParser.Parse(extract_path + internal_path);



                    foreach (string resultDic_Keys in resultDic.Keys)
                    {


                        NSDictionary resultDic_Keys_Values = (NSDictionary)resultDic.ObjectForKey(resultDic_Keys);

                        string displayname = resultDic_Keys_Values.ObjectForKey("DISPLAY_NAME").ToString();
                        string lastUsedTime = resultDic_Keys_Values.ObjectForKey("LAST_USED").ToString();
                        string URL = resultDic_Keys_Values.ObjectForKey("URL").ToString();

                        result += "Searched Keyword : " + resultDic_Keys + System.Environment.NewLine;
                        result += "Searched Result : " + displayname + System.Environment.NewLine;
                        result += "Last Searched Date : " + lastUsedTime + System.Environment.NewLine;
                        result += "Result Location : " + URL + System.Environment.NewLine;
                        result += System.Environment.NewLine;



                    }







                }

            }





            return result;
        }



        /// <summary>
        /// Public entry that returns the Spotlight section alone.
        /// </summary>
        public string Parse_Search(string extract_path)
        {
            string result = null;


            result += Parse_Spotlight(extract_path);











            return result;
        }



    }
   

}
