using System;

namespace CalteVik
{
    /// <summary>
    /// コネクションの設定
    /// </summary>
    public class LimeStompConfig
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="host">ホストのURL</param>
        /// <param name="loginCode">ログインコード</param>
        /// <param name="passCode">パスコード</param>
        /// <param name="auth">認証コード</param>
        /// <param name="topic">購読トピック</param>
        /// <param name="clientId">クライアントID</param>
        public LimeStompConfig(Uri host, string loginCode, string passCode, string auth, string topic, string clientId)
        {
            // ClientId alone may be null; every other argument throws ArgumentNullException when
            // null.
            ClientId = clientId;
            // Host is required because ConnectAsync builds the WebSocket address from
            // Host.AbsoluteUri.
            Host = host ?? throw new ArgumentNullException(nameof(host));
            LoginCode = loginCode ?? throw new ArgumentNullException(nameof(loginCode));
            PassCode = passCode ?? throw new ArgumentNullException(nameof(passCode));
            Auth = auth ?? throw new ArgumentNullException(nameof(auth));
            // Topic is sent as the destination header of the SUBSCRIBE frame once CONNECTED
            // arrives.
            Topic = topic ?? throw new ArgumentNullException(nameof(topic));
        }

        /// <summary>
        /// ホストのURL
        /// </summary>
        public Uri Host { get; }

        /// <summary>
        /// ログインコード
        /// </summary>
        public string LoginCode { get; }

        /// <summary>
        /// パスコード
        /// </summary>
        public string PassCode { get; }

        /// <summary>
        /// 認証コード
        /// </summary>
        public string Auth { get; }

        /// <summary>
        /// 購読トピック
        /// </summary>
        public string Topic { get; }

        /// <summary>
        /// クライアントID
        /// </summary>
        public string ClientId { get; }
    }
}
