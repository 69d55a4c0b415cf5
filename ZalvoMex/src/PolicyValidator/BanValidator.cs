/*
 * A policy validator on PolicyValidatorBase that keeps the app group code "allgameapps" as a
 * constant.
 */
using Formula.Services.Log.Handlers;
using ZalvoMex.Networks;
using ZalvoMex.Networks.Socket.SvrModels;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.PurpleOn;

namespace ZalvoMex.PolicyValidator
{
    public class BanValidator : PolicyValidatorBase
    {
        private const string AllGameAppsAppGroupCode = "allgameapps";
    }
}
