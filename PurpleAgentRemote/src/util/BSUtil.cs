/*
 * Helpers for a locally installed app player. One runs its installer and waits for it to finish.
 * The others read the app player's entry under HKLM\SOFTWARE to find its shared folder, its
 * version, whether HD-Agent.exe is present, and its uninstaller path. Each registry helper opens
 * the 64-bit or 32-bit registry view to match the operating system and reads one value from the
 * same subkey. Any exception, such as a missing subkey or value, becomes an empty string or false.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace PurpleAgentRemote.util
{
    public class BSUtil
    {
        public static void AppPlayerInstall(string path)
        {
            // This blocks the calling thread until the installer exits, and its exit code is not
            // read.
            using (Process p = new Process()) {
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.FileName = path;
                p.StartInfo.CreateNoWindow = true;
                // Both -pf and -pd get the installer's own folder, quoted; for example,
                // C:\Setup\x.exe yields -s -pf="C:\Setup" -pd="C:\Setup".
                p.StartInfo.Arguments = "-s " +
                    "-pf=\"" + Path.GetDirectoryName(path) + "\" " +
                    "-pd=\"" + Path.GetDirectoryName(path) + "\"";
                p.Start();
                p.WaitForExit();
            }
        }
        public static string GetSharedFolder()
        {
            try {
                RegistryKey key;
                // The view follows the OS bitness, so a 32-bit process on 64-bit Windows still
                // reads the 64-bit hive.
                if (Environment.Is64BitOperatingSystem) {
                    key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                }
                else {
                    key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                }
                // OpenSubKey returns null when the key is absent; the next GetValue then throws,
                // and the catch turns that into "".
                key = key.OpenSubKey("SOFTWARE\\BlueStacks_priravio");
                StringBuilder path = new StringBuilder(key.GetValue("DataDir")?.ToString());
                // The text is appended without a separator, so a DataDir of C:\Data\ gives
                // C:\Data\UserData\SharedFolder. A missing DataDir gives just the relative
                // UserData\SharedFolder.
                path.Append("UserData\\SharedFolder");
                return path.ToString();
            }
            catch (Exception) {
                return "";
            }
        }
        public static string GetAppPlayerVersion()
        {
            try {
                RegistryKey key;
                if (Environment.Is64BitOperatingSystem) {
                    key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                }
                else {
                    key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                }
                key = key.OpenSubKey("SOFTWARE\\BlueStacks_priravio");
                // A missing Version value yields null rather than "", since only exceptions reach
                // the catch.
                return key.GetValue("Version")?.ToString();
            }
            catch (Exception) {
                return "";
            }
        }
        public static bool InstalledAppPlayer()
        {
            try {
                RegistryKey key;
                if (Environment.Is64BitOperatingSystem) {
                    key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                }
                else {
                    key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                }
                key = key.OpenSubKey("SOFTWARE\\BlueStacks_priravio");
                // A missing InstallDir value makes ToString throw, which reports false; otherwise
                // the result is whether HD-Agent.exe exists in that folder.
                return File.Exists(Path.Combine(key.GetValue("InstallDir").ToString(), "HD-Agent.exe"));
            }
            catch (Exception) {
                return false;
            }
        }
        public static string GetUnInstallFullPath()
        {
            try {
                RegistryKey key;
                if (Environment.Is64BitOperatingSystem) {
                    key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                }
                else {
                    key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                }
                key = key.OpenSubKey("SOFTWARE\\BlueStacks_priravio");
                // The path is built without checking that the uninstaller file exists.
                return Path.Combine(key.GetValue("InstallDir").ToString(), "BlueStacksUninstaller.exe");
            }
            catch (Exception) {
                return "";
            }
        }
    }
}
