/*
 * Reactive layout data for a launcher icon: its size, its alignment, and which packed icon to
 * show.
 */
using System.Windows;
using PurpleStyles.Controls;
using ReactiveUI;

namespace ZalvoMex.Models {
    public class LauncherIconItem : ReactiveObject {
        private double _height;
        private double _width;
        private HorizontalAlignment _horizontalAlignment;
        private VerticalAlignment _verticalAlignment;
        private PackIconLauncherKind _kind;
    }
}
