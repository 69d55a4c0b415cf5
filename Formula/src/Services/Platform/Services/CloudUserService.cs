namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Cloud user API over the API gate.
    /// </summary>
    public class CloudUserService : ICloudUserService
    {
        private readonly ApiGate _apiGate;

        public CloudUserService(ApiGate apiGate)
        {
            _apiGate = apiGate;
        }
    }
}
