public partial class ValueConverter
{
	private sealed partial class OperandStack : ReaderBase
	{
		private int limit;

		private ElementList<Operand> items;

		/// <summary>
		/// Reads the item at the last position through PeekLast.
		/// </summary>
		public Operand PopFirst()
		{
			return items.PeekLast();
		}

		public void TrimToCount()
		{
			// Pops items until the count is at most limit; for example, with 7 items and a limit
			// of 4, three items are popped.
			while (items.Count() > limit)
				items.Pop();
		}

		public Operand this[int index]
		{
			get
			{
				// A negative index counts back from the end; for example, -1 with 5 items reads
				// index 4.
				if (index < 0)
					index += items.Count();

				return items.GetAt(index);
			}
			set
			{
				if (index < 0)
				{
					index += items.Count();
				}
				else
				{
					// For a non-negative index, an existing operand is updated in place through
					// SetValue rather than being replaced.
					Operand current = items.GetAt(index);
					if (current != null)
					{
						current.SetValue(value);
						return;
					}
				}

				items.SetAt(index, value);
			}
		}

		public override object GetHandle()
		{
			return this;
		}

		public Operand PopLast()
		{
			return items.Pop();
		}

		public void ReleaseRange()
		{
			// Releases the first limit slots, skipping any that are empty.
			for (int i = 0; i < limit; ++i)
			{
				Operand item = items.GetAt(i);
				if (item != null)
					item.Release();
			}
		}
	}
}
