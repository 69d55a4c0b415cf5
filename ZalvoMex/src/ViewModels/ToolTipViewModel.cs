/*
 * View model of a tooltip holding a style and a text, which notify through ReactiveUI when set,
 * plus a PurpleTooltipModel field.
 */
using System.Windows;
using Formula.Infrastructure.ApplicationInsights;
using Formula.View.Core;
using ZalvoMex.Core.Js;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.ViewModels.Bases;
using Splat;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// ToolTipView의 ViewModel
    /// </summary>
    public class ToolTipViewModel : CALVENIXViewModelBase
    {
        private Style _contentStyle;
        private string _text;
        private PurpleTooltipModel _tooltip;

        /// <summary>
        /// RaiseAndSetIfChanged raises PropertyChanged only when the new value differs from the
        /// current one, so setting the same style or text twice notifies once.
        /// </summary>
        public Style ContentStyle { get => _contentStyle; set => this.RaiseAndSetIfChanged(ref _contentStyle, value); }

        public string Text { get => _text; set => this.RaiseAndSetIfChanged(ref _text, value); }
    }
}
