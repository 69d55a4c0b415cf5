namespace ZalvoMex.Services
{
    using System.Collections.Concurrent;

    using AutoMapper;

    using Formula.Data.GameServices;
    using Formula.Services.Log.Handlers;
    using Formula.Storage;

    using ZalvoMex.Properties;
    using ZalvoMex.Infrastructure;
    using ZalvoMex.Models;
    using ZalvoMex.Core.Enums;
    using ZalvoMex.Extensions;

    /// <summary>
    /// Keeps the current settings in memory, keyed by name, and maps them to stored form with
    /// AutoMapper.
    /// </summary>
    public class AppSettingService
    {
        private readonly AppSettingMapping _appSettingMapping;

        private readonly ConcurrentDictionary<string, SettingObject> _currentSettings;

        private readonly IFileStorageService _fileStorageService;

        private readonly ILogHandler _logHandler;

        private readonly IMapper _mapper;
    }
}
