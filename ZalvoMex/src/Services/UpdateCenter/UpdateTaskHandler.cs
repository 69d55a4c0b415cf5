/*
 * A ReactiveObject implementing IUpdateTaskHandler and IDisposable. It keeps the game play
 * manager, the game user context, the Purple update center manager and the update center context
 * supplier as readonly dependencies. Beside them it holds a status, a requesting flag, a disposed
 * flag and a CompositeDisposable.
 */
using Formula.Install.Exceptions;
using ZalvoMex.Services.Activators;
using System;
using System.Collections.Concurrent;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Autofac.Features.OwnedInstances;
using Formula.Data.Models;
using Formula.Domain.WhatsNews;
using Formula.Install;
using Formula.Services.Platform;
using Formula.Services.Platform.Handlers;
using Formula.Services.Platform.Publishers.Downloaders;
using Formula.Services.Platform.Publishers.Downloaders.Exceptions;
using Formula.Services.Platform.Publishers.Downloaders.Policies;
using Formula.Services.Platform.Publishers.Downloaders.Services;
using Formula.Updaters;
using JetBrains.Annotations;
using ZalvoMex.Constants;
using ZalvoMex.Constants.Strings;
using ZalvoMex.HardcodeCall.Activators;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.LocalApi;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.ViewModels.OverlayHost;
using ZalvoMex.Services.View;
using ReactiveUI;
using Splat;
using ErrorMessages = ZalvoMex.Constants.Strings.ErrorMessages;

namespace ZalvoMex.Services.UpdateCenter
{
    public class UpdateTaskHandler : ReactiveObject, IDisposable, IUpdateTaskHandler
    {
        private readonly IGamePlayManager _gamePlayManager;

        private readonly GameUserContext _gameUserContext;

        private readonly IPurpleUpdateCenterManager _purpleUpdateCenterManager;
        private readonly IUpdateCenterContextSupplier _updateCenterContextSupplier;

        /// <summary>
        /// A CompositeDisposable disposes every item added to it when it is disposed, and any item
        /// added after that is disposed at once.
        /// </summary>
        private CompositeDisposable _disposables;

        private bool _disposed;

        private bool _isRequesting;

        private UpdateTaskStatus _status;
    }
}
