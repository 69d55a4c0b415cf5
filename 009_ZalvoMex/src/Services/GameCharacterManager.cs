using Newtonsoft.Json;

using ZalvoMex.Models.GameUsers;


using Formula.Services.Log.Handlers;
using Formula.Services.Log.Extensions;
using Formula.Storage;

namespace ZalvoMex.Services
{
    public class GameCharacterManager : IGameCharacterManager
    {
        private readonly ILogHandler _logHandler;

        private readonly IFileStorageService _fileStorageService;
    }
}
