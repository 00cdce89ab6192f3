/*
 * Reads the first command-line switch and dispatches it. Profile deployment jobs go to
 * GoingDeployHandler and permission or virtual-store jobs go to UserAccessControl. RunOnce jobs
 * walk the stored user profiles through WindowsProfileHandler, with SetRegistryRunOnceHandler as
 * the callback: it mounts each NTUSER.DAT under HKU and writes or deletes one RunOnce value.
 * Commands that need administrator rights first pass through RunAdminMode, which hands the
 * argument line plus a /StopCreateProcess marker to another process and stops the current one.
 * With no recognized switch, the IME layout is added to the current user's Preload list, moved to
 * the front and given its hotkey; then, unless /ReorderOnly was given, the main form is shown.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;
using System.Security.Principal;
using System.Runtime.InteropServices;

namespace Go9ManualAddIme
{
    internal class Program
    {

        const int KLF_REORDER = 0x00000008;  // Reorders the current list of active input locales such that the most recently added input locale is first in the list.

        /// <summary>
        /// Win32 LoadKeyboardLayout takes the layout identifier as a string of eight hex digits,
        /// the same form as the Preload values, and returns a layout handle. SetGoingQuickKey
        /// ignores that handle.
        /// </summary>
        [DllImport("user32", EntryPoint = "LoadKeyboardLayout")]
        static extern UInt32 LoadKeyboardLayout(string pwszKLID, UInt32 Flags);

        /// <summary>
        /// Parsed form of a switch. GetCommandArgv holds the exact strings, and None stands for a
        /// missing or unknown one. StopCreateProcess has no case in Main and is only looked for in
        /// second position, as the marker that keeps RunAdminMode from handing off again.
        /// </summary>
        enum CommandArgv
        { 
            None,
            RegGoing9Hive,
            UnRegGoing9Hive,
            ReorderOnly,
            StopCreateProcess,
            CleanVirtualStoreRegInfo,
            RestoreVirtualStoreRegInfo,
            SetACL_DB,
            SetACL_RegInfo,
            SetACL_UserProfiles,
            DeployRunOnce_ReorderOnly,
            DeployRunOnce_Profiles,
            UnDeployRunOnce_ReorderOnly,
            UnDeployRunOnce_Profiles,
            DeployProfiles,
            CopyDeployData,
            DeleteDeployData,
            DeleteProfiles,
            DeployProfilesSilentMode
        }

        /// <summary>
        /// Carries the raw argument that follows /CopyDeployData. It is the empty string when no
        /// such argument was given.
        /// </summary>
        internal struct CommandArgvData
        {
            public string ArgvData;            
        }

        [STAThread]
        static void Main(string[] argv)
        {

            // Only the first two arguments are parsed as switches. The second one matters only to
            // the admin check, where it may be the /StopCreateProcess marker.
            CommandArgv firstCommand = GetCommandArgv(argv,0);
            CommandArgv secondCommand = GetCommandArgv(argv, 1);
            Trace.WriteLine("G9MAI [Main] Argv : "+firstCommand);
            switch (firstCommand)
            {
                // Deploys profiles and then sets the layout and hotkey for the current user. The
                // silent variant below skips that second step, and so also skips the message boxes
                // it can show.
                case CommandArgv.DeployProfiles:
                    Trace.WriteLine("G9MAI [Switch] DeployProfiles");
                    GoingDeployHandler goingDeployHandler = new GoingDeployHandler();
                    goingDeployHandler.DeployProfile();
                    SetGoingQuickKey();
                    return;
                case CommandArgv.DeployProfilesSilentMode:
                    Trace.WriteLine("G9MAI [Switch] DeployProfilesSilentMode");
                    GoingDeployHandler goingDeployHandlerSilent = new GoingDeployHandler();
                    goingDeployHandlerSilent.DeployProfile();                    
                    return;
                // argv[1] is passed through unparsed, so /CopyDeployData with no further argument
                // hands over an empty string.
                case CommandArgv.CopyDeployData:
                    Program.CommandArgvData cmdArgvData = GetCommandArgvData(argv, 1);
                    Trace.WriteLine("G9MAI [Switch] CopyDeployData Argv : " + cmdArgvData.ArgvData);
                    GoingDeployHandler goingDeployCopyHandler = new GoingDeployHandler();
                    goingDeployCopyHandler.CopyDeployData(cmdArgvData);
                    return;
                case CommandArgv.DeleteDeployData:
                    GoingDeployHandler goingDeployCopyHandlerDel = new GoingDeployHandler();
                    goingDeployCopyHandlerDel.DeleteDeployData();
                    return;
                case CommandArgv.DeleteProfiles:
                    GoingDeployHandler goingDeployDelProfHandler = new GoingDeployHandler();
                    goingDeployDelProfHandler.DeleteProfile();
                    return;

                // Both modes visit the same profiles and differ only in whether
                // SetRegistryRunOnceHandler writes or deletes the RunOnce value. The work runs
                // only once the process has administrator rights.
                case CommandArgv.RegGoing9Hive:
                case CommandArgv.UnRegGoing9Hive:
                    // A false result means either the work was handed to another process, or this
                    // process already is that hand-off and still lacks the rights. Either way, it
                    // ends here without doing the work.
                    if (!Program.RunAdminMode(secondCommand,argv))
                    {
                        return;
                    }
                    Program.RegGoing9HiveProcess(firstCommand);
                    return; //直接離開
                // The command stored in each profile's RunOnce key starts this executable again
                // with /ReorderOnly. At that user's next logon it then only reorders the layouts
                // and exits without showing the form.
                case CommandArgv.DeployRunOnce_ReorderOnly:
                    string installFolder = CSharpShareCode.Go9.GetGoing9InstallDir();
                    Trace.WriteLine("G9MAI [Switch] DeployRunOnce_Profiles , Get installFolder : " + installFolder);                    
                    Program.DeployRunOnceAPP_ForAllUser_DefaultUser(firstCommand,installFolder + @"\Go9ManualAddIme.exe /ReorderOnly");                    
                    return; //直接離開
                case CommandArgv.DeployRunOnce_Profiles:                    
                    string installFolder2 = CSharpShareCode.Go9.GetGoing9InstallDir();
                    Trace.WriteLine("G9MAI [Switch] DeployRunOnce_Profiles , Get installFolder : " + installFolder2);                    
                    Program.DeployRunOnceAPP_ForAllUser_DefaultUser(firstCommand, installFolder2 + @"\Go9ManualAddIme.exe /DeployProfiles");
                    return; //直接離開
                // Removal only deletes a RunOnce value, so no command string is needed and an
                // empty one is passed.
                case CommandArgv.UnDeployRunOnce_ReorderOnly:                    
                case CommandArgv.UnDeployRunOnce_Profiles:
                    Program.DeployRunOnceAPP_ForAllUser_DefaultUser(firstCommand, "");
                    return; //直接離開
                case CommandArgv.CleanVirtualStoreRegInfo:
                case CommandArgv.RestoreVirtualStoreRegInfo:
                    //以下兩個命令不需要提升為管理者，所以不需要中途開一個子process
                    Program.UserAccessControlProcess(firstCommand);
                    return; //直接離開
                // Permission changes need administrator rights, so these commands go through the
                // same hand-off as the hive commands.
                case CommandArgv.SetACL_DB:
                case CommandArgv.SetACL_RegInfo:
                case CommandArgv.SetACL_UserProfiles:

                    if (!Program.RunAdminMode(secondCommand, argv))
                    {
                        return;
                    }
                    Program.UserAccessControlProcess(firstCommand);
                    return; //直接離開
                // Reached with no switch, an unknown one, /ReorderOnly, or /StopCreateProcess in
                // first position.
                default:
                    SetGoingQuickKey();
                    break;
            }

            // /ReorderOnly stops after the layout step, before the file creation and the form.
            if (firstCommand == CommandArgv.ReorderOnly)
            {
                return;
            }

            try
            {
                // Creates an empty file at the returned path when nothing exists there. Any
                // failure is ignored, so the form still opens.
                if (!File.Exists(CSharpShareCode.Go9.GetAppDataGoing32Dir()))
                {
                    File.Create(CSharpShareCode.Go9.GetAppDataGoing32Dir()).Close();
                }

            }
            catch (Exception e)
            {
            }
            
            CSharpShareCode.ExternalApplication.CallPreferencesAP(true, true);
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks until the main form closes, which ends the process.
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Returns true only when the process already has administrator rights. Otherwise, unless
        /// the second argument is the /StopCreateProcess marker, it passes the original argument
        /// line with that marker appended to the helper. For example, argv ["/SetACL_DB"] becomes
        /// "/SetACL_DB /StopCreateProcess". The second process then sees the marker as its second
        /// switch and, if it is still not administrator, returns false without handing off again.
        /// </summary>
        private static bool RunAdminMode(CommandArgv secondCommand,string[] argv)
        {
                        
            if (!CSharpShareCode.Go9.IsAdministrator())
            {
                if (secondCommand != CommandArgv.StopCreateProcess)
                {
                    CSharpShareCode.ExternalApplication.CallGo9ManualAddImeAP(ConvertToArgumentsLine(argv) + " /StopCreateProcess", false, true);
                }
                return false;
            }
            return true;

        }

        /// <summary>
        /// Reads one raw argument without mapping it to a switch. An index past the end yields an
        /// empty ArgvData rather than an exception.
        /// </summary>
        private static Program.CommandArgvData GetCommandArgvData(string[] argv, int index)
        {
            Program.CommandArgvData aData = new Program.CommandArgvData();
            aData.ArgvData = "";

            if (argv.Length < (index + 1))
            {
                return aData;
            }

            aData.ArgvData = argv[index];
            
            return aData;
        }

        /// <summary>
        /// Matches are exact and case-sensitive, so "/reorderonly" yields None. The silent deploy
        /// switch is spelled "/DeployProfiles_SilentMode", with an underscore that the enum name
        /// lacks.
        /// </summary>
        private static Program.CommandArgv GetCommandArgv(string[] argv, int index)
        {
            
            // Guards the index: with argv ["/ReorderOnly"], index 1 gives None.
            if (argv.Length < (index + 1))
            {
                return CommandArgv.None;
            }

            switch (argv[index])
            { 
                case "/RegGoing9Hive":
                    return Program.CommandArgv.RegGoing9Hive;
                case "/UnRegGoing9Hive":
                    return Program.CommandArgv.UnRegGoing9Hive;
                case "/ReorderOnly":
                    return Program.CommandArgv.ReorderOnly;
                case "/CleanVirtualStoreRegInfo":
                    return Program.CommandArgv.CleanVirtualStoreRegInfo;
                case "/RestoreVirtualStoreRegInfo":
                    return Program.CommandArgv.RestoreVirtualStoreRegInfo;
                case "/SetACL_DB":
                    return Program.CommandArgv.SetACL_DB;
                case "/SetACL_RegInfo":
                    return Program.CommandArgv.SetACL_RegInfo;
                case "/SetACL_UserProfiles":
                    return Program.CommandArgv.SetACL_UserProfiles;
                case "/StopCreateProcess":
                    return Program.CommandArgv.StopCreateProcess;
                case "/DeployRunOnce_ReorderOnly":
                    return Program.CommandArgv.DeployRunOnce_ReorderOnly;
                case "/DeployRunOnce_Profiles":
                    return Program.CommandArgv.DeployRunOnce_Profiles;
                case "/UnDeployRunOnce_ReorderOnly":
                    return Program.CommandArgv.UnDeployRunOnce_ReorderOnly;
                case "/UnDeployRunOnce_Profiles":
                    return Program.CommandArgv.UnDeployRunOnce_Profiles;
                case "/DeployProfiles":
                    return Program.CommandArgv.DeployProfiles;
                case "/CopyDeployData":
                    return Program.CommandArgv.CopyDeployData;
                case "/DeleteDeployData":
                    return Program.CommandArgv.DeleteDeployData;
                case "/DeleteProfiles":
                    return Program.CommandArgv.DeleteProfiles;
                case "/DeployProfiles_SilentMode":
                    return Program.CommandArgv.DeployProfilesSilentMode;
                default:
                    return Program.CommandArgv.None;
            }

        }

        /// <summary>
        /// Joins the arguments with single spaces and adds no quotes. For example, ["/SetACL_DB"]
        /// gives "/SetACL_DB".
        /// </summary>
        private static string ConvertToArgumentsLine(string[] argv)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (string curArgv in argv)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(" ");
                }                
                stringBuilder.Append(curArgv);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Looks up the primary IME's layout id. If that IME is absent, it checks for the fallback
        /// IME only to decide whether to show the install prompt, and returns either way. If it is
        /// present, the method adds the id to the current user's Preload list when missing, loads
        /// it with KLF_REORDER, and sets its Ctrl+Shift+0 hotkey. Message boxes report a failed
        /// Preload write or a failed hotkey set.
        /// </summary>
        private static void SetGoingQuickKey()
        {
            // Placeholders passed by ref to GetAsianImeKeyboardLayout. profileName is the id that
            // is then compared with the Preload values and passed to LoadKeyboardLayout.
            byte[] layoutData = new byte[4];
            string profileName = "00000000";
            bool bExistKBLayout = false;

            CSharpShareCode.Go9Hotkey go9Hotkey = new CSharpShareCode.Go9Hotkey();
            if (!go9Hotkey.GetAsianImeKeyboardLayout("GOING9.IME", ref profileName, ref layoutData))
            {
                //自然輸入9沒安裝的情形 
                if (!go9Hotkey.GetAsianImeKeyboardLayout("OVIMEnglishIME.ime", ref profileName, ref layoutData))
                {
                    System.Windows.Forms.MessageBox.Show("請您先安裝自然輸入9，再執行本程式!", "自然輸入9啟動設定");
                }
                return; 
            }
            else
            {
                // Opened writable because a missing id is added below as a new numbered value.
                RegistryKey subKey = Registry.CurrentUser.OpenSubKey(@"Keyboard Layout\Preload", true); 

                try
                {

                    // The id is compared as an exact string, so the same layout written in another
                    // letter case counts as absent.
                    foreach (string valueName in subKey.GetValueNames())
                    {
                        string keybLayout = Convert.ToString(subKey.GetValue(valueName));
                        if (keybLayout == profileName)
                        {
                            bExistKBLayout = true;
                            break;
                        }
                    }

                    // Only a missing id is added, so repeated runs do not create duplicate Preload
                    // entries.
                    if (!bExistKBLayout)
                    {
                        try
                        {
                            // New Preload entries are named by count plus one, or the next number
                            // not yet taken. With values "1" to "3" present, or "1" and "3", the new
                            // one is named "4".
                            int valueCount = subKey.ValueCount + 1;
                            while (subKey.GetValue(Convert.ToString(valueCount)) != null)
                            {
                                valueCount++;
                            }
                            subKey.SetValue(Convert.ToString(valueCount), profileName);
                        }
                        catch (Exception ex1)
                        {
                            System.Windows.Forms.MessageBox.Show(ex1.Message);
                            go9Hotkey = null;
                            return;
                        }


                    }


                    LoadKeyboardLayout(profileName, KLF_REORDER); //Reorders the current list of active input locales such that the most recently added input locale is first in the list.


                    // The hotkey is set whether or not the id was already present. A failure here
                    // ends the method with a message.
                    if (!go9Hotkey.SetHotkey_CtrlShift0("GOING9.IME"))
                    {
                        System.Windows.Forms.MessageBox.Show("很抱歉，目前無法將自然輸入法快速鍵設為Ctrl+Shift+0，請您手動設定！", "自然輸入9啟動設定");
                        go9Hotkey = null;
                        return;
                    }

                }
                finally
                {
                    // Released in finally so the key handle closes on every exit from the try,
                    // including the early returns.
                    if (subKey != null)
                        subKey.Dispose();
                }

                go9Hotkey = null;
            }
        }

        /// <summary>
        /// Runs one UserAccessControl operation per mode; modes without a case do nothing. Where
        /// elevation is needed, Main has already checked it.
        /// </summary>
        private static void UserAccessControlProcess(CommandArgv regMode)
        {
            UserAccessControl uac = new UserAccessControl();
            switch (regMode)
            {
                
                case CommandArgv.CleanVirtualStoreRegInfo:
                    uac.CleanRegInfoVirtualizedFile();
                    break;
                case CommandArgv.RestoreVirtualStoreRegInfo:
                    uac.RestoreRegInfoVirtualizedFile();
                    break;
                case CommandArgv.SetACL_DB:
                    uac.SetACL_DBFiles();
                    break;
                case CommandArgv.SetACL_RegInfo:
                    uac.SetACL_RegInfoFiles();                    
                    break;
                case CommandArgv.SetACL_UserProfiles:
                    uac.SetACL_UserProfiles();  
                    break;
            }
            
        }

        /// <summary>
        /// The RunOnce command is the quoted path of this executable with no switch, so at that
        /// user's next logon it takes the default path: the layout step, then the form. The quotes
        /// keep an install path with spaces as one program name.
        /// </summary>
        private static void RegGoing9HiveProcess(CommandArgv regMode)
        {            

                string installFolder = CSharpShareCode.Go9.GetGoing9InstallDir();
                WindowsProfileHandler<CommandArgv> wph = new WindowsProfileHandler<CommandArgv>();
                wph.FindProfile(WindowsProfileHandler<CommandArgv>.SearchType.Both, new WindowsProfileHandler<CommandArgv>.fireProfileCallback(SetRegistryRunOnceHandler), regMode, "\"" + installFolder + "\\Go9ManualAddIme.exe\"");
                
        }


        /// <summary>
        /// Same profile walk as RegGoing9HiveProcess, but with the caller's command line. The mode
        /// decides which RunOnce value name is written or deleted.
        /// </summary>
        private static void DeployRunOnceAPP_ForAllUser_DefaultUser(CommandArgv regMode,string executeApp)
        {
            Trace.WriteLine("G9MAI [DeployRunOnceAPP_ForAllUser_DefaultUser] , regMode: " + regMode.ToString() + " + executeApp: " + executeApp); 
            WindowsProfileHandler<CommandArgv> wph = new WindowsProfileHandler<CommandArgv>();
            wph.FindProfile(WindowsProfileHandler<CommandArgv>.SearchType.Both, new WindowsProfileHandler<CommandArgv>.fireProfileCallback(SetRegistryRunOnceHandler), regMode , executeApp);
            
        }

        

        
        /// <summary>
        /// Called once per profile hive file. It mounts the file under a fixed HKU name through
        /// CallOS_RegAp with reg-style LOAD and UNLOAD arguments, opens or creates that user's
        /// RunOnce key, writes or deletes the value for regMode, and unloads again. Because the
        /// mount name is fixed, profiles are handled one after another. If LOAD fails the method
        /// returns at once; other errors are swallowed so the walk moves on to the next profile.
        /// </summary>
        private static void SetRegistryRunOnceHandler(string profileFilePath, CommandArgv regMode, string executeApp)
        {
            Trace.WriteLine("G9MAI [SetRegistryRunOnceHandler] , profileFilePath : " + profileFilePath + ", executeApp : " + executeApp);

            string installFolder = CSharpShareCode.Go9.GetGoing9InstallDir();
            // The path is relative to HKU, so it points into the mounted hive, not the current
            // user's own.
            string regPathName = @"Going9Hive\Software\Microsoft\Windows\CurrentVersion\RunOnce";
            string unregArgu = " UNLOAD HKU\\Going9Hive";
            string regArgu = "";
            Trace.WriteLine("G9MAI [SetRegistryRunOnceHandler] , installFolder : " + installFolder);
            //先嘗試卸除相關的Key以防無法LOAD之機碼

            using (RegistryKey mountedHive = Microsoft.Win32.Registry.Users.OpenSubKey("Going9Hive"))
            {
                // A mount left over from an earlier run would make LOAD fail, so any existing one
                // is unloaded first, once this handle to it is closed.
                if (mountedHive != null)
                {
                    mountedHive.Close();
                    CSharpShareCode.ExternalApplication.CallOS_RegAp(unregArgu);                    
                }
            }

            // The quotes let a profile path with spaces reach LOAD as one argument.
            regArgu = " LOAD HKU\\Going9Hive \"" + profileFilePath + "\"";            
            if (!CSharpShareCode.ExternalApplication.CallOS_RegAp(regArgu))
            {                
                return;
            }

            RegistryKey subKey = null;
            try
            {
                using (subKey = Registry.Users.OpenSubKey(@"Going9Hive\Software\Microsoft\Windows\CurrentVersion\"))//存放自啟載路徑的RegistryKey
                {
                    

                    subKey = Registry.Users.OpenSubKey(@"Going9Hive\Software\Microsoft\Windows\CurrentVersion\");//存放自啟載路徑的RegistryKey
                    // A hive that lacks the CurrentVersion key is unloaded and left untouched
                    // rather than given a new tree.
                    if (subKey != null)
                    {
                        subKey.Close();
                        // Opened writable. If the RunOnce key is missing, CreateSubKey makes it
                        // and returns it open for writing.
                        subKey = Registry.Users.OpenSubKey(regPathName, true);
                        
                        if (subKey == null)
                        {//True Write ,False ReadOnly   
                            subKey = Registry.Users.CreateSubKey(regPathName);
                        }
 
                    }
                    else
                    {//存放自啟載路徑的RegistryKey
                        CSharpShareCode.ExternalApplication.CallOS_RegAp(unregArgu);
                        return;
                    }
                }

                switch (regMode)
                {
                    case CommandArgv.RegGoing9Hive:
                        Trace.WriteLine("G9MAI [SetRegistryRunOnceHandler] , RegGoing9Hive , executeApp : " + executeApp);
                        // Each mode has its own value name, so the plain, reorder and deploy
                        // entries can sit side by side in one RunOnce key.
                        subKey.SetValue("Going9", executeApp, RegistryValueKind.String);
                        break;
                    case CommandArgv.DeployRunOnce_ReorderOnly:
                        Trace.WriteLine("G9MAI [SetRegistryRunOnceHandler] , DeployRunOnce_ReorderOnly , executeApp : " + executeApp);
                        subKey.SetValue("Going9DeployReorderOnly", executeApp, RegistryValueKind.String);
                        break;
                    case CommandArgv.DeployRunOnce_Profiles:
                        Trace.WriteLine("G9MAI [SetRegistryRunOnceHandler] , DeployRunOnce_Profiles , executeApp : " + executeApp);
                        subKey.SetValue("Going9DeployProfiles", executeApp, RegistryValueKind.String);
                        break;
                    case CommandArgv.UnRegGoing9Hive:
                        Trace.WriteLine("G9MAI [SetRegistryRunOnceHandler] , UnRegGoing9Hive");
                        // With throwOnMissingValue false, removing an absent value does nothing.
                        // Undeploying twice, or on a profile that never got the value, is not an
                        // error.
                        subKey.DeleteValue("Going9", false);
                        break; 
                    case CommandArgv.UnDeployRunOnce_ReorderOnly:
                        Trace.WriteLine("G9MAI [SetRegistryRunOnceHandler] , Going9DeployReorderOnly");
                        subKey.DeleteValue("Going9DeployReorderOnly", false);
                        break;
                    case CommandArgv.UnDeployRunOnce_Profiles:
                        Trace.WriteLine("G9MAI [SetRegistryRunOnceHandler] , UnDeployRunOnce_Profiles");
                        subKey.DeleteValue("Going9DeployProfiles", false);
                        break;
                    // Other modes change nothing, but the key is still closed and the hive still
                    // unloaded.
                    default:                        
                        break;
                }
                subKey.Close();
            }
            catch (System.Exception)
            {
                return;
            }
            finally 
            {
                // Always closes the RunOnce key and unloads, so the profile's hive file is released
                // before the next profile is mounted.
                if (subKey != null)
                    subKey.Close();
                CSharpShareCode.ExternalApplication.CallOS_RegAp(unregArgu);
            }
        }

    }
}
