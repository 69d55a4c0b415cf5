/*
 * Nested value types of a stack machine: a slot that stores into an array element, a float value,
 * a boxed-object value, an evaluation stack, and the growable list that holds the stack's items.
 * EvalStack keeps its items in a Chain and treats its first count entries as reserved slots. Store
 * either creates these slots or pops items. Shrink trims the stack back down to them, and
 * DisposeItems resets them. SetItem writes into an existing slot object where it can, so every
 * holder of that object sees the new value.
 */
using System;
using System.Collections.Concurrent;

public partial class StackMachine
{
	private sealed partial class ArrayElementConverter : StackValue
	{
		public override void SetValue(object a)
		{
			// The element type is read from the array on each call. A StackValue is first
			// rewrapped as that type, so GetValue yields a matching representation.
			Type elementType = array.GetType().GetElementType();
			StackValue stackValue = a as StackValue;
			if (stackValue != null)
			{
				a = stackValue.WrapAs(elementType).GetValue();
			}
			// Only char and integral element types are converted here, and Convert checks range:
			// storing an int 300 into a byte array throws OverflowException. Any other element
			// type reaches Array.SetValue unchanged.
			switch (Type.GetTypeCode(elementType))
			{
			case TypeCode.Char:
				a = Convert.ToChar(a);
				break;
			case TypeCode.SByte:
				a = Convert.ToSByte(a);
				break;
			case TypeCode.Byte:
				a = Convert.ToByte(a);
				break;
			case TypeCode.Int16:
				a = Convert.ToInt16(a);
				break;
			case TypeCode.UInt16:
				a = Convert.ToUInt16(a);
				break;
			case TypeCode.Int32:
				a = Convert.ToInt32(a);
				break;
			case TypeCode.UInt32:
				a = Convert.ToUInt32(a);
				break;
			case TypeCode.Int64:
				a = Convert.ToInt64(a);
				break;
			case TypeCode.UInt64:
				a = Convert.ToUInt64(a);
				break;
			}
			array.SetValue(a, index);
		}

		private static ConcurrentDictionary<Type, ElementSetter> setterCache = new ConcurrentDictionary<Type, ElementSetter>();

		public override StackValue AsReference()
		{
			// Returning the slot itself means writes through the reference land in the array
			// element.
			return this;
		}

		private unsafe delegate void ElementSetter(void* pointer, Array target, int position);
	}

	private sealed class FloatValue : ConvertibleBase
	{
		private float floatValue;

		public override bool ToBoolean()
		{
			return Convert.ToBoolean(floatValue);
		}

		public override ulong ReadUInt64()
		{
			// Float-to-integer casts truncate toward zero, so 2.7f reads as 2.
			return (ulong)floatValue;
		}

		public override object GetValue()
		{
			return floatValue;
		}

		public override int ToInt322()
		{
			return (int)floatValue;
		}

		public override double ReadDouble()
		{
			return floatValue;
		}

		public override float ReadSingle()
		{
			return floatValue;
		}

		public override sbyte ToSByte()
		{
			return (sbyte)floatValue;
		}

		public override void SetValue(object a)
		{
			StackValue stackValue = a as StackValue;
			if (stackValue != null)
			{
				floatValue = stackValue.ReadSingle();
			}
			else
			{
				floatValue = Convert.ToSingle(a);
			}
		}

		public override ushort ToUInt16()
		{
			return (ushort)floatValue;
		}

		public override uint ReadUInt32()
		{
			return (uint)floatValue;
		}

		public override long ReadInt64()
		{
			return (long)floatValue;
		}

		public override char ReadChar()
		{
			return (char)(ushort)floatValue;
		}

		public override StackValue AsReference()
		{
			// A fresh copy is returned, so writes to it leave this value untouched.
			return new FloatValue(floatValue);
		}

		public override short ToInt16()
		{
			return (short)floatValue;
		}

		public override byte ReadByte()
		{
			return (byte)floatValue;
		}

		public FloatValue(float value)
		{
			floatValue = value;
		}
	}

	private sealed class EvalStack : ReaderBase
	{
		private int count;

