namespace ZalvoMex.Services
{
    using Formula.Data.Game;
    using Formula.Storage;
    using Formula.Storage.Models;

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
    }
}
