/*
 * Hands each error an API gate reports to the base handler, which makes and logs it as a
 * GateException.
 */
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Exceptions;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Takes every error of its API gate as a GateException.
    /// </summary>
    public partial class ApiGateErrorHandler : ApiErrorHandlerBase
    {
        private readonly ApiGate _apiGate;

        public ApiGateErrorHandler(ApiGate apiGate, ILogHandler logHandler) : base(logHandler)
        {
            _apiGate = apiGate;
            // The Task that HandleAsync returns is not awaited; HandleAsync here completes at once
            // anyway.
            _apiGate.ErrorOccurred += (sender, errorContext) => HandleAsync<GateException>(errorContext);
        }

        public override Task HandleAsync<T>(ErrorResultContext errorContext)
        {
            // The exception is made and logged but not thrown, so the gate's caller gets no
            // exception from here.
            CreateException<T>(errorContext);
            return Task.CompletedTask;
        }
    }
}
