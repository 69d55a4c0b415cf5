/*
 * Messages to the chat module. Besides the inherited token send, it builds setting messages,
 * pushes notification settings, and serializes any object into the text carried as a message
 * argument.
 */
using Formula.Agents.Models;
using Formula.Domain;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플 톡 송신자 인터페이스
    /// </summary>
    public interface IPurpleTalkSender : IPurpleBoxSender
    {
        PurpleBoxCommonMessage GetPurpleTalkSettingCommonMessage(PurpleTalkSettingCommand purpleTalkSettingCommand);

        void SetPushNotifyState(bool pushNotifyState);

        void SetPushPosition(AlarmPosition alarmPosition);

        string GetCommonMessageString(object info);
    }
}