		private Chain<StackValue> items;

		public StackValue GetItem(int index)
		{
			// A negative index counts from the top: with 5 items, -1 becomes 4.
			if (index < 0)
			{
				index += items.GetCount();
			}
			return items.GetAt(index);
		}

		public override object Load()
		{
			return this;
		}

		public StackValue PopItem()
		{
			return items.Pop();
		}

		public void SetItem(int index, StackValue value)
		{
			// A non-negative index with a live slot updates that object in place. A null slot or a
			// negative index replaces the entry instead.
			if (index >= 0)
			{
				StackValue current = items.GetAt(index);
				if (current != null)
				{
					current.SetValue(value);
					return;
				}
			}
			else
			{
				index += items.GetCount();
			}
			items.SetAt(index, value);
		}

		public StackValue PeekItem()
		{
			return items.Peek();
		}

		public void DisposeItems()
		{
			// Only the reserved slots are reset; items pushed above them are not.
			for (int i = 0; i < count; i++)
			{
				StackValue item = items.GetAt(i);
				if (item != null)
				{
					item.Reset();
				}
			}
		}

		public override void Store(object value)
		{
			int size = Convert.ToInt32(value);
			// A non-negative size inserts that many null slots at the front, below any existing
			// items. A negative size pops -size items, so -2 pops two.
			if (size >= 0)
			{
				count = size;
				for (int i = 0; i < count; i++)
				{
					items.Insert(0, null);
				}
				return;
			}
			while (size != 0)
			{
				items.Pop();
				size++;
			}
		}

		public void Push(StackValue a)
		{
			items.Add(a);
		}

		public void Shrink()
		{
			// Pops everything above the reserved slots.
			while (items.GetCount() > count)
			{
				items.Pop();
			}
		}

		public int GetCount()
		{
			return items.GetCount();
		}
	}

	private partial class ObjectValue : StackValue
	{
		private IBoxedValue holder;

		public override StackValue AsReference()
		{
			// CloneBox gives the copy its own box, so it doesn't share state with this value.
			return new ObjectValue(holder.CloneBox());
		}

		public override void SetValue(object a)
		{
			StackValue stackValue = a as StackValue;
			if (stackValue != null)
			{
				a = stackValue.GetValue();
			}
			holder.SetValue(a);
		}

		public override unsafe void WritePointer(void* a, Type type)
		{
			// The type argument is not used; the holder writes its own value at the pointer.
			holder.ReadInto(a);
		}

		public override object GetValue()
		{
			return holder.GetValue();
		}
	}

	private sealed partial class Chain<T>
	{
		private int length;

		private T[] elements;

		public T Peek()
		{
			if (length == 0)
			{
				throw new IndexOutOfRangeException();
			}
			return elements[length - 1];
		}

		private void Grow(int minSize)
		{
			if (elements.Length >= minSize)
			{
				return;
			}
			// Capacity starts at 4 and then doubles, capped at 2146435071 but never below minSize.
			// Starting from 8, it grows to 16.
			int newSize = elements.Length == 0 ? 4 : elements.Length * 2;
			if (newSize > 2146435071)
			{
				newSize = 2146435071;
			}
			if (newSize < minSize)
			{
				newSize = minSize;
			}
			Array.Resize(ref elements, newSize);
		}

		public void Insert(int index, T value)
		{
			// Bounds against length, so an index equal to length appends and no gap is left.
			if (index > length)
			{
				throw new IndexOutOfRangeException();
			}
			if (elements.Length == length)
			{
				Grow(length + 1);
			}
			if (index < length)
			{
				// The tail shifts right by one to open the slot at index.
				Array.Copy(elements, index, elements, index + 1, length - index);
			}
			elements[index] = value;
			length++;
		}

		public void Clear()
		{
			// Only used entries are cleared, releasing their references; the capacity is kept.
			Array.Clear(elements, 0, length);
			length = 0;
		}

		public T GetAt(int index)
		{
			if (index >= 0 && index < length)
			{
				return elements[index];
			}
			throw new IndexOutOfRangeException();
		}
	}
}
