using Formula.Data.Game;

namespace ZalvoMex.Services.Presenters
{
    /// <summary>
    /// Holds the build and type set by Initialize.
    /// </summary>
    public abstract class PresenterBase : IPresenter
    {
        private BuildId _buildId;
        
        private PresenterType _presenterType;
    }
}
