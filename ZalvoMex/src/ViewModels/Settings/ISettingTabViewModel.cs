/*
 * Declares the calls a settings tab receives when it opens and closes.
 */
namespace ZalvoMex.ViewModels.Settings
{
    public interface ISettingTabViewModel
    {
        void OnOpened();

        void OnClosed();
    }
}
