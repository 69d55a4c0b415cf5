using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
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
        private readonly Lazy<ILogHandler> _lazyLogHandler;

        /// <summary>
        /// The presenters made, per build and type.
        /// </summary>
        private readonly ConcurrentDictionary<(BuildId, PresenterType), IPresenter> _presenters = new ConcurrentDictionary<(BuildId, PresenterType), IPresenter>();

        public PresenterFactory(Lazy<ILogHandler> lazyLogHandler)
        {
            _lazyLogHandler = lazyLogHandler;
        }

        public IEnumerable<IPresenter> GetPresenters(BuildId buildId, PresenterType? presenterType = null)
        {
            var type = presenterType ?? PresenterType.Game;
            var presenter = _presenters.GetOrAdd((buildId, type), key => Create(key.Item1, key.Item2));
            return presenter == null ? new IPresenter[0] : new[] { presenter };
        }

        /// <summary>
        /// The game's progress presenter; the other types' presenters are not in the build, so
        /// they have none.
        /// </summary>
        private IPresenter Create(BuildId buildId, PresenterType presenterType)
        {
            if (presenterType != PresenterType.Game)
            {
                _lazyLogHandler.Value.Debug($"[PresenterFactory] no {presenterType} presenter.");
                return null;
            }

            var presenter = new GameProgressContextPresenter(IoC.Resolve<IProgressContextManager>());
            presenter.Initialize(buildId, presenterType);
            return presenter;
        }
    }
}
