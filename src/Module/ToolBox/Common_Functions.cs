/*
 * Shared helpers: UTF-8 encoding of a string, and discovery of user folder names under an
 * extracted volume's Users directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Claunia.PropertyList;
using PlistForensicsAnalyzer_Winform.Properties;
using System.Security.Cryptography;
using System.Data.SQLite;




using Microsoft.Win32;
using Delimon.Win32.IO;


namespace PlistForensicsAnalyzer_Winform.Module.ToolBox
{
    class Common_Functions
    {
        public byte[] StringToByte(string str)
        {

            return Encoding.UTF8.GetBytes(str);

        }


        /// <summary>
        /// Returns the last backslash-separated segment of every subdirectory of
        /// extract_path\Users, with no filtering, so any folder there counts as a user. The listing
        /// is not wrapped in a try, so callers receive any exception it throws.
        /// </summary>
        public List<string> Find_User(string extract_path)
        {


            string _user_path = "\\Users";
            List<string> _user_Dir_list = new List<string>();


            string[] _user_Dirs = Directory.GetDirectories(extract_path + _user_path);

            foreach (var dirs in _user_Dirs)
            {
                var split = dirs.Split('\\');
                string sliced = split.Last();

                _user_Dir_list.Add(sliced);
            }




            return _user_Dir_list;

        }



    }





}
