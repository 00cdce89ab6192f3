/*
 * Starts external processes in two ways. System tools run hidden and are waited for, and their
 * exit code is returned. The suite's own programs are resolved against the version 9 install
 * folder and can be elevated or awaited. Only the reg.exe wrapper catches failures and logs them;
 * the other methods let exceptions from Process.Start reach the caller.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace CSharpShareCode
{
    /// <summary>
    /// Starts the system tools and the tool set's own programs; the programs are started from the
    /// install folder.
    /// </summary>
    public static class ExternalApplication
    {
        private static int RunHidden(string fileName, string arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments);
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.CreateNoWindow = true;
            // UseShellExecute must be false for CreateNoWindow to take effect on a console tool.
            startInfo.UseShellExecute = false;
            using (Process process = Process.Start(startInfo))
            {
                // Blocks until the tool ends; ExitCode can only be read after the process has
                // exited.
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private static void StartProgram(string programName, string arguments, bool waitForExit, bool runAsAdmin)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(Go9.GetGoing9InstallDir(), programName), arguments);
            if (runAsAdmin)
            {
                // The runas verb works only through the shell, so elevation needs UseShellExecute
                // true. The user may see a consent prompt, and declining it makes Process.Start
                // throw.
                startInfo.UseShellExecute = true;
                startInfo.Verb = "runas";
            }
            else
            {
                startInfo.UseShellExecute = false;
            }
            // The using block disposes only the Process object; the started program keeps running
            // when waitForExit is false.
            using (Process process = Process.Start(startInfo))
            {
                if (waitForExit)
                {
                    process.WaitForExit();
                }
            }
        }

        /// <summary>
        /// Runs reg.exe with the arguments; true when it exits with 0.
        /// </summary>
        public static bool CallOS_RegAp(string arguments)
        {
            try
            {
                return RunHidden("reg.exe", arguments) == 0;
            }
            catch (Exception ex)
            {
                FileLogController.WriteToErrLog("ExternalApplication.CallOS_RegAp", ex, arguments);
                return false;
            }
        }

        public static void CallOS_iCaclsAp(string arguments)
        {
            RunHidden("icacls.exe", arguments);
        }

        public static void CallOS_MkDirAp(string arguments)
        {
            // mkdir is a cmd built-in rather than an executable, so it runs through cmd /c. The
            // arguments are appended unquoted, so a path containing spaces must carry its own
            // quotes.
            RunHidden("cmd", "/c mkdir " + arguments);
        }

        public static void CallOS_ExplorerAp(string path)
        {
            // The quotes keep a path with spaces as one argument. Explorer is started without
            // waiting for it.
            Process.Start("explorer.exe", "\"" + path + "\"");
        }

        public static void CallGo9ManualAddImeAP(string arguments, bool waitForExit, bool runAsAdmin)
        {
            StartProgram("Go9ManualAddIme.exe", arguments, waitForExit, runAsAdmin);
        }

        public static void CallGoing8to9AP(string arguments, bool waitForExit)
        {
            StartProgram("Going8to9.exe", arguments, waitForExit, false);
        }

        /// <summary>
        /// Starts the settings program with /init and /silent as asked, and waits for it.
        /// </summary>
        public static void CallPreferencesAP(bool init, bool silent)
        {
            // Example: init and silent give "/init /silent". Init alone gives "/init ", which Trim
            // turns into "/init". Neither gives an empty argument string.
            string arguments = (init ? "/init " : "") + (silent ? "/silent" : "");
            StartProgram("CallaTro.exe", arguments.Trim(), true, false);
        }
    }
}
