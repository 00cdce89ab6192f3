/*
 * Walks the user profiles listed under HKLM ProfileList and, when asked, the default user profile.
 * For each one it calls the given callback with the NTUSER.DAT path, passing args and executeApp
 * through untouched; T lets the caller choose the type of that pass-through value. In the
 * ProfileList walk, a profile whose folder equals the profiles directory plus the current user
 * name is left out. An exception thrown by the callback is swallowed, so the remaining profiles
 * are still visited.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Security.Principal;

namespace Go9ManualAddIme
{
    public class WindowsProfileHandler<T>
    {

        public enum SearchType { AllUser, DefaultUser, Both };
        public delegate void fireProfileCallback(string profileFilePath, T args, string executeApp);

        public WindowsProfileHandler()
        {
        }

        /// <summary>
        /// Matches the last folder name exactly and case-sensitively against the three
        /// service-account profile folders.
        /// </summary>
        public bool skipProfileName(string profileName)
        {
            if (profileName == "NetworkService" ||
                profileName == "LocalService"   ||
                profileName == "systemprofile")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts any ProfileList key name containing "S-1-5-21-", the prefix of machine and
        /// domain account SIDs. Well-known service SIDs such as S-1-5-18 fail this test.
        /// </summary>
        public bool isAllowSID(string SID)
        {
            if(SID.IndexOf("S-1-5-21-")>=0)
            {
                return true;
            }
            return false;
        }

        public void FindProfile(WindowsProfileHandler<T>.SearchType searchType, WindowsProfileHandler<T>.fireProfileCallback method, T args, string executeApp)
        {
            Trace.WriteLine("G9MAI [FindProfile] , searchType : " + searchType.ToString() + ", executeApp : " + executeApp);
            using (RegistryKey profileListKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList", false))
            {
                // GetValue expands a REG_EXPAND_SZ value by default, so a stored
                // %SystemDrive%\Users comes back as a full path such as C:\Users.
                String profilesDirectory = profileListKey.GetValue("ProfilesDirectory").ToString();
                Trace.WriteLine("G9MAI [FindProfile] , profilesDirectory : " + profilesDirectory);
                String[] subNameList = profileListKey.GetSubKeyNames();
                String currentUserName = Environment.UserName;
                Trace.WriteLine("G9MAI [FindProfile] , currentUserName : " + currentUserName);
                String currentProfileFolder = profilesDirectory + "\\" + currentUserName;
                Trace.WriteLine("G9MAI [FindProfile] , currentProfileFolder : " + currentProfileFolder);
                int majorVersion = Environment.OSVersion.Version.Major;

                if (searchType == WindowsProfileHandler<T>.SearchType.AllUser || searchType == WindowsProfileHandler<T>.SearchType.Both)
                {
                    foreach (String subName in subNameList)
                    {
                        if (isAllowSID(subName))
                        {
                            RegistryKey profileKey;
                            profileKey = profileListKey.OpenSubKey(subName);
                            try
                            {
                                object profilePath = profileKey.GetValue("ProfileImagePath");
                                if (profilePath != null && profilePath.ToString().Trim() != "")
                                {
                                    DirectoryInfo profileFolder = new DirectoryInfo(profilePath.ToString());
                                    // DirectoryInfo's ToString returns the path it was built from,
                                    // so this names the hive file inside the profile folder.
                                    FileInfo profileFile = new FileInfo(profileFolder + @"\NTUSER.DAT");
                                    Trace.WriteLine("G9MAI [FindProfile] , got Profile Path : " + profileFile.Name);

                                    // The name checked is the text after the last backslash, for
                                    // example "LocalService" for
                                    // C:\Windows\ServiceProfiles\LocalService.
                                    if (this.skipProfileName(profileFolder.FullName.Substring(profileFolder.FullName.LastIndexOf("\\") + 1)))
                                    {
                                        continue;
                                    }

                                    // Both the folder and the hive must exist. The folder must
                                    // also lie under the profiles directory, tested as a
                                    // case-sensitive substring, and must not be the running user's
                                    // folder.
                                    if (profileFolder.Exists && profileFile.Exists
                                        && profileFolder.FullName.IndexOf(profilesDirectory) >= 0 && profileFolder.FullName != currentProfileFolder)
                                    {
                                        try
                                        {
                                            method(profileFile.FullName, args, executeApp);
                                        }
                                        catch(Exception ex)
                                        {
                                        }
                                    }
                                    profileFile = null;
                                    profileFolder = null;
                                }
                            }
                            finally
                            {
                                if (profileKey != null)
                                    profileKey.Dispose();
                            }
                        }
                    }
                }

                if (searchType == WindowsProfileHandler<T>.SearchType.DefaultUser || searchType == WindowsProfileHandler<T>.SearchType.Both)
                {
                    string path = "";
                    // Major version 5 keeps only a folder name in DefaultUserProfile, which is
                    // joined to the profiles directory; version 6 keeps the full path in Default.
                    // Any other major version leaves path empty, so the default profile is not
                    // visited.
                    if (majorVersion >= 5 && majorVersion < 6)
                    {
                        path = profilesDirectory + @"\" + profileListKey.GetValue("DefaultUserProfile").ToString();
                    }
                    else if (majorVersion >= 6 && majorVersion < 7)
                    {
                        path = profileListKey.GetValue("Default").ToString();
                    }
                                       
                    if (path != "")
                    {
                        FileInfo profileFile = new FileInfo(path + @"\NTUSER.DAT");
                        Trace.WriteLine("G9MAI [FindProfile] , got Profile Path : " + profileFile.Name);
                        if (profileFile.Exists)
                        {
                            try
                            {
                                method(profileFile.FullName, args, executeApp);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        profileFile = null;
                    }
                }

            }

        }

    }
}
