/*
 * Client installer implementing IClientInstaller directly rather than through GameProcessorBase.
 * It keeps an app URI string in a private field that can change after construction.
 */
using Formula.Data.Game;
using Formula.Data.Models;
using Formula.Domain.Games.Extensions;
using Formula.Install;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Infrastructure.Compression;
using Formula.View.Core;
using System.Reactive;
using Akavache;
using ZalvoMex.Constants;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Messages;
using ZalvoMex.Services.Agent;
using Formula.Infrastructure.Storage;

namespace ZalvoMex.Services.GameJobs
{
    public class GoogleGameInstaller : IClientInstaller
    {
        private string _appUri;
    }
}
