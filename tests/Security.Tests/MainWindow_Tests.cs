/*
 * Each test opens a real MainWindow through one helper that looks controls up by their designer
 * Name, so renaming a control breaks these tests. One test checks a normal report; the other
 * checks that a throwing parser leaves the window open with a failure message.
 */
using System.Windows.Forms;
using Claunia.PropertyList;
using PlistForensicsAnalyzer_Winform;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Drives the window as an examiner does: types the folder, clicks a report and reads the box.
    /// </summary>
    public class MainWindow_Tests
    {
        static string Click(string extract_path, string button_name)
        {
            using (MainWindow window = new MainWindow())
            {
                // Show makes the button visible; PerformClick raises Click only for a control that
                // can be selected, which a hidden one cannot.
                window.Show();
                window.Controls.Find("textBox_ExtractPath", true)[0].Text = extract_path;
                ((Button)window.Controls.Find(button_name, true)[0]).PerformClick();
                // Checked after the click, so a handler that closed the window fails here.
                Assert.True(window.Visible);
                return window.Controls.Find("richTextBox_Result", true)[0].Text;
            }
        }

        [Fact]
        public void Identification_shows_the_os_lines()
        {
            using (Volume volume = new Volume("alice"))
            {
                volume.Write("System/Library/CoreServices/SystemVersion.plist", new NSDictionary
                {
                    { "ProductBuildVersion", "19H15" },
                    { "ProductCopyright", "1983-2020 Apple Inc." },
                    { "ProductName", "Mac OS X" },
                    { "ProductVersion", "10.15.7" },
                });

                string text = Click(volume.Root, "button_Identification");

                Assert.Contains("--- OS Information ---\nProductBuildVersion : 19H15\nProductCopyright : 1983-2020 Apple Inc.\nProductName : Mac OS X\nProductVersion : 10.15.7", text);
            }
        }

        [Fact]
        public void A_report_that_throws_shows_its_failure_and_the_window_stays_open()
        {
            // A volume with no users makes the Accessed Contents parser throw, which must surface
            // as a failed message.
            using (Volume volume = new Volume())
            {
                string text = Click(volume.Root, "button_AccessedContents");

                Assert.StartsWith("Accessed Contents failed: ", text);
            }
        }
    }
}
