using Formula.Data.Game;
using ZalvoMex.Events;
using System;
using System.Threading.Tasks;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Purple의 업데이트 서비스를 표현합니다.
    /// </summary>
	public interface IPurpleUpdateService
	{
        #region Public Properties
        /// <summary>
        /// 업데이트가 진행중인지를 반환합니다.
        /// </summary>
        /// <returns>업데이트가 진행중이면 true. 아니면 false.</returns>
		bool IsUpdating { get; }

        /// <summary>
        /// Self 업데이트 타입을 반환합니다.
        /// </summary>
        SelfUpdateType SelfUpdateType { get; }
        #endregion

        #region Public Events
        /// <summary>
        /// Self 업데이트와 관련된 상태가 바뀌면 발생하는 이벤트입니다.
        /// </summary>
        event EventHandler<SelfUpdateEventArgs> CurrentStatusChanged;
        #endregion

        #region Public Methods
        /// <summary>
        /// 게임 정보와 함께 업데이트 서비스를 초기화합니다.
        /// </summary>
        /// <param name="gameInfo">초기화를 진행할 게임 정보 입니다.</param>
        void Init(GameInfo gameInfo);

        /// <summary>
        /// 업데이트를 시작합니다.
        /// </summary>
        Task StartAsync();

        /// <summary>
        /// 업데이트를 중지합니다.
        /// </summary>
        Task StopAsync();
        #endregion
    }
}
