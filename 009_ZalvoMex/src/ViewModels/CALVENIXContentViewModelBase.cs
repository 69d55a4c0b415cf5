using Formula.View.Core;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Content base that carries the tab index and its visibility as strings.
    /// </summary>
    public class CALVENIXContentViewModelBase : CALVENIXViewModelBase
    {
        string _tabIndex;
        private string _tabIndexVisibility;

        public string TabIndex { get => _tabIndex; set => this.RaiseAndSetIfChanged(ref _tabIndex, value); }

        public string TabIndexVisibility { get => _tabIndexVisibility; set => this.RaiseAndSetIfChanged(ref _tabIndexVisibility, value); }
    }
}
