/*
 * Contract for a push connection: connect with a config, disconnect, check the connection state,
 * and receive parsed messages, errors and disconnects as events. LimeClient implements it and
 * starts a disconnect when disposed.
 */
using System;
using System.Threading.Tasks;
using CalteVik;
using CalteVik.Event;

namespace Formula.Services.Lime
{
    public interface ILimeClient : ILimeClientEvent, IDisposable {
        LimeStompConfig Config { get; }

        bool IsConnected { get; }

        Task ConnectAsync(LimeStompConfig config);
        Task DisconnectAsync();
    }

    public interface ILimeClientEvent {
        event EventHandler<ExceptionEventArgs> ErrorReceived;
        event EventHandler<MessageEventArgs> MessageReceived;
        event EventHandler<ConnectionEventArgs> Disconnected;
    }
}
