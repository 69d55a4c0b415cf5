/*
 * Reads the command line of every running process with a given image name through a WMI query on
 * Win32_Process, keyed by process id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Shell;
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Data.Game;
using ZalvoMex.Extensions;
using ZalvoMex.Helpers.Proxy;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Natives;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using ZalvoMex.ViewModels;
using Formula.Core.Handlers;
using ZalvoMex.Handlers;
using File = System.IO.File;

namespace ZalvoMex.Helpers
{
    public static class GameProcessHelper
    {
        private const string CommandLine = "CommandLine";
        private const string ProcessId = "ProcessId";

        /// <summary>
        /// The command line of each running process named <paramref name="processName"/> (with its
        /// extension), by process id, as WMI reports them.
        /// </summary>
        public static Dictionary<int, string> GetCommandLines(string processName)
        {
            // The name must match the full image name, such as game.exe. Only the two columns
            // named by the constants are asked for.
            using (var searcher = new ManagementObjectSearcher($"SELECT {ProcessId}, {CommandLine} FROM Win32_Process WHERE Name = '{processName}'"))
            using (var results = searcher.Get())
            {
                // ProcessId arrives as an unsigned WMI value and is converted to int. CommandLine
                // gives null when the property holds no string, as when it can't be read. No
                // matching process gives an empty dictionary.
                return results.Cast<ManagementBaseObject>().ToDictionary(x => Convert.ToInt32(x[ProcessId]), x => x[CommandLine] as string);
            }
        }
    }
}
