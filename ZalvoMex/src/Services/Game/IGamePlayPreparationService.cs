/*
 * Contract of the checks before play: internet cafe charge, client file, platform policies, file
 * validation, channel permission, the update server's answer and install info. The bool members
 * answer whether play may go on, and VerifyGameExeFile gives null when the client is missing.
 */
using Formula.Agents.PurpleOn.Models;
using Formula.Data.Game;
using Formula.Updaters.Data;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvoMex.Services.Dialog;

namespace ZalvoMex.Services.Game
{
    public interface IGamePlayPreparationService
    {
        bool IsInternetCafeChargeable(GameInfo gameInfo);
        Task<bool> CheckInternetCafeChargeAsync(GameInfo gameInfo, GameUser gameUser, Action<PurpleOnResponseCode> beforeDecisionAction = null);
        GameExeFileInfo VerifyGameExeFile(GameInfo gameInfo, GameUser gameUser, CompanyServiceInfo companyServiceInfo);
        Task<bool> VerifyGamePolicyAsync(GameInfo gameInfo, GameUser gameUser, IEnumerable<Type> excludeTypes = null);
        Task<bool> ValidateFilesAsync(GameInfo gameInfo, GameUser gameUser, CompanyServiceInfo companyServiceInfo);
        Task<bool> ValidateChannelPermissionAsync(GameInfo gameInfo, GameUser gameUser);
        bool ValidateUpdateServer(GameInfo gameInfo, CompanyServiceInfo companyServiceInfo);
        bool ValidateInstallInfo(GameInfo gameInfo);
    }
}
