using Formula.Domain;

namespace Formula.Agents.Models
{
    /// <summary>
    /// Setting command sent to PurpleTalk. A setting left null is not sent.
    /// </summary>
    public class PurpleTalkSettingCommand
    {
        public bool? PushNotifyState { get; set; }

        public AlarmPosition? PushPosition { get; set; }
    }
}
