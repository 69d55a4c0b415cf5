/*
 * Defines one log entry as it appears in the posted batch list. Sequence, log id, name and type
 * are fixed at construction, with the type always set to one constant, while the date and the
 * nested messages are set afterwards. The JSON Order values fix the field order in the output.
 */
using Newtonsoft.Json;

namespace Formula.Infrastructure.Logis.Core.Models
{
	public class BaseLogModel
	{
		private const int ActionServerType = 6;

		public BaseLogModel(int sequence, int logId, string logName)
		{
			Sequence = sequence;
			LogId = logId;
			// logName is required, so a null name throws before the entry can ever be queued.
			LogName = logName ?? throw new System.ArgumentNullException(nameof(logName));
			LogType = ActionServerType;
		}

		
		[JsonProperty("sequence", Order = 0)]
		public int Sequence { get; }
		
		[JsonProperty("logDate", Order = 1)]
		public string LogDate { get; set; }

		[JsonProperty("logId", Order = 2)]
		public int LogId { get; }

		[JsonProperty("logName", Order = 3)]
		public string LogName { get; }

		[JsonProperty("logType", Order = 4)]
		public short LogType { get; }

		[JsonProperty("actorMessage", Order = 5)]
		public BaseActorMessage ActorMessage { get; set; }

		[JsonProperty("entityMessage", Order = 6)]
		public BaseEntityMessage EntityMessage { get; set; }

		[JsonProperty("dataMessage", Order = 7)]
		public BaseDataMessage DataMessage { get; set; }

		[JsonProperty("targetMessage", Order = 8)]
		public BaseTargetMessage TargetMessage { get; set; }

		[JsonProperty("custom", Order = 9)]
		public object Custom { get; set; }
	}
}
