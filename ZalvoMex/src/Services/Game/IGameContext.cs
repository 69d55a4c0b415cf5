/*
 * Contract of the shared game selection state: the selected build, each group's selected build,
 * group navigation and load state, and the latest group change, with an event for each kind of
 * change.
 */
using Formula.Data.Game;
using ZalvoMex.Events;
using ZalvoMex.Models;
using System;

namespace ZalvoMex.Services.Game
{
    public interface IGameContext
    {
        GameInfo SelectedGameInfo { get; }

        event EventHandler<GameInfo> CurrentSelectedGameInfoChanged;
        event EventHandler<GameGroupInfo> GameGroupSelectedGameInfoChanged;
        event EventHandler<GameGroupNavigatedEventArgs> GameGroupNavigated;
        event EventHandler<GameGroupLoadStateChangedEventArgs> GameGroupLoadStateChanged;

        void Clear();
        void SetCurrentSelectedGameInfo(GameInfo gameInfo, bool applyOnlyIfLatest = false);
        bool SetGameGroupSelectedGameInfo(GameInfo gameInfo, bool alwaysNotify = false);
        void UpdateGameGroupSelectedGameInfo(GameGroupInfo gameGroupInfo);
        bool CompleteGameGroupNavigation(GroupId groupId);
        GameGroupLoadState GetGameGroupLoadState(GroupId groupId);
        void SetGameGroupLoadState(GroupId groupId, GameGroupLoadState state);
        void ClearNavigatedGameGroup();
        void ClearNavigatedGameGroupIfLatest(GroupId groupId);
        /// <summary>
        /// GameRequestService sets the latest group change before loading a group's data and checks
        /// it afterwards, so only the latest change completes navigation.
        /// </summary>
        void SetLatestGroupChange(GroupId groupId);
        bool IsLatestGroupChange(GroupId groupId);
        void ClearLatestGroupChange();
    }
}
