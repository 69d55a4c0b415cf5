/*
 * Answers whether the signed-in user is a tester of a Compass feature.
 */
namespace ZalvoMex.Services
{
    using System.Threading.Tasks;

    using Formula.Services.Platform.Data;

    public interface IAbTestService
    {
        Task<bool> IsTesterAsync(CompassUserFeatureId compassUserFeatureId);
    }
}
