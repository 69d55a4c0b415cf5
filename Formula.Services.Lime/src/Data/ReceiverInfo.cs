/*
 * Receiver block of a push. Parse keeps a message only when Selected is true, and GetWebLink uses
 * GroupUserId.
 */
namespace Formula.Services.Lime.Data
{
    public class ReceiverInfo {
        public string GroupUserId { get; set; }
        public string GameUserId { get; set; }
        public bool Selected { get; set; }
        public bool Blocked { get; set; }
        public bool PushStatus { get; set; }
        public bool TimerPurpleZoneStatus { get; set; }
        public bool TimerTtsStatus { get; set; }
    }
}
