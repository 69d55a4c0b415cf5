/*
 * Wraps a managed object and keeps it pinned through a GCHandle so its address stays fixed for
 * pointer access. SetValue frees any earlier pin and pins the new object when it is non-null.
 * Release frees the pin. Duplicate hands the same handle to the new instance.
 */
using System.Runtime.InteropServices;

public partial class ValueConverter
{
	private sealed partial class ComObjectValue : ObjectValue
	{
		private unsafe void* GetPinnedPointer()
		{
			return handle.AddrOfPinnedObject().ToPointer();
		}

		/// <summary>
		/// Checking IsAllocated makes repeated calls harmless.
		/// </summary>
		public override void Release()
		{
			if (handle.IsAllocated)
			{
				handle.Free();
			}
		}

		public override Operand Duplicate()
		{
			return new ComObjectValue(GetValue(), handle);
		}

		public override void SetValue(object obj)
		{
			// The base stores the new object first, because GetValue below must return it so it
			// can be pinned.
			base.SetValue(obj);

			if (handle.IsAllocated)
			{
				handle.Free();
			}

			object managedObject = GetValue();
			if (managedObject != null)
			{
				handle = GCHandle.Alloc(managedObject, GCHandleType.Pinned);
			}
		}

		private ComObjectValue(object managedObject, GCHandle handle) : base(managedObject)
		{
			this.handle = handle;
		}

		public ComObjectValue(object managedObject) : base(managedObject)
		{
		}
	}
}
