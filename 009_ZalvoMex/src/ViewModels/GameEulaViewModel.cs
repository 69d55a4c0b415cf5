using System;
using System.Collections.Generic;
using System.Windows.Input;
using Formula.Services.Platform.Data;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.SignIn;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// View model for showing game terms and collecting agreement, with an optional second
    /// document.
    /// </summary>
    public class GameEulaViewModel : CALVENIXViewModelBase
    {
        private readonly INavigateService _navigateService;
        private readonly ITermsFileManager _termsFileManager;
        private readonly ILogHandler _logHandler;

        private TermsInfo _termsInfo;

        private TermsType _termsType;

        /// <summary>
        /// The ids of the terms documents still to be agreed to.
        /// </summary>
        private IEnumerable<string> _targetTermsIds;

        private string _appGroupCode;

        private IPurpleUser _user;

        private EulaStatus _eulaStatus;

        private string _title;

        private TermsInfo _secondTermsInfo;

        private string _termsTitle;

        private string _secondTermsTitle;

        private bool _termsChecked;

        private bool _secondTermsChecked;

        /// <summary>
        /// Called only after the user agrees, so code that needs consent runs in it.
        /// </summary>
        private Action _onAgreeAction;

        /// <summary>
        /// Called once the terms are on screen.
        /// </summary>
        private Action _onDisplayedAction;

        private readonly ICommand getHelpCommand;

        private readonly ICommand dontAgreeCommand;

        private readonly ICommand retryAllCommand;
    }
}
