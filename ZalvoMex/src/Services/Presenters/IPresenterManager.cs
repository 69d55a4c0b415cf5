/*
 * Contract for getting a build's presenters of a given interface, across all types or for one, and
 * for dropping them.
 */
using Formula.Data.Game;
using System.Collections.Generic;

namespace ZalvoMex.Services.Presenters
{
    public interface IPresenterManager
    {
        IEnumerable<T> GetPresenters<T>(BuildId buildId) where T : IPresenter;
        IEnumerable<T> GetPresenters<T>(BuildId buildId, PresenterType presenterType) where T : IPresenter;
        void Clear();
    }
}
