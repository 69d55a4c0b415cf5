/*
 * Shows the saved main accounts, reloading them from the user info service each time the list
 * opens, and lets the user sign in as one or remove one. Signing in is only requested, through a
 * ChangeAccountMessage on the message bus. Removing asks for confirmation, deletes by user id,
 * then drops the item from the list shown. HasSavedAccounts follows the list's count after each
 * load or removal.
 */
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
using ZalvoMex.ViewModels.Bases;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Formula.Domain;
using Formula.View.Core;
using Formula.Services.Platform.Data;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    public class AccountListViewModel : CALVENIXViewModelBase
    {
        private readonly IMainUserInfoService _mainUserInfoService;
        private readonly IDialogMessageService _dialogMessageService;
        private bool _hasSavedAccounts;
        private readonly IObservableCollection<UserInfo> _accounts;
        private ICommand _signInCommand;
        private ICommand _removeAccountCommand;

        public AccountListViewModel(IMainUserInfoService mainUserInfoService, IDialogMessageService dialogMessageService)
        {
            _mainUserInfoService = mainUserInfoService;
            _dialogMessageService = dialogMessageService;
            _accounts = new ObservableCollectionExtended<UserInfo>();
        }

        /// <summary>
        /// Raises a change notification only when the value differs.
        /// </summary>
        public bool HasSavedAccounts { get => _hasSavedAccounts; private set => this.RaiseAndSetIfChanged(ref _hasSavedAccounts, value); }

        public IObservableCollection<UserInfo> Accounts => _accounts;

        /// <summary>
        /// Signs in with the saved account of the parameter: the account change goes to the shell.
        /// </summary>
        public ICommand SignInCommand => _signInCommand ?? (_signInCommand = CommandFactory.Create(param => MessageBus.Current.SendMessage(new ChangeAccountMessage((UserInfo)param))));

        /// <summary>
        /// Removes the saved account of the parameter once the user confirms.
        /// </summary>
        public ICommand RemoveAccountCommand => _removeAccountCommand ?? (_removeAccountCommand = CommandFactory.Create<UserInfo>((userInfo, ct) => RemoveAccountAsync(userInfo)));

        /// <summary>
        /// Reads the saved accounts each time the list opens.
        /// </summary>
        public override async void OnOpened()
        {
            var accounts = await _mainUserInfoService.GetAllAsync();
            // Load replaces the whole collection with the fetched accounts.
            _accounts.Load(accounts);
            HasSavedAccounts = _accounts.Count > 0;
        }

        private async Task RemoveAccountAsync(UserInfo userInfo)
        {
            // Any answer other than true keeps the account.
            if (await _dialogMessageService.ShowDialogMessageAsync($"Remove the saved account {userInfo.UserId}?", "OK", "Cancel") != true)
            {
                return;
            }

            await _mainUserInfoService.DeleteOneAsync(userInfo.UserId);
            // Removed from the list shown only after the delete completes, so a delete that throws
            // leaves it visible.
            _accounts.Remove(userInfo);
            HasSavedAccounts = _accounts.Count > 0;
        }
    }
}
