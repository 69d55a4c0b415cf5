/*
 * Carries free-form numeric and string values for a log entry under fixed JSON names, number1 to
 * number5 and string1 to string7. The numbers are nullable longs, so an unset slot can be told
 * apart from zero.
 */
using Newtonsoft.Json;

namespace Formula.Infrastructure.Logis.Core.Models
{
	public class BaseDataMessage
	{
		[JsonProperty("number1")]
		public long? Number1 { get; set; }

		[JsonProperty("number2")]
		public long? Number2 { get; set; }

		[JsonProperty("number3")]
		public long? Number3 { get; set; }

		[JsonProperty("number4")]
		public long? Number4 { get; set; }

		[JsonProperty("number5")]
		public long? Number5 { get; set; }

		[JsonProperty("string1")]
		public string String1 { get; set; }

		[JsonProperty("string2")]
		public string String2 { get; set; }

		[JsonProperty("string3")]
		public string String3 { get; set; }

		[JsonProperty("string4")]
		public string String4 { get; set; }

		[JsonProperty("string5")]
		public string String5 { get; set; }

		[JsonProperty("string6")]
		public string String6 { get; set; }

		[JsonProperty("string7")]
		public string String7 { get; set; }
	}
}
