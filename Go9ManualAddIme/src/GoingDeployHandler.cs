/*
 * Stages a fixed set of input-method data files in a shared deploy folder under the common
 * application data directory, then copies them into the per-user directory returned by
 * Go9.GetAppDataGoing32Dir. CopyDeployData fills the stage from a source directory taken from the
 * command-line data. DeployProfile copies the stage out, so CopyDeployData must run first or there
 * is nothing to copy. Each delete method removes one of the two folders recursively. Errors go to
 * Trace, a few folder failures also show a message box, and per-file copy failures are ignored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using CSharpShareCode;

namespace Go9ManualAddIme {
    class GoingDeployHandler {
        private const int CSIDL_COMMON_APPDATA = 35;
        private StringBuilder m_programDataFolder;
        [DllImport("shell32.dll")]
        static extern bool SHGetSpecialFolderPath(
            IntPtr hwndOwner,
            [Out] StringBuilder lpszPath,
            int nFolder,
            bool fCreate);

        private string m_deployTargetPath = "";
        private List<String> supportFileList = new List<String>();
        public GoingDeployHandler() {
            // 260 characters is MAX_PATH, the buffer size SHGetSpecialFolderPath expects to write
            // into.
            m_programDataFolder = new StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, m_programDataFolder, CSIDL_COMMON_APPDATA, false);
            // Every stage, copy and delete in this class uses this one path under the all-users
            // application data folder.
            m_deployTargetPath = m_programDataFolder.ToString() + "\\SelreLix\\Going9\\DeployData";
            // Only these six names are pulled in by CopyDeployData, and any that are absent from
            // the source are skipped.
            supportFileList.Add("config.xml");
            supportFileList.Add("Go9symbol.tbl");
            supportFileList.Add("phrase.db");
            supportFileList.Add("profile.db");
            supportFileList.Add("SearchTypingDataENG2.db");
            supportFileList.Add("SearchTypingDataZH.db");
        }

        public void CopyDeployData(Program.CommandArgvData argvData) {
            Trace.WriteLine("G9MAI GoingDeployHandler [CopyDeployData]: Deploy Target : " + m_deployTargetPath);
            // The stage is deleted and recreated first so files from an earlier run do not linger.
            // If that fails, only a message box is shown and the copy loop still runs.
            InitDeployFolder(m_deployTargetPath);
            foreach (String supportFile in supportFileList) {
                Trace.WriteLine("G9MAI GoingDeployHandler [CopyDeployData] : Copy Deploy Data : " + Path.Combine(argvData.ArgvData, supportFile) + " To : " + Path.Combine(m_deployTargetPath, supportFile));
                CopyDeployFile(Path.Combine(argvData.ArgvData, supportFile), Path.Combine(m_deployTargetPath, supportFile));
            }
        }

        public void DeleteDeployData() {
            try {
                if (Directory.Exists(m_deployTargetPath)) {
                    Directory.Delete(m_deployTargetPath, true);
                }
            }
            catch (Exception e) {
                Trace.WriteLine("G9MAI GoingDeployHandler [DeleteProfile]:" + e.Message);
            }
        }
        public void DeleteProfile() {
            try {
                if (Directory.Exists(Go9.GetAppDataGoing32Dir())) {
                    Directory.Delete(Go9.GetAppDataGoing32Dir(), true);
                }
            } catch (Exception e) {
                Trace.WriteLine("G9MAI GoingDeployHandler [DeleteProfile]:" + e.Message);
            }
        }

        public void DeployProfile() {
            Trace.WriteLine("G9MAI GoingDeployHandler [DeployProfile]: Start.");
            // With no stage folder there is nothing to deploy, and the user directory is left
            // untouched.
            if (!DeployFolderExist(m_deployTargetPath)) {
                return;
            }
            DirectoryInfo folder;
            try {
                folder = new DirectoryInfo(m_deployTargetPath);
            } catch (Exception e) {
                Trace.WriteLine("G9MAI GoingDeployHandler [DeployProfile]:" + e.Message);
                return;
            }
            if (!Directory.Exists(Go9.GetAppDataGoing32Dir())) {
                try {
                    Directory.CreateDirectory(Go9.GetAppDataGoing32Dir());
                } catch (Exception e) {
                    Trace.WriteLine("G9MAI GoingDeployHandler [DeployProfile]:" + e.Message);
                    return;
                }
            }
            // GetFiles lists only top-level files, and it copies every staged file, not just the
            // names in supportFileList. Existing files are overwritten, and a file that fails to
            // copy is skipped while the loop continues.
            foreach (FileInfo tmpFile in folder.GetFiles()) {
                try {
                   Trace.WriteLine("G9MAI GoingDeployHandler [DeployProfile]: CopyTo :" + tmpFile.Name);
                   tmpFile.CopyTo(Path.Combine(Go9.GetAppDataGoing32Dir(), tmpFile.Name), true);
                } catch (Exception e) {
                }
            }
        }

        private void CopyDeployFile(String source, String target) {
            // A missing source is skipped, so a partial source directory leaves a partial stage
            // without any error.
            if(!File.Exists(source)) {
                return;
            }
            try {
                File.Copy(source, target, true);
            } catch (Exception e) {
            }
        }

        private Boolean DeployFolderExist(String targetFolder) {
            return Directory.Exists(targetFolder);
        }

        private void InitDeployFolder(String targetFolder) {
            if (DeployFolderExist(targetFolder)) {
                try {
                    Directory.Delete(m_deployTargetPath, true);
                } catch (Exception e) {
                    Trace.WriteLine("G9MAI GoingDeployHandler [InitDeployFolder]:" + e.Message);
                    // The dialog is modal and blocks here until dismissed. The method then
                    // continues and tries to create the folder.
                    ShowMessage("部署過程中，發生異常.");
                }
            }
            try {
                Directory.CreateDirectory(m_deployTargetPath);
            } catch (Exception e) {
                Trace.WriteLine("G9MAI GoingDeployHandler [InitDeployFolder]:" + e.Message);
                ShowMessage("建立部署資料夾，發生異常.");
            }
        }

        private void ShowMessage(String Msg) {
            // Blocks the calling thread until the user closes the box.
            MessageBox.Show(Msg);
        }

    }
}
