/*
 * Runs one plist report at a time against an extracted folder and shows its text in the read-only
 * result box. Browse fills the path box from a folder dialog; each report button passes that box's
 * text to one parser method through Show_Report, which writes either the returned text or the
 * button's caption with the exception message. Only the path box and the last result carry over
 * between clicks.
 */
using System;
using System.Windows.Forms;
using PlistForensicsAnalyzer_Winform.Module.ToolBox;

namespace PlistForensicsAnalyzer_Winform
{
    /// <summary>
    /// Takes the extracted folder and shows the report of whichever button is clicked.
    /// </summary>
    public partial class MainWindow : Form
    {
        /// <summary>
        /// InitializeComponent creates the controls and hooks every button's Click handler, so it
        /// must run before any report can be clicked.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }

        private void button_Browse_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog after it closes; on Cancel the path box keeps
            // its old text.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    textBox_ExtractPath.Text = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Many parsers throw on missing or malformed input, so the failure is shown in the result
        /// box under the button's caption and the window stays open.
        /// </summary>
        private void Show_Report(object sender, Func<string, string> parse)
        {
            try
            {
                // The path goes to the parser exactly as typed, even when empty; what an absent
                // folder yields is up to each parser.
                richTextBox_Result.Text = parse(textBox_ExtractPath.Text);
            }
            catch (Exception ex)
            {
                // The caption heads the message, e.g. "Accessed Contents failed: " followed by the
                // exception text.
                richTextBox_Result.Text = ((Button)sender).Text + " failed: " + ex.Message;
            }
        }

        private void button_Identification_Click(object sender, EventArgs e)
        {
            // A fresh parser object is built per click and its method passed as the delegate.
            Show_Report(sender, new Identification_Info().Parse_Identification);
        }

        private void button_Application_Click(object sender, EventArgs e)
        {
            Show_Report(sender, new Application_Info().Parse_Application_Info);
        }

        private void button_Network_Click(object sender, EventArgs e)
        {
            Show_Report(sender, new Network_Info().Parse_NetworkInfo);
        }

        private void button_Backup_Click(object sender, EventArgs e)
        {
            Show_Report(sender, new Backup_Info().Parse_Timemachine);
        }

        private void button_AccessedContents_Click(object sender, EventArgs e)
        {
            Show_Report(sender, new Accessed_Contents().Parse_RecentDocs);
        }

        private void button_Environment_Click(object sender, EventArgs e)
        {
            Show_Report(sender, new Environment_Info().Parse_EnvironmentInfo);
        }

        private void button_WebBrowser_Click(object sender, EventArgs e)
        {
            Show_Report(sender, new Builtin_Web().Parse_WebBrowser);
        }

        private void button_Search_Click(object sender, EventArgs e)
        {
            Show_Report(sender, new Builtin_Search().Parse_Search);
        }

        private void button_AppStore_Click(object sender, EventArgs e)
        {
            Show_Report(sender, new Builtin_Appstore().Parse_Appstore);
        }

        private void button_ConnectedStorage_Click(object sender, EventArgs e)
        {
            Show_Report(sender, new Connected_Storage().Parse_StorageInfo);
        }

        private void button_ConnectedDevice_Click(object sender, EventArgs e)
        {
            Show_Report(sender, new Connected_Device().Parse_ConnectedDevice);
        }

        private void button_Services_Click(object sender, EventArgs e)
        {
            Show_Report(sender, new Artifact().Parse_ServiceList);
        }

        private void button_Drivers_Click(object sender, EventArgs e)
        {
            Show_Report(sender, new Artifact().Parse_DriverList);
        }
    }
}
