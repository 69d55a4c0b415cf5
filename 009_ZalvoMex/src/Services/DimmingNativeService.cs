namespace ZalvoMex.Services
{
    using System.Collections.Generic;

    using ZalvoMex.Core.Enums;
    using ZalvoMex.Handlers;

    public class DimmingNativeService : IDimmingNativeService
    {
        private readonly Dictionary<DimmingArea, DimmingController> _dimmingControllers = new Dictionary<DimmingArea, DimmingController>();
    }
}
