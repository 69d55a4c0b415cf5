/*
 * Base for presenters: Initialize records the build and presenter type, and until it runs BuildId
 * holds its default value.
 */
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

        public BuildId BuildId => _buildId;

        public PresenterType PresenterType => _presenterType;

        /// <summary>
        /// PresenterFactory calls this right after creating each presenter.
        /// </summary>
        public virtual void Initialize(BuildId buildId, PresenterType presenterType)
        {
            _buildId = buildId;
            _presenterType = presenterType;
        }
    }
}
