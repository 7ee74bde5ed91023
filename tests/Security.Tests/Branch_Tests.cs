/*
 * Checks what the reports do on awkward input: absent files, a volume without users, entries
 * lacking a key, a binary plist, and bookmark files outside the expected container. Each test
 * builds a throwaway Volume, writes only the plists it needs and calls the parser methods
 * directly. It matches exact report text, so any change in labels or line endings shows up.
 */
using System;
using System.IO;
using Claunia.PropertyList;
using PlistForensicsAnalyzer_Winform.Module.ToolBox;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The branches and error paths that the reports rest on.
    /// </summary>
    public class Branch_Tests
    {
        /// <summary>
        /// Most report lines end in Environment.NewLine; the Services report uses a bare \n and is
        /// matched with that literally.
        /// </summary>
        static readonly string NL = Environment.NewLine;

        [Fact]
        public void An_absent_file_gives_the_parsers_own_not_exist_text()
        {
            // No plist file is written, so each parser meets only absent inputs.
            using (Volume volume = new Volume("alice"))
            {
                Directory.CreateDirectory(Path.Combine(volume.Root, "private/var/db/receipts"));

                // Identification leaves a blank line between its two absent-file messages;
                // StartsWith leaves the rest of that report unchecked.
                Assert.StartsWith("SystemVersion.plist not exist" + NL + NL + "com.apple.loginwindow.plist not exist", new Identification_Info().Parse_Identification(volume.Root));
                Assert.StartsWith("InstallHistory not exist" + NL, new Application_Info().Parse_Application_Info(volume.Root));
                // Network is compared whole: three messages, one per line, and nothing after the
                // last.
                Assert.Equal("NetworkInterfaces.plist not exist" + NL + "preferences.plist not exist" + NL + "com.apple.airport.preferences.plist not exist",
                    new Network_Info().Parse_NetworkInfo(volume.Root));
                Assert.Equal("com.apple.TimeMachine.plist not exist", new Backup_Info().Parse_Timemachine(volume.Root));
                // The same .GlobalPreferences.plist message is expected on two lines in a row.
                Assert.StartsWith(".GlobalPreferences.plist not exist" + NL + ".GlobalPreferences.plist not exist" + NL, new Environment_Info().Parse_EnvironmentInfo(volume.Root));
                Assert.StartsWith("com.apple.Bluetooth.plist not exist" + NL + "org.cups.printers.plist not exist" + NL, new Connected_Device().Parse_ConnectedDevice(volume.Root));
                // Services still prints a header for each folder when its listing fails, and its
                // lines are joined with a bare \n.
                Assert.Equal("System/Library/LaunchDaemons : \nFailed to get file\nSystem/Library/LaunchAgents : \nFailed to get file", new Artifact().Parse_ServiceList(volume.Root));
                Assert.Equal("Failed to get kext list" + NL, new Artifact().Parse_DriverList(volume.Root));
            }
        }

        [Fact]
        public void A_volume_without_users_makes_find_user_throw()
        {
            using (Volume volume = new Volume())
            {
                // With no users the search report fails while looking for them, and the exception
                // is expected to escape as DirectoryNotFoundException rather than become report
                // text.
                Assert.Throws<DirectoryNotFoundException>(() => new Builtin_Search().Parse_Search(volume.Root));
            }
        }

        [Fact]
        public void An_entry_missing_a_key_is_passed_over_and_the_others_are_reported()
        {
            // Two users let one file be partial for alice and complete for bob, so a gap in one
            // user's file must not hide the other's.
            using (Volume volume = new Volume("alice", "bob"))
            {
                // The bridge interface has no IOMACAddress; it is still reported, with an empty
                // Mac Address value.
                volume.Write("Library/Preferences/SystemConfiguration/NetworkInterfaces.plist", new NSDictionary
                {
                    { "Interfaces", Volume.Array(new NSDictionary { { "BSD Name", "bridge0" }, { "IOPathMatch", "IOService:/bridge0" }, { "SCNetworkInterfaceType", "Bridge" } }) },
                });
                // The service has a name but no IPv4 dictionary, so its Device Config Type prints
                // empty.
                volume.Write("Library/Preferences/SystemConfiguration/preferences.plist", new NSDictionary
                {
                    { "NetworkServices", new NSDictionary { { "A", new NSDictionary { { "UserDefinedName", "VPN" } } } } },
                });
                volume.Write("Users/alice/Library/Preferences/org.cups.PrintingPrefs.plist", new NSDictionary { { "UseLastPrinter", true } });
                volume.Write("Users/bob/Library/Preferences/org.cups.PrintingPrefs.plist", new NSDictionary
                {
                    { "LastUsedPrinters", Volume.Array(new NSDictionary { { "PrinterID", "Office_Laser" }, { "Network", "192.0.2.1" } }) },
                });
                volume.Write("Users/alice/Library/Preferences/com.apple.finder.plist", new NSDictionary { { "ShowPathbar", true } });
                volume.Write("Users/bob/Library/Preferences/com.apple.finder.plist", new NSDictionary
                {
                    { "FXDesktopVolumePositions", new NSDictionary { { "Backup Disk", new NSDictionary() } } },
                });
                // wifi.ssid.1 has no LastConnected and is left out whole, while Home is listed.
                volume.Write("Library/Preferences/SystemConfiguration/com.apple.airport.preferences.plist", new NSDictionary
                {
                    { "KnownNetworks", new NSDictionary
                        {
                            { "wifi.ssid.1", new NSDictionary { { "SSIDString", "Never Joined" } } },
                            { "wifi.ssid.2", new NSDictionary { { "SSIDString", "Home" }, { "LastConnected", new DateTime(2020, 1, 1) } } },
                        } },
                });
                // The device without LastNameUpdate is dropped, so the report starts with
                // Keyboard.
                volume.Write("Library/Preferences/com.apple.Bluetooth.plist", new NSDictionary
                {
                    { "DeviceCache", new NSDictionary
                        {
                            { "00-00", new NSDictionary { { "Name", "Unnamed Update" } } },
                            { "00-01", new NSDictionary { { "Name", "Keyboard" }, { "LastNameUpdate", new DateTime(2020, 1, 1) } } },
                        } },
                });
                // The first printer has no device-uri and is left out; the second is reported.
                volume.Write("Library/Preferences/org.cups.printers.plist", Volume.Array(
                    new NSDictionary { { "printer-info", "No URI" }, { "printer-location", "1F" }, { "printer-make-and-model", "Brother" } },
                    new NSDictionary { { "printer-info", "Lab" }, { "printer-location", "3F" }, { "printer-make-and-model", "Canon" }, { "device-uri", "usb://Canon" } }));

                string wifi = new Network_Info().Parse_NetworkInfo(volume.Root);
                string device = new Connected_Device().Parse_ConnectedDevice(volume.Root);
                string storage = new Connected_Storage().Parse_StorageInfo(volume.Root);

                Assert.Contains("IOPathMatch : IOService:/bridge0" + NL + "Mac Address : " + NL, wifi);
                Assert.Contains("Device Name : VPN" + NL + "Device Config Type : " + NL, wifi);
                Assert.Contains("SSID Name : Home" + NL, wifi);
                Assert.DoesNotContain("Never Joined", wifi);
                Assert.StartsWith("Bluetooth Device Name : Keyboard" + NL, device);
                Assert.DoesNotContain("Unnamed Update", device);
                Assert.Contains("Printer Info : Lab" + NL, device);
                Assert.DoesNotContain("No URI", device);
                Assert.Contains("Printer ID : Office_Laser" + NL, device);
                // bob's Finder volumes appear even though alice's file lacks
                // FXDesktopVolumePositions.
                Assert.Contains("bob Finder Volume : " + NL + "Backup Disk" + NL, storage);
            }
        }

        [Fact]
        public void A_binary_bluetooth_plist_is_read_and_left_unchanged()
        {
            using (Volume volume = new Volume("alice"))
            {
                string path = Path.Combine(volume.Root, "Library/Preferences/com.apple.Bluetooth.plist");
                volume.Write("Library/Preferences/com.apple.Bluetooth.plist", new NSDictionary
                {
                    { "DeviceCache", new NSDictionary { { "00-11-22", new NSDictionary { { "Name", "Jörg's Mouse" }, { "LastNameUpdate", new DateTime(2020, 1, 1) } } } } },
                }, binary: true);
                // The raw bytes are read before parsing so the last assert can show the parse
                // leaves the file unchanged.
                byte[] original = File.ReadAllBytes(path);

                string device = new Connected_Device().Parse_ConnectedDevice(volume.Root);

                // The non-ASCII name has to survive the binary read.
                Assert.StartsWith("Bluetooth Device Name : Jörg's Mouse" + NL, device);
                Assert.Equal(original, File.ReadAllBytes(path));
            }
        }

        [Fact]
        public void Only_microsoft_containers_are_read_for_office_documents()
        {
            using (Volume volume = new Volume("alice"))
            {
                string containers = "Users/alice/Library/Containers/";
                // Both containers hold a securebookmarks plist of the same shape; only the
                // com.microsoft one may be read, so the Notes key must not appear.
                volume.Write(containers + "com.apple.Notes/Data/Library/Preferences/com.apple.Notes.securebookmarks.plist",
                    new NSDictionary { { "file:///Users/alice/notes.txt", new byte[] { 1 } } });
                volume.Write(containers + "com.microsoft.Excel/Data/Library/Preferences/com.microsoft.Excel.securebookmarks.plist",
                    new NSDictionary { { "file:///Users/alice/budget.xlsx", new byte[] { 1 } } }, binary: true);

                string text = new Accessed_Contents().Parse_RecentDocs(volume.Root);

                Assert.Contains("file:///Users/alice/budget.xlsx" + NL, text);
                Assert.DoesNotContain("notes.txt", text);
            }
        }
    }
}
