using System.Collections.Generic;
using Formula.Data.Game;

namespace ZalvoMex.Services.Presenters
{
    /// <summary>
    /// Gives the presenters of a build.
    /// </summary>
    public interface IPresenterManager
    {
        /// <summary>
        /// The build's presenters of the type, made on first ask; the game's when no type is given.
        /// </summary>
        IEnumerable<IPresenter> GetPresenters(BuildId buildId, PresenterType? presenterType = null);
    }
}
