using System;
using Microsoft.Win32;

namespace CSharpShareCode
{
    /// <summary>
    /// Finds an IME's keyboard layout and gives it the direct-switch hot key Ctrl+Shift+0.
    /// </summary>
    public class Go9Hotkey
    {
        private const string KeyboardLayoutsKey = @"SYSTEM\CurrentControlSet\Control\Keyboard Layouts";
        private const string HotKeysKey = @"Control Panel\Input Method\Hot Keys";
        private const int FirstDirectSwitchSlot = 0x100;
        private const int LastDirectSwitchSlot = 0x11F;
        // MOD_CONTROL | MOD_SHIFT, with either side of the keys (MOD_LEFT | MOD_RIGHT).
        private static readonly byte[] CtrlShiftModifiers = { 0x06, 0xC0, 0x00, 0x00 };
        private static readonly byte[] VirtualKey0 = { 0x30, 0x00, 0x00, 0x00 };

        /// <summary>
        /// profileName gets the layout's eight-digit key name, layoutData that name as a
        /// hexadecimal number, 4 bytes little-endian; false when no layout uses imeFile.
        /// </summary>
        public bool GetAsianImeKeyboardLayout(string imeFile, ref string profileName, ref byte[] layoutData)
        {
            using (RegistryKey layouts = Registry.LocalMachine.OpenSubKey(KeyboardLayoutsKey))
            {
                if (layouts == null)
                {
                    return false;
                }
                foreach (string layoutName in layouts.GetSubKeyNames())
                {
                    using (RegistryKey layout = layouts.OpenSubKey(layoutName))
                    {
                        object layoutImeFile = layout == null ? null : layout.GetValue("Ime File");
                        uint layoutId;
                        if (layoutImeFile != null
                            && string.Equals(layoutImeFile.ToString(), imeFile, StringComparison.OrdinalIgnoreCase)
                            && uint.TryParse(layoutName, System.Globalization.NumberStyles.HexNumber, null, out layoutId))
                        {
                            profileName = layoutName.ToUpperInvariant();
                            layoutData = BitConverter.GetBytes(layoutId);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes Ctrl+Shift+0 into the hot-key slot that already targets the layout, else into
        /// the first free one.
        /// </summary>
        public bool SetHotkey_CtrlShift0(string imeFile)
        {
            string profileName = "";
            byte[] layoutData = new byte[4];
            if (!GetAsianImeKeyboardLayout(imeFile, ref profileName, ref layoutData))
            {
                return false;
            }
            try
            {
                using (RegistryKey hotKeys = Registry.CurrentUser.CreateSubKey(HotKeysKey))
                {
                    uint layoutId = BitConverter.ToUInt32(layoutData, 0);
                    string slotName = FindSlotTargeting(hotKeys, layoutId) ?? FindSlotTargeting(hotKeys, 0);
                    if (slotName == null)
                    {
                        return false;
                    }
                    using (RegistryKey slotKey = hotKeys.CreateSubKey(slotName))
                    {
                        slotKey.SetValue("Key Modifiers", CtrlShiftModifiers, RegistryValueKind.Binary);
                        slotKey.SetValue("Virtual Key", VirtualKey0, RegistryValueKind.Binary);
                        slotKey.SetValue("Target IME", layoutData, RegistryValueKind.Binary);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                FileLogController.WriteToErrLog("Go9Hotkey.SetHotkey_CtrlShift0", ex);
                return false;
            }
        }

        /// <summary>
        /// The first direct-switch slot whose Target IME is the layout; 0 finds a free slot, one
        /// with no target or an empty one.
        /// </summary>
        private static string FindSlotTargeting(RegistryKey hotKeys, uint layoutId)
        {
            for (int slot = FirstDirectSwitchSlot; slot <= LastDirectSwitchSlot; slot++)
            {
                string slotName = slot.ToString("X8");
                using (RegistryKey slotKey = hotKeys.OpenSubKey(slotName))
                {
                    byte[] target = slotKey == null ? null : slotKey.GetValue("Target IME") as byte[];
                    uint targetId = target != null && target.Length >= 4 ? BitConverter.ToUInt32(target, 0) : 0;
                    if (targetId == layoutId)
                    {
                        return slotName;
                    }
                }
            }
            return null;
        }
    }
}
