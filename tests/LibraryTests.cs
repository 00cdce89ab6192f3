/*
 * Tests shared library code against registry values set within a RegistryScope. Go9Hotkey finds a
 * keyboard layout by its IME file and assigns the Ctrl+Shift+0 hot key slot. Go9 reports the
 * install folder and the old version's folder from the registry and the file system. IconProvider
 * parses toolbar item lists and composes the status-bar image from a skin's PNG files. The last
 * test builds its skin in a temporary folder and deletes it afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using CSharpShareCode;
using Go9Resources;
using Microsoft.Win32;
using Xunit;

namespace Going9.Tests
{
    [Collection("registry")]
    public class LibraryTests
    {
        /// <summary>
        /// Both paths end in a backslash, so a layout id or slot name can be appended directly.
        /// </summary>
        private const string Layouts = @"SYSTEM\CurrentControlSet\Control\Keyboard Layouts\";
        private const string HotKeys = @"Control Panel\Input Method\Hot Keys\";

        [Fact]
        public void LayoutLookupFindsTheImeFileIgnoringCase()
        {
            using (RegistryScope scope = new RegistryScope())
            {
                // The stored IME file name is upper case and the lookup uses lower case, so the
                // match must ignore case.
                scope.Set(Registry.LocalMachine, Layouts + "E0770404", "Ime File", "TESTIME.IME");
                // The preset is overwritten with the found layout id.
                string profileName = "00000000";
                byte[] layoutData = new byte[4];
                Assert.True(new Go9Hotkey().GetAsianImeKeyboardLayout("testime.ime", ref profileName, ref layoutData));
                Assert.Equal("E0770404", profileName);
                // Layout id E0770404 read as a little-endian 32-bit number gives the bytes 04 04
                // 77 E0.
                Assert.Equal(new byte[] { 0x04, 0x04, 0x77, 0xE0 }, layoutData);
                // Returns false for an IME file that no layout names; the ref values are not
                // checked afterwards.
                Assert.False(new Go9Hotkey().GetAsianImeKeyboardLayout("missing.ime", ref profileName, ref layoutData));
            }
        }

        [Fact]
        public void HotkeyGoesToTheSlotThatTargetsTheLayoutElseTheFirstFree()
        {
            using (RegistryScope scope = new RegistryScope())
            {
                scope.Set(Registry.LocalMachine, Layouts + "E0780404", "Ime File", "HOTKEY.IME");
                scope.Set(Registry.LocalMachine, Layouts + "E0790404", "Ime File", "OTHER.IME");
                // Clears all three values in every slot from 0x100 to 0x11F, so only the slots set
                // below hold a target. Slot names are eight hex digits: 0x100 becomes 00000100.
                for (int slot = 0x100; slot <= 0x11F; slot++)
                {
                    foreach (string value in new[] { "Target IME", "Virtual Key", "Key Modifiers" })
                    {
                        scope.Set(Registry.CurrentUser, HotKeys + slot.ToString("X8"), value, null);
                    }
                }
                // Slot 100 targets a different layout. Slot 102 targets E0780404, the layout of
                // HOTKEY.IME. Slot 101 is left free.
                scope.Set(Registry.CurrentUser, HotKeys + "00000100", "Target IME", new byte[] { 0x04, 0x04, 0x12, 0xE0 });
                scope.Set(Registry.CurrentUser, HotKeys + "00000102", "Target IME", new byte[] { 0x04, 0x04, 0x78, 0xE0 });

                // Slot 102 already targets this layout, so it is reused even though the lower slot
                // 101 is free.
                Assert.True(new Go9Hotkey().SetHotkey_CtrlShift0("HOTKEY.IME"));
                using (RegistryKey slot = Registry.CurrentUser.OpenSubKey(HotKeys + "00000102"))
                {
                    // Virtual key 0x30 is the 0 key. Both values are stored as four bytes.
                    Assert.Equal(new byte[] { 0x30, 0, 0, 0 }, (byte[])slot.GetValue("Virtual Key"));
                    Assert.Equal(new byte[] { 0x06, 0xC0, 0, 0 }, (byte[])slot.GetValue("Key Modifiers"));
                }
                // The free slot 101 has not been touched by the first assignment.
                Assert.Null(Registry.CurrentUser.OpenSubKey(HotKeys + "00000101").GetValue("Virtual Key"));

                // No slot targets OTHER.IME, so the first free slot, 101, gets its layout's bytes,
                // 04 04 79 E0.
                Assert.True(new Go9Hotkey().SetHotkey_CtrlShift0("OTHER.IME"));
                Assert.Equal(new byte[] { 0x04, 0x04, 0x79, 0xE0 }, (byte[])Registry.CurrentUser.OpenSubKey(HotKeys + "00000101").GetValue("Target IME"));
                // Returns false when no layout names the IME file.
                Assert.False(new Go9Hotkey().SetHotkey_CtrlShift0("MISSING.IME"));
            }
        }

        [Fact]
        public void InstallAndOldVersionFoldersComeFromTheRegistry()
        {
            string folder = Path.Combine(Path.GetTempPath(), "go9test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (RegistryScope scope = new RegistryScope())
            {
                scope.Set(Registry.LocalMachine, @"Software\SelreLix\Going9", "InstallDir", folder);
                // Stored with a trailing separator; IsGoingSerialInstalled returns the folder
                // without it.
                scope.Set(Registry.LocalMachine, @"Software\SytaTro\IME\Going32", "Directory32", folder + Path.DirectorySeparatorChar);
                string oldFolder;
                Assert.True(Go9.IsGoing9Installed());
                // The install folder comes back with one trailing separator added.
                Assert.Equal(folder + Path.DirectorySeparatorChar, Go9.GetGoing9InstallDir());
                Assert.True(Go9.IsGoingSerialInstalled(out oldFolder));
                Assert.Equal(folder, oldFolder);

                // The registry still names the folder, but both checks now return false, so the
                // folder's existence is what counts.
                Directory.Delete(folder);
                Assert.False(Go9.IsGoing9Installed());
                Assert.False(Go9.IsGoingSerialInstalled(out oldFolder));
                // With no InstallDir value, the lookup falls back to the test host's base
                // directory with one trailing separator.
                scope.Set(Registry.LocalMachine, @"Software\SelreLix\Going9", "InstallDir", null);
                Assert.Equal(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, Go9.GetGoing9InstallDir());
            }
        }

        [Fact]
        public void ToolbarItemsComeFromTheListAndTheSkinDrawsThemSideBySide()
        {
            // Spaces around items are tolerated and the unparsable x is skipped, leaving three
            // items.
            Assert.Equal(new[] { IconProvider.StatusItem.自然輸入, IconProvider.StatusItem.工具, IconProvider.StatusItem.輔助方塊 }, IconProvider.GetStatusItemList("0, x,8,9").ToArray());
            Assert.Equal(IconProvider.StatusItem.輸出字碼, IconProvider.GetStatusItemByIndex("3"));
            // An index with no named item comes back as the value 99.
            Assert.Equal((IconProvider.StatusItem)99, IconProvider.GetStatusItemByIndex(10));

            string installDir = Path.Combine(Path.GetTempPath(), "go9skin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(installDir, "Skin", "Red"));
            // Only item 8 gets an icon, a 27×27 red square; item 9 has no file in this skin.
            using (Bitmap icon = new Bitmap(27, 27))
            {
                using (Graphics graphics = Graphics.FromImage(icon)) graphics.Clear(Color.Red);
                icon.Save(Path.Combine(installDir, "Skin", "Red", "8.png"));
            }
            using (Bitmap toolbar = IconProvider.GetIMEStatusBarImage(IconProvider.GetStatusItemList("9,8"), "Red", installDir))
            {
                // Item 9, with no file, takes 21 pixels and stays transparent, so pixel (10,10)
                // has alpha 0. The 27-pixel icon follows, so its center sits at x = 21 + 13.
                Assert.Equal(new Size(21 + 27, 27), toolbar.Size);
                Assert.Equal(0, toolbar.GetPixel(10, 10).A);
                Assert.Equal(Color.Red.ToArgb(), toolbar.GetPixel(21 + 13, 13).ToArgb());
            }
            Directory.Delete(installDir, true);
        }
    }
}
