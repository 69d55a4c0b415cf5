using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Formula.Services.Platform.Services;
using Formula.View.Core;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// View model for choosing between a local save and a cloud save when the two conflict; the two
    /// timestamps let the user compare which copy is newer.
    /// </summary>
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
    }
}
