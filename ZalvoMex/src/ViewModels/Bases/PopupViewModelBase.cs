/*
 * Abstract base for popup view models, whose constructor needs a log handler provider and keeps
 * one handler that all popups share.
 */
using Formula.Core;
using Formula.Services.Log.Handlers;
using Formula.Utilities;
using Formula.View.Core;
using ZalvoMex.Models;

namespace ZalvoMex.ViewModels.Bases
{
    public abstract class PopupViewModelBase : CALVENIXViewModelBase
    {
        public PopupViewModelBase(
            ILogHandlerProvider logHandlerProvider)
        {
            // Every popup logs under the one popup name, whatever the subclass.
            _logHandler = logHandlerProvider.CreateLogHandler(nameof(PopupViewModelBase));
        }

        private bool _needSetBackground;

        private readonly ILogHandler _logHandler;
    }
}
