/*
 * Windows helpers for an app player: they run its installer and read its install data from one
 * subkey under SOFTWARE in the local-machine registry. Each reader picks the 64-bit or 32-bit
 * registry view by operating system bitness and opens that same subkey. So a 32-bit process on
 * 64-bit Windows still reads the 64-bit view. Every reader catches all exceptions and returns an
 * empty string or false instead.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace PurpleAgentRemote.NetStandard.util {
    public class BSUtil {
        public static void AppPlayerInstall(string path) {
            // Runs the executable at path with no shell and no window. It passes -s and sets both
            // -pf and -pd to the quoted folder that holds path, so C:\setup\x.exe gives
            // -pf="C:\setup" -pd="C:\setup". The call blocks until the process exits.
            using (var process = new Process()) {
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.FileName = path;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.Arguments = $"-s -pf=\"{Path.GetDirectoryName(path)}\" -pd=\"{Path.GetDirectoryName(path)}\"";
                process.Start();
                process.WaitForExit();
            }
        }
        public static string GetSharedFolder() {
            try {
                RegistryKey regkey;
                if (Environment.Is64BitOperatingSystem) {
                    regkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                } else {
                    regkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                }
                regkey = regkey.OpenSubKey(@"SOFTWARE\BlueStacks_priravio");
                var value = regkey.GetValue("DataDir")?.ToString();
                var sb = new StringBuilder(value);
                // The suffix is appended without a separator, so DataDir must end in a backslash:
                // "D:\data\" yields "D:\data\UserData\SharedFolder". If DataDir is absent, the
                // result is the suffix alone.
                sb.Append("UserData\\SharedFolder");
                return sb.ToString();
            } catch (Exception) {
                return "";
            }
        }
        public static string GetAppPlayerVersion() {
            try {
                RegistryKey regkey;
                if (Environment.Is64BitOperatingSystem) {
                    regkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                } else {
                    regkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                }
                regkey = regkey.OpenSubKey(@"SOFTWARE\BlueStacks_priravio");
                // A missing subkey throws and gives "", but a missing Version value gives null.
                return regkey.GetValue("Version")?.ToString();
            } catch (Exception) {
                return "";
            }
        }
        public static bool InstalledAppPlayer() {
            try {
                RegistryKey regkey;
                if (Environment.Is64BitOperatingSystem) {
                    regkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                } else {
                    regkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                }
                regkey = regkey.OpenSubKey(@"SOFTWARE\BlueStacks_priravio");
                // True only when HD-Agent.exe exists in InstallDir; a missing subkey or InstallDir
                // value throws and yields false.
                return File.Exists(Path.Combine(regkey.GetValue("InstallDir").ToString(), "HD-Agent.exe"));
            } catch (Exception) {
                return false;
            }
        }
        public static string GetUnInstallFullPath() {
            try {
                RegistryKey regkey;
                if (Environment.Is64BitOperatingSystem) {
                    regkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                } else {
                    regkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                }
                regkey = regkey.OpenSubKey(@"SOFTWARE\BlueStacks_priravio");
                // The path is built but not checked, so it is returned whether or not the
                // uninstaller file exists.
                return Path.Combine(regkey.GetValue("InstallDir").ToString(), "BlueStacksUninstaller.exe");
            } catch (Exception) {
                return "";
            }
        }
    }
}
