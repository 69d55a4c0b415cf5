/*
 * Game job context derived from GameJobContext with three mutable fields: game arguments info, a
 * running pod string and a working path string. The aliases pin GameArgumentsInfo to the
 * ZalvoMex.Models type and PurpleContent to the Formula.Domain.Notices type, so imported
 * namespaces holding the same names cannot make them ambiguous.
 */
using AutoMapper;
using Formula.Core;
using Formula.Core.Serializing;
using Formula.Data.Game;
using Formula.Data.Game.ExtendModels;
using Formula.Data.Models;
using Formula.Data.Tag;
using Formula.Data.Tag.Extensions;
using Formula.Domain.Core.Extensions;
using Formula.Infrastructure.ApplicationInsights;
using Formula.View.Core;
using ZalvoMex.Constants;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Models;
using ZalvoMex.Services.DeviceNativeServices;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.LocalApi.Api.Models;
using ZalvoMex.Services.Mapping;
using ZalvoMex.Services.PlatformSettings;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.Update;
using ZalvoMex.ViewModels;
using Newtonsoft.Json;
using Splat;
using GameArgumentsInfo = ZalvoMex.Models.GameArgumentsInfo;
using PurpleContent = Formula.Domain.Notices.PurpleContent;

namespace ZalvoMex.Services.GameJobs
{
    public class PcGameExecutorContext : GameJobContext
    {
        private GameArgumentsInfo _argumentsInfo;
        private string _runningPod;
        private string _workingPath;
    }
}
