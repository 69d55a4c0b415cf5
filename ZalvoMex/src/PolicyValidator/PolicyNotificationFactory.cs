/*
 * Holds the placeholders and date format for notification texts, a map from game id to opening
 * date, and a game info manager resolved on first use.
 */
namespace ZalvoMex.PolicyValidator
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    using Formula.Data.Game;
    using Formula.Services.Platform.Data.MobileWeb.Response;

    using ZalvoMex.Handlers;
    using ZalvoMex.Managers;
    using ZalvoMex.Models.GameUsers;
    using ZalvoMex.Services.Game;
    using ZalvoMex.Services.SignIn;

    public class PolicyNotificationFactory : IPolicyNotificationFactory
    {
        private const string OpenDateReplaceString = "{OpenDate}";

        private const string OpenDateFormat = "yyyy. MM. dd. HH:mm";

        private const string GameNameReplaceString = "{GameName}";

        private readonly Dictionary<string, DateTime> _gameIdToOpenDate;

        private readonly Lazy<IGameInfoManager> _gameInfoManager;
    }
}
