/*
 * Implements IWebBrowsingPolicy with lazily resolved services and an array of patterns.
 */
using System;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services;

namespace ZalvoMex.Core
{
    public partial class WebBrowsingPolicy : IWebBrowsingPolicy
    {
        #region Fields

        private readonly Lazy<IAppServiceContainer> _appServiceContainer;

        private readonly Lazy<ILogHandler> _logHandler;

        /// <summary>
        /// Volatile, so a reader on any thread sees the latest array assigned.
        /// </summary>
        private volatile string[] _internalBrowsingUriPatterns;

        #endregion
    }
}
