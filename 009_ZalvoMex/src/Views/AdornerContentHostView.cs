using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Formula.Utilities;
using Formula.View.Core;
using ZalvoMex.Services.Analytics;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.ToolTips;
using ReactiveUI;

namespace ZalvoMex.Views
{
    using System.Reactive.Concurrency;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Windows;
    using System.Windows.Controls;

    using Formula.Utilities;

    public partial class AdornerContentHostView : AdornerContentHostViewBase
    {
        /// <summary>
        /// The view model now shown in the adorner host.
        /// </summary>
        private CALVENIXViewModelBase _currentViewModel;
    }
}
