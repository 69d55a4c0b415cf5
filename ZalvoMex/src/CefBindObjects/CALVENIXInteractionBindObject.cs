/*
 * Tells a web page whether the window is dimmed. The bind object holds no dimming state of its own
 * and reads the answer from the dimming service passed to its constructor on every call. Name is
 * the string it is known by.
 */
using System.Reactive;
using System.Text.Json.Serialization;
using Formula.Domain;
using Formula.Services.Log.Models.Logis.Params;
using Newtonsoft.Json;
using ZalvoMex.Services;
using ReactiveUI;

namespace ZalvoMex.CefBindObjects
{
    public class CALVENIXInteractionBindObject : BindObjectBase
    {
        public const string Name = "calvenixInteractionBindObject";

        /// <summary>
        /// Asked afresh on each IsDimmed call, so the page always gets the service's current value.
        /// </summary>
        private IDimmingNativeService _dimmingNativeService;

        public CALVENIXInteractionBindObject(IDimmingNativeService dimmingNativeService)
        {
            _dimmingNativeService = dimmingNativeService;
        }

        /// <summary>
        /// Whether the launcher dims its window, as the page asks.
        /// </summary>
        public bool IsDimmed() => _dimmingNativeService.GetIsDimmed();
    }
}
