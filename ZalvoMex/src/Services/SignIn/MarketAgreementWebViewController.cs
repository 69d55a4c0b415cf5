/*
 * Web view controller returning a bool from a string parameter, built on WebViewControllerBase and
 * holding a SingleSignOnService.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using Formula.Domain.Auth;
using ZalvoMex.Core.Util;
using ZalvoMex.Messages;
using ZalvoMex.Services.Agent;
using ZalvoMex.ViewModels;
using Splat;
using math = System.Math;

namespace ZalvoMex.Services.SignIn
{
    public class MarketAgreementWebViewController : WebViewControllerBase<bool,
        string>
    {
        private readonly SingleSignOnService _singleSignOnService;
    }
}
