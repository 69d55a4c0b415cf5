/*
 * Holds a raw unmanaged pointer and its getter, a thread-safe per-type cache of pointer-writing
 * delegates, and the element codes and byte reader used for decoding signatures. NativeAccessor
 * only stores and returns its pointer.
 */
using System;
using System.Collections.Concurrent;

public partial class IlInterpreter
{
	private sealed partial class EvalStack : ReaderBase
	{
		private int limit;
	}

	public sealed class NativeAccessor
	{
		private unsafe delegate void NativeCallback(void* target, object value);

		private unsafe void* handle;

		/// <summary>
		/// Static, so the cache is shared by every accessor and every thread, with one delegate
		/// kept per Type.
		/// </summary>
		private static ConcurrentDictionary<Type, NativeCallback> delegateCache = new ConcurrentDictionary<Type, NativeCallback>();

		public unsafe void* GetHandle()
		{
			return handle;
		}

		public unsafe NativeAccessor(void* pointer)
		{
			handle = pointer;
		}
	}

	private sealed partial class SignatureReader
	{
		/// <summary>
		/// The numeric values are the ECMA-335 element type codes, so raw signature bytes can be
		/// cast straight to this enum.
		/// </summary>
		internal enum ElementKind
		{
			End = 0,
			Void = 1,
			Boolean = 2,
			Char = 3,
			SByte = 4,
			Byte = 5,
			Int16 = 6,
			UInt16 = 7,
			Int32 = 8,
			UInt32 = 9,
			Int64 = 10,
			UInt64 = 11,
			Single = 12,
			Double = 13,
			String = 14,
			Pointer = 15,
			ByRef = 16,
			ValueType = 17,
			Class = 18,
			TypeVariable = 19,
			Array = 20,
			GenericInstance = 21,
			TypedReference = 22,
			Reserved23 = 23,
			NativeInt = 24,
			NativeUInt = 25,
			Reserved26 = 26,
			FunctionPointer = 27,
			Object = 28,
			SZArray = 29,
			MethodVariable = 30,
			Reserved31 = 31,
			Reserved32 = 32,
			Reserved65 = 65,
			Reserved69 = 69
		}

		public byte ReadByte()
		{
			// The post-increment returns the current byte and leaves position on the next unread
			// one.
			return data[position++];
		}
	}
}
