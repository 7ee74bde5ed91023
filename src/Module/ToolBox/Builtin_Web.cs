/*
 * Extracts Safari history from each user's Library\Safari folder: reading-list bookmarks,
 * downloads, site search forms and recently closed tabs. Parse_WebBrowser, the only public method,
 * concatenates the four sections in that order. Each section follows the same pattern: get user
 * names from Common_Functions.Find_User and append a per-user label. Then it parses one plist if
 * that file exists and walks a named array, with try blocks that skip entries that fail.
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
    class Builtin_Web
    {
        private Common_Functions common_fn = new Common_Functions();
        /// <summary>
        /// Walks two levels of Children: the top-level folders, then their items, printing only
        /// items that carry a ReadingList dictionary. The try wraps the whole inner loop. So a
        /// folder with no Children array, or the first item in a folder without ReadingList data,
        /// ends that folder, and later folders are still tried.
        /// </summary>
        string Parse_WebBrowser_Bookmarks(string extract_path)
        {
            string result = null;

            result += "--- Safari Bookmark ---\n";

            List<string> result_user = common_fn.Find_User(extract_path);

            foreach (string item_user in result_user)
            {
                result += item_user + "'s Safari Bookmarks : " + System.Environment.NewLine;
                string File_Path = "\\Users\\" + item_user + "\\Library\\Safari\\Bookmarks.plist";
                if (new FileInfo(extract_path + File_Path).Exists)
                {
                    // The parse, the top-level Children cast and the per-folder dictionary cast
                    // below are unguarded, so a malformed Bookmarks.plist throws out of the
                    // method.
                    NSDictionary dict_Source = (NSDictionary)PropertyListParser.Parse(extract_path + File_Path);

                    foreach (var items in (NSArray)dict_Source.ObjectForKey("Children"))
                    {

                        NSDictionary resultDic = (NSDictionary)items;
                        try
                        {
                            foreach (var items2 in (NSArray)resultDic.ObjectForKey("Children"))
                            {
                                NSDictionary resultDic2 = (NSDictionary)items2;

                                // All three lookups finish before any append, so a failing item
                                // adds no partial lines.
                                NSDictionary resultDic3 = (NSDictionary)resultDic2.ObjectForKey("ReadingList");
                                string dateadded = resultDic3.ObjectForKey("DateAdded").ToString();
                                string previewText = resultDic3.ObjectForKey("PreviewText").ToString();
                                string URLString = resultDic2.ObjectForKey("URLString").ToString();




                                result += "Bookmark URL : " + URLString + System.Environment.NewLine;
                                result += "Added Date : " + dateadded + System.Environment.NewLine;
                                result += "Preview Text : " + previewText + System.Environment.NewLine;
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
        /// Prints path, source URL and finish date for each dictionary entry in DownloadHistory;
        /// the type-name check skips other entries. A failing lookup is caught, but the lines
        /// appended before it stay, so an entry may appear with only its path.
        /// </summary>
        string Parse_WebBrowser_Downloads(string extract_path)
        {
            string result = null;

            result += "--- Safari Download ---\n";

            List<string> result_user = common_fn.Find_User(extract_path);

            foreach (string item_user in result_user)
            {
                result += item_user + "'s Safari Downloaded File : " + System.Environment.NewLine;
                string File_Path = "\\Users\\" + item_user + "\\Library\\Safari\\Downloads.plist";
                if (new FileInfo(extract_path + File_Path).Exists)
                {
                    NSDictionary dict_Source = (NSDictionary)PropertyListParser.Parse(extract_path + File_Path);

                    foreach (var items in (NSArray)dict_Source.ObjectForKey("DownloadHistory"))
                    {
                        try
                        {
                            if (items.GetType().Name == "NSDictionary")
                            {
                                NSDictionary resultDic = (NSDictionary)items;


                                result += "Download File : " + resultDic.ObjectForKey("DownloadEntryPath").ToString() + System.Environment.NewLine;
                                result += "Download URL : " + resultDic.ObjectForKey("DownloadEntryURL").ToString() + System.Environment.NewLine;
                                result += "Download Finished : " + resultDic.ObjectForKey("DownloadEntryDateFinishedKey").ToString() + System.Environment.NewLine;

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
        /// Reads WebsiteSpecificSearchDescriptions. Under the same Search URL label it prints first
        /// the page URL the search came from, then the form's search URL template, followed by
        /// DateAdded.
        /// </summary>
        string Parse_WebBrowser_Search(string extract_path)
        {
            string result = null;

            result += "--- Safari Search ---\n";

            List<string> result_user = common_fn.Find_User(extract_path);

            foreach (string item_user in result_user)
            {
                result += item_user + "'s Safari Search Keyword : " + System.Environment.NewLine;
                string File_Path = "\\Users\\" + item_user + "\\Library\\Safari\\SearchDescriptions.plist";

                if (new FileInfo(extract_path + File_Path).Exists)
                {
                    NSDictionary dict_Source = (NSDictionary)PropertyListParser.Parse(extract_path + File_Path);

                    foreach (var items in (NSArray)dict_Source.ObjectForKey("WebsiteSpecificSearchDescriptions"))
                    {
                        try
                        {
                            if (items.GetType().Name == "NSDictionary")
                            {



                                NSDictionary resultDic = (NSDictionary)items;

                                result += "Search URL : " + resultDic.ObjectForKey("SourcePageURLString").ToString() + System.Environment.NewLine;
                                result += "Search URL : " + resultDic.ObjectForKey("SearchURLTemplateStringFromForm").ToString() + System.Environment.NewLine;

                                result += "Search Date : " + resultDic.ObjectForKey("DateAdded").ToString() + System.Environment.NewLine;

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
        /// Each element of ClosedTabOrWindowPersistentStates holds a PersistentState dictionary. If
        /// it contains TabStates, it is treated as a window, and every tab's URL and close date are
        /// printed. Otherwise it is treated as a single tab, and LastVisitTime is added when
        /// present.
        /// </summary>
        string Parse_WebBrowser_RecentlyClosedTab(string extract_path)
        {
            string result = null;

            result += "--- Safari Recently Closed Tab ---\n";

            List<string> result_user = common_fn.Find_User(extract_path);

            foreach (string item_user in result_user)
            {
                result += item_user + "'s Recently Closed Tabs : " + System.Environment.NewLine;
                string File_Path = "\\Users\\" + item_user + "\\Library\\Safari\\RecentlyClosedTabs.plist";

                if (new FileInfo(extract_path + File_Path).Exists)
                {
                    NSDictionary dict_Source = (NSDictionary)PropertyListParser.Parse(extract_path + File_Path);

                    foreach (var items in (NSArray)dict_Source.ObjectForKey("ClosedTabOrWindowPersistentStates"))
                    {
                        try
                        {
                            if (items.GetType().Name == "NSDictionary")
                            {
                                NSDictionary resultDic = (NSDictionary)((NSDictionary)items).ObjectForKey("PersistentState");

                                if (resultDic.ContainsKey("TabStates"))
                                {
                                    foreach (var items2 in (NSArray)resultDic.ObjectForKey("TabStates"))
                                    {
                                        NSDictionary resultDic2 = (NSDictionary)items2;
                                        string TabURL = resultDic2.ObjectForKey("TabURL").ToString();
                                        result += "Closed URL : " + TabURL + System.Environment.NewLine;

                                        string DateClosed = resultDic2.ObjectForKey("DateClosed").ToString();
                                        result += "Date Closed : " + DateClosed + System.Environment.NewLine;
                                    }
                                }
                                else
                                {
                                    // If the DateClosed lookup fails, the URL line is already
                                    // printed, and the catch skips the rest of this entry.
                                    result += "Closed URL : " + resultDic.ObjectForKey("TabURL").ToString() + System.Environment.NewLine;
                                    result += "Date Closed : " + resultDic.ObjectForKey("DateClosed").ToString() + System.Environment.NewLine;

                                    if (resultDic.ContainsKey("LastVisitTime"))
                                    {
                                        // LastVisitTime is added as seconds to the fixed reference
                                        // moment built below. For example, 90061 seconds adds one
                                        // day and prints the time part as 1:1:1, because the parts
                                        // are printed without zero padding. No time-zone
                                        // conversion is applied before the GMT label.
                                        double LastVisitTime = ((NSNumber)resultDic.ObjectForKey("LastVisitTime")).ToDouble();

                                        DateTime EpochDate = new DateTime(2001, 1, 1, 0, 0, 0);
                                        EpochDate = EpochDate.AddSeconds(LastVisitTime);


                                        result += "Last Login Time : " + EpochDate.Year + "-" + EpochDate.Month + "-" + EpochDate.Day + " " + EpochDate.Hour + ":" + EpochDate.Minute + ":" + EpochDate.Second + " (GMT+00:00)" + System.Environment.NewLine;

                                    }
                                }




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
        /// No separator is added between sections; each one already ends with a line break, because
        /// every piece appended inside it does.
        /// </summary>
        public string Parse_WebBrowser(string extract_path)
        {
            string result = null;



            result += Parse_WebBrowser_Bookmarks(extract_path);
            result += Parse_WebBrowser_Downloads(extract_path);
            result += Parse_WebBrowser_Search(extract_path);
            result += Parse_WebBrowser_RecentlyClosedTab(extract_path);

            return result;



        }
    }
   

}
