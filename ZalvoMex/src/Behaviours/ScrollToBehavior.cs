/*
 * Declares the dependency properties of a ScrollViewer behaviour. CurrentMenu runs
 * OnCurrentMenuChanged on each change. ScrollDuration, ScrollMargin and ScrollToVerticalOffset are
 * ints with no default given, so each is 0 until set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using ZalvoMex.Models;

namespace ZalvoMex.Behaviours
{
    public partial class ScrollToBehavior : Behavior<ScrollViewer>
    {
        /// <summary>
        /// Null by default, so the callback first runs when a menu is set.
        /// </summary>
        public static readonly DependencyProperty CurrentMenuProperty = DependencyProperty.Register("CurrentMenu", typeof(Menu), typeof(ScrollToBehavior), new PropertyMetadata(null, OnCurrentMenuChanged));
        public static readonly DependencyProperty ScrollDurationProperty = DependencyProperty.Register("ScrollDuration", typeof(int), typeof(ScrollToBehavior));
        public static readonly DependencyProperty ScrollMarginProperty = DependencyProperty.Register("ScrollMargin", typeof(int), typeof(ScrollToBehavior));
        /// <summary>
        /// 컨텐츠 높이보다 viewPort 높이가 작은 경우 특정 Y좌표로 스크롤해준다
        /// </summary>
        public static readonly DependencyProperty ScrollToVerticalOffsetProperty = DependencyProperty.Register("ScrollToVerticalOffset", typeof(int), typeof(ScrollToBehavior));
    }
}
