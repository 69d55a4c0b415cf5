using System.Collections.Generic;
using System.Linq.Expressions;
using Formula.Agents.PurpleOn.Models;
using ReactiveUI;
using System.Reactive.Disposables;
using System.Reactive.Threading.Tasks;
using Formula.Helper;
using Formula.Agents.PurpleOn;
using log4net;
using System.Windows;
using System.Reactive.Linq;
using Splat;
using ZalvoMex.AppSetting;
using AutoMapper;
using Formula.API.Service.DataModels.Response.UserInfo;
using Formula.API.Service.Games.UserInfo;
using Formula.Domain;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.SignIn;
using Formula.Core;
using Formula.Core.Extensions;
using ZalvoMex.Services.Dialog;
using Formula.Data.Games.GameStoreApi;
using Formula.Data.API.Response;
using Formula.Services.Log.Handlers;
using Formula.Core.Handlers;
using Formula.Data.Models;
using Formula.API.Service.DataModels.Response.UserFavorite;
using Formula.Data.Events.Domain;
using ZalvoMex.Services.Notifications;
using Formula.Core.Experiments;
using FormulaAPIService.Games.Server.SubModel;
using ZalvoMex.Services.UpdateCenter;
using DynamicData;
using Formula.Data.Game;
using ZalvoMex.Services.PurpleOn;
using Formula.Data.Models.User;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Script;

namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// Observable state of the companion feature, used for binding. It holds support status,
    /// notifications and the connection status.
    /// </summary>
    public class PurpleOnContext : ReactiveUI.ReactiveObject
    {
        #region Services
        private readonly ILogHandler _logHandler;
        #endregion Services

        #region Private Fields

        /// <summary>
        /// Whether the companion feature is supported.
        /// </summary>
        private bool _isSupportPurpleOn;
        /// <summary>
        /// Notifications shown to the user.
        /// </summary>
        private IList<PurpleOnNotification> _messages;
        private PurpleOnStatus _status;
        #endregion
        #region Group Ids
        /// <summary>
        /// Group ids known to the context.
        /// </summary>
        private IEnumerable<GroupId> _groupIds;
        #endregion Group Ids
    }
}
