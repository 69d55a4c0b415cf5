using System.Windows;
using MahApps.Metro.IconPacks;

namespace PurpleStyles.Controls
{
    /// <summary>
    /// A PackIcon for launcher icons stored as VisualBrush drawings.
    /// </summary>
    public class PackIconLauncher : PackIconControl<PackIconLauncherKind>
    {
        static PackIconLauncher()
        {
            // Points the default style lookup at this type so its own theme style applies instead
            // of the base one.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(PackIconLauncher), new FrameworkPropertyMetadata(typeof(PackIconLauncher)));
        }

        /// <summary>
        /// The factory supplies the drawing data for each PackIconLauncherKind value.
        /// </summary>
        public PackIconLauncher()
            : base(PackIconLauncherDataFactory.Create)
        {
        }
    }
}
