namespace ZalvoMex.Infrastructure.Dialogs
{
    /// <summary>
    /// A window that stays usable while a modal dialog is open. No member of it is called yet.
    /// </summary>
    public interface IModalIndependentWindow
    {
    }
}
