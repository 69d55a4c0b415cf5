namespace ZalvoMex.Services
{
    using System;

    using Formula.Services.Platform.Data.PurpleConsole.Response;

    using Newtonsoft.Json;

    /// <summary>
    /// Serves game data from a local JSON file named Game_{id}.json; access to the cached response
    /// is locked.
    /// </summary>
    public sealed class FileGameDataManager : IPartnersGameDataManager, IDisposable
    {
        private const string GameResponseFileNameFormat = "Game_{0}.json";

        private readonly FileConfigReader _fileConfigReader;

        private readonly string _gameResponseFilePath;

        private readonly object _syncRoot = new object();

        private GameResponse _gameResponse;
    }
}
