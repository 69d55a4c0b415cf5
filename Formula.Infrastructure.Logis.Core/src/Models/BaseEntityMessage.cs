/*
 * Describes the room a log entry refers to, sent as the entityMessage field; every field is
 * optional and nullable.
 */
using Newtonsoft.Json;

namespace Formula.Infrastructure.Logis.Core.Models
{
	public class BaseEntityMessage
	{
		[JsonProperty("roomId")]
		public long? RoomId { get; set; }

		[JsonProperty("roomName")]
		public string RoomName { get; set; }

		[JsonProperty("roomType")]
		public string RoomType { get; set; }

		[JsonProperty("roomEnter")]
		public string RoomEnter { get; set; }

		[JsonProperty("roomInformation")]
		public string RoomInformation { get; set; }
	}
}
