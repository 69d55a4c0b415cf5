// Stands in for NCNotification's INotificationDialogService: ToastNotificationSettingView names the type; no member of it is called.
namespace NCNotification.Services
{
    public interface INotificationDialogService
    {
    }
}
