/*
 * Keeps one dimming controller per screen area and reports whether any area is dimmed. The
 * dictionary itself serves as the lock, so a controller is made at most once per area even when
 * threads ask at the same time.
 */
namespace ZalvoMex.Services
{
    using System.Collections.Generic;
    using System.Linq;

    using ZalvoMex.Core.Enums;
    using ZalvoMex.Handlers;

    public class DimmingNativeService : IDimmingNativeService
    {
        private readonly Dictionary<DimmingArea, DimmingController> _dimmingControllers = new Dictionary<DimmingArea, DimmingController>();

        /// <summary>
        /// The one controller of the area, made on first request.
        /// </summary>
        public DimmingController GetController(DimmingArea area)
        {
            lock (_dimmingControllers)
            {
                if (!_dimmingControllers.TryGetValue(area, out var controller))
                {
                    controller = new DimmingController();
                    _dimmingControllers.Add(area, controller);
                }

                return controller;
            }
        }

        /// <summary>
        /// Whether any area is dimmed.
        /// </summary>
        public bool GetIsDimmed()
        {
            lock (_dimmingControllers)
            {
                // With no controller made yet, Any returns false.
                return _dimmingControllers.Values.Any(controller => controller.IsDimmed);
            }
        }
    }
}
