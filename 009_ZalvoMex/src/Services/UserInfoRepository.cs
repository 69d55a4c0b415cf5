using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using JetBrains.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Diagnostics.CodeAnalysis;
using ZalvoMex.Models;

namespace ZalvoMex.Services
{
    /// <summary>
    /// UserInfoRepository 클래스
    /// </summary>
    public class UserInfoRepository : IUserInfoRepository
    {
        private readonly ILogHandler _logHandler;

        /// <summary>
        /// Store that user info is written to and read from.
        /// </summary>
        private readonly IFileStorageService _storageService;
    }
}
