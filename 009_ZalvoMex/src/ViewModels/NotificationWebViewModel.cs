using ZalvoMex.Core.Util;
using ZalvoMex.Messages;
using ZalvoMex.Newsets.Model;
using ZalvoMex.Services.Common;
using ZalvoMex.Services.Mapping;
using ZalvoMex.ViewModels.Bases;
using Splat;
using Formula.Domain.Notices.Services;
using ZalvoMex.HardcodeCall.Activators;
using ZalvoMex.Models;
using JsonSerializer = Formula.Core.Serializing.JsonSerializer;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Notification web page; the dispatcher menu is fixed at construction.
    /// </summary>
    public class NotificationWebViewModel : PurpleWebContentViewModelBase
    {
        private readonly string _dispatcherMenu;
    }
}
