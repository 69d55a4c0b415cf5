/*
 * Disposable holder of a notification setting that can change the alarm position, turn
 * notifications on or off and reset.
 */
using Formula.Domain;
using System;

namespace ZalvoMex.Services
{
    public interface INotificationService : IDisposable
    {
        NotificationSetting Setting { get; }

        void ChangePosition(AlarmPosition position);

        void EnableNotification(bool isEnable);

        void Reset();
    }
}
