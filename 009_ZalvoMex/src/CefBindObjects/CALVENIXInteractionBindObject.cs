using System.Reactive;
using System.Text.Json.Serialization;
using Formula.Domain;
using Formula.Services.Log.Models.Logis.Params;
using Newtonsoft.Json;
using ZalvoMex.Services;
using ZalvoMex.Services.Platform;
using ReactiveUI;

namespace ZalvoMex.CefBindObjects
{
    public class CALVENIXInteractionBindObject : BindObjectBase
    {
        public const string Name = "calvenixInteractionBindObject";

        private IDimmingNativeService _dimmingNativeService;
    }
}
