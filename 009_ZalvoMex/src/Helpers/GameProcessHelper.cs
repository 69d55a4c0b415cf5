using System.IO;
using System.Windows;
using System.Windows.Shell;
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Core.Logging;
using Formula.Core.Win32;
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
using Microsoft.Win32.TaskScheduler;
using Formula.Core.Handlers;
using ZalvoMex.Handlers;
using File = System.IO.File;

namespace ZalvoMex.Helpers
{
    public static class GameProcessHelper
    {
        /// <summary>
        /// Property names read from each process's query result; they must match the query exactly.
        /// </summary>
        private const string CommandLine = "CommandLine";
        private const string ProcessId = "ProcessId";
    }
}
