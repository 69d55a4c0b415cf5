using System.Threading.Tasks;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// The members imply the order: check, then PreShowAsync, ShowAsync, PostShowAsync. Close ends
    /// the view.
    /// </summary>
    public interface IFrontViewModel
    {
        Task<bool> CheckIfNeedShowAsync();

        Task PreShowAsync();

        Task ShowAsync();

        Task PostShowAsync();

        void Close();
    }
}
