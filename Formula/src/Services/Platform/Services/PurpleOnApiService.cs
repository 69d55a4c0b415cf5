using System.Threading.Tasks;
using Formula.Agents.PurpleOn.Models;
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

        public Task SyncAccountsAsync(MultiAccountsResult accounts) => _apiGate.SyncPurpleOnAccountsAsync(accounts);
    }
}
