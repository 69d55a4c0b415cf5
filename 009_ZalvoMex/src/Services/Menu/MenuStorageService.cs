using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using Newtonsoft.Json;
using ZalvoMex.Services.Log;
using Newtonsoft.Json.Linq;
using Formula.Data.Menu;

namespace ZalvoMex.Services.Menu
{
    /// <summary>
    /// Stores menu expansion state and the open or closed state of the navigation bar in file
    /// storage.
    /// </summary>
    public class MenuStorageService : IMenuStorageService
    {
        /// <summary>
        /// Data is stored as JSON through this service.
        /// </summary>
        private readonly IFileStorageService _fileStorageService;
        private readonly ILogHandler _logHandler;
    }
}
