/*
 * Contract for an ordered in-memory buffer of log models, where the front holds the oldest entries
 * and the back holds the newest.
 */
using System.Collections.Generic;
using Formula.Infrastructure.Logis.Core.Models;

namespace Formula.Infrastructure.Logis.Core
{
	public interface ILogisLogData
	{
		int Count { get; }
		IReadOnlyList<BaseLogModel> LogisLogDatas { get; }
		List<BaseLogModel> DrainAll();
		void PrependRange(IEnumerable<BaseLogModel> items);
		void RemoveOldest(int count);
		LogisLogData Add(BaseLogModel baseLogModel);
	}
}
