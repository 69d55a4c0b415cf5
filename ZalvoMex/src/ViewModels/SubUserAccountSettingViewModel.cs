/*
 * Backs the multiplayer sub-account settings of the selected game. The add and change commands
 * take the selected game's title and send an offline command to the game through the game user
 * provider. An EOS game receives the command directly; any other game receives it only when the
 * max-profiles check returns false. Removal marks the chosen accounts' linked state for removal
 * and saves that state locally. SaveAsync turns the tracked changes into one of two things: a full
 * submission of all accounts, or per-status updates for the accounts flagged to add or remove.
 * IsLaunched allows the change command only for a joined or linked game.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DynamicData;
using DynamicData.Binding;
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Data.AccountInfo;
using Formula.Data.Agent;
using Formula.Data.Game;
using Formula.Domain.Game;
using Formula.Services.Log.Handlers;
using Formula.Utilities;
using Formula.View.Core;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.SignIn;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Views;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    public partial class SubUserAccountSettingViewModel : CALVENIXViewModelBase
    {
        /// <summary>
        /// Each changed account is paired with a flag. A true flag on any entry makes SaveAsync
        /// submit the whole account list instead of status updates.
        /// </summary>
        private readonly List<Tuple<SubUser, bool>> _changedUser;

        private readonly IDialogMessageService _dialogMessageService;

        private readonly IGameUserContext _gameUserContext;

        private readonly IGameUserProvider _gameUserProvider;

        private readonly ISubUserInfoService _subUserInfoService;

        private IDisposable _disposable;

        /// <summary>
        /// The accounts shown. SaveAsync takes the main account and the others from this
        /// collection.
        /// </summary>
        private readonly IObservableCollection<SubUserAccount> _subUserAccounts;

        private ICommand _commandPrimarySubUserAccountAdd;

        private ICommand _commandPrimarySubUserAccountChange;

        private ICommand _commandRemoveSubUserAccount;

        private ICommand _commandRetryToJoinMultiplayer;

        private GameInfo _selectedGameInfo;

        public SubUserAccountSettingViewModel(
            IDialogMessageService dialogMessageService,
            IGameUserContext gameUserContext,
            IGameUserProvider gameUserProvider,
            ISubUserInfoService subUserInfoService)
        {
            _dialogMessageService = dialogMessageService;
            _gameUserContext = gameUserContext;
            _gameUserProvider = gameUserProvider;
            _subUserInfoService = subUserInfoService;
            _changedUser = new List<Tuple<SubUser, bool>>();
            _disposable = null;

            _subUserAccounts = new ObservableCollectionExtended<SubUserAccount>();
        }
        
        #region Commands

        public ICommand CommandPrimarySubUserAccountAdd
        {
            get
            {
                if (_commandPrimarySubUserAccountAdd == null)
                {
                    // Built on the first read and reused after that. The second delegate allows
                    // the command only while the context's IsResolved is false, and
                    // ObservesProperty ties that check to the context.
                    _commandPrimarySubUserAccountAdd = new DelegateCommand(
                        async () =>
                            {
                                // When the game is not joinable the handler returns without
                                // sending anything, even though the command was allowed.
                                if (!_gameUserContext.IsJoinable)
                                {
                                    return;
                                }

                                // The game is named by the best culture match of its title, made
                                // non-null.
                                var gameName = _gameUserContext.SelectedGame.GameTitle.BestMatchCultureString().NonNull();
                                // EOS games get the one-argument command and skip the max check.
                                // Other games get the "ADD" variant only when the check returns
                                // false.
                                if (_gameUserContext.SelectedGame.IsEosGame)
                                {
                                    SendToGame(new AddAccountOfflineCmd(gameName));
                                }
                                else if (!await _gameUserContext.CheckSubGameProfilesMaxAsync(gameName))
                                {
                                    SendToGame(new AddAccountOfflineCmd(gameName, "ADD"));
                                }
                            },
                        () => _gameUserContext.IsResolved == false).ObservesProperty(
                        _gameUserContext,
                        () => _gameUserContext.IsResolved == false);
                }

                return _commandPrimarySubUserAccountAdd;
            }
        }

        public ICommand CommandPrimarySubUserAccountChange
        {
            get
            {
                if (_commandPrimarySubUserAccountChange == null)
                {
                    // Allowed only while IsLaunched holds. Unlike the add command, the handler
                    // does not test IsJoinable.
                    _commandPrimarySubUserAccountChange = new DelegateCommand(
                        async () =>
                            {
                                var gameName = _gameUserContext.SelectedGame.GameTitle.BestMatchCultureString().NonNull();
                                if (_gameUserContext.SelectedGame.IsEosGame)
                                {
                                    SendToGame(new PrimaryChangeCmd(gameName));
                                }
                                else if (!await _gameUserContext.CheckSubGameProfilesMaxAsync(gameName))
                                {
                                    SendToGame(new PrimaryChangeCmd(gameName, "CHANGE"));
                                }
                            },
                        () => IsLaunched());
                }

                return _commandPrimarySubUserAccountChange;
            }
        }

        public ICommand CommandRemoveSubUserAccount
        {
            get
            {
                if (_commandRemoveSubUserAccount == null)
                {
                    // The parameter, a sequence of account lists, is passed whole to
                    // RemoveAccountsAsync.
                    _commandRemoveSubUserAccount = CommandFactory.Create<IEnumerable<IList<SubUserAccount>>>((id, ct) => RemoveAccountsAsync(id));
                }

                return _commandRemoveSubUserAccount;
            }
        }

        public ICommand CommandRetryToJoinMultiplayer
        {
            get
            {
                if (_commandRetryToJoinMultiplayer == null)
                {
                    _commandRetryToJoinMultiplayer = CommandFactory.Create(
                        async ct =>
                            {
                                // The retry is awaited before the agent status is set, so the
                                // status is set only after the retry finishes. If the retry
                                // throws, the status is not set.
                                await _subUserInfoService.RetryJoinMultiplayerAsync(_gameUserContext.SelectedGamePackageId);
                                GameLaunchAgentExecutor.SetAgentMultiAccountStatus(_gameUserContext.SelectedGamePublishInfo);
                            });
                }

                return _commandRetryToJoinMultiplayer;
            }
        }

        #endregion

        #region NotifyProperty
       

        private bool _hasMultiAccount;

        public bool HasMultiplayerAccount { get => _hasMultiAccount; private set => this.RaiseAndSetIfChanged(ref _hasMultiAccount, value); }
        

        private string _multiplayerAccountCountLimit;

        

        #endregion

        #region Event

        private EventHandler _subUserAccountsChanged;

        private EventHandler _multiplayerStatusChanged;

        private EventHandler _saved;

        #endregion

        #region Methods
        private bool IsLaunched()
        {
            // The state is looked up by the selected package id cast to int. A null state counts
            // as not launched.
            var state = _gameUserProvider.GetGameState((int)_gameUserContext.SelectedGamePackageId);
            if (state == null)
            {
                return false;
            }

            LogHandler.Debug(DebugLogPrintHelper.WithName($" GetGameState : {(int)state} ({state.ToString()})"));

            // Only Joined and LinkedAccount count as launched; any other state, such as WaitJoin,
            // gives false.
            if (state != SubUserAccountProfilesSettingViewState.Joined
                && state != SubUserAccountProfilesSettingViewState.LinkedAccount)
            {
                return false;
            }

            return true;
        }

        private void SetMultiplayerAccountCountLimit(long? maxCount)
        {
            // A limit of 5 gives " / 5"; a null limit gives an empty string.
            _multiplayerAccountCountLimit = maxCount == null ? string.Empty : " / " + maxCount.Value;
        }

        private void SetMultiplayerAccountCount(long count)
        {
            MultiplayerAccountCount = count;
            // HasMultiplayerAccount follows the count: 0 gives false and 3 gives true.
            HasMultiplayerAccount = count > 0;
        }

        private void SendToGame(object cmd)
        {
            // Every command goes to the selected game's package id, cast to int.
            _gameUserProvider.Provide((int)_gameUserContext.SelectedGame.GamePackageId, cmd);
        }
        
        private async Task RemoveAccountsAsync(IEnumerable<IList<SubUserAccount>> param)
        {
            // OfType drops each entry that is not a SubUserAccount, including nulls.
            var accounts = param.Select(x => x.OfType<SubUserAccount>());
            foreach (var items in accounts)
            {
                foreach (var account in items)
                {
                    // The removal request is recorded on the account's LinkedAccount state and
                    // saved at once. Nothing goes to the sub-user service here.
                    var accountState = account.SubUser.GetState(SubUserAccountLinkViewState.LinkedAccount);
                    accountState.IsRequestRemove = true;
                    accountState.Save();
                }
            }
        }

        private async Task SaveAsync()
        {
            // The add and remove sets come from each changed account's LinkedAccount flags. An
            // account flagged for both lands in both arrays.
            var changedAccount = _changedUser.Select(x => x.Item1).ToArray();
            var addAccount = changedAccount.Where(x => 
                                                      {
                                                          var state = x.GetState(SubUserAccountLinkViewState.LinkedAccount);
                                                          return state.IsRequestAdd;
                                                      }).ToArray();
            var removeAccount = changedAccount.Where(x => 
                                                         {
                                                             var state = x.GetState(SubUserAccountLinkViewState.LinkedAccount);
                                                             return state.IsRequestRemove;
                                                         }).ToArray();

            // If any change carries a true flag, the full list is submitted. Otherwise only the
            // flagged accounts get status updates.
            if (_changedUser.Any(x => x.Item2))
            {
                // The context receives the first main account, cast to AccountSubUser, together
                // with all non-main accounts. With no main account, FirstOrDefault passes null.
                _gameUserContext.ApplyInfo(
                    _subUserAccounts.Where(x => x.SubUser.IsMainAccount).Select(x => x.SubUser).Cast<SubUserAccount.AccountSubUser>().FirstOrDefault(),
                    _subUserAccounts.Where(x => x.SubUser.IsMainAccount == false).Select(x => x.SubUser).ToArray());
                
                // All accounts, the main one included, are submitted with the shared cancellation
                // token.
                await _subUserInfoService.SubmitSubUsersAsync(
                    _gameUserContext.SelectedGame.GamePackageId,
                    _subUserAccounts.Select(x => x.SubUser),
                    CancellationTokenContext.Token);
            }
            else
            {
                // An empty set skips its call. Adds move to WaitJoin and removes to WaitLeave, and
                // both calls run at the same time.
                var addTask = addAccount.Length <= 0 ? Task.CompletedTask : _subUserInfoService.UpdateSubUserStatusAsync(_gameUserContext.SelectedGamePackageId, addAccount, SubUserAccountProfilesSettingViewState.WaitJoin);
                var removeTask = removeAccount.Length <= 0 ? Task.CompletedTask : _subUserInfoService.UpdateSubUserStatusAsync(_gameUserContext.SelectedGamePackageId, removeAccount, SubUserAccountProfilesSettingViewState.WaitLeave);
                
                // Waits for both updates. ConfigureAwait(false) lets the method finish off the
                // calling thread.
                await Task.WhenAll(addTask, removeTask).ConfigureAwait(false);
            }
        }

        #region Overrides of CALVENIXViewModelBase

        public override void OnClosed()
        {
            base.OnClosed();
            Deactivate();
        }

        #endregion

        #endregion
    }
}
