/*
 * Contract for loading game information, per-language titles and tooltips, and a game's play
 * status. It exposes a DataStatus beside a DataStatusChanged event whose argument is a
 * GameDataStatus. The single and IfNotInitialized loads take group ids, and ReloadMyGameAsync
 * takes a forceUpdate flag.
 */
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Domain;
using ZalvoMex.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    public interface IGameDataService
    {
        GameDataStatus DataStatus { get; }

        event EventHandler<GameDataStatus> DataStatusChanged;

        Task InitializeGameInfosAsync();

        Task LoadGameInfosAsync();

        Task LoadGameInfosIfNotInitializedAsync(IEnumerable<GroupId> groupIds);

        Task LoadGameTitleInfosAsync(AppLanguage appLanguage);

        Task LoadGameTooltipInfosAsync(AppLanguage appLanguage);

        Task LoadGameInfoAsync(GroupId groupId);

        Task LoadGameInfoIfNotInitializedAsync(GroupId groupId);

        Task<PlayStatusInfo> GetPlayStatusAsync(GameInfo gameInfo);

        Task ReloadMyGameAsync(bool forceUpdate);
    }
}
