namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Purple On API over the API gate.
    /// </summary>
    public class PurpleOnApiService : IPurpleOnApiService
    {
        private readonly ApiGate _apiGate;

        public PurpleOnApiService(ApiGate apiGate)
        {
            _apiGate = apiGate;
        }
    }
}
