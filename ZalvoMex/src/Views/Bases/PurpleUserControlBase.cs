using Formula.Services.Log.Handlers;
using Formula.View.Core;
using Splat;

namespace ZalvoMex.Views.Bases
{
    /// <summary>
    /// A user control base that supplies a log handler; the view model is constrained to a
    /// reference type.
    /// </summary>
    public class PurpleUserControlBase<TViewModel> : ReactiveUserControlBase<TViewModel>
        where TViewModel : class
    {
        /// <summary>
        /// Not readonly, so it can be assigned after construction.
        /// </summary>
        private ILogHandler _logHandler;

        protected ILogHandler LogHandler => _logHandler ?? (_logHandler = Locator.Current.GetService<ILogHandler>());
    }
}
