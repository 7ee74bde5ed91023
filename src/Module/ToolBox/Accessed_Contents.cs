/*
 * Collects, for each folder under the extracted volume's Users directory, the string entries from
 * macOS shared-file-list archives and the bookmark keys from Microsoft Office sandbox containers,
 * and returns them as one text report. Parse_RecentDocs is the only public method. It calls the
 * three private section builders in a fixed order and joins their text. Each builder gets user
 * names from Common_Functions.Find_User and forms every path by appending a backslash-led relative
 * path to extract_path. File and directory types resolve to Delimon.Win32.IO, except for one
 * explicit System.IO.FileInfo check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Claunia.PropertyList;
using PlistForensicsAnalyzer_Winform.Properties;
using System.Security.Cryptography;
using System.Data.SQLite;


using Delimon.Win32.IO;
using PlistForensicsAnalyzer_Winform.Module.ToolBox;

namespace PlistForensicsAnalyzer_Winform.Module.ToolBox
{
    class Accessed_Contents
    {
        private Common_Functions common_fn = new Common_Functions();



        /// <summary>
        /// Reads every file in a user's ApplicationRecentDocuments folder as a keyed archive. For
        /// each file it appends the file path, then each NSString in the file's $objects table. The
        /// per-user label has no line break, so the first path lands on the same line as the label.
        /// No try surrounds the parse or the casts, so one unreadable file ends the whole call with
        /// an exception.
        /// </summary>
        string Parse_App_RecentDoc(string extract_path)
        {
            string result = null;

            result += "--- User Application Accessed Contents ---\n";

            List<string> result_user = common_fn.Find_User(extract_path);

            foreach (string item_user in result_user)
            {
                result += item_user + "'s Accessed Contents : ";
                
                string internal_path = "\\Users\\" + item_user + "\\Library\\Application Support\\com.apple.sharedfilelist\\com.apple.LSSharedFileList.ApplicationRecentDocuments";

                if (new DirectoryInfo(extract_path + internal_path).Exists)
                {
                    string[] files = Directory.GetFiles(extract_path + internal_path);
                    foreach (string file in files)
                    {
                        if (new FileInfo(file).Exists)
                        {

                            result += file + System.Environment.NewLine;

                            // $objects is the object table of an NSKeyedArchiver archive. Only
                            // entries whose runtime type name is exactly NSString are kept, so
                            // numbers, dictionaries and UID references are skipped.
                            foreach (var items in (NSArray)((NSDictionary)PropertyListParser.Parse(file)).ObjectForKey("$objects"))
                            {
                                if (items.GetType().Name == "NSString")
                                {
                                    result += items.ToString() + System.Environment.NewLine;
                                }
                            }
                        }
                    }

                }
            }
            

            return result;
        }




        /// <summary>
        /// Builds the general section from two formats: the .sfl file for every user first, then
        /// the .sfl2 file for every user. For users A and B the output is label A, A's .sfl
        /// strings, label B, B's .sfl strings, then A's and B's .sfl2 strings with no labels of
        /// their own.
        /// </summary>
        string Parse_RecentDoc(string extract_path)
        {
            string result = null;

            result += "--- Accessed Contents ---\n";

            List<string> result_user = common_fn.Find_User(extract_path);

            foreach (string item_user in result_user)
            {
                result += item_user + "'s Accessed Contents : ";

                string internal_path = "\\Users\\" + item_user + "\\Library\\Application Support\\com.apple.sharedfilelist\\com.apple.LSSharedFileList.RecentDocuments.sfl";

                if (new System.IO.FileInfo(extract_path + internal_path).Exists)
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

            // This second pass over the same users adds no label, so its strings follow whatever
            // the last user of the first pass printed.
            foreach (string item_user in result_user)
            {
                string internal_path = "\\Users\\" + item_user + "\\Library\\Application Support\\com.apple.sharedfilelist\\com.apple.LSSharedFileList.RecentDocuments.sfl2";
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
        /// Keeps the last path segment of each subdirectory whose name contains com.microsoft.
        /// anywhere; for example ...\Containers\com.microsoft.Word yields com.microsoft.Word. A
        /// missing app_path yields an empty list.
        /// </summary>
        private List<string> Find_MS_App(string app_path)
        {
            List<string> result = new List<string>();
            if (new DirectoryInfo(app_path).Exists)
            {
                string[] dir_list = Directory.GetDirectories(app_path);


                foreach (var dirs in dir_list)
                {
                    var split = dirs.Split('\\');
                    string sliced = split.Last();

                    if (sliced.Contains("com.microsoft."))
                    {
                        result.Add(sliced);
                    }
                }
            }
            return result;
        }




        /// <summary>
        /// For each user, checks every Microsoft container for
        /// Data\Library\Preferences\&lt;container&gt;.securebookmarks.plist. Only the top-level
        /// keys of that dictionary are appended, one per line; the values are not read.
        /// </summary>
        string Parse_MSOffice_RecentDoc(string extract_path)
        {
            string result = null;

            result += "--- MS Office Accessed Contents ---\n";

            List<string> result_user = common_fn.Find_User(extract_path);

            foreach (string item_user in result_user)
            {
                result += item_user + "'s MSOffice Recent Documents : ";

                string MSOffice_path = "\\Users\\" + item_user + "\\Library\\Containers";

                List<string> result_MSOffice_App = Find_MS_App(extract_path + MSOffice_path);

                foreach (var result_MSOffice_App_item in result_MSOffice_App)
                {

                    string internal_path = extract_path + MSOffice_path + "\\" + result_MSOffice_App_item + "\\Data\\Library\\Preferences\\" + result_MSOffice_App_item + ".securebookmarks.plist";

                    if (new FileInfo(internal_path).Exists)
                    {
                        // A file that fails to parse or lacks a dictionary root is skipped
                        // silently, and the next container is tried.
                        try
                        {
                            NSDictionary securebookmarks = (NSDictionary)PropertyListParser.Parse(internal_path);




                            foreach (var keys in securebookmarks.Keys)
                            {

                                result += keys + System.Environment.NewLine;
                            }
                        }
                        catch
                        {

                        }
                    }

                }

            }


            return result;
        }



        /// <summary>
        /// Sections come out in this order: general recent documents, per-app documents, Office
        /// bookmarks, each followed by a line break. Starting from null works because C# string
        /// concatenation treats null as empty.
        /// </summary>
        public string Parse_RecentDocs(string extract_path)
        {

            string result = null;


            result += Parse_RecentDoc(extract_path);

            result += System.Environment.NewLine;

            result += Parse_App_RecentDoc(extract_path);

            result += System.Environment.NewLine;

            result += Parse_MSOffice_RecentDoc(extract_path);

            result += System.Environment.NewLine;

            return result;



        }
    }
}
