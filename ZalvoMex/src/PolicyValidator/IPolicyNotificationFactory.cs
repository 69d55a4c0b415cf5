/*
 * Makes a game user's policy notification and records a build's opening date, which
 * GameOpenValidator passes in.
 */
namespace ZalvoMex.PolicyValidator
{
    using System;

    using Formula.Data.Game;

    using ZalvoMex.Models.GameUsers;

    public interface IPolicyNotificationFactory
    {
        PolicyNotification Create(GameUser gameUser);

        void AddOrUpdateGameOpenDate(BuildId buildId, DateTime openDate);
    }
}
