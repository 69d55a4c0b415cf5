using System.Reactive.Disposables;
using Akavache;
using Formula.View.Core;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Core.Util;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Services.Mapping;
using ZalvoMex.Services.Mapping.Authentication;
using ZalvoMex.Services.Update;
using Splat;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Content base that carries the tab index and its visibility as strings.
    /// </summary>
    public class CALVENIXContentViewModelBase : CALVENIXViewModelBase
    {
        string _tabIndex;
        private string _tabIndexVisibility;
    }
}
