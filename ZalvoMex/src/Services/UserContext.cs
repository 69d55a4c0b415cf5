using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Formula.View.Core;
using Formula.Core;
using Formula.Core.Handlers;
using Formula.Domain;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Exceptions;
using Formula.Services.Platform.Services;
using JetBrains.Annotations;
using ZalvoMex.Common;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services.SignIn;
using Nito.AsyncEx;
using ReactiveUI;
using static Formula.Core.Extensions.TaskExtensions;
using ZalvoMex.Events;
using ZalvoMex.Services.Agent;
using Splat;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 사용자 컨텍스트를 관리하는 클래스입니다.
    /// </summary>
    public static class UserContext
    {
        /// <summary>
        /// Serializes access to the static user state across async callers; a plain lock cannot be
        /// held across an await.
        /// </summary>
        private static readonly AsyncLock _asyncLock = new AsyncLock();

        private static IActivationProcessor<MainUser> _processor;

        private static IAppServiceContainer _appServiceContainer = null;

        private static ISubUserController _subUserController = null;

        private static IUserSettingContext _userSettingContext = null;

        private static IAppConfigurationService _appConfigurationService = null;

        private static IGameDataService _gameDataService = null;

        private static ICorePropertyHandler _corePropertyHandler = null;

        private static IPurpleZoneAgentService _purpleZoneAgentService;

        /// <summary>
        /// Flags tracking whether the user state changed and whether pending changes were replayed.
        /// </summary>
        private static bool isChanged;

        private static bool isReplayCompleted;

        private static bool isReplayed;

        private static MainUser mainUser;

        private static ObservableCollection<SubUser> subUsers = new ObservableCollection<SubUser>();

        /// <summary>
        /// MainUser,Subuser 가 변경될 때 발생됩니다. 하지만 로그인/로그아웃시점에는 발생되지 않습니다.
        /// </summary>
        private static EventHandler<MainUserUpdatedEventArgs> updated;

        /// <summary>
        /// The user's services follow the signed-in main user, as do the user's own settings; the sub-users'
        /// controller ends their game events at sign-out.
        /// </summary>
        public static void Initialize(IAppServiceContainer appServiceContainer, ISubUserController subUserController, IUserSettingContext userSettingContext)
        {
            _appServiceContainer = appServiceContainer;
            _subUserController = subUserController;
            _userSettingContext = userSettingContext;
        }

        private static IPurpleZoneAgentService PurpleZoneAgentService => Locator.Current.GetService<IPurpleZoneAgentService>();

        private static ZalvoMex.Models.GameUsers.IGamePlayMonitor GamePlayMonitor => Locator.Current.GetService<ZalvoMex.Models.GameUsers.IGamePlayMonitor>();

        private static ZalvoMex.Services.Game.IGameContentsController GameContentsController => Locator.Current.GetService<ZalvoMex.Services.Game.IGameContentsController>();

        /// <summary>
        /// The signed-in main user; null before a sign-in and after a sign-out.
        /// </summary>
        public static MainUser MainUser => mainUser;

        /// <summary>
        /// The main user of a sign-in takes the place of the one before; the user's services move
        /// to its API gate. The saved sub-users sign in again beside it with their kept sessions, for the
        /// next multi-play; one whose session has ended stays out.
        /// </summary>
        public static async Task SetMainUserAsync(MainUser user, ApiGate apiGate)
        {
            using (await _asyncLock.LockAsync())
            {
                mainUser = user;
                _appServiceContainer.Update(apiGate, user.Info.UserId);
                _userSettingContext.InitializeUserSetting(user.Info.UserId);
                // The agent starts for the signed-in user, without holding up the sign-in, and the play monitor asks it
                // which of the user's games still run.
                _ = PurpleZoneAgentService.StartAgentAsync(user);
                await GamePlayMonitor.StartAsync(ZalvoMex.Models.GameUsers.GamePlayMonitor.GracePeriodSecond, ZalvoMex.Models.GameUsers.GamePlayMonitor.InternalSecond);
                // The games' progress follows the user's play, and the launcher's self-update, with it.
                GameContentsController.Start();
            }

            foreach (var userInfo in await _subUserController.PopulateAsync())
            {
                try
                {
                    await Locator.Current.GetService<SubSignInService>().SignInAsync(userInfo);
                }
                catch (GateException)
                {
                }
            }
        }

        /// <summary>
        /// The sub-users signed in beside the main user (multi-play).
        /// </summary>
        public static ObservableCollection<SubUser> SubUsers => subUsers;

        public static async Task AddSubUserAsync(SubUser subUser)
        {
            using (await _asyncLock.LockAsync())
            {
                if (!subUsers.Contains(subUser))
                    subUsers.Add(subUser);
            }
        }

        /// <summary>
        /// Signs the main user out with its sub-users and forgets them. The platform is told last, as far
        /// as it can be: a session it has already ended, or a platform out of reach, keeps no one signed in
        /// (the gate's error handler logs the failed logout).
        /// </summary>
        public static async Task SignOutAsync()
        {
            using (await _asyncLock.LockAsync())
            {
                if (mainUser == null)
                    return;
                var user = mainUser;
                var signedInSubUsers = subUsers.ToList();
                subUsers.Clear();
                _subUserController.Clear();
                mainUser = null;
                _appServiceContainer.Cleanup();
                _userSettingContext.Clear();
                // The games' progress stops following the user's play before the user's game users go.
                GameContentsController.Stop();
                // The user's game users go with it; the next user's are added as the main shell opens.
                Locator.Current.GetService<ZalvoMex.Services.Game.IGameUserContext>().Clear();
                // The agent's session ends with the user's, and the play monitor with it.
                await GamePlayMonitor.StopAsync();
                await PurpleZoneAgentService.StopAgentAsync();
                PurpleZoneAgentService.Cleanup();
                foreach (var subUser in signedInSubUsers)
                {
                    try
                    {
                        await subUser.SignOutAsync();
                    }
                    catch (GateException)
                    {
                    }
                }
                try
                {
                    await user.SignOutAsync();
                }
                catch (GateException)
                {
                }
            }
        }
    }
}
