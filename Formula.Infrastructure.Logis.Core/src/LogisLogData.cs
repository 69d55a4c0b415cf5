/*
 * Keeps pending log models in one list, oldest first, and offers the batch operations the sending
 * service needs: append, drain everything, put a failed batch back at the front, and drop the
 * oldest. It has no lock of its own; LogisServiceCore wraps each call in its _sync lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Formula.Infrastructure.Logis.Core.Models;

namespace Formula.Infrastructure.Logis.Core
{
	public class LogisLogData : ILogisLogData
	{
		public int Count => _logisLogDatas.Count;
		/// <summary>
		/// Returns a copy, so callers can enumerate it while the list keeps changing.
		/// </summary>
		public IReadOnlyList<BaseLogModel> LogisLogDatas => _logisLogDatas.ToArray();

		public List<BaseLogModel> DrainAll()
		{
			if (_logisLogDatas.Count == 0)
			{
				return new List<BaseLogModel>();
			}

			var drainedItems = _logisLogDatas.ToList();
			_logisLogDatas.Clear();
			return drainedItems;
		}

		public void PrependRange(IEnumerable<BaseLogModel> items)
		{
			if (items == null)
			{
				throw new ArgumentNullException(nameof(items));
			}

			// Nulls are dropped and order is kept, so a re-inserted batch stays ahead of newer
			// entries in its original sequence.
			var snapshot = items.Where(x => x != null)
								.ToList();

			if (snapshot.Count == 0)
			{
				return;
			}

			_logisLogDatas.InsertRange(0, snapshot);
		}

		public void RemoveOldest(int count)
		{
			if (count <= 0 || _logisLogDatas.Count == 0)
			{
				return;
			}

			// A count larger than the list is clamped, so asking to remove 10 of 4 entries empties
			// it.
			var removeCount = Math.Min(count, _logisLogDatas.Count);
			_logisLogDatas.RemoveRange(0, removeCount);
		}

		public LogisLogData Add(BaseLogModel baseLogModel)
		{
			if (baseLogModel == null)
			{
				throw new ArgumentNullException(nameof(baseLogModel));
			}

			_logisLogDatas.Add(baseLogModel);

			return this;
		}

		private readonly List<BaseLogModel> _logisLogDatas = new List<BaseLogModel>();
	}
}
