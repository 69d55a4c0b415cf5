/*
 * Shows a notification with the given text content.
 */
namespace ZalvoMex.Services
{
    public interface IWindowsNotificationService
    {
        void Show(string content);
    }
}
