using System;
using System.Collections.Concurrent;
using System.Windows;
using ZalvoMex.Services;
using Splat;

namespace ZalvoMex.AttachedProperties
{
    /// <summary>
    ///     SpecialToolTip을 사용하기 위한 attached property 관리자
    /// </summary>
    public static partial class SpecialTooltipController
    {
        /// <summary>
        /// Both maps are keyed by the Guid stored in TargetElement. They are concurrent, so adds
        /// and removes need no lock. Entries are strong references and keep elements alive until
        /// their Guid is removed.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, UIElement> _adornerManager = new ConcurrentDictionary<Guid, UIElement>();
        private static readonly ConcurrentDictionary<Guid, DependencyObject> _attachedObjectManager = new ConcurrentDictionary<Guid, DependencyObject>();
        /// <summary>
        /// Setting ContentInfo runs OnContentInfoChanged. Clearing it to null also counts as a
        /// change.
        /// </summary>
        public static readonly DependencyProperty ContentInfoProperty = DependencyProperty.RegisterAttached("ContentInfo", typeof(ToolTipInfo), typeof(SpecialTooltipController), new PropertyMetadata(OnContentInfoChanged));

        /// <summary>
        /// ToolTip Style program 코드에서 설정하기 위한 값
        /// </summary>
        public static readonly DependencyProperty TooltipStyleProperty = DependencyProperty.RegisterAttached("TooltipStyle", typeof(Style), typeof(SpecialTooltipController));

        /// <summary>
        ///     Adorner를 표시하기 위한 Layer 컨트롤 (일반 Visual Tree에서 Adorner 설정이 안되는 이유로 Layer 없는곳에서 처리 못함)
        /// </summary>
        public static readonly DependencyProperty LayerElementProperty = DependencyProperty.RegisterAttached("LayerElement", typeof(UIElement), typeof(SpecialTooltipController), new PropertyMetadata(OnLayerElementChanged));

        /// <summary>
        ///     ContentInfo가 설정된 대상 항목에 Attached 된 값을 관리하기 위한 ID 값<br />
        ///     (LogicalTree, VisualTree 무관하게 처리하기 위해)
        /// </summary>
        public static readonly DependencyProperty TargetElementProperty = DependencyProperty.RegisterAttached("TargetElement", typeof(Guid), typeof(SpecialTooltipController));
        /// <summary>
        /// There is no default, so this is null unless bound.
        /// </summary>
        public static readonly DependencyProperty TooltipClosedCommandProperty = DependencyProperty.RegisterAttached("TooltipClosedCommand", typeof(RenderCommand), typeof(SpecialTooltipController));
    }
}
