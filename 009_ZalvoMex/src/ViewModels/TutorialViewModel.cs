using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Formula.Data.AppConfigs;
using Formula.Data.Game;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using Formula.View.Core.MessageBoxEx;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Services;
using ZalvoMex.Services.Modules.Processers;
using ZalvoMex.Views;
using ZalvoMex.Services.Game;
using ZalvoMex.Managers;
using ZalvoMex.UCWindows;
using ZalvoMex.ViewModels.FormMessage;
using ZalvoMex.ViewModels.Pages.Common;
using ZalvoMex.Views.PopUp.Account.Login;
using ZalvoMex.Services.SelfUpdate;
using Formula.CEFView.Message;
using ZalvoMex.Networks.GraphQLModels.Audits;
using Formula.Services.AiCS;
using ZalvoMex.ViewModels.Pages.PurpleWeb;
using Formula.Controller;
using Formula.Storage;

namespace ZalvoMex.ViewModels
{
    public interface IGameContentViewModel
    {
        GamePods GamePod { get; set; }
    }

    /// <summary>
    /// Holds the tutorial's step list, the current menu id, and counters for the displayed step and
    /// the last step.
    /// </summary>
    public class TutorialViewModel : FrontViewModelBase
    {
        private readonly ILogHandler _logHandler;
        private readonly INavigationViewContext _navigationViewContext;
        private readonly IFileStorageService _fileStorageService;
        /// <summary>
        /// The steps array is readonly, but its elements can still be changed.
        /// </summary>
        private readonly string[] _tutorialSteps;
        private string _currentMenuId;
        private int _currentDisplayStep;
        /// <summary>
        /// _maxStep is kept apart from the step list, so the two can disagree if one is updated
        /// without the other.
        /// </summary>
        private int _maxStep;
        private readonly ICommand _tutorialSkipCommand;
    }
}
