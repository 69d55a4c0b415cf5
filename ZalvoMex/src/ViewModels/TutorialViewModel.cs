using System.Threading.Tasks;
using System.Windows.Input;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Services;
using Formula.Storage;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// The members imply the order: check, then PreShowAsync, ShowAsync, PostShowAsync. Close ends
    /// the view.
    /// </summary>
    public interface IFrontViewModel
    {
        Task<bool> CheckIfNeedShowAsync();

        Task PreShowAsync();

        Task ShowAsync();

        Task PostShowAsync();

        void Close();
    }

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
        /// <summary>
        /// The file storage's key of the flag kept once the tutorial is done or skipped (the code
        /// names none: the launcher's own).
        /// </summary>
        private const string TutorialCompletedKey = "TutorialCompleted";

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
        private readonly ICommand _tutorialNextCommand;

        public TutorialViewModel(ILogHandler logHandler, INavigationViewContext navigationViewContext, IFileStorageService fileStorageService)
        {
            _logHandler = logHandler;
            _navigationViewContext = navigationViewContext;
            _fileStorageService = fileStorageService;
            // The steps are the navigation bar's parts that TutorialView points at, in its order.
            _tutorialSteps = new[] { "Game", "Store", "Talk", "PurpleOn", "UpdateCenter" };
            _maxStep = _tutorialSteps.Length;
            _tutorialSkipCommand = CommandFactory.Create(Complete);
            _tutorialNextCommand = CommandFactory.Create(Next);
        }

        /// <summary>
        /// The step's part of the navigation bar, which the view shows.
        /// </summary>
        public string CurrentMenuId { get => _currentMenuId; private set => this.RaiseAndSetIfChanged(ref _currentMenuId, value); }

        /// <summary>
        /// The step shown, from 1 to MaxStep.
        /// </summary>
        public int CurrentDisplayStep { get => _currentDisplayStep; private set => this.RaiseAndSetIfChanged(ref _currentDisplayStep, value); }

        public int MaxStep => _maxStep;

        public ICommand TutorialSkipCommand => _tutorialSkipCommand;

        public ICommand TutorialNextCommand => _tutorialNextCommand;

        /// <summary>
        /// The tutorial shows until it is once done or skipped.
        /// </summary>
        public override Task<bool> CheckIfNeedShowAsync() => Task.FromResult(_fileStorageService.Get(TutorialCompletedKey) != bool.TrueString);

        public override Task PreShowAsync()
        {
            ShowStep(1);
            return Task.CompletedTask;
        }

        private void Next()
        {
            if (_currentDisplayStep >= _maxStep)
                Complete();
            else
                ShowStep(_currentDisplayStep + 1);
        }

        private void ShowStep(int step)
        {
            CurrentDisplayStep = step;
            CurrentMenuId = _tutorialSteps[step - 1];
        }

        /// <summary>
        /// Done or skipped, the tutorial is not shown again.
        /// </summary>
        private void Complete()
        {
            _logHandler.Debug($"Tutorial ends at step {_currentDisplayStep} of {_maxStep}.");
            _fileStorageService.Set(TutorialCompletedKey, bool.TrueString);
            Close();
        }
    }
}
