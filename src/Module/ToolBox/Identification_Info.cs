/*
 * Collects the OS version, last-login details and per-user account records from an extracted macOS
 * tree into one text report. Parse_Identification joins the system version, login window and
 * account sections, with a blank line between each. The account section reads one plist per user
 * name from Common_Functions.Find_User, in the local directory-services users folder. Missing
 * system plists give a "not exist" line. The login window section returns whatever it has built so
 * far when a lookup fails.
 */
using System;
using System.Collections.Generic;
using Claunia.PropertyList;
using Delimon.Win32.IO;

namespace PlistForensicsAnalyzer_Winform.Module.ToolBox
{
    class Identification_Info
    {
        Common_Functions common_fn = new Common_Functions();
        /// <summary>
        /// Reads four fixed keys from SystemVersion.plist and joins them with \n. Any missing key
        /// throws, because this block has no try.
        /// </summary>
        string Parse_SystemVersion(string extract_path)
        {
            string result = null;
            string os_version = "\\System\\Library\\CoreServices\\SystemVersion.plist";

            if (new FileInfo(extract_path + os_version).Exists)
            {

                var root = (NSDictionary)PropertyListParser.Parse(extract_path + os_version);
                var Product_Build_Version = root.ObjectForKey("ProductBuildVersion").ToString();
                var Product_Copyright = root.ObjectForKey("ProductCopyright").ToString();
                var Product_Name = root.ObjectForKey("ProductName").ToString();
                var Product_Version = root.ObjectForKey("ProductVersion").ToString();

                // No newline follows the last field; Parse_Identification adds the separation
                // after it.
                result = "--- OS Information ---" +
                    "\nProductBuildVersion : " + Product_Build_Version +
                    "\nProductCopyright : " + Product_Copyright +
                    "\nProductName : " + Product_Name +
                    "\nProductVersion : " + Product_Version;
            }
            else
            {
                return "SystemVersion.plist not exist";
            }


            return result;
        }


        /// <summary>
        /// Returns the user section as far as the first failing lookup, because the catch returns
        /// result as it stands.
        /// </summary>
        string Parse_UserAccount(string extract_path)
        {
            string result = null;
            string UserAccount = "\\Library\\Preferences\\com.apple.loginwindow.plist"; // 계정 정보

            if (new FileInfo(extract_path + UserAccount).Exists)
            {

                var root = (NSDictionary)PropertyListParser.Parse(extract_path + UserAccount);
                try
                {

                    // The header is set inside the try, so a file whose first key is missing still
                    // returns the header.
                    result = "--- User Information ---" + Environment.NewLine;

                    var LastLoginUser = root.ObjectForKey("lastUserName").ToString();
                    result = result + "Last Login User : " + LastLoginUser + Environment.NewLine;

                    var User_Action = root.ObjectForKey("lastUser").ToString();
                    result = result + "Last User Action : " + User_Action + Environment.NewLine;

                    // The cast needs lastLoginPanic to be an NSNumber. A missing key or a value of
                    // another type throws into the catch. The login time line is then left out,
                    // while the two user lines stay.
                    double cocoaTimeStamp = ((NSNumber)root.ObjectForKey("lastLoginPanic")).ToDouble();
                    // lastLoginPanic is taken as seconds since 2001-01-01 UTC, the Cocoa epoch;
                    // for example 600000000 gives 2020-01-06 10:40:00.
                    DateTime LastLoginTime = new DateTime(2001, 1, 1, 0, 0, 0);  //cocoa time
                    LastLoginTime = LastLoginTime.AddSeconds(cocoaTimeStamp);
                    // The date parts are printed without zero padding, between Korean labels for
                    // year, month, day, hour, minute and second. The value stays in UTC and is not
                    // converted to local time.
                    result = result + "Last Login Time : " + LastLoginTime.Year + "년 " + LastLoginTime.Month + "월 " + LastLoginTime.Day + "일 " + LastLoginTime.Hour + "시 " + LastLoginTime.Minute + "분 " + LastLoginTime.Second + "초(GMT+00:00)" + Environment.NewLine;

                }
                catch
                {
                    return result;
                }

            }
            else
            {
                return "com.apple.loginwindow.plist not exist";
            }


            return result;
        }

        /// <summary>
        /// Builds one record for each user whose account plist exists. Users without one add
        /// nothing, and result stays null if no user has one.
        /// </summary>
        string Parse_PrivateUser(string extract_path)
        {

            string result = null;
            List<string> user_lists;

            user_lists = common_fn.Find_User(extract_path);

            foreach (string user in user_lists)
            {
                string PrivateUser = "\\private\\var\\db\\dslocal\\nodes\\Default\\users\\" + user + ".plist"; // 계정 정보

                if (new FileInfo(extract_path + PrivateUser).Exists)
                {


                    var root = (NSDictionary)PropertyListParser.Parse(extract_path + PrivateUser);
                    var name = (NSArray)root.ObjectForKey("name");
                    result = result + "User Account : " + Environment.NewLine;
                    // name, hint and home are arrays of strings, and each element is printed on
                    // its own line. The typed foreach casts every element to NSString, so a
                    // missing array or a non-string element throws out of the method.
                    foreach (NSString name_item in name)
                    {


                        result = result + name_item + Environment.NewLine;


                    }

                    var hint = (NSArray)root.ObjectForKey("hint");
                    result = result + "Password Hint :" + Environment.NewLine;
                    foreach (NSString hint_item in hint)
                    {

                        result = result + hint_item + Environment.NewLine;


                    }


                    var home = (NSArray)root.ObjectForKey("home");
                    result = result + "Home Directory : " + Environment.NewLine;
                    foreach (NSString home_item in home)
                    {

                        result = result + home_item + Environment.NewLine;


                    }

                }


            }
            return result;

        }
        /// <summary>
        /// The first two sections each get two newlines, which leaves a blank line. A null section
        /// concatenates as empty.
        /// </summary>
        public string Parse_Identification(string extract_path)
        {
            string result = null;
            result = result + Parse_SystemVersion(extract_path) + Environment.NewLine + Environment.NewLine;
            result = result + Parse_UserAccount(extract_path) + Environment.NewLine + Environment.NewLine;
            result = result + Parse_PrivateUser(extract_path);
            return result;

        }




    }
}
