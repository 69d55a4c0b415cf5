namespace ZalvoMex.Models {
    /// <summary>
    /// Values passed to a game at launch, including server address, user and encrypted access
    /// token.
    /// </summary>
    public class GameArgumentsInfo {
        private readonly string _gameServerId;
        private readonly string _gameServerHost;
        private readonly string _gameServerPort;
        private readonly string _encryptionVenderCode;
        private readonly UserInfo _userInfo;
        private readonly string _encryptedAccessToken;
        private readonly string _ncLinkAuthKey;
        private readonly string _ncLinkAuthCode;
        /// <summary>
        /// Play time held as whole seconds in an int.
        /// </summary>
        private readonly int _playSecond;
        private readonly string _publisherAccountId;
        private readonly string _gamePodUrl;
        private readonly string _gamePodServerIp;
    }
}
