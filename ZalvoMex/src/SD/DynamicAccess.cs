/*
 * These nested accessor classes put one Get/Set/Type/New surface over different storage: a
 * reflected field, an array element, a method, raw native memory, and pointer-sized or enum
 * values. The pointer-sized and enum accessors keep a numeric companion, either int32Val or
 * int64Val, that is rebuilt on every Set, and they hand their integer and float conversions to it.
 * New builds a fresh accessor over the same location or the current value. mirror sends each write
 * to a source accessor and then copies the stored result to a destination.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SD {
	public unsafe partial class DynamicAccess {
		unsafe sealed partial class byRef : iRefAccess {
			/// <summary>
			/// Every member forwards to gtx, and New shares that same gtx with the new accessor.
			/// </summary>
			public override Type Type() { return(gtx.Type()); }
			public override iAccess New() { return(new byRef(gtx)); }
			public override Object Get() { return(gtx.Get()); }
			public override void Set(Object o) { gtx.Set(o); }
			/// <summary>
			/// This is a reference test on gtx, not a check of the value gtx holds.
			/// </summary>
			public override Boolean HasValue() { return(gtx != null); }
		}
		/// <summary>
		/// Reads, Type and HasValue use only _src, and _dst only ever receives writes.
		/// </summary>
		unsafe sealed class mirror : iRefAccess {
			iAccess _src;
			iAccess _dst;
			public mirror(iAccess src, iAccess dst) { _src = src; _dst = dst; }
			public override Type Type() { return(_src.Type()); }
			public override iAccess New() { return(new mirror(_src, _dst)); }
			public override Object Get() { return(_src.Get()); }
			public override void Set(Object o) {
				_src.Set(o);
				// The value copied to _dst is read back from _src after the write, so _dst gets
				// whatever _src actually stored, including any conversion its Set applied.
				_dst.Set(_src.Get());
			}
			public override Boolean HasValue() { return(_src != null); }
		}
		unsafe sealed partial class fld : iRefAccess {
			/// <summary>
			/// _obj is the instance passed to FieldInfo.GetValue and SetValue, and reflection
			/// ignores it for a static field.
			/// </summary>
			FieldInfo _fld;
			Object _obj;
			public override Type Type() { return(_fld.FieldType);}
			public override iAccess New() { return(new fld(_fld, _obj)); }
			public override Object Get() { return(_fld.GetValue(_obj)); }
			public override void Set(Object o) { _fld.SetValue(_obj, o); }
		}
		/// <summary>
		/// An out-of-range _i is not caught at construction; it only throws when Get or Set reaches
		/// the array.
		/// </summary>
		unsafe sealed class fldArr : iRefAccess {
			Array _arr;
			int _i;
			public fldArr(Array arr, int i) { _arr = arr; _i = i; }
			public override Type Type() { return(_arr.GetType().GetElementType()); }
			public override iAccess New() { return(new fldArr(_arr, _i)); }
			public override Object Get() { return(_arr.GetValue(_i)); }
			public override void Set(Object o) { _arr.SetValue(o, _i); }
		}
		unsafe sealed partial class method : iValAccess {
			MethodBase _method;
			/// <summary>
			/// Type always reports MethodBase, whatever concrete method is held.
			/// </summary>
			public override Type Type() { return(typeof(MethodBase)); }
			public override iAccess New() { return(new method(_method)); }
			public override Object Get() { return(_method); }
			public override void Set(Object o) { _method = (MethodBase)o; }
			public override Boolean HasValue() { return(_method != null); }
			/// <summary>
			/// When no method is set this throws NullReferenceException.
			/// </summary>
			public override IntPtr ToIntPtr() { return(_method.MethodHandle.GetFunctionPointer()); }
		}
		/// <summary>
		/// _val always follows _ptr, because the constructor and Set both rebuild it through wrap.
		/// </summary>
		unsafe sealed class intPtr : iValAccess {
			IntPtr _ptr;
			iAccess _val;
			public intPtr(IntPtr p) { _ptr = p; _val = wrap(_ptr); }
			static iAccess wrap(IntPtr p) {
				// The companion matches the process pointer width: with IntPtr.Size 8, a pointer
				// of 16 becomes int64Val(16).
				if (IntPtr.Size == 4) return(new int32Val(p.ToInt32()));
				return(new int64Val(p.ToInt64()));
			}
			public override Type Type() { return(typeof(IntPtr)); }
			public override TypeCode GetTypeCode() { return(_val.GetTypeCode()); }
			public override iAccess New() { return(new intPtr(_ptr)); }
			public override Object Get() { return(_ptr); }
			public override void Set(Object o) { _ptr = (IntPtr)o; _val = wrap(_ptr); }
			/// <summary>
			/// Only a zero pointer counts as having no value.
			/// </summary>
			public override Boolean HasValue() { return(_ptr != IntPtr.Zero); }
			public override SByte ToSByte() { return(_val.ToSByte()); }
			public override Int16 ToInt16() { return(_val.ToInt16()); }
			public override Int32 ToInt32() { return(_val.ToInt32()); }
			public override Int64 ToInt64() { return(_val.ToInt64()); }
			public override Byte ToByte() { return(_val.ToByte()); }
			public override UInt16 ToUInt16() { return(_val.ToUInt16()); }
			public override UInt32 ToUInt32() { return(_val.ToUInt32()); }
			public override UInt64 ToUInt64() { return(_val.ToUInt64()); }
			public override Single ToSingle() { return(_val.ToSingle()); }
			public override Double ToDouble() { return(_val.ToDouble()); }
			/// <summary>
			/// This returns the stored pointer directly instead of going through _val.
			/// </summary>
			public override IntPtr ToIntPtr() { return(_ptr); }
			public override UIntPtr ToUIntPtr() { return(_val.ToUIntPtr()); }
			public override Object Convert(Type t, Boolean ut) { return(_val.Convert(t, ut)); }
		}
		unsafe sealed class uintPtr : iValAccess {
			UIntPtr _ptr;
			iAccess _val;
			public uintPtr(UIntPtr p) { _ptr = p; _val = wrap(_ptr); }
			static iAccess wrap(UIntPtr p) {
				// The unsigned value is cast to a signed one, so without overflow checking
				// 4294967295 becomes int32Val(-1) and signed conversions from _val see a negative
				// number.
				if (IntPtr.Size == 4) return(new int32Val((int)p.ToUInt32()));
				return(new int64Val((long)p.ToUInt64()));
			}
			public override Type Type() { return(typeof(UIntPtr)); }
			public override TypeCode GetTypeCode() { return(_val.GetTypeCode()); }
			public override iAccess New() { return(new uintPtr(_ptr)); }
			public override Object Get() { return(_ptr); }
			public override void Set(Object o) { _ptr = (UIntPtr)o; _val = wrap(_ptr); }
			public override Boolean HasValue() { return(_ptr != UIntPtr.Zero); }
			public override SByte ToSByte() { return(_val.ToSByte()); }
			public override Int16 ToInt16() { return(_val.ToInt16()); }
			public override Int32 ToInt32() { return(_val.ToInt32()); }
			public override Int64 ToInt64() { return(_val.ToInt64()); }
			public override Byte ToByte() { return(_val.ToByte()); }
			public override UInt16 ToUInt16() { return(_val.ToUInt16()); }
			public override UInt32 ToUInt32() { return(_val.ToUInt32()); }
			public override UInt64 ToUInt64() { return(_val.ToUInt64()); }
			public override Single ToSingle() { return(_val.ToSingle()); }
			public override Double ToDouble() { return(_val.ToDouble()); }
			/// <summary>
			/// Unlike ToUIntPtr, this goes through _val and so returns the signed form of the
			/// value.
			/// </summary>
			public override IntPtr ToIntPtr() { return(_val.ToIntPtr()); }
			public override UIntPtr ToUIntPtr() { return(_ptr); }
			public override Object Convert(Type t, Boolean ut) { return(_val.Convert(t, ut)); }
		}
		unsafe sealed partial class enumVal : iValAccess {
			Enum _enum;
			iAccess _val;
			/// <summary>
			/// The companion is chosen by the enum's underlying type code: 8, 16 and 32-bit types
			/// go into int32Val, and 64-bit types go into int64Val. A uint-backed value of 3
			/// becomes int32Val(3), while a UInt32 value above Int32.MaxValue wraps to a negative
			/// int. Any underlying type code not listed throws InvalidOperationException.
			/// </summary>
			static iAccess wrap(Enum e) {
				switch (e.GetTypeCode()) {
					case TypeCode.SByte:
					case TypeCode.Int16:
					case TypeCode.Int32: return(new int32Val(System.Convert.ToInt32(e)));
					case TypeCode.Byte:
					case TypeCode.UInt16:
					case TypeCode.UInt32: return(new int32Val((int)System.Convert.ToUInt32(e)));
					case TypeCode.Int64: return(new int64Val(System.Convert.ToInt64(e)));
					case TypeCode.UInt64: return(new int64Val((long)System.Convert.ToUInt64(e)));
				}
				throw new InvalidOperationException();
			}
			/// <summary>
			/// Resolve yields the numeric companion's result, not this enum accessor.
			/// </summary>
			public override iAccess Resolve() { return(_val.Resolve()); }
			public override Type Type() { return(_enum.GetType()); }
			public override TypeCode GetTypeCode() { return(_val.GetTypeCode()); }
			public override iAccess New() { return(new enumVal(_enum)); }
			public override Object Get() { return(_enum); }
			public override void Set(Object o) {
				// Null is rejected because wrap needs a real enum. A non-Enum object throws
				// InvalidCastException at the cast, before _enum or _val change.
				if (o == null) throw new ArgumentException();
				_enum = (Enum)o;
				_val = wrap(_enum);
			}
			public override Byte ToByte() { return(_val.ToByte()); }
			public override SByte ToSByte() { return(_val.ToSByte()); }
			public override Int16 ToInt16() { return(_val.ToInt16()); }
			public override UInt16 ToUInt16() { return(_val.ToUInt16()); }
			public override Int32 ToInt32() { return(_val.ToInt32()); }
			public override UInt32 ToUInt32() { return(_val.ToUInt32()); }
			public override Int64 ToInt64() { return(_val.ToInt64()); }
			public override UInt64 ToUInt64() { return(_val.ToUInt64()); }
			public override Single ToSingle() { return(_val.ToSingle()); }
			public override Double ToDouble() { return(_val.ToDouble()); }
			/// <summary>
			/// The pointer is built from the 64-bit value, or from the 32-bit value when
			/// IntPtr.Size is 4.
			/// </summary>
			public override IntPtr ToIntPtr() { return(IntPtr.Size != 4 ? new IntPtr(ToInt64()) : new IntPtr(ToInt32())); }
			public override UIntPtr ToUIntPtr() { return(new UIntPtr(IntPtr.Size != 4 ? ToUInt64() : (ulong)ToUInt32())); }
			public override Object Convert(Type t, Boolean ut) { return(_val.Convert(t, ut)); }
		}
		unsafe sealed partial class ptr : iRefAccess {
			private IntPtr _ptr;
			private Type _type;

			/// <summary>
			/// These report the accessor as a pointer, not the pointee's type.
			/// </summary>
			public override TypeCode GetTypeCode() { return(TypeCode.Empty); }
			public override Type Type() { return(typeof(Pointer)); }
			public override iAccess New() { return(new ptr(_ptr, _type)); }
            public override Object Get() { return PtrToStructure(); }

            public override void Set(Object o) {
				if (o == null) throw new ArgumentException();
				Type t = _type;
				// A value-type pointee is written as a whole structure, and passing false means
				// nothing already at _ptr is freed first.
				if (t.IsValueType) { Marshal.StructureToPtr(o, _ptr, false); return; }
				// For any other _type, the width written comes from the runtime type of o, so a
				// boxed short writes 2 bytes and a boxed long writes 8.
				Type type = o.GetType();
				TypeCode tCode = System.Type.GetTypeCode(type);
				switch (tCode) {
					// Sign is dropped to the byte's bit pattern, so -1 is stored as 0xFF.
					case System.TypeCode.SByte: Marshal.WriteByte(_ptr, (byte)System.Convert.ToSByte(o)); break;
					case System.TypeCode.Byte: Marshal.WriteByte(_ptr, System.Convert.ToByte(o)); break;
					// A char is stored as its 16-bit code.
					case System.TypeCode.Char: Marshal.WriteInt16(_ptr, System.Convert.ToChar(o)); break;
					case System.TypeCode.Int16: Marshal.WriteInt16(_ptr, System.Convert.ToInt16(o)); break;
					case System.TypeCode.UInt16: Marshal.WriteInt16(_ptr, (short)System.Convert.ToUInt16(o)); break;
					case System.TypeCode.Int32: Marshal.WriteInt32(_ptr, System.Convert.ToInt32(o)); break;
					case System.TypeCode.UInt32: Marshal.WriteInt32(_ptr, (int)System.Convert.ToUInt32(o)); break;
					case System.TypeCode.Int64: Marshal.WriteInt64(_ptr, System.Convert.ToInt64(o)); break;
					case System.TypeCode.UInt64: Marshal.WriteInt64(_ptr, (long)System.Convert.ToUInt64(o)); break;
					// The float's IEEE bits are written as an Int32, so 1.0f stores 0x3F800000.
					case System.TypeCode.Single: Marshal.WriteInt32(_ptr, BitConverter.ToInt32(BitConverter.GetBytes(System.Convert.ToSingle(o)), 0)); break;
					case System.TypeCode.Double: Marshal.WriteInt64(_ptr, BitConverter.ToInt64(BitConverter.GetBytes(System.Convert.ToDouble(o)), 0)); break;
					// Types such as Boolean, Decimal and String throw ArgumentException.
					default: throw new ArgumentException();
				}
			}
			private object PtrToStructure() {
				// Get works only for value-type pointees; anything else throws
				// InvalidOperationException.
				if (_type.IsValueType) return(Marshal.PtrToStructure(_ptr, _type));
				throw new InvalidOperationException();
			}

			/// <summary>
			/// The unsigned readers below cast signed reads, so a 16-bit read of -1 gives ToUInt16
			/// the value 65535.
			/// </summary>
			public override SByte ToSByte() { return (sbyte)Marshal.ReadByte(_ptr); }
			public override Int16 ToInt16() { return (Marshal.ReadInt16(_ptr)); }
			public override Int32 ToInt32() { return Marshal.ReadInt32(_ptr); }
			public override Int64 ToInt64() { return Marshal.ReadInt64(_ptr); }
			public override Char ToChar() { return (char)Marshal.ReadInt16(_ptr); }
			public override Byte ToByte() { return(Marshal.ReadByte(_ptr)); }
			public override UInt16 ToUInt16() { return((UInt16)Marshal.ReadInt16(_ptr)); }
			public override UInt32 ToUInt32() { return((UInt32)Marshal.ReadInt32(_ptr)); }
			public override UInt64 ToUInt64() { return((UInt64)Marshal.ReadInt64(_ptr)); }
		}
	}
}
