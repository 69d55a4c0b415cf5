/*
 * Contract for running the box module and for sending the box and its chat module their tokens,
 * setting commands and navigation. PurpleBoxService implements it, and the box and chat receivers
 * call its token sends.
 */
using System.Threading.Tasks;
using Formula.Agents.Models;
using ZalvoMex.Models;
using ZalvoMex.Services.Modules;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플박스 실행 관리 인터페이스
    /// </summary>
    public interface IPurpleBoxService
    {
        Task<bool> ExecutePurpleBoxAsync(PurpleBoxExecuteContext purpleBoxExecuteContext);

        Task SendPurpleTalkTokenAsync();

        Task SendPurpleBoxTokenAsync();

        Task SendPurpleTalkSettingCommandAsync(PurpleTalkSettingCommand purpleTalkSettingCommand);

        Task SendPurpleTalkGoToCommandAsync(object info, ModuleExecuteOption moduleExecuteOption = ModuleExecuteOption.Foreground);
    }
}
