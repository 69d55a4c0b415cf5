/*
 * Sender block of message and notification payloads, read from the senderInfo key.
 */
namespace Formula.Services.Lime.Data
{
    public class SenderInfo {
        public string GroupUserId { get; set; }
        public string GameUserId { get; set; }
        public string CharacterName { get; set; }
        public string ProfileImageUrl { get; set; }
        public string GameCode { get; set; }
    }
}
