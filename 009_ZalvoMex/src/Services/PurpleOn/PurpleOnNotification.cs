using ReactiveUI;
using System.Windows;
using Formula.Data.Models;
using Formula.Domain;

namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// One notification shown to the user, for a game and user, with its title, message and detail.
    /// </summary>
    public class PurpleOnNotification : ReactiveObject
    {
        #region Private Variables
        private string _gameId;
        private PurpleOnNotificationType _notificationType;
        private AccountType _accountType;
        private string _title;

        private string _message;
        private string _detail;
        private string _userId;

        private string _userName;
        #endregion
    }
}
