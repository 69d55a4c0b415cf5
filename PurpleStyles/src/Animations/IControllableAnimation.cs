/*
 * Contract the helper calls on each registered animation when the global switch is set.
 */
using System.Windows;

namespace PurpleStyles.Animations
{
    public interface IControllableAnimation
    {
        void UpdateDurationFromGlobal();
        Duration OriginalDuration { get; set; }
    }
}
