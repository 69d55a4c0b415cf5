/*
 * Describes the other party a log entry refers to, sent as targetMessage. It mirrors the actor
 * fields but has no client type, device id, name or role, and every field is optional.
 */
using Newtonsoft.Json;

namespace Formula.Infrastructure.Logis.Core.Models
{
	public class BaseTargetMessage
	{
		[JsonProperty("gameCode")]
		public string GameCode { get; set; }

		[JsonProperty("gameServer")]
		public string GameServer { get; set; }

		[JsonProperty("gameAccountId")]
		public string GameAccountId { get; set; }

		[JsonProperty("gameCharacterId")]
		public string GameCharacterId { get; set; }

		[JsonProperty("chattingUserId")]
		public long? ChattingUserId { get; set; }

		[JsonProperty("string1")]
		public string String1 { get; set; }

		[JsonProperty("string2")]
		public string String2 { get; set; }
	}
}
