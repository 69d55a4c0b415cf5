/*
 * Contract for a log publisher that takes log models into a bounded pending buffer and sends them
 * in batches, either when asked or on its own.
 */
using System;
using System.Threading.Tasks;
using Formula.Infrastructure.Logis.Core.Models;

namespace Formula.Infrastructure.Logis.Core
{
	public interface ILogisServiceCore : IDisposable
	{
		bool IsBeta { get; }
		string PublisherName { get; }
		int FlushCount { get; }
		int PendingCount { get; }
		int MaxPendingCount { get; }
		string Uri { get; }
		bool IsEnabled { get; }
		bool TryAdd(BaseLogModel data);
		void Flush();
		Task FlushAsync();
		void UpdatePublisherName(string publisherName);
	}
}
