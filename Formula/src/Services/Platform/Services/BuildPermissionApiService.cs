namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Build permission API over the API gate.
    /// </summary>
    public class BuildPermissionApiService : IBuildPermissionApiService
    {
        private readonly ApiGate _apiGate;

        public BuildPermissionApiService(ApiGate apiGate)
        {
            _apiGate = apiGate;
        }
    }
}
