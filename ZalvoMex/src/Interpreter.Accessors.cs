/*
 * Provides storage cells for the interpreter's evaluation stack. Each is a StackValue subclass
 * that reads and writes one value: at a raw native address, in a held char or bool, in a field of
 * another StackValue, or as a reference to another StackValue. When a StackValue is passed to
 * SetValue, the native and field cells first convert it with ForType(target type).GetValue() and
 * then store it. StateCursor keeps a small state number that its Advance, Retreat and Reset
 * methods move between fixed values.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class Interpreter
{
	/// <summary>
	/// Zero through Eleven take the implicit values 0 to 11, and the last four members set their
	/// values explicitly.
	/// </summary>
	private enum SignatureFlags
	{
		Zero,
		One,
		Two,
		Three,
		Four,
		Five,
		Six,
		Seven,
		Eight,
		Nine,
		Ten,
		Eleven,
		ThirtyTwo = 32,
		SixtyFour = 64,
		Sixteen = 16,
		Fifteen = 15
	}

	private interface IValueHolder
	{
		Type GetTargetType();

		void SetValue(object value);

		unsafe void ReadInto(void* destination);

		IValueHolder ToInterface();

		object GetValue();
	}

	private abstract class ReaderBase
	{
		public abstract void Assign(object value);

		public abstract object Fetch();

		protected ReaderBase()
		{
		}
	}

	/// <summary>
	/// Reads and writes a targetType value at a raw address with no bounds check, so the caller
	/// must keep that memory valid and large enough for targetType.
	/// </summary>
	private sealed class NativePointerAccessor : StackValue
	{
		private static ConcurrentDictionary<Type, PointerCopyHandler> converterCache;

		private Type targetType;

		private IntPtr pointer;

		private unsafe delegate void PointerCopyHandler(void* destination, void* source);

		static NativePointerAccessor()
		{
			converterCache = new ConcurrentDictionary<Type, PointerCopyHandler>();
		}

		/// <summary>
		/// The first argument must be a Type, or the cast throws InvalidCastException.
		/// </summary>
		public NativePointerAccessor(object a, IntPtr b)
		{
			targetType = (Type)a;
			pointer = b;
		}

		public override unsafe char ToChar()
		{
			return (char)*(ushort*)pointer.ToPointer();
		}

		public override unsafe object GetValue()
		{
			// Structs are marshalled as a whole before the type-code switch, while primitive value
			// types such as int use the direct pointer reads below.
			if (targetType.IsValueType && !(targetType.IsPrimitive && Type.GetTypeCode(targetType) != TypeCode.Object))
			{
				return Marshal.PtrToStructure(pointer, targetType);
			}
			// Primitive type codes are read through a pointer of the matching width, and the
			// result is returned boxed.
			switch (Type.GetTypeCode(targetType))
			{
				case TypeCode.Boolean:
					return *(bool*)pointer.ToPointer();
				case TypeCode.Char:
					return (char)*(ushort*)pointer.ToPointer();
				case TypeCode.SByte:
					return *(sbyte*)pointer.ToPointer();
				case TypeCode.Byte:
					return *(byte*)pointer.ToPointer();
				case TypeCode.Int16:
					return *(short*)pointer.ToPointer();
				case TypeCode.UInt16:
					return *(ushort*)pointer.ToPointer();
				case TypeCode.Int32:
					return *(int*)pointer.ToPointer();
				case TypeCode.UInt32:
					return *(uint*)pointer.ToPointer();
				case TypeCode.Int64:
					return *(long*)pointer.ToPointer();
				case TypeCode.UInt64:
					// The eight bytes are read as a long and reinterpreted without changing bits,
					// so -1 comes back as 18446744073709551615.
					return (ulong)*(long*)pointer.ToPointer();
				case TypeCode.Single:
					return *(float*)pointer.ToPointer();
				case TypeCode.Double:
					return *(double*)pointer.ToPointer();
			}
			// Reference targets reach this line, so a string target throws here.
			throw new ArgumentException();
		}

		public override unsafe void SetValue(object value)
		{
			StackValue stackValue = value as StackValue;
			if (stackValue != null)
			{
				// The StackValue is turned into a plain CLR value of targetType, so the Convert
				// calls below receive an ordinary boxed value.
				value = stackValue.ForType(targetType).GetValue();
			}
			if (targetType.IsValueType && !(targetType.IsPrimitive && Type.GetTypeCode(targetType) != TypeCode.Object))
			{
				// Passing false means the old contents at the address are overwritten without
				// being freed first.
				Marshal.StructureToPtr(value, pointer, false);
				return;
			}
			switch (Type.GetTypeCode(targetType))
			{
				case TypeCode.Boolean:
					*(bool*)pointer.ToPointer() = Convert.ToBoolean(value);
					return;
				case TypeCode.Char:
					*(char*)pointer.ToPointer() = Convert.ToChar(value);
					return;
				case TypeCode.SByte:
					*(sbyte*)pointer.ToPointer() = Convert.ToSByte(value);
					return;
				case TypeCode.Byte:
					*(byte*)pointer.ToPointer() = Convert.ToByte(value);
					return;
				case TypeCode.Int16:
					*(short*)pointer.ToPointer() = Convert.ToInt16(value);
					return;
				case TypeCode.UInt16:
					*(ushort*)pointer.ToPointer() = Convert.ToUInt16(value);
					return;
				case TypeCode.Int32:
					*(int*)pointer.ToPointer() = Convert.ToInt32(value);
					return;
				case TypeCode.UInt32:
					*(int*)pointer.ToPointer() = (int)Convert.ToUInt32(value);
					return;
				case TypeCode.Int64:
					*(long*)pointer.ToPointer() = Convert.ToInt64(value);
					return;
				case TypeCode.UInt64:
					*(long*)pointer.ToPointer() = (long)Convert.ToUInt64(value);
					return;
				case TypeCode.Single:
					*(float*)pointer.ToPointer() = Convert.ToSingle(value);
					return;
				case TypeCode.Double:
					*(double*)pointer.ToPointer() = Convert.ToDouble(value);
					return;
				default:
					throw new ArgumentException();
			}
		}

		public override StackValue Clone()
		{
			// The clone shares the address, so writes through either object change the same
			// memory.
			return new NativePointerAccessor(targetType, pointer);
		}

		public override IntPtr ToIntPtr()
		{
			// An ElementSize of 4 reads four bytes, and any other size reads eight.
			return new IntPtr((ElementSize != 4) ? ToInt642() : ToInt322());
		}

		public override unsafe uint ToUInt322()
		{
			return *(uint*)pointer.ToPointer();
		}

		public override unsafe double ToDouble()
		{
			return *(double*)pointer.ToPointer();
		}

		public override unsafe short ToInt16()
		{
			return *(short*)pointer.ToPointer();
		}

		public override unsafe sbyte ToSByte()
		{
			return *(sbyte*)pointer.ToPointer();
		}

		public override unsafe ushort ToUInt16()
		{
			return *(ushort*)pointer.ToPointer();
		}

		public override unsafe int ToInt322()
		{
			return *(int*)pointer.ToPointer();
		}

		public override unsafe long ToInt642()
		{
			return *(long*)pointer.ToPointer();
		}

		public override unsafe ulong ToUInt64()
		{
			return (ulong)*(long*)pointer.ToPointer();
		}

		public override unsafe byte ToByte()
		{
			return *(byte*)pointer.ToPointer();
		}

		public override unsafe float ToSingle()
		{
			return *(float*)pointer.ToPointer();
		}
	}

	/// <summary>
	/// Holds a char by value and exposes it through the integer conversions.
	/// </summary>
	private sealed class CharAccessor : NumericBase
	{
		private char charValue;

		public CharAccessor(char a)
		{
			charValue = a;
		}

		public override char ToChar()
		{
			return charValue;
		}

		public override object GetValue()
		{
			return charValue;
		}

		public override void SetValue(object value)
		{
			StackValue stackValue = value as StackValue;
			if (stackValue != null)
			{
				// A StackValue source goes through its own ToChar conversion instead of Convert.
				charValue = stackValue.ToChar();
			}
			else
			{
				charValue = Convert.ToChar(value);
			}
		}

		public override StackValue Clone()
		{
			// The copy is an IntValue of the char code, so cloning 'A' gives an IntValue holding
			// 65 rather than a CharAccessor.
			return new IntValue(charValue);
		}

		public override short ToInt16()
		{
			return (short)charValue;
		}

		public override ushort ToUInt16()
		{
			return charValue;
		}

		public override int ToInt322()
		{
			return charValue;
		}

		public override uint ToUInt322()
		{
			return charValue;
		}

		public override sbyte ToSByte()
		{
			// In an unchecked context the cast keeps only the low 8 bits, so code 200 gives -56.
			return (sbyte)charValue;
		}

		public override byte ToByte()
		{
			return (byte)charValue;
		}
	}

	/// <summary>
	/// Holds a reference to another StackValue, and GetValue and Clone both return that same object
	/// instead of a copy.
	/// </summary>
	private sealed class AccessorWrapper : StackValue
	{
		private StackValue inner;

		public AccessorWrapper(object a)
		{
			// A non-StackValue argument makes this cast throw InvalidCastException, and SetValue
			// does the same.
			inner = (StackValue)a;
		}

		public override object GetValue()
		{
			return inner;
		}

		public override StackValue Clone()
		{
			return inner;
		}

		public override void SetValue(object a)
		{
			inner = (StackValue)a;
		}
	}

	private sealed class MemoryLayout
	{
		private int size;

		private int offset;

		private int alignment;

		private byte flags;

		public int GetSize()
		{
			return size;
		}

		public int GetOffset()
		{
			return offset;
		}

		public int GetAlignment()
		{
			return alignment;
		}

		/// <summary>
		/// The byte field is widened to uint, so results range from 0 to 255.
		/// </summary>
		public uint GetFlags()
		{
			return flags;
		}
	}

	/// <summary>
	/// A location for a field of the target StackValue, whose reads and writes go through
	/// target.GetFieldValue and target.SetFieldValue.
	/// </summary>
	private sealed class FieldAccessor : StackValue
	{
		internal unsafe delegate void FieldSetter(void* target);

		internal unsafe delegate IntPtr FieldAddressGetter(void* target);

		private static ConcurrentDictionary<FieldInfo, FieldSetter> setterCache;

		private StackValue target;

		private FieldInfo field;

		static FieldAccessor()
		{
			setterCache = new ConcurrentDictionary<FieldInfo, FieldSetter>();
		}

		public override object GetValue()
		{
			return target.GetFieldValue(field);
		}

		public override void SetValue(object a)
		{
			StackValue stackValue = a as StackValue;
			if (stackValue != null)
			{
				// Incoming stack values are converted to the field's declared type before being
				// stored.
				a = stackValue.ForType(field.FieldType).GetValue();
			}
			target.SetFieldValue(field, a);
		}

		public override StackValue Dereference()
		{
			// Reads the current field value and wraps it in a new StackValue of the field's type,
			// so later writes to the field do not change it.
			return StackValue.ConvertValue(GetValue(), field.FieldType);
		}

		public override StackValue Clone()
		{
			// Returns itself, so every copy refers to the same field of the same target.
			return this;
		}
	}

	private sealed class BoolAccessor : NumericBase
	{
		private bool boolValue;

		public BoolAccessor(bool a)
		{
			boolValue = a;
		}

		public override object GetValue()
		{
			return boolValue;
		}

		/// <summary>
		/// true maps to 1 and false to 0, matching how the stack stores booleans.
		/// </summary>
		public override int ToInt322()
		{
			if (!boolValue)
			{
				return 0;
			}
			return 1;
		}

		public override void SetValue(object a)
		{
			StackValue stackValue = a as StackValue;
			if (stackValue != null)
			{
				boolValue = stackValue.ToBoolean();
			}
			else
			{
				boolValue = Convert.ToBoolean(a);
			}
		}

		public override StackValue Clone()
		{
			// The clone is an IntValue of 0 or 1, not a BoolAccessor.
			return new IntValue(ToInt322());
		}
	}

	private delegate void OpcodeHandler(Interpreter interpreter);

	private delegate object ValueMapper(object value, int index);

	private delegate void CodeBlock();
}
internal abstract class StateMachine
{
	/// <summary>
	/// The state number ranges over about 0 to 11, and IsInCore treats 0 to 6 as the core range.
	/// </summary>
	public struct StateCursor
	{
		public uint state;

		public bool IsInCore()
		{
			return state < 7u;
		}

		/// <summary>
		/// Below 4 resets to 0, from 4 to 9 subtracts 3, and 10 or more subtracts 6, so 3 gives 0,
		/// 8 gives 5 and 11 gives 5.
		/// </summary>
		public void Retreat()
		{
			if (state < 4)
			{
				state = 0u;
			}
			else if (state < 10u)
			{
				state -= 3u;
			}
			else
			{
				state -= 6u;
			}
		}

		public void AdvanceOpen()
		{
			// A core state moves to 9 and any state from 7 up moves to 11, and the two methods
			// below follow the same pattern with 8 or 10.
			state = ((state >= 7u) ? 11u : 9u);
		}

		public void AdvanceClose()
		{
			state = ((state >= 7u) ? 11u : 8u);
		}

		public void AdvanceNext()
		{
			state = ((state >= 7u) ? 10u : 7u);
		}

		public void Reset()
		{
			state = 0u;
		}
	}

	/// <summary>
	/// The subtraction wraps for unsigned input, so 0 and 1 become huge values and return 3, 2
	/// gives 0, 5 gives 3, and anything from 6 up gives 3.
	/// </summary>
	public static uint ClampAdjusted(uint value)
	{
		value -= 2u;
		if (value < 4u)
		{
			return value;
		}
		return 3u;
	}
}
