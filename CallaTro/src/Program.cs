/*
 * Starts the settings program. If another process from the same executable path is already
 * running, it brings that window forward and exits. Otherwise it sets the zh-TW UI culture, reads
 * the /init, /silent and /opentabname: switches into static fields, and either runs only the
 * initial-config form in init mode or, when no config file exists, shows the init dialog before
 * the main window. The static properties let other parts of the program read the switches after
 * Main has parsed them.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using System.Diagnostics;
using CSharpShareCode;
using System.Runtime.InteropServices;
using System.Threading;

namespace CallaTro
{
    static class Program
    {
        #region native methods

        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Normal window.
        /// </summary>
        private const int SW_SHOWNORMAL = 1;

        #endregion

        /// <summary>
        /// 主要的應用程式進入點。
        /// </summary>
        [STAThread]
        static void Main(string[] argv)
        {
            // Checked before anything else, so a second launch changes no settings and shows no
            // window of its own.
            Process instance = RunningInstance();
            if (instance != null)
            {
                ShowRunningInstance(instance);
                return;
            }

            Application.EnableVisualStyles();
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-TW");
            Application.SetCompatibleTextRenderingDefault(false);

            //#Old VirtualStore reg-setting clean.
            try
            {
                //呼叫GO9-MAIP程式，清除舊目錄下的VIRTUALSTORE的機碼。
                ExternalApplication.CallGo9ManualAddImeAP("/CleanVirtualStoreRegInfo", false, false);
            }
            catch (Exception) { }

            // Switches are matched case-insensitively. For /opentabname: the prefix is removed and
            // the rest keeps its original casing, so "/OpenTabName:Appearance" gives "Appearance".
            // Text before the prefix is kept too, so "x/opentabname:y" gives "xy".
            foreach (string strArg in argv)
            {
                if(strArg.ToLower().Equals("/init"))
                {
                    m_isInit = true;
                }
                else if (strArg.ToLower().Equals("/silent"))
                {
                    m_isInitSilent = true;
                }
                else if (strArg.ToLower().IndexOf("/opentabname:") >= 0)
                {
                    m_initTabName = strArg.Remove(strArg.ToLower().IndexOf("/opentabname:"), "/opentabname:".Length);
                }
            }
            // Runs only after all arguments are parsed, so /silent is seen whatever its position.
            // In init mode the program ends once the init form closes, and the config-file check
            // below never runs.
            if (IsInitWindow())
            {
                return;
            }

            
            // A missing file is handled by the modal dialog before the main form is created.
            if (!(System.IO.File.Exists(PreferenceShareLibrary<RadioButton>.ConfigPath)))
            {
                using (InitDefaultConfigForm initializeDialog = new InitDefaultConfigForm())
                {
                    initializeDialog.ShowDialog();
                }
            }

            Application.Run(new CallaTro()); 
        }

        private static string m_initTabName = "";
        public static string OpenTabPageName
        {
            get { return m_initTabName; }
        }

        //初始:true。
        private static bool m_isInit=false;
        /// <summary>
        /// Set by /init and read by IsInitWindow.
        /// </summary>
        public static bool InitMode 
        {
            get { return m_isInit; }
        }

        //初始:是否為安靜安裝模式。
        private static bool m_isInitSilent = false;
        public static bool InitSilentMode
        {
            get { return m_isInitSilent; }
        }

        /// <summary>
        /// In init mode, runs the init form as the application's message loop and returns true once
        /// it closes; otherwise returns false without showing anything.
        /// </summary>
        public static bool IsInitWindow()
        {
            if (InitMode)
            {
                Application.Run(new InitDefaultConfigForm(InitSilentMode));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the first match is returned; an executable started from another path is not treated
        /// as a running copy, because the paths must be equal as exact strings after "/" is
        /// replaced by "\\".
        /// </summary>
        public static Process RunningInstance()
        {
            // Another process with the same name, started from this program's file, counts as a
            // running copy; this process is skipped by its Id.
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);

            //Loop through the running processes in with the same name
            foreach (Process process in processes)
            {
                //Ignore the current process
                if(process.Id != current.Id)
                {
                    if(Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == process.MainModule.FileName)
                    {
                        return process;
                    }
                }
            }
            return null;
        }

        public static void ShowRunningInstance(Process instance)
        {
            // Restores the other window to normal size and then brings it to the foreground.
            ShowWindowAsync(instance.MainWindowHandle, SW_SHOWNORMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }

    }
}
