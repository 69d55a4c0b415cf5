/*
 * Shows the advertisement popup when the platform has advertisements to show.
 */
namespace ZalvoMex.Services
{
    using System.Threading.Tasks;

    public interface IAdvertisementService
    {
        Task ShowWhenAvailableAsync();
    }
}
