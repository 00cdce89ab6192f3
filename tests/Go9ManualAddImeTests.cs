/*
 * Tests Go9ManualAddIme mostly as a separate process, by its command-line switches and exit codes.
 * Results are checked in profile hives, the staging folder and the user data folder. RunOnce reads
 * a profile's hive by extracting NTUSER.DAT with tar into a temporary tree and loading the RunOnce
 * key's values.xml. The last test calls Program.Main in-process with no switch, lets Dialogs
 * answer its one dialog, and inspects the current user's registry afterwards. Its finally block
 * removes the Preload values the run added.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CallaTro;
using CSharpShareCode;
using Microsoft.Win32;
using Xunit;

namespace Going9.Tests
{
    [Collection("registry")]
    public class Go9ManualAddImeTests
    {
        private static readonly string Program = Path.Combine(Go9.GetGoing9InstallDir(), "Go9ManualAddIme.exe");
        /// <summary>
        /// Root of the profile folders, each holding an NTUSER.DAT, taken from the GO9_STATE
        /// environment variable.
        /// </summary>
        private static readonly string Profiles = Path.Combine(Environment.GetEnvironmentVariable("GO9_STATE"), "Users");

        /// <summary>The RunOnce values in a profile's hive file; null when the hive has no RunOnce key.</summary>
        private static Dictionary<string, string> RunOnce(string user)
        {
            // A fresh GUID-named folder per call, so one read never sees another's extracted
            // files.
            string tree = Path.Combine(Path.GetTempPath(), "hive-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tree);
            try
            {
                // Here a hive is a tar of folders, one per key, with each key's values in
                // values.xml. WaitForExit makes the extraction finish before the file is read.
                Process.Start("tar", "-xf \"" + Path.Combine(Profiles, user, "NTUSER.DAT") + "\" -C \"" + tree + "\"").WaitForExit();
                string values = Path.Combine(tree, "software/microsoft/windows/currentversion/runonce/values.xml");
                // Null marks a missing RunOnce key, which an empty dictionary would not; the later
                // asserts rely on this difference.
                if (!File.Exists(values)) return null;
                return XDocument.Load(values).Root.Elements("value").ToDictionary(v => (string)v.Attribute("name"), v => v.Value);
            }
            finally
            {
                // The extracted tree is deleted even when loading the XML throws.
                Directory.Delete(tree, true);
            }
        }

        [Fact]
        public void HiveSwitchesWriteAndRemoveRunOnceInEveryOtherProfile()
        {
            // The profiles expected to get RunOnce values. Another profile and the current user's
            // own are checked below to get no RunOnce key at all.
            string[] withCurrentVersion = { "alice", "bob", "Default" };
            // The hive switch runs before the deploy switch; each run must exit with code 0.
            Assert.Equal(0, Driver.Run("Go9ManualAddIme", "/RegGoing9Hive"));
            Assert.Equal(0, Driver.Run("Go9ManualAddIme", "/DeployRunOnce_Profiles"));
            foreach (string user in withCurrentVersion)
            {
                // The first value is the quoted executable path. The second is the unquoted path
                // followed by /DeployProfiles. Both are built from the install folder joined with
                // a backslash.
                Assert.Equal("\"" + Go9.GetGoing9InstallDir() + "\\Go9ManualAddIme.exe\"", RunOnce(user)["Going9"]);
                Assert.Equal(Go9.GetGoing9InstallDir() + "\\Go9ManualAddIme.exe /DeployProfiles", RunOnce(user)["Going9DeployProfiles"]);
            }
            Assert.Null(RunOnce("carol"));
            Assert.Null(RunOnce(Environment.UserName));
            // After deployment no Going9Hive key remains loaded under HKEY_USERS.
            Assert.Null(Registry.Users.OpenSubKey("Going9Hive"));

            Assert.Equal(0, Driver.Run("Go9ManualAddIme", "/UnDeployRunOnce_Profiles"));
            Assert.Equal(0, Driver.Run("Go9ManualAddIme", "/UnRegGoing9Hive"));
            // Running the unregister switch a second time, with nothing left to remove, must still
            // exit with 0.
            Assert.Equal(0, Driver.Run("Go9ManualAddIme", "/UnRegGoing9Hive"));
            foreach (string user in withCurrentVersion)
            {
                // RunOnce(user) must not be null here: undeploying removes the two values but
                // leaves the RunOnce key.
                Assert.DoesNotContain("Going9", RunOnce(user).Keys);
                Assert.DoesNotContain("Going9DeployProfiles", RunOnce(user).Keys);
            }
            Assert.Null(Registry.Users.OpenSubKey("Going9Hive"));
        }

        [Fact]
        public void DeployDataIsStagedCopiedToTheUserAndDeleted()
        {
            string source = Path.Combine(Path.GetTempPath(), "deploy-" + Guid.NewGuid().ToString("N"));
            string staging = Path.Combine(Environment.GetEnvironmentVariable("ProgramData"), "SelreLix", "Going9", "DeployData");
            Directory.CreateDirectory(source);
            // A tab and a trailing space, so the later read shows the content arrived exactly as
            // written.
            File.WriteAllText(Path.Combine(source, "Go9symbol.tbl"), "部署\t★ ");
            // Not a table name; the staging check below expects only the symbol table to be
            // copied.
            File.WriteAllText(Path.Combine(source, "notes.txt"), "not listed");
            // Removes any earlier copy, so the later read proves this deployment wrote the file.
            File.Delete(Driver.UserFile("Go9symbol.tbl"));

            Assert.Equal(0, Driver.Run("Go9ManualAddIme", "/CopyDeployData \"" + source + "\""));
            Assert.Equal(new[] { "Go9symbol.tbl" }, Directory.GetFiles(staging).Select(Path.GetFileName));
            Assert.Equal(0, Driver.Run("Go9ManualAddIme", "/DeployProfiles_SilentMode"));
            Assert.Equal("部署\t★ ", File.ReadAllText(Driver.UserFile("Go9symbol.tbl")));

            Assert.Equal(0, Driver.Run("Go9ManualAddIme", "/DeleteDeployData"));
            Assert.False(Directory.Exists(staging));
            // The folder is captured while it still exists, to show that /DeleteProfiles removes
            // the whole per-user folder.
            string userFolder = Path.GetDirectoryName(Driver.UserFile("Go9symbol.tbl"));
            Assert.Equal(0, Driver.Run("Go9ManualAddIme", "/DeleteProfiles"));
            Assert.False(Directory.Exists(userFolder));
            Directory.Delete(source, true);
        }

        [Fact]
        public void WithoutASwitchTheLayoutComesFirstWithItsHotKeyAndTheUserIsSetUp()
        {
            // Removing config.xml makes the run write the default input method afresh.
            File.Delete(Driver.UserFile("config.xml"));
            const string PreloadKey = @"Keyboard Layout\Preload";
            // CreateSubKey makes sure the key exists. The names found now let the finally block
            // delete only what the run adds.
            string[] before = Registry.CurrentUser.CreateSubKey(PreloadKey).GetValueNames();
            using (RegistryScope scope = new RegistryScope())
            {
                // A null value keeps the old version's directory unregistered within this scope.
                scope.Set(Registry.LocalMachine, @"Software\SytaTro\IME\Going32", "Directory32", null);
                // No main form, so every visible window the run opens is answered and recorded.
                using (Dialogs dialogs = new Dialogs(null))
                {
                    // Main is found by name in the assembly that holds MainForm and called
                    // statically with an empty argument array, which is the no-switch path.
                    Driver.Call(typeof(Go9ManualAddIme.MainForm).Assembly.GetType("Go9ManualAddIme.Program"), "Main", new object[] { new string[0] });
                    Assert.Equal(new[] { "自然輸入9啟動設定" }, dialogs.Seen);
                }
                RegistryKey preload = Registry.CurrentUser.OpenSubKey(PreloadKey, true);
                try
                {
                    // Checks the Preload values, not their names, so the layout id may sit in any
                    // slot.
                    Assert.Contains("E0200404", preload.GetValueNames().Select(name => preload.GetValue(name)));
                    Assert.Equal("OVIMTobacco-bpmf_punctuation", new ConfigHandler().defaultInputMethod);
                    byte[] layoutData = new byte[4];
                    string profileName = "";
                    // Fills layoutData with the layout id's bytes in reverse order, as
                    // LibraryTests shows.
                    Assert.True(new Go9Hotkey().GetAsianImeKeyboardLayout("GOING9.IME", ref profileName, ref layoutData));
                    using (RegistryKey hotKeys = Registry.CurrentUser.OpenSubKey(@"Control Panel\Input Method\Hot Keys"))
                    {
                        // A slot passes if it targets this layout and its virtual key starts with
                        // 0x30, the 0 key. The ?? makes a slot without Target IME fail the
                        // comparison instead of throwing.
                        Assert.Contains(hotKeys.GetSubKeyNames(), slot =>
                            layoutData.SequenceEqual((byte[])hotKeys.OpenSubKey(slot).GetValue("Target IME") ?? new byte[0])
                            && ((byte[])hotKeys.OpenSubKey(slot).GetValue("Virtual Key"))[0] == 0x30);
                    }
                }
                finally
                {
                    // Deletes only the Preload values this run added, leaving earlier ones in
                    // place.
                    foreach (string added in preload.GetValueNames().Except(before)) preload.DeleteValue(added);
                    preload.Close();
                }
            }
        }
    }
}
