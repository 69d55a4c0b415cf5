/*
 * Describes one member of a chat group as it arrives in event payloads: identity, game and
 * character details, role, join time, presence and voice flags, and the member's message read
 * positions.
 */
using System;
using Newtonsoft.Json;

namespace Formula.Services.Lime.Data {
    public class GroupUserInfo {
        public string GroupUserId { get; set; }
        public string GameCode { get; set; }
        public string GameUserId { get; set; }
        public string CharacterName { get; set; }
        public string ServerName { get; set; }
        public string ProfileImageUrl { get; set; }
        public string ClassName { get; set; }
        public string GroupUserRole { get; set; }

        /// <summary>
        /// DateJoined arrives as Unix milliseconds and is converted to local time; writing this
        /// property back to JSON throws.
        /// </summary>
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime DateJoined { get; set; }

        public bool Invitable { get; set; }
        public int InvitedMemberCount { get; set; }
        public bool InChannel { get; set; }
        public bool Blocked { get; set; }
        public bool UserVoiceMuted { get; set; }
        public bool UserMicOffed { get; set; }
        public bool BanMic { get; set; }
        public bool Anonymous { get; set; }
        public string ServerId { get; set; }
        public string CharacterId { get; set; }
        public int UserReadableMinMessageSeq { get; set; }
        public int UserLastReadMessageSeq { get; set; }
    }
}
