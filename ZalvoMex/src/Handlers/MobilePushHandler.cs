using System;
using System.Threading.Tasks;
using CalteVik;
using Formula.Data.Launcher;
using Formula.Services.Lime;
using Formula.Services.Lime.Data;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;
using ZalvoMex.Events;
using ZalvoMex.Services.Notifications;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// The signed-in user's push over Lime: logs in to the Lime gateway with the user's push token, connects to the
    /// subscription it answers with over STOMP, and hands each message to the system push messages.
    /// </summary>
    public sealed class MobilePushHandler : IMobilePushHandler
    {
        private readonly IMobilePushApiService _mobilePushApiService;
        private readonly LimeApiServiceInfo _limeApiServiceInfo;
        private readonly bool _allowProxy;
        private readonly ILimeClient _limeClient;
        private readonly ISystemPushMessageService _systemPushMessageService;
        private readonly ILogHandler _logHandler;
        private readonly object _startLock = new object();
        private Task _startTask;

        public MobilePushHandler(IMobilePushApiService mobilePushApiService, LimeApiServiceInfo limeApiServiceInfo, bool allowProxy, ILimeClient limeClient,
                                 ISystemPushMessageService systemPushMessageService, ILogHandler logHandler)
        {
            _mobilePushApiService = mobilePushApiService;
            _limeApiServiceInfo = limeApiServiceInfo;
            _allowProxy = allowProxy;
            _limeClient = limeClient;
            _systemPushMessageService = systemPushMessageService;
            _logHandler = logHandler;
            _limeClient.MessageReceived += OnMessageReceived;
            _limeClient.ErrorReceived += OnErrorReceived;
        }

        public bool IsConnected => _limeClient.IsConnected;

        public Task StartAsync()
        {
            lock (_startLock)
                return _startTask ?? (_startTask = ConnectAsync());
        }

        public void Dispose()
        {
            _limeClient.MessageReceived -= OnMessageReceived;
            _limeClient.ErrorReceived -= OnErrorReceived;
            _limeClient.Dispose();
        }

        /// <summary>
        /// The push token is the launcher's own, asked for without an app.
        /// </summary>
        private async Task ConnectAsync()
        {
            try
            {
                var limeGate = LimeFactory.CreateLimeGate(_limeApiServiceInfo, _allowProxy);
                var login = await limeGate.LoginAsync(await _mobilePushApiService.GetPushTokenAsync(null).ConfigureAwait(false)).ConfigureAwait(false);
                var subscription = login.SubscriptionInfo;
                await _limeClient.ConnectAsync(new LimeStompConfig(new Uri(subscription.SubscribeUrl), subscription.Login, subscription.Passcode,
                                                                   login.Authorization, subscription.TopicName, nameof(MobilePushHandler))).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[{nameof(MobilePushHandler)}] not connected: {e.Message}");
            }
        }

        private void OnMessageReceived(object sender, MessageEventArgs e)
        {
            var detail = e.PushMessage.Details as LimeLocalizationMessageDetail;
            _systemPushMessageService.NotifyPushMessage(new SystemPushMessageEventArgs(e.PushMessage.Method.ToString(), detail?.Content,
                                                                                       (detail as LimeMessageDetail)?.GetWebLink()));
        }

        private void OnErrorReceived(object sender, ExceptionEventArgs e) => _logHandler.WriteError($"[{nameof(MobilePushHandler)}] {e.Exception?.Message}");
    }
}
