/*
 * Adjusts file permissions and moves UAC-virtualized copies of three registration data files out
 * of the way, acting only when the OS reports version 6.0 or 6.1. The SetACL methods pass quoted
 * paths with fixed argument tails to ExternalApplication helpers for the install modules, the
 * shared registration folder and the per-user directory. CleanRegInfoVirtualizedFile moves the
 * files from the VirtualStore folders and from each drive's Virtualized folder into one backup
 * folder under Bak names. RestoreRegInfoVirtualizedFile copies the backups back to every location
 * except the last, where it moves them. The constructor builds all paths once, and both directions
 * share them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using CSharpShareCode;

namespace Go9ManualAddIme {
    class UserAccessControl {
        private const int CSIDL_PROFILE = 40;
        private const int CSIDL_COMMON_APPDATA = 35;
        private StringBuilder m_profileFolder;
        private StringBuilder m_programDataFolder;
        /// <summary>
        /// Backup folder for the moved files. It is the parent of m_virtualStoreGoing9Folder, so
        /// the backups sit inside the VirtualStore tree.
        /// </summary>
        private string m_virtualStoreBackFolder;
        /// <summary>
        /// Per-user VirtualStore mirror of ProgramData, where UAC file virtualization redirects
        /// writes aimed at ProgramData.
        /// </summary>
        private string m_virtualStoreFolder;
        private string m_virtualStoreGoing9Folder;
        private string m_virtualizedGoing9FolderOfDrive;
        private string m_virtualizedAppDataFolder;
        [DllImport("shell32.dll")]
        static extern bool SHGetSpecialFolderPath(
            IntPtr hwndOwner,
            [Out] StringBuilder lpszPath,
            int nFolder,
            bool fCreate);

        /// <summary>
        /// The three data file names and their backup names; each pair must stay matched, because
        /// the move-aside and restore methods map one name to the other.
        /// </summary>
        private string m_swfInstaller = "SwfInstaller.dat";
        private string m_winRegswfinfo = "winregswfinfo.dat";
        private string m_dotnetData = "dotnet.dat";
        private string m_swfInstallerBak = "SwfInstBak.dat";
        private string m_winRegswfinfoBak = "winregBak.dat";
        private string m_dotnetDataBak = "dotnetBak.dat";
        private string m_replaceTag = "%replace%";
        /// <summary>
        /// Argument tails appended after a quoted path. In icacls syntax, /c continues past errors,
        /// /q hides success output, /grant adds Modify for Users, /grant:r replaces Users' entry
        /// with Full control inherited by files (OI) and subfolders (CI), /reset /T restores
        /// inherited rights recursively, and /setintegritylevel low sets a low mandatory label.
        /// </summary>
        private string m_iCaclsArgv = " /c /q /grant Users:(M)";
        private string m_iCaclsArgvOICI_F = " /grant:r Users:(OI)(CI)F";
        private string m_iCaclsArgvReset = " /reset /T";
        private string m_setintegritylevel = " /setintegritylevel low";

        public UserAccessControl() {
            m_profileFolder = new StringBuilder(260);
            m_programDataFolder = new StringBuilder(260);
            // CSIDL 40 is the user profile folder and 35 the all-users application data folder;
            // both buffers are MAX_PATH sized.
            SHGetSpecialFolderPath(IntPtr.Zero, m_profileFolder, CSIDL_PROFILE, false);
            SHGetSpecialFolderPath(IntPtr.Zero, m_programDataFolder, CSIDL_COMMON_APPDATA, false);
            m_virtualStoreFolder = m_profileFolder.ToString() + "\\AppData\\Local\\VirtualStore\\ProgramData";
            m_virtualStoreGoing9Folder = m_profileFolder.ToString() + "\\AppData\\Local\\VirtualStore\\ProgramData\\SelreLix\\Going9";
            // Holds the %replace% placeholder, which is filled with a drive letter per fixed drive
            // before use; "C" gives ...\Virtualized\C\ProgramData\SelreLix\Going9\.
            m_virtualizedGoing9FolderOfDrive = m_profileFolder.ToString() + "\\AppData\\Local\\Microsoft\\Windows\\Temporary Internet Files\\Virtualized\\" + m_replaceTag + "\\ProgramData\\SelreLix\\Going9\\";

            // Removing the colon maps the drive prefix into the Virtualized tree, so a directory
            // starting with C:\ becomes ...\Virtualized\C\... .
            m_virtualizedAppDataFolder = m_profileFolder.ToString() + "\\AppData\\Local\\Microsoft\\Windows\\Temporary Internet Files\\Virtualized\\" + Go9.GetAppDataGoing32Dir().Replace(":\\", "\\");
            m_virtualStoreBackFolder = m_profileFolder.ToString() + "\\AppData\\Local\\VirtualStore\\ProgramData\\SelreLix\\";
        }

        /// <summary>
        /// Major 6 with minor 0 or 1 (Windows Vista and 7) returns true. A reported 6.2 or 10.0
        /// returns false, which turns every public method below into a no-op.
        /// </summary>
        private bool isUserAccessControlSupport() {
            var majorVersion = Environment.OSVersion.Version.Major;
            var minorVersion = Environment.OSVersion.Version.Minor;
            if (majorVersion == 6) {
                if (minorVersion == 0 || minorVersion == 1) {
                    return true;
                }
            }
            return false;
        }

        public void SetACL_DBFiles() {
            if (!isUserAccessControlSupport()) {
                return;
            }

            // Each module folder and its data files get Modify for Users. The quotes keep install
            // paths that contain spaces as one argument.
            string ovimSearchTypingPath = Go9.GetGoing9InstallDir() + @"\Modules\OVIMSearchTyping";
            ExternalApplication.CallOS_iCaclsAp("\"" + ovimSearchTypingPath + "\"" + m_iCaclsArgv);
            ExternalApplication.CallOS_iCaclsAp("\"" + ovimSearchTypingPath + @"\cmuptables" + "\"" + m_iCaclsArgv);
            ExternalApplication.CallOS_iCaclsAp("\"" + ovimSearchTypingPath + @"\DictEn.db" + "\"" + m_iCaclsArgv);
            ExternalApplication.CallOS_iCaclsAp("\"" + ovimSearchTypingPath + @"\en_US.aff" + "\"" + m_iCaclsArgv);
            ExternalApplication.CallOS_iCaclsAp("\"" + ovimSearchTypingPath + @"\en_US.dic" + "\"" + m_iCaclsArgv);

            string ovimTobaccoPath = Go9.GetGoing9InstallDir() + @"\Modules\OVIMTobacco";
            ExternalApplication.CallOS_iCaclsAp("\"" + ovimTobaccoPath + "\"" + m_iCaclsArgv);
            ExternalApplication.CallOS_iCaclsAp("\"" + ovimTobaccoPath + @"\DictZH.db" + "\"" + m_iCaclsArgv);
            ExternalApplication.CallOS_iCaclsAp("\"" + ovimTobaccoPath + @"\imtables.db" + "\"" + m_iCaclsArgv);
            ExternalApplication.CallOS_iCaclsAp("\"" + ovimTobaccoPath + @"\tsi.db" + "\"" + m_iCaclsArgv);

            string ovimEnglishPath = Go9.GetGoing9InstallDir() + @"\Modules\OVIMEnglish";
            ExternalApplication.CallOS_iCaclsAp("\"" + ovimEnglishPath + "\"" + m_iCaclsArgv);
            ExternalApplication.CallOS_iCaclsAp("\"" + ovimEnglishPath + @"\DictEn.db" + "\"" + m_iCaclsArgv);
        }

        public void SetACL_RegInfoFiles() {
            if (!isUserAccessControlSupport()) {
                return;
            }
            string regfileFolder = m_programDataFolder.ToString() + "\\SelreLix\\Going9";
            // The folder is created before the grants so that the folder grant has a target. The
            // two file names match m_swfInstaller and m_winRegswfinfo.
            ExternalApplication.CallOS_MkDirAp("\"" + regfileFolder + "\"");
            ExternalApplication.CallOS_iCaclsAp("\"" + regfileFolder + "\"" + m_iCaclsArgv);
            ExternalApplication.CallOS_iCaclsAp("\"" + regfileFolder + @"\SwfInstaller.dat" + "\"" + m_iCaclsArgv);
            ExternalApplication.CallOS_iCaclsAp("\"" + regfileFolder + @"\winregswfinfo.dat" + "\"" + m_iCaclsArgv);
        }

        public void SetACL_UserProfiles() {
            if (!isUserAccessControlSupport()) {
                return;
            }
            try {
                // A creation failure is ignored and the permission calls below still run.
                if (!Directory.Exists(Go9.GetAppDataGoing32Dir())) {
                    Directory.CreateDirectory(Go9.GetAppDataGoing32Dir());
                }
            } catch (Exception e) {
            }
            // Order matters: rights are first reset to inherited, then Users' entry is replaced
            // with inheritable Full control, and finally the integrity level is lowered.
            ExternalApplication.CallOS_iCaclsAp("\"" + Go9.GetAppDataGoing32Dir() + "\"" + m_iCaclsArgvReset);
            ExternalApplication.CallOS_iCaclsAp("\"" + Go9.GetAppDataGoing32Dir() + "\"" + m_iCaclsArgvOICI_F);
            ExternalApplication.CallOS_iCaclsAp("\"" + Go9.GetAppDataGoing32Dir() + "\"" + m_setintegritylevel);
        }

        public void CleanRegInfoVirtualizedFile() {
            if (!isUserAccessControlSupport()) {
                return;
            }
            try { 
                // The virtualized copy of the per-user directory is deleted outright, not backed
                // up.
                if (Directory.Exists(m_virtualizedAppDataFolder)) {
                    Directory.Delete(m_virtualizedAppDataFolder, true);
                }
            }
            catch (Exception e) {
            }
            try { 

                // One try wraps every move, so an exception from any folder, including the
                // leftover check at the end of MoveVirtualizedFile, skips all folders after it.
                MoveVirtualizedFile(m_virtualStoreFolder);                
                MoveVirtualizedFile(m_virtualStoreGoing9Folder);
                DriveInfo[] allDrives = DriveInfo.GetDrives();
                string driveName;
                foreach (DriveInfo d in allDrives) {
                    // Fixed, Ram and NoRootDirectory drives pass this filter; all other types are
                    // skipped.
                    if (d.DriveType == DriveType.CDRom || d.DriveType == DriveType.Network || d.DriveType == DriveType.Removable || d.DriveType == DriveType.Unknown) {
                        continue;
                    }
                    // d.Name such as "C:\" becomes "C", which replaces the %replace% tag to give
                    // ...\Virtualized\C\ProgramData\...\Going9\.
                    driveName = d.Name.Replace(@":\", "");
                    MoveVirtualizedFile(m_virtualizedGoing9FolderOfDrive.Replace(m_replaceTag, driveName));
                }
             }
            catch (Exception e) {
            }
        }

        public void RestoreRegInfoVirtualizedFile() {
            if (!isUserAccessControlSupport()) {
                return;
            }
            try { 

                    // These restores pass false, so they copy and the backups stay available for
                    // each later location. Only the final call moves the files and empties the
                    // backup folder, so it must stay last.
                    MoveBackVirtualizedFile(m_virtualStoreFolder, false);
                    DriveInfo[] allDrives = DriveInfo.GetDrives();
                    string driveName;
                    foreach (DriveInfo d in allDrives) {
                        if (d.DriveType == DriveType.CDRom || d.DriveType == DriveType.Network || d.DriveType == DriveType.Removable || d.DriveType == DriveType.Unknown) {
                            continue;
                        }
                        driveName = d.Name.Replace(@":\", "");
                        MoveBackVirtualizedFile(m_virtualizedGoing9FolderOfDrive.Replace(m_replaceTag, driveName), false);
                    }
                    MoveBackVirtualizedFile(m_virtualStoreGoing9Folder, true);
               
            }
            catch (Exception e) {
            }
        }

        /// <summary>
        /// Moves each of the three files present in regfileFolder to its Bak name in
        /// m_virtualStoreBackFolder, then throws if any original is still present. A missing folder
        /// does nothing.
        /// </summary>
        private void MoveVirtualizedFile(string regfileFolder) {
            DirectoryInfo folderInfo = new DirectoryInfo(regfileFolder);
            DirectoryInfo virtualStoreBackFolderInfo = new DirectoryInfo(m_virtualStoreBackFolder);
            if (folderInfo.Exists) {
                FileInfo swfInstallerInfo = new FileInfo(Path.Combine(folderInfo.FullName, m_swfInstaller));
                FileInfo winRegswfinfoInfo = new FileInfo(Path.Combine(folderInfo.FullName, m_winRegswfinfo));
                FileInfo dotnetInfo = new FileInfo(Path.Combine(folderInfo.FullName, m_dotnetData));
                if (swfInstallerInfo.Exists) {
                    // MoveTo does not overwrite, so an old backup is deleted first. If that delete
                    // fails, MoveTo throws to the caller.
                    DelFile(Path.Combine(virtualStoreBackFolderInfo.FullName, m_swfInstallerBak));
                    swfInstallerInfo.MoveTo(Path.Combine(virtualStoreBackFolderInfo.FullName, m_swfInstallerBak));
                }
                // FileInfo caches Exists, so Refresh re-reads the disk after a move before the
                // next check.
                swfInstallerInfo.Refresh();
                winRegswfinfoInfo.Refresh();
                dotnetInfo.Refresh();
                if (winRegswfinfoInfo.Exists) {
                    DelFile(Path.Combine(virtualStoreBackFolderInfo.FullName, m_winRegswfinfoBak));
                    winRegswfinfoInfo.MoveTo(Path.Combine(virtualStoreBackFolderInfo.FullName, m_winRegswfinfoBak));
                }
                swfInstallerInfo.Refresh();
                winRegswfinfoInfo.Refresh();
                dotnetInfo.Refresh();
                if (dotnetInfo.Exists) {
                    DelFile(Path.Combine(virtualStoreBackFolderInfo.FullName, m_dotnetDataBak));
                    dotnetInfo.MoveTo(Path.Combine(virtualStoreBackFolderInfo.FullName, m_dotnetDataBak));
                }
                swfInstallerInfo.Refresh();
                winRegswfinfoInfo.Refresh();
                dotnetInfo.Refresh();
                swfInstallerInfo = null;
                winRegswfinfoInfo = null;
                dotnetInfo = null;
                // After MoveTo, a FileInfo points at its new path, so fresh objects are built to
                // test the original locations.
                swfInstallerInfo = new FileInfo(Path.Combine(folderInfo.FullName, m_swfInstaller));
                winRegswfinfoInfo = new FileInfo(Path.Combine(folderInfo.FullName, m_winRegswfinfo));
                dotnetInfo = new FileInfo(Path.Combine(folderInfo.FullName, m_dotnetData));
                // The exception reaches the caller's catch, which ends that whole pass.
                if (swfInstallerInfo.Exists || winRegswfinfoInfo.Exists || dotnetInfo.Exists) {
                    throw new Exception("嘗試修正失敗!!");
                }
                swfInstallerInfo = null;
                winRegswfinfoInfo = null;
                dotnetInfo = null;
            }        
        }

        /// <summary>
        /// Restores backups into regfileFolder; delFile true moves them, which empties the backup
        /// folder, while false copies them, which keeps it. A missing folder is skipped.
        /// </summary>
        public void MoveBackVirtualizedFile(string regfileFolder, bool delFile) {
            DirectoryInfo folderInfo = new DirectoryInfo(regfileFolder);
            if (!folderInfo.Exists) {
                return;
            }
            DirectoryInfo virtualStoreBackFolderInfo = new DirectoryInfo(m_virtualStoreBackFolder);
            // Sources are the backup names in m_virtualStoreBackFolder, and targets are the
            // original names in regfileFolder.
            FileInfo swfInstallerInfo = new FileInfo(Path.Combine(virtualStoreBackFolderInfo.FullName, m_swfInstallerBak));
            FileInfo winRegswfinfoInfo = new FileInfo(Path.Combine(virtualStoreBackFolderInfo.FullName, m_winRegswfinfoBak));
            FileInfo dotnetInfo = new FileInfo(Path.Combine(virtualStoreBackFolderInfo.FullName, m_dotnetDataBak));
            if (swfInstallerInfo.Exists) {
                // CopyTo and MoveTo are called without overwrite, so any existing target is
                // deleted first. A failed delete makes the copy or move throw.
                DelFile(Path.Combine(folderInfo.FullName, m_swfInstaller));
                if (delFile) {
                    swfInstallerInfo.MoveTo(Path.Combine(folderInfo.FullName, m_swfInstaller));
                } else {
                    swfInstallerInfo.CopyTo(Path.Combine(folderInfo.FullName, m_swfInstaller));
                }
            }
            // Refresh updates the cached existence state after the previous file operation.
            swfInstallerInfo.Refresh();
            winRegswfinfoInfo.Refresh();
            dotnetInfo.Refresh();
            if (winRegswfinfoInfo.Exists) {
                DelFile(Path.Combine(folderInfo.FullName, m_winRegswfinfo));
                if (delFile) {
                    winRegswfinfoInfo.MoveTo(Path.Combine(folderInfo.FullName, m_winRegswfinfo));
                } else {
                    winRegswfinfoInfo.CopyTo(Path.Combine(folderInfo.FullName, m_winRegswfinfo));
                }
            }
            swfInstallerInfo.Refresh();
            winRegswfinfoInfo.Refresh();
            dotnetInfo.Refresh();
            if (dotnetInfo.Exists) {
                DelFile(Path.Combine(folderInfo.FullName, m_dotnetData));
                if (delFile) {
                    dotnetInfo.MoveTo(Path.Combine(folderInfo.FullName, m_dotnetData));
                } else {
                    dotnetInfo.CopyTo(Path.Combine(folderInfo.FullName, m_dotnetData));
                }
            }
            swfInstallerInfo.Refresh();
            winRegswfinfoInfo.Refresh();
            dotnetInfo.Refresh();
            swfInstallerInfo = null;
            winRegswfinfoInfo = null;
            dotnetInfo = null;
            swfInstallerInfo = new FileInfo(Path.Combine(folderInfo.FullName, m_swfInstallerBak));
            winRegswfinfoInfo = new FileInfo(Path.Combine(folderInfo.FullName, m_winRegswfinfoBak));
            dotnetInfo = new FileInfo(Path.Combine(folderInfo.FullName, m_dotnetDataBak));
            if (swfInstallerInfo.Exists || winRegswfinfoInfo.Exists || dotnetInfo.Exists) {
                throw new Exception("嘗試還原失敗!!");
            }
            swfInstallerInfo = null;
            winRegswfinfoInfo = null;
            dotnetInfo = null;
        }

        /// <summary>
        /// Deletes the file only if it exists and ignores any error, so a caller learns of a failed
        /// delete only when its following copy or move throws.
        /// </summary>
        private void DelFile(string file) {
            if (File.Exists(file)) {
                try {
                    File.Delete(file);
                } catch (Exception e) {
                }
            }
        }
    }
}
