namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Purple Works API over the API gate.
    /// </summary>
    public class PurpleWorksApiService : IPurpleWorksApiService
    {
        private readonly ApiGate _apiGate;

        public PurpleWorksApiService(ApiGate apiGate)
        {
            _apiGate = apiGate;
        }
    }
}
