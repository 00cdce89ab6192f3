using System;
using System.IO;
using System.Security.Principal;
using Microsoft.Win32;

namespace CSharpShareCode
{
    /// <summary>
    /// Where version 9 and the old version live, and small helpers the programs share.
    /// </summary>
    public static class Go9
    {
        private const string Going9RegistryKey = @"Software\SelreLix\Going9";
        private const string GoingSerialRegistryKey = @"Software\SytaTro\IME\Going32";

        private static string ReadLocalMachineValue(string keyName, string valueName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
            {
                object value = key == null ? null : key.GetValue(valueName);
                return value == null ? "" : value.ToString();
            }
        }

        private static string WithTrailingSeparator(string folder)
        {
            if (folder.EndsWith("\\") || folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                return folder;
            }
            return folder + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The version 9 install folder, in the form "C:\aaa\bbb\ccc\"; the running program's own
        /// folder when version 9 is not registered.
        /// </summary>
        public static string GetGoing9InstallDir()
        {
            string installDir = ReadLocalMachineValue(Going9RegistryKey, "InstallDir");
            if (installDir == "")
            {
                installDir = AppDomain.CurrentDomain.BaseDirectory;
            }
            return WithTrailingSeparator(installDir);
        }

        public static bool IsGoing9Installed()
        {
            string installDir = ReadLocalMachineValue(Going9RegistryKey, "InstallDir");
            return installDir != "" && Directory.Exists(installDir);
        }

        /// <summary>
        /// The old version's folder, without a trailing separator.
        /// </summary>
        public static bool IsGoingSerialInstalled(out string path)
        {
            path = ReadLocalMachineValue(GoingSerialRegistryKey, "Directory32").TrimEnd('\\', Path.DirectorySeparatorChar);
            return path != "" && Directory.Exists(path);
        }

        /// <summary>
        /// The per-user folder Going32 under ApplicationData, created when missing, ending with a
        /// separator.
        /// </summary>
        public static string GetAppDataGoing32Dir()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Going32");
            Directory.CreateDirectory(folder);
            return WithTrailingSeparator(folder);
        }

        public static bool IsAdministrator()
        {
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Whole seconds since 1970-01-01 UTC; callers pass a UTC time.
        /// </summary>
        public static long ConvertDateTimeToUnixTimestamp(DateTime dateTime)
        {
            return (long)(dateTime - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }
    }
}
