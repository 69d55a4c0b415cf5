/*
 * Declares two Menu dependency properties of a behaviour. CurrentMenu runs OnCurrentMenuChanged on
 * each change. CurrentSelectionMenu is the top menu's entry shown at the navigation bar and has no
 * callback or default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using ZalvoMex.Helpers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Mvvm;
using Splat;

namespace ZalvoMex.Behaviours
{
    public partial class NavigationBarSelectionBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty CurrentMenuProperty = DependencyProperty.Register("CurrentMenu", typeof(Menu), typeof(NavigationBarSelectionBehavior), new PropertyMetadata(OnCurrentMenuChanged));
        /// <summary>
        /// 최상위 Menu에서 NavigationBar 위치에 표시되는 Menu (Sub 표시)
        /// </summary>
        public static readonly DependencyProperty CurrentSelectionMenuProperty = DependencyProperty.Register("CurrentSelectionMenu", typeof(Menu), typeof(NavigationBarSelectionBehavior));

    }
}
