/*
 * Holds the error body of a failed send; LogisServiceCore deserializes it from the response and
 * appends its text to the error it reports.
 */
using System;
using System.Text;
using Formula.Core.Extensions;

namespace Formula.Infrastructure.Logis.Core.Models
{
	public class LogisErrorResult
	{
		public DateTime Timestamp { get; set; }
		public int Status { get; set; }
		public string Error { get; set; }
		public string Message { get; set; }
		public string Path { get; set; }
		

		/// <summary>
		/// Writes one line per field, with the timestamp formatted through ToIso8601Standard.
		/// </summary>
		public override string ToString()
		{
			var result = new StringBuilder();

			result.AppendLine($"Timestamp: {Timestamp.ToIso8601Standard()}")
				  .AppendLine($"Status: {Status}")
				  .AppendLine($"Error: {Error}")
				  .AppendLine($"Message: {Message}")
				  .AppendLine($"Path: {Path}");

			return result.ToString();
		}
	}
}
