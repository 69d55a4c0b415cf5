using System.Threading.Tasks;

using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using NCNotification;
using ZalvoMex.Core.APIs.Contents;
using ZalvoMex.Core.APIs.Contents.Parameters;
using ZalvoMex.Core.APIs.Calvenix;
using ZalvoMex.Core.APIs.Calvenix.Parameters;
using ZalvoMex.Core.Applications;
using ZalvoMex.Core.Constants;
using ZalvoMex.Core.Enums;
using ZalvoMex.Core.Settings;
using ZalvoMex.Diagnostics.Logging;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.Platform;
using ZalvoMex.Services.PurpleApp;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.WebService;
using ZalvoMex.Utilities;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Containers;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Contract for sending pre-order data to the platform.
    /// </summary>
    public interface IGamePreOrderService
    {
        /// <summary>
        /// Sends multi-play info for pre-orders of one game group, keyed by GroupId.
        /// </summary>
        Task SendPreOrderMultiPlayInfoAsync(GroupId groupId);
    }
}
