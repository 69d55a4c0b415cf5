/*
 * Key-frame double animation that follows the global switch the same way. It has a zero base
 * Duration while animations are disabled and holds the intended duration in OriginalDuration for
 * restoring. It registers with the helper on construction and is updated each time the switch is
 * set.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace PurpleStyles.Animations
{
    public class ControllableDoubleAnimationUsingKeyFrames : DoubleAnimationUsingKeyFrames, IControllableAnimation
    {
        public ControllableDoubleAnimationUsingKeyFrames()
        {
            Initialize();
        }

        public Duration OriginalDuration { get; set; }

        /// <summary>
        /// Shadows the base Duration, so writes through a base-typed reference skip both
        /// OriginalDuration and the switch check.
        /// </summary>
        public new Duration Duration
        {
            get => base.Duration;
            set
            {
                if (IsFrozen) return;

                OriginalDuration = value;
                base.Duration = ControllableAnimationHelper.GlobalAnimationsEnabled
                    ? value
                    : new Duration(TimeSpan.Zero);
            }
        }

        public void UpdateDurationFromGlobal()
        {
            // Frozen instances cannot be modified, so updates stop here.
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
                    // Assigning only when the value differs avoids a needless property change on
                    // the animation.
                    base.Duration = OriginalDuration;
                }
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new ControllableDoubleAnimationUsingKeyFrames();
        }

        protected override void CloneCore(Freezable sourceFreezable)
        {
            base.CloneCore(sourceFreezable);
            // The base copy leaves OriginalDuration at whatever the new instance's constructor
            // set, so it is taken from the source here.
            OriginalDuration = ((ControllableDoubleAnimationUsingKeyFrames)sourceFreezable).OriginalDuration;
        }

        protected override void CloneCurrentValueCore(Freezable sourceFreezable)
        {
            base.CloneCurrentValueCore(sourceFreezable);
            OriginalDuration = ((ControllableDoubleAnimationUsingKeyFrames)sourceFreezable).OriginalDuration;
        }

        private void Initialize()
        {
            // With only a parameterless constructor, this captures the default Duration; a later
            // assignment through the hiding property replaces it.
            OriginalDuration = Duration;
            ControllableAnimationHelper.RegisterInstance(this);
            UpdateDurationFromGlobal();
        }
    }
}
