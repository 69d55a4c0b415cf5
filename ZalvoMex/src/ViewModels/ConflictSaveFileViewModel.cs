/*
 * Holds the cloud and local timestamps of a save file that differs between the cloud and this PC,
 * and the copy the user chooses to keep, for a conflict view to bind. The two dates are fixed at
 * construction and exposed read-only, while FileSyncDirection raises change notifications, so the
 * view follows the user's choice as it changes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Formula.Services.Platform.Services;
using Formula.View.Core;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    public class ConflictSaveFileViewModel : CALVENIXViewModelBase
    {
        private readonly INavigateService _navigateService;

        private DateTime _cloudDateTime;

        private FileSyncDirection _fileSyncDirection;

        private DateTime _localDateTime;

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private readonly ICommand switchToLocalProfileCommand;

        private string switchToLocalProfileCommandMessage;

        private bool canSwitchToLocalProfile;

        /// <summary>
        /// The dates are stored exactly as given, with no conversion, so the view shows them in
        /// whatever time zone the caller supplied.
        /// </summary>
        public ConflictSaveFileViewModel(INavigateService navigateService, DateTime cloudDateTime, DateTime localDateTime)
        {
            _navigateService = navigateService;
            _cloudDateTime = cloudDateTime;
            _localDateTime = localDateTime;
        }

        public DateTime CloudDateTime => _cloudDateTime;

        public DateTime LocalDateTime => _localDateTime;

        /// <summary>
        /// The copy the user chose to keep; the cloud's until the user picks the PC's.
        /// </summary>
        public FileSyncDirection FileSyncDirection { get => _fileSyncDirection; set => this.RaiseAndSetIfChanged(ref _fileSyncDirection, value); }
    }
}
