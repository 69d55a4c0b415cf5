/*
 * Markup extension that builds a PackIconLauncher of a chosen kind, except when the target is a
 * style Setter or a template's shared property; there it returns itself so WPF evaluates it again
 * for each element.
 */
using System;
using System.Windows;
using MahApps.Metro.IconPacks;

namespace PurpleStyles.Controls
{
    [System.Windows.Markup.MarkupExtensionReturnType(typeof(PackIconLauncher))]
    public class LauncherIconExtension
        : PackIconExtension<PackIconLauncher, PackIconLauncherKind>
    {
        public LauncherIconExtension() : base() { }
        public LauncherIconExtension(PackIconLauncherKind kind) : base(kind) { }

        public override object? ProvideValue(IServiceProvider serviceProvider)
        {
            if (serviceProvider?.GetService(
                typeof(System.Windows.Markup.IProvideValueTarget)) is System.Windows.Markup.IProvideValueTarget ipvt
                && IsSharedTarget(ipvt.TargetObject))
            {
                // Returning this defers evaluation, so no single icon object is stored in the
                // shared slot.
                return this;
            }
            return base.ProvideValue(serviceProvider);
        }

        private static bool IsSharedTarget(object? targetObject)
        {
            return targetObject is Setter || targetObject?.GetType().FullName == "System.Windows.SharedDp";
        }
    }
}
