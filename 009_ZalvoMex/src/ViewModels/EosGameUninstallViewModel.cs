using System.Windows.Input;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using Formula.View.Core.Adorner;
using ZalvoMex.Services.Game;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// View model for uninstalling retired games, reporting progress and any error to the user.
    /// </summary>
    public class EosGameUninstallViewModel : CALVENIXViewModelBase
    {
        private readonly INavigateService _navigateService;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IAdornerContentHostViewModel _adornerContentHost;
        private readonly ILogHandler _logHandler;

        private EosGameUninstallStatus _uninstallStatus;

        /// <summary>
        /// Only one of the normal or error message is expected to matter for a given uninstall
        /// status.
        /// </summary>
        private string _normalMessage;
        private string _errorMessage;

        /// <summary>
        /// Completed once the uninstall flow ends, so a caller awaiting it resumes with the
        /// outcome.
        /// </summary>
        private System.Threading.Tasks.TaskCompletionSource<bool> _tcs;
        private System.Collections.Generic.IEnumerable<Formula.Data.Game.GameInfo> _gameInfos;

        private readonly ICommand helpCommand;
    }
}
