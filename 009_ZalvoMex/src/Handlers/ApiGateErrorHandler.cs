using Formula.Services.Platform.Services;

namespace ZalvoMex.Handlers
{
    public partial class ApiGateErrorHandler : ApiErrorHandlerBase
    {
        private readonly ApiGate _apiGate;
    }
}
