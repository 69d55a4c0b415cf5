/*
 * Keeps preload entries per account type behind a lock, with a generation counter and a lazily
 * created sign-in web view controller.
 */
using System;
using System.Collections.Generic;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Services.SignIn
{
    public class SignInWebPreloadService
    {
        private static readonly AccountType[] PreloadableAccountTypes;
        private readonly object _lock;
        private readonly Dictionary<AccountType, PreloadEntry> _entries;
        private readonly Lazy<SignInWebViewController> _signInWebViewController;
        private readonly ILogHandler _logHandler;
        private int _cycleGeneration;

        /// <summary>
        /// The controller is taken lazily, and SignInWebViewController takes this service lazily
        /// too, so neither is built while constructing the other.
        /// </summary>
        public SignInWebPreloadService(Lazy<SignInWebViewController> signInWebViewController, ILogHandler logHandler)
        {
            _lock = new object();
            _entries = new Dictionary<AccountType, PreloadEntry>();
            _signInWebViewController = signInWebViewController;
            _logHandler = logHandler;
        }
    }
}
