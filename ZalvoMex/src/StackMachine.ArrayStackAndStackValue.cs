/*
 * Provides a growable array-backed list that also works as a stack, and wraps runtime values as
 * StackValue objects chosen by their type. ArrayStack keeps its items in the first count slots of
 * an array that doubles when full; reads, writes and removals are bounded by count rather than by
 * the array length. Wrap maps a Type to a concrete StackValue subclass. The base class's ReadField
 * and WriteField can treat a primitive value's buffer as a struct and read or update a field in
 * place.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class StackMachine
{
	/// <summary>Dynamically resizing list implemented as array.</summary>
	private sealed partial class ArrayStack<T>
	{
		#region Constructor/Destructor

		/// <summary>Constructor.</summary>
		public ArrayStack()
		{
			// Starting empty means the first Add or Insert calls EnsureCapacity, which allocates
			// four slots.
			items = new T[0];
		}

		#endregion


		#region Indexer

		/// <summary>Gets/sets item at given position.</summary>
		/// <param name="index">Position.</param>
		public T this[int index]
		{
			get
			{
				// The check is against count rather than items.Length, so spare slots past the
				// last item cannot be read or written.
				if(index < 0 || index >= count)
				{
					throw new IndexOutOfRangeException();
				}
				return items[index];
			}
			set
			{
				if(index < 0 || index >= count)
				{
					throw new IndexOutOfRangeException();
				}
				items[index] = value;
			}
		}

		#endregion


		#region Public Functions

		/// <summary>Gets the number of items inside list.</summary>
		public int GetCount()
		{
			return count;
		}

		/// <summary>Gets the index of given item.</summary>
		/// <param name="item">Item.</param>
		/// <returns>Index of item if item exists, -1 otherwise.</returns>
		public int IndexOf(T item)
		{
			// Limiting the search to count slots keeps the default-valued spare slots from being
			// matched.
			return Array.IndexOf(items, item, 0, count);
		}

		/// <summary>Adds item at given position.</summary>
		/// <param name="index">Position.</param>
		/// <param name="item">The item.</param>
		public void Insert(int index, T item)
		{
			// Checked against count, so an index equal to count appends and no gap can be left.
			if(index > count)
			{
				throw new IndexOutOfRangeException();
			}
			if(items.Length == count)
			{
				EnsureCapacity(count + 1);
			}

			if(index < count)
			{
				// Array.Copy handles overlapping ranges, so the tail shifts right in place; with
				// count 3 and index 1, items 1..2 move to 2..3.
				Array.Copy(items, index, items, index + 1, count - index);
			}

			items[index] = item;
			count++;
		}

		/// <summary>Adds item to end of list.</summary>
		/// <param name="item">The item.</param>
		public void Add(T item)
		{
			if(items.Length == count)
			{
				EnsureCapacity(count + 1);
			}

			items[count] = item;
			count++;
		}

		/// <summary>Removes item at given position.</summary>
		/// <param name="index">Position.</param>
		public void RemoveAt(int index)
		{
			if(index >= count)
			{
				throw new IndexOutOfRangeException();
			}
			// Decrementing first makes count - index the number of items after the removed one;
			// with count 5 and index 1, three items move from 2..4 down to 1..3.
			count--;

			if(index < count)
			{
				Array.Copy(items, index + 1, items, index, count - index);
			}
		}

		/// <summary>Removes last item from list and return it.</summary>
		/// <returns>Last item.</returns>
		public T Pop()
		{
			if(count == 0)
			{
				throw new IndexOutOfRangeException();
			}
			int currentSize = count - 1;
			T item = items[currentSize];
			count = currentSize;

			// Resetting the vacated slot means the array no longer refers to the popped item.
			items[currentSize] = default(T);

			return item;
		}

		/// <summary>Removes all items.</summary>
		public void Clear()
		{
			if(count > 0)
			{
				// Only the used slots are reset; the array keeps its capacity for reuse.
				Array.Clear(items, 0, count);
				count = 0;
			}
		}
		#endregion


		#region Private Functions

		/// <summary>Grows internal array in order to accommodate at least given size.</summary>
		/// <param name="minSize">Minimum size to accommodate.</param>
		void EnsureCapacity(int minSize)
		{
			if(items.Length < minSize)
			{
				// Capacity goes 0 to 4, then doubles (4, 8, 16...), is capped at a fixed maximum,
				// and is raised to minSize if doubling falls short.
				int newSize = items.Length == 0 ? 4 : items.Length * 2;
				if(newSize > 2146435071)
				{
					newSize = 2146435071;
				}
				if(newSize < minSize)
				{
					newSize = minSize;
				}
				Array.Resize<T>(ref items, newSize);
			}
		}

		#endregion
	}

	private abstract partial class StackValue
	{
		public static readonly MethodInfo PointerMethod;
		public static readonly int MarshalSize;

		public abstract StackValue Clone();

		public abstract object GetValue();

		public virtual bool ReadBoolean() { return Convert.ToBoolean(GetValue()); }

		public virtual sbyte ReadSByte() { return Convert.ToSByte(GetValue()); }

		public virtual short ReadInt16() { return Convert.ToInt16(GetValue()); }

		public virtual long ReadInt64() { return Convert.ToInt64(GetValue()); }

		public virtual double ReadDouble() { return Convert.ToDouble(GetValue()); }

		public abstract void SetValue(object value);

		public virtual unsafe void WritePointer(void* pointer, Type type) { throw new InvalidOperationException(); }

		public virtual nint GetBufferPointer() { throw new InvalidOperationException(); }

		public virtual object ReadField(FieldInfo field)
		{
			object target = GetValue();
			// This branch runs only when a struct field is accessed on a value that holds a
			// primitive; the value's buffer is then read as an instance of the field's declaring
			// struct.
			if (target != null && field.DeclaringType.IsValueType && target.GetType().IsPrimitive)
			{
				target = Marshal.PtrToStructure(GetBufferPointer(), field.DeclaringType);
			}
			return field.GetValue(target);
		}

		public virtual void WriteField(FieldInfo field, object value)
		{
			object target = GetValue();
			if (target != null && field.DeclaringType.IsValueType && target.GetType().IsPrimitive)
			{
				nint pointer = GetBufferPointer();
				target = Marshal.PtrToStructure(pointer, field.DeclaringType);
				field.SetValue(target, value);
				// The modified copy is written back to the same buffer; passing false means the
				// old contents are not freed first.
				Marshal.StructureToPtr(target, pointer, false);
			}
			else
			{
				field.SetValue(target, value);
			}
		}

		public static unsafe StackValue Wrap(object value, Type type)
		{
			// Enums are tested before the TypeCode switch because GetTypeCode reports an enum's
			// underlying type; raw numbers are first turned into the enum type.
			if (type.IsEnum)
			{
				if (!(value is Enum))
				{
					value = Enum.ToObject(type, value);
				}
				return new EnumAccessor(value);
			}

			// Convert coerces the input to the target type, so an int given for Int16 becomes a
			// short; an out-of-range value throws OverflowException.
			TypeCode typeCode = Type.GetTypeCode(type);
			switch (typeCode)
			{
				case TypeCode.Boolean: return new BoolConverter(Convert.ToBoolean(value));
				case TypeCode.Char: return new CharAccessor(Convert.ToChar(value));
				case TypeCode.SByte: return new SByteMessage(Convert.ToSByte(value));
				case TypeCode.Byte: return new ByteMessage(Convert.ToByte(value));
				case TypeCode.Int16: return new ShortMessage(Convert.ToInt16(value));
				case TypeCode.UInt16: return new UShortOperand(Convert.ToUInt16(value));
				case TypeCode.Int32: return new IntValue(Convert.ToInt32(value));
				case TypeCode.UInt32: return new UInt32Accessor(Convert.ToUInt32(value));
				case TypeCode.Int64: return new LongValue(Convert.ToInt64(value));
				case TypeCode.UInt64: return new UInt64Accessor(Convert.ToUInt64(value));
				case TypeCode.Single: return new FloatValue(Convert.ToSingle(value));
				case TypeCode.Double: return new DoubleValue(Convert.ToDouble(value));
			}

			// nint and nuint fall outside the TypeCode switch, so they are matched by type; the
			// unboxing cast needs the boxed value to be exactly that type.
			if (type == typeof(nint)) return new BinaryOps((nint)value);
			if (type == typeof(nuint)) return new NativeUIntValueNode((nuint)value);

			// Pointer-typed values arrive boxed as System.Reflection.Pointer and are unboxed to
			// their raw address.
			if (type.IsPointer) return new BinaryOps(new IntPtr(Pointer.Unbox(value)));
			if (type == typeof(NativeHandleAccessor)) return new NativeHandleAccessor((nint)value);
			if (type == typeof(HandleAccessor)) return new HandleAccessor((nint)value);

			// These exact-type checks come before the catch-all value-type case; everything not
			// matched by then falls back to ObjectValue.
			if (type.IsValueType) return new GenericAccessor(type, value);


			if (type == typeof(ClassAccessor)) return new ClassAccessor(value);
			if (type == typeof(BoxedValueNode)) return new BoxedValueNode(value);

			return new ObjectValue(value);
		}
	}
}
