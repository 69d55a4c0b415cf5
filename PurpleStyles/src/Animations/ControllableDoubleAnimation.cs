/*
 * Double animation whose effective duration follows the global switch. While animations are
 * globally disabled, its base Duration is forced to zero, and the duration it would otherwise use
 * is kept in OriginalDuration so it can be restored. Each instance registers itself with the
 * helper when constructed and is updated again whenever the switch is set.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace PurpleStyles.Animations
{
    public class ControllableDoubleAnimation : DoubleAnimation, IControllableAnimation
    {
        public ControllableDoubleAnimation()
        {
            Initialize();
        }

        public ControllableDoubleAnimation(double fromValue, double toValue, Duration duration)
            : base(fromValue, toValue, duration)
        {
            Initialize();
        }

        public ControllableDoubleAnimation(double fromValue, double toValue, Duration duration, FillBehavior fillBehavior)
            : base(fromValue, toValue, duration, fillBehavior)
        {
            Initialize();
        }

        /// <summary>
        /// Ordinary CLR property rather than a dependency property, so the base clone logic does
        /// not copy it; the clone overrides below copy it by hand.
        /// </summary>
        public Duration OriginalDuration { get; set; }

        /// <summary>
        /// Hides the base property with new, so assignments made through a DoubleAnimation or
        /// Timeline reference go straight to the base value and leave OriginalDuration unchanged.
        /// </summary>
        public new Duration Duration
        {
            get => base.Duration;
            set
            {
                // Modifying a frozen Freezable throws, so a frozen instance ignores the
                // assignment, OriginalDuration included.
                if (IsFrozen) return;

                OriginalDuration = value;
                base.Duration = ControllableAnimationHelper.GlobalAnimationsEnabled
                    ? value
                    : new Duration(TimeSpan.Zero);
            }
        }
        public void UpdateDurationFromGlobal()
        {
            if (IsFrozen) return;

            if (!ControllableAnimationHelper.GlobalAnimationsEnabled)
            {
                base.Duration = new Duration(TimeSpan.Zero);
            }
            else
            {
                // Automatic and Forever durations are restored as well.
                if (base.Duration != OriginalDuration)
                {
                    // Example: with OriginalDuration at 0.3 s, switching off sets the base to
                    // zero, and switching back on restores 0.3 s.
                    base.Duration = OriginalDuration;
                }
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new ControllableDoubleAnimation();
        }

        protected override void CloneCore(Freezable sourceFreezable)
        {
            base.CloneCore(sourceFreezable);
            // Clones are built through CreateInstanceCore, whose constructor registers the copy
            // and sets OriginalDuration from its default; this line then replaces that with the
            // source's value.
            OriginalDuration = ((ControllableDoubleAnimation)sourceFreezable).OriginalDuration;
        }

        protected override void CloneCurrentValueCore(Freezable sourceFreezable)
        {
            base.CloneCurrentValueCore(sourceFreezable);
            OriginalDuration = ((ControllableDoubleAnimation)sourceFreezable).OriginalDuration;
        }

        private void Initialize()
        {
            // In the parameterless constructor this captures the default Duration; in the others
            // it captures the value passed to the base constructor. The update runs last, so an
            // instance created while disabled starts at zero.
            OriginalDuration = Duration;
            ControllableAnimationHelper.RegisterInstance(this);
            UpdateDurationFromGlobal();
        }
    }
}
