using System.Web;
using Formula.Data.Game;

namespace ZalvoMex.Models
{
    public class AutorunSetting
    {
        /// <summary>
        /// NTSTEAM이 옵션으로 들어오면 NTSTEAM인지 여부를 알 수 없기 때문에 ,NTSTEAM이라고 들어왔는지 여부를 알 필요가 있지만 해당 프로퍼티에는 --service-network 에서 파싱한 값이 들어간다.
        /// --service-network=qa --steam-id=111 --> "qa"
        /// --service-network="NTSTEAM qa" --steam-id=111 --> "qa" server config 갱신이 이전이기 때문에 넘어오는 긴 파라미터를 캡처한다
        /// </summary>
        private string _serviceNetwork = null;
        private string _appGroupCode = null;
        private string _gameDetail = null;
        private string _pushCommand;
        /// <summary>
        /// Null means no category was given.
        /// </summary>
        private MyGameCategory? _myGameCategory;
        private string _gameId = null;
        private GameGroupInfo _gameGroupInfo = null;
    }
}
