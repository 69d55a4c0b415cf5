/*
 * Every presenter has a type and is initialized with its build and type.
 */
using Formula.Data.Game;

namespace ZalvoMex.Services.Presenters
{
    public interface IPresenter
    {
        PresenterType PresenterType { get; }
        void Initialize(BuildId buildId, PresenterType presenterType);
    }
}
