using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Formula.Core.IoC;
using Formula.Data.Game;
using ZalvoMex.Handlers;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.Presenters
{
    /// <summary>
    /// Creates presenters that share a lazy log handler.
    /// </summary>
    public class PresenterFactory : IPresenterManager
    {
        /// <summary>
        /// PurpleOn hears a game's progress in steps of this many percent; the code names no step,
        /// so this is the launcher's own choice.
        /// </summary>
        private const int PurpleOnProgressSplit = 10;

        private readonly Lazy<ILogHandler> _lazyLogHandler;

        /// <summary>
        /// The presenters made, per build and type.
        /// </summary>
        private readonly ConcurrentDictionary<(BuildId, PresenterType), IPresenter> _presenters = new ConcurrentDictionary<(BuildId, PresenterType), IPresenter>();

        /// <summary>
        /// The update center presenters made, per build.
        /// </summary>
        private readonly ConcurrentDictionary<BuildId, IPresenter> _updateCenterPresenters = new ConcurrentDictionary<BuildId, IPresenter>();

        public PresenterFactory(Lazy<ILogHandler> lazyLogHandler)
        {
            _lazyLogHandler = lazyLogHandler;
        }

        public IEnumerable<T> GetPresenters<T>(BuildId buildId) where T : IPresenter
        {
            return Enum.GetValues(typeof(PresenterType)).Cast<PresenterType>().SelectMany(presenterType => GetPresenters<T>(buildId, presenterType)).ToArray();
        }

        /// <summary>
        /// The build's presenter of the type, made on first ask.
        /// </summary>
        public IEnumerable<T> GetPresenters<T>(BuildId buildId, PresenterType presenterType) where T : IPresenter
        {
            var presenters = new[] { _presenters.GetOrAdd((buildId, presenterType), key => Create(key.Item1, key.Item2)) };
            return (presenterType == PresenterType.Game ? presenters.Append(_updateCenterPresenters.GetOrAdd(buildId, CreateUpdateCenterPresenter)) : presenters).OfType<T>().ToArray();
        }

        public void Clear()
        {
            _presenters.Clear();
            _updateCenterPresenters.Clear();
        }

        /// <summary>
        /// A game's jobs also reach its update center item, through a presenter that no type names.
        /// </summary>
        private IPresenter CreateUpdateCenterPresenter(BuildId buildId)
        {
            var presenter = new UpdateCenterPresenter(IoC.Resolve<UpdateCenter.IUpdateCenterContextSupplier>(), IoC.Resolve<UpdateCenter.UpdateErrorHandlerFactory>(),
                IoC.Resolve<INavigationViewContext>(), IoC.Resolve<UpdateCenter.IDownloadSpeedDisplayCalculator>());
            presenter.Initialize(buildId, PresenterType.Game);
            return presenter;
        }

        /// <summary>
        /// The game's progress presenter and PurpleOn's; the other types' presenters are not in the
        /// build, so they have none.
        /// </summary>
        private IPresenter Create(BuildId buildId, PresenterType presenterType)
        {
            IPresenter presenter;
            switch (presenterType)
            {
                case PresenterType.Game:
                    presenter = new GameProgressContextPresenter(IoC.Resolve<IProgressContextManager>());
                    break;
                case PresenterType.PurpleOn:
                    presenter = new PurpleOnPresenter(new Lazy<PurpleOn.PurpleOnContext>(IoC.Resolve<PurpleOn.PurpleOnContext>),
                        new Lazy<PurpleOn.IPurpleOnService>(IoC.Resolve<PurpleOn.IPurpleOnService>), PurpleOnProgressSplit);
                    break;
                default:
                    _lazyLogHandler.Value.Debug($"[PresenterFactory] no {presenterType} presenter.");
                    return null;
            }

            presenter.Initialize(buildId, presenterType);
            return presenter;
        }
    }
}
