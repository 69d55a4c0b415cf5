/*
 * Adds to the user info contract a deletion by user id string.
 */
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    public interface IMainUserInfoService : IUserInfoService
    {
        Task DeleteOneAsync(string userId);
    }
}
