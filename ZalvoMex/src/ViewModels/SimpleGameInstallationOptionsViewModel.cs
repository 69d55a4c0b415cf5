using System;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.View.Core;
using ZalvoMex.Models;
using ZalvoMex.Services.Install;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// 간편 시작에서 게임 설치 위치만 입력 받기 위한 뷰모델입니다.
    /// </summary>
    public class SimpleGameInstallationOptionsViewModel : GameInstallationOptionViewModelBase
    {
        public SimpleGameInstallationOptionsViewModel(INavigateService navigateService, IGameInstallService gameInstallService) : base(navigateService, gameInstallService)
        {
        }

        public override void Initialize(GameInfo gameInfo, Action<GameInstallationOptions> confirmInstallationHandler)
        {
            GameInfo = gameInfo;
            GameId = gameInfo.GameId;
            ConfirmInstallationHandler = confirmInstallationHandler;
            InstallPath = gameInfo.UpdateInfo?.TargetDirectory;
        }

        /// <summary>
        /// The chosen folder goes to the handler as it stands.
        /// </summary>
        protected override Task OnConfirmAsync()
        {
            ConfirmInstallationHandler?.Invoke(new GameInstallationOptions(GameInfo, InstallPath, null, false, 0, true));
            return Task.CompletedTask;
        }
    }
}
