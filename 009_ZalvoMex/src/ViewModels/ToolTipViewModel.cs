using System.Windows;
using Formula.Infrastructure.ApplicationInsights;
using Formula.View.Core;
using ZalvoMex.Core.Js;
using ZalvoMex.Core.Util;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Services.Mapping;
using ZalvoMex.ViewModels.Bases;
using Splat;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// ToolTipView의 ViewModel
    /// </summary>
    public class ToolTipViewModel : CALVENIXViewModelBase
    {
        /// <summary>
        /// Style and text come from the tooltip model and are shown by ToolTipView.
        /// </summary>
        private Style _contentStyle;
        private string _text;
        private PurpleTooltipModel _tooltip;
    }
}
