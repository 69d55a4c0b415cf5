namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// OAuth API of the account over the API gate.
    /// </summary>
    public class NcIdOAuthService : INcIdOAuthService
    {
        private readonly ApiGate _apiGate;

        public NcIdOAuthService(ApiGate apiGate)
        {
            _apiGate = apiGate;
        }
    }
}
