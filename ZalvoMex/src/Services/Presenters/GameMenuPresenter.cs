/*
 * ProgressPresenterBase subclass holding a Lazy<PurpleHomeMenuItem>. The home menu item is
 * produced on the first access to Value and reused after that.
 */
using System;
using ZalvoMex.Constants;
using ZalvoMex.Models;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.LocalApi;
using ZalvoMex.Services.LocalApi.Api;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.ViewModels.Intefaces;
using Splat;

namespace ZalvoMex.Services.Presenters
{
    /// <summary>
    /// 게임별 설정 메뉴의 상태를 업데이트합니다.
    /// </summary>
    public class GameMenuPresenter : ProgressPresenterBase
    {
        private readonly Lazy<PurpleHomeMenuItem> _lazyHomeMenuItem;
    }
}
