/*
 * Game processor deriving from GameProcessorBase. It holds one readonly IDownloader, set once at
 * construction. The DownloadContext alias makes that name mean the ZalvoMex.Models type wherever
 * the imported Formula namespaces could also supply one.
 */
using Formula.Core;
using Formula.Core.Serializing;
using Formula.Data.Models;
using Formula.Data.Tag;
using Formula.Data.Tag.Extensions;
using Formula.Domain.WhatsNews;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Install.Downloaders;
using Formula.Install.Downloaders.Filters;
using Formula.Install.Downloaders.Policies;
using Formula.Install.Exceptions;
using Formula.Install.Extensions;
using Formula.View.Core;
using ZalvoMex.Constants;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Core.Util;
using ZalvoMex.HardcodeCall.Activators;
using ZalvoMex.Messages;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services.Activators;
using ZalvoMex.Services.Mapping;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.ViewModels;
using Splat;
using DownloadContext = ZalvoMex.Models.DownloadContext;

namespace ZalvoMex.Services.GameJobs
{
    public class PcGameDownloader : GameProcessorBase
    {
        private readonly IDownloader _downloader;
    }
}
