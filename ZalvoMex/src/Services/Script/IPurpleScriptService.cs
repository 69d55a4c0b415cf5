using Formula.Core.Types;
using Formula.Data.Game;
using Formula.Data.Models;
using System;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Script
{
    public interface IPurpleScriptService
    {
        /// <summary>
        /// 설치 시에 지원되는 스크립트 파일이 존재하는지 확인하고, 실행 가능한 티켓(installationTicket) 정보를 취득합니다.
        /// </summary>
        /// <param name="gameInfo">게임 정보입니다.</param>
        /// <returns>Ticket 정보입니다. 스크립트 파일이 존재할 경우 Ticket을 반환하고, 존재하지 않을 경우 null을 반환합니다.</returns>
        Task<Guid?> GetCanExecuteInstallationAsync(GameInfo gameInfo);
        /// <summary>
        /// Same as the installation check, for uninstall; it returns null when there is no script.
        /// </summary>
        Task<Guid?> GetCanExecuteUninstallationAsync(GameInfo gameInfo);
        /// <summary>
        /// Takes a ticket returned by one of the Get methods.
        /// </summary>
        bool GetIsPreventGameRegistryDeletion(Guid ticket);
        /// <summary>
        /// The ticket comes from GetCanExecuteInstallationAsync.
        /// </summary>
        Task ExecuteInstallScriptAsync(Guid ticket);
        Task ExecuteUninstallScriptAsync(Guid ticket);
    }
}
