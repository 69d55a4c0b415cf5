/*
 * Builds the command line a game is started with. The constructor takes each connection, account
 * and auth value once and keeps it read-only. ToArguments then joins them into one space-separated
 * string, led by the game's own argument when there is one.
 */
using System.Linq;

namespace ZalvoMex.Models {
    public class GameArgumentsInfo {
        private readonly string _gameServerId;
        private readonly string _gameServerHost;
        private readonly string _gameServerPort;
        private readonly string _encryptionVenderCode;
        private readonly UserInfo _userInfo;
        private readonly string _encryptedAccessToken;
        private readonly string _ncLinkAuthKey;
        private readonly string _ncLinkAuthCode;
        private readonly int _playSecond;
        private readonly string _publisherAccountId;
        private readonly string _gamePodUrl;
        private readonly string _gamePodServerIp;
        /// <summary>
        /// The game's own argument, as the update server's service info gives it.
        /// </summary>
        private readonly string _gameArgument;

        /// <summary>
        /// No argument is checked. A null or empty value is simply left out by ToArguments, and a
        /// null userInfo leaves out the user id.
        /// </summary>
        public GameArgumentsInfo(string gameServerId, string gameServerHost, string gameServerPort, string encryptionVenderCode, UserInfo userInfo, string encryptedAccessToken, string ncLinkAuthKey, string ncLinkAuthCode, int playSecond, string publisherAccountId, string gamePodUrl, string gamePodServerIp, string gameArgument)
        {
            _gameServerId = gameServerId;
            _gameServerHost = gameServerHost;
            _gameServerPort = gameServerPort;
            _encryptionVenderCode = encryptionVenderCode;
            _userInfo = userInfo;
            _encryptedAccessToken = encryptedAccessToken;
            _ncLinkAuthKey = ncLinkAuthKey;
            _ncLinkAuthCode = ncLinkAuthCode;
            _playSecond = playSecond;
            _publisherAccountId = publisherAccountId;
            _gamePodUrl = gamePodUrl;
            _gamePodServerIp = gamePodServerIp;
            _gameArgument = gameArgument;
        }

        public UserInfo UserInfo => _userInfo;

        /// <summary>
        /// The game's command line: the service info's argument, then a /Name:value pair for each value that is set.
        /// </summary>
        public string ToArguments()
        {
            // The order here is the order on the command line. PlaySecond is an int, so its text
            // is never empty and it is always written, even as /PlaySecond:0.
            var values = new (string Name, object Value)[]
            {
                ("ServerId", _gameServerId), ("ServerHost", _gameServerHost), ("ServerPort", _gameServerPort), ("VenderCode", _encryptionVenderCode),
                ("UserId", _userInfo?.UserId), ("AccessToken", _encryptedAccessToken), ("LinkAuthKey", _ncLinkAuthKey), ("LinkAuthCode", _ncLinkAuthCode),
                ("PlaySecond", _playSecond), ("PublisherAccountId", _publisherAccountId), ("PodUrl", _gamePodUrl), ("PodServerIp", _gamePodServerIp),
            };
            // A value is kept only when its text is not null or empty, and that text is written as
            // it stands after /Name:. Example: ServerId "7", PlaySecond 0 and every other value
            // null give /ServerId:7 and /PlaySecond:0.
            var pairs = values.Where(x => !string.IsNullOrEmpty(x.Value?.ToString())).Select(x => $"/{x.Name}:{x.Value}");
            // With a game argument "-x", the example gives "-x /ServerId:7 /PlaySecond:0". With no
            // game argument, the pairs alone are joined.
            return string.Join(" ", string.IsNullOrEmpty(_gameArgument) ? pairs : new[] { _gameArgument }.Concat(pairs));
        }
    }
}
