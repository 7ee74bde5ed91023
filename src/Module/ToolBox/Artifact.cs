/*
 * Lists startup service definitions and kernel extension bundles found in the extracted system
 * folders, returning names only without reading file contents. Each public method builds its own
 * string. Each one catches listing errors and puts a single failure marker line in place of the
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    class Artifact
    {
        private Common_Functions common_fn = new Common_Functions();


        /// <summary>
        /// Collects file names from System\Library\LaunchDaemons and LaunchAgents in separate try
        /// blocks, so a failure in one folder does not stop the other. The output uses "\n"
        /// separators: a header, one name per line, then the second header and its names.
        /// </summary>
        public string Parse_ServiceList(string extract_path)
        {
            string result = null;


            
            
            string _daemon_path = "\\System\\Library\\LaunchDaemons";
            string _agent_path = "\\System\\Library\\LaunchAgents";




            List<string> _daemon_Files_list = new List<string>();
            List<string> _agent_Files_list = new List<string>();


            

                try
                {
                    string[] _daemon_Files = Directory.GetFiles(extract_path + _daemon_path);

                    foreach (string file in _daemon_Files)
                    {
                        _daemon_Files_list.Add(Path.GetFileName(file));


                    }


                }
                catch (Exception e)
                {
                    // The marker is appended after any names already collected, so the list can
                    // mix real names with it.
                    _daemon_Files_list.Add("Failed to get file");
                }



            try
            {
                string[] _agent_Files = Directory.GetFiles(extract_path + _agent_path);


                foreach (string file in _agent_Files)
                {
                    _agent_Files_list.Add(Path.GetFileName(file));


                }


            }
            catch (Exception e)
            {

                _agent_Files_list.Add("Failed to get file");
            }






            result = "System/Library/LaunchDaemons : ";

            foreach (string item in _daemon_Files_list)
            {
                result += "\n" + item;

            }

            result += "\nSystem/Library/LaunchAgents : ";

            foreach (string item in _agent_Files_list)
            {
                result += "\n" + item;

            }


            return result;

        }



        /// <summary>
        /// Each entry in System\Library\Extensions is read as a directory, and its name is the last
        /// backslash-separated segment of its path. If the folder lists nothing, nothing is
        /// appended and the method returns null rather than an empty string.
        /// </summary>
        public string Parse_DriverList(string extract_path)
        {
            string result = null;

            string _kext_path = "\\System\\Library\\Extensions";

            List<string> _kext_Files_list = new List<string>();


            try
            {
                string[] _kext_Dirs = Directory.GetDirectories(extract_path + _kext_path);

                foreach (var dirs in _kext_Dirs)
                {
                    var split = dirs.Split('\\');
                    string sliced = split.Last();

                    _kext_Files_list.Add(sliced);

                }
            }
            catch (Exception e)
            {

                _kext_Files_list.Add("Failed to get kext list");

            }

            foreach (string item in _kext_Files_list)
            {
                result += item + System.Environment.NewLine;
            }

            return result;
        }



    }


}
