using DynamicData;
using DynamicData.Binding;
using Formula.Core.Extensions;
using Formula.Services.Platform.Data.Login;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Utils;
using ZalvoMex.ViewModels.Bases;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using Formula.Domain;
using Formula.View.Core;
using Formula.Services.Platform.Data;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// List of saved accounts with commands to sign in with one or remove it.
    /// </summary>
    public class AccountListViewModel : CALVENIXViewModelBase
    {
        private readonly IMainUserInfoService _mainUserInfoService;
        private readonly IDialogMessageService _dialogMessageService;
        /// <summary>
        /// Lets the view switch between the list and an empty state.
        /// </summary>
        private bool _hasSavedAccounts;
        private readonly IObservableCollection<UserInfo> _accounts;
        private ICommand _signInCommand;
        private ICommand _removeAccountCommand;
    }
}
