/*
 * Starts the Windows Forms application on a single-threaded apartment thread, enables visual
 * styles and turns off compatible (GDI+) text rendering by default, then runs MainWindow until it
 * closes.
 */
using System;
using System.Windows.Forms;
using Claunia.PropertyList;
using PlistForensicsAnalyzer_Winform.Properties;
using System.Security.Cryptography;
using System.Data.SQLite;




using Microsoft.Win32;
using Delimon.Win32.IO;
using PlistForensicsAnalyzer_Winform.Module.ToolBox;

namespace PlistForensicsAnalyzer_Winform
{
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }

       
    }
    
}
