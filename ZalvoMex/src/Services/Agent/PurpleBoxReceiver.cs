using Formula.Agents.Models;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Microsoft.Win32;
using ZalvoMex.Common;
using ZalvoMex.Models;
using ZalvoMex.Services.Modules;
using System;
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

        public PurpleBoxReceiver(Lazy<IPurpleBoxService> lazyPurpleBoxService)
        {
            _lazyPurpleBoxService = lazyPurpleBoxService;
        }

        /// <summary>
        /// The box asks for its token; it gets a new one.
        /// </summary>
        public void GetToken(string arg) => _lazyPurpleBoxService.Value.SendPurpleBoxTokenAsync();
    }
}
