/*
 * Describes who performed a logged action, serialized as the actorMessage field with camel-case
 * JSON names. The client type is fixed at construction from the beta flag and cannot change
 * afterwards, while every other field is optional and settable.
 */
using Newtonsoft.Json;

namespace Formula.Infrastructure.Logis.Core.Models
{
	public class BaseActorMessage
	{
		private const int PurpleClientType = 1;
		private const int PurpleBetaClientType = 11;

		public BaseActorMessage(bool isBeta)
		{
			// Chooses one of the two client type codes, which are sent exactly as they stand.
			ClientType = isBeta ? PurpleBetaClientType : PurpleClientType;
		}

		[JsonProperty("clientType")]
		public int ClientType { get; }
		[JsonProperty("deviceId")]
		public string DeviceId { get; set; }

		[JsonProperty("gameCode")]
		public string GameCode { get; set; }

		[JsonProperty("gameServer")]
		public string GameServer { get; set; }

		[JsonProperty("gameAccountId")]
		public string GameAccountId { get; set; }

		[JsonProperty("gameCharacterId")]
		public string GameCharacterId { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("chattingUserId")]
		public int? ChattingUserId { get; set; }

		[JsonProperty("chattingRole")]
		public string ChattingRole { get; set; }

		[JsonProperty("string1")]
		public string String1 { get; set; }

		[JsonProperty("string2")]
		public string String2 { get; set; }
	}
}
