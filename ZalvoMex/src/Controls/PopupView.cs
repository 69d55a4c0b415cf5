/*
 * A grid that declares how its popup is placed, as dependency properties for markup and styles to
 * set: whether it uses a placement target, the placement mode and two offsets.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Formula.Data.Menu;
using ZalvoMex.Models;
using ReactiveUI;

namespace ZalvoMex.Controls
{
    public partial class PopupView : Grid
    {
        #region Dependency Properties

        /// <summary>
        /// False unless set; like every property here, it has no change callback.
        /// </summary>
        public static readonly DependencyProperty UsePlacementTargetProperty =
            DependencyProperty.Register(
                nameof(UsePlacementTarget),
                typeof(bool),
                typeof(PopupView),
                new PropertyMetadata(false));

        /// <summary>
        /// Right unless set.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty
            = DependencyProperty.Register(
                nameof(Placement),
                typeof(PlacementMode),
                typeof(PopupView),
                new PropertyMetadata(PlacementMode.Right));

        /// <summary>
        /// Both offsets default to 0, written as 0d because a registered default must be of the
        /// property's type, double here.
        /// </summary>
        public static readonly DependencyProperty VerticalOffsetProperty
            = DependencyProperty.Register(
                nameof(VerticalOffset),
                typeof(double),
                typeof(PopupView),
                new PropertyMetadata(0d));

        public static readonly DependencyProperty HorizontalOffsetProperty
            = DependencyProperty.Register(
                nameof(HorizontalOffset),
                typeof(double),
                typeof(PopupView),
                new PropertyMetadata(0d));

        #endregion

        #region Fields

        private ContentControl _contentControl;

        private readonly PurpleBadgedMenuItem _menuItem;

        #endregion

        /// <summary>
        /// Each wrapper reads and writes through its dependency property and casts to the
        /// registered type.
        /// </summary>
        public bool UsePlacementTarget
        {
            get => (bool)GetValue(UsePlacementTargetProperty);
            set => SetValue(UsePlacementTargetProperty, value);
        }

        public PlacementMode Placement
        {
            get => (PlacementMode)GetValue(PlacementProperty);
            set => SetValue(PlacementProperty, value);
        }

        public double VerticalOffset
        {
            get => (double)GetValue(VerticalOffsetProperty);
            set => SetValue(VerticalOffsetProperty, value);
        }

        public double HorizontalOffset
        {
            get => (double)GetValue(HorizontalOffsetProperty);
            set => SetValue(HorizontalOffsetProperty, value);
        }
    }
}
