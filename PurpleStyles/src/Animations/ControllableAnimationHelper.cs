/*
 * Keeps a weak list of every registered animation. Whenever the global switch is set, it walks
 * that list so each live animation recomputes its own duration. Animations add themselves on
 * construction. Entries whose target has been collected are dropped after each notification, or in
 * bulk on registration once the list is large.
 */
using System;
using System.Collections.Generic;

namespace PurpleStyles.Animations
{
    public static class ControllableAnimationHelper
    {
        /// <summary>
        /// Weak references, so registration alone does not keep an animation from being
        /// garbage-collected.
        /// </summary>
        private static readonly List<WeakReference> AllInstances = new List<WeakReference>();
        private static bool _globalAnimationsEnabled = true;
        private const int DeadReferencePruneThreshold = 64;

        public static bool GlobalAnimationsEnabled
        {
            get => _globalAnimationsEnabled;
            set
            {
                // Every assignment notifies all instances, even when the value is the same as
                // before.
                _globalAnimationsEnabled = value;
                NotifyAllInstances();
            }
        }

        public static void RegisterInstance(IControllableAnimation animation)
        {
            // Once the list holds 64 or more entries, each registration first removes collected
            // ones. For example, 64 entries with 10 dead leave 54, and the new one makes 55.
            if (AllInstances.Count >= DeadReferencePruneThreshold)
            {
                AllInstances.RemoveAll(weakRef => !weakRef.IsAlive);
            }

            AllInstances.Add(new WeakReference(animation));
        }

        private static void NotifyAllInstances()
        {
            var deadReferences = new List<WeakReference>();

            // Iterates over a copy so the list can change while callbacks run without breaking the
            // enumeration; dead entries are gathered and removed only after the loop.
            foreach (var weakRef in AllInstances.ToArray())
            {
                try
                {
                    if (weakRef.Target is IControllableAnimation animation)
                    {
                        animation.UpdateDurationFromGlobal();
                    }
                    else
                    {
                        deadReferences.Add(weakRef);
                    }
                }
                catch (Exception)
                {
                    // 예외 처리
                }
            }

            foreach (var deadRef in deadReferences)
            {
                AllInstances.Remove(deadRef);
            }
        }
    }
}
