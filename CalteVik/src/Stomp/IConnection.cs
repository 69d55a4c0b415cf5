using System;
using System.Threading.Tasks;
using CalteVik.Event;

namespace CalteVik.Stomp
{
    /// <summary>
    /// コネクション
    /// </summary>
    /// <inheritdoc />
    public interface IConnection : IDisposable
    {
        /// <summary>
        /// 接続状態を示すプロパティ
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// 接続設定
        /// </summary>
        LimeStompConfig Config { get; }

        /// <summary>
        /// エラーメッセージ受信
        /// </summary>
        event EventHandler<ConnectionErrorEventArgs> ErrorRecieved;

        /// <summary>
        /// メッセージ受信イベント
        /// </summary>
        event EventHandler<StompMessageEventArgs> MessageReceived;

        /// <summary>
        /// 切断イベント
        /// </summary>
        event EventHandler<ConnectionEventArgs> Disconnected;

        /// <summary>
        /// 接続
        /// </summary>
        /// <param name="config">接続情報</param>
        /// <returns>接続の成否 成功 TRUE 失敗 FALSE</returns>
        Task<bool> ConnectAsync(LimeStompConfig config);

        /// <summary>
        /// 切断
        /// </summary>
        Task DisconnectAsync();
    }
}
