using System;
using System.Threading.Tasks;
using ZalvoMex.Events;
using Formula.Core;
using Formula.Data.Game;
using System.Windows.Controls;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Purple의 자체 업데이트 이벤트를 처리하는 Handler를 나타냅니다.
    /// </summary>
    public interface ISelfUpdateTaskHandler : IDisposable
    {
        /// <summary>
        /// 업데이트가 진행중인지를 반환합니다.
        /// </summary>
        bool IsUpdating { get; }

        /// <summary>
        /// <see cref="SelfUpdateType"/> 값을 지정합니다.
        /// </summary>
        /// <param name="selfUpdateType"><see cref="SelfUpdateType"/> 값.</param>
        void SetSelfUpdateType(SelfUpdateType selfUpdateType);

        /// <summary>
        /// 프로그램 업데이트를 시작합니다.
        /// </summary>
        /// <returns>업데이트가 필요 없으면 false, 업데이트를 시작하면 true를 반환합니다.</returns>
        Task<bool> StartAsync(GameInfo gameInfo);

        /// <summary>
        /// 프로그램 업데이트를 중지합니다.
        /// </summary>
        /// <returns>업데이트중지가 완료될때 까지 대기합니다.</returns>
        Task StopAsync();

        /// <summary>
        /// 프로그램 업데이트가 진행중일때 발생
        /// </summary>
        event EventHandler<SelfUpdateProgressEventArgs> ProgressChanged;

        /// <summary>
        /// 프로그램 업데이트의 상태가 변경되었을때 발생
        /// </summary>
        event EventHandler<SelfUpdateEventArgs> StatusChanged;
    }
}
