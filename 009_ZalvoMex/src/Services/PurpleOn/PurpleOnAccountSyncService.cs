using Formula.Agents.PurpleOn;
using Formula.Agents.PurpleOn.Models;
using Formula.API.Service.DataModels.Response.UserFavorite;
using Formula.API.Service.DataModels.Response.UserInfo;
using Formula.API.Service.Games.UserInfo;
using Formula.Core.Experiments;
using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Data.API.Response;
using Formula.Data.Events.Domain;
using Formula.Data.Games.GameStoreApi;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using log4net;
using ZalvoMex.AppSetting;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.UpdateCenter;
using ReactiveUI;
using Splat;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using AutoMapper;
using FormulaAPIService.Games.Server.SubModel;
using Formula.Data.Models.User;

namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// Builds the account list for the companion app and pushes it to the server and proxy. All
    /// dependencies are Lazy, so each one is resolved on first use rather than when the service is
    /// built.
    /// </summary>
    public class PurpleOnAccountSyncService : IPurpleOnAccountSyncService
    {
        #region Fields
        private readonly Lazy<IAppServiceContainer> _appServiceContainer;
        private readonly Lazy<IGameContext> _gameContext;
        private readonly Lazy<IGameInfoManager> _gameInfoManager;
        private readonly Lazy<IGameUserContext> _gameUserContext;
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<IMapper> _mapper;
        private readonly Lazy<INavigationViewContext> _navigationViewContext;
        private readonly Lazy<PurpleOnContext> _purpleOnContext;
        private readonly Lazy<IPurpleOnProxyManager> _purpleOnProxyManager;
        #endregion
    }
}
