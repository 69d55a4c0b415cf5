/*
 * Notification payload received from the companion and shown in the app. PurpleOnService turns the
 * message data into it with ToObject and appends it to PurpleOnContext.Messages. Each property
 * raises change notification, so a view bound to a notification updates when a field is set later.
 */
using ReactiveUI;
using System.Windows;
using Formula.Data.Models;
using Formula.Domain;
using Newtonsoft.Json;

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

        /// <summary>
        /// Keys in the incoming data are read by these names, and Newtonsoft also accepts them in
        /// another letter case. A missing key leaves its property at the default, which is null for
        /// the strings.
        /// </summary>
        [JsonProperty("gameId")]
        public string GameId { get => _gameId; set => this.RaiseAndSetIfChanged(ref _gameId, value); }

        [JsonProperty("notificationType")]
        public PurpleOnNotificationType NotificationType { get => _notificationType; set => this.RaiseAndSetIfChanged(ref _notificationType, value); }

        [JsonProperty("accountType")]
        public AccountType AccountType { get => _accountType; set => this.RaiseAndSetIfChanged(ref _accountType, value); }

        [JsonProperty("title")]
        public string Title { get => _title; set => this.RaiseAndSetIfChanged(ref _title, value); }

        [JsonProperty("message")]
        public string Message { get => _message; set => this.RaiseAndSetIfChanged(ref _message, value); }

        [JsonProperty("detail")]
        public string Detail { get => _detail; set => this.RaiseAndSetIfChanged(ref _detail, value); }

        [JsonProperty("userId")]
        public string UserId { get => _userId; set => this.RaiseAndSetIfChanged(ref _userId, value); }

        [JsonProperty("userName")]
        public string UserName { get => _userName; set => this.RaiseAndSetIfChanged(ref _userName, value); }
    }
}
