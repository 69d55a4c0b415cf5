/*
 * Implements the window layout contract with two shared static layouts, a minimum and a default,
 * both marked NotNull for analysis, and a file storage service held by each instance.
 */
using Formula.Core.Diagnostics;
using Formula.Core.Extensions;
using Formula.Storage;
using JetBrains.Annotations;
using Newtonsoft.Json;
using ZalvoMex.Models;


namespace ZalvoMex.Services
{
    /// <summary>
    /// 윈도우 배치 컨트롤러
    /// </summary>
    public class WindowLayoutController : IWindowLayoutController
    {
        #region Static Fields and Constants

        [NotNull]
        internal static readonly WindowLayout MinimumLayout;

        [NotNull]
        internal static readonly WindowLayout DefaultLayout;

        #endregion

        #region Fields

        private readonly IFileStorageService _fileStorageService;
       

        #endregion
    }
}
