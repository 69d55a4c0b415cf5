/*
 * Defines the Lime service's fixed codes: upper-case string constants for detail message types,
 * and two int-backed enums for push message kind and push method.
 */
namespace Formula.Services.Lime.Data
{
    /// <summary>
    /// These are string constants rather than an enum, so values compare directly with raw text;
    /// each value is its name in upper case with underscores between words.
    /// </summary>
    public static class LimeDetailMessageTypes
    {
        public const string Chat = "CHAT";
        public const string Image = "IMAGE";
        public const string Nemo = "NEMO";
        public const string Publish = "PUBLISH";
        public const string Timer = "TIMER";
        public const string Boss = "BOSS";
        public const string Invite = "INVITE";
        public const string Text = "TEXT";
        public const string Normal = "NORMAL";
        public const string Promotion = "PROMOTION";
        public const string Guild = "GUILD";
        public const string GuildUnion = "GUILD_UNION";
        public const string GuildFederation = "GUILD_FEDERATION";
        public const string GuildFederation2 = "GUILD_FEDERATION2";
        public const string GuildFriendly = "GUILD_FRIENDLY";
        public const string StartBroadcast = "START_BROADCAST";
        public const string Group = "GROUP";
    }

    /// <summary>
    /// Each member is numbered explicitly, so reordering or inserting members leaves existing
    /// integer values unchanged.
    /// </summary>
    public enum LimePushMessageType
    {
        Event = 0,
        Message = 1,
        Noti = 2
    }

    public enum LimePushMethod
    {
        /// <summary>
        /// None is 0, which is also the default value of any unassigned LimePushMethod field.
        /// </summary>
        None = 0,
        SendMessage = 1,
        Activate = 2,
        ArticleComment = 3,
        StartVoiceChat = 4,
        ArticleLike = 5,
        ChatDeport = 6,
        ChatInvite = 7,
        Coupon = 8,
        ChatTimer = 9,
        GuildInvite = 10,
        SendMessageTimer = 11
    }
}
