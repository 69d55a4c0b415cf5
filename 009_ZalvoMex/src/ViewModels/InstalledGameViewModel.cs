using System;
using System.Reactive.Linq;
using System.Windows.Input;

using Formula.ServiceLocation;
using Formula.Services.Platform;
using Formula.Services.Platform.Dialog;
using Formula.Services.Platform.Game;
using MvvmDialogs;
using ZalvoMex.Core.Diagnostics.Guards;
using ZalvoMex.Core.Domain.Services;
using ZalvoMex.Core.Domain.Services.Generic;
using ZalvoMex.Core.Enums;
using ZalvoMex.Extensions;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models.GameCard;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Event;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.PurpleApp;
using ZalvoMex.Services.Setting;
using ZalvoMex.Services.WebService;
using ZalvoMex.Utilities;
using ZalvoMex.ViewModels.AppManagerSettings;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.ViewModels.OrderSettings;
using ZalvoMex.ViewModels.Popups;
using ZalvoMex.ViewModels.Settings;
using ZalvoMex.Views.AppManagerSettings;
using ZalvoMex.Views.OrderSettings;
using ZalvoMex.Views.Popups;
using ZalvoMex.Views.Settings;
using ZalvoMex.Views.Settings.OptionControls;

namespace ZalvoMex.ViewModels
{
    public partial class InstalledGameViewModel : GameCardViewModelBase
    {
        //: 게임 제거 컨트롤러
        private readonly Lazy<IGameUninstallController> _gameUninstallController;

        //: 찜하기 → 실행순 정렬 이용 유도 『1분기』 조건 충족 여부
        private bool _showOpenGameOrderSetting;
        /// <summary>
        /// Command bound from the view.
        /// </summary>
        private readonly ICommand _command;
    }
}
