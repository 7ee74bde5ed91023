/*
 * Builds a small volume per report, writes the plists that report reads (some binary, some XML)
 * and compares the returned text with expected strings. The expectations fix labels, their order,
 * blank lines and which separator each line uses, NL or a bare \n. That makes them the reference
 * for the exact output layout. Dates are matched through NSDate's own string form, except where a
 * report formats raw seconds itself.
 */
using System;
using System.IO;
using System.Text;
using Claunia.PropertyList;
using PlistForensicsAnalyzer_Winform.Module.ToolBox;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// One test per report, through the public method that its window button calls.
    /// </summary>
    public class Report_Tests
    {
        static readonly string NL = Environment.NewLine;
        /// <summary>
        /// Fixed UTC instants; an expected line concatenates the NSDate itself, so the report's
        /// date text must equal NSDate's own string for that value.
        /// </summary>
        static readonly NSDate First_Date = new NSDate(new DateTime(2020, 3, 4, 5, 6, 7, DateTimeKind.Utc));
        static readonly NSDate Second_Date = new NSDate(new DateTime(2021, 8, 9, 10, 11, 12, DateTimeKind.Utc));

        [Fact]
        public void Identification_reports_os_last_login_and_accounts()
        {
            using (Volume volume = new Volume("alice"))
            {
                // Written binary; its OS lines are expected joined with a bare \n, unlike the
                // NL-ended login lines.
                volume.Write("System/Library/CoreServices/SystemVersion.plist", new NSDictionary
                {
                    { "ProductBuildVersion", "19H15" }, { "ProductCopyright", "Apple" },
                    { "ProductName", "Mac OS X" }, { "ProductVersion", "10.15.7" },
                }, binary: true);
                volume.Write("Library/Preferences/com.apple.loginwindow.plist", new NSDictionary
                {
                    { "lastUserName", "alice" }, { "lastUser", "Restart" }, { "lastLoginPanic", 600000000L },
                });
                volume.Write("private/var/db/dslocal/nodes/Default/users/alice.plist", new NSDictionary
                {
                    { "name", Volume.Array("alice") }, { "hint", Volume.Array("cat") }, { "home", Volume.Array("/Users/alice") },
                }, binary: true);

                // Two of the three inputs are binary and one is XML, so the report must read both
                // plist forms.
                string text = new Identification_Info().Parse_Identification(volume.Root);

                Assert.Contains("ProductName : Mac OS X\nProductVersion : 10.15.7", text);
                // lastLoginPanic is a plain number of seconds. 600000000 seconds after 2001-01-01
                // 00:00 UTC is 6944 days, reaching 2020-01-06, plus 38400 seconds, 10:40:00, which
                // is the instant the expected text shows.
                Assert.Contains("Last Login User : alice" + NL + "Last User Action : Restart" + NL +
                    "Last Login Time : 2020년 1월 6일 10시 40분 0초(GMT+00:00)" + NL, text);
                // Each account field is a one-item array, expected as a label line followed by its
                // value line, and this block ends the report.
                Assert.EndsWith("User Account : " + NL + "alice" + NL + "Password Hint :" + NL + "cat" + NL +
                    "Home Directory : " + NL + "/Users/alice" + NL, text);
            }
        }

        [Fact]
        public void Application_reports_install_history_receipts_and_recent_applications()
        {
            using (Volume volume = new Volume("alice"))
            {
                // InstallHistory.plist is an array of dictionaries at its top level.
                volume.Write("Library/Receipts/InstallHistory.plist", Volume.Array(new NSDictionary
                {
                    { "displayName", "Xcode" }, { "date", First_Date }, { "displayVersion", "12.4" },
                }));
                // This receipt is a binary plist under private/var/db/receipts, reported with the
                // Installed Date label where InstallHistory uses Install Date.
                volume.Write("private/var/db/receipts/com.apple.pkg.Safari.plist", new NSDictionary
                {
                    { "PackageFileName", "Safari.pkg" }, { "PackageVersion", "14.0" },
                    { "PackageIdentifier", "com.apple.pkg.Safari" }, { "InstallDate", Second_Date },
                }, binary: true);
                // The archive is built from "$null", 7 and "Terminal.app"; the expected text lists
                // both strings in order and no 7, so only string objects are printed.
                volume.Write("Users/alice/Library/Application Support/com.apple.sharedfilelist/com.apple.LSSharedFileList.RecentApplications.sfl2",
                    Volume.Keyed_Archive("$null", 7L, "Terminal.app"), binary: true);

                string text = new Application_Info().Parse_Application_Info(volume.Root);

                // Each InstallHistory entry is expected as name, date and version lines.
                Assert.Contains("Package Name : Xcode" + NL + "Install Date : " + First_Date + NL + "Package Version : 12.4" + NL, text);
                Assert.Contains("Package File Name : Safari.pkg" + NL + "Package Version : 14.0" + NL +
                    "Package Identifier : com.apple.pkg.Safari" + NL + "Installed Date : " + Second_Date + NL, text);
                // EndsWith makes this user's Recent Applications line, with its blank line after,
                // the last of the report.
                Assert.EndsWith("alice's Recent Applications : $null" + NL + "Terminal.app" + NL + NL, text);
            }
        }

        [Fact]
        public void Network_reports_interfaces_manual_addresses_and_known_networks()
        {
            using (Volume volume = new Volume("alice"))
            {
                // The MAC bytes are expected as two upper-case hex digits each, each followed by a
                // space, so the line ends "FF " before NL.
                volume.Write("Library/Preferences/SystemConfiguration/NetworkInterfaces.plist", new NSDictionary
                {
                    { "Interfaces", Volume.Array(new NSDictionary
                        {
                            { "BSD Name", "en0" }, { "IOPathMatch", "IOService:/en0" }, { "SCNetworkInterfaceType", "Ethernet" },
                            { "IOMACAddress", new byte[] { 0x00, 0x1C, 0x0A, 0xB2, 0x03, 0xFF } },
                        }) },
                }, binary: true);
                // A Manual IPv4 service with two addresses gives one IP Address line per array
                // entry, after its name and config type.
                volume.Write("Library/Preferences/SystemConfiguration/preferences.plist", new NSDictionary
                {
                    { "NetworkServices", new NSDictionary
                        {
                            { "ABCD", new NSDictionary
                                {
                                    { "UserDefinedName", "Ethernet" },
                                    { "IPv4", new NSDictionary { { "ConfigMethod", "Manual" }, { "Addresses", Volume.Array("10.1.2.3", "10.1.2.4") } } },
                                } },
                        } },
                });
                // A known network with both SSIDString and LastConnected, so it is listed.
                volume.Write("Library/Preferences/SystemConfiguration/com.apple.airport.preferences.plist", new NSDictionary
                {
                    { "KnownNetworks", new NSDictionary { { "wifi.ssid.1", new NSDictionary { { "SSIDString", "Office" }, { "LastConnected", First_Date } } } } },
                });

                string text = new Network_Info().Parse_NetworkInfo(volume.Root);

                Assert.Contains("BSD Name : en0" + NL + "Interface Type : Ethernet" + NL + "IOPathMatch : IOService:/en0" + NL +
                    "Mac Address : 00 1C 0A B2 03 FF " + NL, text);
                Assert.Contains("Device Name : Ethernet" + NL + "Device Config Type : Manual" + NL +
                    "IP Address : 10.1.2.3" + NL + "IP Address : 10.1.2.4" + NL, text);
                // EndsWith makes the known networks the last section of the report.
                Assert.EndsWith("SSID Name : Office" + NL + "Last Connected Time : " + First_Date + NL, text);
            }
        }

        [Fact]
        public void Backup_reports_time_machine_destinations()
        {
            // No users are needed; Time Machine settings are read from the system Library.
            using (Volume volume = new Volume())
            {
                // Destinations holds a plain string before the dictionary; the expected text has
                // just one destination, so entries that are not dictionaries are passed over.
                volume.Write("Library/Preferences/com.apple.TimeMachine.plist", new NSDictionary
                {
                    { "LocalizedDiskImageVolumeName", "Time Machine Backups" },
                    { "Destinations", Volume.Array("not a destination", new NSDictionary
                        {
                            { "DestinationID", "5F2A-UUID" }, { "SnapshotDates", Volume.Array(First_Date, Second_Date) },
                            { "BackupAlias", Encoding.ASCII.GetBytes("\0\u0001alias\0/Volumes/TM\0 Disk\0") },
                        }) },
                }, binary: true);

                string text = new Backup_Info().Parse_Timemachine(volume.Root);

                // Compared whole. Snapshot dates follow their label, one per line. From the alias
                // bytes only the text from /Volumes on is expected, with its NUL characters
                // removed, so /Volumes/TM\0 Disk\0 becomes /Volumes/TM Disk.
                Assert.Equal("Logical Volume Name : Time Machine Backups" + NL + "Timemachine UUID : 5F2A-UUID" + NL +
                    "Timemachine Snapshot Date : " + NL + First_Date + NL + Second_Date + NL +
                    "Timemachine Volume : /Volumes/TM Disk" + NL + NL, text);
            }
        }

        [Fact]
        public void Accessed_contents_reports_recent_documents_per_application_and_office()
        {
            using (Volume volume = new Volume("alice"))
            {
                string shared = "Users/alice/Library/Application Support/com.apple.sharedfilelist/";
                // Both RecentDocuments forms are read, the binary .sfl and the XML .sfl2, and
                // their names are expected one per line after the user's label; the 3 in the first
                // archive is not printed.
                volume.Write(shared + "com.apple.LSSharedFileList.RecentDocuments.sfl", Volume.Keyed_Archive("report.pdf", 3L), binary: true);
                volume.Write(shared + "com.apple.LSSharedFileList.RecentDocuments.sfl2", Volume.Keyed_Archive("notes.txt"));
                // Files under ApplicationRecentDocuments are reported by file name, followed by
                // their entries.
                volume.Write(shared + "com.apple.LSSharedFileList.ApplicationRecentDocuments/com.apple.textedit.sfl2", Volume.Keyed_Archive("draft.rtf"), binary: true);
                // For Office, the keys of the securebookmarks plist are the reported documents;
                // the byte values do not appear in the expected text.
                volume.Write("Users/alice/Library/Containers/com.microsoft.Word/Data/Library/Preferences/com.microsoft.Word.securebookmarks.plist",
                    new NSDictionary { { "file:///Users/alice/Documents/plan.docx", new byte[] { 1 } } });

                string text = new Accessed_Contents().Parse_RecentDocs(volume.Root);

                // The heading line ends in a bare \n, and the user's entries follow without a
                // blank line.
                Assert.StartsWith("--- Accessed Contents ---\nalice's Accessed Contents : report.pdf" + NL + "notes.txt" + NL, text);
                Assert.Contains("com.apple.textedit.sfl2" + NL + "draft.rtf" + NL, text);
                Assert.EndsWith("alice's MSOffice Recent Documents : file:///Users/alice/Documents/plan.docx" + NL + NL, text);
            }
        }

        [Fact]
        public void Environment_reports_timezone_locale_and_login_items()
        {
            using (Volume volume = new Volume("alice"))
            {
                // Time zone values sit in a nested dictionary under the selected_city key;
                // AppleLocale sits at the top level of the same file.
                volume.Write("Library/Preferences/.GlobalPreferences.plist", new NSDictionary
                {
                    { "com.apple.preferences.timezone.selected_city", new NSDictionary
                        {
                            { "TimeZoneName", "Asia/Seoul" }, { "Longitude", 126.99 }, { "Latitude", 37.56 },
                        } },
                    { "AppleLocale", "ko_KR" },
                }, binary: true);
                volume.Write("Users/alice/Library/Preferences/com.apple.loginitems.plist", new NSDictionary
                {
                    { "SessionItems", new NSDictionary { { "CustomListItems", Volume.Array(new NSDictionary { { "Name", "Dropbox" } }) } } },
                });

                string text = new Environment_Info().Parse_EnvironmentInfo(volume.Root);

                // Numbers are expected through NSNumber's own string form, so the assert tracks
                // however NSNumber prints 126.99 and 37.56.
                Assert.Contains("Timzezone Name : Asia/Seoul" + NL + "Longitude : " + new NSNumber(126.99) + NL + "Latitude : " + new NSNumber(37.56) + NL, text);
                Assert.Contains("--- Set Language ---\nko_KR" + NL, text);
                // Login items come from the Name of each CustomListItems entry in the user's
                // loginitems plist.
                Assert.EndsWith("--- Autostart Items ---\nalice's loginitem : " + NL + "Dropbox" + NL, text);
            }
        }

        [Fact]
        public void Web_browser_reports_reading_list_downloads_searches_and_closed_tabs()
        {
            using (Volume volume = new Volume("alice"))
            {
                string safari = "Users/alice/Library/Safari/";
                // The reading list is the child folder titled com.apple.ReadingList; each of its
                // items gives URL, added date and preview text.
                volume.Write(safari + "Bookmarks.plist", new NSDictionary
                {
                    { "Children", Volume.Array(new NSDictionary
                        {
                            { "Title", "com.apple.ReadingList" },
                            { "Children", Volume.Array(new NSDictionary
                                {
                                    { "URLString", "https://example.org/read" },
                                    { "ReadingList", new NSDictionary { { "DateAdded", First_Date }, { "PreviewText", "Later" } } },
                                }) },
                        }) },
                }, binary: true);
                volume.Write(safari + "Downloads.plist", new NSDictionary
                {
                    { "DownloadHistory", Volume.Array(new NSDictionary
                        {
                            { "DownloadEntryPath", "~/Downloads/tool.dmg" }, { "DownloadEntryURL", "https://example.org/tool.dmg" },
                            { "DownloadEntryDateFinishedKey", Second_Date },
                        }) },
                });
                // Both the source page and the search template are printed under the same Search
                // URL label.
                volume.Write(safari + "SearchDescriptions.plist", new NSDictionary
                {
                    { "WebsiteSpecificSearchDescriptions", Volume.Array(new NSDictionary
                        {
                            { "SourcePageURLString", "https://example.org/" }, { "SearchURLTemplateStringFromForm", "https://example.org/?q={searchTerms}" },
                            { "DateAdded", First_Date },
                        }) },
                }, binary: true);
                // Closed entries come in two shapes: a window whose PersistentState holds a
                // TabStates array, and a single tab with TabURL directly in PersistentState. Both
                // are expected, in file order.
                volume.Write(safari + "RecentlyClosedTabs.plist", new NSDictionary
                {
                    { "ClosedTabOrWindowPersistentStates", Volume.Array(
                        new NSDictionary { { "PersistentState", new NSDictionary
                            {
                                { "TabStates", Volume.Array(new NSDictionary { { "TabURL", "https://example.org/window" }, { "DateClosed", First_Date } }) },
                            } } },
                        new NSDictionary { { "PersistentState", new NSDictionary
                            {
                                { "TabURL", "https://example.org/tab" }, { "DateClosed", Second_Date }, { "LastVisitTime", 86400.0 },
                            } } }) },
                });

                // Four Safari plists, mixing binary and XML, are all read from the user's
                // Library/Safari folder in one call.
                string text = new Builtin_Web().Parse_WebBrowser(volume.Root);

                Assert.Contains("Bookmark URL : https://example.org/read" + NL + "Added Date : " + First_Date + NL + "Preview Text : Later" + NL, text);
                Assert.Contains("Download File : ~/Downloads/tool.dmg" + NL + "Download URL : https://example.org/tool.dmg" + NL +
                    "Download Finished : " + Second_Date + NL, text);
                Assert.Contains("Search URL : https://example.org/" + NL + "Search URL : https://example.org/?q={searchTerms}" + NL +
                    "Search Date : " + First_Date + NL, text);
                // LastVisitTime is raw seconds: 86400.0 is one day after 2001-01-01 UTC, printed
                // unpadded as 2001-1-2 0:0:0 under the Last Login Time label.
                Assert.EndsWith("Closed URL : https://example.org/window" + NL + "Date Closed : " + First_Date + NL +
                    "Closed URL : https://example.org/tab" + NL + "Date Closed : " + Second_Date + NL +
                    "Last Login Time : 2001-1-2 0:0:0 (GMT+00:00)" + NL, text);
            }
        }

        [Fact]
        public void Search_reports_spotlight_shortcuts()
        {
            using (Volume volume = new Volume("alice"))
            {
                // Each top-level key of the Shortcuts plist is the searched keyword, with its
                // dictionary giving the result name, date and location.
                volume.Write("Users/alice/Library/Application Support/com.apple.spotlight.Shortcuts", new NSDictionary
                {
                    { "term", new NSDictionary { { "DISPLAY_NAME", "Terminal" }, { "LAST_USED", First_Date }, { "URL", "file:///Applications/Utilities/Terminal.app" } } },
                }, binary: true);

                string text = new Builtin_Search().Parse_Search(volume.Root);

                // Compared whole, down to the blank line after the one shortcut.
                Assert.Equal("--- Spotlight Shortcuts ---\nSearched Keyword : term" + NL + "Searched Result : Terminal" + NL +
                    "Last Searched Date : " + First_Date + NL + "Result Location : file:///Applications/Utilities/Terminal.app" + NL + NL, text);
            }
        }

        [Fact]
        public void App_store_reports_automatic_updates()
        {
            using (Volume volume = new Volume("alice"))
            {
                // Each autoInstalledUpdates entry gives bundle id, version and install date.
                volume.Write("Users/alice/Library/Application Support/App Store/updatejournal.plist", new NSDictionary
                {
                    { "autoInstalledUpdates", Volume.Array(new NSDictionary { { "bundle-id", "com.apple.Pages" }, { "current-version", "10.3" }, { "installDate", First_Date } }) },
                });

                string text = new Builtin_Appstore().Parse_Appstore(volume.Root);

                Assert.Equal("--- Appstore Update History ---\nBundle Name : com.apple.Pages" + NL + "Current Version : 10.3" + NL +
                    "Install Date : " + First_Date + NL + NL, text);
            }
        }

        [Fact]
        public void Connected_storage_reports_finder_and_sidebar_volumes()
        {
            using (Volume volume = new Volume("alice"))
            {
                // The volume name is non-ASCII and the file is binary, so the name has to
                // round-trip unchanged; volume names are the keys of FXDesktopVolumePositions.
                volume.Write("Users/alice/Library/Preferences/com.apple.finder.plist", new NSDictionary
                {
                    { "FXDesktopVolumePositions", new NSDictionary { { "USB 디스크", new NSDictionary() } } },
                }, binary: true);
                // Sidebar volumes come from the Name of each VolumesList entry under systemitems.
                volume.Write("Users/alice/Library/Preferences/com.apple.sidebarlists.plist", new NSDictionary
                {
                    { "systemitems", new NSDictionary { { "VolumesList", Volume.Array(new NSDictionary { { "Name", "Macintosh HD" } }) } } },
                });

                string text = new Connected_Storage().Parse_StorageInfo(volume.Root);

                Assert.Equal("--- Finder Volume ---\nalice Finder Volume : " + NL + "USB 디스크" + NL +
                    "--- Sidebar Volume ---\nalice Sidebar Volume : " + NL + "Macintosh HD" + NL, text);
            }
        }

        [Fact]
        public void Connected_device_reports_bluetooth_and_printers()
        {
            using (Volume volume = new Volume("alice"))
            {
                volume.Write("Library/Preferences/com.apple.Bluetooth.plist", new NSDictionary
                {
                    { "DeviceCache", new NSDictionary { { "00-11-22", new NSDictionary { { "Name", "Magic Mouse" }, { "LastNameUpdate", First_Date } } } } },
                });
                // printers.plist is a top-level array of printer dictionaries, here written
                // binary.
                volume.Write("Library/Preferences/org.cups.printers.plist", Volume.Array(new NSDictionary
                {
                    { "printer-info", "Office Laser" }, { "printer-location", "2F" },
                    { "printer-make-and-model", "HP LaserJet" }, { "device-uri", "ipp://printer.local" },
                }), binary: true);
                // The user's PrintingPrefs supplies the second printer section, last used printers
                // with their network.
                volume.Write("Users/alice/Library/Preferences/org.cups.PrintingPrefs.plist", new NSDictionary
                {
                    { "LastUsedPrinters", Volume.Array(new NSDictionary { { "PrinterID", "Office_Laser" }, { "Network", "192.0.2.1" } }) },
                });

                string text = new Connected_Device().Parse_ConnectedDevice(volume.Root);

                // Exact layout: a blank line follows each Bluetooth device. Both printer sections,
                // from the system printers plist and from the user's PrintingPrefs, open with the
                // same Connected Printer heading and end in two blank lines.
                Assert.Equal("Bluetooth Device Name : Magic Mouse" + NL + "Last Name Update Time : " + First_Date + NL + NL +
                    "--- Connected Printer ---" + NL + "Printer Info : Office Laser" + NL + "Location : 2F" + NL + "Model : HP LaserJet" + NL +
                    "Device URI : ipp://printer.local" + NL + NL + NL +
                    "--- Connected Printer ---" + NL + "Printer ID : Office_Laser" + NL + "Connected Network : 192.0.2.1" + NL + NL + NL, text);
            }
        }

        [Fact]
        public void Services_lists_launch_daemons_and_agents()
        {
            using (Volume volume = new Volume())
            {
                // The files' contents don't matter; only their names are listed, so empty
                // dictionaries are enough.
                volume.Write("System/Library/LaunchDaemons/com.apple.sshd.plist", new NSDictionary());
                volume.Write("System/Library/LaunchAgents/com.apple.Finder.plist", new NSDictionary(), binary: true);

                string text = new Artifact().Parse_ServiceList(volume.Root);

                // Folder labels use forward slashes, lines are joined with a bare \n, and nothing
                // follows the last name.
                Assert.Equal("System/Library/LaunchDaemons : \ncom.apple.sshd.plist\nSystem/Library/LaunchAgents : \ncom.apple.Finder.plist", text);
            }
        }

        [Fact]
        public void Drivers_lists_kernel_extension_bundles()
        {
            using (Volume volume = new Volume())
            {
                // A kext is a directory, so a bare folder with the .kext name is enough for it to
                // be listed.
                Directory.CreateDirectory(Path.Combine(volume.Root, "System/Library/Extensions/AppleHDA.kext"));

                string text = new Artifact().Parse_DriverList(volume.Root);

                // Only the bundle name and NL, with no heading.
                Assert.Equal("AppleHDA.kext" + NL, text);
            }
        }
    }
}
