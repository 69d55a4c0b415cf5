using Formula.Agents.Extensions;
using Formula.Agents.Interfaces;
using Formula.Agents.Models;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Microsoft.Win32;
using ZalvoMex.Common;
using ZalvoMex.Common.AgentCommand;
using ZalvoMex.Models;
using ZalvoMex.Services.Modules;
using ZalvoMex.UI.InGameBrowser.Prints;
using ZalvoMex.Utility.Printer;
using ZalvoMex.Utility.TempFileStreamer;
using System;
using static Formula.Core.Extensions.ProcessExtensions;
using PrintDialog = System.Windows.Controls.PrintDialog;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플 전용 박스 수신자
    /// </summary>
    public class PurpleBoxReceiver : IPurpleBoxReceiver
    {
        /// <summary>
        /// Resolved at first use.
        /// </summary>
        private readonly Lazy<IPurpleBoxService> _lazyPurpleBoxService;
    }
}
