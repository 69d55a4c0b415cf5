/*
 * Remembers per app group whether a new game build flag is set, in file storage. The flag is
 * written as true only when at least one of the group's games checks as installed. It reads as
 * false when it is absent or unparsable.
 */
namespace ZalvoMex.Services
{
    using System.Linq;

    using Formula.Data.Game;
    using Formula.Storage;

    using ZalvoMex.Managers;
    using ZalvoMex.Properties;
    using ZalvoMex.Models;
    using ZalvoMex.Services.Game;
    using ZalvoMex.Core.Enums;

    /// <summary>
    /// Stores per-game settings after checking the game through the game checker.
    /// </summary>
    public class GameSettingStorageService : IGameSettingStorageService
    {
        private readonly IFileStorageService _fileStorageService;

        private readonly IGameChecker _gameChecker;

        private readonly IGameInfoManager _gameInfoManager;

        public GameSettingStorageService(IFileStorageService fileStorageService, IGameChecker gameChecker, IGameInfoManager gameInfoManager)
        {
            _fileStorageService = fileStorageService;
            _gameChecker = gameChecker;
            _gameInfoManager = gameInfoManager;
        }

        public bool GetIsNewGameBuild(GroupId groupId)
        {
            // Only a stored "True", in any letter case, reads as true.
            return bool.TryParse(_fileStorageService.Get(GetIsNewGameBuildKey(groupId)), out var isNewGameBuild) && isNewGameBuild;
        }

        /// <summary>
        /// Marks the group once one of its games is installed.
        /// </summary>
        public void SetIsNewGameBuild(GroupId groupId)
        {
            // The flag is never written false here, so once set it stays set as far as this code
            // goes.
            if (_gameInfoManager.GetGameInfos(groupId).Any(_gameChecker.CheckInstallation))
                _fileStorageService.Set(GetIsNewGameBuildKey(groupId), bool.TrueString);
        }

        /// <summary>
        /// Keyed by the group's app group code, so groups that share a code share the flag.
        /// </summary>
        private string GetIsNewGameBuildKey(GroupId groupId) => $"IsNewGameBuild_{_gameInfoManager.GetGameAppGroupCode(groupId)}";
    }
}
