/*
 * Game processor deriving from GameProcessorBase. It keeps an IClientInstaller in a field that is
 * not readonly, so it can be reassigned after construction.
 */
using System.Management;
using System.Security.Cryptography.X509Certificates;
using Formula.Data.Game;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Install;
using Formula.Install.Extensions;
using Formula.View.Core;
using ZalvoMex.Constants;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Core.Util;
using ZalvoMex.Handlers;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;

namespace ZalvoMex.Services.GameJobs
{
    public class GameInstaller : GameProcessorBase
    {
        private IClientInstaller _installer;
    }
}
